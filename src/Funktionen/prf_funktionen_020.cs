/*
 * Builds the editor for the current check, with six mutually exclusive sensor buttons and two
 * numeric limits. It loads the saved values into that editor and, at run time, reads the chosen
 * sensor's current and rates it. Init creates the controls before the parameter load writes into
 * them. The make method derives a selector from 1 to 6 from the stored radio values in array
 * order, reads a 16-bit milliampere count from the module found by IP, converts it to amperes and
 * compares it with both limits in a single expression.
 */
using System;
using System.Windows.Forms;

namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        #region 020_Plasma_Strom
        /// <summary>
        /// Sets type 20 and a default name unless one is already set. The editor is built first
        /// because the parameter loading below writes into its controls.
        /// </summary>
        public bool prf_020_Plasma_Strom_init()
        {
            typ = 20;
            if (Name == null) Name = "020_Plasma_Strom";
            prf_020_Plasma_Strom_editor_init();
            prf_020_Plasma_Strom_parameter();
            return true;
        }

        /// <summary>
        /// Copies the saved values into the controls by name; an exact "True" checks a radio button.
        /// A limit outside the control's Minimum or Maximum throws.
        /// </summary>
        private void prf_020_Plasma_Strom_parameter()
        {
            // With no parameter list both limits stay at 0 and no sensor is checked.
            if (prf_parameter_lst == null) return;
            // Every entry is visited, so a duplicate name takes the later value; an entry whose
            // value_0 is null leaves its control unchanged.
            for (int s = 0; s < prf_parameter_lst.Count; s++)
            {
                // Each radio branch's inner if/else takes one else, so the next else still chains
                // to the outer name test. A limit that is not a number, or that lies outside 0 to
                // 10, throws out of init, and the remaining entries are not loaded. All six
                // buttons share grp_parameter, so checking one unchecks the rest, and the last
                // "True" entry stays checked.
                if (prf_parameter_lst[s].name == "txt_strom_ip" && prf_parameter_lst[s].value_0 != null) txt_strom_ip.Text = prf_parameter_lst[s].value_0;
                else if (prf_parameter_lst[s].name == "num_soll_min" && prf_parameter_lst[s].value_0 != null) num_soll_min.Value = Convert.ToDecimal(prf_parameter_lst[s].value_0);
                else if (prf_parameter_lst[s].name == "num_soll_max" && prf_parameter_lst[s].value_0 != null) num_soll_max.Value = Convert.ToDecimal(prf_parameter_lst[s].value_0);
                else if (prf_parameter_lst[s].name == "rdb_strom_FDO_0_P_I_FDOA" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_strom_FDO_0_P_I_FDOA.Checked = true; else rdb_strom_FDO_0_P_I_FDOA.Checked = false;
                else if (prf_parameter_lst[s].name == "rdb_strom_FDO_1_P_I_FDOA" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_strom_FDO_1_P_I_FDOA.Checked = true; else rdb_strom_FDO_1_P_I_FDOA.Checked = false;
                else if (prf_parameter_lst[s].name == "rdb_strom_FDO_2_P_I_FDOA" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_strom_FDO_2_P_I_FDOA.Checked = true; else rdb_strom_FDO_2_P_I_FDOA.Checked = false;
                else if (prf_parameter_lst[s].name == "rdb_strom_FDO_M_I_FDOA" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_strom_FDO_M_I_FDOA.Checked = true; else rdb_strom_FDO_M_I_FDOA.Checked = false;
                else if (prf_parameter_lst[s].name == "rdp_strom_I_Sense_US1" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdp_strom_I_Sense_US1.Checked = true; else rdp_strom_I_Sense_US1.Checked = false;
                else if (prf_parameter_lst[s].name == "rdp_strom_I_Sense_US2" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdp_strom_I_Sense_US2.Checked = true; else rdp_strom_I_Sense_US2.Checked = false;
            }
        }

        private void prf_020_Plasma_Strom_editor_init()
        {
            // Creates new controls and replaces the fields each call. Here the limits are
            // NumericUpDown fields, not the text boxes that 018, 019 and 021 use.
            grp_parameter = new GroupBox();
            rdb_strom_FDO_0_P_I_FDOA = new RadioButton();
            rdb_strom_FDO_1_P_I_FDOA = new RadioButton();
            rdb_strom_FDO_2_P_I_FDOA = new RadioButton();
            rdb_strom_FDO_M_I_FDOA = new RadioButton();
            rdp_strom_I_Sense_US1 = new RadioButton();
            rdp_strom_I_Sense_US2 = new RadioButton();
            txt_strom_ip = new TextBox();
            lbl_strom_ip = new Label();
            num_soll_min = new NumericUpDown();
            num_soll_max = new NumericUpDown();
            lbl_strom_min = new Label();
            lbl_strom_max = new Label();
            grp_parameter.Controls.Add(rdb_strom_FDO_0_P_I_FDOA);
            grp_parameter.Controls.Add(rdb_strom_FDO_1_P_I_FDOA);
            grp_parameter.Controls.Add(rdb_strom_FDO_2_P_I_FDOA);
            grp_parameter.Controls.Add(rdb_strom_FDO_M_I_FDOA);
            grp_parameter.Controls.Add(rdp_strom_I_Sense_US1);
            grp_parameter.Controls.Add(rdp_strom_I_Sense_US2);
            grp_parameter.Controls.Add(txt_strom_ip);
            grp_parameter.Controls.Add(lbl_strom_ip);
            grp_parameter.Controls.Add(num_soll_min);
            grp_parameter.Controls.Add(lbl_strom_min);
            grp_parameter.Controls.Add(num_soll_max);
            grp_parameter.Controls.Add(lbl_strom_max);
            grp_parameter.Location = new System.Drawing.Point(293, 139);
            grp_parameter.Name = "grp_strom";
            grp_parameter.Size = new System.Drawing.Size(495, 223);
            grp_parameter.TabStop = false;
            grp_parameter.Text = "020-Plasma Strom";

            lbl_strom_ip.AutoSize = true;
            lbl_strom_ip.Location = new System.Drawing.Point(34, 31);
            lbl_strom_ip.Name = "lbl_strom_ip";
            lbl_strom_ip.Text = "Modul IP-Adresse";
            txt_strom_ip.Location = new System.Drawing.Point(130, 28);
            txt_strom_ip.Name = "txt_strom_ip";
            txt_strom_ip.Size = new System.Drawing.Size(100, 20);
            // Three sensors per row, the same size and spacing as the rails of 017.
            RadioButton[] sensoren = { rdb_strom_FDO_0_P_I_FDOA, rdb_strom_FDO_1_P_I_FDOA, rdb_strom_FDO_2_P_I_FDOA,
                rdb_strom_FDO_M_I_FDOA, rdp_strom_I_Sense_US1, rdp_strom_I_Sense_US2 };
            // The three arrays are matched by index. A new sensor needs an entry at the same
            // position in each of them, in make's name list and in the description handler; make
            // sends the index plus one as the selector.
            string[] namen = { "rdb_strom_FDO_0_P_I_FDOA", "rdb_strom_FDO_1_P_I_FDOA", "rdb_strom_FDO_2_P_I_FDOA",
                "rdb_strom_FDO_M_I_FDOA", "rdp_strom_I_Sense_US1", "rdp_strom_I_Sense_US2" };
            string[] texte = { "FDO_0_P_I_FDOA", "FDO_1_P_I_FDOA", "FDO_2_P_I_FDOA", "FDO_M_I_FDOA", "I_Sense_US1", "I_Sense_US2" };
            for (int s = 0; s < sensoren.Length; s++)
            {
                sensoren[s].AutoSize = true;
                // Column is s % 3 and row is s / 3. For example, s = 4 (I_Sense_US1) gives x = 37
                // + 1 * 140 = 177 and y = 83 + 1 * 28 = 111.
                sensoren[s].Location = new System.Drawing.Point(37 + (s % 3) * 140, 83 + (s / 3) * 28);
                sensoren[s].Name = namen[s];
                sensoren[s].Text = texte[s];
                sensoren[s].UseVisualStyleBackColor = true;
            }
            lbl_strom_min.AutoSize = true;
            lbl_strom_min.Location = new System.Drawing.Point(38, 185);
            lbl_strom_min.Name = "lbl_strom_min";
            lbl_strom_min.Text = "Min";
            // Both limits span 0 to 10 A with three decimals, i.e. to the milliampere.
            num_soll_min.Location = new System.Drawing.Point(67, 182);
            num_soll_min.Name = "num_soll_min";
            num_soll_min.Size = new System.Drawing.Size(100, 20);
            num_soll_min.DecimalPlaces = 3;
            // Minimum keeps its default of 0, so a stored negative limit cannot be loaded.
            num_soll_min.Maximum = 10;
            lbl_strom_max.AutoSize = true;
            lbl_strom_max.Location = new System.Drawing.Point(201, 185);
            lbl_strom_max.Name = "lbl_strom_max";
            lbl_strom_max.Text = "Max";
            num_soll_max.Location = new System.Drawing.Point(234, 182);
            num_soll_max.Name = "num_soll_max";
            num_soll_max.Size = new System.Drawing.Size(100, 20);
            num_soll_max.DecimalPlaces = 3;
            num_soll_max.Maximum = 10;

            // The handler is attached only when btn_ok exists; MouseDown fires before the button's
            // Click.
            if (btn_ok != null) btn_ok.MouseDown += make_020_beschreibung;
        }

        /// <summary>
        /// Fills only an empty description with the selected sensor; with none checked it stays empty.
        /// </summary>
        private void make_020_beschreibung(Object sender, EventArgs e)
        {
            if (txt_Beschreibung.Text == "")
            {
                // The live controls are tested in array order, and the first checked button names
                // the description. Only an exactly empty description is filled.
                if (rdb_strom_FDO_0_P_I_FDOA.Checked) txt_Beschreibung.Text = "FDO_0_P_I_FDOA Strom lesen und vergleichen";
                else if (rdb_strom_FDO_1_P_I_FDOA.Checked) txt_Beschreibung.Text = "FDO_1_P_I_FDOA Strom lesen und vergleichen";
                else if (rdb_strom_FDO_2_P_I_FDOA.Checked) txt_Beschreibung.Text = "FDO_2_P_I_FDOA Strom lesen und vergleichen";
                else if (rdb_strom_FDO_M_I_FDOA.Checked) txt_Beschreibung.Text = "FDO_M_I_FDOA Strom lesen und vergleichen";
                else if (rdp_strom_I_Sense_US1.Checked) txt_Beschreibung.Text = "I_Sense_US1 Strom lesen und vergleichen";
                else if (rdp_strom_I_Sense_US2.Checked) txt_Beschreibung.Text = "I_Sense_US2 Strom lesen und vergleichen";
            }
        }

        /// <summary>
        /// Reads the selected sensor (group 0x0A, selector 1..6 in the order above) in milliamperes
        /// and rates it in amperes against the inclusive limits. Returns false if a parameter is
        /// missing, no sensor is selected, the module does not answer, or anything throws (step 99).
        /// </summary>
        public bool prf_020_Plasma_Strom_make(ref ergebniss result)
        {
            try
            {
                // step marks the stage reached: 0 limits, 3 IP and sensor, 7 module lookup, 8
                // request, 10 rating. Any exception overwrites it with 99.
                step = 0;
                string min = "";
                string max = "";
                // The limits come back as text and are parsed only in the rating below.
                if (!get_parameter_value("num_soll_min", ref min) ||
                    !get_parameter_value("num_soll_max", ref max)) return false;

                step = 3;
                string ip_addr = "";
                if (!get_parameter_value("txt_strom_ip", ref ip_addr)) return false;
                // This list must match the editor's names and their order, because position s
                // decides selector s + 1.
                string[] sensoren = { "rdb_strom_FDO_0_P_I_FDOA", "rdb_strom_FDO_1_P_I_FDOA", "rdb_strom_FDO_2_P_I_FDOA",
                    "rdb_strom_FDO_M_I_FDOA", "rdp_strom_I_Sense_US1", "rdp_strom_I_Sense_US2" };
                byte auswahl = 0;
                for (int s = 0; s < sensoren.Length; s++)
                {
                    string rdb = "";
                    // All six parameters must exist; one missing name returns false even when
                    // another sensor is selected.
                    if (!get_parameter_value(sensoren[s], ref rdb)) return false;
                    // The first "True" wins. If the second and fifth names both read "True",
                    // auswahl is 2, which selects FDO_1_P_I_FDOA.
                    if (rdb == "True" && auswahl == 0) auswahl = (byte)(s + 1);
                }

                step = 7;
                // Looked up only while cls_mvk_funkt is null; later runs reuse it even if the IP
                // changes. If index stays at -99, the negative lookup ends the run at step 99 when
                // it throws.
                if (cls_mvk_funkt == null)
                {
                    int index = -99;
                    lst_mvk_find(ip_addr, ref index);
                    cls_mvk_funkt = ablauf_Infos.lst_cls_Mvk[index];
                }

                step = 8;
                // With no sensor selected nothing is sent and the step fails.
                if (auswahl == 0) return false;
                UInt16 milliampere = 0;
                // Group 0x0A; the last byte carries the selector, from 1 to 6.
                byte[] read_request = { 0x00, 0x09, 0x00, 0x0A, 0x0A, 0x00, 0x00, 0x00, auswahl };
                // A false from the module returns false at step 8, with Ergebniss unchanged.
                if (!cls_mvk_funkt.send_read_request_uint16(read_request, ref milliampere)) return false;

                step = 10;
                // result gets a new, empty ergebniss; value, unit, text and rating go into the
                // Ergebniss field.
                result = new ergebniss();
                Ergebniss = new ergebniss();
                // Dividing by 1000.0 keeps the fraction: 1234 mA gives 1.234 A. The largest reply,
                // 65535, gives 65.535 A, which is above the 10 A that either limit can reach.
                Ergebniss.value = milliampere / 1000.0;
                Ergebniss.SI_Einheit = "A";
                // A reading of 0 A is shown through the text, as the row shows text for value 0.
                if (Ergebniss.value == 0) Ergebniss.text = "0 A";
                // Both limits are inclusive and parsed in the current culture. For example, limits
                // 0.5 and 2 pass 1.234 A. There is no inner catch here, so a limit that does not
                // parse ends the run at step 99, with Ergebniss already holding the reading.
                Ergebniss.bewertung = Ergebniss.value >= Convert.ToDouble(min) && Ergebniss.value <= Convert.ToDouble(max);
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
