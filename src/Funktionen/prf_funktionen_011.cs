/*
 * Runs test step 011, which sets a network module's IP and puts it into test mode, sets only the
 * IP, or takes the module out of test mode. The mouse-down handler writes a description that
 * matches the two checkboxes. The combo handler moves the selection off the separator entry. The
 * make method reads saved parameters through get_parameter_value and reuses a module object found
 * by IP in ablauf_Infos.lst_cls_Mvk, or creates one. It then binds that object to a capture
 * adapter, sends the IP and test-mode commands, and hands a passing module to add_lst_mvk. The
 * step field records how far the method got, so a false return can be traced to its stage.
 */
using Prüfsystem.Geräteklassen;
using System;
using System.Windows.Forms;

namespace Prüfsystem.Prueffunktionen.Funktionen
{

    public partial class prf_funktionen
    {
        /// <summary>
        /// Picks one of three texts from the two checkboxes: neither checked means set the IP and
        /// start test mode, only "set only IP" shows the MAC being addressed, and a checked exit
        /// box always wins whatever the IP-only box says.
        /// </summary>
        private void make_011_beschreibung(object sender, MouseEventArgs e)
        {
            if (!chk_011_exit_testmode.Checked && !chk_011_set_only_ip.Checked)
            {
                txt_Beschreibung.Text = "Setze IP und starte Testmodus";
            }
            else if (!chk_011_exit_testmode.Checked && chk_011_set_only_ip.Checked)
            {
                txt_Beschreibung.Text = "Setze IP für Modul Mac: " + txt_011_mac_adresse.Text;
            }
            else
            {
                txt_Beschreibung.Text = "Verlasse Testmodus";
            }
        }

        /// <summary>
        /// When the user picks the separator line that heads the deleted adapters, the selection
        /// returns to the entry whose text equals the current-adapter label. If no entry matches,
        /// FindStringExact gives -1, Items[-1] throws, and the empty catch leaves the separator
        /// selected.
        /// </summary>
        private void make_011_cmb_netzwerkadapter_korrektur(object sender, EventArgs e)
        {
            if (cmb_netzwerkadapter.SelectedItem.ToString() == "--------------gelöschte Netzwerkadapter-----------------------")
            {
                try
                {
                    cmb_netzwerkadapter.SelectedItem = cmb_netzwerkadapter.Items[cmb_netzwerkadapter.FindStringExact(lbl_011_current_network_adapter.Text)];
                }
                catch { }
            }
        }


