/*
 * Implements three test steps that follow one pattern: an init method sets typ and a default Name,
 * builds the parameter editor, then copies saved values from prf_parameter_lst into the new
 * controls. Steps 009 and 010 read a voltage or a current from dev_netzteil on a chosen channel
 * and judge it against inclusive min and max limits; both reuse the num_soll_min and num_soll_max
 * fields. Step 011 lists network adapters from cls_mvk_funkt, restores the saved adapter, address
 * and mode choices, and lets the exit test mode box lock the mode controls.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        /// <summary>
        /// typ marks the step kind. Name is only defaulted when it is null, so a name that was
        /// already loaded is kept. The editor is built before the parameters are applied because
        /// the parameter method writes into the controls that editor_init creates.
        /// </summary>
        public bool prf_009_power_mess_volt_init()
        {
            this.typ = 9;
            if (this.Name == null)
                Name = "009_power_mess_volt";
            prf_009_power_mess_volt_editor_init();
            prf_009_power_mess_volt_parameter();
            return (true);
        }
        /// <summary>
        /// Each entry is matched by name and skipped when its value is null, so a duplicate key
        /// overwrites the earlier value. Values pass through Convert.ToDecimal with the current
        /// culture. NumericUpDown.Value throws when a number lies outside the control's range, for
        /// example a stored channel of 5 against Maximum 4, and nothing in this method catches
        /// that.
        /// </summary>
        private void prf_009_power_mess_volt_parameter()
        {
            if (prf_parameter_lst == null)
                return;
            for (int i = 0; i < prf_parameter_lst.Count; i++)
            {
                if (prf_parameter_lst[i].name == "num_009_channel" && prf_parameter_lst[i].value_0 != null)
                    num_009_channel.Value = Convert.ToDecimal(prf_parameter_lst[i].value_0);
                else
                if (prf_parameter_lst[i].name == "num_soll_min" && prf_parameter_lst[i].value_0 != null)
                    num_soll_min.Value = Convert.ToDecimal(prf_parameter_lst[i].value_0);
                else
                if (prf_parameter_lst[i].name == "num_soll_max" && prf_parameter_lst[i].value_0 != null)
                    num_soll_max.Value = Convert.ToDecimal(prf_parameter_lst[i].value_0);
            }
        }
        private void prf_009_power_mess_volt_editor_init()
        {
            // Each editor build replaces grp_parameter with a fresh group. The min and max
            // controls are shared fields that step 010 also recreates.
            this.grp_parameter = new GroupBox();
            this.lbl_009_channel = new Label();
            this.num_009_channel = new NumericUpDown();

            this.lbl_soll_min = new Label();
            this.num_soll_min = new NumericUpDown();
            this.num_soll_max = new NumericUpDown();
            this.lbl_soll_max = new Label();
            this.grp_parameter.Controls.Add(this.num_009_channel);
            this.grp_parameter.Controls.Add(this.lbl_009_channel);

            this.grp_parameter.Controls.Add(this.num_soll_max);
            this.grp_parameter.Controls.Add(this.lbl_soll_max);
            this.grp_parameter.Controls.Add(this.num_soll_min);
            this.grp_parameter.Controls.Add(this.lbl_soll_min);
            // num_soll_wait and lbl_soll_wait are not created in this method, so the group
            // receives whatever instances those fields hold at this point.
            this.grp_parameter.Controls.Add(this.num_soll_wait);
            this.grp_parameter.Controls.Add(this.lbl_soll_wait);

            // 
            // lbl_channel
            // 
            this.lbl_009_channel.AutoSize = true;
            this.lbl_009_channel.Location = new System.Drawing.Point(30, 36);
            this.lbl_009_channel.Name = "lbl_009_channel";
            this.lbl_009_channel.Size = new System.Drawing.Size(75, 13);
            this.lbl_009_channel.TabIndex = 0;
            this.lbl_009_channel.Text = "Netzteil Kanal:";
            // 
            // num_channel
            // 
            this.num_009_channel.DecimalPlaces = 0;
            this.num_009_channel.Location = new System.Drawing.Point(111, 34);
            // The channel is limited to whole numbers from 1 to 4. That value is later handed to
            // get_Volt_output.
            this.num_009_channel.Maximum = new decimal(new int[] { 4, 0, 0, 0 });
            this.num_009_channel.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_009_channel.Name = "num_009_channel";
            this.num_009_channel.Size = new System.Drawing.Size(67, 20);
            this.num_009_channel.TabIndex = 6;
            // 
            // lbl_soll_min
            // 
            this.lbl_soll_min.AutoSize = true;
            this.lbl_soll_min.Location = new System.Drawing.Point(79, 91);
            this.lbl_soll_min.Name = "lbl_soll_min";
            this.lbl_soll_min.Size = new System.Drawing.Size(27, 13);
            this.lbl_soll_min.TabIndex = 21;
            this.lbl_soll_min.Text = "Min:";
            // 
            // num_soll_min
            // 
            this.num_soll_min.Location = new System.Drawing.Point(112, 89);
            this.num_soll_min.Name = "num_soll_min";
            this.num_soll_min.Size = new System.Drawing.Size(107, 20);
            this.num_soll_min.TabIndex = 22;
            // Only the minimum is set here, so the min box keeps the NumericUpDown default maximum
            // of 100. The max box below is capped at 36, and neither box shows decimal places.
            this.num_soll_min.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // num_soll_max
            // 
            this.num_soll_max.Location = new System.Drawing.Point(262, 89);
            this.num_soll_max.Name = "num_soll_max";
            this.num_soll_max.Size = new System.Drawing.Size(107, 20);
            this.num_soll_max.TabIndex = 24;
            this.num_soll_max.Maximum = new decimal(new int[] { 36, 0, 0, 0 });
            // 
            // lbl_soll_max
            // 
            this.lbl_soll_max.AutoSize = true;
            this.lbl_soll_max.Location = new System.Drawing.Point(229, 91);
            this.lbl_soll_max.Name = "lbl_soll_max";
            this.lbl_soll_max.Size = new System.Drawing.Size(27, 13);
            this.lbl_soll_max.TabIndex = 23;
            this.lbl_soll_max.Text = "Max:";
        }

       
        /// <summary>
        /// Returns false only for a missing parameter or an exception (step 99). A reading outside
        /// the limits still returns true and carries its verdict in Ergebniss.bewertung. The
        /// caller's result gets a fresh ergebniss, and the reading itself is stored in Ergebniss.
        /// </summary>
        public bool prf_009_power_mess_volt_make(ref ergebniss result)
        {
            try
            {
                step = 0;
                string soll_volt_min = "";
                string soll_volt_max = "";

                if (!get_parameter_value("num_soll_min", ref  soll_volt_min))
                    return (false);
                if (!get_parameter_value("num_soll_max", ref  soll_volt_max))
                    return (false);
                step = 1;
                string tmp_channel = "";
                if (!get_parameter_value("num_009_channel", ref tmp_channel))
                    return (false);
                step = 2;
                step = 3;
                // The stored channel text, for example "2", becomes the channel number passed to
                // the supply. Non-numeric text throws into the catch.
                string output_volt = dev_netzteil.get_Volt_output(Convert.ToInt16(tmp_channel));
                step = 10;
                result = new ergebniss();
                Ergebniss = new ergebniss();
                // The device reply is parsed with the invariant culture, as in the current step,
                // so "12.5" is 12.5 under a decimal comma culture too. The limits are saved in
                // the current culture and read with it.
                Ergebniss.value = Convert.ToDouble(output_volt, CultureInfo.InvariantCulture);
                Ergebniss.SI_Einheit = "V";
                // Both bounds are inclusive: with limits 11 and 13, a reading of 12.5 or 13 passes
                // and 13.2 fails.
                if (Ergebniss.value >= Convert.ToDouble(soll_volt_min) && Ergebniss.value <= Convert.ToDouble(soll_volt_max))
                    Ergebniss.bewertung = true;
                else
                    Ergebniss.bewertung = false;
                return (true);
            }
            catch
            {
                step = 99;
                return (false);
            }
        }

        /// <summary>
        /// Same sequence as step 009, with typ 10: the editor is built first and the saved values
        /// are applied afterwards, so the parameter loop finds the controls it writes to.
        /// </summary>
        public bool prf_010_power_mess_strom_init()
        {
            this.typ = 10;
            if (this.Name == null)
                Name = "010_power_mess_strom";
            prf_010_power_mess_strom_editor_init();
            prf_010_power_mess_strom_parameter();
            return (true);
        }
        /// <summary>
        /// Same matching as the 009 loader, keyed on num_010_channel instead. A stored value must
        /// fit the ranges set in the editor (0 to 5 for the limits, 1 to 4 for the channel), or
        /// setting Value throws.
        /// </summary>
        private void prf_010_power_mess_strom_parameter()
        {
            if (prf_parameter_lst == null)
                return;
            for (int i = 0; i < prf_parameter_lst.Count; i++)
            {
                if (prf_parameter_lst[i].name == "num_010_channel" && prf_parameter_lst[i].value_0 != null)
                    num_010_channel.Value = Convert.ToDecimal(prf_parameter_lst[i].value_0);
                else
                if (prf_parameter_lst[i].name == "num_soll_min" && prf_parameter_lst[i].value_0 != null)
                    num_soll_min.Value = Convert.ToDecimal(prf_parameter_lst[i].value_0);
                else
                if (prf_parameter_lst[i].name == "num_soll_max" && prf_parameter_lst[i].value_0 != null)
                    num_soll_max.Value = Convert.ToDecimal(prf_parameter_lst[i].value_0);
            }
        }
        private void prf_010_power_mess_strom_editor_init()
        {
            // The group and the shared min and max controls are created anew here, so nothing from
            // a 009 editor carries over.
            this.grp_parameter = new GroupBox();
            this.lbl_010_channel = new Label();
            this.num_010_channel = new NumericUpDown();

            this.lbl_soll_min = new Label();
            this.num_soll_min = new NumericUpDown();
            this.num_soll_max = new NumericUpDown();
            this.lbl_soll_max = new Label();
            this.grp_parameter.Controls.Add(this.num_010_channel);
            this.grp_parameter.Controls.Add(this.lbl_010_channel);

            this.grp_parameter.Controls.Add(this.num_soll_max);
            this.grp_parameter.Controls.Add(this.lbl_soll_max);
            this.grp_parameter.Controls.Add(this.num_soll_min);
            this.grp_parameter.Controls.Add(this.lbl_soll_min);
            this.grp_parameter.Controls.Add(this.num_soll_wait);
            this.grp_parameter.Controls.Add(this.lbl_soll_wait);

            // 
            // lbl_channel
            // 
            this.lbl_010_channel.AutoSize = true;
            this.lbl_010_channel.Location = new System.Drawing.Point(30, 36);
            this.lbl_010_channel.Name = "lbl_010_channel";
            this.lbl_010_channel.Size = new System.Drawing.Size(75, 13);
            this.lbl_010_channel.TabIndex = 0;
            this.lbl_010_channel.Text = "Netzteil Kanal:";
            // 
            // num_channel
            // 
            this.num_010_channel.DecimalPlaces = 0;
            this.num_010_channel.Location = new System.Drawing.Point(111, 34);
            this.num_010_channel.Maximum = new decimal(new int[] { 4, 0, 0, 0 });
            this.num_010_channel.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_010_channel.Name = "num_010_channel";
            this.num_010_channel.Size = new System.Drawing.Size(67, 20);
            this.num_010_channel.TabIndex = 6;
            // 
            // lbl_soll_min
            // 
            this.lbl_soll_min.AutoSize = true;
            this.lbl_soll_min.Location = new System.Drawing.Point(79, 91);
            this.lbl_soll_min.Name = "lbl_soll_min";
            this.lbl_soll_min.Size = new System.Drawing.Size(27, 13);
            this.lbl_soll_min.TabIndex = 21;
            this.lbl_soll_min.Text = "Min:";
            // 
            // num_soll_min
            // 
            this.num_soll_min.Location = new System.Drawing.Point(112, 89);
            this.num_soll_min.Name = "num_soll_min";
            this.num_soll_min.Size = new System.Drawing.Size(107, 20);
            this.num_soll_min.TabIndex = 22;
            this.num_soll_min.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            // Current limits run from 0 to 5 with three decimal places, so a limit such as 0.125
            // can be entered.
            this.num_soll_min.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.num_soll_min.DecimalPlaces = 3;
            // 
            // num_soll_max
            // 
            this.num_soll_max.Location = new System.Drawing.Point(262, 89);
            this.num_soll_max.Name = "num_soll_max";
            this.num_soll_max.Size = new System.Drawing.Size(107, 20);
            this.num_soll_max.TabIndex = 24;
            this.num_soll_max.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.num_soll_max.DecimalPlaces = 3;// 
            // lbl_soll_max
            // 
            this.lbl_soll_max.AutoSize = true;
            this.lbl_soll_max.Location = new System.Drawing.Point(229, 91);
            this.lbl_soll_max.Name = "lbl_soll_max";
            this.lbl_soll_max.Size = new System.Drawing.Size(27, 13);
            this.lbl_soll_max.TabIndex = 23;
            this.lbl_soll_max.Text = "Max:";
            // The description is rebuilt on each press of the OK button, from the channel value at
            // that moment.
            if (this.btn_ok != null)
                this.btn_ok.MouseDown += make_010_beschreibung;
        }

        /// <summary>
        /// The MouseEventArgs signature matches the MouseDown event. With channel 3 the text
        /// becomes "Messe Strom auf Kanal: 3".
        /// </summary>
        private void make_010_beschreibung(object sender, MouseEventArgs e)
        {
            txt_Beschreibung.Text = "Messe Strom auf Kanal: " + num_010_channel.Value.ToString();
        }

        /// <summary>
        /// Same flow and return rules as the voltage step, except that it reads get_Curr_output and
        /// stores the unit "A".
        /// </summary>
        public bool prf_010_power_mess_strom_make(ref ergebniss result)
        {
            try
            {
                step = 0;
                string soll_amp_min = "";
                string soll_amp_max = "";
                if (!get_parameter_value("num_soll_min", ref  soll_amp_min))
                    return (false);
                if (!get_parameter_value("num_soll_max", ref  soll_amp_max))
                    return (false);
                step = 1;
                string tmp_channel = "";
                if (!get_parameter_value("num_010_channel", ref tmp_channel))
                    return (false);
                step = 2;
                step = 3;
                // The supply reply is a string and is parsed two lines below with the invariant
                // culture, so a reply with a decimal point reads the same under any culture
                // setting.
                string output_strom = dev_netzteil.get_Curr_output(Convert.ToInt16(tmp_channel));
                step = 10;
                result = new ergebniss();
                Ergebniss = new ergebniss();
                Ergebniss.value = Convert.ToDouble(output_strom, CultureInfo.InvariantCulture);
                // Commas are turned into points and the result is parsed with the invariant
                // culture, so "0,250" and "0.250" both become 0.25 under any current culture. The
                // voltage step instead parses its limits with the current culture.
                double double_soll_amp_min = Convert.ToDouble(soll_amp_min.Replace(",", "."), CultureInfo.InvariantCulture);
                double double_soll_amp_max = Convert.ToDouble(soll_amp_max.Replace(",", "."), CultureInfo.InvariantCulture);
                Ergebniss.SI_Einheit = "A";
                // Inclusive bounds: with limits 0.1 and 0.5, a reading of 0.12 passes and 0.6
                // fails.
                if (Ergebniss.value >= double_soll_amp_min && Ergebniss.value <= double_soll_amp_max)
                    Ergebniss.bewertung = true;
                else
                    Ergebniss.bewertung = false;
                return (true);
            }
            catch
            {
                step = 99;
                return (false);
            }
        }

        // Setzt den Plasmakonverter in den Testmodus und setz die IP-Adresse im Modul.
        public bool prf_011_plasma_testmodus_init()
        {
            // typ 11 marks this step. The editor must exist before the loader runs, because the
            // loader searches the adapter list that editor_init fills.
            this.typ = 11;
            if (this.Name == null)
                Name = "011_plasma_testmodus";
            prf_011_plasma_testmodus_editor_init();
            prf_011_plasma_testmodus_parameter();
            return (true);
        }
        /// <summary>
        /// A saved adapter that the current list does not contain is appended between two separator
        /// lines and then selected. That way the old choice stays visible instead of the box
        /// showing a different adapter.
        /// </summary>
        private void prf_011_plasma_testmodus_parameter()
        {
            if (prf_parameter_lst == null)
                return;
            for (int i = 0; i < prf_parameter_lst.Count; i++)
            {
                // A check box or radio button is checked only when the stored text is exactly
                // "True", the form bool.ToString writes; any other text unchecks it. Each inner
                // if/else is complete, so the following else continues the name chain. Loading
                // chk_011_exit_testmode as checked fires make_011_testmodus, which forces the mode
                // radios, so radio values earlier in the list can be overwritten.
                if (prf_parameter_lst[i].name == "txt_011_mac_adresse" && prf_parameter_lst[i].value_0 != null)
                    txt_011_mac_adresse.Text = prf_parameter_lst[i].value_0;
                else
                if (prf_parameter_lst[i].name == "txt_011_modul_ip" && prf_parameter_lst[i].value_0 != null)
                    txt_011_modul_ip.Text = prf_parameter_lst[i].value_0;
                else
                if (prf_parameter_lst[i].name == "cmb_netzwerkadapter" && prf_parameter_lst[i].value_0 != null)
                {
                    lbl_011_current_network_adapter.Text = prf_parameter_lst[i].value_0;    // merken welche Netzwerkkarte aktiv ist.
                    // FindStringExact ignores case, so the selected item keeps the spelling from
                    // the current list, while the label shows the stored text.
                    if (cmb_netzwerkadapter.FindStringExact(prf_parameter_lst[i].value_0) != (-1))
                    {
                        try
                        {
                            cmb_netzwerkadapter.SelectedItem = cmb_netzwerkadapter.Items[cmb_netzwerkadapter.FindStringExact(prf_parameter_lst[i].value_0)];
                        }
                        catch
                        {
                        }
                    }
                    else    // Adapter existiert nicht mehr im System.
                    {
                        try
                        {
                            cmb_netzwerkadapter.Items.Add("--------------gelöschte Netzwerkadapter-----------------------");
                            cmb_netzwerkadapter.Items.Add(prf_parameter_lst[i].value_0);
                            cmb_netzwerkadapter.Items.Add("--------------gelöschte Netzwerkadapter-----------------------");
                            try
                            {
                                cmb_netzwerkadapter.SelectedItem = cmb_netzwerkadapter.Items[cmb_netzwerkadapter.FindStringExact(prf_parameter_lst[i].value_0)];
                            }
                            catch
                            {
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                else
                if (prf_parameter_lst[i].name == "rdb_011_mvkplasma" && prf_parameter_lst[i].value_0 != null)
                    if (prf_parameter_lst[i].value_0 == "True")
                        rdb_011_mvkplasma.Checked = true;
                    else
                        rdb_011_mvkplasma.Checked = false;
                else
                if (prf_parameter_lst[i].name == "rdb_011_mvksafety" && prf_parameter_lst[i].value_0 != null)
                    if (prf_parameter_lst[i].value_0 == "True")
                        rdb_011_mvksafety.Checked = true;
                    else
                        rdb_011_mvksafety.Checked = false;
                else
                if (prf_parameter_lst[i].name == "rdb_011_ida100" && prf_parameter_lst[i].value_0 != null)
                    if (prf_parameter_lst[i].value_0 == "True")
                        rdb_011_ida100.Checked = true;
                    else
                        rdb_011_ida100.Checked = false;
                    else
                if (prf_parameter_lst[i].name == "chk_011_set_only_ip" && prf_parameter_lst[i].value_0 != null)
                    if (prf_parameter_lst[i].value_0 == "True")
                        chk_011_set_only_ip.Checked = true;
                    else
                        chk_011_set_only_ip.Checked = false;
                else
                if (prf_parameter_lst[i].name == "chk_011_exit_testmode" && prf_parameter_lst[i].value_0 != null)
                    if (prf_parameter_lst[i].value_0 == "True")
                        chk_011_exit_testmode.Checked = true;
                    else
                        chk_011_exit_testmode.Checked = false;
            }
        }
        private void prf_011_plasma_testmodus_editor_init()
        {
            // The whole editor is rebuilt into a new group, and every control below is created
            // fresh on each call.
            this.grp_parameter = new GroupBox();
            this.lbl_011_mac_adresse = new Label();
            this.txt_011_mac_adresse = new TextBox();
            this.txt_011_modul_ip = new TextBox();
            this.lbl_011_modul_ip = new Label();
            this.lbl_011_Netzwerkadapter = new Label();
            this.cmb_netzwerkadapter = new ComboBox();
            this.rdb_011_ida100 = new RadioButton();
            this.rdb_011_mvksafety = new RadioButton();
            this.rdb_011_mvkplasma = new RadioButton();
            this.chk_011_set_only_ip = new CheckBox();
            this.chk_011_exit_testmode = new CheckBox();
            this.lbl_011_current_network_adapter = new Label();
            this.lbl_011_aktive_Netzwerkadapter = new Label();
            this.grp_parameter.Controls.Add(this.txt_011_modul_ip);
            this.grp_parameter.Controls.Add(this.lbl_011_modul_ip);
            this.grp_parameter.Controls.Add(this.lbl_011_Netzwerkadapter);
            this.grp_parameter.Controls.Add(this.cmb_netzwerkadapter);
            this.grp_parameter.Controls.Add(this.txt_011_mac_adresse);
            this.grp_parameter.Controls.Add(this.lbl_011_mac_adresse);
            // All three radio buttons sit directly in grp_parameter, so WinForms treats them as
            // one group, and checking one clears the other two.
            this.grp_parameter.Controls.Add(this.rdb_011_mvkplasma);
            this.grp_parameter.Controls.Add(this.rdb_011_mvksafety);
            this.grp_parameter.Controls.Add(this.rdb_011_ida100);
            this.grp_parameter.Controls.Add(this.chk_011_set_only_ip);
            this.grp_parameter.Controls.Add(this.chk_011_exit_testmode);
            this.grp_parameter.Controls.Add(this.lbl_011_current_network_adapter);
            this.grp_parameter.Controls.Add(this.lbl_011_aktive_Netzwerkadapter);

            // 
            // lbl_011_mac_adresse
            // 
            this.lbl_011_mac_adresse.AutoSize = true;
            this.lbl_011_mac_adresse.Location = new System.Drawing.Point(19, 79);
            this.lbl_011_mac_adresse.Name = "lbl_011_mac_adresse";
            this.lbl_011_mac_adresse.Size = new System.Drawing.Size(74, 13);
            this.lbl_011_mac_adresse.TabIndex = 0;
            this.lbl_011_mac_adresse.Text = "MAC-Adresse:";
            // 
            // txt_011_mac_adresse
            // 
            this.txt_011_mac_adresse.Location = new System.Drawing.Point(99, 76);
            this.txt_011_mac_adresse.Name = "txt_011_mac_adresse";
            this.txt_011_mac_adresse.Size = new System.Drawing.Size(100, 20);
            this.txt_011_mac_adresse.TabIndex = 28;
            // 
            // txt_011_modul_ip
            // 
            this.txt_011_modul_ip.Location = new System.Drawing.Point(277, 76);
            this.txt_011_modul_ip.Name = "txt_011_modul_ip";
            this.txt_011_modul_ip.Size = new System.Drawing.Size(100, 20);
            this.txt_011_modul_ip.TabIndex = 32;

             // 
            // lbl_011_modul_ip
            // 
            this.lbl_011_modul_ip.AutoSize = true;
            this.lbl_011_modul_ip.Location = new System.Drawing.Point(214, 79);
            this.lbl_011_modul_ip.Name = "lbl_011_modul_ip";
            this.lbl_011_modul_ip.Size = new System.Drawing.Size(58, 13);
            this.lbl_011_modul_ip.TabIndex = 31;
            this.lbl_011_modul_ip.Text = "IP-Adresse";
            // 
            // lbl_011_Netzwerkadapter
            // 
            this.lbl_011_Netzwerkadapter.AutoSize = true;
            this.lbl_011_Netzwerkadapter.Location = new System.Drawing.Point(6, 32);
            this.lbl_011_Netzwerkadapter.Name = "lbl_011_Netzwerkadapter";
            this.lbl_011_Netzwerkadapter.Size = new System.Drawing.Size(88, 13);
            this.lbl_011_Netzwerkadapter.TabIndex = 30;
            this.lbl_011_Netzwerkadapter.Text = "Netzwerkadapter";
            // 
            // cmb_netzwerkadapter
            // 
            this.cmb_netzwerkadapter.FormattingEnabled = true;
            this.cmb_netzwerkadapter.Location = new System.Drawing.Point(99, 29);
            this.cmb_netzwerkadapter.Name = "cmb_netzwerkadapter";
            this.cmb_netzwerkadapter.Size = new System.Drawing.Size(375, 21);
            this.cmb_netzwerkadapter.TabIndex = 29;
            // 
            // rdb_011_ida100
            // 
            this.rdb_011_ida100.AutoSize = true;
            this.rdb_011_ida100.Location = new System.Drawing.Point(35, 116);
            this.rdb_011_ida100.Name = "rdb_011_ida100";
            this.rdb_011_ida100.Size = new System.Drawing.Size(61, 17);
            this.rdb_011_ida100.TabIndex = 33;
            this.rdb_011_ida100.TabStop = true;
            this.rdb_011_ida100.Text = "IDA100";
            this.rdb_011_ida100.UseVisualStyleBackColor = true;

            // 
            // rdb_011_mvksafety
            // 
            this.rdb_011_mvksafety.AutoSize = true;
            this.rdb_011_mvksafety.Location = new System.Drawing.Point(139, 116);
            this.rdb_011_mvksafety.Name = "rdb_011_mvksafety";
            this.rdb_011_mvksafety.Size = new System.Drawing.Size(81, 17);
            this.rdb_011_mvksafety.TabIndex = 34;
            this.rdb_011_mvksafety.TabStop = true;
            this.rdb_011_mvksafety.Text = "MVK-Safety";
            this.rdb_011_mvksafety.UseVisualStyleBackColor = true;
            // 
            // rdb_011_mvkplasma
            // 
            this.rdb_011_mvkplasma.AutoSize = true;
            this.rdb_011_mvkplasma.Location = new System.Drawing.Point(248, 116);
            this.rdb_011_mvkplasma.Name = "rdb_011_mvkplasma";
            this.rdb_011_mvkplasma.Size = new System.Drawing.Size(85, 17);
            this.rdb_011_mvkplasma.TabIndex = 35;
            this.rdb_011_mvkplasma.TabStop = true;
            this.rdb_011_mvkplasma.Text = "MVK-Plasma";
            this.rdb_011_mvkplasma.UseVisualStyleBackColor = true;
            // 
            // chk_011_set_only_ip
            // 
            this.chk_011_set_only_ip.AutoSize = true;
            this.chk_011_set_only_ip.Location = new System.Drawing.Point(35, 170);
            this.chk_011_set_only_ip.Name = "chk_011_set_only_ip";
            this.chk_011_set_only_ip.Size = new System.Drawing.Size(85, 17);
            this.chk_011_set_only_ip.TabIndex = 35;
            this.chk_011_set_only_ip.TabStop = true;
            this.chk_011_set_only_ip.Text = "Nur IP Setzen";
            this.chk_011_set_only_ip.UseVisualStyleBackColor = true;
            // 
            // chk_011_exit_testmode
            // 
            this.chk_011_exit_testmode.AutoSize = true;
            this.chk_011_exit_testmode.Location = new System.Drawing.Point(139, 170);
            this.chk_011_exit_testmode.Name = "chk_011_exit_testmode";
            this.chk_011_exit_testmode.Size = new System.Drawing.Size(85, 17);
            this.chk_011_exit_testmode.TabIndex = 35;
            this.chk_011_exit_testmode.TabStop = true;
            this.chk_011_exit_testmode.Text = "Testmodus beenden";
            this.chk_011_exit_testmode.UseVisualStyleBackColor = true;
            // Subscribed before the adapter list is filled, so a later Checked load from the
            // parameters also runs make_011_testmodus, which resets the radio buttons.
            chk_011_exit_testmode.CheckedChanged += make_011_testmodus;

               // Item1 holds adapter names, Item2 their addresses and Item3 the number of entries
               // to list.
               Tuple<string[], string[], int>  adapter;
            // When no mvk instance exists yet, one is created and kept in cls_mvk_funkt, so later
            // calls reuse it.
            if (cls_mvk_funkt!= null)
                adapter = cls_mvk_funkt.adapternames;
            else
            {
                cls_mvk_funkt = new mvk(null, null);
                adapter = cls_mvk_funkt.adapternames;
            }
            // The loop relies on Item3 not exceeding either array length, or indexing throws.
            string[] adapter_name = adapter.Item1;
            string[] adapter_ip = adapter.Item2;
            int count = adapter.Item3;
            // Füllen der Combobox mit den Netzwerkkarten.
            for (int i = 0; i < count; i++)
            {
                // Each entry reads "IP: ", the address, " - " and the adapter name. The loader
                // compares the stored cmb_netzwerkadapter text against these strings, so a change
                // to this format makes saved choices fall into the removed-adapter branch.
                string name = "IP: " + adapter_ip[i] + " - " + adapter_name[i];
                cmb_netzwerkadapter.Items.Add(name);
            }

            if (this.btn_ok != null)
                this.btn_ok.MouseDown += make_011_beschreibung;
            // Subscribed after the list is filled. Selections that the parameter loader makes
            // later still raise this handler.
            if (this.cmb_netzwerkadapter != null)
                this.cmb_netzwerkadapter.SelectedIndexChanged += make_011_cmb_netzwerkadapter_korrektur;
            //
            // lbl_011_current_network_adapter
            // 
            this.lbl_011_current_network_adapter.AutoSize = true;
            this.lbl_011_current_network_adapter.Location = new System.Drawing.Point(99, 55);
            this.lbl_011_current_network_adapter.Name = "lbl_011_current_network_adapter";
            this.lbl_011_current_network_adapter.Size = new System.Drawing.Size(58, 13);
            this.lbl_011_current_network_adapter.TabIndex = 31;
            // This text stays until the loader writes the stored adapter name into the label.
            this.lbl_011_current_network_adapter.Text = "bitte Adapater auswählen";
            // 
            // lbl_011_aktive_Netzwerkadapter
            // 
            this.lbl_011_aktive_Netzwerkadapter.AutoSize = true;
            this.lbl_011_aktive_Netzwerkadapter.Location = new System.Drawing.Point(6, 55);
            this.lbl_011_aktive_Netzwerkadapter.Name = "lbl_011_aktive_Netzwerkadapter";
            this.lbl_011_aktive_Netzwerkadapter.Size = new System.Drawing.Size(88, 13);
            this.lbl_011_aktive_Netzwerkadapter.TabIndex = 30;
            this.lbl_011_aktive_Netzwerkadapter.Text = "Aktive Karte";
        }

        /// <summary>
        /// Checking the exit box disables the mode radios, the set-only-IP box, the adapter list
        /// and the MAC field, and leaves MVK-Plasma as the only checked mode. Unchecking enables
        /// them again and clears all three radios and the set-only-IP box, so a mode has to be
        /// picked again. txt_011_modul_ip stays enabled in both states.
        /// </summary>
        private void make_011_testmodus(object sender, EventArgs e)
        {
           if (chk_011_exit_testmode.Checked)
           {
                chk_011_set_only_ip.Enabled = false;
                rdb_011_mvkplasma.Enabled = false;
                rdb_011_mvksafety.Enabled = false;
                rdb_011_ida100.Enabled = false;
                cmb_netzwerkadapter.Enabled = false;
                txt_011_mac_adresse.Enabled = false;

                chk_011_set_only_ip.Checked = false;
                // Plasma is set before the others are cleared, so it ends up the only checked
                // radio.
                rdb_011_mvkplasma.Checked = true;
                rdb_011_mvksafety.Checked = false;
                rdb_011_ida100.Checked = false;
            }
           // A separate test rather than an else. The first block never changes this box's state,
           // so exactly one of the two blocks runs.
           if (!chk_011_exit_testmode.Checked)
            {
                chk_011_set_only_ip.Enabled = true;
                rdb_011_mvkplasma.Enabled = true;
                rdb_011_mvksafety.Enabled = true;
                rdb_011_ida100.Enabled = true;
                cmb_netzwerkadapter.Enabled = true;
                txt_011_mac_adresse.Enabled = true;

                chk_011_set_only_ip.Checked = false;
                rdb_011_mvkplasma.Checked = false;
                rdb_011_mvksafety.Checked = false;
                rdb_011_ida100.Checked = false;
            }
        }
    }
}
