/*
 * Implements test function 017 of the partial prf_funktionen class: an editor panel for choosing
 * one of twelve supply rails, a module IP address and min/max limits in volts, and the run step
 * that reads the chosen rail from the module and rates it. The init method must come first. It
 * sets typ and Name, creates the controls and then loads prf_parameter_lst into them.
 * make_017_beschreibung fills an empty description from the checked rail when OK is pressed with
 * the mouse. The run step reads the stored parameters through get_parameter_value rather than the
 * controls, and records in step how far it got.
 */
using System;
using System.Windows.Forms;
 
using System.Drawing;
namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        #region 017_Plasma_Spannungen

        /// <summary>
        /// editor_init must run before _parameter, because _parameter writes into the controls the
        /// editor creates.
        /// </summary>
        public bool prf_017_Plasma_Spannungen_init()
        {
            // typ marks the instance as function 17, matching the region name.
            typ = 17;
            // A name that is already set is kept; the default applies only when Name is null.
            if (Name == null) Name = "017_Plasma_Spannungen";
      
            prf_017_Plasma_Spannungen_editor_init();
            prf_017_Plasma_Spannungen_parameter();

            return true;
        }

        /// <summary>
        /// Copies stored parameter values into the editor controls. Without a list the controls
        /// keep their defaults. Entries with a null value or an unknown name are skipped, and a
        /// later entry with the same name overrides an earlier one.
        /// </summary>
        private void prf_017_Plasma_Spannungen_parameter()
        {
            // With a null list the method ends at once; an empty list runs the loop zero times,
            // with the same effect.
            if (prf_parameter_lst == null) return;
            // Matching is exact and case-sensitive on both name and value. Only the value "True"
            // checks a radio button, and any other non-null text such as "true" or "False"
            // unchecks it. Setting Checked to true on one button unchecks the other buttons of
            // grp_parameter. So if two rail entries both hold "True", the later entry in the list
            // stays checked.
            for (int i = 0; i < prf_parameter_lst.Count; i++)
            {
                // Each inner if/else is one complete statement, so the following else if binds to
                // the name test and the chain stays intact. Adding a statement here without braces
                // would change which if each else belongs to.
                if (prf_parameter_lst[i].name == "txt_spannung_ip" && prf_parameter_lst[i].value_0 != null)
                    txt_spannung_ip.Text = prf_parameter_lst[i].value_0;
                else if (prf_parameter_lst[i].name == "num_soll_min" && prf_parameter_lst[i].value_0 != null)
                    num_soll_min.Text = prf_parameter_lst[i].value_0;
                else if (prf_parameter_lst[i].name == "num_soll_max" && prf_parameter_lst[i].value_0 != null)
                    num_soll_max.Text = prf_parameter_lst[i].value_0;
                else if (prf_parameter_lst[i].name == "rdb_spannung_3v3_iso_b" &&
                         prf_parameter_lst[i].value_0 != null)
                    if (prf_parameter_lst[i].value_0 == "True")
                        rdb_spannung_3v3_iso_b.Checked = true;
                    else
                        rdb_spannung_3v3_iso_b.Checked = false;
                else if (prf_parameter_lst[i].name == "rdb_spannung_3v3_ios_a_fdob" &&
                         prf_parameter_lst[i].value_0 != null)
                    if (prf_parameter_lst[i].value_0 == "True")
                        rdb_spannung_3v3_ios_a_fdob.Checked = true;
                    else
                        rdb_spannung_3v3_ios_a_fdob.Checked = false;
                else if (prf_parameter_lst[i].name == "rdb_spannung_us2_fdob" &&
                         prf_parameter_lst[i].value_0 != null)
                    if (prf_parameter_lst[i].value_0 == "True")
                        rdb_spannung_us2_fdob.Checked = true;
                    else
                        rdb_spannung_us2_fdob.Checked = false;
                else if (prf_parameter_lst[i].name == "rdb_spannung_3v3_iso_a" &&
                         prf_parameter_lst[i].value_0 != null)
                    if (prf_parameter_lst[i].value_0 == "True")
                        rdb_spannung_3v3_iso_a.Checked = true;
                    else
                        rdb_spannung_3v3_iso_a.Checked = false;
                else if (prf_parameter_lst[i].name == "rdb_spannung_3v3_iso_b_fdoa" &&
                         prf_parameter_lst[i].value_0 != null)
                    if (prf_parameter_lst[i].value_0 == "True")
                        rdb_spannung_3v3_iso_b_fdoa.Checked = true;
                    else
                        rdb_spannung_3v3_iso_b_fdoa.Checked = false;
                else if (prf_parameter_lst[i].name == "rdb_spannung_us2fdoa" &&
                         prf_parameter_lst[i].value_0 != null)
                    if (prf_parameter_lst[i].value_0 == "True")
                        rdb_spannung_us2fdoa.Checked = true;
                    else
                        rdb_spannung_us2fdoa.Checked = false;
                else if (prf_parameter_lst[i].name == "rdb_spannung_vcc_3V3_B" &&
                         prf_parameter_lst[i].value_0 != null)
                    if (prf_parameter_lst[i].value_0 == "True")
                        rdb_spannung_vcc_3V3_B.Checked = true;
                    else
                        rdb_spannung_vcc_3V3_B.Checked = false;
                else if (prf_parameter_lst[i].name == "rdb_spannung_3v3_a_fhb" &&
                         prf_parameter_lst[i].value_0 != null)
                    if (prf_parameter_lst[i].value_0 == "True")
                        rdb_spannung_3v3_a_fhb.Checked = true;
                    else
                        rdb_spannung_3v3_a_fhb.Checked = false;
                else if (prf_parameter_lst[i].name == "rdb_spannung_vcc_3V3_A" &&
                         prf_parameter_lst[i].value_0 != null)
                    if (prf_parameter_lst[i].value_0 == "True")
                        rdb_spannung_vcc_3V3_A.Checked = true;
                    else
                        rdb_spannung_vcc_3V3_A.Checked = false;
                else if (prf_parameter_lst[i].name == "rdb_spannung_3v3_b_fha" &&
                         prf_parameter_lst[i].value_0 != null)
                    if (prf_parameter_lst[i].value_0 == "True")
                        rdb_spannung_3v3_b_fha.Checked = true;
                    else
                        rdb_spannung_3v3_b_fha.Checked = false;
                else if (prf_parameter_lst[i].name == "rdb_spannung_us1fhb" && prf_parameter_lst[i].value_0 != null)
                    if (prf_parameter_lst[i].value_0 == "True")
                        rdb_spannung_us1fhb.Checked = true;
                    else
                        rdb_spannung_us1fhb.Checked = false;
                else if (prf_parameter_lst[i].name == "rdb_spannung_us1fha" && prf_parameter_lst[i].value_0 != null)
                    if (prf_parameter_lst[i].value_0 == "True")
                        rdb_spannung_us1fha.Checked = true;
                    else
                        rdb_spannung_us1fha.Checked = false;


            }
        }

        #endregion

        /// <summary>
        /// Builds the parameter panel for the twelve supply rails. All radio buttons sit in
        /// grp_parameter, so at most one rail can be selected. The control Name values equal the
        /// parameter names matched in _parameter, so rename both together.
        /// </summary>
        private void prf_017_Plasma_Spannungen_editor_init()
        {
            #region Parameter GroupBox
            
            // Every control is created anew on each call. The fields then point to fresh controls,
            // and any earlier group keeps the old ones.
            grp_parameter = new System.Windows.Forms.GroupBox();
            rdb_spannung_3v3_iso_b = new System.Windows.Forms.RadioButton();
            rdb_spannung_3v3_ios_a_fdob = new System.Windows.Forms.RadioButton();
            rdb_spannung_us2_fdob = new System.Windows.Forms.RadioButton();
            rdb_spannung_3v3_iso_a = new System.Windows.Forms.RadioButton();
            rdb_spannung_3v3_iso_b_fdoa = new System.Windows.Forms.RadioButton();
            rdb_spannung_us2fdoa = new System.Windows.Forms.RadioButton();
            rdb_spannung_vcc_3V3_B = new System.Windows.Forms.RadioButton();
            rdb_spannung_3v3_a_fhb = new System.Windows.Forms.RadioButton();
            rdb_spannung_vcc_3V3_A = new System.Windows.Forms.RadioButton();
            lbl_spannung_max = new System.Windows.Forms.Label();
            num_soll_min = new NumericUpDown();
            lbl_spannung_min = new System.Windows.Forms.Label();
            num_soll_max = new System.Windows.Forms.NumericUpDown();
            rdb_spannung_3v3_b_fha = new System.Windows.Forms.RadioButton();
            rdb_spannung_us1fhb = new System.Windows.Forms.RadioButton();
            rdb_spannung_us1fha = new System.Windows.Forms.RadioButton();
            txt_spannung_ip = new System.Windows.Forms.TextBox();
            lbl_spannung_ip = new System.Windows.Forms.Label();
            // 
            // grp_parameter
            // 
            grp_parameter.Controls.Add(this.rdb_spannung_3v3_iso_b);
            grp_parameter.Controls.Add(this.rdb_spannung_3v3_ios_a_fdob);
            grp_parameter.Controls.Add(this.rdb_spannung_us2_fdob);
            grp_parameter.Controls.Add(this.rdb_spannung_3v3_iso_a);
            grp_parameter.Controls.Add(this.rdb_spannung_3v3_iso_b_fdoa);
            grp_parameter.Controls.Add(this.rdb_spannung_us2fdoa);
            grp_parameter.Controls.Add(this.rdb_spannung_vcc_3V3_B);
            grp_parameter.Controls.Add(this.rdb_spannung_3v3_a_fhb);
            grp_parameter.Controls.Add(this.rdb_spannung_vcc_3V3_A);
            grp_parameter.Controls.Add(this.lbl_spannung_max);
            grp_parameter.Controls.Add(this.num_soll_min);
            grp_parameter.Controls.Add(this.lbl_spannung_min);
            grp_parameter.Controls.Add(this.num_soll_max);
            grp_parameter.Controls.Add(this.rdb_spannung_3v3_b_fha);
            grp_parameter.Controls.Add(this.rdb_spannung_us1fhb);
            grp_parameter.Controls.Add(this.rdb_spannung_us1fha);
            grp_parameter.Controls.Add(this.txt_spannung_ip);
            grp_parameter.Controls.Add(this.lbl_spannung_ip);
            // Position and size are fixed pixel values; the rail buttons, labels, IP box and limit
            // boxes are laid out inside these 495 by 223 pixels.
            grp_parameter.Location = new System.Drawing.Point(293, 139);
            // The group's Name differs from its field name; no parameter entry is matched against
            // it.
            grp_parameter.Name = "grp_spannung";
            grp_parameter.Size = new System.Drawing.Size(495, 223);
            // TabIndex counts within its own container, so the group's 72 does not clash with the
            // 72 of rdb_spannung_3v3_a_fhb inside it.
            grp_parameter.TabIndex = 72;
            grp_parameter.TabStop = false;
            grp_parameter.Text = "017-Plasma Spannungen";
           
            // 
            // lbl_spannung_max
            // 
            lbl_spannung_max.AutoSize = true;
            // The Min and Max labels and boxes share one row at y 182 to 185, below the rail
            // buttons.
            lbl_spannung_max.Location = new System.Drawing.Point(201, 185);
            lbl_spannung_max.Name = "lbl_spannung_max";
            lbl_spannung_max.Size = new System.Drawing.Size(27, 13);
            lbl_spannung_max.TabIndex = 69;
            lbl_spannung_max.Text = "Max";
            // 
            // num_soll_min
            // 
            num_soll_min.Location = new System.Drawing.Point(67, 182);
            num_soll_min.Name = "num_soll_min";
            num_soll_min.Size = new System.Drawing.Size(100, 20);
            num_soll_min.TabIndex = 67;
            // The min limit spans 0 to 36 and the max limit 0 to 72, both with two decimals.
            // Stored limits outside these ranges are clamped when loaded.
            num_soll_min.Minimum = 0;
            num_soll_min.Maximum = 36;
            // With two decimal places the box shows values such as 3.30, while the arrows still
            // step by the default increment of 1.
            num_soll_min.DecimalPlaces = 2;
            // 
            // lbl_spannung_min
            // 
            lbl_spannung_min.AutoSize = true;
            lbl_spannung_min.Location = new System.Drawing.Point(38, 185);
            lbl_spannung_min.Name = "lbl_spannung_min";
            lbl_spannung_min.Size = new System.Drawing.Size(24, 13);
            lbl_spannung_min.TabIndex = 66;
            lbl_spannung_min.Text = "Min";
            // 
            // num_soll_max
            // 
            num_soll_max.Location = new System.Drawing.Point(234, 182);
            num_soll_max.Name = "num_soll_max";
            num_soll_max.Size = new System.Drawing.Size(100, 20);
            num_soll_max.TabIndex = 68;
            num_soll_max.Minimum = 0;
            num_soll_max.Maximum = 72;
            num_soll_max.DecimalPlaces = 2;
            // 
            // rdb_spannung_3v3_b_fha
            // 
            rdb_spannung_3v3_b_fha.AutoSize = true;
            // The rail buttons form a grid of four columns at x 37, 140, 240 and 358 and three
            // rows at y 83, 111 and 138. Read column by column, top to bottom, they follow the
            // selector order of the run step. For example, the x 37 column holds US1_FHA,
            // 3V3_B_FHA and VCC_+3,3V_A, which are selectors 1, 2 and 3.
            rdb_spannung_3v3_b_fha.Location = new System.Drawing.Point(37, 111);
            rdb_spannung_3v3_b_fha.Name = "rdb_spannung_3v3_b_fha";
            rdb_spannung_3v3_b_fha.Size = new System.Drawing.Size(84, 17);
            rdb_spannung_3v3_b_fha.TabIndex = 64;
            rdb_spannung_3v3_b_fha.TabStop = true;
            rdb_spannung_3v3_b_fha.Text = "3V3_B_FHA";
            rdb_spannung_3v3_b_fha.UseVisualStyleBackColor = true;
            // 
            // rdb_spannung_us1fhb
            // 
            rdb_spannung_us1fhb.AutoSize = true;
            rdb_spannung_us1fhb.Location = new System.Drawing.Point(140, 83);
            rdb_spannung_us1fhb.Name = "rdb_spannung_us1fhb";
            rdb_spannung_us1fhb.Size = new System.Drawing.Size(73, 17);
            rdb_spannung_us1fhb.TabIndex = 63;
            rdb_spannung_us1fhb.TabStop = true;
            rdb_spannung_us1fhb.Text = "US1_FHB";
            rdb_spannung_us1fhb.UseVisualStyleBackColor = true;
            // 
            // rdb_spannung_us1fha
            // 
            rdb_spannung_us1fha.AutoSize = true;
            rdb_spannung_us1fha.Location = new System.Drawing.Point(37, 83);
            rdb_spannung_us1fha.Name = "rdb_spannung_us1fha";
            rdb_spannung_us1fha.Size = new System.Drawing.Size(73, 17);
            rdb_spannung_us1fha.TabIndex = 62;
            rdb_spannung_us1fha.TabStop = true;
            rdb_spannung_us1fha.Text = "US1_FHA";
            rdb_spannung_us1fha.UseVisualStyleBackColor = true;
            // 
            // txt_spannung_ip
            // 
            txt_spannung_ip.Location = new System.Drawing.Point(130, 28);
            txt_spannung_ip.Name = "txt_spannung_ip";
            txt_spannung_ip.Size = new System.Drawing.Size(100, 20);
            txt_spannung_ip.TabIndex = 34;
            // 
            // lbl_spannung_ip
            // 
            lbl_spannung_ip.AutoSize = true;
            lbl_spannung_ip.Location = new System.Drawing.Point(34, 31);
            lbl_spannung_ip.Name = "lbl_spannung_ip";
            lbl_spannung_ip.Size = new System.Drawing.Size(90, 13);
            lbl_spannung_ip.TabIndex = 33;
            lbl_spannung_ip.Text = "Modul IP-Adresse";
            // 
            // rdb_spannung_vcc_3V3_A
            // 
            rdb_spannung_vcc_3V3_A.AutoSize = true;
            rdb_spannung_vcc_3V3_A.Location = new System.Drawing.Point(37, 138);
            rdb_spannung_vcc_3V3_A.Name = "rdb_spannung_vcc_3V3_A";
            rdb_spannung_vcc_3V3_A.Size = new System.Drawing.Size(93, 17);
            rdb_spannung_vcc_3V3_A.TabIndex = 71;
            rdb_spannung_vcc_3V3_A.TabStop = true;
            // Button texts differ from the control names, as VCC_+3,3V_A shows here; only Name has
            // to match the stored parameter names.
            rdb_spannung_vcc_3V3_A.Text = "VCC_+3,3V_A";
            rdb_spannung_vcc_3V3_A.UseVisualStyleBackColor = true;
            // 
            // rdb_spannung_vcc_3V3_B
            // 
            rdb_spannung_vcc_3V3_B.AutoSize = true;
            rdb_spannung_vcc_3V3_B.Location = new System.Drawing.Point(140, 138);
            rdb_spannung_vcc_3V3_B.Name = "rdb_spannung_vcc_3V3_B";
            rdb_spannung_vcc_3V3_B.Size = new System.Drawing.Size(93, 17);
            rdb_spannung_vcc_3V3_B.TabIndex = 73;
            rdb_spannung_vcc_3V3_B.TabStop = true;
            rdb_spannung_vcc_3V3_B.Text = "VCC_+3,3V_B";
            rdb_spannung_vcc_3V3_B.UseVisualStyleBackColor = true;
            // 
            // rdb_spannung_3v3_a_fhb
            // 
            rdb_spannung_3v3_a_fhb.AutoSize = true;
            rdb_spannung_3v3_a_fhb.Location = new System.Drawing.Point(140, 111);
            rdb_spannung_3v3_a_fhb.Name = "rdb_spannung_3v3_a_fhb";
            rdb_spannung_3v3_a_fhb.Size = new System.Drawing.Size(84, 17);
            rdb_spannung_3v3_a_fhb.TabIndex = 72;
            rdb_spannung_3v3_a_fhb.TabStop = true;
            rdb_spannung_3v3_a_fhb.Text = "3V3_A_FHB";
            rdb_spannung_3v3_a_fhb.UseVisualStyleBackColor = true;
            // 
            // rdb_spannung_3v3_iso_a
            // 
            rdb_spannung_3v3_iso_a.AutoSize = true;
            rdb_spannung_3v3_iso_a.Location = new System.Drawing.Point(240, 138);
            rdb_spannung_3v3_iso_a.Name = "rdb_spannung_3v3_iso_a";
            rdb_spannung_3v3_iso_a.Size = new System.Drawing.Size(81, 17);
            rdb_spannung_3v3_iso_a.TabIndex = 77;
            rdb_spannung_3v3_iso_a.TabStop = true;
            rdb_spannung_3v3_iso_a.Text = "3V3_ISO_A";
            rdb_spannung_3v3_iso_a.UseVisualStyleBackColor = true;
            // 
            // rdb_spannung_3v3_iso_b_fdoa
            // 
            rdb_spannung_3v3_iso_b_fdoa.AutoSize = true;
            rdb_spannung_3v3_iso_b_fdoa.Location = new System.Drawing.Point(240, 111);
            rdb_spannung_3v3_iso_b_fdoa.Name = "rdb_spannung_3v3_iso_b_fdoa";
            rdb_spannung_3v3_iso_b_fdoa.Size = new System.Drawing.Size(116, 17);
            rdb_spannung_3v3_iso_b_fdoa.TabIndex = 76;
            rdb_spannung_3v3_iso_b_fdoa.TabStop = true;
            rdb_spannung_3v3_iso_b_fdoa.Text = "3V3_ISO_B_FDOA";
            rdb_spannung_3v3_iso_b_fdoa.UseVisualStyleBackColor = true;
            // 
            // rdb_spannung_us2fdoa
            // 
            rdb_spannung_us2fdoa.AutoSize = true;
            rdb_spannung_us2fdoa.Location = new System.Drawing.Point(240, 83);
            rdb_spannung_us2fdoa.Name = "rdb_spannung_us2fdoa";
            rdb_spannung_us2fdoa.Size = new System.Drawing.Size(81, 17);
            rdb_spannung_us2fdoa.TabIndex = 74;
            rdb_spannung_us2fdoa.TabStop = true;
            rdb_spannung_us2fdoa.Text = "US2_FDOA";
            rdb_spannung_us2fdoa.UseVisualStyleBackColor = true;
            // 
            // rdb_spannung_3v3_iso_b
            // 
            rdb_spannung_3v3_iso_b.AutoSize = true;
            // The x 358 column holds selectors 10 to 12: US2_FDOB, 3V3_ISO_A_FDOB and 3V3_ISO_B
            // from top to bottom.
            rdb_spannung_3v3_iso_b.Location = new System.Drawing.Point(358, 138);
            rdb_spannung_3v3_iso_b.Name = "rdb_spannung_3v3_iso_b";
            rdb_spannung_3v3_iso_b.Size = new System.Drawing.Size(81, 17);
            rdb_spannung_3v3_iso_b.TabIndex = 80;
            rdb_spannung_3v3_iso_b.TabStop = true;
            rdb_spannung_3v3_iso_b.Text = "3V3_ISO_B";
            rdb_spannung_3v3_iso_b.UseVisualStyleBackColor = true;
            // 
            // rdb_spannung_3v3_ios_a_fdob
            // 
            rdb_spannung_3v3_ios_a_fdob.AutoSize = true;
            rdb_spannung_3v3_ios_a_fdob.Location = new System.Drawing.Point(358, 111);
            rdb_spannung_3v3_ios_a_fdob.Name = "rdb_spannung_3v3_ios_a_fdob";
            rdb_spannung_3v3_ios_a_fdob.Size = new System.Drawing.Size(116, 17);
            rdb_spannung_3v3_ios_a_fdob.TabIndex = 79;
            rdb_spannung_3v3_ios_a_fdob.TabStop = true;
            rdb_spannung_3v3_ios_a_fdob.Text = "3V3_ISO_A_FDOB";
            rdb_spannung_3v3_ios_a_fdob.UseVisualStyleBackColor = true;
            // 
            // rdb_spannung_us2_fdob
            // 
            rdb_spannung_us2_fdob.AutoSize = true;
            rdb_spannung_us2_fdob.Location = new System.Drawing.Point(358, 83);
            rdb_spannung_us2_fdob.Name = "rdb_spannung_us2_fdob";
            rdb_spannung_us2_fdob.Size = new System.Drawing.Size(81, 17);
            rdb_spannung_us2_fdob.TabIndex = 78;
            rdb_spannung_us2_fdob.TabStop = true;
            rdb_spannung_us2_fdob.Text = "US2_FDOB";
            rdb_spannung_us2_fdob.UseVisualStyleBackColor = true;
            #endregion
 
            // The description is filled on MouseDown, ahead of the button's Click. Each call adds
            // another handler to btn_ok, but once the text is set the extra runs change nothing.
            // Pressing OK from the keyboard raises no MouseDown, so no description is filled then.
            if (btn_ok != null) btn_ok.MouseDown += new MouseEventHandler(make_017_beschreibung);
        }
        /// <summary>
        /// Only an empty description is filled. The first checked button in this order decides the
        /// text, and with none checked it stays empty.
        /// </summary>
        private void make_017_beschreibung(Object sender, EventArgs e)
        {
           
            // A description holding only spaces is not empty and is left as it is.
            if (txt_Beschreibung.Text == "")
            {
                // The branch order matches the selector order of the run step, 1 to 12. Because
                // the buttons share one group, normally only one is checked, so the order matters
                // only if several are checked at once. Example: with 3V3_ISO_A checked, the ninth
                // branch sets the text.
                if (rdb_spannung_us1fha.Checked) txt_Beschreibung.Text = "US1fha Spannung lesen und vergleichen";
                else if (rdb_spannung_3v3_b_fha.Checked) txt_Beschreibung.Text = "3v3_b_fha Spannung lesen und vergleichen";
                else if (rdb_spannung_vcc_3V3_A.Checked) txt_Beschreibung.Text = "VCC_3V3_A Spannung lesen und vergleichen";
                else if (rdb_spannung_us1fhb.Checked) txt_Beschreibung.Text = "US1fhb Spannung lesen und vergleichen";
                else if (rdb_spannung_3v3_a_fhb.Checked) txt_Beschreibung.Text = "3v3_a_fhb Spannung lesen und vergleichen";
                else if (rdb_spannung_vcc_3V3_B.Checked) txt_Beschreibung.Text = "VCC_3V3_B Spannung lesen und vergleichen";
                else if (rdb_spannung_us2fdoa.Checked) txt_Beschreibung.Text = "US2fdoa Spannung lesen und vergleichen";
                else if (rdb_spannung_3v3_iso_b_fdoa.Checked) txt_Beschreibung.Text = "3v3_iso_b_fdoa Spannung lesen und vergleichen";
                else if (rdb_spannung_3v3_iso_a.Checked) txt_Beschreibung.Text = "3v3_iso_a Spannung lesen und vergleichen";
                else if (rdb_spannung_us2_fdob.Checked) txt_Beschreibung.Text = "us2_fdob Spannung lesen und vergleichen";
                else if (rdb_spannung_3v3_ios_a_fdob.Checked) txt_Beschreibung.Text = "3v3_ios_a_fdob Spannung lesen und vergleichen";
                else if (rdb_spannung_3v3_iso_b.Checked) txt_Beschreibung.Text = "3v3_iso_b Spannung lesen und vergleichen";
            }
        }

        /// <summary>
        /// Reads the selected rail from the module (group 0x04, selector 1..12 in the order of the
        /// description above) in millivolts and rates it in volts against the inclusive limits.
        /// Returns false if a parameter is missing, no rail is selected, the module does not
        /// answer, or anything throws (step 99).
        /// </summary>
        public bool prf_017_Plasma_Spannungen_make(ref ergebniss result)
        {
            // Every stage runs inside this try; any exception ends with step 99 and false.
            try
            {
                // step rises through 0, 3, 7, 8 and 10 as stages pass, so after a false return it
                // shows which stage stopped. It reads 0 for missing limits, 3 for a missing IP or
                // rail parameter, and 8 for no rail selected or no answer from the module.
                step = 0;
                // The limits stay strings until the rating, so a limit that cannot be parsed shows
                // up only there, as an exception.
                string min = "";
                string max = "";
                // The || stops at the first missing value, so a missing min leaves max unread.
                if (!get_parameter_value("num_soll_min", ref min) ||
                    !get_parameter_value("num_soll_max", ref max)) return false;

                step = 3;
                string ip_addr = "";
                // The IP is read on every call, even when a cached module below leaves it unused.
                if (!get_parameter_value("txt_spannung_ip", ref ip_addr)) return false;
                // The selector is the position of the first checked rail in this list, 1 to 12.
                string[] schienen = { "rdb_spannung_us1fha", "rdb_spannung_3v3_b_fha", "rdb_spannung_vcc_3V3_A",
                    "rdb_spannung_us1fhb", "rdb_spannung_3v3_a_fhb", "rdb_spannung_vcc_3V3_B",
                    "rdb_spannung_us2fdoa", "rdb_spannung_3v3_iso_b_fdoa", "rdb_spannung_3v3_iso_a",
                    "rdb_spannung_us2_fdob", "rdb_spannung_3v3_ios_a_fdob", "rdb_spannung_3v3_iso_b" };
                // 0 means no checked rail has been found; it also serves as the no-selection case
                // at step 8.
                byte auswahl = 0;
                // All twelve rail parameters must be present: a missing one returns false, even
                // after an earlier rail was found checked. Only the first "True" counts, so if the
                // second and fifth entries both hold "True", auswahl becomes 2.
                for (int s = 0; s < schienen.Length; s++)
                {
                    string rdb = "";
                    if (!get_parameter_value(schienen[s], ref rdb)) return false;
                    if (rdb == "True" && auswahl == 0) auswahl = (byte)(s + 1);
                }

                step = 7;
                // cls_mvk_funkt is kept between calls; once it is set, later runs reuse that
                // module and the IP is not looked up again.
                if (cls_mvk_funkt == null)
                {
                    // If lst_mvk_find leaves index at -99, the list indexer throws and the catch
                    // reports step 99.
                    int index = -99;
                    lst_mvk_find(ip_addr, ref index);
                    cls_mvk_funkt = ablauf_Infos.lst_cls_Mvk[index];
                }

                step = 8;
                // With no rail selected nothing is sent and the step fails.
                if (auswahl == 0) return false;
                // millivolt stays 0 unless the read fills it.
                UInt16 millivolt = 0;
                // The last byte carries the selector; for example, auswahl 9, 3V3_ISO_A, ends the
                // request with 9.
                byte[] read_request = { 0x00, 0x09, 0x00, 0x0A, 0x04, 0x00, 0x00, 0x00, auswahl };
                // A false answer from the module leaves step at 8. The reading is unsigned 16-bit,
                // so the largest value is 65535 mV, or 65.535 V.
                if (!cls_mvk_funkt.send_read_request_uint16(read_request, ref millivolt)) return false;

                step = 10;
                result = new ergebniss();
                Ergebniss = new ergebniss();
                // Dividing by 1000.0 keeps the fraction: 3300 mV gives 3.3 V, where integer
                // division by 1000 would give 3.
                Ergebniss.value = millivolt / 1000.0;
                Ergebniss.SI_Einheit = "V";
                // A reading of 0 V is shown through the text, as the row shows text for value 0.
                if (Ergebniss.value == 0) Ergebniss.text = "0 V";
                Ergebniss.bewertung = Ergebniss.value >= Convert.ToDouble(min) && Ergebniss.value <= Convert.ToDouble(max);
                return true;
            }
            catch
            {
                // Setting step to 99 overwrites the stage reached, so after an exception the stage
                // where it was thrown is no longer recorded.
                step = 99;
                return false;
            }
        }
    }
}