        /// <summary>
        /// Returns false when a parameter is missing, when no adapter can be found or initialised,
        /// or when an exception occurs. A module that answers but rejects a command still returns
        /// true, with Ergebniss.bewertung false and both flags written into the text.
        /// </summary>
        public bool prf_011_plasma_testmodus_make(ref ergebniss result)
        {
            try
            {
                bool ip = false;
                bool testmodus = false;
                step = 0;

                string netzwerkadapter = "";
                string parameter_ip = "";
                string parameter_mac = "";
                string parameter_mvksafety = "";
                string parameter_mvkplasma = "";
                string parameter_mvkida100 = "";
                string parameter_exit = "";
                string ip_only = "";

                step = 1;
                // Checkbox and radio parameters arrive as the strings "True" or "False" and are
                // compared as text below.
                if (!get_parameter_value("chk_011_exit_testmode", ref parameter_exit)) return false;
                if (!get_parameter_value("txt_011_modul_ip", ref parameter_ip)) return false;
                if (!get_parameter_value("rdb_011_mvksafety", ref parameter_mvksafety)) return false;
                if (!get_parameter_value("rdb_011_mvkplasma", ref parameter_mvkplasma)) return false;
                if (!get_parameter_value("rdb_011_ida100", ref parameter_mvkida100)) return false;

                step = 2;

                int pos = -99;
                // pos is only read when lst_mvk_find reports a hit. Otherwise a new module object
                // is built for the selected type.
                if (!lst_mvk_find(parameter_ip, ref pos))
                {
                    ablauf_Infos.allg.debug_log += "prf_011_plasma_testmodus_make Init neues Modul";
                    // If neither the safety nor the plasma option is "True" (for example the
                    // IDA100 option), no object is created and cls_mvk_funkt keeps whatever value
                    // it already had.
                    if (parameter_mvksafety == "True") cls_mvk_funkt = new mvk(new MVKSafety(), null);
                    else if (parameter_mvkplasma == "True") cls_mvk_funkt = new mvk(null, new MVKPlasma(ablauf_Infos.allg));
                }
                else
                {
                    ablauf_Infos.allg.debug_log += "prf_011_plasma_testmodus_make Suche Modul, gefunden: " + pos.ToString();
                    cls_mvk_funkt = ablauf_Infos.lst_cls_Mvk[pos];
                }

                step = 3;
                // Only the setup path needs the adapter, MAC and IP-only values. On the exit path
                // ip_only stays "".
                if (parameter_exit == "False")
                {
                    if (!get_parameter_value("cmb_netzwerkadapter", ref netzwerkadapter)) return false;
                    if (!get_parameter_value("txt_011_mac_adresse", ref parameter_mac)) return false;
                    if (!get_parameter_value("chk_011_set_only_ip", ref ip_only)) return false;

                    step = 4;

                    ablauf_Infos.allg.debug_log += "prf_011_plasma_testmodus_make setze Nezwerkadapter: " + netzwerkadapter;
                    string[] textSplit = netzwerkadapter.Split(new string[] { "rpcap" }, StringSplitOptions.None);
                    string adapter = "rpcap" + textSplit[1];

                    if (!cls_mvk_funkt.init(adapter))
                    {
                        ablauf_Infos.allg.debug_log += "prf_011_plasma_testmodus_make Netzwerkadapter wurde mit dem Adaptername nicht gefunden. Suche eigenen Adapter";
                        // Steps 40, 50 and 60 mark the fallback and its two failure points.
                        step = 40;
                        string[] strAdapter_ip = parameter_ip.Split(new string[] { "." }, StringSplitOptions.None);
                        string adapter_name = "";
                        if (!cls_mvk_funkt.get_adapter_by_ip(strAdapter_ip[0], strAdapter_ip[1], strAdapter_ip[2], ref adapter_name))
                        {
                            ablauf_Infos.allg.debug_log += "prf_011_plasma_testmodus_make Netzwerkadapter wurde mit IP Adresse nicht gefunden. Fehler";
                            step = 50;
                            return false;
                        }
                        if (!cls_mvk_funkt.init(adapter_name))
                        {
                            ablauf_Infos.allg.debug_log += "prf_011_plasma_testmodus_make Netzwerkadapter wurde mit IP Adresse gefunden konnte aber nicht Initialisert werden. Fehler";
                            step = 60;
                            return false;
                        }
                    }
                    ablauf_Infos.allg.debug_log += "prf_011_plasma_testmodus_make Netzwerkadapter initialisiert";
                    step = 5;

                    ablauf_Infos.allg.debug_log += "prf_011_plasma_testmodus_make Setzte IP für MAC: " + parameter_ip + " " + parameter_mac;
                    // A failed IP command does not abort: ip stays false, test mode is still
                    // attempted, and the evaluation below fails.
                    if (cls_mvk_funkt.set_modul_ip(parameter_ip, parameter_mac)) ip = true;
                    step = 6;
                    ablauf_Infos.allg.debug_log += "prf_011_plasma_testmodus_make Init Testmodus";
                    // Because of the short-circuit, init_testmodus is not sent at all in IP-only
                    // mode.
                    if (ip_only == "False" && cls_mvk_funkt.init_testmodus()) testmodus = true;
                    ablauf_Infos.allg.debug_log += "prf_011_plasma_testmodus_make Testmodus fertig";
                }
                else
                {
                    step = 8;
                    // On the exit path ip records whether leaving test mode worked. testmodus
                    // stays false, which the pass rule accepts because parameter_exit is "True".
                    if (cls_mvk_funkt.deinit_testmodus()) ip = true;
                }
                step = 10;
                result = new ergebniss();
                Ergebniss = new ergebniss();
                // Pass rule: ip must be true, and in addition test mode must have started, or
                // IP-only or exit mode must be active. Example: IP set with IP-only "True" gives
                // "OK (status: Nur IP)".
                if (ip && (testmodus || ip_only == "True" || parameter_exit == "True"))
                {
                    Ergebniss.text = "OK";
                    Ergebniss.bewertung = true;
                    if (ip_only == "True") Ergebniss.text += " (status: Nur IP)";
                    if (parameter_exit == "True") Ergebniss.text += " (status: Exit)";
                    // Only a passing module is handed to add_lst_mvk.
                    add_lst_mvk(cls_mvk_funkt);
                }
                else
                {
                    // The failure text shows both flags, for example " (status: IP: True,
                    // Testmodus: False)".
                    Ergebniss.text = " (status: IP: " + ip.ToString() + ", Testmodus: " + testmodus.ToString() + ")";
                    Ergebniss.bewertung = false;
                }
                return true;
            }
            catch (Exception)
            {
                step = 99;
                return false;
            }
        }
    }
}
