/*
 * Measures a voltage through the load device dev_last as test step 027 and rates it against
 * limits. The init method builds min, max and wait controls in a new group box and restores them
 * from prf_parameter_lst. Pressing OK fills an empty description with a default text. The make
 * method reads the saved limits and wait by name, sleeps, asks the device for the voltage and sets
 * this.Ergebniss with unit V and a pass or fail rating. There is no range setting, unlike the
 * multimeter variant in step 026.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        #region 027 Last Voltmeter
        /// <summary>
        /// The editor must be built before the parameters are restored, because the parameter loop
        /// writes into the controls it creates.
        /// </summary>
        public bool prf_027_Spannungsmessung_init()
        {
            this.typ = 27;
            if (this.Name == null) this.Name = "027_Last_Spannungsmessung";
            this.prf_027_Spannungsmessung_editor_init();
            this.prf_027_Spannungsmessung_parameter();

            return (true);
        }

        private void prf_027_Spannungsmessung_parameter()
        {

            if (this.prf_parameter_lst == null) return;

            for (int i = 0; i < this.prf_parameter_lst.Count; i++)
            {
                 // Values pass through Convert.ToDecimal with the current culture. A value outside
                 // a control's Minimum or Maximum makes the Value assignment throw.
                 if (this.prf_parameter_lst[i].name == "num_soll_min" && this.prf_parameter_lst[i].value_0 != null) this.num_soll_min.Value = Convert.ToDecimal(this.prf_parameter_lst[i].value_0);
                else if (this.prf_parameter_lst[i].name == "num_soll_max" && this.prf_parameter_lst[i].value_0 != null) this.num_soll_max.Value = Convert.ToDecimal(this.prf_parameter_lst[i].value_0);
                else if (this.prf_parameter_lst[i].name == "num_soll_wait" && this.prf_parameter_lst[i].value_0 != null) this.num_soll_wait.Value = Convert.ToDecimal(this.prf_parameter_lst[i].value_0);
            }
        }

        private void prf_027_Spannungsmessung_editor_init()
        {
            #region Control-Initialisation
            // These assignments replace the shared min, max and wait fields, so they refer to this
            // editor until another step builds its own.
            this.lbl_soll_min = new System.Windows.Forms.Label();
            this.num_soll_min = new System.Windows.Forms.NumericUpDown();
            this.num_soll_max = new System.Windows.Forms.NumericUpDown();
            this.lbl_soll_max = new System.Windows.Forms.Label();
            this.num_soll_wait = new System.Windows.Forms.NumericUpDown();
            this.lbl_soll_wait = new System.Windows.Forms.Label();
            #endregion

            grp_parameter = new GroupBox();
           
            #region Control-ADD
            
            this.grp_parameter.Controls.Add(this.num_soll_max);
            this.grp_parameter.Controls.Add(this.lbl_soll_max);
            this.grp_parameter.Controls.Add(this.num_soll_min);
            this.grp_parameter.Controls.Add(this.lbl_soll_min);
            this.grp_parameter.Controls.Add(this.num_soll_wait);
            this.grp_parameter.Controls.Add(this.lbl_soll_wait);
            #endregion

            #region Controls (parameter_val)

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
            // The decimal bits 1 with the sign bit set give a Minimum of -1. The min limit can
            // therefore go down to -1 here, unlike in steps 026, 028 and 029. The max control
            // keeps its Minimum of 0.
            this.num_soll_min.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });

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
            // The decimal bits 5 with scale 1 give a default wait of 0.5 seconds.
            this.num_soll_wait.Value = new decimal(new int[] { 5, 0, 0, 65536 });
            #endregion

            #region Events
            // MouseDown on OK is raised before its Click.
            if (this.btn_ok != null) this.btn_ok.MouseDown += new System.Windows.Forms.MouseEventHandler(this.make_027_beschreibung);
            #endregion
        }

        #region Eventhandler
        /// <summary>
        /// Only an empty description is filled, so user text is kept.
        /// </summary>
        private void make_027_beschreibung(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.txt_Beschreibung.Text == "")
            {
                this.txt_Beschreibung.Text = "Messe Spannung";
            }
        }
        #endregion

        /// <summary>
        /// Runs step 027. step is 0 while reading, 1 during the wait, 2 during the measurement, 10
        /// while rating and 99 after an exception. Returns false on a missing parameter, a failed
        /// device read or an exception.
        /// </summary>
        public bool prf_027_Spannungsmessung_make(ref ergebniss result)
        {
            // get_spannung fills output through ref. It starts at 0.0 so the variable is assigned
            // before the call.
            double output = 0.0;

            try
            {
                this.step = 0;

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
               
                // Measure
                this.step = 2;
                // get_spannung reports success through its return value, not through a special
                // reading as in step 026. False ends the step without a result.
                if (!this.dev_last.get_spannung(ref output)) return (false);

                #region Ergebniss holen und bewerten
                this.step = 10;

                // result only receives a new empty ergebniss. The reading and the rating go to
                // this.Ergebniss.
                result = new ergebniss();
                this.Ergebniss = new ergebniss();

                // The reading is already a double, so no text parsing is needed here.
                this.Ergebniss.value = output;
                this.Ergebniss.SI_Einheit = "V";

                // Same rule as in step 026: a max above 0 gives a window, and a max of 0 leaves
                // only a lower bound. For example, with min -1 and max 0, every reading from -1 V
                // upward passes.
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
                // Parse errors in the limits or the wait, and device exceptions, end here with
                // step 99.
                this.step = 99;
                {
                    return (false);
                }
            }
        }
        #endregion
    }
}
