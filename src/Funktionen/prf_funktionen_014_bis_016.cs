/*
 * Builds and runs three test functions of the partial class prf_funktionen: 014 reads a software
 * version from a module and checks it against a min/max range, 015 reads a CPU ident and reports
 * it, and 016 sets up its editor and loads its saved parameters. Each _init method sets typ and a
 * default Name, builds the editor controls into grp_parameter, and then copies the saved entries
 * of prf_parameter_lst into those controls. Each _make method reads the same parameters by name
 * through get_parameter_value and sends a 9-byte request over cls_mvk_funkt. It then writes the
 * result text and its bewertung into this.Ergebniss. The functions share grp_parameter, the
 * txt_soll_min/txt_soll_max fields, the cached cls_mvk_funkt connection and the step marker, so
 * the editor must be built before its parameters are loaded.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        #region Funktion:prf_014_Plasma_SW_Version
        /// <summary>
        /// Initializierung der Funktion
        /// <para>zum Editor hinzufügen</para> 
        /// </summary>
        public bool prf_014_Plasma_SW_Version_init()
        {
            // typ is set on every call. Name is only filled when still null, so a name that was
            // already loaded for this test step is kept.
            typ = 14;
            if (Name == null) Name = "014_Plasma_SW_Version";
            // The editor is built first because the parameter step writes into the controls this
            // call has just created and placed in grp_parameter.
            prf_014_Plasma_SW_Version_editor_init();
            prf_014_Plasma_SW_Version_parameter();
            return true;
        }
        private void prf_014_Plasma_SW_Version_parameter()
        {

            // A null list leaves every control at its default. Entries are matched by exact name,
            // and entries with a null value_0 are skipped. When a name occurs more than once, the
            // later entry overwrites the earlier one because the loop runs to the end.
            if (prf_parameter_lst == null) return;
            // A radio entry is checked only if its value is exactly "True", so "true" or "1"
            // unchecks it.
            for (int s = 0; s < prf_parameter_lst.Count; s++)
            {
                if (prf_parameter_lst[s].name == "txt_swVersion_ip" && prf_parameter_lst[s].value_0 != null) txt_swVersion_ip.Text = prf_parameter_lst[s].value_0;
                else if (prf_parameter_lst[s].name == "txt_soll_min" && prf_parameter_lst[s].value_0 != null) txt_soll_min.Text = prf_parameter_lst[s].value_0;
                else if (prf_parameter_lst[s].name == "txt_soll_max" && prf_parameter_lst[s].value_0 != null) txt_soll_max.Text = prf_parameter_lst[s].value_0;
                else if (prf_parameter_lst[s].name == "rdb_swVersion_fdo" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_swVersion_fdo.Checked = true; else rdb_swVersion_fdo.Checked = false ;
                else if (prf_parameter_lst[s].name == "rdb_swVersion_IOL" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_swVersion_IOL.Checked = true; else rdb_swVersion_IOL.Checked = false;
                else if (prf_parameter_lst[s].name == "rdb_swVersion_fhead" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_swVersion_fhead.Checked = true; else rdb_swVersion_fhead.Checked = false;
                else if (prf_parameter_lst[s].name == "rdb_swVersion_Netx" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_swVersion_Netx.Checked = true; else rdb_swVersion_Netx.Checked = false;
                else if (prf_parameter_lst[s].name == "rdb_swVersion_produkt" && prf_parameter_lst[s].value_0 != null)
                    if (prf_parameter_lst[s].value_0 == "True") rdb_swVersion_produkt.Checked = true; else rdb_swVersion_produkt.Checked = false;
            }
        }

        private void prf_014_Plasma_SW_Version_editor_init()
        {

                    // Every call creates new controls and a new grp_parameter, so the fields no
                    // longer point to the controls of an earlier call.
                    rdb_swVersion_produkt = new System.Windows.Forms.RadioButton();
                    this.grp_parameter = new System.Windows.Forms.GroupBox();
                    this.txt_swVersion_ip = new System.Windows.Forms.TextBox();
                    this.lbl_swVersion_ip = new System.Windows.Forms.Label();
                    this.rdb_swVersion_fdo = new System.Windows.Forms.RadioButton();
                    this.rdb_swVersion_IOL = new System.Windows.Forms.RadioButton();
                    this.rdb_swVersion_fhead = new System.Windows.Forms.RadioButton();
                    this.rdb_swVersion_Netx = new System.Windows.Forms.RadioButton();
                    this.lbl_swVersion_max = new System.Windows.Forms.Label();
                    this.txt_soll_min = new System.Windows.Forms.TextBox();
                    this.lbl_swVersion_min = new System.Windows.Forms.Label();
                    this.txt_soll_max = new System.Windows.Forms.TextBox();
                    // 
                    // grp_parameter
                    // 
                    grp_parameter.Controls.Add(this.rdb_swVersion_produkt);
                    // All five radio buttons share this one container, which makes them a single
                    // mutually exclusive group in Windows Forms.
                    grp_parameter.Controls.Add(this.lbl_swVersion_max);
                    grp_parameter.Controls.Add(this.txt_soll_min);
                    grp_parameter.Controls.Add(this.lbl_swVersion_min);
                    grp_parameter.Controls.Add(this.txt_soll_max);
                    grp_parameter.Controls.Add(this.rdb_swVersion_fdo);
                    grp_parameter.Controls.Add(this.rdb_swVersion_IOL);
                    grp_parameter.Controls.Add(this.rdb_swVersion_fhead);
                    grp_parameter.Controls.Add(this.rdb_swVersion_Netx);
                    grp_parameter.Controls.Add(this.txt_swVersion_ip);
                    grp_parameter.Controls.Add(this.lbl_swVersion_ip);
        // The group's Name, "grp_plasma_swversion", differs from the field name grp_parameter. Its
        // Text is the title shown in the editor.
        grp_parameter.Location = new System.Drawing.Point(12, 162);
        grp_parameter.Name = "grp_plasma_swversion";
        grp_parameter.Size = new System.Drawing.Size(495, 223);
        grp_parameter.TabIndex = 45;
        grp_parameter.TabStop = false;
        grp_parameter.Text = "014-Plasma SW-Version";
        // 
        // txt_swVersion_ip
        // 
        this.txt_swVersion_ip.Location = new System.Drawing.Point(130, 28);
        this.txt_swVersion_ip.Name = "txt_swVersion_ip";
        this.txt_swVersion_ip.Size = new System.Drawing.Size(100, 20);
        this.txt_swVersion_ip.TabIndex = 34;

        // 
        // lbl_swVersion_ip
        // 
        this.lbl_swVersion_ip.AutoSize = true;
        this.lbl_swVersion_ip.Location = new System.Drawing.Point(34, 31);
        this.lbl_swVersion_ip.Name = "lbl_swVersion_ip";
        this.lbl_swVersion_ip.Size = new System.Drawing.Size(90, 13);
        this.lbl_swVersion_ip.TabIndex = 33;
        this.lbl_swVersion_ip.Text = "Modul IP-Adresse";
         // 
         // rdb_swVersion_fdo
         // 
         this.rdb_swVersion_fdo.AutoSize = true;
        // On screen the radio row at y=83 runs NetX (x=37), IOL (120), FHEAD (192), FDO (267),
        // Produkt (327), while the tab indexes run 62 NetX, 63 FHEAD, 64 IOL, 65 FDO, 70 Produkt.
        this.rdb_swVersion_fdo.Location = new System.Drawing.Point(267, 83);
        this.rdb_swVersion_fdo.Name = "rdb_swVersion_fdo";
        this.rdb_swVersion_fdo.Size = new System.Drawing.Size(47, 17);
        this.rdb_swVersion_fdo.TabIndex = 65;
        this.rdb_swVersion_fdo.TabStop = true;
        this.rdb_swVersion_fdo.Text = "FDO";
        this.rdb_swVersion_fdo.UseVisualStyleBackColor = true;
         // 
         // rdb_swVersion_IOL
         // 
         this.rdb_swVersion_IOL.AutoSize = true;
        this.rdb_swVersion_IOL.Location = new System.Drawing.Point(120, 83);
        this.rdb_swVersion_IOL.Name = "rdb_swVersion_IOL";
        this.rdb_swVersion_IOL.Size = new System.Drawing.Size(42, 17);
        this.rdb_swVersion_IOL.TabIndex = 64;
        this.rdb_swVersion_IOL.TabStop = true;
        this.rdb_swVersion_IOL.Text = "IOL";
        this.rdb_swVersion_IOL.UseVisualStyleBackColor = true;
         // 
         // rdb_swVersion_fhead
         // 
         this.rdb_swVersion_fhead.AutoSize = true;
        this.rdb_swVersion_fhead.Location = new System.Drawing.Point(192, 83);
        this.rdb_swVersion_fhead.Name = "rdb_swVersion_fhead";
        this.rdb_swVersion_fhead.Size = new System.Drawing.Size(61, 17);
        this.rdb_swVersion_fhead.TabIndex = 63;
        this.rdb_swVersion_fhead.TabStop = true;
        this.rdb_swVersion_fhead.Text = "FHEAD";
        this.rdb_swVersion_fhead.UseVisualStyleBackColor = true;
        // 
        // rdb_swVersion_Netx
        // 
        this.rdb_swVersion_Netx.AutoSize = true;
        this.rdb_swVersion_Netx.Location = new System.Drawing.Point(37, 83);
        this.rdb_swVersion_Netx.Name = "rdb_swVersion_Netx";
        this.rdb_swVersion_Netx.Size = new System.Drawing.Size(49, 17);
        this.rdb_swVersion_Netx.TabIndex = 62;
        this.rdb_swVersion_Netx.TabStop = true;
        this.rdb_swVersion_Netx.Text = "NetX";
        this.rdb_swVersion_Netx.UseVisualStyleBackColor = true;
        // 
        // rdb_swVersion_produkt
        // 
        this.rdb_swVersion_produkt.AutoSize = true;
        this.rdb_swVersion_produkt.Location = new System.Drawing.Point(327, 83);
        this.rdb_swVersion_produkt.Name = "rdb_swVersion_produkt";
        this.rdb_swVersion_produkt.Size = new System.Drawing.Size(62, 17);
        this.rdb_swVersion_produkt.TabIndex = 70;
        this.rdb_swVersion_produkt.TabStop = true;
        this.rdb_swVersion_produkt.Text = "Produkt";
        this.rdb_swVersion_produkt.UseVisualStyleBackColor = true;
        // 
        // lbl_swVersion_max
        // 
        this.lbl_swVersion_max.AutoSize = true;
        // The range row sits at y=112–115: the Min label at x=33, the min box at 62, the Max label
        // at 196 and the max box at 229.
        this.lbl_swVersion_max.Location = new System.Drawing.Point(196, 115);
        this.lbl_swVersion_max.Name = "lbl_swVersion_max";
        this.lbl_swVersion_max.Size = new System.Drawing.Size(27, 13);
        this.lbl_swVersion_max.TabIndex = 69;
        this.lbl_swVersion_max.Text = "Max";
        // 
        // txt_soll_min
        // 
        this.txt_soll_min.Location = new System.Drawing.Point(62, 112);
        this.txt_soll_min.Name = "txt_soll_min";
        this.txt_soll_min.Size = new System.Drawing.Size(100, 20);
        this.txt_soll_min.TabIndex = 67;
        // 
        // lbl_swVersion_min
        // 
        this.lbl_swVersion_min.AutoSize = true;
        this.lbl_swVersion_min.Location = new System.Drawing.Point(33, 115);
        this.lbl_swVersion_min.Name = "lbl_swVersion_min";
        this.lbl_swVersion_min.Size = new System.Drawing.Size(24, 13);
        this.lbl_swVersion_min.TabIndex = 66;
        this.lbl_swVersion_min.Text = "Min";
        // 
        // txt_soll_max
        // 
        this.txt_soll_max.Location = new System.Drawing.Point(229, 112);
        this.txt_soll_max.Name = "txt_soll_max";
        this.txt_soll_max.Size = new System.Drawing.Size(100, 20);
        this.txt_soll_max.TabIndex = 68;

        // The handler is attached to MouseDown, so the description is filled in before the
        // button's Click handling runs. Without btn_ok no description is generated.
        if (btn_ok != null) btn_ok.MouseDown += make_014_beschreibung;
        }
        /// <summary>
        /// Test-Beschreibung erstellen
        /// </summary>
        private void make_014_beschreibung(Object sender, EventArgs e)
        {
                // Only an empty description is filled, so text the user typed is kept. The first
                // checked button in the order FDO, IOL, FHEAD, NetX, Produkt picks the sentence,
                // and with none checked the box stays empty.
                if (txt_Beschreibung.Text == "")
                {
                    if (rdb_swVersion_fdo.Checked) txt_Beschreibung.Text = "F-DO Softwareversion lesen und vergleichen";
                    else if (rdb_swVersion_IOL.Checked) txt_Beschreibung.Text = "IO-Link Softwareversion lesen und vergleichen";
                    else if (rdb_swVersion_fhead.Checked) txt_Beschreibung.Text = "F-Head Softwareversion lesen und vergleichen";
                    else if (rdb_swVersion_Netx.Checked) txt_Beschreibung.Text = "Net-X Softwareversion lesen und vergleichen";
                    else if (rdb_swVersion_produkt.Checked) txt_Beschreibung.Text = "Produkt Softwareversion lesen und vergleichen";
                }
        }


        /// <summary>
        /// Ausführung der Funktion
        /// </summary>
        /// <param name="result"> 
        /// <para>.txt_text    = Ergebnis-Wert</para> 
        /// <para>.bewerungung = Bewertung (Gut/Schlecht) des Ergebnis-Wert</para> 
        /// </param>
        public bool prf_014_Plasma_SW_Version_make(ref prf_funktionen.ergebniss result)
        {
            try
            {
                // step records how far the run got (0, 3, 7, 8, 10). The outer catch sets it to
                // 99, so a false return can be traced to its stage.
                this.step = 0;
                // These locals hide the editor fields of the same name. The values come from the
                // stored parameters, not from the text boxes, so unsaved edits in the editor have
                // no effect here.
                string txt_soll_min = "";
                string txt_soll_max = "";
                // A missing bound returns false with step still 0, before the module is contacted.
                if (!get_parameter_value("txt_soll_min", ref txt_soll_min)
                 || !get_parameter_value("txt_soll_max", ref txt_soll_max)) { return false; }

                this.step = 3;
                string rdb_swVersion_fdo = "";
                string rdb_swVersion_IOL = "";
                string rdb_swVersion_fhead = "";
                string rdb_swVersion_Netx = "";
                string rdb_swVersion_produkt = "";
                string txt_swVersion_ip = "";
                // All six selection and address parameters must exist. Any missing one returns
                // false with step 3.
                if (!get_parameter_value("rdb_swVersion_fdo", ref rdb_swVersion_fdo)
                 || !get_parameter_value("rdb_swVersion_IOL", ref rdb_swVersion_IOL)
                 || !get_parameter_value("rdb_swVersion_fhead", ref rdb_swVersion_fhead)
                 || !get_parameter_value("rdb_swVersion_Netx", ref rdb_swVersion_Netx)
                 || !get_parameter_value("rdb_swVersion_produkt", ref rdb_swVersion_produkt)
                 || !get_parameter_value("txt_swVersion_ip", ref txt_swVersion_ip)) { return false; }
                this.step = 7;
                // The connection is looked up only when none is cached. Once set, later runs reuse
                // it, and the IP parameter is no longer used for the lookup.
                if (cls_mvk_funkt == null)
                {int i = -99; lst_mvk_find(txt_swVersion_ip, ref i);cls_mvk_funkt = ablauf_Infos.lst_cls_Mvk[i];}
                this.step = 8;

                string version = "";
                // The 10-byte buffer receives the reply. Only bytes 0 to 5 are used to build the
                // version text.
                byte[] soll_data = new byte[10];


                // The first parameter that equals "True" picks the request, in the order FHEAD,
                // FDO, IOL, NetX, Produkt. The five requests share their first eight bytes, and
                // the last byte is 1, 2, 3, 4 or 0 in that order. If none is "True", no request is
                // sent and soll_data keeps its zero bytes.
                if (rdb_swVersion_fhead == "True")
                { byte[] send_soll = new byte[] { 0x00, 0x09, 0x00, 0x0a, 0x02, 0x00, 0x00, 0x00, 0x01 };
                    // A failed request returns false with step left at 8, and no result is
                    // written.
                    if (!cls_mvk_funkt.send_read_request_bytearry(send_soll, ref soll_data)) return false; }
                else if (rdb_swVersion_fdo == "True")
                { byte[] send_soll = new byte[] { 0x00, 0x09, 0x00, 0x0a, 0x02, 0x00, 0x00, 0x00, 0x02 };
                    if (!cls_mvk_funkt.send_read_request_bytearry(send_soll, ref soll_data)) return false; }
                else if (rdb_swVersion_IOL == "True")
                { byte[] send_soll = new byte[] { 0x00, 0x09, 0x00, 0x0a, 0x02, 0x00, 0x00, 0x00, 0x03 };
                    if (!cls_mvk_funkt.send_read_request_bytearry(send_soll, ref soll_data)) return false; }
                else if (rdb_swVersion_Netx == "True")
                { byte[] send_soll = new byte[] { 0x00, 0x09, 0x00, 0x0a, 0x02, 0x00, 0x00, 0x00, 0x04 };
                    if (!cls_mvk_funkt.send_read_request_bytearry(send_soll, ref soll_data)) return false; }
                else if (rdb_swVersion_produkt == "True")
                { byte[] send_soll = new byte[] { 0x00, 0x09, 0x00, 0x0a, 0x02, 0x00, 0x00, 0x00, 0x00 };
                    if (!cls_mvk_funkt.send_read_request_bytearry(send_soll, ref soll_data)) return false; }
                this.step = 10;
                

                System.Text.ASCIIEncoding ascii_enc = new System.Text.ASCIIEncoding();
                // Bytes 0, 1, 2, 4 and 5 are written as decimal padded to two digits. For example,
                // bytes {2, 0, 10, 0x41, 1, 7} give "02.00.10.A.01.07". A byte of 100 or more
                // gives three digits, which lengthens the text.
                version += System.Convert.ToString(soll_data[0]).PadLeft(2, '0');
                version += "." + System.Convert.ToString(soll_data[1]).PadLeft(2, '0');
                version += "." + System.Convert.ToString(soll_data[2]).PadLeft(2, '0');
                // Byte 3 is taken as one ASCII character rather than a number, so a letter here
                // makes the numeric compare below fail.
                version += "." + ascii_enc.GetString(soll_data, 3, 1);
                version += "." + System.Convert.ToString(soll_data[4]).PadLeft(2, '0');
                version += "." + System.Convert.ToString(soll_data[5]).PadLeft(2, '0');

                // The caller's ref object is replaced by an empty ergebniss. The actual text and
                // judgement are kept in this.Ergebniss.
                result = new ergebniss() { };
                this.Ergebniss = new ergebniss() { };
                this.Ergebniss.text = version;
                // The result is judged bad unless one of the checks below proves otherwise.
                this.Ergebniss.bewertung = false;

                // The dots are dropped before the numeric compare, so "01.05.12.7.03.00" is read as
                // 1051270300 in every culture; a letter in the version leads to the text compare.
                try
                {
                    // Both bounds are inclusive. An empty or non-numeric bound throws here as
                    // well, which also sends the check to the text compare.
                    double min = Convert.ToDouble(txt_soll_min.Replace(".", ""));
                    double max = Convert.ToDouble(txt_soll_max.Replace(".", ""));
                    double result_value = Convert.ToDouble(version.Replace(".", ""));
                    if (result_value >= min && result_value <= max) this.Ergebniss.bewertung = true;
                }   
                catch { if (version == txt_soll_min || version == txt_soll_max) this.Ergebniss.bewertung = true; }

                // true only means the test ran. Whether the module passed is carried in
                // this.Ergebniss.bewertung.
                return true;
            }
            catch
            {  this.step = 99; return false;}
        }
        #endregion Funktion:prf_014_Plasma_SW_Version

        #region Funktion:prf_015_Plasma_CPUIdent
        /// <summary>
        /// Initializierung der Funktion
        /// <para>zum Editor hinzufügen</para> 
        /// </summary>
        public bool prf_015_Plasma_CPUIdent_init()
        {
            // typ 15 marks this step as the CPU-ident function. As with 014, a Name that already
            // exists is kept.
            typ = 15;
            if (Name == null) Name = "015_Plasma_CPUIdent";
            // The editor is built before the parameters so that the saved values land in the newly
            // created controls.
            prf_015_Plasma_CPUIdent_editor_init();
            prf_015_Plasma_CPUIdent_parameter();
            return true;
        }
        private void prf_015_Plasma_CPUIdent_parameter()
        {

            // The rules match the 014 loader: exact name match, null values skipped, later
            // duplicates win, and only "True" checks a radio button.
            if (prf_parameter_lst == null) return;
            for (int s = 0; s < prf_parameter_lst.Count; s++)
            {
                if (prf_parameter_lst[s].name == "txt_cpuident_ip" && prf_parameter_lst[s].value_0 != null) txt_cpuident_ip.Text = prf_parameter_lst[s].value_0;
                else if (prf_parameter_lst[s].name == "rdb_cpuident_fdob" && prf_parameter_lst[s].value_0 != null) 
                    if (prf_parameter_lst[s].value_0 == "True") rdb_cpuident_fdob.Checked = true; 
                    else rdb_cpuident_fdob.Checked = false ;
                else if (prf_parameter_lst[s].name == "rdb_cpuident_fdoa" && prf_parameter_lst[s].value_0 != null) 
                    if (prf_parameter_lst[s].value_0 == "True") rdb_cpuident_fdoa.Checked = true; 
                    else rdb_cpuident_fdoa.Checked = false ;
                else if (prf_parameter_lst[s].name == "rdb_cpuident_fheada" && prf_parameter_lst[s].value_0 != null) 
                    if (prf_parameter_lst[s].value_0 == "True") rdb_cpuident_fheada.Checked = true; 
                    else rdb_cpuident_fheada.Checked = false;
                else if (prf_parameter_lst[s].name == "rdb_cpuident_fheadb" && prf_parameter_lst[s].value_0 != null) 
                    if (prf_parameter_lst[s].value_0 == "True") rdb_cpuident_fheadb.Checked = true; 
                    else rdb_cpuident_fheadb.Checked = false;
                else if (prf_parameter_lst[s].name == "rdb_cpuident_IOL" && prf_parameter_lst[s].value_0 != null) 
                    if (prf_parameter_lst[s].value_0 == "True") rdb_cpuident_IOL.Checked = true; 
                    else rdb_cpuident_IOL.Checked = false;
            }
        }
        private void prf_015_Plasma_CPUIdent_editor_init()
        {

                    // A new grp_parameter replaces any earlier one. It receives only the IP box,
                    // its label and the five radio buttons.
                    grp_parameter = new System.Windows.Forms.GroupBox();
                    this.lbl_cpuident_ip = new System.Windows.Forms.Label();
                    this.txt_cpuident_ip = new System.Windows.Forms.TextBox();
                    this.rdb_cpuident_IOL = new System.Windows.Forms.RadioButton();
                    this.rdb_cpuident_fheadb = new System.Windows.Forms.RadioButton();
                    this.rdb_cpuident_fheada = new System.Windows.Forms.RadioButton();
                    this.rdb_cpuident_fdoa = new System.Windows.Forms.RadioButton();
                    this.txt_soll_max = new System.Windows.Forms.TextBox();
                    this.lbl_cpuident_min = new System.Windows.Forms.Label();
                    this.txt_soll_min = new System.Windows.Forms.TextBox();
                    this.lbl_cpuident_max = new System.Windows.Forms.Label();
                    this.rdb_cpuident_fdob = new System.Windows.Forms.RadioButton();

                    // 
                    // grp_parameter
                    // 
                    this.grp_parameter.Controls.Add(this.rdb_cpuident_fdob);
                    // Being in the same container makes the five CPU-ident radio buttons one
                    // exclusive group.
                    this.grp_parameter.Controls.Add(this.rdb_cpuident_fdoa);
                    this.grp_parameter.Controls.Add(this.rdb_cpuident_fheada);
                    this.grp_parameter.Controls.Add(this.rdb_cpuident_fheadb);
                    this.grp_parameter.Controls.Add(this.rdb_cpuident_IOL);
                    this.grp_parameter.Controls.Add(this.txt_cpuident_ip);
                    this.grp_parameter.Controls.Add(this.lbl_cpuident_ip);
        // The group's Name, "grp_plaasma_cpu_ident", is used as written. Its Text is the title
        // shown in the editor.
        grp_parameter.Location = new System.Drawing.Point(6, 189);
        grp_parameter.Name = "grp_plaasma_cpu_ident";
        grp_parameter.Size = new System.Drawing.Size(495, 223);
        grp_parameter.TabIndex = 46;
        grp_parameter.TabStop = false;
        grp_parameter.Text = "015-Plasma CPU-Ident";
        // 
        // rdb_cpuident_fdoa
        // 
        this.rdb_cpuident_fdoa.AutoSize = true;
        // On screen the row at y=83 runs IOL (x=37), FHEAD-A (91), FHEAD-B (180), FDO-A (277),
        // FDO-B (357).
        this.rdb_cpuident_fdoa.Location = new System.Drawing.Point(277, 83);
        this.rdb_cpuident_fdoa.Name = "rdb_cpuident_fdoa";
        this.rdb_cpuident_fdoa.Size = new System.Drawing.Size(57, 17);
        this.rdb_cpuident_fdoa.TabIndex = 65;
        this.rdb_cpuident_fdoa.TabStop = true;
        this.rdb_cpuident_fdoa.Text = "FDO-A";
        this.rdb_cpuident_fdoa.UseVisualStyleBackColor = true;
        // 
        // rdb_cpuident_fheada
        // 
        this.rdb_cpuident_fheada.AutoSize = true;
        this.rdb_cpuident_fheada.Location = new System.Drawing.Point(91, 83);
        this.rdb_cpuident_fheada.Name = "rdb_cpuident_fheada";
        this.rdb_cpuident_fheada.Size = new System.Drawing.Size(71, 17);
        this.rdb_cpuident_fheada.TabIndex = 64;
        this.rdb_cpuident_fheada.TabStop = true;
        this.rdb_cpuident_fheada.Text = "FHEAD-A";
        this.rdb_cpuident_fheada.UseVisualStyleBackColor = true;
        // 
        // rdb_cpuident_fheadb
        // 
        this.rdb_cpuident_fheadb.AutoSize = true;
        this.rdb_cpuident_fheadb.Location = new System.Drawing.Point(180, 83);
        this.rdb_cpuident_fheadb.Name = "rdb_cpuident_fheadb";
        this.rdb_cpuident_fheadb.Size = new System.Drawing.Size(71, 17);
        this.rdb_cpuident_fheadb.TabIndex = 63;
        this.rdb_cpuident_fheadb.TabStop = true;
        this.rdb_cpuident_fheadb.Text = "FHEAD-B";
        this.rdb_cpuident_fheadb.UseVisualStyleBackColor = true;
        // 
        // rdb_cpuident_IOL
        // 
        this.rdb_cpuident_IOL.AutoSize = true;
        this.rdb_cpuident_IOL.Location = new System.Drawing.Point(37, 83);
        this.rdb_cpuident_IOL.Name = "rdb_cpuident_IOL";
        this.rdb_cpuident_IOL.Size = new System.Drawing.Size(42, 17);
        this.rdb_cpuident_IOL.TabIndex = 62;
        this.rdb_cpuident_IOL.TabStop = true;
        this.rdb_cpuident_IOL.Text = "IOL";
        this.rdb_cpuident_IOL.UseVisualStyleBackColor = true;
        // 
        // txt_cpuident_ip
        // 
        this.txt_cpuident_ip.Location = new System.Drawing.Point(130, 28);
        this.txt_cpuident_ip.Name = "txt_cpuident_ip";
        this.txt_cpuident_ip.Size = new System.Drawing.Size(100, 20);
        this.txt_cpuident_ip.TabIndex = 34;
        // 
        // lbl_cpuident_ip
        // 
        this.lbl_cpuident_ip.AutoSize = true;
        this.lbl_cpuident_ip.Location = new System.Drawing.Point(34, 31);
        this.lbl_cpuident_ip.Name = "lbl_cpuident_ip";
        this.lbl_cpuident_ip.Size = new System.Drawing.Size(90, 13);
        this.lbl_cpuident_ip.TabIndex = 33;
        this.lbl_cpuident_ip.Text = "Modul IP-Adresse";
        // 
        // rdb_cpuident_fdob
        // 
        this.rdb_cpuident_fdob.AutoSize = true;
        this.rdb_cpuident_fdob.Location = new System.Drawing.Point(357, 83);
        this.rdb_cpuident_fdob.Name = "rdb_cpuident_fdob";
        this.rdb_cpuident_fdob.Size = new System.Drawing.Size(57, 17);
        this.rdb_cpuident_fdob.TabIndex = 70;
        this.rdb_cpuident_fdob.TabStop = true;
        this.rdb_cpuident_fdob.Text = "FDO-B";
        this.rdb_cpuident_fdob.UseVisualStyleBackColor = true;
        // As in 014, the description is filled on MouseDown of btn_ok, and only when that button
        // exists.
        if (btn_ok != null) btn_ok.MouseDown += make_015_beschreibung;
        }
        /// <summary>
        /// Test-Beschreibung erstellen
        /// </summary>
        private void make_015_beschreibung(Object sender, EventArgs e)
        {
                // Only an empty description is filled. The sentence is picked in the order FDO-B,
                // FDO-A, IOL, FHEAD-A, FHEAD-B, which differs from the order in which the request
                // is chosen.
                if (txt_Beschreibung.Text == "")
                {
                    if (rdb_cpuident_fdob.Checked) txt_Beschreibung.Text = "F-DO-B CPU-Ident lesen und vergleichen";
                    else if (rdb_cpuident_fdoa.Checked) txt_Beschreibung.Text = "F-DO-A CPU-Ident lesen und vergleichen";
                    else if (rdb_cpuident_IOL.Checked) txt_Beschreibung.Text = "IO-Link CPU-Ident lesen und vergleichen";
                    else if (rdb_cpuident_fheada.Checked) txt_Beschreibung.Text = "F-Head-A CPU-Ident lesen und vergleichen";
                    else if (rdb_cpuident_fheadb.Checked) txt_Beschreibung.Text = "F-Head-B CPU-Ident lesen und vergleichen";
                }
        }


        /// <summary>
        /// Ausführung der Funktion
        /// </summary>
        /// <param name="result"> 
        /// <para>.txt_text    = Ergebnis-Wert</para> 
        /// <para>.bewerungung = Bewertung (Gut/Schlecht) des Ergebnis-Wert</para> 
        /// </param>
        public bool prf_015_Plasma_CPUIdent_make(ref prf_funktionen.ergebniss result)
        {
            try
            {
                // No range parameters are read, so step moves straight from 0 to 3.
                this.step = 0;

                this.step = 3;
                string rdb_cpuident_fdob = "";
                string rdb_cpuident_fdoa = "";
                string rdb_cpuident_fheada = "";
                string rdb_cpuident_fheadb = "";
                string rdb_cpuident_IOL = "";
                string txt_cpuident_ip = "";
                // Any missing parameter returns false with step 3, before a connection is looked
                // up.
                if (!get_parameter_value("rdb_cpuident_fdob", ref rdb_cpuident_fdob)
                 || !get_parameter_value("rdb_cpuident_fdoa", ref rdb_cpuident_fdoa)
                 || !get_parameter_value("rdb_cpuident_fheada", ref rdb_cpuident_fheada)
                 || !get_parameter_value("rdb_cpuident_fheadb", ref rdb_cpuident_fheadb)
                 || !get_parameter_value("txt_cpuident_ip", ref txt_cpuident_ip)
                 || !get_parameter_value("rdb_cpuident_IOL", ref rdb_cpuident_IOL)) { return false; }
                this.step = 7;
                // The connection is cached as in 014. The IP parameter is used only when no
                // connection is cached yet.
                if (cls_mvk_funkt == null)
                {int i = -99; lst_mvk_find(txt_cpuident_ip, ref i);cls_mvk_funkt = ablauf_Infos.lst_cls_Mvk[i];}
                this.step = 8;

                string result_value = "";
                // The requests differ only in the last byte, which is chosen by the selection.
                // They are tested in the order FDO-B, FDO-A, FHEAD-A, FHEAD-B, IOL. If none is
                // "True", result_value stays empty and the result is just "0x".
                if (rdb_cpuident_fdob == "True")
                { byte[] send_soll = new byte[] { 0x00, 0x09, 0x00, 0x0a, 0x0b, 0x00, 0x00, 0x00, 0x05 };
                    // A failed request returns false with step 8, and this.Ergebniss is left
                    // unchanged.
                    if (!cls_mvk_funkt.send_read_request_byteStr_swap(send_soll, ref result_value)) return false; }
                else if (rdb_cpuident_fdoa == "True")
                { byte[] send_soll = new byte[] { 0x00, 0x09, 0x00, 0x0a, 0x0b, 0x00, 0x00, 0x00, 0x04 };
                    if (!cls_mvk_funkt.send_read_request_byteStr_swap(send_soll, ref result_value)) return false; }
                else if (rdb_cpuident_fheada == "True")
                { byte[] send_soll = new byte[] { 0x00, 0x09, 0x00, 0x0a, 0x0b, 0x00, 0x00, 0x00, 0x02 };
                    if (!cls_mvk_funkt.send_read_request_byteStr_swap(send_soll, ref result_value)) return false; }
                else if (rdb_cpuident_fheadb == "True")
                { byte[] send_soll = new byte[] { 0x00, 0x09, 0x00, 0x0a, 0x0b, 0x00, 0x00, 0x00, 0x03 };
                    if (!cls_mvk_funkt.send_read_request_byteStr_swap(send_soll, ref result_value)) return false; }
                else if (rdb_cpuident_IOL == "True")
                { byte[] send_soll = new byte[] { 0x00, 0x09, 0x00, 0x0a, 0x0b, 0x00, 0x00, 0x00, 0x01 };
                    if (!cls_mvk_funkt.send_read_request_byteStr_swap(send_soll, ref result_value)) return false; }
                this.step = 10;


                // The caller's ref object is replaced by an empty one, and the values go to
                // this.Ergebniss.
                result = new ergebniss() { };
                this.Ergebniss = new ergebniss() { };
                // Any '-' separators in the returned string are removed, so "12-AB-34" becomes
                // "0x12AB34".
                this.Ergebniss.text = "0x" + result_value.Replace("-", string.Empty) ;
                // No comparison is made, so every completed read counts as good. Only a missing
                // parameter, a failed request or an exception gives a false return.
                this.Ergebniss.bewertung = true;

                return true;
            }
            catch
            {  this.step = 99; return false;}
        }
        #endregion Funktion:prf_015_Plasma_CPUIdent


        #region Funktion:prf_016_Plasma_Temperatur
        /// <summary>
        /// Initializierung der Funktion
        /// <para>zum Editor hinzufügen</para> 
        /// </summary>
        public bool prf_016_Plasma_Temperatur_init()
        {
            // typ 16 marks this step as the temperature function, and an existing Name is kept.
            typ = 16;
            if (Name == null) Name = "016_Plasma_Temperatur";
            // The editor is built before the saved values are written into its controls.
            prf_016_Plasma_Temperatur_editor_init();
            prf_016_Plasma_Temperatur_parameter();
            return true;
        }
        private void prf_016_Plasma_Temperatur_parameter()
        {

            // The IP and both bounds are written to the Text of their controls as stored. A radio
            // button is checked only for the exact value "True", null values are skipped, and
            // later duplicates win.
            if (prf_parameter_lst == null) return;
            for (int s = 0; s < prf_parameter_lst.Count; s++)
            {
                if (prf_parameter_lst[s].name == "txt_temp_ip" && prf_parameter_lst[s].value_0 != null) txt_temp_ip.Text = prf_parameter_lst[s].value_0;
                else if (prf_parameter_lst[s].name == "num_soll_min" && prf_parameter_lst[s].value_0 != null) num_soll_min.Text = prf_parameter_lst[s].value_0;
                else if (prf_parameter_lst[s].name == "num_soll_max" && prf_parameter_lst[s].value_0 != null) num_soll_max.Text = prf_parameter_lst[s].value_0;
                else if (prf_parameter_lst[s].name == "rdb_temp_fdoa" && prf_parameter_lst[s].value_0 != null) 
                    if (prf_parameter_lst[s].value_0 == "True") rdb_temp_fdoa.Checked = true; 
                    else rdb_temp_fdoa.Checked = false;
                else if (prf_parameter_lst[s].name == "rdb_temp_fdob" && prf_parameter_lst[s].value_0 != null) 
                    if (prf_parameter_lst[s].value_0 == "True") rdb_temp_fdob.Checked = true; 
                    else rdb_temp_fdob.Checked = false;
                else if (prf_parameter_lst[s].name == "rdb_temp_fheada" && prf_parameter_lst[s].value_0 != null) 
                    if (prf_parameter_lst[s].value_0 == "True") rdb_temp_fheada.Checked = true; 
                    else rdb_temp_fheada.Checked = false;
                else if (prf_parameter_lst[s].name == "rdb_temp_fheadb" && prf_parameter_lst[s].value_0 != null) 
                    if (prf_parameter_lst[s].value_0 == "True") rdb_temp_fheadb.Checked = true; 
                    else rdb_temp_fheadb.Checked = false;
            }
        }
        #endregion
    }
}
