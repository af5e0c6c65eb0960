/*
 * Test step 22 reads the system status of a plasma module. Init builds the editor group (adapter
 * list, MAC, module IP) and then writes the saved parameters into those controls; OK's MouseDown
 * fills an empty description. Make reads the same three values back from the parameter list by
 * key, gets a module object from the shared list or makes one, opens the chosen adapter, assigns
 * the IP by MAC and sends one fixed read request. The reply text becomes the result, and the
 * module is added to the shared list, where later steps can find it by IP.
 */
using System;
using System.Windows.Forms;
using Prüfsystem.Geräteklassen;

namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        #region Funktion:prf_022_Plasma_SysStatus
        /// <summary>
        /// Initializierung der Funktion
        /// <para>zum Editor hinzufügen</para> 
        /// </summary>
        public bool prf_022_Plasma_SysStatus_init()
        {
            // Sets the type number, and the default name only when none is set yet, so a loaded
            // name is kept.
            typ = 22;
            if (Name == null) Name = "022_Plasma_SysStatus";
            // The editor must be built before the parameters are copied in, because the parameter
            // method writes into the controls made here; in the other order those fields would
            // still be unset.
            prf_022_Plasma_SysStatus_editor_init();
            prf_022_Plasma_SysStatus_parameter();
            return true;
        }
        /// <summary>
        /// Copies the saved MAC, module IP and adapter into the editor. An adapter no longer in the
        /// list is added, so the saved choice stays selected and is saved again as it was.
        /// </summary>
        private void prf_022_Plasma_SysStatus_parameter()
        {
            // A step without saved parameters keeps the empty controls just built.
            if (prf_parameter_lst == null) return;
            for (int s = 0; s < prf_parameter_lst.Count; s++)
            {
                // Each entry is matched by its key, which equals the Name given to the control in
                // the editor. An entry with a null value leaves its control unchanged, and if a
                // key appears twice the later entry wins.
                if (prf_parameter_lst[s].name == "txt_022_mac_adresse" && prf_parameter_lst[s].value_0 != null) txt_022_mac_adresse.Text = prf_parameter_lst[s].value_0;
                else if (prf_parameter_lst[s].name == "txt_022_modul_ip" && prf_parameter_lst[s].value_0 != null) txt_022_modul_ip.Text = prf_parameter_lst[s].value_0;
                else if (prf_parameter_lst[s].name == "cmb_022_netzwerkadapter" && prf_parameter_lst[s].value_0 != null)
                {
                    // FindStringExact gives -1 when no item has exactly this text, and Items.Add
                    // returns the index of the item it appends, so idx is a valid index either
                    // way.
                    int idx = cmb_022_netzwerkadapter.FindStringExact(prf_parameter_lst[s].value_0);
                    if (idx == -1) idx = cmb_022_netzwerkadapter.Items.Add(prf_parameter_lst[s].value_0);
                    cmb_022_netzwerkadapter.SelectedIndex = idx;
                }
            }
        }
        /// <summary>
        /// Builds the editor and fills the adapter list from the mvk helper as step 011 does.
        /// </summary>
        private void prf_022_Plasma_SysStatus_editor_init()
        {
            // Each call makes a new group and new controls and assigns them to the class fields,
            // so the fields point at the controls of the editor built last.
            this.grp_parameter = new GroupBox();
            this.lbl_022_mac_adresse = new Label();
            this.txt_022_mac_adresse = new TextBox();
            this.txt_022_modul_ip = new TextBox();
            this.lbl_022_modul_ip = new Label();
            this.lbl_022_Netzwerkadapter = new Label();
            this.cmb_022_netzwerkadapter = new ComboBox();
            this.grp_parameter.Controls.Add(this.txt_022_modul_ip);
            this.grp_parameter.Controls.Add(this.lbl_022_modul_ip);
            this.grp_parameter.Controls.Add(this.lbl_022_Netzwerkadapter);
            this.grp_parameter.Controls.Add(this.cmb_022_netzwerkadapter);
            this.grp_parameter.Controls.Add(this.txt_022_mac_adresse);
            this.grp_parameter.Controls.Add(this.lbl_022_mac_adresse);
            this.grp_parameter.Location = new System.Drawing.Point(12, 162);
            this.grp_parameter.Name = "grp_plasma_sysstatus";
            this.grp_parameter.Size = new System.Drawing.Size(495, 223);
            this.grp_parameter.TabStop = false;
            this.grp_parameter.Text = "022-Plasma Systemstatus";
            // 
            // lbl_022_mac_adresse
            // 
            this.lbl_022_mac_adresse.AutoSize = true;
            this.lbl_022_mac_adresse.Location = new System.Drawing.Point(19, 79);
            this.lbl_022_mac_adresse.Name = "lbl_022_mac_adresse";
            this.lbl_022_mac_adresse.Size = new System.Drawing.Size(74, 13);
            this.lbl_022_mac_adresse.TabIndex = 0;
            this.lbl_022_mac_adresse.Text = "MAC-Adresse:";
            // 
            // txt_022_mac_adresse
            // 
            this.txt_022_mac_adresse.Location = new System.Drawing.Point(99, 76);
            this.txt_022_mac_adresse.Name = "txt_022_mac_adresse";
            this.txt_022_mac_adresse.Size = new System.Drawing.Size(100, 20);
            this.txt_022_mac_adresse.TabIndex = 28;
            // 
            // txt_022_modul_ip
            // 
            this.txt_022_modul_ip.Location = new System.Drawing.Point(277, 76);
            this.txt_022_modul_ip.Name = "txt_022_modul_ip";
            this.txt_022_modul_ip.Size = new System.Drawing.Size(100, 20);
            this.txt_022_modul_ip.TabIndex = 32;
            // 
            // lbl_022_modul_ip
            // 
            this.lbl_022_modul_ip.AutoSize = true;
            this.lbl_022_modul_ip.Location = new System.Drawing.Point(214, 79);
            this.lbl_022_modul_ip.Name = "lbl_022_modul_ip";
            this.lbl_022_modul_ip.Size = new System.Drawing.Size(58, 13);
            this.lbl_022_modul_ip.TabIndex = 31;
            this.lbl_022_modul_ip.Text = "IP-Adresse";
            // 
            // lbl_022_Netzwerkadapter
            // 
            this.lbl_022_Netzwerkadapter.AutoSize = true;
            this.lbl_022_Netzwerkadapter.Location = new System.Drawing.Point(6, 32);
            this.lbl_022_Netzwerkadapter.Name = "lbl_022_Netzwerkadapter";
            this.lbl_022_Netzwerkadapter.Size = new System.Drawing.Size(88, 13);
            this.lbl_022_Netzwerkadapter.TabIndex = 30;
            this.lbl_022_Netzwerkadapter.Text = "Netzwerkadapter";
            // 
            // cmb_022_netzwerkadapter
            // 
            this.cmb_022_netzwerkadapter.FormattingEnabled = true;
            this.cmb_022_netzwerkadapter.Location = new System.Drawing.Point(99, 29);
            this.cmb_022_netzwerkadapter.Name = "cmb_022_netzwerkadapter";
            this.cmb_022_netzwerkadapter.Size = new System.Drawing.Size(375, 21);
            this.cmb_022_netzwerkadapter.TabIndex = 29;

            // Item1 holds the adapter names, Item2 the IP addresses at the same index, and Item3
            // the count used as the loop bound.
            Tuple<string[], string[], int> adapter;
            if (cls_mvk_funkt != null)
                adapter = cls_mvk_funkt.adapternames;
            else
            {
                // Without a module object, one is made with no drivers only to read the adapter
                // list; it stays in cls_mvk_funkt until make assigns another.
                cls_mvk_funkt = new mvk(null, null);
                adapter = cls_mvk_funkt.adapternames;
            }
            // Items look like "IP: <ip> - <name>"; the run takes the adapter name from "rpcap" on.
            for (int i = 0; i < adapter.Item3; i++)
                cmb_022_netzwerkadapter.Items.Add("IP: " + adapter.Item2[i] + " - " + adapter.Item1[i]);

            // MouseDown fires before the button's Click, so the description is filled before any
            // Click handler of OK runs.
            if (btn_ok != null) btn_ok.MouseDown += make_022_beschreibung;
        }
        /// <summary>
        /// Test-Beschreibung erstellen
        /// </summary>
        private void make_022_beschreibung(Object sender, EventArgs e)
        {
            // Only an empty description is filled, so text the user typed stays; the MAC comes
            // from the editor box at the moment of the click.
            if (txt_Beschreibung.Text == "") txt_Beschreibung.Text = "Systemstatus lesen von Modul Mac: " + txt_022_mac_adresse.Text;
        }

        /// <summary>
        /// Brings the module up as step 011 does (adapter, IP by MAC), reads its system status and
        /// keeps the module for the later steps. There are no limits: a module that answered is
        /// rated good with the status bytes as text, one that did not (e.g. an unknown MAC) ends
        /// the step with false.
        /// </summary>
        public bool prf_022_Plasma_SysStatus_make(ref prf_funktionen.ergebniss result)
        {
            try
            {
                // step records how far the method got: 3 while reading parameters, 7 for the
                // module set-up, 8 for the IP and read request, 10 for the result, 99 after an
                // exception.
                this.step = 0;

                this.step = 3;
                // These locals hide the text box and combo box fields of the same names, so the
                // values used below come from the saved parameter list, not from the editor
                // controls.
                string txt_022_mac_adresse = "";
                string txt_022_modul_ip = "";
                string cmb_022_netzwerkadapter = "";
                // All three parameters are required; if any cannot be read, the method returns
                // false with step left at 3.
                if (!get_parameter_value("txt_022_mac_adresse", ref txt_022_mac_adresse)
                 || !get_parameter_value("txt_022_modul_ip", ref txt_022_modul_ip)
                 || !get_parameter_value("cmb_022_netzwerkadapter", ref cmb_022_netzwerkadapter)) { return false; }
                this.step = 7;
                // A module already known under this IP is reused, otherwise a new one is made.
                int i = -99;
                // When lst_mvk_find reports a match, it has set i to that module's position in
                // ablauf_Infos.lst_cls_Mvk.
                if (lst_mvk_find(txt_022_modul_ip, ref i)) cls_mvk_funkt = ablauf_Infos.lst_cls_Mvk[i];
                else cls_mvk_funkt = new mvk(null, new MVKPlasma(ablauf_Infos.allg));
                string[] textSplit = cmb_022_netzwerkadapter.Split(new string[] { "rpcap" }, StringSplitOptions.None);
                if (!cls_mvk_funkt.init("rpcap" + textSplit[1])) return false;
                this.step = 8;

                string status = "";
                // The IP is assigned before the read request, which is sent to the module under
                // that IP; a false from either call returns false with step left at 8.
                if (!cls_mvk_funkt.set_modul_ip(txt_022_modul_ip, txt_022_mac_adresse)) return false;
                byte[] send_soll = new byte[] { 0x00, 0x09, 0x00, 0x0a, 0x10, 0x00, 0x00, 0x00, 0x00 };
                if (!cls_mvk_funkt.send_read_request_byteStr(send_soll, ref status)) return false;
                this.step = 10;

                // result only gets a new empty ergebniss; the status text and the good rating are
                // stored in this.Ergebniss.
                result = new ergebniss() { };
                this.Ergebniss = new ergebniss() { };
                this.Ergebniss.text = status;
                this.Ergebniss.bewertung = true;
                // The module is registered only after a successful read, so a step that failed
                // earlier adds nothing to the list.
                add_lst_mvk(cls_mvk_funkt);
                return true;
            }
            catch
            { this.step = 99; return false; }
        }
        #endregion Funktion:prf_022_Plasma_SysStatus
    }
}
