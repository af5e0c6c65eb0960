/*
 * Provides six test steps for a hardware test bench as methods of one partial class: a resistance
 * measurement with a min/max check, a timed wait, a reset that switches devices off, a voltage
 * ramp that stops once a current threshold is crossed, a camera check of an LED against a stored
 * image, and the loading of matrix cross-point selections. Each step has an init method that sets
 * typ, gives Name a default only when it is null, builds its editor controls into a new
 * grp_parameter, and then copies stored values from prf_parameter_lst into those controls. Each
 * make method reads its values by key through get_parameter_value, drives the devices, and moves
 * the shared step field forward as it goes. A make method sets step to 99 when an exception is
 * caught and returns false. When it runs to the end it writes the outcome into the Ergebniss field
 * and returns true, whether the check passed or failed.
 */
using System;

namespace Prüfsystem.Prueffunktionen.Funktionen 
{
    public partial class prf_funktionen
    {
        #region  003 Wiederstandsmessung  

        /// <summary>
        /// Builds the editor controls for the resistance step. The Name strings set here are the
        /// same keys that prf_003_Wiederstandsmessung_make passes to get_parameter_value, so
        /// renaming a control means changing both places. The controls are added to the group box
        /// first and configured afterwards, which the order of the following statements relies on.
        /// </summary>
        private void prf_003_Wiederstandsmessung_editor_init()
        {
            this.cmb_003_range = new System.Windows.Forms.ComboBox();
            this.lbl_003_range = new System.Windows.Forms.Label();            

            this.lbl_soll_min = new System.Windows.Forms.Label();
            this.num_soll_min = new System.Windows.Forms.NumericUpDown();
            this.num_soll_max = new System.Windows.Forms.NumericUpDown();
            this.lbl_soll_max = new System.Windows.Forms.Label();
            this.num_soll_wait = new System.Windows.Forms.NumericUpDown();
            this.lbl_soll_wait = new System.Windows.Forms.Label();

            // A new GroupBox replaces whatever grp_parameter referred to before, so only the
            // controls added below belong to this step's editor.
            this.grp_parameter = new System.Windows.Forms.GroupBox();
            this.grp_parameter.Controls.Add(this.lbl_003_range);
            this.grp_parameter.Controls.Add(this.cmb_003_range);

            this.grp_parameter.Controls.Add(this.num_soll_max);
            this.grp_parameter.Controls.Add(this.lbl_soll_max);
            this.grp_parameter.Controls.Add(this.num_soll_min);
            this.grp_parameter.Controls.Add(this.lbl_soll_min);
            this.grp_parameter.Controls.Add(this.num_soll_wait);
            this.grp_parameter.Controls.Add(this.lbl_soll_wait);

            // 
            // cmb_003_range
            this.cmb_003_range.FormattingEnabled = true;
            // These texts are the ranges offered to the user. make hands the range parameter
            // string to dev_multimeter.get_ohm unchanged.
            this.cmb_003_range.Items.AddRange(new object[] {
            "1",
            "10",
            "100"});
            this.cmb_003_range.Location = new System.Drawing.Point(106, 33);
            this.cmb_003_range.Name = "cmb_003_range";
            this.cmb_003_range.Size = new System.Drawing.Size(108, 21);
            this.cmb_003_range.TabIndex = 20;
            // 
            // lbl_003_range
            // 
            this.lbl_003_range.AutoSize = true;
            this.lbl_003_range.Location = new System.Drawing.Point(30, 36);
            this.lbl_003_range.Name = "lbl_003_range";
            this.lbl_003_range.Size = new System.Drawing.Size(70, 13);
            this.lbl_003_range.TabIndex = 0;
            this.lbl_003_range.Text = "Messbereich:";
            // 
            // lbl_soll_min
            // 
            this.lbl_soll_min.AutoSize = true;
            this.lbl_soll_min.Location = new System.Drawing.Point(79, 91);
            this.lbl_soll_min.Name = "lbl_soll_min";
            this.lbl_soll_min.Size = new System.Drawing.Size(27, 13);
            this.lbl_soll_min.TabIndex = 21;
            this.lbl_soll_min.Text = "Min:";
            // 
            // num_soll_min
            // 
            this.num_soll_min.Location = new System.Drawing.Point(112, 89);
            this.num_soll_min.Name = "num_soll_min";
            this.num_soll_min.Size = new System.Drawing.Size(107, 20);
            this.num_soll_min.TabIndex = 22;
            // Minimum keeps the NumericUpDown default of 0, so the lower limit can be set anywhere
            // from 0 to 10,000,000.
            this.num_soll_min.Maximum = 10000000;
            // 
            // num_soll_max
            // 
            this.num_soll_max.Location = new System.Drawing.Point(262, 89);
            this.num_soll_max.Name = "num_soll_max";
            this.num_soll_max.Size = new System.Drawing.Size(107, 20);
            this.num_soll_max.TabIndex = 24;
            // A max of 0 means there is no upper limit; see the evaluation in
            // prf_003_Wiederstandsmessung_make.
            this.num_soll_max.Maximum = 1999999999;
            // 
            // lbl_soll_max
            // 
            this.lbl_soll_max.AutoSize = true;
            this.lbl_soll_max.Location = new System.Drawing.Point(229, 91);
            this.lbl_soll_max.Name = "lbl_soll_max";
            this.lbl_soll_max.Size = new System.Drawing.Size(27, 13);
            this.lbl_soll_max.TabIndex = 23;
            this.lbl_soll_max.Text = "Max:";
            // 
            // lbl_soll_wait
            // 
            this.lbl_soll_wait.AutoSize = true;
            this.lbl_soll_wait.Location = new System.Drawing.Point(385, 91);
            this.lbl_soll_wait.Name = "lbl_soll_wait";
            this.lbl_soll_wait.Size = new System.Drawing.Size(32, 13);
            this.lbl_soll_wait.TabIndex = 26;
            this.lbl_soll_wait.Text = "Wait:";
            // 
            // num_soll_wait
            // 
            this.num_soll_wait.DecimalPlaces = 1;
            this.num_soll_wait.Location = new System.Drawing.Point(423, 89);
            this.num_soll_wait.Name = "num_soll_wait";
            this.num_soll_wait.Size = new System.Drawing.Size(55, 20);
            this.num_soll_wait.TabIndex = 27;
            // The decimal constructor keeps the scale in bits 16 to 23 of the last int, and 65536
            // is a scale of 1. So {5,0,0,65536} is 5 × 10^-1 = 0.5, giving a default wait of half
            // a second.
            this.num_soll_wait.Value = new decimal(new int[] {5,0,0,65536});
            
        }

