/*
 * Each test step is built from methods named after its step number: an init method, an editor
 * builder and a parameter loader that prepare a WinForms editor, and a make method that runs the
 * step on the hardware. Init records the step type and sets a default name when none is set. It
 * then builds the step's controls into a new grp_parameter and copies stored values from
 * prf_parameter_lst into them by matching each entry's name to a control name, so the builder must
 * run before the loader. The make methods read the same names back through get_parameter_value,
 * convert the strings and drive the power supply in dev_netzteil, moving the public step marker
 * forward as they go. On success they write the outcome into the Ergebniss field and return true;
 * a missing parameter returns false with step still 0, and an exception sets step to 99 and
 * returns false.
 */
using static Prüfsystem.Prueffunktionen.ablauf;
using Prüfsystem.Global;
using Prüfsystem.Geräteklassen;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

#pragma warning disable IDE1006 // Benennungsstile
#pragma warning disable CA1819 // Properties should not return arrays

namespace Prüfsystem.Prueffunktionen.Funktionen
{
    /// <summary>
    /// Klasse mit allen Funktionen für den Ablauf, soll nur als Basis für spezielle Funktionen dienen
    /// </summary>
    public partial class prf_funktionen
    {
        /// <summary>
        /// Step types the sequence view tells apart, each with the number its name carries.
        /// </summary>
        public enum Funktionstype
        {
            /// <summary>
            /// The member values are not contiguous, so casting any other number to Funktionstype
            /// gives an unnamed enum value rather than an error.
            /// </summary>
            prf_003_Pruefung = 3,
            prf_019_Pruefung_Byte = 19,
            prf_053_SAVE_VALUE_DOUBLE = 53,
            prf_057_SAVE_VALUE_STRING = 57,
        }

