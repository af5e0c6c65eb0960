using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static Prüfsystem.Prueffunktionen.ablauf;

namespace Prüfsystem.Prueffunktionen.Funktionen
{
    /// <summary>
    /// Klasse für die Prüffunktionen
    /// </summary>


    /*-----------------------------------------       
    abbilden des aktuellen Ablaufs
        über die Klasse für Ergebnisse 
        und die Klasse für den Ablauf.
    ------------------------------------------*/
    // ReSharper disable once IdentifierTypo
    public partial class prf_funktionen
    {
        /// <summary>
        /// Steht für eine Prüfung für das Prüfdokument zur Verfügung
        /// </summary>
        public struct ergebniss
        {
            /// <summary>
            /// Bewertung der Prüfung true = OK
            /// </summary>
            public bool bewertung;
            /// <summary>
            /// Ergebnis als Double
            /// </summary>
            public double value;
            /// <summary>
            /// Text der ausgegeben wird im Pruefdokument
            /// </summary>
            public string text;
            /// <summary>
            /// Soll SI Einheit des Ergebnis
            /// </summary>
            public string SI_Einheit;
            /// <summary>
            /// Grenzwert min wird gebraucht zur Ausgabe im Pruefdokument
            /// </summary>
            public string min;
            /// <summary>
            /// Grenzwert max wird gebraucht zur Ausgabe im Pruefdokument
            /// </summary>
            public string max;
        }
        /// <summary>
        /// Für verschiedene Prüfungen steht ein Parameter aus dem Prüfablauf zur verfügung
        /// ein Prüfling wird in Prüfablauf, wird immer mit dem gleichen Prüfling konfiguriert
        /// </summary>
        public struct paramteter
        {
            /// <summary>
            /// name des parameter z.B. soll
            /// </summary>
            public string name;
            /// <summary>
            /// Wert vom parameter der beim ausführen der Prüfung genutzt wird.
            /// </summary>
            public string value_0;
        }
        /// <summary>
        /// id des Objekt, mit der Id wird eine andere Instanz des Objektes entladen und ein neues geladen
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// typ, der klasseninstanz der Prüfung
        /// </summary>
        public int typ { get; set; }
        /// <summary>
        /// Anzeigename
        /// </summary>
        public string Name {
            get
            {
                return _Name;
            }
            set
            {
                // After construction txt_titel always exists, so setting Name also updates the
                // title box. Name is part of the config file key, so changing it makes save and
                // load address a different file.
                _Name = value;
                if (txt_titel != null) txt_titel.Text = value;
            }




        }
        /// <summary>
        /// Beschreibung, kann und wird für das Prüfdokument genutzt
        /// </summary>
        public string Beschreibung { get; set; }
        /// <summary>
        /// Nummer für Prüfung, kann und wird für das Prüfdokument genutzt
        /// </summary>
        public string nummer { get; set; }
        /// <summary>
        /// soll die Prüfung mit ausgeführt werden
        /// </summary>
        public bool aktiviert { get; set; }
        /// <summary>
        /// der ablauf in dem die Prüfung liegt
        /// </summary>
        public string ablauf_name { get; set; }


