/*
 * Runs test step 012, which clears one crosspoint of the switching matrix between two X pins over
 * a Y rail. Init sets typ and a default Name, builds the editor with two pin combos and a Y combo,
 * and then restores saved selections from prf_parameter_lst. The make method reads the three
 * values back by control name, resolves the Y rail and pin numbers through dev_matrix, and calls
 * set_port with false. The result always passes once set_port returns, because nothing is read
 * back from the device.
 */
using Prüfsystem.Geräteklassen;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Prüfsystem.Prueffunktionen.Funktionen
{


    public partial class prf_funktionen
    {

        /// <summary>
        /// The order matters: the parameter pass selects entries in combos that the editor init
        /// creates and fills, so calling it first would hit null controls.
        /// </summary>
        public bool prf_012_matrix_clr_cross_init()
        {
            typ = 12;
            if (Name == null) Name = "012_matrix_clr_crosspoint";
            prf_012_matrix_clr_cross_editor_init();
            prf_012_matrix_clr_cross_parameter();
            return true;
        }


        private void prf_012_matrix_clr_cross_parameter()
        {
            // With no saved list the combos keep no selection.
            if (prf_parameter_lst == null) return;
            // Items.Add returns the index of the appended entry, so each ternary selects either
            // the found index or the new one. A repeated parameter name simply overrides the
            // earlier selection.
            for (int i = 0; i < prf_parameter_lst.Count; i++)
            {
                // A saved value that matches no entry (a Y rail of the other matrix variant, a pin
                // name no longer listed) is added to the list, so it is kept and saved again.
                if (prf_parameter_lst[i].name == "cmb_matrix_1_y" && prf_parameter_lst[i].value_0 != null) cmb_012_matrix_1_y.SelectedIndex = cmb_012_matrix_1_y.FindStringExact(prf_parameter_lst[i].value_0) == -1 ? cmb_012_matrix_1_y.Items.Add(prf_parameter_lst[i].value_0) : cmb_012_matrix_1_y.FindStringExact(prf_parameter_lst[i].value_0);
                else if (prf_parameter_lst[i].name == "cmb_matrix_1_x2" && prf_parameter_lst[i].value_0 != null) cmb_012_matrix_1_x2.SelectedIndex = cmb_012_matrix_1_x2.FindStringExact(prf_parameter_lst[i].value_0) == -1 ? cmb_012_matrix_1_x2.Items.Add(prf_parameter_lst[i].value_0) : cmb_012_matrix_1_x2.FindStringExact(prf_parameter_lst[i].value_0);
                else if (prf_parameter_lst[i].name == "cmb_matrix_1_x1" && prf_parameter_lst[i].value_0 != null) cmb_012_matrix_1_x1.SelectedIndex = cmb_012_matrix_1_x1.FindStringExact(prf_parameter_lst[i].value_0) == -1 ? cmb_012_matrix_1_x1.Items.Add(prf_parameter_lst[i].value_0) : cmb_012_matrix_1_x1.FindStringExact(prf_parameter_lst[i].value_0);
            }
        }

        private void prf_012_matrix_clr_cross_editor_init()
        {
            // Every call builds fresh controls and replaces grp_parameter, so earlier editor
            // controls are no longer referenced by these fields.
            grp_parameter = new GroupBox();
            cmb_012_matrix_1_x1 = new ComboBox();
            cmb_012_matrix_1_x2 = new ComboBox();
            cmb_012_matrix_1_y = new ComboBox();
            lbl_012_matrix1 = new Label();
            lbl_012_matrix1_2 = new Label();
            lbl_012_matrix1_3 = new Label();
            grp_parameter.Controls.Add(lbl_012_matrix1_3);
            grp_parameter.Controls.Add(lbl_012_matrix1_2);
            grp_parameter.Controls.Add(lbl_012_matrix1);
            grp_parameter.Controls.Add(cmb_012_matrix_1_y);
            grp_parameter.Controls.Add(cmb_012_matrix_1_x2);
            grp_parameter.Controls.Add(cmb_012_matrix_1_x1);
            cmb_012_matrix_1_x1.FormattingEnabled = true;
            cmb_012_matrix_1_x1.Location = new Point(111, 122);
            // The Name strings of the three combos are the same keys used in prf_parameter_lst and
            // get_parameter_value, so they must be kept in step.
            cmb_012_matrix_1_x1.Name = "cmb_matrix_1_x1";
            cmb_012_matrix_1_x1.Size = new Size(108, 21);
            cmb_012_matrix_1_x1.TabIndex = 7;
            cmb_012_matrix_1_x2.FormattingEnabled = true;
            cmb_012_matrix_1_x2.Location = new Point(262, 122);
            cmb_012_matrix_1_x2.Name = "cmb_matrix_1_x2";
            cmb_012_matrix_1_x2.Size = new Size(108, 21);
            cmb_012_matrix_1_x2.TabIndex = 8;
            cmb_012_matrix_1_y.FormattingEnabled = true;
            cmb_012_matrix_1_y.Location = new Point(423, 122);
            cmb_012_matrix_1_y.Name = "cmb_matrix_1_y";
            cmb_012_matrix_1_y.Size = new Size(55, 21);
            cmb_012_matrix_1_y.TabIndex = 9;
            lbl_012_matrix1.AutoSize = true;
            lbl_012_matrix1.Location = new Point(13, 125);
            lbl_012_matrix1.Name = "lbl_matrix1";
            lbl_012_matrix1.Size = new Size(92, 13);
            lbl_012_matrix1.TabIndex = 10;
            lbl_012_matrix1.Text = "Matrix Verbindung";
            lbl_012_matrix1_2.AutoSize = true;
            lbl_012_matrix1_2.Location = new Point(225, 125);
            lbl_012_matrix1_2.Name = "lbl_matrix1_2";
            lbl_012_matrix1_2.Size = new Size(31, 13);
            lbl_012_matrix1_2.TabIndex = 11;
            lbl_012_matrix1_2.Text = "<---->";
            lbl_012_matrix1_3.AutoSize = true;
            lbl_012_matrix1_3.Location = new Point(400, 125);
            lbl_012_matrix1_3.Name = "lbl_matrix1_3";
            lbl_012_matrix1_3.Size = new Size(17, 13);
            lbl_012_matrix1_3.TabIndex = 12;
            lbl_012_matrix1_3.Text = "Y:";

            // The lists must be filled here because the parameter pass that follows selects by
            // exact text.
            fuelle_matrix_default_012();
            // MouseDown fires before Click, so the description reflects the selections at the
            // moment the OK button is pressed.
            if(btn_ok!= null) btn_ok.MouseDown += new MouseEventHandler(make_012_beschreibung);
        }

        private void make_012_beschreibung(object sender, MouseEventArgs e)
        {
            // An empty combo text, such as a Y rail not yet chosen, still produces the sentence
            // with a blank in its place.
            txt_Beschreibung.Text = "Clear Crosspoint: " + cmb_012_matrix_1_x1.Text + " <--> " + cmb_012_matrix_1_x2.Text + " über Y-Schiene: " + cmb_012_matrix_1_y.Text;
        }

        private void fuelle_matrix_default_012()
        {
            // Both X combos get the same pin-name list from a new matrix_pin, so any pin can be
            // paired with any other.
            matrix_pin matrix_akt = new matrix_pin();
            cmb_012_matrix_1_x1.Items.AddRange(matrix_akt.pin_bezeichnungen.ToArray());
            cmb_012_matrix_1_x2.Items.AddRange(matrix_akt.pin_bezeichnungen.ToArray());
            // "auto" is always the first Y entry. The numbered Y rails depend on the matrix
            // variant: 1..8 for valdalio_3, 1..16 for valdalio_2. With both flags set the numbers
            // appear twice, and FindStringExact picks the first match.
            cmb_012_matrix_1_y.Items.Add("auto");
            if (ablauf_Infos.valdalio_3)
            {
                for (int i = 1; i <= 8; i++)
                {
                    cmb_012_matrix_1_y.Items.Add(i.ToString());
                }
            }

            if (ablauf_Infos.valdalio_2)
            {
                for (int i = 1; i <= 16; i++)
                {
                    cmb_012_matrix_1_y.Items.Add(i.ToString());
                }
            }
            
        }

        /// <summary>
        /// Returns false only when a parameter is missing or an exception occurs. Otherwise
        /// Ergebniss gets value 0 and bewertung true.
        /// </summary>
        public bool prf_012_matrix_clr_cross_make(ref ergebniss result)
        {
            try
            {
                step = 0;
                string y = "";
                string port_1 = "";
                string port_2 = "";

                step = 1;
                if (!get_parameter_value("cmb_matrix_1_y", ref y)) return false;
                if (!get_parameter_value("cmb_matrix_1_x2", ref port_2)) return false;
                if (!get_parameter_value("cmb_matrix_1_x1", ref port_1)) return false;

                step = 3;
                // "auto" uses dev_matrix.free_y. Any other text is parsed, so "5" gives rail 5.
                // Text that is not a number throws a FormatException and ends at step 99.
                int y_port = dev_matrix.free_y;
                if (y != "auto") y_port = Convert.ToInt16(y);

                step = 4;
                // Both pin names are mapped to X pin numbers by get_x_pin before being passed with
                // the Y rail to set_port.
                dev_matrix.set_port(y_port, dev_matrix.get_x_pin(port_1), dev_matrix.get_x_pin(port_2), false);
                step = 10;
                result = new ergebniss();
                Ergebniss = new ergebniss();
                Ergebniss.value = 0;
                Ergebniss.bewertung = true;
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