        /// <summary>
        /// Editor controls for all steps share this class. Each editor_init method shown here
        /// creates only the fields that carry its own number, so the fields of any other step stay
        /// at their previous value, null if nothing else set them.
        /// </summary>
        private NumericUpDown num_001_channel;
        private NumericUpDown num_001_strom;
        private Label lbl_001_strom;
        private NumericUpDown num_001_spannung;
        private Label lbl_001_spannung;
        private Label lbl_001_channel;
        private NumericUpDown num_002_channel;
        private NumericUpDown num_002_strom;
        private Label lbl_002_strom;
        private NumericUpDown num_002_spannung_von;
        private NumericUpDown num_002_spannung_bis;
        private Label lbl_002_spannung_von;
        private Label lbl_002_spannung_bis;
        private Label lbl_002_channel;
        private Label lbl_002_rampen_zeit;
        private NumericUpDown num_002_rampen_zeit;
        /// <summary>
        /// The 003 parameter loader selects an entry in this box by exact text, so the stored value
        /// must match one of its items.
        /// </summary>
        private ComboBox cmb_003_range;
        private Label lbl_003_range;
        private NumericUpDown num_004_warten;
        private Label lbl_004_warten;
        private NumericUpDown num_006_channel;
        private NumericUpDown num_006_strom;
        private Label lbl_006_strom;
        private NumericUpDown num_006_spannung_von;
        private NumericUpDown num_006_spannung_bis;
        private Label lbl_006_spannung_von;
        private Label lbl_006_spannung_bis;
        private Label lbl_006_channel;
        private Label lbl_006_rampen_schritt;
        private NumericUpDown num_006_rampen_schritt;
        private Label lbl_006_rampe_bis_strom_wert;
        private NumericUpDown num_006_rampe_bis_strom_wert;
        private Label lbl_006_wert_fallend;
        private CheckBox chk_006_wert_fallend;
        private ComboBox cmb_007_led_auswahl;
        private Label lbl_007_led_auswahl;
        private Label lbl_008_matrix1_3;
        private Label lbl_008_matrix1_2;
        private Label lbl_008_matrix1;
        private ComboBox cmb_008_matrix_1_y;
        private ComboBox cmb_008_matrix_1_x2;
        private ComboBox cmb_008_matrix_1_x1;
        private NumericUpDown num_009_channel;
        private Label lbl_009_channel;
        private NumericUpDown num_010_channel;
        private Label lbl_010_channel;
        private TextBox txt_011_mac_adresse;
        private Label lbl_011_mac_adresse;
        private TextBox txt_011_modul_ip;
        private Label lbl_011_modul_ip;
        private Label lbl_011_Netzwerkadapter;
        private ComboBox cmb_netzwerkadapter;
        private RadioButton rdb_011_mvkplasma;
        private RadioButton rdb_011_mvksafety;
        private RadioButton rdb_011_ida100;
        private CheckBox chk_011_set_only_ip;
        private CheckBox chk_011_exit_testmode;
        private Label lbl_011_current_network_adapter;
        private Label lbl_011_aktive_Netzwerkadapter;
        private Label lbl_012_matrix1_3;
        private Label lbl_012_matrix1_2;
        private Label lbl_012_matrix1;
        private ComboBox cmb_012_matrix_1_y;
        private ComboBox cmb_012_matrix_1_x2;
        private ComboBox cmb_012_matrix_1_x1;
        private TextBox txt_modinfo_modull_ip;
        private Label lbl_modinfo_ip;
        private GroupBox grp_modinfo_auswert;
        private RadioButton rdb_modinfo_faddresse;
        private RadioButton rdb_modinfo_mac;
        private RadioButton rdb_modinfo_serial;
        private RadioButton rdb_modinfo_artikel;
        private RadioButton rdb_modinfo_gtin;
        private Label lbl_modinfo_max;
        private Label lbl_modinfo_min;
        private TextBox txt_ping_ip;
        private Label lbl_ping_ip;
        private Label lbl_swVersion_max;
        private Label lbl_swVersion_min;
        private RadioButton rdb_swVersion_fdo;
        private RadioButton rdb_swVersion_IOL;
        private RadioButton rdb_swVersion_fhead;
        private RadioButton rdb_swVersion_Netx;
        private TextBox txt_swVersion_ip;
        private Label lbl_swVersion_ip;
        private RadioButton rdb_swVersion_produkt;
        private RadioButton rdb_cpuident_fdob;
        private Label lbl_cpuident_max;
        private Label lbl_cpuident_min;
        private RadioButton rdb_cpuident_fdoa;
        private RadioButton rdb_cpuident_fheada;
        private RadioButton rdb_cpuident_fheadb;
        private RadioButton rdb_cpuident_IOL;
        private TextBox txt_cpuident_ip;
        private Label lbl_cpuident_ip;
        private RadioButton rdb_temp_fdob;
        private Label lbl_temp_max;
        private Label lbl_temp_min;
        private RadioButton rdb_temp_fdoa;
        private RadioButton rdb_temp_fheada;
        private RadioButton rdb_temp_fheadb;
        private TextBox txt_temp_ip;
        private Label lbl_temp_ip;
        private RadioButton rdb_spannung_3v3_iso_b;
        private RadioButton rdb_spannung_3v3_ios_a_fdob;
        private RadioButton rdb_spannung_us2_fdob;
        private RadioButton rdb_spannung_3v3_iso_a;
        private RadioButton rdb_spannung_3v3_iso_b_fdoa;
        private RadioButton rdb_spannung_us2fdoa;
        private RadioButton rdb_spannung_vcc_3V3_B;
        private RadioButton rdb_spannung_3v3_a_fhb;
        private RadioButton rdb_spannung_vcc_3V3_A;
        private Label lbl_spannung_max;
        private Label lbl_spannung_min;
        private RadioButton rdb_spannung_3v3_b_fha;
        private RadioButton rdb_spannung_us1fhb;
        private RadioButton rdb_spannung_us1fha;
        private TextBox txt_spannung_ip;
        private Label lbl_spannung_ip;
        private Label lbl_scheibenart_max;
        private Label lbl_scheibenart_min;
        private RadioButton rdb_scheibenart_fdo;
        private RadioButton rdb_scheibenart_fhead;
        private TextBox txt_scheibenart_ip;
        private Label lbl_scheibenart_ip;
        private Label lbl_schreibenadresse_max;
        private Label lbl_schreibenadresse_min;
        private TextBox txt_schreibenadresse_ip;
        private Label lbl_schreibenadresse_ip;
        private Label lbl_strom_max;
        private Label lbl_strom_min;
        private RadioButton rdb_strom_FDO_0_P_I_FDOA;
        private RadioButton rdp_strom_I_Sense_US2;
        private TextBox txt_strom_ip;
        private Label lbl_strom_ip;
        private RadioButton rdb_strom_FDO_M_I_FDOA;
        private RadioButton rdb_strom_FDO_2_P_I_FDOA;
        private RadioButton rdb_strom_FDO_1_P_I_FDOA;
        private RadioButton rdp_strom_I_Sense_US1;
        private RadioButton rdb_hwVersion_produkt;
        private Label lbl_hwVersion_max;
        private Label lbl_hwVersion_min;
        private RadioButton rdb_hwVersion_fdo;
        private RadioButton rdb_hwVersion_fhead;
        private TextBox txt_hwVersion_ip;
        private Label lbl_hwVersion_ip;
        private TextBox txt_022_mac_adresse;
        private Label lbl_022_mac_adresse;
        private TextBox txt_022_modul_ip;
        private Label lbl_022_modul_ip;
        private Label lbl_022_Netzwerkadapter;
        private ComboBox cmb_022_netzwerkadapter;
        private RadioButton rdb_led_schalten_red;
        private RadioButton rdb_led_schalten_yellow;
        private RadioButton rdb_led_schalten_green;
        private RadioButton rdb_led_schalten_red_aus;
        private RadioButton rdb_led_schalten_yellow_aus;
        private RadioButton rdb_led_schalten_green_aus;
        private TextBox txt_led_schalten_ip;
        private Label lbl_led_schalten_ip;
        private RadioButton rdb_led_schalten_aus;
        private Label lbl_plasmaio_portpin;
        private ComboBox cmb_plasmaio_portpin;
        private CheckBox chk_plasmaio_check;
        private RadioButton rdb_plasma_io_aus;
        private RadioButton rdb_plasma_io_an;
        private TextBox txt_plasmaIO_IP;
        private Label lbl_plasmaio_ip;
        private RadioButton rdb_lastset_cc;
        private RadioButton rdb_lastset_cr;
        private RadioButton rdb_lastset_aus;
        private TextBox txt_lastset_wert;
        private Label lbl_lastset_wert;
        private ComboBox cmb_026_range;
        private Label lbl_026_range;
        private ComboBox cmb_028_range;
        private Label lbl_028_range;
        private Label lbl_plasmaio_pwm;
        private ComboBox cmb_plasmaio_pwm;
        private CheckBox chk_plasmaio_pwm_check;
        private RadioButton rdb_plasmaio_pwm_aus;
        private RadioButton rdb_plasmaio_pwm_an;
        private TextBox txt_plasmaIO_pwm_IP;
        private Label lbl_plasmaio_pwm_ip;