        /// <summary>
        /// Reads range, limits and wait time, waits, takes one ohm reading from the multimeter and
        /// rates it. It returns false when a parameter cannot be read, when the multimeter returns
        /// "-99", or when any conversion or device call throws. In all other cases it returns true,
        /// and the pass or fail outcome is held in Ergebniss.bewertung.
        /// </summary>
        public bool prf_003_Wiederstandsmessung_make(ref ergebniss result)
        {
            try
            {
                // step marks how far the method got: 0 while parameters are read, 1 while waiting,
                // 2 while measuring, 10 while rating, and 99 after an exception.
                step = 0;
                string range = "";
                // An early return here leaves step at 0 and leaves Ergebniss unchanged.
                if (!get_parameter_value("cmb_003_range", ref range))
                {
                    return false;
                }

                string soll_min = "";
                string soll_wait = "";
                string soll_max = "";
                if (!get_parameter_value("num_soll_min", ref soll_min)) { return false; }
                if (!get_parameter_value("num_soll_max", ref soll_max)) { return false; }
                if (!get_parameter_value("num_soll_wait", ref soll_wait)) { return false; }

                step = 1;
                // The wait comes before the reading, in seconds converted to milliseconds. For
                // example, a wait of "0.5" gives Sleep(500).
                System.Threading.Thread.Sleep(Convert.ToInt32(Convert.ToDouble(soll_wait) * 1000));

                step = 2;
                // Channel 0 is always used. The reading comes back as text and may be in exponent
                // form.
                string wi_mess_result = dev_multimeter.get_ohm(0, range);

                // Splitting on an uppercase 'E' puts the exponent part of a reading such as
                // "4.5E+03" into the second element. A reading without an 'E' gives an array of
                // length 1.
                var wi_array = wi_mess_result.Split(new char[] { 'E' });

                // A reply of "-99" ends the step with false while step is still 2, so no result
                // object is created.
                if (wi_mess_result == "-99") return false;

                step = 10;
                // result receives a new empty instance, and all measured values are set on the
                // Ergebniss field.
                result = new ergebniss();               
                Ergebniss = new ergebniss();
                // The reading is parsed with the invariant culture, so "4.5E+03" keeps its point
                // under a decimal comma culture.
                Ergebniss.value= System.Convert.ToDouble(wi_mess_result, System.Globalization.CultureInfo.InvariantCulture);
                Ergebniss.SI_Einheit = " Ω";

                // An exponent above 10 is reported as the fixed value 999999999. For example,
                // "9.9E+37" has exponent 37 and becomes 999999999, while "4.5E+03" has exponent 3
                // and keeps 4500.
                if (wi_array.Length>1)
                {
                    double x = Convert.ToDouble(wi_array[1]);
                    if (x>10) Ergebniss.value = 999999999;
                }

                // With a positive max both bounds count and are inclusive. For min 100 and max
                // 200, a reading of 200 passes and 200.1 fails. A reading replaced by 999999999
                // fails here unless max is set at or above that value.
                if (Convert.ToDouble(soll_max) > 0)
                {
                    if (Ergebniss.value >= Convert.ToDouble(soll_min) && Ergebniss.value <= Convert.ToDouble(soll_max))
                        Ergebniss.bewertung = true;
                    else
                        Ergebniss.bewertung = false;
                }
                else
                {
                    // Only the lower bound is checked here. With min 100, a reading replaced by
                    // 999999999 passes.
                    if (Ergebniss.value >= Convert.ToDouble(soll_min))
                    {
                        Ergebniss.bewertung = true;
                    }
                    else
                        Ergebniss.bewertung = false;
                }
                        
                    // Returning true only means the measurement ran. Callers must read
                    // Ergebniss.bewertung to get pass or fail.
                    return true;
            }
            catch { step = 99; return false; }
        }

        #endregion

        #region  004 Warten

        /// <summary>
        /// The editor must be built before the parameters are loaded, because
        /// prf_004_Warten_parameter writes directly into num_004_warten.
        /// </summary>
        public bool prf_004_Warten_init()
        {
            typ = 4;
            // Only a missing Name is replaced, so a name already set on the step is kept.
            if (Name == null) Name = "004_Warten";

            prf_004_Warten_editor_init();
            prf_004_Warten_parameter();
            return true;
        }

        /// <summary>
        /// Copies the stored wait time into the numeric control. The conversion uses the current
        /// culture. A value outside the control's range, which is the NumericUpDown default of 0 to
        /// 100, makes the Value setter throw out of init, since there is no try here.
        /// </summary>
        private void prf_004_Warten_parameter()
        {
            if (this.prf_parameter_lst == null) return;

            // Every entry with a matching name is applied in list order, so if the name appears
            // twice the later entry wins.
            for (int A = 0; A < prf_parameter_lst.Count; A++)
            {
                if (prf_parameter_lst[A].name == "num_004_warten" && prf_parameter_lst[A].value_0 != null)
                    num_004_warten.Value = System.Convert.ToDecimal(prf_parameter_lst[A].value_0);
            }
        }

