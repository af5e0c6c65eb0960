/*
 * Builds the editor for the board-type check, loads the saved values into it, and at run time
 * reads the board type from the module as text and rates it. Init must create the controls before
 * the parameter load, because the load writes into them. The make method takes every value from
 * get_parameter_value rather than from the controls, picks a selector from the stored radio
 * values, sends one read request and stores the reply text and its rating in Ergebniss.
 */
using System;
using System.Windows.Forms;

namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        #region 018_Plasma_Scheibenart
        /// <summary>
        /// Sets type 18 and a default name unless one is already set. The editor is built first
        /// because the parameter loading below writes into its controls.
        /// </summary>
        public bool prf_018_Plasma_Scheibenart_init()
        {
            typ = 18;
            if (Name == null) Name = "018_Plasma_Scheibenart";
            prf_018_Plasma_Scheibenart_editor_init();
            prf_018_Plasma_Scheibenart_parameter();
            return true;
        }

        /// <summary>
        /// Copies the saved values into the controls by name; an exact "True" checks a radio button.
        /// </summary>
        private void prf_018_Plasma_Scheibenart_parameter()
        {
            // With no parameter list the controls keep what editor_init gave them: empty text
            // boxes and unchecked radio buttons.
            if (prf_parameter_lst == null) return;
            // Every entry is visited, so when a name occurs twice the later value wins; an entry
            // whose value_0 is null is skipped and leaves its control unchanged.
            for (int s = 0; s < prf_parameter_lst.Count; s++)
            {
                // Each radio branch's inner if/else takes one else, so the else that follows still
                // chains to the outer name test. Any value but the exact text "True" unchecks.
                // Both radio buttons already sit in grp_parameter, so checking one unchecks the
                // other; if both are saved as "True", the later entry stays checked.
                if (prf_parameter_lst[s].name == "txt_scheibenart_ip" && prf_parameter_lst[s].value_0 != null) txt_scheibenart_ip.Text = prf_parameter_lst[s].value_0;
                else if (prf_parameter_lst[s].name == "txt_soll_min" && prf_parameter_lst[s].value_0 != null) txt_soll_min.Text = prf_parameter_lst[s].value_0;
                else if (prf_parameter_lst[s].name == "txt_soll_max" && prf_parameter_lst[s].value_0 != null) txt_soll_max.Text = prf_parameter_lst[s].value_0;
                else if (prf_parameter_lst[s].name == "rdb_scheibenart_fdo" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_scheibenart_fdo.Checked = true; else rdb_scheibenart_fdo.Checked = false;
                else if (prf_parameter_lst[s].name == "rdb_scheibenart_fhead" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_scheibenart_fhead.Checked = true; else rdb_scheibenart_fhead.Checked = false;
            }
        }

        private void prf_018_Plasma_Scheibenart_editor_init()
        {
            // Each call creates new controls and replaces the fields, including grp_parameter and
            // the txt_soll_min and txt_soll_max fields that 019 and 021 also assign.
            grp_parameter = new GroupBox();
            rdb_scheibenart_fdo = new RadioButton();
            rdb_scheibenart_fhead = new RadioButton();
            txt_scheibenart_ip = new TextBox();
            lbl_scheibenart_ip = new Label();
            txt_soll_min = new TextBox();
            txt_soll_max = new TextBox();
            lbl_scheibenart_min = new Label();
            lbl_scheibenart_max = new Label();
            grp_parameter.Controls.Add(rdb_scheibenart_fdo);
            grp_parameter.Controls.Add(rdb_scheibenart_fhead);
            grp_parameter.Controls.Add(txt_scheibenart_ip);
            grp_parameter.Controls.Add(lbl_scheibenart_ip);
            grp_parameter.Controls.Add(txt_soll_min);
            grp_parameter.Controls.Add(lbl_scheibenart_min);
            grp_parameter.Controls.Add(txt_soll_max);
            grp_parameter.Controls.Add(lbl_scheibenart_max);
            grp_parameter.Location = new System.Drawing.Point(12, 162);
            grp_parameter.Name = "grp_plasma_scheibenart";
            grp_parameter.Size = new System.Drawing.Size(495, 223);
            grp_parameter.TabStop = false;
            grp_parameter.Text = "018-Plasma Scheibenart";

            lbl_scheibenart_ip.AutoSize = true;
            lbl_scheibenart_ip.Location = new System.Drawing.Point(34, 31);
            lbl_scheibenart_ip.Name = "lbl_scheibenart_ip";
            lbl_scheibenart_ip.Text = "Modul IP-Adresse";
            txt_scheibenart_ip.Location = new System.Drawing.Point(130, 28);
            txt_scheibenart_ip.Name = "txt_scheibenart_ip";
            txt_scheibenart_ip.Size = new System.Drawing.Size(100, 20);
            rdb_scheibenart_fhead.AutoSize = true;
            rdb_scheibenart_fhead.Location = new System.Drawing.Point(37, 83);
            rdb_scheibenart_fhead.Name = "rdb_scheibenart_fhead";
            rdb_scheibenart_fhead.Text = "FHEAD";
            rdb_scheibenart_fhead.UseVisualStyleBackColor = true;
            rdb_scheibenart_fdo.AutoSize = true;
            rdb_scheibenart_fdo.Location = new System.Drawing.Point(120, 83);
            rdb_scheibenart_fdo.Name = "rdb_scheibenart_fdo";
            rdb_scheibenart_fdo.Text = "FDO";
            rdb_scheibenart_fdo.UseVisualStyleBackColor = true;
            lbl_scheibenart_min.AutoSize = true;
            lbl_scheibenart_min.Location = new System.Drawing.Point(33, 115);
            lbl_scheibenart_min.Name = "lbl_scheibenart_min";
            lbl_scheibenart_min.Text = "Min";
            txt_soll_min.Location = new System.Drawing.Point(62, 112);
            txt_soll_min.Name = "txt_soll_min";
            txt_soll_min.Size = new System.Drawing.Size(100, 20);
            lbl_scheibenart_max.AutoSize = true;
            lbl_scheibenart_max.Location = new System.Drawing.Point(196, 115);
            lbl_scheibenart_max.Name = "lbl_scheibenart_max";
            lbl_scheibenart_max.Text = "Max";
            txt_soll_max.Location = new System.Drawing.Point(229, 112);
            txt_soll_max.Name = "txt_soll_max";
            txt_soll_max.Size = new System.Drawing.Size(100, 20);

            // The handler is attached only when btn_ok exists. MouseDown fires before the button's
            // Click, so the description is filled before the click is handled.
            if (btn_ok != null) btn_ok.MouseDown += make_018_beschreibung;
        }

        /// <summary>
        /// Fills only an empty description; with no radio checked it stays empty.
        /// </summary>
        private void make_018_beschreibung(Object sender, EventArgs e)
        {
            if (txt_Beschreibung.Text == "")
            {
                // Reads the live controls, not the saved parameters; FHEAD is tested first.
                if (rdb_scheibenart_fhead.Checked) txt_Beschreibung.Text = "F-Head Scheibenart lesen und vergleichen";
                else if (rdb_scheibenart_fdo.Checked) txt_Beschreibung.Text = "F-DO Scheibenart lesen und vergleichen";
            }
        }

        /// <summary>
        /// Reads the board type as text (group 0x05; selector 0x01 FHEAD, 0x02 FDO) and rates it as
        /// 014 does: a numeric range when limits and reading are numbers, else an exact match with
        /// min or max. Returns false if a parameter is missing, nothing is selected, the module
        /// does not answer, or anything throws (step 99).
        /// </summary>
        public bool prf_018_Plasma_Scheibenart_make(ref ergebniss result)
        {
            try
            {
                // step records the stage reached: 0 limits, 3 selection and IP, 7 module lookup, 8
                // request, 10 rating. The outer catch overwrites it with 99.
                step = 0;
                string min = "";
                string max = "";
                if (!get_parameter_value("txt_soll_min", ref min) ||
                    !get_parameter_value("txt_soll_max", ref max)) return false;

                step = 3;
                string fdo = "";
                string fhead = "";
                string ip_addr = "";
                // All three parameters must exist, even though only one radio value decides the
                // selector.
                if (!get_parameter_value("rdb_scheibenart_fdo", ref fdo) ||
                    !get_parameter_value("rdb_scheibenart_fhead", ref fhead) ||
                    !get_parameter_value("txt_scheibenart_ip", ref ip_addr)) return false;

                step = 7;
                // The module is looked up only while cls_mvk_funkt is null, so later runs reuse it
                // even if the IP parameter has changed. If the search leaves index at -99, that
                // negative index goes to lst_cls_Mvk; for a list or array this throws and the run
                // ends at step 99.
                if (cls_mvk_funkt == null)
                {
                    int index = -99;
                    lst_mvk_find(ip_addr, ref index);
                    cls_mvk_funkt = ablauf_Infos.lst_cls_Mvk[index];
                }

                step = 8;
                byte auswahl;
                // Only the exact text "True" counts. FHEAD is tested first, so when both stored
                // values are "True", selector 0x01 is sent.
                if (fhead == "True") auswahl = 0x01;
                else if (fdo == "True") auswahl = 0x02;
                else return false;
                string val = "";
                // Only byte 4 and the last byte differ between the read requests of 018 to 021.
                byte[] read_request = { 0x00, 0x09, 0x00, 0x0A, 0x05, 0x00, 0x00, 0x00, auswahl };
                // A false from the module returns false with step still at 8 and Ergebniss
                // untouched.
                if (!cls_mvk_funkt.send_read_request_str(read_request, ref val)) return false;

                step = 10;
                // result gets a new, empty ergebniss; the reading and its rating are written to
                // the Ergebniss field.
                result = new ergebniss();
                Ergebniss = new ergebniss();
                Ergebniss.text = val;
                Ergebniss.bewertung = false;
                try
                {
                    // Parsing follows the current culture. For example, min "1", max "3" and reply
                    // "2" pass, because both ends are inclusive.
                    double min_value = Convert.ToDouble(min);
                    double max_value = Convert.ToDouble(max);
                    double value = Convert.ToDouble(val);
                    if (value >= min_value && value <= max_value) Ergebniss.bewertung = true;
                }
                catch { if (val == min || val == max) Ergebniss.bewertung = true; }
                // true means the read succeeded; whether the board passed is in
                // Ergebniss.bewertung.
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