        /// <summary>
        /// Übergabe-Variable für die Messfunktionen
        /// </summary>
        private stc_ablauf_infos ablauf_Infos;
        /// <summary>
        /// MVK Plasma Funktionen
        /// </summary>
        private global::mvk cls_mvk_funkt;
        /// <summary>
        /// Netzteil - Stromversorgung des Prüflings
        /// </summary>
        private gbl_steuer_netzteil dev_netzteil;
        /// <summary>
        /// Matrix - Schalten von Relais
        /// </summary>
        private gbl_steuer_matrix dev_matrix;
        /// <summary>
        /// Last - Strom und Spannung schalten
        /// </summary>
        private gbl_steuer_last dev_last;
        /// <summary>
        /// Multimeter - Messen von Strom und Spannung
        /// </summary>
        private gbl_steuer_multimeter dev_multimeter;
        /// <summary>
        /// Kamera - Bilder von MVK Plasma Products
        /// </summary>
        private mvcam Kamera;

        /// <summary>
        /// Liste der Parameter welche im System bereits gespeichert wurden und angezeigt werden sollen
        /// </summary>
        private List<paramteter> prf_parameter_lst;

        /// <summary>
        /// Holds the outcome of the last make call. prf_001_power_make fills text and bewertung,
        /// while prf_002_PowerRampe_make fills value and bewertung and leaves text at its default.
        /// </summary>
        public ergebniss Ergebniss;

        /// <summary>
        /// Schrittmerker für die KFE
        /// </summary>
        public int step;
        /// <summary>
        /// Name einer Prüfung - prf_xxx_Name
        /// </summary>
        private string _Name;
        /// <summary>
        /// Panel auf welches die Prüfung gezeichnet wird
        /// </summary>
        private Panel pal_paramter;

        #region Variablen für die GUI
        /// <summary>
        /// Each editor_init method assigns a new GroupBox here, so a second init drops the
        /// reference to the previous box and its controls.
        /// </summary>
        private GroupBox grp_parameter;
        private GroupBox grp_edit_prüfung_allgemein;
        private TextBox txt_nummer;
        private Label lbl_nummer;
        private TextBox txt_titel;
        private Label lbl_titel;
        private CheckBox chk_aktiviert;
        /// <summary>
        /// In step 001 this box is filled with a generated sentence and disabled when the OK button
        /// is pressed.
        /// </summary>
        private TextBox txt_Beschreibung;
        private Label lbl_beschreibung;
        /// <summary>
        /// Checked for null in prf_001_power_editor_init; the description handler is attached only
        /// if the button already exists at that point.
        /// </summary>
        private Button btn_ok;
        /// <summary>
        /// Together with num_soll_min and num_soll_wait, this is filled from stored values by the
        /// 003 parameter loader.
        /// </summary>
        private NumericUpDown num_soll_max;
        private Label lbl_soll_max;
        private NumericUpDown num_soll_min;
        private Label lbl_soll_min;
        private NumericUpDown num_soll_wait;
        private Label lbl_soll_wait;
        private TextBox txt_soll_max;
        private TextBox txt_soll_min;