        /// <summary>
        /// Builds the single wait control for the wait step in a new group box.
        /// </summary>
        private void prf_004_Warten_editor_init()
        {
            this.grp_parameter = new System.Windows.Forms.GroupBox();
            this.num_004_warten = new System.Windows.Forms.NumericUpDown();
            this.lbl_004_warten = new System.Windows.Forms.Label();

            // 
            // grp_parameter
            // 
            this.grp_parameter.Controls.Add(this.num_004_warten);
            this.grp_parameter.Controls.Add(this.lbl_004_warten);

            // 
            // lbl_004_warten
            // 
            this.lbl_004_warten.AutoSize = true;
            this.lbl_004_warten.Location = new System.Drawing.Point(50, 31);
            this.lbl_004_warten.Name = "lbl_004_warten";
            this.lbl_004_warten.Size = new System.Drawing.Size(32, 13);
            this.lbl_004_warten.TabIndex = 26;
            this.lbl_004_warten.Text = "Wait:";
            // 
            // num_004_warten
            // 
            this.num_004_warten.DecimalPlaces = 2;
            this.num_004_warten.Location = new System.Drawing.Point(106, 33);
            this.num_004_warten.Name = "num_004_warten";
            this.num_004_warten.Size = new System.Drawing.Size(55, 20);
            this.num_004_warten.TabIndex = 27;
            this.num_004_warten.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            // The description is refreshed only when the OK button gets a mouse press; activating
            // the button from the keyboard does not raise MouseDown. Each call to this method adds
            // one more subscription, and repeated handlers just write the same text again.
            if (btn_ok != null) this.btn_ok.MouseDown += new System.Windows.Forms.MouseEventHandler(this.make_004_beschreibung);
          
        }

        /// <summary>
        /// Writes the current wait value into the description box. txt_Beschreibung must exist by
        /// the time OK is pressed.
        /// </summary>
        private void make_004_beschreibung(object sender, EventArgs e)
        {
            this.txt_Beschreibung.Text ="Warten: " + this.num_004_warten.Value.ToString() ;
        }

        /// <summary>
        /// Sleeps for the configured number of seconds and then reports that time as the value. The
        /// step is always rated as passed unless reading the parameter fails or something throws.
        /// </summary>
        public bool prf_004_Warten_make(ref ergebniss result)
        {
            try
            {
                step = 0;

                string soll_wait_value = "";

                step = 1;
                // If this read fails, the method returns false with step already at 1.
                if (!get_parameter_value("num_004_warten", ref soll_wait_value))
                {
                    return false;
                }
                // The seconds are converted to milliseconds. For example, "1.25" gives
                // Sleep(1250). The thread is blocked for the whole wait.
                System.Threading.Thread.Sleep(Convert.ToInt32(Convert.ToDouble(soll_wait_value) * 1000));
               
                step = 10;
                result = new ergebniss();               
                Ergebniss = new ergebniss();
                // The value is the requested wait in seconds, not a measured time.
                Ergebniss.value = System.Convert.ToDouble(soll_wait_value);
                Ergebniss.bewertung = true;          

                return true;
            }
            catch { step = 99;  return false; }
        }

        #endregion

        #region  005 Reset     

            /// <summary>
            /// The reset step has no parameters, so init builds only the editor and loads nothing
            /// from prf_parameter_lst.
            /// </summary>
            public bool prf_005_Reset_init()
            {
                typ = 5;
                if(Name==null) Name = "005_Reset";

                prf_005_Reset_editor_init();
                return true;
            }
        
            /// <summary>
            /// Gives the step an empty group box and, when the description box exists, sets its
            /// text to "Reset".
            /// </summary>
            private void prf_005_Reset_editor_init()
            {
                this.grp_parameter = new System.Windows.Forms.GroupBox();
                if (txt_Beschreibung != null) txt_Beschreibung.Text = "Reset";
            }

            /// <summary>
            /// Resets the matrix, switches off power supply outputs 1 to 4 and the load output, and
            /// clears the list lst_cls_Mvk. The step value tells which device call threw before 99
            /// replaced it. The step always rates as passed once the device calls succeed.
            /// </summary>
            public bool prf_005_Reset_make(ref ergebniss result)
            {
                try
                {
                    step = 0;

                    // The matrix is reset before any output is switched off.
                    dev_matrix.reset_matrix();

                    step = 1;
                    // Channels 1 to 4 are the same range that num_006_channel allows, so this
                    // reset switches off any channel that the ramp step can turn on.
                    dev_netzteil.set_output(1, false);
                
                    step = 2;
                    dev_netzteil.set_output(2, false);

                    step = 3;
                    dev_netzteil.set_output(3, false);

                    step = 4;
                    dev_netzteil.set_output(4, false);


                    step = 4;
                    dev_last.set_Output(false);

                    // This inner try swallows any exception from clearing the list, so a failure
                    // there does not fail the reset. The log text is appended to debug_log with no
                    // separator.
                    try
                    {
                    if (ablauf_Infos.lst_cls_Mvk.Count > 0)
                    {
                        this.ablauf_Infos.allg.debug_log+= "prf_005_Reset_make MVK LISTE";
                        ablauf_Infos.lst_cls_Mvk.Clear();
                    }
                    }
                    catch { }

                    // The text "Ok" and a passing rating are stored on Ergebniss. result receives
                    // a new empty instance.
                    step = 10;
                    result = new ergebniss();
                    this.Ergebniss = new ergebniss();
                    this.Ergebniss.text = "Ok";
                    this.Ergebniss.bewertung = true;
                    return true;
                }
                catch{ step = 99;   return false; }
              
            }

        #endregion