        /// <summary>
        /// Standard Konstruktor
        /// </summary>
        public prf_funktionen(stc_ablauf_infos ablauf_Infos)
        {

            // Creates the common controls once per instance. grp_parameter and the step-specific
            // controls come from the step's editor_init. btn_ok exists from here on, so the
            // editor_init checks on btn_ok always find it.
            this.ablauf_Infos = ablauf_Infos;
            //Panel init
            prf_parameter_lst = new List<paramteter>();
            grp_edit_prüfung_allgemein = new GroupBox();
            txt_nummer = new System.Windows.Forms.TextBox();
            lbl_nummer = new System.Windows.Forms.Label();
            txt_titel = new System.Windows.Forms.TextBox();
            lbl_titel = new System.Windows.Forms.Label();
            chk_aktiviert = new System.Windows.Forms.CheckBox();
            txt_Beschreibung = new System.Windows.Forms.TextBox();
            lbl_beschreibung = new System.Windows.Forms.Label();
            btn_ok = new System.Windows.Forms.Button();



        }
        /// <summary>
        /// Initialisiert die Devices für die Prüfung, muss in init aufgerufen werden durch das Hauptprogramm !!Nicht alle Devices müssen angegeben werden
        /// </summary>
        /// <param name="steuer_netzteil"></param>
        /// <param name="steuer_matrix"></param>
        /// <param name="steuer_last"></param>
        /// <param name="steuer_multimeter"></param>
        /// <param name="Kamera"></param>
        public void init_devices(Global.gbl_steuer_netzteil steuer_netzteil, Geräteklassen.gbl_steuer_matrix steuer_matrix, Geräteklassen.gbl_steuer_last steuer_last, Global.gbl_steuer_multimeter steuer_multimeter, mvcam Kamera)
        {
            // Any device may be null. A step that uses a missing device throws, and its catch
            // turns that into false.
            dev_netzteil = steuer_netzteil;
            dev_matrix = steuer_matrix;
            dev_last = steuer_last;
            dev_multimeter = steuer_multimeter;
            this.Kamera = Kamera;
        }
        /// <summary>
        /// Initialisiert die mvk->Modultester für die Prüfung, muss in init aufgerufen werden durch das Hauptprogramm !!Nicht alle Devices müssen angegeben werden
        /// </summary>
        /// <param name="cls_mvk">an welchem modul soll die Prüfung ausgeführt werden</param>
        public void init_mvk(mvk cls_mvk)
        {
            cls_mvk_funkt = cls_mvk;
        }
        /// <summary>
        /// Speichert die Prüfung für die Prüfung
        /// </summary>
        /// <returns>true wenn es funktioniert hat sonst false</returns>
        public bool save_config_para()
        {
            return save_config_para(false);
        }
        /// <summary>
        /// Speichert die Prüfung für die Prüfung
        /// </summary>
        /// <returns>true wenn es funktioniert hat sonst false</returns>
        public bool save_config_para(bool copy)
        {
            // With copy set, the common fields are not taken from the UI and the stored property
            // values are written instead. Parameters are still rebuilt from grp_parameter.
            if (txt_Beschreibung != null && !copy) if (txt_Beschreibung.Text != "") Beschreibung = txt_Beschreibung.Text;
            if (txt_nummer != null && !copy) if (txt_nummer.Text != "") nummer = txt_nummer.Text;
            // Unlike number and description, the title is taken even when empty.
            if (txt_titel != null && !copy) Name = txt_titel.Text;
            if (chk_aktiviert != null && !copy) aktiviert = chk_aktiviert.Checked;
            //Paramter ändern in die Datei übernehmen
            try
            {
                if (prf_parameter_lst == null) prf_parameter_lst = new List<paramteter>();

                if (grp_parameter != null)
                {
                    // The list is rebuilt in grp_parameter.Controls order. Afterwards it holds
                    // exactly the editable controls now in the box, and labels are left out by the
                    // type checks below.
                    prf_parameter_lst.Clear();
                    foreach (Control c in grp_parameter.Controls)
                    {
                        string c_name = c.Name;
                        string c_value = "";
                        TextBox c_txt = c as TextBox;
                        CheckBox c_chk = c as CheckBox;
                        RadioButton c_rdb = c as RadioButton;
                        NumericUpDown c_num = c as NumericUpDown;
                        ComboBox c_cmb = c as ComboBox;
                        if (c_txt != null)
                        {
                            c_value = c.Text;
                        }
                        else if (c_chk != null)
                        {
                            c_value = c_chk.Checked.ToString();
                        }
                        else if (c_rdb != null)
                        {
                            c_value = c_rdb.Checked.ToString();
                        }
                        else if (c_num != null)
                        {
                            c_value = c_num.Value.ToString();
                        }
                        else if (c_cmb != null)
                        {
                            // A combo box with no selection is saved as an empty string.
                            if (c_cmb.SelectedItem != null) c_value = c_cmb.SelectedItem.ToString();
                        }

                        if (c_txt != null || c_chk != null || c_rdb != null || c_num != null || c_cmb != null)
                        {
                            paramteter c_para = new prf_funktionen.paramteter();
                            //Assing values to c_para
                            c_para.name = c_name;
                            c_para.value_0 = c_value;
                            prf_parameter_lst.Add(c_para);
                        }
                    }
                }
            }
            catch
            {
                // The error is swallowed, and saving goes on with whatever the list holds.
            }


            //speichern der Config Datei
            try
            {
                string[] cfg = new string[prf_parameter_lst.Count() + 5];
                cfg[0] = typ.ToString();
                cfg[1] = Name;
                cfg[2] = Beschreibung;
                cfg[3] = aktiviert.ToString();
                cfg[4] = nummer;
                for (int x = 0; x < prf_parameter_lst.Count; x++)
                {
                    // load_config_para keeps only the text between the first and second ';', so
                    // values must not contain ';'.
                    cfg[x + 5] = prf_parameter_lst[x].name + ";" + prf_parameter_lst[x].value_0;
                }

                // Key "prf_funk_<id>_<Name>" in folder "Ablauf\<ablauf_name>". id, Name and
                // ablauf_name must match on load.
                ablauf_Infos.FileHdl.save_config("prf_funk_" + id + "_" + Name, "Ablauf\\" + ablauf_name, cfg, ablauf_Infos.pruefporg_version);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Läd die Prüfung für die Prüfung
        /// </summary>
        /// <returns>true wenn es funktioniert hat sonst false</returns>
        public bool load_config_para()
        {
            try
            {
                // Uses the same key as saving, so id, Name and ablauf_name have to be set before
                // the call.
                string[] cfg = ablauf_Infos.FileHdl.read_config(true, "prf_funk_" + id + "_" + Name, "Ablauf\\" + ablauf_name, false);
                typ = Convert.ToInt16(cfg[0]);
                Name = cfg[1];
                Beschreibung = cfg[2];
                // Only the exact text "True" activates the step; any other text deactivates it.
                aktiviert = cfg[3] == "True";
                nummer = cfg[4];
                prf_parameter_lst = new List<paramteter>();
                for (int x = 5; x < cfg.Length; x++)
                {
                    // A line without ';' makes split[1] throw, which fails the whole load.
                    string[] split = cfg[x].Split(';');
                    paramteter tmp = new paramteter();
                    //Assing values to c_para
                    tmp.name = split[0];
                    // An empty value leaves value_0 null, and get_parameter_value treats that
                    // parameter as missing, so a step needing it returns false.
                    if (split[1] != "") tmp.value_0 = split[1];
                    prf_parameter_lst.Add(tmp);
                }
                // Refreshes the common controls from the values just loaded.
                get_edit_allgemein(true);

                return true;

            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Fügt einen Paramter hinzu #Auch für Testzwecke geeignet
        /// </summary>
        /// <param name="para">der Parameter der hinzugefügt werden soll</param>
        public void add_parameter(paramteter para)
        {
            prf_parameter_lst.Add(para);

        }
        /// <summary>
        /// Fragt den Paramter ab #Auch für Testzwecke geeignet
        /// </summary>
        /// <param name="idx">index in der Paramter LIste</param>
        /// <returns>der Paramter der aus der Liste kommt wenn vorhanden</returns>
        public paramteter get_parameter(int idx)
        {
            // Throws for an index outside 0..Count-1.
            return prf_parameter_lst[idx];
        }
        /// <summary>
        /// gibt die Anzahl der Paramter in der Liste
        /// </summary>
        /// <returns>Anzahl der Paramter in der Liste</returns>
        public int get_parameter_count()
        {
            return prf_parameter_lst.Count;
        }
        /// <summary>
        /// löscht die Config Datei der Prüfung
        /// </summary>
        /// <returns>true wenn es funktioniert hat sonst false</returns>
        public bool del_config_para()
        {
            // Uses the same file name as saving but passes no ablauf folder.
            return ablauf_Infos.FileHdl.delete_config("prf_funk_" + id + "_" + Name, ablauf_Infos.pruefporg_version);
        }




        /// <summary>
        /// für den Prüfungseditor: Gibt das Fertige Panel für den Editor ist prüfungsspezifisch muss in der jeweilingen funktion editiert werden
        /// </summary>
        /// <param name="x">x wert für das Panel</param>
        /// <param name="y">y wert für das Panel</param>
        /// <param name="tabulator">Soll die Prüfung editierbar sein</param>
        /// <returns>Panel für den Prüfungseditor auf der jeweiligen Form platzieren</returns>
        public Panel get_panel_edit_paramter(int x, int y, bool tabulator = true)
        {
            // The step's editor_init must have created grp_parameter first, otherwise the
            // NullReferenceException is caught and null is returned. Each call builds a new Panel,
            // and because a control has only one parent, the shared controls move into it.
            try
            {
                get_edit_allgemein(tabulator);
                //
                // grp_parameter
                //
                grp_parameter.Location = new System.Drawing.Point(3, 106);
                grp_parameter.Name = "grp_parameter";
                grp_parameter.Size = new System.Drawing.Size(495, 223);
                grp_parameter.TabIndex = 7;
                grp_parameter.TabStop = false;
                grp_parameter.Text = Name + " Parameter";


                //
                // pal_paramter
                //
                pal_paramter = new Panel();
                pal_paramter.SuspendLayout();
                pal_paramter.Controls.Add(btn_ok);
                pal_paramter.Controls.Add(grp_edit_prüfung_allgemein);
                pal_paramter.Controls.Add(grp_parameter);



                pal_paramter.Location = new System.Drawing.Point(x, y);
                pal_paramter.Name = "pal_paramter";
                pal_paramter.Size = new System.Drawing.Size(505, 378);
                pal_paramter.TabIndex = 37;


                return pal_paramter;
            }
            catch
            {
                return null;
            }


        }

        /// <summary>
        /// Fills the common box from the current properties. edit_all = false shows the fields
        /// read-only.
        /// </summary>
        private System.Windows.Forms.GroupBox get_edit_allgemein(bool edit_all = true)
        {
            //
            // grp_edit_prüfung_allgemein
            //
            grp_edit_prüfung_allgemein.Controls.Add(txt_nummer);
            grp_edit_prüfung_allgemein.Controls.Add(lbl_nummer);
            grp_edit_prüfung_allgemein.Controls.Add(txt_titel);
            grp_edit_prüfung_allgemein.Controls.Add(lbl_titel);
            grp_edit_prüfung_allgemein.Controls.Add(chk_aktiviert);
            grp_edit_prüfung_allgemein.Controls.Add(txt_Beschreibung);
            grp_edit_prüfung_allgemein.Controls.Add(lbl_beschreibung);
            grp_edit_prüfung_allgemein.Location = new System.Drawing.Point(3, 3);
            grp_edit_prüfung_allgemein.Name = "grp_edit_prüfung_allgemein";
            grp_edit_prüfung_allgemein.Size = new System.Drawing.Size(495, 97);
            grp_edit_prüfung_allgemein.TabIndex = 8;
            grp_edit_prüfung_allgemein.TabStop = false;
            grp_edit_prüfung_allgemein.Text = Name;
            //
            // txt_nummer
            //
            txt_nummer.Location = new System.Drawing.Point(118, 45);
            txt_nummer.Name = "txt_nummer";
            txt_nummer.Size = new System.Drawing.Size(253, 20);
            txt_nummer.Text = nummer;
            txt_nummer.TabIndex = 6;
            txt_nummer.Enabled = edit_all;
            //
            // lbl_nummer
            //
            lbl_nummer.AutoSize = true;
            lbl_nummer.Location = new System.Drawing.Point(66, 48);
            lbl_nummer.Name = "lbl_nummer";
            lbl_nummer.Size = new System.Drawing.Size(46, 13);
            lbl_nummer.TabIndex = 5;
            lbl_nummer.Text = "Nummer";
            //
            // txt_titel
            //
            txt_titel.Location = new System.Drawing.Point(118, 19);
            txt_titel.Name = "txt_titel";
            txt_titel.Size = new System.Drawing.Size(253, 20);
            txt_titel.Text = Name;
            txt_titel.TabIndex = 4;
            txt_titel.Enabled = edit_all;
            //
            // lbl_titel
            //
            lbl_titel.AutoSize = true;
            lbl_titel.Location = new System.Drawing.Point(85, 22);
            lbl_titel.Name = "lbl_titel";
            lbl_titel.Size = new System.Drawing.Size(27, 13);
            lbl_titel.TabIndex = 3;
            lbl_titel.Text = "Titel";
            //
            // chk_aktiviert
            //
            chk_aktiviert.AutoSize = true;
            chk_aktiviert.Location = new System.Drawing.Point(406, 36);
            chk_aktiviert.Name = "chk_aktiviert";
            chk_aktiviert.Size = new System.Drawing.Size(64, 17);
            chk_aktiviert.TabIndex = 2;
            chk_aktiviert.Text = "Aktiviert";
            chk_aktiviert.Checked = aktiviert;
            chk_aktiviert.UseVisualStyleBackColor = true;
            chk_aktiviert.Enabled = edit_all;
            //
            // txt_Beschreibung
            //
            txt_Beschreibung.Location = new System.Drawing.Point(118, 71);
            txt_Beschreibung.Name = "txt_Beschreibung";
            txt_Beschreibung.Size = new System.Drawing.Size(253, 20);
            txt_Beschreibung.Text = Beschreibung;
            txt_Beschreibung.TabIndex = 1;
            txt_Beschreibung.Enabled = edit_all;
            //
            // lbl_beschreibung
            //
            lbl_beschreibung.AutoSize = true;
            lbl_beschreibung.Location = new System.Drawing.Point(40, 74);
            lbl_beschreibung.Name = "lbl_beschreibung";
            lbl_beschreibung.Size = new System.Drawing.Size(72, 13);
            lbl_beschreibung.TabIndex = 0;
            lbl_beschreibung.Text = "Beschreibung";
            //
            // btn_ok
            //
            btn_ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btn_ok.Image = PruefablaufLibrary.Properties.Resources.OK;
            btn_ok.Location = new System.Drawing.Point(406, 335);
            btn_ok.Name = "btn_ok";
            btn_ok.Size = new System.Drawing.Size(94, 29);
            btn_ok.TabIndex = 36;
            btn_ok.Text = "Ok";
            btn_ok.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btn_ok.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btn_ok.UseVisualStyleBackColor = true;
            // Removed first, so each call leaves one handler and one click saves once.
            btn_ok.Click -= new System.EventHandler(btn_ok_Click);
            btn_ok.Click += new System.EventHandler(btn_ok_Click);

            return grp_edit_prüfung_allgemein;
        }
        private void btn_ok_Click(object sender, EventArgs e)
        {
            save_config_para();
        }




        /// <summary>
        /// Accepts both the num_soll_* and txt_soll_* names. A later entry overwrites an earlier
        /// one. Where nothing matches, the caller's value stays, so callers pass "" to detect a
        /// missing limit. Returns true only when both limits are non-empty.
        /// </summary>
        public bool get_parameter_min_max(ref string min, ref string max)
        {
            for (int x = 0; x < prf_parameter_lst.Count; x++)
            {
                if (prf_parameter_lst[x].name == "num_soll_min" && prf_parameter_lst[x].value_0 != null)
                    min = prf_parameter_lst[x].value_0;
                if (prf_parameter_lst[x].name == "num_soll_max" && prf_parameter_lst[x].value_0 != null)
                    max = prf_parameter_lst[x].value_0;
                if (prf_parameter_lst[x].name == "txt_soll_min" && prf_parameter_lst[x].value_0 != null)
                    min = prf_parameter_lst[x].value_0;
                if (prf_parameter_lst[x].name == "txt_soll_max" && prf_parameter_lst[x].value_0 != null)
                    max = prf_parameter_lst[x].value_0;
            }
            if (min != "" && max != "") return true;
            else return false;
        }

        /// <summary>
        /// Returns the first entry with this name and a non-null value. Entries with a null value
        /// are skipped, and value is left unchanged when nothing is found.
        /// </summary>
        private bool get_parameter_value(string parameter, ref string value)
        {
            for (int x = 0; x < prf_parameter_lst.Count; x++)
            {
                if (prf_parameter_lst[x].name == parameter && prf_parameter_lst[x].value_0 != null)
                {
                    value = prf_parameter_lst[x].value_0;
                    return true;
                }
            }
            return false;
        }

        #region Allgemein

        /// <summary>
        /// gibt den mvk Objekt zurück
        /// </summary>
        /// <returns></returns>
        public mvk GetMvk()
        {
            return cls_mvk_funkt;
        }
        /// <summary>
        /// Finded das mvk objekt mit den angegebenen Parameter heraus
        /// </summary>
        /// <param name="ip">IP-Adresse des Moduls als Parameter</param>
        /// <param name="index">Rückgabewert: index des mvk Objekt in der Liste lst_mvk</param>
        /// <returns>true wenn das gesuchte Element gefunden wurde sonst false</returns>
        private bool lst_mvk_find(string ip, ref int index)
        {
            // An empty list and a missing IP both give index -1 and false.
            if (ablauf_Infos.lst_cls_Mvk.Count == 0)
            {
                index = -1;
                return false;
            }

            for (int x = 0; x < ablauf_Infos.lst_cls_Mvk.Count; x++)
            {
                if (ablauf_Infos.lst_cls_Mvk[x].modul_ip == ip)
                {
                    index = x;
                    return true;
                }
            }
            index = -1;
            return false;

        }

        /// <summary>
        /// Any entry with the same IP is removed before adding, so modules added through here are
        /// unique by IP. The new one always goes to the end of the list.
        /// </summary>
        private void add_lst_mvk(mvk mvk)
        {
            int idx = -99;
            if (lst_mvk_find(mvk.modul_ip, ref idx))
            {
                ablauf_Infos.lst_cls_Mvk.RemoveAt(idx);
            }

            ablauf_Infos.lst_cls_Mvk.Add(mvk);
        }

        #endregion
    }
}