        #endregion

        #region prf_001_power

        /// <summary>
        /// Initailisierung der Prüfung 001_power
        /// </summary>
        public bool prf_001_power_init()
        {
            // The type number matches the step number in the method name.
            typ = 1;
            // A name that is already set is kept, so a renamed step keeps its name when it is
            // initialised again.
            if(Name == null)
                Name = "001_power";
            // The builder must run first because the loader writes into the controls it creates;
            // in the other order those fields would still be null when a stored value is present.
            prf_001_power_editor_init();
            prf_001_power_parameter();
            return true;
        }

        /// <summary>
        /// Parameter in Editor übertragen
        /// </summary>
        private void prf_001_power_parameter()
        {
            // With no stored list the controls keep their built-in defaults. For example, the
            // channel shows 1, because its Minimum of 1 lifts the default Value of 0.
            if (prf_parameter_lst == null)
                return;
            // Every entry is visited, so if a name occurs twice the later value wins; names that
            // match no control are ignored.
            for (int i = 0; i < prf_parameter_lst.Count; i++)
            {
                if (prf_parameter_lst[i].name == "num_001_channel")
                {
                    // A null value leaves the control untouched. A value above the control's
                    // Maximum makes the Value setter throw ArgumentOutOfRangeException, and with
                    // no catch here it propagates out of prf_001_power_init.
                    if (prf_parameter_lst[i].value_0 != null)
                        num_001_channel.Value = Convert.ToDecimal(prf_parameter_lst[i].value_0);
                }
                else if (prf_parameter_lst[i].name == "num_001_strom")
                {
                    if (prf_parameter_lst[i].value_0 != null)
                        num_001_strom.Value = Convert.ToDecimal(prf_parameter_lst[i].value_0);
                }
                else if (prf_parameter_lst[i].name == "num_001_spannung")
                {
                    if (prf_parameter_lst[i].value_0 != null)
                        num_001_spannung.Value = Convert.ToDecimal(prf_parameter_lst[i].value_0);
                }
            }
        }

        /// <summary>
        /// Erzeugt die Steuerelemente des Editors
        /// </summary>
        private void prf_001_power_editor_init()
        {
            //
            // grp_parameter
            //
            this.grp_parameter = new GroupBox();
            // All controls are created before any of them is configured, so the Controls.Add calls
            // below never see a null field.
            this.lbl_001_channel = new Label();
            this.lbl_001_spannung = new Label();
            this.num_001_spannung = new NumericUpDown();
            this.num_001_strom = new NumericUpDown();
            this.lbl_001_strom = new Label();
            this.num_001_channel = new NumericUpDown();
            // The controls are placed only inside grp_parameter; attaching the group box to a
            // panel is not done in this method.
            this.grp_parameter.Controls.Add(this.num_001_channel);
            this.grp_parameter.Controls.Add(this.num_001_strom);
            this.grp_parameter.Controls.Add(this.lbl_001_strom);
            this.grp_parameter.Controls.Add(this.num_001_spannung);
            this.grp_parameter.Controls.Add(this.lbl_001_spannung);
            this.grp_parameter.Controls.Add(this.lbl_001_channel);

            //
            // lbl_001_channel
            //
            this.lbl_001_channel.AutoSize = true;
            this.lbl_001_channel.Location = new System.Drawing.Point(30, 36);
            this.lbl_001_channel.Name = "lbl_001_channel";
            this.lbl_001_channel.Size = new System.Drawing.Size(75, 13);
            this.lbl_001_channel.TabIndex = 0;
            this.lbl_001_channel.Text = "Netzteil Kanal:";
            //
            // lbl_001_spannung
            //
            this.lbl_001_spannung.AutoSize = true;
            this.lbl_001_spannung.Location = new System.Drawing.Point(46, 60);
            this.lbl_001_spannung.Name = "lbl_001_spannung";
            this.lbl_001_spannung.Size = new System.Drawing.Size(59, 13);
            this.lbl_001_spannung.TabIndex = 2;
            this.lbl_001_spannung.Text = "Spannung:";
            //
            // num_001_spannung
            //
            this.num_001_spannung.DecimalPlaces = 2;
            this.num_001_spannung.Location = new System.Drawing.Point(111, 58);
            // This decimal constructor takes the low, middle and high 32 bits plus a flags word
            // holding scale and sign, so {32,0,0,0} is 32 with no decimals. The voltage entry is
            // therefore capped at 32.
            this.num_001_spannung.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.num_001_spannung.Name = "num_001_spannung";
            this.num_001_spannung.Size = new System.Drawing.Size(67, 20);
            this.num_001_spannung.TabIndex = 3;
            //
            // num_001_strom
            //
            this.num_001_strom.DecimalPlaces = 2;
            this.num_001_strom.Location = new System.Drawing.Point(259, 58);
            // The current entry is capped at 5 with two decimals.
            this.num_001_strom.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.num_001_strom.Name = "num_001_strom";
            this.num_001_strom.Size = new System.Drawing.Size(67, 20);
            this.num_001_strom.TabIndex = 5;
            //
            // lbl_001_strom
            //
            this.lbl_001_strom.AutoSize = true;
            this.lbl_001_strom.Location = new System.Drawing.Point(216, 60);
            this.lbl_001_strom.Name = "lbl_001_strom";
            this.lbl_001_strom.Size = new System.Drawing.Size(37, 13);
            this.lbl_001_strom.TabIndex = 4;
            this.lbl_001_strom.Text = "Strom:";
            //
            // num_001_channel
            //
            this.num_001_channel.DecimalPlaces = 0;
            this.num_001_channel.Location = new System.Drawing.Point(111, 34);
            // Together with the Minimum below, this limits the channel to 1 through 4.
            this.num_001_channel.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.num_001_channel.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.num_001_channel.Name = "num_001_channel";
            this.num_001_channel.Size = new System.Drawing.Size(67, 20);
            this.num_001_channel.TabIndex = 6;

            // MouseDown is raised before the button's Click, so the description text is already
            // written when any Click handler on btn_ok runs. Each call of this method attaches one
            // more handler.
            if (btn_ok != null)
                btn_ok.MouseDown += new MouseEventHandler(make_001_beschreibung);
        }