        #region  006 PowerRampe bis Strom   

            /// <summary>
            /// The editor has to exist before the parameters are loaded, because
            /// prf_006_PowerRampeBisStrom_parameter writes into its controls.
            /// </summary>
            public bool prf_006_PowerRampeBisStrom_init()
            {
                typ = 6;
                if (Name == null) Name = "006_PowerRampe_bis_Strom" ;

                prf_006_PowerRampeBisStrom_editor_init();
                prf_006_PowerRampeBisStrom_parameter();
                return true;
            }

            /// <summary>
            /// Copies stored ramp settings into the editor controls, matching entries by the
            /// control name. Each numeric value is converted with the current culture. A value
            /// outside a control's range, for example channel 0 or 5, makes the Value setter throw
            /// out of init.
            /// </summary>
            private void prf_006_PowerRampeBisStrom_parameter()
            {
                if (this.prf_parameter_lst == null) return;

                for (int A = 0; A < prf_parameter_lst.Count; A++)
                {
                    // The else-if chain applies at most one setting per entry, and a later
                    // duplicate overwrites an earlier one. The checkbox can only be switched on
                    // here: any value other than "True" leaves it in the unchecked state it was
                    // created with.
                    if (prf_parameter_lst[A].name == "num_006_channel" && prf_parameter_lst[A].value_0 != null)
                        num_006_channel.Value = System.Convert.ToDecimal(prf_parameter_lst[A].value_0);
                    else if (prf_parameter_lst[A].name == "num_006_strom" && prf_parameter_lst[A].value_0 != null)
                        num_006_strom.Value = System.Convert.ToDecimal(prf_parameter_lst[A].value_0);
                    else if (prf_parameter_lst[A].name == "num_006_spannung_von" && prf_parameter_lst[A].value_0 != null)
                        num_006_spannung_von.Value = System.Convert.ToDecimal(prf_parameter_lst[A].value_0);
                    else if (prf_parameter_lst[A].name == "num_006_spannung_bis" && prf_parameter_lst[A].value_0 != null)
                        num_006_spannung_bis.Value = System.Convert.ToDecimal(prf_parameter_lst[A].value_0);
                    else if (prf_parameter_lst[A].name == "num_006_rampen_schritt" && prf_parameter_lst[A].value_0 != null)
                        num_006_rampen_schritt.Value = System.Convert.ToDecimal(prf_parameter_lst[A].value_0);
                    else if (prf_parameter_lst[A].name == "num_006_rampe_bis_strom_wert" && prf_parameter_lst[A].value_0 != null)
                        num_006_rampe_bis_strom_wert.Value = System.Convert.ToDecimal(prf_parameter_lst[A].value_0);
                    else if (prf_parameter_lst[A].name == "chk_006_wert_fallend" && prf_parameter_lst[A].value_0 != null)
                        if (prf_parameter_lst[A].value_0=="True") chk_006_wert_fallend.Checked=true;
                }
                   
            }

