/*
 * Builds the editor controls for test function 016 and runs that test: it reads one of four
 * temperature channels from a module picked by IP address and checks the reading against a min/max
 * range. The init method creates a group box with an IP text box, four radio buttons that choose
 * the channel and two numeric limits. It also hooks the OK button so an empty description is
 * filled from the selected channel. The make method later reads the settings back by control name
 * through get_parameter_value, sends a fixed request for the chosen channel, formats the reply
 * bytes and stores pass or fail in the Ergebniss field.
 */
using System;
using System.Windows.Forms;
 
using System.Drawing;
namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {

        /// <summary>
        /// Creates the controls into class fields rather than locals, because make_016_beschreibung
        /// reads the radio buttons' Checked state after this method has returned.
        /// </summary>
        private void prf_016_Plasma_Temperatur_editor_init()
        {
            #region Parameter GroupBox
            
            grp_parameter = new System.Windows.Forms.GroupBox();
            rdb_temp_fdob = new System.Windows.Forms.RadioButton();
            lbl_temp_max = new System.Windows.Forms.Label();
            num_soll_min = new NumericUpDown();
            lbl_temp_min = new System.Windows.Forms.Label();
            num_soll_max = new System.Windows.Forms.NumericUpDown();
            rdb_temp_fdoa = new System.Windows.Forms.RadioButton();
            rdb_temp_fheada = new System.Windows.Forms.RadioButton();
            rdb_temp_fheadb = new System.Windows.Forms.RadioButton();
            txt_temp_ip = new System.Windows.Forms.TextBox();
            lbl_temp_ip = new System.Windows.Forms.Label();
            //
            // grp_parameter
            //
            grp_parameter.Controls.Add(this.rdb_temp_fdob);
            grp_parameter.Controls.Add(this.lbl_temp_max);
            grp_parameter.Controls.Add(this.num_soll_min);
            grp_parameter.Controls.Add(this.lbl_temp_min);
            grp_parameter.Controls.Add(this.num_soll_max);
            grp_parameter.Controls.Add(this.rdb_temp_fdoa);
            grp_parameter.Controls.Add(this.rdb_temp_fheada);
            grp_parameter.Controls.Add(this.rdb_temp_fheadb);
            grp_parameter.Controls.Add(this.txt_temp_ip);
            grp_parameter.Controls.Add(this.lbl_temp_ip);
            
            grp_parameter.Location = new System.Drawing.Point(310, 116);
            // The strings passed to get_parameter_value in prf_016_Plasma_Temperatur_make equal
            // the Name values of the child controls, not this group box name, so renaming a child
            // control means changing both places.
            grp_parameter.Name = "grp_plasma_temp";
            grp_parameter.Size = new System.Drawing.Size(495, 223);
            grp_parameter.TabIndex = 71;
            grp_parameter.TabStop = false;
            grp_parameter.Text = "016-Plasma Temperatur";
            // 
            // rdb_temp_fdob_cbox
            // 
            rdb_temp_fdob.AutoSize = true;
            rdb_temp_fdob.Location = new System.Drawing.Point(357, 83);
            rdb_temp_fdob.Name = "rdb_temp_fdob";
            rdb_temp_fdob.Size = new System.Drawing.Size(57, 17);
            rdb_temp_fdob.TabIndex = 70;
            // All four radio buttons sit in the same group box, so checking one unchecks the
            // others and at most one channel is selected.
            rdb_temp_fdob.TabStop = true;
            rdb_temp_fdob.Text = "FDO-B";
            rdb_temp_fdob.UseVisualStyleBackColor = true;
            // 
            // lbl_temp_max
            // 
            lbl_temp_max.AutoSize = true;
            lbl_temp_max.Location = new System.Drawing.Point(196, 115);
            lbl_temp_max.Name = "lbl_temp_max";
            lbl_temp_max.Size = new System.Drawing.Size(27, 13);
            lbl_temp_max.TabIndex = 69;
            lbl_temp_max.Text = "Max";
            // 
            // num_soll_min
            // 
            num_soll_min.Location = new System.Drawing.Point(62, 112);
            num_soll_min.Name = "num_soll_min";
            num_soll_min.Size = new System.Drawing.Size(100, 20);
            // Three decimal places, Maximum 100 and the default Minimum of 0 keep each limit
            // between 0.000 and 100.000.
            num_soll_min.DecimalPlaces = 3;
            num_soll_min.Maximum = 100;
            // 
            // lbl_temp_min
            // 
            lbl_temp_min.AutoSize = true;
            lbl_temp_min.Location = new System.Drawing.Point(33, 115);
            lbl_temp_min.Name = "lbl_temp_min";
            lbl_temp_min.Size = new System.Drawing.Size(24, 13);
            lbl_temp_min.TabIndex = 66;
            lbl_temp_min.Text = "Min";
            // 
            // num_soll_max
            // 
            num_soll_max.Location = new System.Drawing.Point(229, 112);
            num_soll_max.Name = "num_soll_max";
            num_soll_max.Size = new System.Drawing.Size(100, 20);
            num_soll_max.TabIndex = 68;
            num_soll_max.DecimalPlaces = 3;
            num_soll_max.Maximum = 100;
            // 
            // rdb_temp_fdoa_cbox
            // 
            rdb_temp_fdoa.AutoSize = true;
            rdb_temp_fdoa.Location = new System.Drawing.Point(277, 83);
            rdb_temp_fdoa.Name = "rdb_temp_fdoa";
            rdb_temp_fdoa.Size = new System.Drawing.Size(57, 17);
            rdb_temp_fdoa.TabIndex = 65;
            rdb_temp_fdoa.TabStop = true;
            rdb_temp_fdoa.Text = "FDO-A";
            rdb_temp_fdoa.UseVisualStyleBackColor = true;
            //
            //rdb_temp_fheada_cbox
            //
            rdb_temp_fheada.AutoSize = true;
            rdb_temp_fheada.Location = new System.Drawing.Point(91, 83);
            rdb_temp_fheada.Name = "rdb_temp_fheada";
            rdb_temp_fheada.Size = new System.Drawing.Size(71, 17);
            rdb_temp_fheada.TabIndex = 64;
            rdb_temp_fheada.TabStop = true;
            rdb_temp_fheada.Text = "FHEAD-A";
            rdb_temp_fheada.UseVisualStyleBackColor = true;
            // 
            // rdb_temp_fheadb_cbox
            // 
            rdb_temp_fheadb.AutoSize = true;
            rdb_temp_fheadb.Location = new System.Drawing.Point(180, 83);
            rdb_temp_fheadb.Name = "rdb_temp_fheadb";
            rdb_temp_fheadb.Size = new System.Drawing.Size(71, 17);
            rdb_temp_fheadb.TabIndex = 63;
            rdb_temp_fheadb.TabStop = true;
            rdb_temp_fheadb.Text = "FHEAD-B";
            rdb_temp_fheadb.UseVisualStyleBackColor = true;
 
            // 
            // txt_temp_ip
            // 
            txt_temp_ip.Location = new System.Drawing.Point(130, 28);
            txt_temp_ip.Name = "txt_temp_ip";
            txt_temp_ip.Size = new System.Drawing.Size(100, 20);
            txt_temp_ip.TabIndex = 34;
            // 
            // lbl_temp_ip
            // 
            lbl_temp_ip.AutoSize = true;
            lbl_temp_ip.Location = new System.Drawing.Point(34, 31);
            lbl_temp_ip.Name = "lbl_temp_ip";
            lbl_temp_ip.Size = new System.Drawing.Size(90, 13);
            lbl_temp_ip.TabIndex = 33;
            lbl_temp_ip.Text = "Modul IP-Adresse";
            #endregion


            // MouseDown fires before Click, so the description is filled in before the OK button's
            // click handling runs. The null check skips the hook when no OK button exists.
            if (btn_ok != null) btn_ok.MouseDown += new MouseEventHandler(make_016_beschreibung);
        }

        private void make_016_beschreibung(Object sender, EventArgs e)
        {
            
            // Only an empty description is filled, so text the user typed is kept. The chain tests
            // FDO-B first and then FDO-A, FHEAD-A and FHEAD-B; if no button is checked, the text
            // stays empty.
            if (txt_Beschreibung.Text == "")
            {
                if (rdb_temp_fdob.Checked) txt_Beschreibung.Text = "F-DO-B Temperatur lesen und vergleichen";
                else if (rdb_temp_fdoa.Checked) txt_Beschreibung.Text = "F-DO-A Temperatur lesen und vergleichen";
                else if (rdb_temp_fheada.Checked) txt_Beschreibung.Text = "F-Head-A Temperatur lesen und vergleichen";
                else if (rdb_temp_fheadb.Checked) txt_Beschreibung.Text = "F-Head-B Temperatur lesen und vergleichen";

            }
        }

        public bool prf_016_Plasma_Temperatur_make(ref ergebniss result)
        {
            try
            {
                // step records how far the method got: 0, 3, 7, 8 and 10 mark the stages, and 99
                // means an exception was caught.
                step = 0;
                #region Parameter holen und prüfen
                string min = "";
                // A failed lookup returns false at once with step still 0, and result is left
                // unchanged.
                if (!get_parameter_value("num_soll_min", ref min)) { return false; }
                string max = "";
                if (!get_parameter_value("num_soll_max", ref max)) { return false; }
                step = 3;
                string fdob = "";
                string fdoa = "";
                string fheada = "";
                string fheadb = "";
                string ip_addr = "";
                // The || chain short-circuits, so the first lookup that fails skips the remaining
                // ones before returning false.
                if (!get_parameter_value("rdb_temp_fdob", ref fdob) ||
                    !get_parameter_value("rdb_temp_fdoa", ref fdoa) ||
                    !get_parameter_value("rdb_temp_fheada", ref fheada) ||
                    !get_parameter_value("rdb_temp_fheadb", ref fheadb) ||
                    !get_parameter_value("txt_temp_ip", ref ip_addr))
                {
                    return false;
                }
 
                #endregion
                
                step = 7;
               
                        
                       
                // A module already stored in cls_mvk_funkt is reused; the lookup by IP runs only
                // when none is stored yet.
                if (cls_mvk_funkt == null)
                {
                    int index = -99;
                    // lst_mvk_find writes the position it finds into index, which then selects the
                    // module from ablauf_Infos.lst_cls_Mvk.
                    lst_mvk_find(ip_addr, ref index);
                    cls_mvk_funkt = ablauf_Infos.lst_cls_Mvk[index];
                }
                step = 8;
                string value = "";
                // F-DO-B
                byte[] c = new byte[3];
                // The radio values arrive as strings and are compared with "True". The first match
                // in the order FDO-B, FDO-A, FHEAD-A, FHEAD-B decides which request is sent.
                if (fdob == "True") //fdob
                {
                    // The four request arrays share their first eight bytes and differ only in the
                    // last byte.
                    byte[] cmd_temp = new byte[] { 0x00, 0x09, 0x00, 0x0A, 0x06, 0x00, 0x00, 0x00, 0x08 };
                    // A failed send returns false with step at 8 and result still unchanged.
                    if (!cls_mvk_funkt.send_read_request_bytearry(cmd_temp, ref c)) return false;
                }
                else if (fdoa == "True") //fdoa
                {
                    byte[] cmd_temp = new byte[] { 0x00, 0x09, 0x00, 0x0A, 0x06, 0x00, 0x00, 0x00, 0x06 };
                    if (!cls_mvk_funkt.send_read_request_bytearry(cmd_temp, ref c)) return false;
                }
                else if (fheada == "True") //fheada
                {
                    byte[] cmd_temp = new byte[] { 0x00, 0x09, 0x00, 0x0A, 0x06, 0x00, 0x00, 0x00, 0x02 };
                    if (!cls_mvk_funkt.send_read_request_bytearry(cmd_temp, ref c)) return false;
                }
                else if (fheadb == "True") //fheadb
                {
                    byte[] cmd_temp = new byte[] { 0x00, 0x09, 0x00, 0x0A, 0x06, 0x00, 0x00, 0x00, 0x04 };
                    if (!cls_mvk_funkt.send_read_request_bytearry(cmd_temp, ref c)) return false;
                }
                else
                {
                    // With no channel selected, nothing is sent. c[0] becomes 255 and c[1] stays
                    // 0, which gives the text "255 - 00".
                    c[0] = 255;
                }

                // The reading text is c[0] in decimal followed by c[1] as two hex digits. For
                // example, c = {25, 0x1A, 0} gives "25 - 1A".
                value = Convert.ToInt16(c[0]).ToString();
                value = value + " - " + BitConverter.ToString(c, 1, 1);
                
               
                step = 10;
                #region loks_Ergebniss auswerten
                // result gets a fresh empty object, while the evaluation below is written into the
                // Ergebniss field.
                result = new ergebniss();
                Ergebniss = new ergebniss();
                
                Ergebniss.bewertung = false;
                Ergebniss.SI_Einheit = "°C";

                try
                {
                    double min_value = Convert.ToDouble(min);
                    double max_value = Convert.ToDouble(max);
                    Ergebniss.value = Convert.ToInt16(c[0]);
                    // A zero reading always stores the text, even when 0 lies inside the range and
                    // the check passes.
                    if (Ergebniss.value == 0)
                        Ergebniss.text = value;
 
                    // Both limits are inclusive. With min "20" and max "60", a reading of 25
                    // passes, while 61 fails and stores text such as "61 - 00".
                    if (Ergebniss.value >= min_value && Ergebniss.value <= max_value) Ergebniss.bewertung = true;
                    else Ergebniss.text = value;
                }
                catch
                {
                    //value was not numeric, compare text
                    Ergebniss.text = value;
                    // Reached when a limit cannot be parsed. The test passes only if the formatted
                    // reading, such as "25 - 1A", equals one of the limit strings exactly.
                    if (value == min || value == max) Ergebniss.bewertung = true;
                }

                #endregion
              
                return true;
            }
            catch
            {
                // Any other exception, including a failed module lookup or a send that throws,
                // ends here. It returns false and leaves step at 99 for the caller.
                step = 99;
                return false;
            }
        }

    }
}