        /// <summary>
        /// Schreibt den Standard-Text in das Beschreibungfeld
        /// </summary>
        private void make_001_beschreibung(object sender, MouseEventArgs e)
        {
            // The box is disabled so the generated description is not edited by hand afterwards.
            txt_Beschreibung.Enabled = false;
            // The three values are joined as decimal.ToString renders them in the current culture,
            // giving channel, volts and amps in one sentence.
            txt_Beschreibung.Text = "Schalte Netzteil-Kanal " + num_001_channel.Value.ToString() + " auf " + num_001_spannung.Value.ToString() + "V mit " + num_001_strom.Value.ToString() + "A";
        }


        /// <summary>
        /// führt die Funktion aus
        /// </summary>
        public bool prf_001_power_make(ref ergebniss result)
        {
            // The marker is reset first, so a false return while step is still 0 means a parameter
            // could not be read, while 99 means an exception occurred.
            step = 0;
            string tmp = "";
            string tmp_i = "";
            string tmp_v = "";
            try
            {
                // Parameters are read before any device call, so a missing value returns false
                // without touching the power supply.
                if (!get_parameter_value("num_001_channel", ref tmp))
                    return false;

                if (!get_parameter_value("num_001_strom", ref tmp_i))
                    return false;

                if (!get_parameter_value("num_001_spannung", ref tmp_v))
                    return false;

                // The step marker is set to 2 and then immediately to 7 with nothing in between,
                // so 2 is never seen from outside.
                step = 2;

                step = 7;
                // Voltage is set before current, and the output is switched on last, so the
                // channel turns on with both values already applied. A channel string that is not
                // a whole number makes Convert.ToInt16 throw, which ends in the catch with step
                // 99.
                dev_netzteil.set_volt(Convert.ToInt16(tmp), tmp_v);
                step = 8;
                dev_netzteil.set_curr(Convert.ToInt16(tmp), tmp_i);
                step = 9;
                dev_netzteil.set_output(Convert.ToInt16(tmp), true);

                step = 10;
                // The ref argument receives a new, empty ergebniss; the text and rating are
                // written only to the Ergebniss field.
                result = new ergebniss();
                Ergebniss = new ergebniss();
                Ergebniss.text = "OK";
                Ergebniss.bewertung = true;
                return true;
            }
            catch
            {
                // Any exception, from conversion or from a device call, is reported only through
                // step 99 and the false return; the exception itself is discarded.
                step = 99;
                return false;
            }
        }
        #endregion

        #region prf_002_PowerRampe

        /// <summary>
        /// Initailisierung der Prüfung 002_power_rampe
        /// </summary>
        public bool prf_002_PowerRampe_init()
        {
            // The type number matches the step number in the method name.
            typ = 2;
            // An existing name is kept; the default applies only when none is set.
            if (Name == null)
                Name = "002_PowerRampe";
            // As in step 001, the builder must run before the loader so that the num_002 fields
            // exist when stored values are written.
            prf_002_PowerRampe_editor_init();
            prf_002_PowerRampe_parameter();
            return true;
        }