            /// <summary>
            /// Builds the ramp editor: power supply channel, current limit, start and end voltage,
            /// number of steps, current threshold, and the direction checkbox. The checkbox is not
            /// read through get_parameter_value; make reads chk_006_wert_fallend.Checked directly.
            /// </summary>
            private void prf_006_PowerRampeBisStrom_editor_init()
            {
                this.grp_parameter = new System.Windows.Forms.GroupBox();
                this.lbl_006_channel = new System.Windows.Forms.Label();
              
                this.lbl_006_spannung_von = new System.Windows.Forms.Label();
           
                this.lbl_006_spannung_bis = new System.Windows.Forms.Label();
                this.num_006_spannung_von= new System.Windows.Forms.NumericUpDown();
                this.num_006_spannung_bis= new System.Windows.Forms.NumericUpDown();
                this.num_006_strom = new System.Windows.Forms.NumericUpDown();

                this.lbl_006_strom = new System.Windows.Forms.Label();

                this.num_006_channel = new System.Windows.Forms.NumericUpDown();
                this.lbl_006_rampen_schritt = new System.Windows.Forms.Label();
                this.num_006_rampen_schritt = new System.Windows.Forms.NumericUpDown();
                this.lbl_006_rampe_bis_strom_wert = new System.Windows.Forms.Label();
                this.num_006_rampe_bis_strom_wert = new System.Windows.Forms.NumericUpDown();
                this.chk_006_wert_fallend = new System.Windows.Forms.CheckBox();



                // 
                // grp_parameter
                // 
                this.grp_parameter.Controls.Add(this.num_006_channel);
                this.grp_parameter.Controls.Add(this.num_006_strom);
                this.grp_parameter.Controls.Add(this.lbl_006_strom);
                this.grp_parameter.Controls.Add(this.num_006_spannung_von);
                this.grp_parameter.Controls.Add(this.num_006_spannung_bis);
                this.grp_parameter.Controls.Add(this.lbl_006_spannung_von);
                this.grp_parameter.Controls.Add(this.lbl_006_spannung_bis);
                this.grp_parameter.Controls.Add(this.lbl_006_channel);
                this.grp_parameter.Controls.Add(this.num_006_rampen_schritt);
                this.grp_parameter.Controls.Add(this.lbl_006_rampen_schritt);
                this.grp_parameter.Controls.Add(this.lbl_006_rampe_bis_strom_wert);
                this.grp_parameter.Controls.Add(this.num_006_rampe_bis_strom_wert);
                this.grp_parameter.Controls.Add(this.chk_006_wert_fallend);
                
                // 
                // lbl_006_channel
                // 
                this.lbl_006_channel.AutoSize = true;
                this.lbl_006_channel.Location = new System.Drawing.Point(30, 36);
                this.lbl_006_channel.Name = "lbl_006_channel";
                this.lbl_006_channel.Size = new System.Drawing.Size(75, 13);
                this.lbl_006_channel.TabIndex = 0;
                this.lbl_006_channel.Text = "Netzteil Kanal:";
                // 
                // lbl_006_spannung_von
                // 
                this.lbl_006_spannung_von.AutoSize = true;
                this.lbl_006_spannung_von.Location = new System.Drawing.Point(23, 60);
                this.lbl_006_spannung_von.Name = "lbl_006_spannung_von";
                this.lbl_006_spannung_von.Size = new System.Drawing.Size(59, 13);
                this.lbl_006_spannung_von.TabIndex = 2;
                this.lbl_006_spannung_von.Text = "Spannung Von:";
                // 
                // num_006_spannung_von
                // 
                this.num_006_spannung_von.DecimalPlaces = 2;
                this.num_006_spannung_von.Location = new System.Drawing.Point(111, 58);
                // {32,0,0,0} is 32 with scale 0, so the start voltage can range from 0 to 32 with
                // two decimals. The end voltage below uses the same range.
                this.num_006_spannung_von.Maximum = new decimal(new int[] {32,0,0,0});
                this.num_006_spannung_von.Name = "num_006_spannung_von";
                this.num_006_spannung_von.Size = new System.Drawing.Size(67, 20);
                this.num_006_spannung_von.TabIndex = 3;
                // 
                // lbl_006_spannung_bis
                // 
                this.lbl_006_spannung_bis.AutoSize = true;
                this.lbl_006_spannung_bis.Location = new System.Drawing.Point(190, 60);
                this.lbl_006_spannung_bis.Name = "lbl_006_spannung_bis";
                this.lbl_006_spannung_bis.Size = new System.Drawing.Size(37, 13);
                this.lbl_006_spannung_bis.TabIndex = 4;
                this.lbl_006_spannung_bis.Text = "Spannung Bis:";
                // 
                // num_006_spannung_bis
                // 
                this.num_006_spannung_bis.DecimalPlaces = 2;
                this.num_006_spannung_bis.Location = new System.Drawing.Point(269, 58);
                this.num_006_spannung_bis.Maximum = new decimal(new int[] {32,0,0,0});
                this.num_006_spannung_bis.Name = "num_006_spannung_bis";
                this.num_006_spannung_bis.Size = new System.Drawing.Size(67, 20);
                this.num_006_spannung_bis.TabIndex = 5;
                // 
                // num_006_strom
                // 
                this.num_006_strom.DecimalPlaces = 3;
                this.num_006_strom.Location = new System.Drawing.Point(269, 34);
                // The current limit ranges from 0 to 5 with three decimals. make passes it to
                // set_curr before switching the output on.
                this.num_006_strom.Maximum = new decimal(new int[] {5,0,0,0});
                this.num_006_strom.Name = "num_006_strom";
                this.num_006_strom.Size = new System.Drawing.Size(67, 20);
                this.num_006_strom.TabIndex = 5;

                // 
                // lbl_006_strom
                // 
                this.lbl_006_strom.AutoSize = true;
                this.lbl_006_strom.Location = new System.Drawing.Point(230, 36);
                this.lbl_006_strom.Name = "lbl_006_strom";
                this.lbl_006_strom.Size = new System.Drawing.Size(37, 13);
                this.lbl_006_strom.TabIndex = 4;
                this.lbl_006_strom.Text = "Strom:";

                // 
                // num_006_channel
                // 
                this.num_006_channel.DecimalPlaces = 0;
                this.num_006_channel.Location = new System.Drawing.Point(111, 34);
                // The channel is limited to 1 to 4, the same channels that the reset step switches
                // off.
                this.num_006_channel.Maximum = new decimal(new int[] {4,0,0,0});
                this.num_006_channel.Minimum = new decimal(new int[] {1,0,0,0});
                this.num_006_channel.Name = "num_006_channel";
                this.num_006_channel.Size = new System.Drawing.Size(67, 20);
                this.num_006_channel.TabIndex = 6;
              
                // 
                // num_006_rampen_schritt
                // 
                this.num_006_rampen_schritt.Location = new System.Drawing.Point(415, 58);
                // The number of steps ranges from 1 to 100 and defaults to 1. It is both the
                // divisor for the step size and the loop count in make, so the lower bound of 1
                // keeps a zero divisor out of the editor.
                this.num_006_rampen_schritt.Maximum = new decimal(new int[] {100,0,0,0});
                this.num_006_rampen_schritt.Minimum = new decimal(new int[] {1,0,0,0});
                this.num_006_rampen_schritt.Name = "num_006_rampen_schritt";
                this.num_006_rampen_schritt.Size = new System.Drawing.Size(67, 20);
                this.num_006_rampen_schritt.TabIndex = 21;
                this.num_006_rampen_schritt.Value = new decimal(new int[] {1,0,0,0});
                // 
                // lbl_006_rampen_schritt
                // 
                this.lbl_006_rampen_schritt.AutoSize = true;
                this.lbl_006_rampen_schritt.Location = new System.Drawing.Point(345, 60);
                this.lbl_006_rampen_schritt.Name = "lbl_006_rampen_schritt";
                this.lbl_006_rampen_schritt.Size = new System.Drawing.Size(66, 13);
                this.lbl_006_rampen_schritt.TabIndex = 20;
                this.lbl_006_rampen_schritt.Text = "Volt Schritte:";  

                // 
                // num_006_rampe_bis_strom_wert
                // 
                this.num_006_rampe_bis_strom_wert.Location = new System.Drawing.Point(111, 84);
                this.num_006_rampe_bis_strom_wert.Maximum = new decimal(new int[] {5,0,0,0});                
                // The lower bound of 0.001 keeps the threshold above zero. Increment 0.01 sets how
                // far the spin buttons move the value.
                this.num_006_rampe_bis_strom_wert.Minimum = System.Convert.ToDecimal(0.001);
                this.num_006_rampe_bis_strom_wert.Name = "num_006_rampe_bis_strom_wert";
                this.num_006_rampe_bis_strom_wert.Size = new System.Drawing.Size(67, 20);
                this.num_006_rampe_bis_strom_wert.TabIndex = 21;
                this.num_006_rampe_bis_strom_wert.DecimalPlaces = 3;
                this.num_006_rampe_bis_strom_wert.Increment = System.Convert.ToDecimal(0.01);
                // 
                // lbl_006_rampe_bis_strom_wert
                // 
                this.lbl_006_rampe_bis_strom_wert.AutoSize = true;
                this.lbl_006_rampe_bis_strom_wert.Location = new System.Drawing.Point(15, 86);
                this.lbl_006_rampe_bis_strom_wert.Name = "lbl_006_rampe_bis_strom_wert";
                this.lbl_006_rampe_bis_strom_wert.Size = new System.Drawing.Size(66, 13);
                this.lbl_006_rampe_bis_strom_wert.TabIndex = 20;
                this.lbl_006_rampe_bis_strom_wert.Text = "Rampe Bis Strom:";   

                //
                // chk_006_wert_fallend
                //
                this.chk_006_wert_fallend.AutoSize= true;
                this.chk_006_wert_fallend.Location= new System.Drawing.Point(270, 86);
                this.chk_006_wert_fallend.Name= "chk_006_wert_fallend";
                this.chk_006_wert_fallend.Size= new System.Drawing.Size(15, 150);
                this.chk_006_wert_fallend.TabIndex= 2;
                this.chk_006_wert_fallend.Text= "Fallende Flanke";
                this.chk_006_wert_fallend.UseVisualStyleBackColor= true;

            }

