/*
 * Sets the load device dev_last to a resistance value or a current value, or switches its output
 * off, as test step 025. The init method builds a parameter group box with three mode radio
 * buttons and a value text box, then fills these controls from the saved prf_parameter_lst.
 * Clicking a mode shows or hides the value field, and pressing OK writes a matching description.
 * At run time the make method does not read the controls; it reads the saved parameters by name
 * through get_parameter_value, sends one command for each mode stored as "True" and reports a
 * fixed passing result.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using Prüfsystem.Geräteklassen;
using Prüfsystem.Global;

namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        #region 025_Lastsetzen -> Einstellen der EA-Last

        /// <summary>
        /// Prepares the step for editing. typ 25 identifies this kind of step, and a Name that is
        /// already set is kept; only a null Name gets the default.
        /// </summary>
        public bool prf_025_Last_set_init()
        {
            this.typ = 25;
            if (this.Name == null) this.Name = "025_Last_set";
            // The editor controls must exist before the saved parameters are written into them, so
            // editor_init runs first. With the two calls swapped, the parameter loop would write
            // into controls that were not yet created for this step.
            this.prf_025_Last_set_editor_init();
            this.prf_025_Last_set_parameter();

            return (true);
        }

        private void prf_025_Last_set_parameter()
        {
            // Without saved parameters the controls keep their defaults. A mode button is checked
            // only for the exact text "True".
            if (this.prf_parameter_lst == null) return;

            // Each matching entry overwrites its control, so when a name appears twice the last
            // entry wins. Setting a radio button's Checked to true clears the other buttons in the
            // same group box, while setting it to false leaves them unchanged.
            for (int i = 0; i < this.prf_parameter_lst.Count; i++)
            {
                if (this.prf_parameter_lst[i].name == "rdb_lastset_cc" && this.prf_parameter_lst[i].value_0 != null) this.rdb_lastset_cc.Checked = this.prf_parameter_lst[i].value_0 == "True";
                else if (this.prf_parameter_lst[i].name == "rdb_lastset_cr" && this.prf_parameter_lst[i].value_0 != null) this.rdb_lastset_cr.Checked = this.prf_parameter_lst[i].value_0 == "True";
                else if (this.prf_parameter_lst[i].name == "rdb_lastset_aus" && this.prf_parameter_lst[i].value_0 != null) this.rdb_lastset_aus.Checked = this.prf_parameter_lst[i].value_0 == "True";
                else if (this.prf_parameter_lst[i].name == "txt_lastset_wert" && this.prf_parameter_lst[i].value_0 != null) this.txt_lastset_wert.Text = this.prf_parameter_lst[i].value_0;
            }
        }

        private void prf_025_Last_set_editor_init()
        {
            // A new group box replaces whatever grp_parameter held before. Each call therefore
            // builds a fresh editor, and the shared field then refers to this step's controls.
            grp_parameter = new GroupBox();

            #region Control-Initialisation
            // All three mode buttons are placed in grp_parameter, which makes them one exclusive
            // radio group.
            this.rdb_lastset_cc = new System.Windows.Forms.RadioButton();
            this.rdb_lastset_cr = new System.Windows.Forms.RadioButton();
            this.rdb_lastset_aus = new System.Windows.Forms.RadioButton();

            this.txt_lastset_wert = new System.Windows.Forms.TextBox();
            this.lbl_lastset_wert = new System.Windows.Forms.Label();
            #endregion

            #region Control-ADD

            this.grp_parameter.Controls.Add(this.rdb_lastset_cc);
            this.grp_parameter.Controls.Add(this.rdb_lastset_cr);
            this.grp_parameter.Controls.Add(this.rdb_lastset_aus);

            this.grp_parameter.Controls.Add(this.txt_lastset_wert);
            this.grp_parameter.Controls.Add(this.lbl_lastset_wert);

            this.grp_parameter.Controls.Add(this.rdb_lastset_cc);
            this.grp_parameter.Controls.Add(this.rdb_lastset_cr);
            this.grp_parameter.Controls.Add(this.rdb_lastset_aus);

            this.grp_parameter.Controls.Add(this.txt_lastset_wert);
            this.grp_parameter.Controls.Add(this.lbl_lastset_wert);
            #endregion

            #region Controls (parameter_val)      
            this.rdb_lastset_cc.AutoSize = true;
            this.rdb_lastset_cc.Location = new System.Drawing.Point(43, 64);
            this.rdb_lastset_cc.Name = "rdb_lastset_cc";
            this.rdb_lastset_cc.Size = new System.Drawing.Size(52, 17);           
            this.rdb_lastset_cc.TabIndex = 38;
            this.rdb_lastset_cc.TabStop = true;
            this.rdb_lastset_cc.Text = "Strom";
            this.rdb_lastset_cc.UseVisualStyleBackColor = true;
            //
            this.rdb_lastset_cr.AutoSize = true;
            this.rdb_lastset_cr.Location = new System.Drawing.Point(43, 36);
            this.rdb_lastset_cr.Name = "rdb_lastset_cr";
            this.rdb_lastset_cr.Size = new System.Drawing.Size(85, 17);         
            this.rdb_lastset_cr.TabIndex = 37;
            this.rdb_lastset_cr.TabStop = true;
            this.rdb_lastset_cr.Text = "Wiederstand";
            this.rdb_lastset_cr.UseVisualStyleBackColor = true;
            //
            this.rdb_lastset_aus.AutoSize = true;
            this.rdb_lastset_aus.Location = new System.Drawing.Point(43, 92);
            this.rdb_lastset_aus.Name = "rdb_lastset_aus";
            this.rdb_lastset_aus.Size = new System.Drawing.Size(85, 17);
            this.rdb_lastset_aus.TabIndex = 37;
            this.rdb_lastset_aus.TabStop = true;
            this.rdb_lastset_aus.Text = "Aus";
            this.rdb_lastset_aus.UseVisualStyleBackColor = true;

            //
            this.txt_lastset_wert.Location = new System.Drawing.Point(214, 43);
            this.txt_lastset_wert.Name = "txt_lastset_wert";
            this.txt_lastset_wert.Size = new System.Drawing.Size(100, 20);
            this.txt_lastset_wert.TabIndex = 36;
            this.lbl_lastset_wert.AutoSize = true;
            this.lbl_lastset_wert.Location = new System.Drawing.Point(177, 47);
            this.lbl_lastset_wert.Name = "lbl_lastset_wert";
            this.lbl_lastset_wert.Size = new System.Drawing.Size(30, 13);
            this.lbl_lastset_wert.TabIndex = 35;
            this.lbl_lastset_wert.Text = "Wert";
            //
            this.grp_parameter.Location = new System.Drawing.Point(68, 289);
            this.grp_parameter.Name = "grp_last_set";
            this.grp_parameter.Size = new System.Drawing.Size(495, 223);
            this.grp_parameter.TabIndex = 76;
            this.grp_parameter.TabStop = false;
            this.grp_parameter.Text = "025-Last-set";
            #endregion

            #region Events
            // The description handler is only hooked when btn_ok already exists. It runs on
            // MouseDown, which WinForms raises before Click, so the text is updated before any
            // Click handler runs.
            if (this.btn_ok != null) this.btn_ok.MouseDown += new System.Windows.Forms.MouseEventHandler(this.make_025_beschreibung);
           
            // Visibility of the value field follows mouse presses on the mode buttons only.
            // Loading parameters does not call these handlers, so a loaded off mode still shows
            // the field until a button is pressed.
            if (this.rdb_lastset_aus != null) this.rdb_lastset_aus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Rdb_lastset_aus_MouseDown);
            if (this.rdb_lastset_cc != null) this.rdb_lastset_cc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Rdb_lastset_cc_MouseDown);
            if (this.rdb_lastset_cr != null) this.rdb_lastset_cr.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Rdb_lastset_cr_MouseDown);
            #endregion
        }

        #region Eventhandler

        /// <summary>
        /// Current mode needs a value, so the field and its label are shown.
        /// </summary>
        private void Rdb_lastset_cc_MouseDown(object sender, MouseEventArgs e)
        {
            this.txt_lastset_wert.Visible = true;
            this.lbl_lastset_wert.Visible = true;
        }

        /// <summary>
        /// Resistance mode also needs a value and shows the same field and label.
        /// </summary>
        private void Rdb_lastset_cr_MouseDown(object sender, MouseEventArgs e)
        {
            this.txt_lastset_wert.Visible = true;
            this.lbl_lastset_wert.Visible = true;
        }

        /// <summary>
        /// Off mode needs no value, so the field and its label are hidden.
        /// </summary>
        private void Rdb_lastset_aus_MouseDown(object sender, MouseEventArgs e)
        {
            this.txt_lastset_wert.Visible = false;
            this.lbl_lastset_wert.Visible = false;
        }

        /// <summary>
        /// Rebuilds the description on every OK press from the checked mode. For example,
        /// resistance mode with the text 2,5 gives "Stelle Last auf 2,5 Ohm". The value is inserted
        /// as typed, without parsing. With no mode checked, the description is left unchanged.
        /// </summary>
        private void make_025_beschreibung(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.rdb_lastset_cr.Checked) this.txt_Beschreibung.Text = "Stelle Last auf " + this.txt_lastset_wert.Text + " Ohm";
            if (this.rdb_lastset_cc.Checked) this.txt_Beschreibung.Text = "Stelle Last auf " + this.txt_lastset_wert.Text + " Ampere";
            if (this.rdb_lastset_aus.Checked)
            {
                this.txt_Beschreibung.Text = "Stelle Last aus";
                // Off mode stores "0" as the value, which prf_025_Last_set_make does not read.
                this.txt_lastset_wert.Text = "0";
            }
        }
        #endregion

        /// <summary>
        /// Runs step 025 on the device. step records progress: 0 while reading parameters, 1 while
        /// commanding the load, 10 while building the result and 99 after an exception. Returns
        /// false on a missing parameter or any exception, otherwise true.
        /// </summary>
        public bool prf_025_Last_set_make(ref ergebniss result)
        {
            try
            {
                this.step = 0;

                string txt_lastset_wert_value = "";
                string rdb_lastset_cr_check = "";
                string rdb_lastset_cc_check = "";
                string rdb_lastset_aus_check = "";

                #region Paramter auslesen
                // All four parameters must be present, the value only outside off mode. The first
                // missing one ends the step with false.
                if (!this.get_parameter_value("rdb_lastset_cr", ref rdb_lastset_cr_check) || !this.get_parameter_value("rdb_lastset_cc", ref rdb_lastset_cc_check) || !this.get_parameter_value("rdb_lastset_aus", ref rdb_lastset_aus_check) ||(!this.get_parameter_value("txt_lastset_wert", ref txt_lastset_wert_value) && rdb_lastset_aus_check != "True"))
                {
                    return false;
                }
                #endregion

                this.step = 1;
                // The comma becomes a dot, so "2,5" parses as 2.5 with the invariant culture.
                // Off mode does not read the value. Otherwise empty text, or text with both
                // separators such as "1.000,5", throws and ends in the catch.
                double value0 = rdb_lastset_aus_check == "True" ? 0 : Convert.ToDouble(txt_lastset_wert_value.Replace(",", "."), CultureInfo.InvariantCulture);
                // The three checks are independent, so every mode stored as "True" sends its
                // command. The value goes to set_Widerstand_value for resistance and to
                // set_strom_value for current.
                if (rdb_lastset_cr_check == "True") this.dev_last.set_Widerstand_value(value0);
                if (rdb_lastset_cc_check == "True") this.dev_last.set_strom_value(value0);
                if (rdb_lastset_aus_check == "True") this.dev_last.set_Output(false);

                #region Ergebniss holen und bewerten
                this.step = 10;

                // result only receives a new empty ergebniss. The value 0.0 and the passing rating
                // go to this.Ergebniss, since setting the load produces no measurement.
                result = new ergebniss();
                this.Ergebniss = new ergebniss();

                this.Ergebniss.value = 0.0;
                this.Ergebniss.bewertung = true;
                #endregion

                return (true);
            }
            catch
            {
                // Any exception, such as a failed parse or a device call that throws, lands here
                // and returns false with step 99.
                this.step = 99;
                {
                    return (false);
                }
            }
        }
        #endregion
    }
}
