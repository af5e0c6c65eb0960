/*
 * Runs test step 013, which reads one identity value from a network module and compares it with an
 * expected value. The editor offers five radio buttons (article number, serial number, MAC ID,
 * GTIN, F-address), a module IP, and min/max boxes. The CheckedChanged handlers make min and max
 * editable for GTIN and F-address and read-only for the other three. The make method uses the
 * module object already in cls_mvk_funkt, or otherwise looks it up by IP in
 * ablauf_Infos.lst_cls_Mvk. It sends a fixed read request for the chosen item and evaluates the
 * reply. Serial, article number and MAC are compared with values held in ablauf_Infos. GTIN and
 * F-address are compared with the configured min and max.
 */
using Prüfsystem.Geräteklassen;
using System;
using System.Windows.Forms;

namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        /// <summary>
        /// The editor must exist before the parameter pass, which writes into its text boxes and
        /// radio buttons.
        /// </summary>
        public bool prf_013_Plasma_Modulinfos_init()
        {
            typ = 13;
            if (Name == null) Name = "013_Plasma_Modulinfos";
            prf_013_Plasma_Modulinfos_editor_init();
            prf_013_Plasma_Modulinfos_parameter();

            return true;
        }


        /// <summary>
        /// Radio values are restored from the strings "True" and "False"; any other non-null value
        /// unchecks the button.
        /// </summary>
        private void prf_013_Plasma_Modulinfos_parameter()
        {
            if (prf_parameter_lst == null) return;
            // In each radio line the first else belongs to the inner value test and the second to
            // the name test, so the else-if chain over parameter names continues past those lines.
            for (int i = 0; i < prf_parameter_lst.Count; i++)
            {
                if (prf_parameter_lst[i].name == "txt_modinfo_modull_ip" && prf_parameter_lst[i].value_0 != null) txt_modinfo_modull_ip.Text = prf_parameter_lst[i].value_0;
                else if (prf_parameter_lst[i].name == "txt_soll_min" && prf_parameter_lst[i].value_0 != null) txt_soll_min.Text = prf_parameter_lst[i].value_0;
                else if (prf_parameter_lst[i].name == "txt_soll_max" && prf_parameter_lst[i].value_0 != null) txt_soll_max.Text = prf_parameter_lst[i].value_0;
                else if (prf_parameter_lst[i].name == "rdb_modinfo_gtin" && prf_parameter_lst[i].value_0 != null) if (prf_parameter_lst[i].value_0 == "True") rdb_modinfo_gtin.Checked = true; else rdb_modinfo_gtin.Checked = false;
                else if (prf_parameter_lst[i].name == "rdb_modinfo_faddresse" && prf_parameter_lst[i].value_0 != null) if (prf_parameter_lst[i].value_0 == "True") rdb_modinfo_faddresse.Checked = true; else rdb_modinfo_faddresse.Checked = false;
                else if (prf_parameter_lst[i].name == "rdb_modinfo_mac" && prf_parameter_lst[i].value_0 != null) if (prf_parameter_lst[i].value_0 == "True") rdb_modinfo_mac.Checked = true; else rdb_modinfo_mac.Checked = false;
                else if (prf_parameter_lst[i].name == "rdb_modinfo_serial" && prf_parameter_lst[i].value_0 != null) if (prf_parameter_lst[i].value_0 == "True") rdb_modinfo_serial.Checked = true; else rdb_modinfo_serial.Checked = false;
                else if (prf_parameter_lst[i].name == "rdb_modinfo_artikel" && prf_parameter_lst[i].value_0 != null) if (prf_parameter_lst[i].value_0 == "True") rdb_modinfo_artikel.Checked = true; else rdb_modinfo_artikel.Checked = false;
            }
        }

        /// <summary>
        /// All five radio buttons sit in grp_parameter, so WinForms treats them as one group and
        /// checking one unchecks the others.
        /// </summary>
        private void prf_013_Plasma_Modulinfos_editor_init()
        {
            grp_parameter = new GroupBox();
            grp_modinfo_auswert = new GroupBox();
            rdb_modinfo_gtin = new RadioButton();
            rdb_modinfo_faddresse = new RadioButton();
            rdb_modinfo_mac = new RadioButton();
            rdb_modinfo_serial = new RadioButton();
            rdb_modinfo_artikel = new RadioButton();
            txt_modinfo_modull_ip = new TextBox();
            lbl_modinfo_ip = new Label();
            txt_soll_min = new TextBox();
            txt_soll_max = new TextBox();
            lbl_modinfo_min = new Label();
            lbl_modinfo_max = new Label();
            grp_parameter.Controls.Add(lbl_modinfo_max);
            grp_parameter.Controls.Add(txt_soll_min);
            grp_parameter.Controls.Add(lbl_modinfo_min);
            grp_parameter.Controls.Add(rdb_modinfo_gtin);
            grp_parameter.Controls.Add(rdb_modinfo_faddresse);
            grp_parameter.Controls.Add(rdb_modinfo_mac);
            grp_parameter.Controls.Add(txt_soll_max);
            grp_parameter.Controls.Add(rdb_modinfo_serial);
            grp_parameter.Controls.Add(rdb_modinfo_artikel);
            grp_parameter.Controls.Add(txt_modinfo_modull_ip);
            grp_parameter.Controls.Add(lbl_modinfo_ip);
            grp_parameter.Location = new System.Drawing.Point(98, 166);
            grp_parameter.Name = "grp_plasma_infos";
            grp_parameter.Size = new System.Drawing.Size(495, 223);
            grp_parameter.TabIndex = 44;
            grp_parameter.TabStop = false;
            grp_parameter.Text = "013-Plasma Modulinfos";

            txt_modinfo_modull_ip.Location = new System.Drawing.Point(110, 34);
            txt_modinfo_modull_ip.Name = "txt_modinfo_modull_ip";
            txt_modinfo_modull_ip.Size = new System.Drawing.Size(100, 20);
            txt_modinfo_modull_ip.TabIndex = 32;
            lbl_modinfo_ip.AutoSize = true;
            lbl_modinfo_ip.Location = new System.Drawing.Point(14, 37);
            lbl_modinfo_ip.Name = "lbl_modinfo_ip";
            lbl_modinfo_ip.Size = new System.Drawing.Size(90, 13);
            lbl_modinfo_ip.TabIndex = 31;
            lbl_modinfo_ip.Text = "Modul IP-Adresse";
            lbl_modinfo_max.AutoSize = true;
            lbl_modinfo_max.Location = new System.Drawing.Point(222, 179);
            lbl_modinfo_max.Name = "lbl_modinfo_max";
            lbl_modinfo_max.Size = new System.Drawing.Size(27, 13);
            lbl_modinfo_max.TabIndex = 63;
            lbl_modinfo_max.Text = "Max";
            txt_soll_max.Location = new System.Drawing.Point(255, 176);
            txt_soll_max.Name = "txt_soll_max";
            txt_soll_max.Size = new System.Drawing.Size(100, 20);
            txt_soll_max.TabIndex = 59;
            txt_soll_min.Location = new System.Drawing.Point(88, 176);
            txt_soll_min.Name = "txt_soll_min";
            txt_soll_min.Size = new System.Drawing.Size(100, 20);
            txt_soll_min.TabIndex = 57;
            lbl_modinfo_min.AutoSize = true;
            lbl_modinfo_min.Location = new System.Drawing.Point(59, 179);
            lbl_modinfo_min.Name = "lbl_modinfo_min";
            lbl_modinfo_min.Size = new System.Drawing.Size(24, 13);
            lbl_modinfo_min.TabIndex = 56;
            lbl_modinfo_min.Text = "Min";
            rdb_modinfo_gtin.AutoSize = true;
            rdb_modinfo_gtin.Location = new System.Drawing.Point(152, 145);
            rdb_modinfo_gtin.Name = "rdb_modinfo_gtin";
            rdb_modinfo_gtin.Size = new System.Drawing.Size(51, 17);
            rdb_modinfo_gtin.TabIndex = 62;
            rdb_modinfo_gtin.TabStop = true;
            rdb_modinfo_gtin.Text = "GTIN";
            rdb_modinfo_gtin.UseVisualStyleBackColor = true;
            // GTIN and F-address are wired to the enabling handler. MAC, serial and article number
            // are wired to rdb_modinfo_minmax2_CheckedChanged, which disables min and max.
            rdb_modinfo_gtin.CheckedChanged += new System.EventHandler(this.rdb_modinfo_minmax_CheckedChanged);
            rdb_modinfo_faddresse.AutoSize = true;
            rdb_modinfo_faddresse.Location = new System.Drawing.Point(17, 145);
            rdb_modinfo_faddresse.Name = "rdb_modinfo_faddresse";
            rdb_modinfo_faddresse.Size = new System.Drawing.Size(72, 17);
            rdb_modinfo_faddresse.TabIndex = 61;
            rdb_modinfo_faddresse.TabStop = true;
            rdb_modinfo_faddresse.Text = "F-Adresse";
            rdb_modinfo_faddresse.UseVisualStyleBackColor = true;
            rdb_modinfo_faddresse.CheckedChanged += new System.EventHandler(this.rdb_modinfo_minmax_CheckedChanged);
            rdb_modinfo_mac.AutoSize = true;
            rdb_modinfo_mac.Location = new System.Drawing.Point(253, 145);
            rdb_modinfo_mac.Name = "rdb_modinfo_mac";
            rdb_modinfo_mac.Size = new System.Drawing.Size(60, 17);
            rdb_modinfo_mac.TabIndex = 60;
            rdb_modinfo_mac.TabStop = true;
            rdb_modinfo_mac.Text = "Mac ID";
            rdb_modinfo_mac.UseVisualStyleBackColor = true;
            rdb_modinfo_mac.CheckedChanged += new System.EventHandler(this.rdb_modinfo_minmax2_CheckedChanged);
            rdb_modinfo_serial.AutoSize = true;
            rdb_modinfo_serial.Location = new System.Drawing.Point(152, 100);
            rdb_modinfo_serial.Name = "rdb_modinfo_serial";
            rdb_modinfo_serial.Size = new System.Drawing.Size(92, 17);
            rdb_modinfo_serial.TabIndex = 54;
            rdb_modinfo_serial.TabStop = true;
            rdb_modinfo_serial.Text = "Seriennummer";
            rdb_modinfo_serial.UseVisualStyleBackColor = true;
            rdb_modinfo_serial.CheckedChanged += new System.EventHandler(this.rdb_modinfo_minmax2_CheckedChanged);
            rdb_modinfo_artikel.AutoSize = true;
            rdb_modinfo_artikel.Location = new System.Drawing.Point(17, 100);
            rdb_modinfo_artikel.Name = "rdb_modinfo_artikel";
            rdb_modinfo_artikel.Size = new System.Drawing.Size(91, 17);
            rdb_modinfo_artikel.TabIndex = 53;
            rdb_modinfo_artikel.TabStop = true;
            rdb_modinfo_artikel.Text = "Artikelnummer";
            rdb_modinfo_artikel.UseVisualStyleBackColor = true;
            rdb_modinfo_artikel.CheckedChanged += new System.EventHandler(this.rdb_modinfo_minmax2_CheckedChanged);

            // Hooked to MouseDown so the description is filled before the OK click is handled.
            if (btn_ok != null) btn_ok.MouseDown += new MouseEventHandler(make_013_beschreibung);

        }

        /// <summary>
        /// Writes a description only while the box is empty, so text the user entered is kept. With
        /// no radio checked it stays empty.
        /// </summary>
        private void make_013_beschreibung(object sender, EventArgs e)
        {
            

            if (txt_Beschreibung.Text == "")
            {
                if (rdb_modinfo_artikel.Checked)
                {
                    txt_Beschreibung.Text = "Artikelnummer lesen und vergleichen";
                }
                else if (rdb_modinfo_serial.Checked)
                {
                    txt_Beschreibung.Text = "Seriennummer lesen und vergleichen";
                }
                else if (rdb_modinfo_faddresse.Checked)
                {
                    txt_Beschreibung.Text = "F-Adresse lesen und vergleichen";
                }
                else if (rdb_modinfo_gtin.Checked)
                {
                    txt_Beschreibung.Text = "GTIN lesen und vergleichen";
                }
                else if (rdb_modinfo_mac.Checked)
                {
                    txt_Beschreibung.Text = "MAC-Adresse lesen und vergleichen";
                }
            }
        }

        /// <summary>
        /// Ignores sender and its Checked state; whichever button raises the event last decides
        /// whether min and max are editable.
        /// </summary>
        private void rdb_modinfo_minmax2_CheckedChanged(object sender, EventArgs e)
        {
            txt_soll_max.Enabled = false;
            txt_soll_min.Enabled = false;
        }

        private void rdb_modinfo_minmax_CheckedChanged(object sender, EventArgs e)
        {
            txt_soll_max.Enabled = true;
            txt_soll_min.Enabled = true;
        }

        /// <summary>
        /// Returns false when a parameter is missing, a read request fails, or an exception occurs.
        /// Otherwise it returns true, and Ergebniss.bewertung carries pass or fail.
        /// </summary>
        public bool prf_013_Plasma_Modulinfos_make(ref ergebniss result)
        {
            try
            {
                step = 0;
                string min = "";
                string max = "";
                string modul_ip = "";
                string Parameter_gtin = "";
                string Parameter_faddress = "";
                string Parameter_mac = "";
                string Parameter_serial = "";
                string Parameter_partnumber = "";

                // These first reads decide whether min and max are needed and supply the IP for
                // the module lookup.
                if (!get_parameter_value("rdb_modinfo_serial", ref Parameter_serial)) return false;
                if (!get_parameter_value("rdb_modinfo_artikel", ref Parameter_partnumber)) return false;
                if (!get_parameter_value("rdb_modinfo_mac", ref Parameter_mac)) return false;
                if (!get_parameter_value("txt_modinfo_modull_ip", ref modul_ip)) return false;

                // Min and max are read only when serial, article number and MAC are all
                // unselected, which leaves GTIN, F-address or no selection. For the other items
                // they stay "".
                if (Parameter_serial == "False" && Parameter_partnumber == "False" && Parameter_mac == "False")
                {
                    if (!get_parameter_value("txt_soll_min", ref min)) return false;
                    if (!get_parameter_value("txt_soll_max", ref max)) return false;
                }


                step = 2;

                step = 3;
                // All five selections are read here for the request and evaluation chains below.
                if (!get_parameter_value("rdb_modinfo_gtin", ref Parameter_gtin)) return false;
                if (!get_parameter_value("rdb_modinfo_faddresse", ref Parameter_faddress)) return false;
                if (!get_parameter_value("rdb_modinfo_mac", ref Parameter_mac)) return false;
                if (!get_parameter_value("rdb_modinfo_serial", ref Parameter_serial)) return false;
                if (!get_parameter_value("rdb_modinfo_artikel", ref Parameter_partnumber)) return false;

                step = 7;
                // A module object left in cls_mvk_funkt, for example by step 011, is reused as is.
                // Only a null field triggers the lookup by modul_ip.
                if (cls_mvk_funkt == null)
                {
                    int pos = -99;
                    // If the lookup leaves pos at -99, the list indexer throws and the outer catch
                    // returns false with step 99.
                    lst_mvk_find(modul_ip, ref pos);
                    cls_mvk_funkt = ablauf_Infos.lst_cls_Mvk[pos];
                }

                step = 8;


                string val = "";
                // Requests are tried in the order GTIN, F-address, MAC, serial, article number, so
                // the first selection found as "True" decides which value is read. With no
                // selection val stays "" and nothing is sent.
                if (Parameter_gtin == "True")
                {
                    // Each branch sends a fixed request frame and uses the decoder for that reply
                    // type: string for GTIN, serial and article number, UInt16 for F-address, and
                    // byte string for MAC.
                    byte[] read_request = { 0x00, 0x08, 0x00, 0x0A, 0x0E, 0x00, 0x00, 0x00 };
                    if (cls_mvk_funkt.send_read_request_str(read_request, ref val) == false) return false;
                }
                else if (Parameter_faddress == "True")
                {

                    UInt16 u16 = 0;
                    byte[] read_request = { 0x00, 0x09, 0x00, 0x0A, 0x08, 0x00, 0x00, 0x00, 0x00 };
                    if (cls_mvk_funkt.send_read_request_uint16(read_request, ref u16) == false) return false;
                    // The F-address is turned into decimal text so the same val can be parsed
                    // against min and max below.
                    val = u16.ToString();
                }
                else if (Parameter_mac == "True")
                {
                    byte[] read_request = { 0x00, 0x09, 0x00, 0x0A, 0x0D, 0x00, 0x00, 0x00, 0x00 };
                    if (cls_mvk_funkt.send_read_request_byteStr(read_request, ref val) == false) return false;
                }
                else if (Parameter_serial == "True")
                {
                    byte[] read_request = { 0x00, 0x08, 0x00, 0x0A, 0x03, 0x00, 0x00, 0x00 };
                    if (cls_mvk_funkt.send_read_request_str(read_request, ref val) == false) return false;
                }
                else if (Parameter_partnumber == "True")
                {
                    byte[] read_request = { 0x00, 0x08, 0x00, 0x0A, 0x07, 0x00, 0x00, 0x00 };
                    if (cls_mvk_funkt.send_read_request_str(read_request, ref val) == false) return false;
                }

                step = 10;
                result = new ergebniss();
                Ergebniss = new ergebniss();
                Ergebniss.text = val;
                // The result starts as failed; each branch below sets bewertung true only on a
                // match.
                Ergebniss.bewertung = false;

                if (Parameter_serial == "True")
                {
                    // Min and max both hold the expected value so the report shows a single
                    // target. The comparison is exact and case-sensitive.
                    Ergebniss.min = ablauf_Infos.serial;
                    Ergebniss.max = ablauf_Infos.serial;
                    if (ablauf_Infos.serial == val) Ergebniss.bewertung = true;
                }
                else if (Parameter_partnumber == "True")
                {
                    Ergebniss.min = ablauf_Infos.Artikelnummer;
                    Ergebniss.max = ablauf_Infos.Artikelnummer;
                    if (ablauf_Infos.Artikelnummer == val) Ergebniss.bewertung = true;
                }
                else if (Parameter_mac == "True")
                {
                    // Both sides are normalised to upper case with hyphens, so a lower-case colon
                    // form and an upper-case hyphen form of the same MAC compare equal. The
                    // normalised reply is also what the report shows.
                    Ergebniss.min = ablauf_Infos.mac_soll_modul.Replace(':', '-').ToUpper();
                    Ergebniss.max = ablauf_Infos.mac_soll_modul.Replace(':', '-').ToUpper();
                    val = val.Replace(':', '-');
                    val = val.ToUpper();
                    Ergebniss.text = val;
                    if (Ergebniss.min == val && Ergebniss.max == val) Ergebniss.bewertung = true;
                }
                else if (Parameter_gtin == "True")
                {
                    // GTIN passes when the reply equals the min or the max text exactly; no range
                    // is checked. The "GTIN: " prefixes only affect the report.
                    if (val == min || val == max) Ergebniss.bewertung = true;
                    Ergebniss.text = "GTIN: " + val;
                    Ergebniss.min = "GTIN: " + min;
                    Ergebniss.max = "GTIN: " + max;
                }
                else if (Parameter_faddress == "True")
                {
                    // F-address is an inclusive numeric range check. With min 1, max 100 and a
                    // reply of 42, the result passes.
                    try
                    {
                        double minValue = Convert.ToDouble(min);
                        double maxValue = Convert.ToDouble(max);
                        double value = Convert.ToDouble(val);
                        if ((value >= minValue) && (value <= maxValue)) Ergebniss.bewertung = true;
                    }
                    catch {
                        if (val == min || val == max) Ergebniss.bewertung = true;
                    }
                }
                else Ergebniss.bewertung = false;
                return true;
            }
            catch
            {
                step = 99;
                return false;
            }
        }
    }
}