            /// <summary>
            /// Sets the start voltage and current limit on the chosen channel, switches the output
            /// on, and raises the voltage step by step until the measured current crosses the
            /// threshold. It returns false only when a parameter is missing or something throws.
            /// Whether the threshold was crossed goes into Ergebniss.bewertung.
            /// </summary>
            public bool prf_006_PowerRampeBisStrom_make(ref ergebniss result)
            {
                try
                {
                    step = 0;
                    
                    string soll_channel = "";
                    string soll_strom = "";
                    string soll_spannung_von = "";
                    string soll_spannung_bis = "";
                    string soll_rampen_schritte = "";
                    string soll_rampen_bis_strom = "";

                    // Because || stops at the first failure, a missing parameter returns false
                    // with step still 0, and the later parameters are not read.
                    if (!get_parameter_value("num_006_channel", ref soll_channel) ||
                        !get_parameter_value("num_006_strom", ref soll_strom) ||
                        !get_parameter_value("num_006_spannung_von", ref soll_spannung_von) ||
                        !get_parameter_value("num_006_spannung_bis", ref soll_spannung_bis) ||
                        !get_parameter_value("num_006_rampen_schritt", ref soll_rampen_schritte) ||
                        !get_parameter_value("num_006_rampe_bis_strom_wert", ref soll_rampen_bis_strom))
                     {
                         return false;
                     }

                     step = 3;

                     // Voltage and current limit are set before the output is switched on, so the
                     // output starts at the start voltage with the chosen limit.
                     this.dev_netzteil.set_volt(Convert.ToInt16(soll_channel), soll_spannung_von);
                     this.dev_netzteil.set_curr(Convert.ToInt16(soll_channel), soll_strom);
                     this.dev_netzteil.set_output(Convert.ToInt16(soll_channel), true);

                    step =8;

                    // Step size is the voltage span divided by the number of steps. For example,
                    // from 5 V to 12 V in 7 steps gives 1 V per step. If the end is below the
                    // start, the step is negative and the ramp goes down.
                    double Schrittweite = (Convert.ToDouble(soll_spannung_bis) -Convert.ToDouble(soll_spannung_von))/Convert.ToInt32(soll_rampen_schritte);

                    double rampen_spannung = Convert.ToDouble(soll_spannung_von);
                    bool gefunden = false;
                    double aktStrom = 0;
                    double aktSpannung = 0;

                    // The first voltage applied inside the loop is start plus one step, and the
                    // last is the end voltage. In the 5 V to 12 V example the loop sets 6, 7, ...
                    // 12, so the current at the start voltage itself is never checked.
                    for (int A=0; A< Convert.ToInt32(soll_rampen_schritte); A++)
                    {                        
                        rampen_spannung = rampen_spannung + Schrittweite;
                        this.dev_netzteil.set_volt(Convert.ToInt16(soll_channel), rampen_spannung.ToString());
                        // After waiting for the output to reach the set voltage, a further fixed
                        // 500 ms passes before the current is read.
                        this.dev_netzteil.waitVolt_output(Convert.ToInt16(soll_channel), rampen_spannung.ToString());
                        System.Threading.Thread.Sleep(500);

                        var curr = this.dev_netzteil.get_Curr_output(Convert.ToInt16(soll_channel));

                        // The current is parsed with the invariant culture. The voltage on the
                        // next line is parsed with the current culture.
                        aktStrom = Convert.ToDouble(this.dev_netzteil.get_Curr_output(Convert.ToInt16(soll_channel)), System.Globalization.CultureInfo.InvariantCulture);

                        aktSpannung = Convert.ToDouble(this.dev_netzteil.get_Volt_output(Convert.ToInt16(soll_channel)));
                        double testwert = Convert.ToDouble(soll_rampen_bis_strom);
                        // Both comparisons are strict. With a rising threshold of 0.1 A, a reading
                        // of exactly 0.1 A does not stop the ramp.
                        if (!chk_006_wert_fallend.Checked && aktStrom > testwert)
                        {
                            gefunden = true;
                            break;
                        }
                        else if (chk_006_wert_fallend.Checked && aktStrom < testwert)
                        {
                            gefunden = true;
                            break;
                        }

                    }

                    // The output stays on at the last voltage reached. This method does not switch
                    // it off; prf_005_Reset_make switches channels 1 to 4 off.
                    step = 9;

                    step = 10;
                    result = new ergebniss();
                    this.Ergebniss = new ergebniss();
                    // The value is the current read in the last iteration that ran: the one at the
                    // crossing, or the one at the end voltage when no crossing was found.
                    this.Ergebniss.value = aktStrom;
                    this.Ergebniss.bewertung = gefunden;
                    this.Ergebniss.SI_Einheit = "A";
                    return true;
                }
                catch { step = 99; return false; }
            }


