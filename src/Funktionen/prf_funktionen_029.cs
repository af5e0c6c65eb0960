using System;
using System.Windows.Forms;

namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        #region 029 Last Amperemeter
        /// <summary>
        /// Sets type 29 and a default name unless one is already set. The editor is built first
        /// because the parameter loading below writes into its controls.
        /// </summary>
        public bool prf_029_Spannungsmessung_init()
        {
            this.typ = 29;
            if (this.Name == null) this.Name = "029_Last_Strommessung";
            this.prf_029_Spannungsmessung_editor_init();
            this.prf_029_Spannungsmessung_parameter();

            return (true);
        }

        private void prf_029_Spannungsmessung_parameter()
        {

            if (this.prf_parameter_lst == null) return;

            for (int i = 0; i < this.prf_parameter_lst.Count; i++)
            {
                 // This step has no range parameter; entries with other names are skipped.
                 if (this.prf_parameter_lst[i].name == "num_soll_min" && this.prf_parameter_lst[i].value_0 != null) this.num_soll_min.Value = Convert.ToDecimal(this.prf_parameter_lst[i].value_0);
                else if (this.prf_parameter_lst[i].name == "num_soll_max" && this.prf_parameter_lst[i].value_0 != null) this.num_soll_max.Value = Convert.ToDecimal(this.prf_parameter_lst[i].value_0);
                else if (this.prf_parameter_lst[i].name == "num_soll_wait" && this.prf_parameter_lst[i].value_0 != null) this.num_soll_wait.Value = Convert.ToDecimal(this.prf_parameter_lst[i].value_0);
            }
        }
        #endregion
    }
}
