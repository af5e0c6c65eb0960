/*
 * Measures a voltage with the device dev_multimeter as test step 026 and rates the reading against
 * limits. The init method builds a group box with a range combo box offering 1, 10 and 100, plus
 * min, max and wait fields, then restores them from prf_parameter_lst. Pressing OK fills an empty
 * description with a default text. The make method reads the saved values by name, waits the
 * configured time and reads the voltage for the chosen range. It then parses the reading and sets
 * this.Ergebniss with unit V and a pass or fail rating.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using Prüfsystem.Global;

namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        #region 026 Multimeter Voltmeter
        /// <summary>
        /// The editor controls are built before the saved parameters are written into them. With
        /// the two calls swapped, the parameter loop would write into controls not yet created for
        /// this step.
        /// </summary>
        public bool prf_026_Spannungsmessung_init()
        {
            this.typ = 26;
            if (this.Name == null) this.Name = "026_Multimeter_Spannungsmessung";
            this.prf_026_Spannungsmessung_editor_init();
            this.prf_026_Spannungsmessung_parameter();

            return (true);
        }

        private void prf_026_Spannungsmessung_parameter()
        {
            
            if (this.prf_parameter_lst == null) return;

            for (int i = 0; i < this.prf_parameter_lst.Count; i++)
            {
                // The saved range text must match an item exactly: otherwise FindStringExact
                // returns -1, and Items[-1] throws. Numbers go through Convert.ToDecimal with the
                // current culture. A value above a control's Maximum makes the Value assignment
                // throw.
                if (this.prf_parameter_lst[i].name == "cmb_026_range" && this.prf_parameter_lst[i].value_0 != null) this.cmb_026_range.SelectedItem = this.cmb_026_range.Items[this.cmb_026_range.FindStringExact(this.prf_parameter_lst[i].value_0)];
                else if (this.prf_parameter_lst[i].name == "num_soll_min" && this.prf_parameter_lst[i].value_0 != null) this.num_soll_min.Value = Convert.ToDecimal(this.prf_parameter_lst[i].value_0);
                else if (this.prf_parameter_lst[i].name == "num_soll_max" && this.prf_parameter_lst[i].value_0 != null) this.num_soll_max.Value = Convert.ToDecimal(this.prf_parameter_lst[i].value_0);
                else if (this.prf_parameter_lst[i].name == "num_soll_wait" && this.prf_parameter_lst[i].value_0 != null) this.num_soll_wait.Value = Convert.ToDecimal(this.prf_parameter_lst[i].value_0);
            }
        }

        private void prf_026_Spannungsmessung_editor_init()
        {
            #region Control-Initialisation
            
            // These assignments replace the shared range, min, max and wait controls of the
            // partial class, so those fields refer to the editor built most recently.
            this.cmb_026_range = new System.Windows.Forms.ComboBox();
            this.lbl_026_range = new System.Windows.Forms.Label();

            this.lbl_soll_min = new System.Windows.Forms.Label();
            this.num_soll_min = new System.Windows.Forms.NumericUpDown();
            this.num_soll_max = new System.Windows.Forms.NumericUpDown();
            this.lbl_soll_max = new System.Windows.Forms.Label();
            this.num_soll_wait = new System.Windows.Forms.NumericUpDown();
            this.lbl_soll_wait = new System.Windows.Forms.Label();
            #endregion

            grp_parameter = new GroupBox();
          
            #region Control-ADD
            
            this.grp_parameter.Controls.Add(this.lbl_026_range);
            this.grp_parameter.Controls.Add(this.cmb_026_range);

            this.grp_parameter.Controls.Add(this.num_soll_max);
            this.grp_parameter.Controls.Add(this.lbl_soll_max);
            this.grp_parameter.Controls.Add(this.num_soll_min);
            this.grp_parameter.Controls.Add(this.lbl_soll_min);
            this.grp_parameter.Controls.Add(this.num_soll_wait);
            this.grp_parameter.Controls.Add(this.lbl_soll_wait);
            #endregion

            #region Controls (parameter_val)
            this.cmb_026_range.FormattingEnabled = true;
            // The range items are plain strings. get_volt receives the saved range as text, not as
            // a number.
            this.cmb_026_range.Items.AddRange(new object[] { "1", "10", "100" });
            this.cmb_026_range.Location = new System.Drawing.Point(106, 33);
            this.cmb_026_range.Name = "cmb_026_range";
            this.cmb_026_range.Size = new System.Drawing.Size(108, 21);
            this.cmb_026_range.TabIndex = 20;

            this.lbl_026_range.AutoSize = true;
            this.lbl_026_range.Location = new System.Drawing.Point(30, 36);
            this.lbl_026_range.Name = "lbl_026_range";
            this.lbl_026_range.Size = new System.Drawing.Size(70, 13);
            this.lbl_026_range.TabIndex = 0;
            this.lbl_026_range.Text = "Messbereich:";

            this.lbl_soll_min.AutoSize = true;
            this.lbl_soll_min.Location = new System.Drawing.Point(79, 91);
            this.lbl_soll_min.Name = "lbl_soll_min";
            this.lbl_soll_min.Size = new System.Drawing.Size(27, 13);
            this.lbl_soll_min.TabIndex = 21;
            this.lbl_soll_min.Text = "Min:";

            this.num_soll_min.Location = new System.Drawing.Point(112, 89);
            this.num_soll_min.Name = "num_soll_min";
            this.num_soll_min.Size = new System.Drawing.Size(107, 20);
            this.num_soll_min.TabIndex = 22;
            // Min and max accept 0 to 10000000. They keep the default of no decimal places and the
            // default Minimum of 0.
            this.num_soll_min.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });

            this.num_soll_max.Location = new System.Drawing.Point(262, 89);
            this.num_soll_max.Name = "num_soll_max";
            this.num_soll_max.Size = new System.Drawing.Size(107, 20);
            this.num_soll_max.TabIndex = 24;
            this.num_soll_max.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });

            this.lbl_soll_max.AutoSize = true;
            this.lbl_soll_max.Location = new System.Drawing.Point(229, 91);
            this.lbl_soll_max.Name = "lbl_soll_max";
            this.lbl_soll_max.Size = new System.Drawing.Size(27, 13);
            this.lbl_soll_max.TabIndex = 23;
            this.lbl_soll_max.Text = "Max:";

            this.lbl_soll_wait.AutoSize = true;
            this.lbl_soll_wait.Location = new System.Drawing.Point(385, 91);
            this.lbl_soll_wait.Name = "lbl_soll_wait";
            this.lbl_soll_wait.Size = new System.Drawing.Size(32, 13);
            this.lbl_soll_wait.TabIndex = 26;
            this.lbl_soll_wait.Text = "Wait:";

            this.num_soll_wait.DecimalPlaces = 1;
            this.num_soll_wait.Location = new System.Drawing.Point(423, 89);
            this.num_soll_wait.Name = "num_soll_wait";
            this.num_soll_wait.Size = new System.Drawing.Size(55, 20);
            this.num_soll_wait.TabIndex = 27;
            // The decimal bits 5 with scale 1 give a default wait of 0.5 seconds, shown with one
            // decimal place.
            this.num_soll_wait.Value = new decimal(new int[] { 5, 0, 0, 65536 });
            #endregion

            #region Events
            // Hooked to OK's MouseDown, which fires before Click.
            if (this.btn_ok != null) this.btn_ok.MouseDown += new System.Windows.Forms.MouseEventHandler(this.make_026_beschreibung);
            #endregion
        }

        #region Eventhandler
        /// <summary>
        /// Only an empty description gets the default, so text the user has typed is kept.
        /// </summary>
        private void make_026_beschreibung(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.txt_Beschreibung.Text == "")
            {
                this.txt_Beschreibung.Text = "Messe Spannung";
            }
        }
        #endregion

        /// <summary>
        /// Runs step 026. step reads 0 while parameters are read, 1 during the wait, 2 during the
        /// measurement, 10 while rating and 99 after an exception. The method returns false on a
        /// missing parameter, a device error or an exception.
        /// </summary>
        public bool prf_026_Spannungsmessung_make(ref ergebniss result)
        {
            try
            {
                this.step = 0;

                #region Paramter auslesen
                string cmb_026_range_value = "";
                string result_txt;
                string antwort_txt = "";

                // Unlike the current measurement in step 028, a missing range ends the step with
                // false instead of falling back to a default.
                if (!this.get_parameter_value("cmb_026_range", ref cmb_026_range_value))
                {
                    return false;
                }
                #endregion

                #region Paramter auslesen
                string num_soll_min_value = "";
                string num_soll_max_value = "";
                string num_soll_wait_value = "";

                if (!this.get_parameter_value("num_soll_min", ref num_soll_min_value) || !this.get_parameter_value("num_soll_max", ref num_soll_max_value) || !this.get_parameter_value("num_soll_wait", ref num_soll_wait_value))
                {
                    return false;
                }
                #endregion

                #region Multimeter-Wait-Time
                this.step = 1;
                // The wait is given in seconds and parsed with the current culture, so 0.5 becomes
                // Sleep(500). Convert.ToInt32 rounds to the nearest whole millisecond.
                Thread.Sleep(Convert.ToInt32(Convert.ToDouble(num_soll_wait_value) * 1000));
                #endregion
               
                // Measure
                this.step = 2;
                // get_volt returns the reading as text. A reply of exactly "-99" ends the step
                // with false before any parsing.
                result_txt = dev_multimeter.get_volt(0, cmb_026_range_value, ref antwort_txt);

                // error
                if (result_txt == "-99") return (false);

                #region Ergebniss holen und bewerten
                this.step = 10;

                // result only receives a new empty ergebniss. The reading and the rating are kept
                // in this.Ergebniss.
                result = new ergebniss();
                this.Ergebniss = new ergebniss();

                // Parsed with the invariant culture, so the point of "4.5" stays a decimal point.
                // Text that cannot be parsed throws and ends in the catch with step 99.
                this.Ergebniss.value = Convert.ToDouble(result_txt, System.Globalization.CultureInfo.InvariantCulture);
                this.Ergebniss.SI_Einheit = "V";

                // A max above 0 enables a closed window, min <= value <= max. For example, min 4.5
                // and max 5.5 passes 5.0 and fails 5.6. A max of 0 leaves only the lower bound, so
                // with min 4.5 every reading from 4.5 upward passes. The limits are parsed with
                // the current culture, while the reading uses the invariant culture.
                if (Convert.ToDouble(num_soll_max_value) > 0)
                {
                    if (this.Ergebniss.value >= Convert.ToDouble(num_soll_min_value) && this.Ergebniss.value <= Convert.ToDouble(num_soll_max_value)) this.Ergebniss.bewertung = true; else this.Ergebniss.bewertung = false;
                }
                else
                {
                    if (this.Ergebniss.value >= Convert.ToDouble(num_soll_min_value)) this.Ergebniss.bewertung = true; else this.Ergebniss.bewertung = false;
                }
                #endregion

                return (true);
            }
            catch
            {
                // Parse errors in the wait, the limits or the reading, and exceptions from the
                // device call, all end here with step 99.
                this.step = 99;
                {
                    return (false);
                }
            }
        }
        #endregion
    }
}