        #endregion

        #region  007 Kamera LED pruefen   

        /// <summary>
        /// The editor has to be built before the parameters are loaded, because
        /// prf_007_LED_parameter selects an item in cmb_007_led_auswahl.
        /// </summary>
        public bool prf_007_LED_init()
        {
            this.typ = 7;
            if (this.Name == null) this.Name = "007_Kamera_LED_pruefung";

            prf_007_LED_editor_init();
            prf_007_LED_parameter();
            return true;
        }

        /// <summary>
        /// Selects the stored LED choice in the combo box. FindStringExact ignores case, so a
        /// stored "ROT" selects the item "rot". A stored text that matches no item gives index -1,
        /// and Items[-1] then throws out of init, since there is no try here.
        /// </summary>
        private void prf_007_LED_parameter()
        {
            if (this.prf_parameter_lst == null) return;

            for (int A = 0; A < prf_parameter_lst.Count; A++)
            {
                if (prf_parameter_lst[A].name == "cmb_007_led_auswahl" && prf_parameter_lst[A].value_0 != null)
                    cmb_007_led_auswahl.SelectedItem = cmb_007_led_auswahl.Items[cmb_007_led_auswahl.FindStringExact(prf_parameter_lst[A].value_0)];
            }
        }

        /// <summary>
        /// Builds a single combo box listing the LED states the camera can check. Its item texts
        /// are the values make compares against.
        /// </summary>
        private void prf_007_LED_editor_init()
        {
            this.grp_parameter = new System.Windows.Forms.GroupBox();
            this.cmb_007_led_auswahl = new System.Windows.Forms.ComboBox();
            this.lbl_007_led_auswahl = new System.Windows.Forms.Label();

           
            // 
            // grp_parameter
            // 
            this.grp_parameter.Controls.Add(this.cmb_007_led_auswahl);
            this.grp_parameter.Controls.Add(this.lbl_007_led_auswahl);


            // 
            // lbl_007_led_auswahl
            // 
            this.lbl_007_led_auswahl.AutoSize = true;
            this.lbl_007_led_auswahl.Location = new System.Drawing.Point(50, 31);
                this.lbl_007_led_auswahl.Name = "lbl_007_led_auswahl";
                this.lbl_007_led_auswahl.Size = new System.Drawing.Size(32, 13);
                this.lbl_007_led_auswahl.TabIndex = 26;
                this.lbl_007_led_auswahl.Text = "Led-Prüfung:";

            // 
            // cmb_007_led_auswahl
            // 
            this.cmb_007_led_auswahl.Location = new System.Drawing.Point(106, 33);
            this.cmb_007_led_auswahl.Name = "cmb_007_led_auswahl";
            this.cmb_007_led_auswahl.Size = new System.Drawing.Size(55, 20);
            this.cmb_007_led_auswahl.TabIndex = 27;

            // Each item text must have a matching branch in prf_007_LED_make, because the
            // comparison there is an exact string match. An item without a branch makes the step
            // fail with step 98.
            this.cmb_007_led_auswahl.Items.Add("rot");
            this.cmb_007_led_auswahl.Items.Add("grün");
            this.cmb_007_led_auswahl.Items.Add("gelb");
            this.cmb_007_led_auswahl.Items.Add("aus");
            this.cmb_007_led_auswahl.Items.Add("Link");
            this.cmb_007_led_auswahl.Items.Add("Überspannung");
            this.cmb_007_led_auswahl.Items.Add("warten auf Modulstart US1");
            this.cmb_007_led_auswahl.Items.Add("warten auf Modulstart US2");
            this.cmb_007_led_auswahl.Items.Add("Config");
            this.cmb_007_led_auswahl.Items.Add("Bus-Run");
            this.cmb_007_led_auswahl.Items.Add("US1 ROT");
            this.cmb_007_led_auswahl.Items.Add("US1 Grün");
            this.cmb_007_led_auswahl.Items.Add("US2 ROT");
            this.cmb_007_led_auswahl.Items.Add("US2 Grün");

            
            // As in the wait step, the description is refreshed only on a mouse press on OK, and
            // each call adds one more subscription.
            if (btn_ok != null) this.btn_ok.MouseDown += new System.Windows.Forms.MouseEventHandler(this.make_007_beschreibung);
        }

        /// <summary>
        /// Uses the combo box text, so the description shows whatever the box displays when OK is
        /// pressed.
        /// </summary>
        private void make_007_beschreibung(object sender, EventArgs e)
        {
            this.txt_Beschreibung.Text  ="Prüfe LED: " + this.cmb_007_led_auswahl.Text;
        }