        /// <summary>
        /// Parameter in Editor übertragen
        /// </summary>
        private void prf_002_PowerRampe_parameter()
        {
            // With no stored list, the ramp count stays at its default of 1 and the channel at its
            // minimum of 1.
            if (prf_parameter_lst == null)
                return;
            // Each entry is visited, so duplicates are resolved in favour of the last one. A value
            // outside a control's range throws from the Value setter and is not caught here.
            for (int i = 0; i < prf_parameter_lst.Count; i++)
            {
                if (prf_parameter_lst[i].name == "num_002_channel")
                {
                    if (prf_parameter_lst[i].value_0 != null)
                        num_002_channel.Value = Convert.ToDecimal(prf_parameter_lst[i].value_0);
                }
                else if (prf_parameter_lst[i].name == "num_002_strom")
                {
                    if (prf_parameter_lst[i].value_0 != null)
                        num_002_strom.Value = Convert.ToDecimal(prf_parameter_lst[i].value_0);
                }
                else if (prf_parameter_lst[i].name == "num_002_spannung_von")
                {
                    if (prf_parameter_lst[i].value_0 != null)
                        num_002_spannung_von.Value = Convert.ToDecimal(prf_parameter_lst[i].value_0);
                }
                else if (prf_parameter_lst[i].name == "num_002_spannung_bis")
                {
                    if (prf_parameter_lst[i].value_0 != null)
                        num_002_spannung_bis.Value = Convert.ToDecimal(prf_parameter_lst[i].value_0);
                }else if (prf_parameter_lst[i].name == "num_002_rampen_zeit")
                {
                    if (prf_parameter_lst[i].value_0 != null)
                        num_002_rampen_zeit.Value = Convert.ToDecimal(prf_parameter_lst[i].value_0);
                }
            }
        }


