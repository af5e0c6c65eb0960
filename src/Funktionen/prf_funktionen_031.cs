/*
 * Runs test step 031, which pings an IP address taken from the saved parameters and passes when
 * the reply status is Success. Init sets typ and a default Name, builds a one-textbox editor and
 * restores the address. The make method sends one echo request with a 1000 ms timeout and puts the
 * reply status into Ergebniss.
 */
using System;
using System.Windows.Forms;

namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        /// <summary>
        /// The editor must be built before the parameter pass writes the saved address into
        /// txt_ping_ip.
        /// </summary>
        public bool prf_031_Ping_init()
        {
            typ = 31;
            if (Name == null) Name = "031_Ping";
            prf_031_Ping_editor_init();
            prf_031_Ping_parameter();

            return true;
        }

        private void prf_031_Ping_parameter()
        {
            if (prf_parameter_lst == null) return;
            for (int i = 0; i < prf_parameter_lst.Count; i++)
            {
                if (prf_parameter_lst[i].name == "txt_ping_ip" && prf_parameter_lst[i].value_0 != null) txt_ping_ip.Text = prf_parameter_lst[i].value_0;
            }
        }

        private void prf_031_Ping_editor_init()
        {
            grp_parameter = new GroupBox();
            txt_ping_ip = new TextBox();
            lbl_ping_ip = new Label();
            grp_parameter.Controls.Add(txt_ping_ip);
            grp_parameter.Controls.Add(lbl_ping_ip);
            grp_parameter.Location = new System.Drawing.Point(12, 162);
            grp_parameter.Name = "grp_ping";
            grp_parameter.Size = new System.Drawing.Size(495, 223);
            grp_parameter.TabIndex = 45;
            grp_parameter.TabStop = false;
            grp_parameter.Text = "031-Ping";
            txt_ping_ip.Location = new System.Drawing.Point(130, 28);
            txt_ping_ip.Name = "txt_ping_ip";
            txt_ping_ip.Size = new System.Drawing.Size(100, 20);
            txt_ping_ip.TabIndex = 34;
            lbl_ping_ip.AutoSize = true;
            lbl_ping_ip.Location = new System.Drawing.Point(34, 31);
            lbl_ping_ip.Name = "lbl_ping_ip";
            lbl_ping_ip.Size = new System.Drawing.Size(90, 13);
            lbl_ping_ip.TabIndex = 33;
            lbl_ping_ip.Text = "Ping IP-Adresse";

            // MouseDown fires before Click, so the description shows the address as it was when OK
            // was pressed.
            if (btn_ok != null)  btn_ok.MouseDown += new MouseEventHandler(make_031_beschreibung);
        }

        private void make_031_beschreibung(object sender, EventArgs e)
        {
            txt_Beschreibung.Text = "Sende Ping an: " + txt_ping_ip.Text;
        }

        /// <summary>
        /// Returns false only when the parameter is missing or an exception escapes the outer try.
        /// An exception from Ping.Send is caught with step 9, and the method still returns true
        /// with a fresh Ergebniss whose text is not set.
        /// </summary>
        public bool prf_031_Ping_make(ref ergebniss result)
        {
            try
            {
                step = 0;

                step = 3;
                string ping_ip = "";
                if (!get_parameter_value("txt_ping_ip", ref ping_ip)) return false;

                step = 7;
                Ergebniss = new ergebniss();
                try
                {
                    step = 8;
                    using System.Net.NetworkInformation.Ping sender = new System.Net.NetworkInformation.Ping();
                    // A reply that does not arrive within 1000 ms yields status TimedOut rather
                    // than an exception.
                    System.Net.NetworkInformation.PingReply reply = sender.Send(ping_ip, 1000);
                    Ergebniss.text = reply.Status.ToString();
                    Ergebniss.bewertung = false;
                    // The status is compared by its enum name, so only IPStatus.Success passes.
                    if (reply.Status.ToString() == "Success") Ergebniss.bewertung = true;
                }
                catch
                {
                    step = 9;
                }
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
