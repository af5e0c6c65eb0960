/*
 * Builds the editor for the hardware-version check, with three exclusive source buttons and text
 * limits, and loads the saved values into it. At run time it reads the version bytes for the
 * chosen source, formats them as dotted text and rates that text. Init creates the controls before
 * the parameter load writes into them. The make method takes its choices from get_parameter_value,
 * finds the module by IP only while cls_mvk_funkt is null, and stores the formatted version and
 * its rating in Ergebniss.
 */
using System;
using System.Windows.Forms;

namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        #region 021_Plasma_HW_Version
        /// <summary>
        /// Sets type 21 and a default name unless one is already set. The editor is built first
        /// because the parameter loading below writes into its controls.
        /// </summary>
        public bool prf_021_Plasma_HW_Version_init()
        {
            typ = 21;
            if (Name == null) Name = "021_Plasma_HW_Version";
            prf_021_Plasma_HW_Version_editor_init();
            prf_021_Plasma_HW_Version_parameter();
            return true;
        }

        /// <summary>
        /// Copies the saved values into the controls by name; an exact "True" checks a radio button.
        /// </summary>
        private void prf_021_Plasma_HW_Version_parameter()
        {
            // With no parameter list the text boxes stay empty and no source is checked.
            if (prf_parameter_lst == null) return;
            // Every entry is visited, so a duplicate name takes the later value; an entry whose
            // value_0 is null leaves its control unchanged.
            for (int s = 0; s < prf_parameter_lst.Count; s++)
            {
                // Each radio branch's inner if/else takes one else, so the next else still chains
                // to the outer name test. The three buttons share grp_parameter, so checking one
                // unchecks the others, and the last "True" entry stays checked.
                if (prf_parameter_lst[s].name == "txt_hwVersion_ip" && prf_parameter_lst[s].value_0 != null) txt_hwVersion_ip.Text = prf_parameter_lst[s].value_0;
                else if (prf_parameter_lst[s].name == "txt_soll_min" && prf_parameter_lst[s].value_0 != null) txt_soll_min.Text = prf_parameter_lst[s].value_0;
                else if (prf_parameter_lst[s].name == "txt_soll_max" && prf_parameter_lst[s].value_0 != null) txt_soll_max.Text = prf_parameter_lst[s].value_0;
                else if (prf_parameter_lst[s].name == "rdb_hwVersion_produkt" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_hwVersion_produkt.Checked = true; else rdb_hwVersion_produkt.Checked = false;
                else if (prf_parameter_lst[s].name == "rdb_hwVersion_fdo" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_hwVersion_fdo.Checked = true; else rdb_hwVersion_fdo.Checked = false;
                else if (prf_parameter_lst[s].name == "rdb_hwVersion_fhead" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_hwVersion_fhead.Checked = true; else rdb_hwVersion_fhead.Checked = false;
            }
        }

        private void prf_021_Plasma_HW_Version_editor_init()
        {
            // Creates new controls and replaces the fields each call, including txt_soll_min and
            // txt_soll_max, which 018 and 019 also assign.
            grp_parameter = new GroupBox();
            rdb_hwVersion_produkt = new RadioButton();
            rdb_hwVersion_fdo = new RadioButton();
            rdb_hwVersion_fhead = new RadioButton();
            txt_hwVersion_ip = new TextBox();
            lbl_hwVersion_ip = new Label();
            txt_soll_min = new TextBox();
            txt_soll_max = new TextBox();
            lbl_hwVersion_min = new Label();
            lbl_hwVersion_max = new Label();
            grp_parameter.Controls.Add(rdb_hwVersion_produkt);
            grp_parameter.Controls.Add(rdb_hwVersion_fdo);
            grp_parameter.Controls.Add(rdb_hwVersion_fhead);
            grp_parameter.Controls.Add(txt_hwVersion_ip);
            grp_parameter.Controls.Add(lbl_hwVersion_ip);
            grp_parameter.Controls.Add(txt_soll_min);
            grp_parameter.Controls.Add(lbl_hwVersion_min);
            grp_parameter.Controls.Add(txt_soll_max);
            grp_parameter.Controls.Add(lbl_hwVersion_max);
            grp_parameter.Location = new System.Drawing.Point(12, 162);
            grp_parameter.Name = "grp_plasma_hwversion";
            grp_parameter.Size = new System.Drawing.Size(495, 223);
            grp_parameter.TabStop = false;
            grp_parameter.Text = "021-Plasma HW-Version";

            lbl_hwVersion_ip.AutoSize = true;
            lbl_hwVersion_ip.Location = new System.Drawing.Point(34, 31);
            lbl_hwVersion_ip.Name = "lbl_hwVersion_ip";
            lbl_hwVersion_ip.Text = "Modul IP-Adresse";
            txt_hwVersion_ip.Location = new System.Drawing.Point(130, 28);
            txt_hwVersion_ip.Name = "txt_hwVersion_ip";
            txt_hwVersion_ip.Size = new System.Drawing.Size(100, 20);
            // The buttons run FHEAD, FDO, Produkt from left to right, the same order in which make
            // and the description handler test them.
            rdb_hwVersion_fhead.AutoSize = true;
            rdb_hwVersion_fhead.Location = new System.Drawing.Point(37, 83);
            rdb_hwVersion_fhead.Name = "rdb_hwVersion_fhead";
            rdb_hwVersion_fhead.Text = "FHEAD";
            rdb_hwVersion_fhead.UseVisualStyleBackColor = true;
            rdb_hwVersion_fdo.AutoSize = true;
            rdb_hwVersion_fdo.Location = new System.Drawing.Point(120, 83);
            rdb_hwVersion_fdo.Name = "rdb_hwVersion_fdo";
            rdb_hwVersion_fdo.Text = "FDO";
            rdb_hwVersion_fdo.UseVisualStyleBackColor = true;
            rdb_hwVersion_produkt.AutoSize = true;
            rdb_hwVersion_produkt.Location = new System.Drawing.Point(192, 83);
            rdb_hwVersion_produkt.Name = "rdb_hwVersion_produkt";
            rdb_hwVersion_produkt.Text = "Produkt";
            rdb_hwVersion_produkt.UseVisualStyleBackColor = true;
            lbl_hwVersion_min.AutoSize = true;
            lbl_hwVersion_min.Location = new System.Drawing.Point(33, 115);
            lbl_hwVersion_min.Name = "lbl_hwVersion_min";
            lbl_hwVersion_min.Text = "Min";
            txt_soll_min.Location = new System.Drawing.Point(62, 112);
            txt_soll_min.Name = "txt_soll_min";
            txt_soll_min.Size = new System.Drawing.Size(100, 20);
            lbl_hwVersion_max.AutoSize = true;
            lbl_hwVersion_max.Location = new System.Drawing.Point(196, 115);
            lbl_hwVersion_max.Name = "lbl_hwVersion_max";
            lbl_hwVersion_max.Text = "Max";
            txt_soll_max.Location = new System.Drawing.Point(229, 112);
            txt_soll_max.Name = "txt_soll_max";
            txt_soll_max.Size = new System.Drawing.Size(100, 20);

            // The handler is attached only when btn_ok exists; MouseDown fires before the button's
            // Click.
            if (btn_ok != null) btn_ok.MouseDown += make_021_beschreibung;
        }

        /// <summary>
        /// Fills only an empty description; with no radio checked it stays empty.
        /// </summary>
        private void make_021_beschreibung(Object sender, EventArgs e)
        {
            if (txt_Beschreibung.Text == "")
            {
                // The live controls are tested in the order FHEAD, FDO, Produkt. Only an exactly
                // empty description is filled.
                if (rdb_hwVersion_fhead.Checked) txt_Beschreibung.Text = "F-Head Hardwareversion lesen und vergleichen";
                else if (rdb_hwVersion_fdo.Checked) txt_Beschreibung.Text = "F-DO Hardwareversion lesen und vergleichen";
                else if (rdb_hwVersion_produkt.Checked) txt_Beschreibung.Text = "Produkt Hardwareversion lesen und vergleichen";
            }
        }

        /// <summary>
        /// Reads the hardware version bytes (group 0x0C; selector 0x01 FHEAD, 0x02 FDO, 0x00
        /// Produkt), writes them as 014 writes the software version and rates them as 014 does.
        /// Returns false if a parameter is missing, nothing is selected, the module does not
        /// answer, or anything throws, e.g. a reply shorter than six bytes (step 99).
        /// </summary>
        public bool prf_021_Plasma_HW_Version_make(ref ergebniss result)
        {
            try
            {
                // step marks the stage reached: 0 limits, 3 selection and IP, 7 module lookup, 8
                // request, 10 formatting and rating. Any exception overwrites it with 99.
                step = 0;
                string min = "";
                string max = "";
                if (!get_parameter_value("txt_soll_min", ref min) ||
                    !get_parameter_value("txt_soll_max", ref max)) return false;

                step = 3;
                string produkt = "";
                string fdo = "";
                string fhead = "";
                string ip_addr = "";
                // All four parameters must exist, even though only one radio value decides the
                // selector.
                if (!get_parameter_value("rdb_hwVersion_produkt", ref produkt) ||
                    !get_parameter_value("rdb_hwVersion_fdo", ref fdo) ||
                    !get_parameter_value("rdb_hwVersion_fhead", ref fhead) ||
                    !get_parameter_value("txt_hwVersion_ip", ref ip_addr)) return false;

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
                byte auswahl;
                // Produkt uses selector 0x00, so 0 cannot stand for "nothing selected"; the final
                // else returns false instead. Only the exact text "True" counts, and FHEAD wins
                // over FDO, which wins over Produkt.
                if (fhead == "True") auswahl = 0x01;
                else if (fdo == "True") auswahl = 0x02;
                else if (produkt == "True") auswahl = 0x00;
                else return false;
                // The buffer is passed by ref. The formatting below reads only indexes 0 to 5.
                byte[] daten = new byte[10];
                byte[] read_request = { 0x00, 0x09, 0x00, 0x0A, 0x0C, 0x00, 0x00, 0x00, auswahl };
                // A false from the module returns false at step 8, with Ergebniss unchanged.
                if (!cls_mvk_funkt.send_read_request_bytearry(read_request, ref daten)) return false;

                step = 10;
                // Bytes {1, 5, 12, (byte)'b', 3, 0} give "01.05.12.b.03.00"; byte 3 is one ASCII
                // character.
                System.Text.ASCIIEncoding ascii_enc = new System.Text.ASCIIEncoding();
                // Each numeric byte is padded to at least two digits: 5 gives "05", 12 stays "12"
                // and 200 stays "200".
                string version = Convert.ToString(daten[0]).PadLeft(2, '0');
                version += "." + Convert.ToString(daten[1]).PadLeft(2, '0');
                version += "." + Convert.ToString(daten[2]).PadLeft(2, '0');
                // A byte above 127 is not plain ASCII and is decoded as '?'.
                version += "." + ascii_enc.GetString(daten, 3, 1);
                version += "." + Convert.ToString(daten[4]).PadLeft(2, '0');
                version += "." + Convert.ToString(daten[5]).PadLeft(2, '0');

                // result gets a new, empty ergebniss; the version text and its rating go into the
                // Ergebniss field.
                result = new ergebniss();
                Ergebniss = new ergebniss();
                Ergebniss.text = version;
                Ergebniss.bewertung = false;
                try
                {
                    double min_value = Convert.ToDouble(min);
                    double max_value = Convert.ToDouble(max);
                    // A version with a letter in it, such as "01.05.12.b.03.00", cannot parse, so
                    // rating falls to the exact match. It passes with min "01.05.12.b.03.00", but
                    // numeric limits such as 1 and 2 fail it, because the text matches neither
                    // limit.
                    double value = Convert.ToDouble(version);
                    if (value >= min_value && value <= max_value) Ergebniss.bewertung = true;
                }
                catch { if (version == min || version == max) Ergebniss.bewertung = true; }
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