        /// <summary>
        /// Maps the chosen LED state to a reference image file name, has Kamera.full_auto_farbe
        /// compare against it, and copies the returned flag and text into Ergebniss. It returns
        /// false when the parameter cannot be read, when the choice has no mapping, or when
        /// something throws.
        /// </summary>
        public bool prf_007_LED_make(ref ergebniss result)
        {
            try
            {
                step = 0;
                             
                string led_soll_wert = "";

                if (!get_parameter_value("cmb_007_led_auswahl", ref led_soll_wert))
                {
                    return false;
                }                

                string Plasma_Bild;
                step = 1;
                // The comparisons are exact and case-sensitive, so the text returned by
                // get_parameter_value must match an item letter for letter.
                if (led_soll_wert == "rot")
                    Plasma_Bild = "bildpunkte_plasma_red.shsw";
                else if (led_soll_wert == "grün")
                    Plasma_Bild = "bildpunkte_plasma_green.shsw";
                else if (led_soll_wert == "gelb")
                    Plasma_Bild = "bildpunkte_plasma_yellow.shsw";
                else if (led_soll_wert == "aus")
                    Plasma_Bild = "bildpunkte_plasma_none.shsw";
                else if (led_soll_wert == "Link")
                    Plasma_Bild = "bildpunkte_plasma_link.shsw";
                else if (led_soll_wert == "Überspannung")
                    Plasma_Bild = "bildpunkte_plasma_ue-volt.shsw";
                else if (led_soll_wert == "warten auf Modulstart US1")
                    Plasma_Bild = "bildpunkte_plasma_wait_start.shsw";
                else if (led_soll_wert == "warten auf Modulstart US2")
                    Plasma_Bild = "bildpunkte_plasma_wait_US2.shsw";
                else if (led_soll_wert == "Config")
                    Plasma_Bild = "bildpunkte_plasma_config_red.shsw";
                else if (led_soll_wert == "Bus-Run")
                    Plasma_Bild = "bildpunkte_plasma_bus_green.shsw";
                else if (led_soll_wert == "US1 ROT")
                    Plasma_Bild = "bildpunkte_plasma_us1_red.shsw";
                else if (led_soll_wert == "US2 ROT")
                    Plasma_Bild = "bildpunkte_plasma_us2_red.shsw";
                else if (led_soll_wert == "US1 Grün")
                    Plasma_Bild = "bildpunkte_plasma_us1_green.shsw";
                else if (led_soll_wert == "US2 Grün")
                    Plasma_Bild = "bildpunkte_plasma_us2_green.shsw";
                else
                {
                    step = 98;
                    return false;
                }

                step = 2;
                // The path is config_dir, then the adapter type, then "_" and the file name, with
                // no separator added after config_dir. So config_dir must already end in a path
                // separator for the file to be found.
                var LedBild = Kamera.full_auto_farbe(ablauf_Infos.config_dir + ablauf_Infos.adapter_typ_OT.ToString() + "_" + Plasma_Bild, false, true, 0);

                step = 10;
                result = new ergebniss();
                this.Ergebniss = new ergebniss();
                // Item2 of the returned tuple goes into the result text and Item1 into the rating,
                // so the pass or fail outcome comes entirely from the camera call.
                this.Ergebniss.text = LedBild.Item2;
                this.Ergebniss.bewertung = LedBild.Item1;        
            
                return true;
            }
            catch { step = 99; return false; }
        }

        #endregion

        #region  008 Matrix Set CrossPoint

        /// <summary>
        /// The editor is built before the parameters are loaded, so the three cross-point combo
        /// boxes exist when prf_008_matrix_set_cross_parameter selects items in them.
        /// </summary>
        public bool prf_008_matrix_set_cross_init()
            {
                this.typ = 8;
                if (this.Name == null) this.Name = "008_matrix_set_crosspoint";

                prf_008_matrix_set_cross_editor_init();
                prf_008_matrix_set_cross_parameter();
                return true;
            }

            /// <summary>
            /// The stored parameter names have no "008", unlike the control names, for example
            /// "cmb_matrix_1_y" for cmb_008_matrix_1_y. Renaming either one breaks loading of saved
            /// steps. A stored text with no matching item is added to the list, as in step 012.
            /// </summary>
            private void prf_008_matrix_set_cross_parameter()
            {
                if (this.prf_parameter_lst == null) return;

                for (int A = 0; A < prf_parameter_lst.Count; A++)
                {
                // When FindStringExact returns -1, Items.Add appends the stored text and returns
                // its new index, which is then selected. For example, a stored text not yet in a
                // list of 8 items is added at index 8 and selected. Otherwise the index found is
                // selected.
                if (prf_parameter_lst[A].name == "cmb_matrix_1_y" && prf_parameter_lst[A].value_0 != null)
                    cmb_008_matrix_1_y.SelectedIndex = cmb_008_matrix_1_y.FindStringExact(prf_parameter_lst[A].value_0) == -1 ? cmb_008_matrix_1_y.Items.Add(prf_parameter_lst[A].value_0) : cmb_008_matrix_1_y.FindStringExact(prf_parameter_lst[A].value_0);
                else if (prf_parameter_lst[A].name == "cmb_matrix_1_x2" && prf_parameter_lst[A].value_0 != null)
                    cmb_008_matrix_1_x2.SelectedIndex = cmb_008_matrix_1_x2.FindStringExact(prf_parameter_lst[A].value_0) == -1 ? cmb_008_matrix_1_x2.Items.Add(prf_parameter_lst[A].value_0) : cmb_008_matrix_1_x2.FindStringExact(prf_parameter_lst[A].value_0);
                else if (prf_parameter_lst[A].name == "cmb_matrix_1_x1" && prf_parameter_lst[A].value_0 != null)
                        cmb_008_matrix_1_x1.SelectedIndex = cmb_008_matrix_1_x1.FindStringExact(prf_parameter_lst[A].value_0) == -1 ? cmb_008_matrix_1_x1.Items.Add(prf_parameter_lst[A].value_0) : cmb_008_matrix_1_x1.FindStringExact(prf_parameter_lst[A].value_0);
                }
            }

        #endregion

    }
}
