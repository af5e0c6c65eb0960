/*
 * Measures a current through the load device dev_last as test step 029 and rates it against
 * limits. The init method builds min, max and wait controls in a new group box and restores them
 * from prf_parameter_lst. Pressing OK fills an empty description with a default text. The make
 * method pauses 100 ms, reads the saved limits and wait by name and sleeps for the wait. It then
 * reads the current and stores it in this.Ergebniss with unit A and a pass or fail rating.
 */
using System;
using System.Windows.Forms;

namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        #region 029 Last Amperemeter
        /// <summary>
        /// The editor controls are created before the parameter loop writes into them.
        /// </summary>
        public bool prf_029_Strommessung_init()
        {
            this.typ = 29;
            if (this.Name == null) this.Name = "029_Last_Strommessung";
            this.prf_029_Strommessung_editor_init();
            this.prf_029_Strommessung_parameter();

            return (true);
        }

        private void prf_029_Strommessung_parameter()
        {

            if (this.prf_parameter_lst == null) return;

            for (int i = 0; i < this.prf_parameter_lst.Count; i++)
            {
                 // Values pass through Convert.ToDecimal with the current culture. A value above
                 // 10000000 makes the Value assignment throw.
                 if (this.prf_parameter_lst[i].name == "num_soll_min" && this.prf_parameter_lst[i].value_0 != null) this.num_soll_min.Value = Convert.ToDecimal(this.prf_parameter_lst[i].value_0);
                else if (this.prf_parameter_lst[i].name == "num_soll_max" && this.prf_parameter_lst[i].value_0 != null) this.num_soll_max.Value = Convert.ToDecimal(this.prf_parameter_lst[i].value_0);
                else if (this.prf_parameter_lst[i].name == "num_soll_wait" && this.prf_parameter_lst[i].value_0 != null) this.num_soll_wait.Value = Convert.ToDecimal(this.prf_parameter_lst[i].value_0);
            }
        }

        //Paramter zur Prüfung
        private void prf_029_Strommessung_editor_init()
        {

            // These assignments replace the shared min, max and wait fields and grp_parameter with
            // new controls for this step.
            lbl_soll_min = new System.Windows.Forms.Label();
            num_soll_min = new NumericUpDown();

            num_soll_max = new NumericUpDown();
            lbl_soll_max = new Label();

            num_soll_wait = new NumericUpDown();
            lbl_soll_wait = new Label();

            grp_parameter = new GroupBox();

            grp_parameter.Controls.Add(num_soll_max);
            grp_parameter.Controls.Add(lbl_soll_max);

            grp_parameter.Controls.Add(num_soll_min);
            grp_parameter.Controls.Add(lbl_soll_min);

            grp_parameter.Controls.Add(num_soll_wait);
            grp_parameter.Controls.Add(lbl_soll_wait);


            //
            // lbl_soll_min
            //
            lbl_soll_min.AutoSize = true;
            lbl_soll_min.Location = new System.Drawing.Point(79, 91);
            lbl_soll_min.Name = "lbl_soll_min";
            lbl_soll_min.Size = new System.Drawing.Size(27, 13);
            lbl_soll_min.TabIndex = 21;
            lbl_soll_min.Text = "Min:";
            //
            // num_soll_min
            //
            num_soll_min.Location = new System.Drawing.Point(112, 89);
            num_soll_min.Name = "num_soll_min";
            num_soll_min.Size = new System.Drawing.Size(107, 20);
            num_soll_min.TabIndex = 22;
            // The int converts implicitly to decimal. The limits keep the default of no decimal
            // places and a Minimum of 0.
            num_soll_min.Maximum = 10000000;
            //
            // num_soll_max
            //
            num_soll_max.Location = new System.Drawing.Point(262, 89);
            num_soll_max.Name = "num_soll_max";
            num_soll_max.Size = new System.Drawing.Size(107, 20);
            num_soll_max.TabIndex = 24;
            num_soll_max.Maximum = 10000000;
            //
            // lbl_soll_max
            //
            lbl_soll_max.AutoSize = true;
            lbl_soll_max.Location = new System.Drawing.Point(229, 91);
            lbl_soll_max.Name = "lbl_soll_max";
            lbl_soll_max.Size = new System.Drawing.Size(27, 13);
            lbl_soll_max.TabIndex = 23;
            lbl_soll_max.Text = "Max:";
            //
            // lbl_soll_wait
            //
            lbl_soll_wait.AutoSize = true;
            lbl_soll_wait.Location = new System.Drawing.Point(385, 91);
            lbl_soll_wait.Name = "lbl_soll_wait";
            lbl_soll_wait.Size = new System.Drawing.Size(32, 13);
            lbl_soll_wait.TabIndex = 26;
            lbl_soll_wait.Text = "Wait:";
            //
            // num_soll_wait
            //
            num_soll_wait.DecimalPlaces = 1;
            num_soll_wait.Location = new System.Drawing.Point(423, 89);
            num_soll_wait.Name = "num_soll_wait";
            num_soll_wait.Size = new System.Drawing.Size(55, 20);
            num_soll_wait.TabIndex = 27;
            // The decimal bits 5 with scale 1 give a default wait of 0.5 seconds.
            num_soll_wait.Value = new decimal(new int[] { 5, 0x00, 0x00, 65536 });

            // MouseDown on OK fires before its Click.
            if (btn_ok != null) btn_ok.MouseDown += make_029_beschreibung;//hier kommt die Funktion zum Erstellen der Beschreibung hin
        }

        /// <summary>
        /// Erstellt die Beschreibung für die Prüfung automatisch
        /// </summary>
        /// <param name="sender">von wem der Event kam</param>
        /// <param name="e">welches event</param>
        private void make_029_beschreibung(object sender, MouseEventArgs e)
        {
            // Only an empty description is filled, so user text is kept.
            if (txt_Beschreibung.Text == "")
            {
                txt_Beschreibung.Text = "Messe Strom";


            }

        }
        /// <summary>
        /// Hier wird der Ablauf definiert
        /// </summary>
        /// <param name="result">Rückgabewert der Prüfung</param>
        /// <returns>true wenn es funktioniert hat</returns>
        public bool prf_029_Strommessung_make(ref ergebniss result)
        {
            // The fixed 100 ms pause runs outside the try, before the configured wait.
            System.Threading.Thread.Sleep(100);
            try
            {
                // The step codes here differ from the other steps: 2 while reading, 3 for a
                // missing parameter, 4 during the wait, 5 while reading the device, 8 and then 10
                // while rating, and 99 after an exception.
                step = 2;
                string soll = "";
                string wait = "";
                string soll_max = "";
                if (!get_parameter_value("num_soll_min", ref soll) ||
                    !get_parameter_value("num_soll_wait", ref wait) ||
                    !get_parameter_value("num_soll_max", ref soll_max))
                {
                    step = 3;
                    return false;
                }

                step = 4;
                // The wait is parsed with the current culture. The cast truncates toward zero
                // instead of rounding, so 0.5 becomes 500 ms.
                System.Threading.Thread.Sleep((int)(Convert.ToDouble(wait) * 1000));

                step = 5;
                double value = 0;

                // get_strom fills value through ref and returns false on failure. That ends the
                // step without a result and leaves step at 5.
                if (!(dev_last.get_strom(ref value))) return false;

                step = 8;

                //Ausgabe des erstellten Prüfergebnisses

                step = 10;
                // result only receives a new empty ergebniss. The reading and the rating go to
                // Ergebniss.
                result = new ergebniss();
                Ergebniss = new ergebniss();
                Ergebniss.value = value;
                Ergebniss.SI_Einheit = "A";

                // A max above 0 gives a window min <= value <= max, for example min 1 and max 2
                // passes 1.5. A max of 0 checks only value >= min.
                if (Convert.ToDouble(soll_max) > 0)
                {
                    if (Ergebniss.value >= Convert.ToDouble(soll) && Ergebniss.value <= Convert.ToDouble(soll_max)) Ergebniss.bewertung = true;
                    else Ergebniss.bewertung = false;
                }
                else
                {
                    if (Ergebniss.value >= Convert.ToDouble(soll)) Ergebniss.bewertung = true;
                    else Ergebniss.bewertung = false;
                }

                return true;
            }
            catch
            {
                // Parse errors in the wait or the limits, and device exceptions, end here with
                // step 99.
                step = 99;
                return false;
            }

        }
        #endregion
    }
}