        /// <summary>
        /// Erzeugt die Steuerelemente des Editors
        /// </summary>
        private void prf_002_PowerRampe_editor_init()
        {
            //
            // grp_parameter
            //
            this.grp_parameter = new GroupBox();
            // All ten controls are created first and then added to the group, so the layout code
            // below works on existing objects.
            this.lbl_002_channel = new Label();
            this.lbl_002_spannung_von = new Label();
            this.lbl_002_spannung_bis = new Label();
            this.num_002_spannung_von = new NumericUpDown();
            this.num_002_spannung_bis = new NumericUpDown();
            this.num_002_strom = new NumericUpDown();
            this.lbl_002_strom = new Label();
            this.num_002_channel = new NumericUpDown();
            this.lbl_002_rampen_zeit = new Label();
            this.num_002_rampen_zeit = new NumericUpDown();
            this.grp_parameter.Controls.Add(this.num_002_rampen_zeit);
            this.grp_parameter.Controls.Add(this.lbl_002_rampen_zeit);
            this.grp_parameter.Controls.Add(this.num_002_channel);
            this.grp_parameter.Controls.Add(this.num_002_strom);
            this.grp_parameter.Controls.Add(this.lbl_002_strom);
            this.grp_parameter.Controls.Add(this.num_002_spannung_von);
            this.grp_parameter.Controls.Add(this.num_002_spannung_bis);
            this.grp_parameter.Controls.Add(this.lbl_002_spannung_von);
            this.grp_parameter.Controls.Add(this.lbl_002_spannung_bis);
            this.grp_parameter.Controls.Add(this.lbl_002_channel);
            //
            // lbl_002_channel
            //
            this.lbl_002_channel.AutoSize = true;
            this.lbl_002_channel.Location = new System.Drawing.Point(30, 36);
            this.lbl_002_channel.Name = "lbl_002_channel";
            this.lbl_002_channel.Size = new System.Drawing.Size(75, 13);
            this.lbl_002_channel.TabIndex = 0;
            this.lbl_002_channel.Text = "Netzteil Kanal:";
            //
            // lbl_002_spannung_von
            //
            this.lbl_002_spannung_von.AutoSize = true;
            this.lbl_002_spannung_von.Location = new System.Drawing.Point(23, 60);
            this.lbl_002_spannung_von.Name = "lbl_002_spannung_von";
            this.lbl_002_spannung_von.Size = new System.Drawing.Size(59, 13);
            this.lbl_002_spannung_von.TabIndex = 2;
            this.lbl_002_spannung_von.Text = "Spannung Von:";
            //
            // num_002_spannung_von
            //
            this.num_002_spannung_von.DecimalPlaces = 2;
            this.num_002_spannung_von.Location = new System.Drawing.Point(111, 58);
            // Both start and end voltage are capped at 32, the same limit as in step 001.
            this.num_002_spannung_von.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.num_002_spannung_von.Name = "num_002_spannung_von";
            this.num_002_spannung_von.Size = new System.Drawing.Size(67, 20);
            this.num_002_spannung_von.TabIndex = 3;
            //
            // lbl_002_spannung_bis
            //
            this.lbl_002_spannung_bis.AutoSize = true;
            this.lbl_002_spannung_bis.Location = new System.Drawing.Point(190, 60);
            this.lbl_002_spannung_bis.Name = "lbl_002_spannung_bis";
            this.lbl_002_spannung_bis.Size = new System.Drawing.Size(37, 13);
            this.lbl_002_spannung_bis.TabIndex = 4;
            this.lbl_002_spannung_bis.Text = "Spannung Bis:";
            //
            // num_002_spannung_bis
            //
            this.num_002_spannung_bis.DecimalPlaces = 2;
            this.num_002_spannung_bis.Location = new System.Drawing.Point(269, 58);
            this.num_002_spannung_bis.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.num_002_spannung_bis.Name = "num_002_spannung_bis";
            this.num_002_spannung_bis.Size = new System.Drawing.Size(67, 20);
            this.num_002_spannung_bis.TabIndex = 5;
            //
            // num_002_strom
            //
            this.num_002_strom.DecimalPlaces = 2;
            this.num_002_strom.Location = new System.Drawing.Point(269, 34);
            // The current limit shares the 0 to 5 range of step 001.
            this.num_002_strom.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.num_002_strom.Name = "num_002_strom";
            this.num_002_strom.Size = new System.Drawing.Size(67, 20);
            this.num_002_strom.TabIndex = 5;
            //
            // lbl_002_strom
            //
            this.lbl_002_strom.AutoSize = true;
            this.lbl_002_strom.Location = new System.Drawing.Point(230, 36);
            this.lbl_002_strom.Name = "lbl_002_strom";
            this.lbl_002_strom.Size = new System.Drawing.Size(37, 13);
            this.lbl_002_strom.TabIndex = 4;
            this.lbl_002_strom.Text = "Strom:";
            //
            // num_002_channel
            //
            this.num_002_channel.DecimalPlaces = 0;
            this.num_002_channel.Location = new System.Drawing.Point(111, 34);
            this.num_002_channel.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.num_002_channel.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.num_002_channel.Name = "num_002_channel";
            this.num_002_channel.Size = new System.Drawing.Size(67, 20);
            this.num_002_channel.TabIndex = 6;
            //
            // num_002_rampen_zeit
            //
            this.num_002_rampen_zeit.Location = new System.Drawing.Point(415, 58);
            // This value is used by prf_002_PowerRampe_make as the number of voltage steps, so the
            // ramp has between 1 and 100 intermediate settings.
            this.num_002_rampen_zeit.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.num_002_rampen_zeit.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.num_002_rampen_zeit.Name = "num_002_rampen_zeit";
            this.num_002_rampen_zeit.Size = new System.Drawing.Size(67, 20);
            this.num_002_rampen_zeit.TabIndex = 21;
            // The default of 1 means that without a stored value the ramp is a single step from
            // start to end voltage.
            this.num_002_rampen_zeit.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            //
            // lbl_002_rampen_zeit
            //
            this.lbl_002_rampen_zeit.AutoSize = true;
            this.lbl_002_rampen_zeit.Location = new System.Drawing.Point(345, 60);
            this.lbl_002_rampen_zeit.Name = "lbl_002_rampen_zeit";
            this.lbl_002_rampen_zeit.Size = new System.Drawing.Size(66, 13);
            this.lbl_002_rampen_zeit.TabIndex = 20;
            // The label calls this voltage steps, which matches its use as a step count in the
            // make method.
            this.lbl_002_rampen_zeit.Text = "Volt Schritte:";

        }

