/*
 * Sets up, edits and runs test step type 30, which switches a PWM output on a module found by its
 * IP address and can check the output's state. prf_030_Plasma_PWM_init builds the parameter
 * controls and then copies stored values from prf_parameter_lst into them. The control names are
 * also the parameter keys that save_config_para writes back from grp_parameter. Pressing OK fills
 * the description from the chosen port and mode. prf_030_Plasma_PWM_make reads the same keys back,
 * resolves the module object, parses the IO id from the port text and records OK or NOK in
 * Ergebniss.
 */
using System;
using System.Windows.Forms;

namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        /// <summary>
        /// Initalisiert die Prüfung
        /// </summary>
        /// <returns>true wenn die Prüfung Initalisiert werden konnte</returns>
        public bool prf_030_Plasma_PWM_init()
        {

            // save_config_para writes typ as the first config entry, and load_config_para reads it
            // back from there.
            typ = 30;
            // A name set earlier, for example by load_config_para, is kept; the Name setter also
            // copies it into txt_titel.
            if (Name == null) Name = "030_Plasma_PWM";
            // The editor must be built first, because the parameter method writes into the
            // controls created there.
            prf_030_Plasma_PWM_editor_init();
            prf_030_Plasma_PWM_parameter();


            // Always returns true; nothing the two calls do is reported back.
            return true;
        }
        /// <summary>
        /// matched die Daten aus der prf_parameter_lst zu den Forms Controlls wieder
        /// </summary>
        private void prf_030_Plasma_PWM_parameter()
        {
            // Without a list the controls keep their defaults: an empty IP, unchecked boxes and no
            // selected port.
            if (prf_parameter_lst == null) return;

            for (int x = 0; x < prf_parameter_lst.Count; x++)
            {
                // Entries whose name matches no control are skipped, and a later entry with the
                // same name overrides an earlier one. Boxes and radio buttons are checked only for
                // the exact text "True", as bool.ToString writes it; any other non-null text
                // unchecks them.
                if (prf_parameter_lst[x].name == "txt_plasmaIO_pwm_IP" && prf_parameter_lst[x].value_0 != null)
                    txt_plasmaIO_pwm_IP.Text = prf_parameter_lst[x].value_0;
                else if (prf_parameter_lst[x].name == "chk_plasmaio_pwm_check" && prf_parameter_lst[x].value_0 != null)
                    if (prf_parameter_lst[x].value_0 == "True") chk_plasmaio_pwm_check.Checked = true;
                    else chk_plasmaio_pwm_check.Checked = false;
                else if (prf_parameter_lst[x].name == "rdb_plasmaio_pwm_aus" && prf_parameter_lst[x].value_0 != null)
                    if (prf_parameter_lst[x].value_0 == "True") rdb_plasmaio_pwm_aus.Checked = true;
                    else rdb_plasmaio_pwm_aus.Checked = false;
                else if (prf_parameter_lst[x].name == "rdb_plasmaio_pwm_an" && prf_parameter_lst[x].value_0 != null)
                    if (prf_parameter_lst[x].value_0 == "True") rdb_plasmaio_pwm_an.Checked = true;
                    else rdb_plasmaio_pwm_an.Checked = false;
                else if (prf_parameter_lst[x].name == "cmb_plasmaio_pwm" && prf_parameter_lst[x].value_0 != null)
                    cmb_plasmaio_pwm.SelectedItem = cmb_plasmaio_pwm.Items[cmb_plasmaio_pwm.FindStringExact(prf_parameter_lst[x].value_0)];


            }
        }
        /// <summary>
        /// Erstellt die Komponenten für die Prüfungsparameter - muss editiert werden
        /// </summary>
        private void prf_030_Plasma_PWM_editor_init()
        {
            // Replaces any earlier grp_parameter. Control Names are the parameter keys used by
            // save_config_para and prf_030_Plasma_PWM_make.
            grp_parameter = new System.Windows.Forms.GroupBox();
            lbl_plasmaio_pwm = new System.Windows.Forms.Label();
            cmb_plasmaio_pwm = new System.Windows.Forms.ComboBox();
            chk_plasmaio_pwm_check = new System.Windows.Forms.CheckBox();
            rdb_plasmaio_pwm_aus = new System.Windows.Forms.RadioButton();
            rdb_plasmaio_pwm_an = new System.Windows.Forms.RadioButton();
            txt_plasmaIO_pwm_IP = new System.Windows.Forms.TextBox();
            lbl_plasmaio_pwm_ip = new System.Windows.Forms.Label();

            // Adding the controls to grp_parameter is what lets save_config_para find them by
            // walking its Controls. The labels are skipped there because they are none of the
            // handled control types.
            grp_parameter.Controls.Add(lbl_plasmaio_pwm);
            grp_parameter.Controls.Add(cmb_plasmaio_pwm);
            grp_parameter.Controls.Add(chk_plasmaio_pwm_check);
            grp_parameter.Controls.Add(rdb_plasmaio_pwm_aus);
            grp_parameter.Controls.Add(rdb_plasmaio_pwm_an);
            grp_parameter.Controls.Add(txt_plasmaIO_pwm_IP);
            grp_parameter.Controls.Add(lbl_plasmaio_pwm_ip);


            //
            // grp_parameter
            //
            grp_parameter.Location = new System.Drawing.Point(93, 181);
            // get_panel_edit_paramter later replaces the location, size, tab index and text set
            // here when it places the group in the editor panel.
            grp_parameter.Name = "grp_parameter";
            grp_parameter.Size = new System.Drawing.Size(495, 223);
            grp_parameter.TabIndex = 72;
            grp_parameter.TabStop = false;
            grp_parameter.Text = "029-PWM-Schalten/Prüfen";
            //
            // lbl_plasmaio_pwm
            //
            lbl_plasmaio_pwm.AutoSize = true;
            lbl_plasmaio_pwm.Location = new System.Drawing.Point(80, 73);
            lbl_plasmaio_pwm.Name = "lbl_plasmaio_pwm";
            lbl_plasmaio_pwm.Size = new System.Drawing.Size(44, 13);
            lbl_plasmaio_pwm.TabIndex = 39;
            lbl_plasmaio_pwm.Text = "Port";
            //
            // cmb_plasmaio_pwm
            //
            cmb_plasmaio_pwm.FormattingEnabled = true;
            // Each item must end with a hexadecimal IO id after its last "0x", because
            // prf_030_Plasma_PWM_make parses that suffix. For example, "…, IO_ID 0x02" becomes
            // port byte 2.
            cmb_plasmaio_pwm.Items.AddRange(new object[] { "C2_TEST_U_OWM_FDO0, IO_ID 0x01", "C2_TEST_U_OWM_FDO1, IO_ID 0x02", "C2_TEST_U_OWM_FDO2, IO_ID 0x03" });
            cmb_plasmaio_pwm.Location = new System.Drawing.Point(128, 69);
            cmb_plasmaio_pwm.Name = "cmb_plasmaio_pwm";
            cmb_plasmaio_pwm.Size = new System.Drawing.Size(333, 21);
            cmb_plasmaio_pwm.TabIndex = 38;
            //
            // chk_plasmaio_pwm_check
            //
            chk_plasmaio_pwm_check.AutoSize = true;
            chk_plasmaio_pwm_check.Location = new System.Drawing.Point(128, 161);
            chk_plasmaio_pwm_check.Name = "chk_plasmaio_pwm_check";
            chk_plasmaio_pwm_check.Size = new System.Drawing.Size(101, 17);
            chk_plasmaio_pwm_check.TabIndex = 37;
            chk_plasmaio_pwm_check.Text = "Prüfen";
            chk_plasmaio_pwm_check.UseVisualStyleBackColor = true;
            //
            // rdb_plasmaio_pwm_aus
            //
            rdb_plasmaio_pwm_aus.AutoSize = true;
            rdb_plasmaio_pwm_aus.Location = new System.Drawing.Point(128, 138);
            rdb_plasmaio_pwm_aus.Name = "rdb_plasmaio_pwm_aus";
            rdb_plasmaio_pwm_aus.Size = new System.Drawing.Size(257, 17);
            rdb_plasmaio_pwm_aus.TabIndex = 36;
            rdb_plasmaio_pwm_aus.TabStop = true;
            rdb_plasmaio_pwm_aus.Text = "PWM ausschalten / PWM Status: aus";
            rdb_plasmaio_pwm_aus.UseVisualStyleBackColor = true;
            //
            // rdb_plasmaio_pwm_an
            //
            rdb_plasmaio_pwm_an.AutoSize = true;
            // Both radio buttons sit in grp_parameter, so checking one clears the other. Each is
            // still saved as its own True/False entry.
            rdb_plasmaio_pwm_an.Location = new System.Drawing.Point(128, 115);
            rdb_plasmaio_pwm_an.Name = "rdb_plasmaio_pwm_an";
            rdb_plasmaio_pwm_an.Size = new System.Drawing.Size(242, 17);
            rdb_plasmaio_pwm_an.TabIndex = 35;
            rdb_plasmaio_pwm_an.TabStop = true;
            rdb_plasmaio_pwm_an.Text = "PWM einschalten / PWM Status: an";
            rdb_plasmaio_pwm_an.UseVisualStyleBackColor = true;
            //
            // txt_plasmaIO_pwm_IP
            //
            txt_plasmaIO_pwm_IP.Location = new System.Drawing.Point(130, 28);
            // This control's Name is the key whose value prf_030_Plasma_PWM_make compares with
            // modul_ip to pick the module.
            txt_plasmaIO_pwm_IP.Name = "txt_plasmaIO_pwm_IP";
            txt_plasmaIO_pwm_IP.Size = new System.Drawing.Size(100, 20);
            txt_plasmaIO_pwm_IP.TabIndex = 34;
            //
            // lbl_plasmaio_pwm_ip
            //
            lbl_plasmaio_pwm_ip.AutoSize = true;
            lbl_plasmaio_pwm_ip.Location = new System.Drawing.Point(34, 31);
            lbl_plasmaio_pwm_ip.Name = "lbl_plasmaio_pwm_ip";
            lbl_plasmaio_pwm_ip.Size = new System.Drawing.Size(90, 13);
            lbl_plasmaio_pwm_ip.TabIndex = 33;
            lbl_plasmaio_pwm_ip.Text = "Modul IP-Adresse";

            // MouseDown fires before the Click handler that saves, so save_config_para stores the
            // description this handler generates.
            if (btn_ok != null) btn_ok.MouseDown += make_030_beschreibung;//hier kommt die Funktion zum Erstellen der Beschreibung hin
        }
        /// <summary>
        /// Erstellt die Beschreibung für die Prüfung automatisch
        /// </summary>
        /// <param name="sender">von wem der Event kam</param>
        /// <param name="e">welches event</param>
        private void make_030_beschreibung(object sender, MouseEventArgs e)
        {
            // Disabling the box keeps the generated text from being edited; get_edit_allgemein
            // sets Enabled again from its edit_all argument.
            txt_Beschreibung.Enabled = false;
            txt_Beschreibung.Text = cmb_plasmaio_pwm.Text;
            // Example: with item two, "an" selected and the check box cleared, the result is
            // "C2_TEST_U_OWM_FDO1, IO_ID 0x02 - Einschalten". With the check box set, it ends in "
            // - Erwarteten Zustand prüfen: An" instead. If neither radio button is selected, it
            // ends after the colon.
            if (rdb_plasmaio_pwm_an.Checked && !chk_plasmaio_pwm_check.Checked) txt_Beschreibung.Text += " - Einschalten";
            if (rdb_plasmaio_pwm_aus.Checked && !chk_plasmaio_pwm_check.Checked) txt_Beschreibung.Text += " - Ausschalten";
            if (chk_plasmaio_pwm_check.Checked) txt_Beschreibung.Text += " - Erwarteten Zustand prüfen: ";
            if (rdb_plasmaio_pwm_an.Checked && chk_plasmaio_pwm_check.Checked) txt_Beschreibung.Text += "An";
            if (rdb_plasmaio_pwm_aus.Checked && chk_plasmaio_pwm_check.Checked) txt_Beschreibung.Text += "Aus";
        }
        /// <summary>
        /// Hier wird der Ablauf definiert
        /// </summary>
        /// <param name="result">Rückgabewert der Prüfung</param>
        /// <returns>true wenn es funktioniert hat</returns>
        public bool prf_030_Plasma_PWM_make(ref ergebniss result)
        {
            try
            {
                // ReSharper disable once RedundantAssignment
                bool ret = false;
                // step is a shared field that shows how far the run got: 3 reading parameters, 7
                // resolving the module, 8 and 9 parsing the port, 10 building the result, 99 after
                // an exception.
                step = 0;
                //Abfrage welche Komponenten genutzt werden
                step = 3;
                string an = "";
                string aus = "";
                string check = "";
                string port = "";
                string ip = "";
                // The || operator stops at the first key that is missing or null. The method then
                // returns false with step still at 3.
                if (!get_parameter_value("rdb_plasmaio_pwm_an", ref an) ||
                    !get_parameter_value("rdb_plasmaio_pwm_aus", ref aus) ||
                    !get_parameter_value("chk_plasmaio_pwm_check", ref check) ||
                    !get_parameter_value("cmb_plasmaio_pwm", ref port) ||
                    !get_parameter_value("txt_plasmaIO_pwm_IP", ref ip))
                {
                    return false;
                }

                step = 7;
                // Once a module is set, by init_mvk or by an earlier run, it is reused and the IP
                // parameter is not consulted again.
                if (cls_mvk_funkt == null)
                {
                    int idx = -99;
                    // If no module has this IP, idx becomes -1, the list indexer throws, and the
                    // catch returns false with step 99.
                    lst_mvk_find(ip, ref idx);
                    cls_mvk_funkt = ablauf_Infos.lst_cls_Mvk[idx];

                }

                //auslesen des Ports
                step = 8;
                // Takes the text after the last "0x". For "C2_TEST_U_OWM_FDO2, IO_ID 0x03", the
                // index is 24 + 2 = 26, which yields "03". An empty port gives -1 + 2 = 1,
                // Substring(1, -1) throws, and the method ends in the catch.
                int lastindex = port.LastIndexOf("0x") + 2;
                var myport = port.Substring(lastindex, port.Length - lastindex);
                step = 9;
                // Hex parsing throws on text such as "1G", or on values above FF such as "100".
                // Both cases end in the catch.
                byte uport = Convert.ToByte(myport, 16);
                //einstellungen für PWM
                bool powerpwm = false;
                bool checkpwm = false;
                // Only the exact text "True" switches the output on or enables the check; every
                // other value means off or no check.
                if (an == "True") powerpwm = true;
                if (check == "True") checkpwm = true;

                // The returned flag alone decides whether the verdict below is OK or NOK.
                ret = cls_mvk_funkt.pwm_power(uport, powerpwm, checkpwm);

                //Ausgabe des erstellten Prüfergebnisses
                step = 10;
                // The caller's result receives a fresh default value; the verdict is written only
                // to the Ergebniss field.
                result = new ergebniss();
                Ergebniss = new ergebniss();
                if (ret)
                {
                    Ergebniss.text = "OK";
                    Ergebniss.bewertung = true;
                }
                else
                {
                    Ergebniss.text = "NOK";
                    Ergebniss.bewertung = false;
                }

                // true means the step ran to the end, so a NOK verdict still returns true; the
                // outcome is in Ergebniss.bewertung.
                return true;
            }
            catch
            {
                // Any exception from the lookup, the port parsing or pwm_power ends here, and 99
                // replaces the step where it happened.
                step = 99;
                return false;
            }




        }
    }
}
