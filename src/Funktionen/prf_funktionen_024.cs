/*
 * Test step 24 switches one IO pin of a plasma module on or off, or checks that the pin is in the
 * chosen state. Init builds the editor (module IP, pin list, on/off radio buttons, check box) and
 * then writes the saved parameters into it; OK's MouseDown composes a description while it is
 * empty. Make reads the five values back from the parameter list by control name and takes the
 * module object already set, or the one registered under the IP. It then parses the pin byte from
 * the pin text, passes it with the on and check flags to io_power, and stores the outcome as OK or
 * NOK in Ergebniss.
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
        public bool prf_024_Plasma_IO_init()
        {
            // Type number and default name, as in the other steps; a name already loaded is kept.
            typ = 24;
            if (Name == null) Name = "024_Plasma_IO";
            // The controls must exist before the parameter method writes into them, so the editor
            // is built first.
            prf_024_Plasma_IO_editor_init();
            prf_024_Plasma_IO_parameter();
            return true;
        }
        /// <summary>
        /// matched die Daten aus der prf_parameter_lst zu den Forms Controlls wieder
        /// </summary>
        private void prf_024_Plasma_IO_parameter()
        {
            // Without saved parameters the editor keeps its defaults: empty IP, no pin chosen, and
            // both radio buttons and the check box unchecked.
            if (prf_parameter_lst == null) return;

            for (int x = 0; x < prf_parameter_lst.Count; x++)
            {
                // Booleans are compared against "True"; the stored port text has to match an item
                // exactly, otherwise Items[-1] throws, as in step 030.
                if (prf_parameter_lst[x].name == "txt_plasmaIO_IP" && prf_parameter_lst[x].value_0 != null)
                    txt_plasmaIO_IP.Text = prf_parameter_lst[x].value_0;
                else if (prf_parameter_lst[x].name == "chk_plasmaio_check" && prf_parameter_lst[x].value_0 != null)
                    if (prf_parameter_lst[x].value_0 == "True") chk_plasmaio_check.Checked = true;
                    else chk_plasmaio_check.Checked = false;
                else if (prf_parameter_lst[x].name == "rdb_plasma_io_aus" && prf_parameter_lst[x].value_0 != null)
                    if (prf_parameter_lst[x].value_0 == "True") rdb_plasma_io_aus.Checked = true;
                    else rdb_plasma_io_aus.Checked = false;
                else if (prf_parameter_lst[x].name == "rdb_plasma_io_an" && prf_parameter_lst[x].value_0 != null)
                    if (prf_parameter_lst[x].value_0 == "True") rdb_plasma_io_an.Checked = true;
                    else rdb_plasma_io_an.Checked = false;
                else if (prf_parameter_lst[x].name == "cmb_plasmaio_portpin" && prf_parameter_lst[x].value_0 != null)
                    cmb_plasmaio_portpin.SelectedItem = cmb_plasmaio_portpin.Items[cmb_plasmaio_portpin.FindStringExact(prf_parameter_lst[x].value_0)];
            }
        }
        /// <summary>
        /// Erstellt die Komponenten für die Prüfungsparameter
        /// </summary>
        private void prf_024_Plasma_IO_editor_init()
        {
            // Control Names are the parameter keys used by save_config_para and
            // prf_024_Plasma_IO_make.
            grp_parameter = new System.Windows.Forms.GroupBox();
            // Each call makes new controls and assigns them to the class fields used by the
            // parameter method and the description handler.
            lbl_plasmaio_portpin = new System.Windows.Forms.Label();
            cmb_plasmaio_portpin = new System.Windows.Forms.ComboBox();
            chk_plasmaio_check = new System.Windows.Forms.CheckBox();
            rdb_plasma_io_aus = new System.Windows.Forms.RadioButton();
            rdb_plasma_io_an = new System.Windows.Forms.RadioButton();
            txt_plasmaIO_IP = new System.Windows.Forms.TextBox();
            lbl_plasmaio_ip = new System.Windows.Forms.Label();

            grp_parameter.Controls.Add(lbl_plasmaio_portpin);
            grp_parameter.Controls.Add(cmb_plasmaio_portpin);
            grp_parameter.Controls.Add(chk_plasmaio_check);
            grp_parameter.Controls.Add(rdb_plasma_io_aus);
            grp_parameter.Controls.Add(rdb_plasma_io_an);
            grp_parameter.Controls.Add(txt_plasmaIO_IP);
            grp_parameter.Controls.Add(lbl_plasmaio_ip);

            //
            // grp_parameter
            //
            grp_parameter.Location = new System.Drawing.Point(93, 181);
            grp_parameter.Name = "grp_parameter";
            grp_parameter.Size = new System.Drawing.Size(495, 223);
            grp_parameter.TabIndex = 71;
            grp_parameter.TabStop = false;
            grp_parameter.Text = "024-IO-Schalten/Prüfen";
            //
            // lbl_plasmaio_portpin
            //
            lbl_plasmaio_portpin.AutoSize = true;
            lbl_plasmaio_portpin.Location = new System.Drawing.Point(80, 73);
            lbl_plasmaio_portpin.Name = "lbl_plasmaio_portpin";
            lbl_plasmaio_portpin.Size = new System.Drawing.Size(44, 13);
            lbl_plasmaio_portpin.TabIndex = 39;
            lbl_plasmaio_portpin.Text = "Port/Pin";
            //
            // cmb_plasmaio_portpin
            //
            cmb_plasmaio_portpin.FormattingEnabled = true;
            // Each item ends with "IO_ID 0x" and a hex number, which make parses into the pin
            // byte; an item in another form would fail there.
            cmb_plasmaio_portpin.Items.AddRange(new object[] { "C2_TEST_IO_FDO0, IO_ID 0x01", "C2_TEST_IO_FDO1, IO_ID 0x02", "C2_TEST_IO_FDO2, IO_ID 0x03" });
            cmb_plasmaio_portpin.Location = new System.Drawing.Point(128, 69);
            cmb_plasmaio_portpin.Name = "cmb_plasmaio_portpin";
            cmb_plasmaio_portpin.Size = new System.Drawing.Size(333, 21);
            cmb_plasmaio_portpin.TabIndex = 38;
            //
            // chk_plasmaio_check
            //
            chk_plasmaio_check.AutoSize = true;
            // With Prüfen checked the step only checks the pin, and the chosen radio button gives
            // the expected state.
            chk_plasmaio_check.Location = new System.Drawing.Point(128, 161);
            chk_plasmaio_check.Name = "chk_plasmaio_check";
            chk_plasmaio_check.Size = new System.Drawing.Size(101, 17);
            chk_plasmaio_check.TabIndex = 37;
            chk_plasmaio_check.Text = "Prüfen";
            chk_plasmaio_check.UseVisualStyleBackColor = true;
            //
            // rdb_plasma_io_aus
            //
            rdb_plasma_io_aus.AutoSize = true;
            // Both radio buttons sit in the same group box, so WinForms keeps at most one of them
            // checked when one is selected.
            rdb_plasma_io_aus.Location = new System.Drawing.Point(128, 138);
            rdb_plasma_io_aus.Name = "rdb_plasma_io_aus";
            rdb_plasma_io_aus.Size = new System.Drawing.Size(257, 17);
            rdb_plasma_io_aus.TabIndex = 36;
            rdb_plasma_io_aus.TabStop = true;
            rdb_plasma_io_aus.Text = "IO ausschalten / IO Status: aus";
            rdb_plasma_io_aus.UseVisualStyleBackColor = true;
            //
            // rdb_plasma_io_an
            //
            rdb_plasma_io_an.AutoSize = true;
            rdb_plasma_io_an.Location = new System.Drawing.Point(128, 115);
            rdb_plasma_io_an.Name = "rdb_plasma_io_an";
            rdb_plasma_io_an.Size = new System.Drawing.Size(242, 17);
            rdb_plasma_io_an.TabIndex = 35;
            rdb_plasma_io_an.TabStop = true;
            rdb_plasma_io_an.Text = "IO einschalten / IO Status: an";
            rdb_plasma_io_an.UseVisualStyleBackColor = true;
            //
            // txt_plasmaIO_IP
            //
            txt_plasmaIO_IP.Location = new System.Drawing.Point(130, 28);
            // make uses this IP only to find the module when no module object is set yet.
            txt_plasmaIO_IP.Name = "txt_plasmaIO_IP";
            txt_plasmaIO_IP.Size = new System.Drawing.Size(100, 20);
            txt_plasmaIO_IP.TabIndex = 34;
            //
            // lbl_plasmaio_ip
            //
            lbl_plasmaio_ip.AutoSize = true;
            lbl_plasmaio_ip.Location = new System.Drawing.Point(34, 31);
            lbl_plasmaio_ip.Name = "lbl_plasmaio_ip";
            lbl_plasmaio_ip.Size = new System.Drawing.Size(90, 13);
            lbl_plasmaio_ip.TabIndex = 33;
            lbl_plasmaio_ip.Text = "Modul IP-Adresse";

            // MouseDown fires before the button's Click, so the description exists before any
            // Click handler of OK runs.
            if (btn_ok != null) btn_ok.MouseDown += make_024_beschreibung;
        }
        /// <summary>
        /// Erstellt die Beschreibung für die Prüfung automatisch, solange sie leer ist
        /// </summary>
        private void make_024_beschreibung(object sender, MouseEventArgs e)
        {
            // For example pin FDO1 with "an" and "Prüfen" gives "C2_TEST_IO_FDO1, IO_ID 0x02 -
            // Erwarteten Zustand prüfen: An". Text the user typed is kept.
            if (txt_Beschreibung.Text != "") return;
            // The chosen pin text starts the description; with no pin chosen it starts empty.
            txt_Beschreibung.Text = cmb_plasmaio_portpin.Text;
            // Without Prüfen the action is appended; for example, pin FDO0 with "aus" gives
            // "C2_TEST_IO_FDO0, IO_ID 0x01 - Ausschalten".
            if (rdb_plasma_io_an.Checked && !chk_plasmaio_check.Checked) txt_Beschreibung.Text += " - Einschalten";
            if (rdb_plasma_io_aus.Checked && !chk_plasmaio_check.Checked) txt_Beschreibung.Text += " - Ausschalten";
            // With Prüfen but neither radio button checked, the text ends after "prüfen: " with no
            // state.
            if (chk_plasmaio_check.Checked) txt_Beschreibung.Text += " - Erwarteten Zustand prüfen: ";
            if (rdb_plasma_io_an.Checked && chk_plasmaio_check.Checked) txt_Beschreibung.Text += "An";
            if (rdb_plasma_io_aus.Checked && chk_plasmaio_check.Checked) txt_Beschreibung.Text += "Aus";
        }
        /// <summary>
        /// Switches the module's IO pin, or with "Prüfen" checks that it is in the chosen state.
        /// </summary>
        /// <param name="result">Rückgabewert der Prüfung</param>
        /// <returns>true wenn es funktioniert hat</returns>
        public bool prf_024_Plasma_IO_make(ref ergebniss result)
        {
            try
            {
                // ret holds the bool from io_power and decides between OK and NOK.
                bool ret = false;
                step = 0;
                // step marks progress: 3 for parameters, 7 for the module, 8 and 9 for pin
                // parsing, 10 for the result, 99 after an exception.
                step = 3;
                string an = "";
                string aus = "";
                string check = "";
                string port = "";
                string ip = "";
                // All five parameters are required, the IP even when a module object is already
                // set; one missing value returns false with step 3.
                if (!get_parameter_value("rdb_plasma_io_an", ref an) ||
                    !get_parameter_value("rdb_plasma_io_aus", ref aus) ||
                    !get_parameter_value("chk_plasmaio_check", ref check) ||
                    !get_parameter_value("cmb_plasmaio_portpin", ref port) ||
                    !get_parameter_value("txt_plasmaIO_IP", ref ip))
                {
                    return false;
                }

                step = 7;
                // The module is looked up by IP only while cls_mvk_funkt is null; an unknown IP
                // makes the list index throw and the catch ends the step with 99.
                if (cls_mvk_funkt == null)
                {
                    int idx = -99;
                    lst_mvk_find(ip, ref idx);
                    cls_mvk_funkt = ablauf_Infos.lst_cls_Mvk[idx];
                }

                //auslesen des Ports
                step = 8;
                // For "..., IO_ID 0x03" the hex after the last "0x" is parsed to 3.
                int lastindex = port.LastIndexOf("0x") + 2;
                // The pin text runs from after the last "0x" to the end. Text without "0x" gives
                // LastIndexOf -1, so the substring starts at the second character, and for the pin
                // item forms used here the hex parse below throws.
                var myport = port.Substring(lastindex, port.Length - lastindex);
                step = 9;
                // The base-16 conversion accepts at most FF; a larger value throws
                // OverflowException and a non-hex character FormatException, and both end in step
                // 99.
                byte uport = Convert.ToByte(myport, 16);
                //einstellungen für IO
                bool powerio = false;
                bool checkio = false;
                // powerio is true only for the saved text "True" of the an button, and checkio
                // only for "True" of the check box; "False", an empty value or any other text
                // leaves them false.
                if (an == "True") powerio = true;
                if (check == "True") checkio = true;

                // The pin byte, the wanted state and the check flag go to the module object, and
                // its bool result is the only thing rated.
                ret = cls_mvk_funkt.io_power(uport, powerio, checkio);

                //Ausgabe des erstellten Prüfergebnisses
                step = 10;
                // result only gets a new empty ergebniss; the rating is written to Ergebniss.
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

                // A failed switch or check still returns true, with bewertung false; false is
                // returned only for a missing parameter or an exception.
                return true;
            }
            catch
            {
                // Any exception, such as the list index for an unknown IP or a failed hex parse,
                // ends here with step 99.
                step = 99;
                return false;
            }
        }
    }
}