        /// <summary>
        /// führt die Funktion aus
        /// </summary>
        public bool prf_002_PowerRampe_make(ref ergebniss result)
        {
            // As in step 001, step 0 on a false return means a parameter was missing, and 99 means
            // an exception.
            step = 0;
            string tmp = "";
            string tmp_i = "";
            string tmp_v = "";
            string tmp_v2 = "";
            string tmp_schritte = "";
            try
            {
                // All five values must exist before the supply is touched; the first missing one
                // returns false.
                if (!get_parameter_value("num_002_channel", ref tmp))
                    return false;

                if (!get_parameter_value("num_002_strom", ref tmp_i))
                    return false;

                if (!get_parameter_value("num_002_spannung_von", ref tmp_v))
                    return false;

                if (!get_parameter_value("num_002_spannung_bis", ref tmp_v2))
                    return false;
                if (!get_parameter_value("num_002_rampen_zeit", ref tmp_schritte))
                    return false;

                step = 1;

                // The channel is first set to the start voltage with its current limit and
                // switched on, so the ramp begins from a known output.
                dev_netzteil.set_volt(Convert.ToInt16(tmp), tmp_v);
                dev_netzteil.set_curr(Convert.ToInt16(tmp), tmp_i);
                dev_netzteil.set_output(Convert.ToInt16(tmp), true);

                step = 2;
                double schritte;
                double akt_wert;
                // The step size is the voltage span divided by the step count. For example, from 5
                // to 12 V in 7 steps gives 1.0 V per step; if the end is below the start, the step
                // is negative and the ramp falls. The division is done in double, so a count of 0
                // gives an infinite or NaN step instead of an exception.
                schritte = (Convert.ToDouble(tmp_v2) - Convert.ToDouble(tmp_v)) / Convert.ToInt32(tmp_schritte);
                akt_wert = Convert.ToDouble(tmp_v);

                // The count is converted again on each pass. For the example above, the loop sets
                // 6, 7, 8, 9, 10, 11 and 12 V; with a count of 0 it does not run and the voltage
                // goes straight to the end value below.
                for (int i = 0; i < Convert.ToInt32(tmp_schritte); i++)
                {
                    akt_wert = akt_wert + schritte;
                    // A 100 ms pause before each setting makes the ramp take at least the step
                    // count times 100 ms, for example 0.7 s for 7 steps, and blocks the calling
                    // thread for that time.
                    System.Threading.Thread.Sleep(100);
                    // The double is sent as text; repeated addition can leave values such as
                    // 11.999999 instead of 12, which is one reason the exact end value is sent
                    // after the loop.
                    dev_netzteil.set_volt(Convert.ToInt16(tmp), akt_wert.ToString());
                }

                step = 9;
                // Sending the end voltage from the original parameter string makes the final
                // setting exactly the configured value, whatever rounding the loop produced.
                dev_netzteil.set_volt(Convert.ToInt16(tmp), tmp_v2);


                step = 10;
                // The ref argument again receives a new, empty ergebniss; the outcome goes to the
                // Ergebniss field, with value 0 and a positive rating.
                result = new ergebniss();
                Ergebniss = new ergebniss();
                Ergebniss.value = 0;
                Ergebniss.bewertung = true;
                return true;
            }
            catch
            {
                // Any conversion or device exception ends here; the supply may be left at whatever
                // voltage the ramp had reached.
                step = 99;
                return false;
            }
        }
        #endregion
        #region prf_003_Wiederstand

        /// <summary>
        /// Initailisierung der Prüfung 003_Wiederstand
        /// </summary>
        public bool prf_003_Wiederstandsmessung_init()
        {
            // The type number matches the step number and the prf_003_Pruefung enum value.
            typ = 3;
            // An existing name is kept; the default applies only when none is set.
            if (Name == null)
                Name = "003_Wiederstandsmessung";
            // The editor controls, including cmb_003_range and the shared num_soll fields, must
            // exist before the loader writes stored values into them.
            prf_003_Wiederstandsmessung_editor_init();
            prf_003_Wiederstandsmessung_parameter();
            return true;
        }

        /// <summary>
        /// Parameter in Editor übertragen
        /// </summary>
        private void prf_003_Wiederstandsmessung_parameter()
        {
            // Without a stored list, the range box and the limits keep the state the editor gave
            // them.
            if (prf_parameter_lst == null)
                return;
            for (int i = 0; i < prf_parameter_lst.Count; i++)
            {
                // Unlike the other steps, this one also restores the shared limit fields
                // num_soll_min, num_soll_max and num_soll_wait, which are not numbered by step.
                if (prf_parameter_lst[i].name == "cmb_003_range")
                {
                    // FindStringExact returns -1 if the stored text is not an item of the box, and
                    // the Items indexer then throws ArgumentOutOfRangeException, which is not
                    // caught here.
                    if (prf_parameter_lst[i].value_0 != null)
                        cmb_003_range.SelectedItem = cmb_003_range.Items[cmb_003_range.FindStringExact(prf_parameter_lst[i].value_0)];
                }
                else if (prf_parameter_lst[i].name == "num_soll_min")
                {
                    // The limits are restored from their text as decimals; a value outside a
                    // control's Minimum or Maximum throws from the Value setter.
                    if (prf_parameter_lst[i].value_0 != null)
                        num_soll_min.Value = Convert.ToDecimal(prf_parameter_lst[i].value_0);
                }
                else if (prf_parameter_lst[i].name == "num_soll_max")
                {
                    if (prf_parameter_lst[i].value_0 != null)
                        num_soll_max.Value = Convert.ToDecimal(prf_parameter_lst[i].value_0);
                }
                else if (prf_parameter_lst[i].name == "num_soll_wait")
                {
                    if (prf_parameter_lst[i].value_0 != null)
                        num_soll_wait.Value = Convert.ToDecimal(prf_parameter_lst[i].value_0);
                }
            }
        }
        #endregion
    }
}
