/*
 * Measures a current with dev_multimeter as test step 028 and repeats the measurement when it
 * falls outside the limits. The init method builds a range combo box with six entries, plus min,
 * max and wait controls, then restores them from prf_parameter_lst. The limit controls show four
 * decimal places. The make method reads the saved parameters and waits, then measures up to three
 * times, logging each attempt to ablauf_Infos.allg.debug_log. It leaves the last reading and its
 * rating in this.Ergebniss with unit A.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Threading;
using Prüfsystem.Global;

namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        #region 028 Multimeter Amperemeter
        /// <summary>
        /// The editor is built first so that the parameter loop has controls to fill.
        /// </summary>
        public bool prf_028_Strommessung_init()
        {
            this.typ = 28;
            if (this.Name == null) this.Name = "028_Multimeter_Strommessung";
            this.prf_028_Strommessung_editor_init();
            this.prf_028_Strommessung_parameter();

            return (true);
        }

        private void prf_028_Strommessung_parameter()
        {

            if (this.prf_parameter_lst == null) return;

            for (int i = 0; i < this.prf_parameter_lst.Count; i++)
            {
                // The saved range must match an item exactly, including its decimal comma, such as
                // "0,01". Otherwise FindStringExact returns -1 and Items[-1] throws. Numbers go
                // through Convert.ToDecimal with the current culture.
                if (this.prf_parameter_lst[i].name == "cmb_028_range" && this.prf_parameter_lst[i].value_0 != null) this.cmb_028_range.SelectedItem = this.cmb_028_range.Items[this.cmb_028_range.FindStringExact(this.prf_parameter_lst[i].value_0)];
                else if (this.prf_parameter_lst[i].name == "num_soll_min" && this.prf_parameter_lst[i].value_0 != null) this.num_soll_min.Value = Convert.ToDecimal(this.prf_parameter_lst[i].value_0);
                else if (this.prf_parameter_lst[i].name == "num_soll_max" && this.prf_parameter_lst[i].value_0 != null) this.num_soll_max.Value = Convert.ToDecimal(this.prf_parameter_lst[i].value_0);
                else if (this.prf_parameter_lst[i].name == "num_soll_wait" && this.prf_parameter_lst[i].value_0 != null) this.num_soll_wait.Value = Convert.ToDecimal(this.prf_parameter_lst[i].value_0);
            }
        }

        private void prf_028_Strommessung_editor_init()
        {
            #region Control-Initialisation

            // These assignments replace the shared range, min, max and wait fields of the partial
            // class.
            this.cmb_028_range = new System.Windows.Forms.ComboBox();
            this.lbl_028_range = new System.Windows.Forms.Label();
          
            this.lbl_soll_min = new System.Windows.Forms.Label();
            this.num_soll_min = new System.Windows.Forms.NumericUpDown();
            this.num_soll_max = new System.Windows.Forms.NumericUpDown();
            this.lbl_soll_max = new System.Windows.Forms.Label();
            this.num_soll_wait = new System.Windows.Forms.NumericUpDown();
            this.lbl_soll_wait = new System.Windows.Forms.Label();
            #endregion

            grp_parameter = new GroupBox();
           
            #region Control-ADD
            this.grp_parameter.Controls.Add(this.lbl_028_range);
            this.grp_parameter.Controls.Add(this.cmb_028_range);

            this.grp_parameter.Controls.Add(this.num_soll_max);
            this.grp_parameter.Controls.Add(this.lbl_soll_max);
            this.grp_parameter.Controls.Add(this.num_soll_min);
            this.grp_parameter.Controls.Add(this.lbl_soll_min);
            this.grp_parameter.Controls.Add(this.num_soll_wait);
            this.grp_parameter.Controls.Add(this.lbl_soll_wait);
            #endregion

            #region Controls (parameter_val)
            this.cmb_028_range.FormattingEnabled = true;
            // The items are written with a decimal comma. The saved range reaches get_strom as
            // text and is not parsed here.
            this.cmb_028_range.Items.AddRange(new object[] { "0,001", "0,01", "0,1", "1", "2", "3" });
            this.cmb_028_range.Location = new System.Drawing.Point(106, 33);
            this.cmb_028_range.Name = "cmb_028_range";
            this.cmb_028_range.Size = new System.Drawing.Size(108, 21);
            this.cmb_028_range.TabIndex = 20;

            this.lbl_028_range.AutoSize = true;
            this.lbl_028_range.Location = new System.Drawing.Point(30, 36);
            this.lbl_028_range.Name = "lbl_028_range";
            this.lbl_028_range.Size = new System.Drawing.Size(70, 13);
            this.lbl_028_range.TabIndex = 0;
            this.lbl_028_range.Text = "Messbereich:";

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
            this.num_soll_min.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            // Four decimal places let limits such as 0.0015 be entered. The Minimum stays at 0.
            this.num_soll_min.DecimalPlaces = 4;

            this.num_soll_max.Location = new System.Drawing.Point(262, 89);
            this.num_soll_max.Name = "num_soll_max";
            this.num_soll_max.Size = new System.Drawing.Size(107, 20);
            this.num_soll_max.TabIndex = 24;
            this.num_soll_max.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.num_soll_max.DecimalPlaces = 4;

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
            // The decimal bits 5 with scale 1 give a default wait of 0.5 seconds.
            this.num_soll_wait.Value = new decimal(new int[] { 5, 0, 0, 65536 });
            #endregion

            #region Events
            // MouseDown on OK runs before its Click handlers.
            if (this.btn_ok != null) this.btn_ok.MouseDown += new System.Windows.Forms.MouseEventHandler(this.make_028_beschreibung);
            #endregion
        }

        #region Eventhandler
        /// <summary>
        /// Only an empty description gets the default text.
        /// </summary>
        private void make_028_beschreibung(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.txt_Beschreibung.Text == "")
            {
                this.txt_Beschreibung.Text = "Messe Strom";
            }
        }
        #endregion

        /// <summary>
        /// Runs step 028. step reads 0 while reading, 1 during the wait, 2 while measuring, 10 once
        /// a reading is rated and 99 after an exception. The method returns true after the retry
        /// loop even when the last reading failed the limits; that outcome is kept only in
        /// this.Ergebniss.bewertung.
        /// </summary>
        public bool prf_028_Strommessung_make(ref ergebniss result)
        {
            try
            {
                this.step = 0;

                #region Paramter auslesen
                string cmb_028_range_value = "";
                string result_txt;

                // A missing range falls back to "1" instead of ending the step.
                if (!this.get_parameter_value("cmb_028_range", ref cmb_028_range_value))
                {
                    cmb_028_range_value = "1";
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
                // The wait is in seconds with the current culture, so 0.5 becomes 500 ms.
                Thread.Sleep(Convert.ToInt32(Convert.ToDouble(num_soll_wait_value) * 1000));
                #endregion

                this.step = 2;
                // wiederholen, wenn Messung nicht im Toleranzfenster
                int retry = 3;
                // The body runs at least once and at most three times: retry goes 3, 2, 1, 0, and
                // the loop repeats only while the rating is false and retry is above 0. For
                // example, readings that fail, fail, then pass give three measurements ending in a
                // pass. Three failures end with the third reading rated false.
                do
                {
                    // Only repeats are logged as retries and preceded by a 333 ms pause. The
                    // logged number is the remaining count, 2 and then 1.
                    if (retry != 3)
                    {
                        this.ablauf_Infos.allg.debug_log += "ablauf - prf_028_Strommessung_make: Retry: " + retry.ToString() + " Warten!";
                        Thread.Sleep(333);
                    }

                    // Entries are appended to the debug_log string without a separator. A "-99"
                    // reply from get_strom on any attempt ends the step with false, discarding
                    // earlier readings.
                    this.ablauf_Infos.allg.debug_log += "ablauf - prf_028_Strommessung_make: Range: " + cmb_028_range_value;
                    // Measure
                    result_txt = dev_multimeter.get_strom(0, cmb_028_range_value, false);
                    // error
                    if (result_txt == "-99") return (false);
                    this.ablauf_Infos.allg.debug_log += "ablauf - prf_028_Strommessung_make: Messung: " + result_txt;

                    #region Ergebniss holen und bewerten
                    this.step = 10;

                    // Each attempt replaces this.Ergebniss, so only the last reading survives the
                    // loop. result only receives a new empty ergebniss.
                    result = new ergebniss();
                    this.Ergebniss = new ergebniss();

                    // The reading is parsed with the invariant culture, while the limits below use
                    // the current culture.
                    this.Ergebniss.value = Convert.ToDouble(result_txt, System.Globalization.CultureInfo.InvariantCulture);
                    this.Ergebniss.SI_Einheit = "A";

                    // A max above 0 gives a closed window. For example, min 0.0100 and max 0.0200
                    // passes 0.015 and fails 0.025. A max of 0 checks only value >= min.
                    if (Convert.ToDouble(num_soll_max_value) > 0)
                    {
                        if (this.Ergebniss.value >= Convert.ToDouble(num_soll_min_value) && this.Ergebniss.value <= Convert.ToDouble(num_soll_max_value)) this.Ergebniss.bewertung = true; else this.Ergebniss.bewertung = false;
                    }
                    else
                    {
                        if (this.Ergebniss.value >= Convert.ToDouble(num_soll_min_value)) this.Ergebniss.bewertung = true; else this.Ergebniss.bewertung = false;
                    }
                    #endregion

                    retry--;
                }
                while(this.Ergebniss.bewertung == false && retry > 0);

                return (true);
            }
            catch
            {
                // Parse errors and device exceptions end here with step 99, even in the middle of
                // the retries.
                this.step = 99;
                {
                    return (false);
                }
            }
        }
        #endregion
    }
}
