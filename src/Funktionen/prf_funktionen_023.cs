/*
 * Adds step type 23 to prf_funktionen: an editor with the module IP and seven LED choices that
 * exclude each other, and a run method that sends one LED command to the module at that IP. Init
 * builds the controls first and then fills them from prf_parameter_lst, so the parameter reader
 * always finds the controls it writes into. A mouse press on btn_ok fills an empty description
 * from the checked choice. At run time the saved parameter strings, not the controls, decide the
 * command. The first option saved as "True" sets the last request byte, and the step is rated OK
 * when the module's read request succeeds.
 */
using System;
using System.Windows.Forms;

namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        #region Funktion:prf_023_Plasma_LED_schalten
        /// <summary>
        /// Initializierung der Funktion
        /// <para>zum Editor hinzufügen</para> 
        /// </summary>
        public bool prf_023_Plasma_LED_schalten_init()
        {
            // The tests check f.typ against the number each added type was created with. A Name
            // that is already set is kept, and only a null one gets the default with the
            // three-digit type prefix.
            typ = 23;
            if (Name == null) Name = "023_Plasma_LED_schalten";
            // The editor must be built before the parameters are read.
            // prf_023_Plasma_LED_schalten_parameter writes straight into txt_led_schalten_ip and
            // the radio buttons, which exist only after this call.
            prf_023_Plasma_LED_schalten_editor_init();
            prf_023_Plasma_LED_schalten_parameter();
            // The method always returns true. A missing parameter list only leaves the editor at
            // its defaults.
            return true;
        }
        /// <summary>
        /// Copies the saved IP and LED choice into the editor; a radio button is checked only for
        /// the exact text "True".
        /// </summary>
        private void prf_023_Plasma_LED_schalten_parameter()
        {

            // With no list, the controls keep the state editor_init gave them: an empty IP and no
            // LED choice checked.
            if (prf_parameter_lst == null) return;
            // Entries are matched by exact name and unknown names are ignored. Entries with a null
            // value_0 are skipped. If a name occurs twice, the later entry wins.
            for (int s = 0; s < prf_parameter_lst.Count; s++)
            {
                // Inside each branch, the inner else binds to the inner if, so the outer else-if
                // chain still tests one name after another. The buttons share one group box, so a
                // "True" read later unchecks one read earlier, while "False" only clears its own
                // button. For example, saved red "True" followed by yellow "False" leaves red
                // checked.
                if (prf_parameter_lst[s].name == "txt_led_schalten_ip" && prf_parameter_lst[s].value_0 != null) txt_led_schalten_ip.Text = prf_parameter_lst[s].value_0;
                else if (prf_parameter_lst[s].name == "rdb_led_schalten_red" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_led_schalten_red.Checked = true; else rdb_led_schalten_red.Checked = false;
                else if (prf_parameter_lst[s].name == "rdb_led_schalten_yellow" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_led_schalten_yellow.Checked = true; else rdb_led_schalten_yellow.Checked = false;
                else if (prf_parameter_lst[s].name == "rdb_led_schalten_green" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_led_schalten_green.Checked = true; else rdb_led_schalten_green.Checked = false;
                else if (prf_parameter_lst[s].name == "rdb_led_schalten_red_aus" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_led_schalten_red_aus.Checked = true; else rdb_led_schalten_red_aus.Checked = false;
                else if (prf_parameter_lst[s].name == "rdb_led_schalten_yellow_aus" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_led_schalten_yellow_aus.Checked = true; else rdb_led_schalten_yellow_aus.Checked = false;
                else if (prf_parameter_lst[s].name == "rdb_led_schalten_green_aus" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_led_schalten_green_aus.Checked = true; else rdb_led_schalten_green_aus.Checked = false;
                else if (prf_parameter_lst[s].name == "rdb_led_schalten_aus" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_led_schalten_aus.Checked = true; else rdb_led_schalten_aus.Checked = false;
            }
        }

        /// <summary>
        /// Each call creates new controls and stores them in the class fields, replacing any
        /// controls a previous call created rather than reusing them.
        /// </summary>
        private void prf_023_Plasma_LED_schalten_editor_init()
        {
            // All radio buttons sit in the same group box, so checking one unchecks the others.
            this.grp_parameter = new System.Windows.Forms.GroupBox();
            // The Name values set below equal the parameter names that the _parameter and _make
            // methods look up.
            this.txt_led_schalten_ip = new System.Windows.Forms.TextBox();
            this.lbl_led_schalten_ip = new System.Windows.Forms.Label();
            this.rdb_led_schalten_red = new System.Windows.Forms.RadioButton();
            this.rdb_led_schalten_yellow = new System.Windows.Forms.RadioButton();
            this.rdb_led_schalten_green = new System.Windows.Forms.RadioButton();
            this.rdb_led_schalten_red_aus = new System.Windows.Forms.RadioButton();
            this.rdb_led_schalten_yellow_aus = new System.Windows.Forms.RadioButton();
            this.rdb_led_schalten_green_aus = new System.Windows.Forms.RadioButton();
            this.rdb_led_schalten_aus = new System.Windows.Forms.RadioButton();
            // 
            // grp_parameter
            // 
            this.grp_parameter.Controls.Add(this.rdb_led_schalten_red);
            this.grp_parameter.Controls.Add(this.rdb_led_schalten_yellow);
            this.grp_parameter.Controls.Add(this.rdb_led_schalten_green);
            this.grp_parameter.Controls.Add(this.rdb_led_schalten_red_aus);
            this.grp_parameter.Controls.Add(this.rdb_led_schalten_yellow_aus);
            this.grp_parameter.Controls.Add(this.rdb_led_schalten_green_aus);
            this.grp_parameter.Controls.Add(this.rdb_led_schalten_aus);
            this.grp_parameter.Controls.Add(this.txt_led_schalten_ip);
            this.grp_parameter.Controls.Add(this.lbl_led_schalten_ip);
            this.grp_parameter.Location = new System.Drawing.Point(12, 162);
            // The group box's Name differs from its field name, so any lookup by Name must use
            // "grp_plasma_led_schalten".
            this.grp_parameter.Name = "grp_plasma_led_schalten";
            this.grp_parameter.Size = new System.Drawing.Size(495, 223);
            this.grp_parameter.TabIndex = 47;
            this.grp_parameter.TabStop = false;
            this.grp_parameter.Text = "023-Plasma LED schalten";
            // 
            // txt_led_schalten_ip
            // 
            this.txt_led_schalten_ip.Location = new System.Drawing.Point(130, 28);
            this.txt_led_schalten_ip.Name = "txt_led_schalten_ip";
            this.txt_led_schalten_ip.Size = new System.Drawing.Size(100, 20);
            this.txt_led_schalten_ip.TabIndex = 34;
            // 
            // lbl_led_schalten_ip
            // 
            this.lbl_led_schalten_ip.AutoSize = true;
            this.lbl_led_schalten_ip.Location = new System.Drawing.Point(34, 31);
            this.lbl_led_schalten_ip.Name = "lbl_led_schalten_ip";
            this.lbl_led_schalten_ip.Size = new System.Drawing.Size(90, 13);
            this.lbl_led_schalten_ip.TabIndex = 33;
            this.lbl_led_schalten_ip.Text = "Modul IP-Adresse";
            // 
            // rdb_led_schalten_red
            // 
            this.rdb_led_schalten_red.AutoSize = true;
            // The radio buttons form a grid with columns 100 pixels apart (x 37, 137, 237). The
            // "an" choices sit on the row at y 83 and the "aus" choices on the row at y 113, with
            // "Alle aus" as a fourth column at x 337.
            this.rdb_led_schalten_red.Location = new System.Drawing.Point(37, 83);
            this.rdb_led_schalten_red.Name = "rdb_led_schalten_red";
            this.rdb_led_schalten_red.Size = new System.Drawing.Size(70, 17);
            this.rdb_led_schalten_red.TabIndex = 62;
            this.rdb_led_schalten_red.TabStop = true;
            this.rdb_led_schalten_red.Text = "Rot an";
            this.rdb_led_schalten_red.UseVisualStyleBackColor = true;
            // 
            // rdb_led_schalten_yellow
            // 
            this.rdb_led_schalten_yellow.AutoSize = true;
            this.rdb_led_schalten_yellow.Location = new System.Drawing.Point(137, 83);
            this.rdb_led_schalten_yellow.Name = "rdb_led_schalten_yellow";
            this.rdb_led_schalten_yellow.Size = new System.Drawing.Size(70, 17);
            this.rdb_led_schalten_yellow.TabIndex = 63;
            this.rdb_led_schalten_yellow.TabStop = true;
            this.rdb_led_schalten_yellow.Text = "Gelb an";
            this.rdb_led_schalten_yellow.UseVisualStyleBackColor = true;
            // 
            // rdb_led_schalten_green
            // 
            this.rdb_led_schalten_green.AutoSize = true;
            this.rdb_led_schalten_green.Location = new System.Drawing.Point(237, 83);
            this.rdb_led_schalten_green.Name = "rdb_led_schalten_green";
            this.rdb_led_schalten_green.Size = new System.Drawing.Size(70, 17);
            this.rdb_led_schalten_green.TabIndex = 64;
            this.rdb_led_schalten_green.TabStop = true;
            this.rdb_led_schalten_green.Text = "Grün an";
            this.rdb_led_schalten_green.UseVisualStyleBackColor = true;
            // 
            // rdb_led_schalten_red_aus
            // 
            this.rdb_led_schalten_red_aus.AutoSize = true;
            this.rdb_led_schalten_red_aus.Location = new System.Drawing.Point(37, 113);
            this.rdb_led_schalten_red_aus.Name = "rdb_led_schalten_red_aus";
            this.rdb_led_schalten_red_aus.Size = new System.Drawing.Size(70, 17);
            this.rdb_led_schalten_red_aus.TabIndex = 65;
            this.rdb_led_schalten_red_aus.TabStop = true;
            this.rdb_led_schalten_red_aus.Text = "Rot aus";
            this.rdb_led_schalten_red_aus.UseVisualStyleBackColor = true;
            // 
            // rdb_led_schalten_yellow_aus
            // 
            this.rdb_led_schalten_yellow_aus.AutoSize = true;
            this.rdb_led_schalten_yellow_aus.Location = new System.Drawing.Point(137, 113);
            this.rdb_led_schalten_yellow_aus.Name = "rdb_led_schalten_yellow_aus";
            this.rdb_led_schalten_yellow_aus.Size = new System.Drawing.Size(70, 17);
            this.rdb_led_schalten_yellow_aus.TabIndex = 66;
            this.rdb_led_schalten_yellow_aus.TabStop = true;
            this.rdb_led_schalten_yellow_aus.Text = "Gelb aus";
            this.rdb_led_schalten_yellow_aus.UseVisualStyleBackColor = true;
            // 
            // rdb_led_schalten_green_aus
            // 
            this.rdb_led_schalten_green_aus.AutoSize = true;
            this.rdb_led_schalten_green_aus.Location = new System.Drawing.Point(237, 113);
            this.rdb_led_schalten_green_aus.Name = "rdb_led_schalten_green_aus";
            this.rdb_led_schalten_green_aus.Size = new System.Drawing.Size(70, 17);
            this.rdb_led_schalten_green_aus.TabIndex = 67;
            this.rdb_led_schalten_green_aus.TabStop = true;
            this.rdb_led_schalten_green_aus.Text = "Grün aus";
            this.rdb_led_schalten_green_aus.UseVisualStyleBackColor = true;
            // 
            // rdb_led_schalten_aus
            // 
            this.rdb_led_schalten_aus.AutoSize = true;
            this.rdb_led_schalten_aus.Location = new System.Drawing.Point(337, 113);
            this.rdb_led_schalten_aus.Name = "rdb_led_schalten_aus";
            this.rdb_led_schalten_aus.Size = new System.Drawing.Size(70, 17);
            this.rdb_led_schalten_aus.TabIndex = 68;
            this.rdb_led_schalten_aus.TabStop = true;
            this.rdb_led_schalten_aus.Text = "Alle aus";
            this.rdb_led_schalten_aus.UseVisualStyleBackColor = true;

            // MouseDown precedes Click, so the description is in place before the OK click is handled.
            if (btn_ok != null) btn_ok.MouseDown += make_023_beschreibung;
        }
        /// <summary>
        /// Test-Beschreibung erstellen
        /// </summary>
        private void make_023_beschreibung(Object sender, EventArgs e)
        {
            // A description typed by the user is kept; only an empty one is generated.
            if (txt_Beschreibung.Text == "")
            {
                // The order matches the selector chain in _make. If nothing is checked, the
                // description stays empty.
                if (rdb_led_schalten_red.Checked) txt_Beschreibung.Text = "LED rot einschalten";
                else if (rdb_led_schalten_yellow.Checked) txt_Beschreibung.Text = "LED gelb einschalten";
                else if (rdb_led_schalten_green.Checked) txt_Beschreibung.Text = "LED grün einschalten";
                else if (rdb_led_schalten_red_aus.Checked) txt_Beschreibung.Text = "LED rot ausschalten";
                else if (rdb_led_schalten_yellow_aus.Checked) txt_Beschreibung.Text = "LED gelb ausschalten";
                else if (rdb_led_schalten_green_aus.Checked) txt_Beschreibung.Text = "LED grün ausschalten";
                else if (rdb_led_schalten_aus.Checked) txt_Beschreibung.Text = "Alle LEDs ausschalten";
            }
        }


        /// <summary>
        /// Ausführung der Funktion
        /// </summary>
        /// <param name="result"> 
        /// <para>.txt_text    = OK / NOK</para> 
        /// <para>.bewerungung = Bewertung: hat das Modul den LED-Befehl quittiert</para> 
        /// </param>
        public bool prf_023_Plasma_LED_schalten_make(ref prf_funktionen.ergebniss result)
        {
            // Any exception, whether from the module lookup or from sending, ends here with step
            // 99 and false. Missing parameters also return false but leave step at 3, so step
            // shows where the run stopped.
            try
            {
                // This step reads no limits, so step goes straight from 0 to 3.
                this.step = 0;

                this.step = 3;
                // These locals have the same names as the control fields and hide them for the
                // rest of the method. Each name here means the saved parameter text, never the
                // state of a control.
                string rdb_led_schalten_red = "";
                string rdb_led_schalten_yellow = "";
                string rdb_led_schalten_green = "";
                string rdb_led_schalten_red_aus = "";
                string rdb_led_schalten_yellow_aus = "";
                string rdb_led_schalten_green_aus = "";
                string rdb_led_schalten_aus = "";
                string txt_led_schalten_ip = "";
                // The || chain stops at the first parameter get_parameter_value cannot supply. The
                // method then returns false without sending anything or writing a rating.
                if (!get_parameter_value("rdb_led_schalten_red", ref rdb_led_schalten_red)
                 || !get_parameter_value("rdb_led_schalten_yellow", ref rdb_led_schalten_yellow)
                 || !get_parameter_value("rdb_led_schalten_green", ref rdb_led_schalten_green)
                 || !get_parameter_value("rdb_led_schalten_red_aus", ref rdb_led_schalten_red_aus)
                 || !get_parameter_value("rdb_led_schalten_yellow_aus", ref rdb_led_schalten_yellow_aus)
                 || !get_parameter_value("rdb_led_schalten_green_aus", ref rdb_led_schalten_green_aus)
                 || !get_parameter_value("rdb_led_schalten_aus", ref rdb_led_schalten_aus)
                 || !get_parameter_value("txt_led_schalten_ip", ref txt_led_schalten_ip)) { return false; }
                this.step = 7;
                // The module is found by IP only while cls_mvk_funkt is null; an unknown IP makes
                // the list index throw and the step ends with 99.
                if (cls_mvk_funkt == null)
                { int i = -99; lst_mvk_find(txt_led_schalten_ip, ref i); cls_mvk_funkt = ablauf_Infos.lst_cls_Mvk[i]; }
                this.step = 8;

                // The requests differ only in the last byte, the LED command. With no choice
                // "True" nothing is sent and the step is rated NOK.
                byte selector = 0xFF;
                // If several options are saved as "True", the first in this order wins. Example:
                // only green on is "True", so selector is 0x03 and the request ends in 0x03. "Alle
                // aus" gives 0x00, and the 0xFF start value is never sent.
                if (rdb_led_schalten_red == "True") selector = 0x01;
                else if (rdb_led_schalten_yellow == "True") selector = 0x02;
                else if (rdb_led_schalten_green == "True") selector = 0x03;
                else if (rdb_led_schalten_red_aus == "True") selector = 0x04;
                else if (rdb_led_schalten_yellow_aus == "True") selector = 0x05;
                else if (rdb_led_schalten_green_aus == "True") selector = 0x06;
                else if (rdb_led_schalten_aus == "True") selector = 0x00;
                bool ret = false;
                // Only ret counts for the rating and the reply bytes are never inspected. The
                // array is passed by ref, so the reply can replace this one-byte placeholder.
                byte[] antwort = new byte[1];
                if (selector != 0xFF)
                {
                    byte[] send_soll = new byte[] { 0x00, 0x09, 0x00, 0x0a, 0x11, 0x00, 0x00, 0x00, selector };
                    ret = cls_mvk_funkt.send_read_request_bytearry(send_soll, ref antwort);
                }
                this.step = 10;

                result = new ergebniss() { };
                // The rating goes into this.Ergebniss: text "OK" and bewertung true when the
                // request succeeded. Otherwise it is "NOK" and false, which includes the case
                // where no option was "True".
                this.Ergebniss = new ergebniss() { };
                if (ret)
                {
                    this.Ergebniss.text = "OK";
                    this.Ergebniss.bewertung = true;
                }
                else
                {
                    this.Ergebniss.text = "NOK";
                    this.Ergebniss.bewertung = false;
                }
                // true means the step ran to its end, whatever the rating. A failed LED command
                // shows up in bewertung, not in this return value.
                return true;
            }
            catch
            { this.step = 99; return false; }
        }
        #endregion Funktion:prf_023_Plasma_LED_schalten
    }
}
