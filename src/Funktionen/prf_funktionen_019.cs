/*
 * Builds the editor for the board-address check, loads the saved IP address and text limits into
 * it, and at run time reads the address from the module as a 16-bit number and rates its decimal
 * text. Init creates the controls before the parameter load writes into them. The make method
 * takes its values from get_parameter_value, finds the module by IP only while cls_mvk_funkt is
 * null, sends one request with a fixed selector and stores the text and rating in Ergebniss.
 */
using System;
using System.Windows.Forms;

namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        #region 019_Plasma_Scheibenadresse
        /// <summary>
        /// Sets type 19 and a default name unless one is already set. The editor is built first
        /// because the parameter loading below writes into its controls.
        /// </summary>
        public bool prf_019_Plasma_Scheibenadresse_init()
        {
            typ = 19;
            if (Name == null) Name = "019_Plasma_Scheibenadresse";
            prf_019_Plasma_Scheibenadresse_editor_init();
            prf_019_Plasma_Scheibenadresse_parameter();
            return true;
        }

        /// <summary>
        /// Copies the saved values into the controls by name.
        /// </summary>
        private void prf_019_Plasma_Scheibenadresse_parameter()
        {
            // With no parameter list the text boxes stay empty.
            if (prf_parameter_lst == null) return;
            // Every entry is visited, so a duplicate name takes the later value; an entry whose
            // value_0 is null leaves its control unchanged.
            for (int s = 0; s < prf_parameter_lst.Count; s++)
            {
                // The parameter name "txt_schreibenadresse_ip" is also the name make looks up, so
                // both spellings must change together.
                if (prf_parameter_lst[s].name == "txt_schreibenadresse_ip" && prf_parameter_lst[s].value_0 != null) txt_schreibenadresse_ip.Text = prf_parameter_lst[s].value_0;
                else if (prf_parameter_lst[s].name == "txt_soll_min" && prf_parameter_lst[s].value_0 != null) txt_soll_min.Text = prf_parameter_lst[s].value_0;
                else if (prf_parameter_lst[s].name == "txt_soll_max" && prf_parameter_lst[s].value_0 != null) txt_soll_max.Text = prf_parameter_lst[s].value_0;
            }
        }

        private void prf_019_Plasma_Scheibenadresse_editor_init()
        {
            // Creates new controls and replaces the fields each call. There are no radio buttons,
            // because the request uses a fixed selector.
            grp_parameter = new GroupBox();
            txt_schreibenadresse_ip = new TextBox();
            lbl_schreibenadresse_ip = new Label();
            txt_soll_min = new TextBox();
            txt_soll_max = new TextBox();
            lbl_schreibenadresse_min = new Label();
            lbl_schreibenadresse_max = new Label();
            grp_parameter.Controls.Add(txt_schreibenadresse_ip);
            grp_parameter.Controls.Add(lbl_schreibenadresse_ip);
            grp_parameter.Controls.Add(txt_soll_min);
            grp_parameter.Controls.Add(lbl_schreibenadresse_min);
            grp_parameter.Controls.Add(txt_soll_max);
            grp_parameter.Controls.Add(lbl_schreibenadresse_max);
            grp_parameter.Location = new System.Drawing.Point(12, 162);
            grp_parameter.Name = "grp_plasma_scheibenadresse";
            grp_parameter.Size = new System.Drawing.Size(495, 223);
            grp_parameter.TabStop = false;
            grp_parameter.Text = "019-Plasma Scheibenadresse";

            lbl_schreibenadresse_ip.AutoSize = true;
            lbl_schreibenadresse_ip.Location = new System.Drawing.Point(34, 31);
            lbl_schreibenadresse_ip.Name = "lbl_schreibenadresse_ip";
            lbl_schreibenadresse_ip.Text = "Modul IP-Adresse";
            txt_schreibenadresse_ip.Location = new System.Drawing.Point(130, 28);
            txt_schreibenadresse_ip.Name = "txt_schreibenadresse_ip";
            txt_schreibenadresse_ip.Size = new System.Drawing.Size(100, 20);
            lbl_schreibenadresse_min.AutoSize = true;
            lbl_schreibenadresse_min.Location = new System.Drawing.Point(33, 115);
            lbl_schreibenadresse_min.Name = "lbl_schreibenadresse_min";
            lbl_schreibenadresse_min.Text = "Min";
            txt_soll_min.Location = new System.Drawing.Point(62, 112);
            txt_soll_min.Name = "txt_soll_min";
            txt_soll_min.Size = new System.Drawing.Size(100, 20);
            lbl_schreibenadresse_max.AutoSize = true;
            lbl_schreibenadresse_max.Location = new System.Drawing.Point(196, 115);
            lbl_schreibenadresse_max.Name = "lbl_schreibenadresse_max";
            lbl_schreibenadresse_max.Text = "Max";
            txt_soll_max.Location = new System.Drawing.Point(229, 112);
            txt_soll_max.Name = "txt_soll_max";
            txt_soll_max.Size = new System.Drawing.Size(100, 20);

            // The handler is attached only when btn_ok exists; MouseDown fires before the button's
            // Click.
            if (btn_ok != null) btn_ok.MouseDown += make_019_beschreibung;
        }

        /// <summary>
        /// Fills only an empty description.
        /// </summary>
        private void make_019_beschreibung(Object sender, EventArgs e)
        {
            // The text is fixed because there is no selection to describe. Only an exactly empty
            // description is filled, so a single space counts as entered.
            if (txt_Beschreibung.Text == "") txt_Beschreibung.Text = "Scheibenadresse lesen und vergleichen";
        }

        /// <summary>
        /// Reads the board address as a 16-bit number (group 0x09, selector 0x00) and rates it as
        /// 013 rates the F-address: a numeric range, or an exact text match when a limit is not a
        /// number. Returns false if a parameter is missing, the module does not answer, or
        /// anything throws (step 99).
        /// </summary>
        public bool prf_019_Plasma_Scheibenadresse_make(ref ergebniss result)
        {
            try
            {
                // step marks the stage reached: 0 limits, 3 IP, 7 module lookup, 8 request, 10
                // rating. Any exception overwrites it with 99.
                step = 0;
                string min = "";
                string max = "";
                if (!get_parameter_value("txt_soll_min", ref min) ||
                    !get_parameter_value("txt_soll_max", ref max)) return false;

                step = 3;
                string ip_addr = "";
                // A missing IP parameter returns false at step 3, before any module is contacted.
                if (!get_parameter_value("txt_schreibenadresse_ip", ref ip_addr)) return false;

                step = 7;
                // Found once and then reused, even if the IP parameter changes. If index stays at
                // -99, the negative index goes to lst_cls_Mvk and the run ends at step 99 when
                // that throws.
                if (cls_mvk_funkt == null)
                {
                    int index = -99;
                    lst_mvk_find(ip_addr, ref index);
                    cls_mvk_funkt = ablauf_Infos.lst_cls_Mvk[index];
                }

                step = 8;
                UInt16 u16 = 0;
                // Group 0x09 with selector 0x00; no other byte depends on the parameters.
                byte[] read_request = { 0x00, 0x09, 0x00, 0x0A, 0x09, 0x00, 0x00, 0x00, 0x00 };
                // A false from the module returns false at step 8, with Ergebniss unchanged.
                if (!cls_mvk_funkt.send_read_request_uint16(read_request, ref u16)) return false;
                // The number becomes plain decimal digits: 258 gives "258", with no padding, so a
                // text limit "0258" would never match it exactly.
                string val = u16.ToString();

                step = 10;
                // result gets a new, empty ergebniss; the text and rating go into the Ergebniss
                // field.
                result = new ergebniss();
                Ergebniss = new ergebniss();
                Ergebniss.text = val;
                Ergebniss.bewertung = false;
                try
                {
                    // The reading always parses, so the exact-match fallback runs only when a
                    // limit is not a number. Example: min "1" and max "300" pass a reading of 258.
                    // With min "258" and max "x", max fails to parse, and only a reading of
                    // exactly 258 passes.
                    double minValue = Convert.ToDouble(min);
                    double maxValue = Convert.ToDouble(max);
                    double value = Convert.ToDouble(val);
                    if ((value >= minValue) && (value <= maxValue)) Ergebniss.bewertung = true;
                }
                catch { if (val == min || val == max) Ergebniss.bewertung = true; }
                // true means the read succeeded; the verdict is in Ergebniss.bewertung.
                return true;
            }
            catch
            {
                step = 99;
                return false;
            }
        }
        #endregion
    }
}
