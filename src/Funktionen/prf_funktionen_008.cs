/*
 * Builds the editor for a matrix crosspoint step and later carries that step out. The init method
 * creates three combo boxes, two for X pins and one for the Y rail, plus their labels. It fills
 * the lists through fuelle_matrix_default and hooks the OK button so the description text is
 * rebuilt from the current selections. The make method reads the saved values under the combo
 * boxes' Name strings, resolves the Y rail and calls set_port on dev_matrix, recording its
 * progress in step.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using Prüfsystem.Geräteklassen;

namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        private void prf_008_matrix_set_cross_editor_init()
        {
            // A new GroupBox replaces whatever grp_parameter held, so the editor starts with only
            // the controls added below.
            grp_parameter = new GroupBox();
            cmb_008_matrix_1_x1 = new ComboBox();
            cmb_008_matrix_1_x2 = new ComboBox();
            cmb_008_matrix_1_y = new ComboBox();
            lbl_008_matrix1 = new Label();
            lbl_008_matrix1_2 = new Label();
            lbl_008_matrix1_3 = new Label();

            this.grp_parameter.Controls.Add(this.lbl_008_matrix1_3);
            this.grp_parameter.Controls.Add(this.lbl_008_matrix1_2);
            this.grp_parameter.Controls.Add(this.lbl_008_matrix1);
            this.grp_parameter.Controls.Add(this.cmb_008_matrix_1_y);
            this.grp_parameter.Controls.Add(this.cmb_008_matrix_1_x2);
            this.grp_parameter.Controls.Add(this.cmb_008_matrix_1_x1);
         

            // 
            // cmb_matrix_1
            // 
            this.cmb_008_matrix_1_x1.FormattingEnabled = true;
            this.cmb_008_matrix_1_x1.Location = new System.Drawing.Point(111, 122);
            // The Name strings drop the 008 part of the field names. prf_008_matrix_set_cross_make
            // looks up its values under exactly these strings ("cmb_matrix_1_x1" and so on), so a
            // rename here must be matched there.
            this.cmb_008_matrix_1_x1.Name = "cmb_matrix_1_x1";
            this.cmb_008_matrix_1_x1.Size = new System.Drawing.Size(108, 21);
            this.cmb_008_matrix_1_x1.TabIndex = 7;
            // 
            // cmb_matrix_1_x2
            // 
            this.cmb_008_matrix_1_x2.FormattingEnabled = true;
            this.cmb_008_matrix_1_x2.Location = new System.Drawing.Point(262, 122);
            this.cmb_008_matrix_1_x2.Name = "cmb_matrix_1_x2";
            this.cmb_008_matrix_1_x2.Size = new System.Drawing.Size(108, 21);
            this.cmb_008_matrix_1_x2.TabIndex = 8;
            // 
            // cmb_matrix_1_y
            // 
            this.cmb_008_matrix_1_y.FormattingEnabled = true;
            this.cmb_008_matrix_1_y.Location = new System.Drawing.Point(423, 122);
            this.cmb_008_matrix_1_y.Name = "cmb_matrix_1_y";
            this.cmb_008_matrix_1_y.Size = new System.Drawing.Size(55, 21);
            this.cmb_008_matrix_1_y.TabIndex = 9;
            // 
            // lbl_matrix1
            // 
            this.lbl_008_matrix1.AutoSize = true;
            this.lbl_008_matrix1.Location = new System.Drawing.Point(13, 125);
            this.lbl_008_matrix1.Name = "lbl_matrix1";
            this.lbl_008_matrix1.Size = new System.Drawing.Size(92, 13);
            this.lbl_008_matrix1.TabIndex = 10;
            this.lbl_008_matrix1.Text = "Matrix Verbindung";
            // 
            // lbl_matrix1_2
            // 
            this.lbl_008_matrix1_2.AutoSize = true;
            this.lbl_008_matrix1_2.Location = new System.Drawing.Point(225, 125);
            this.lbl_008_matrix1_2.Name = "lbl_matrix1_2";
            this.lbl_008_matrix1_2.Size = new System.Drawing.Size(31, 13);
            this.lbl_008_matrix1_2.TabIndex = 11;
            this.lbl_008_matrix1_2.Text = "<---->";
            // 
            // lbl_matrix1_3
            // 
            this.lbl_008_matrix1_3.AutoSize = true;
            this.lbl_008_matrix1_3.Location = new System.Drawing.Point(400, 125);
            this.lbl_008_matrix1_3.Name = "lbl_matrix1_3";
            this.lbl_008_matrix1_3.Size = new System.Drawing.Size(17, 13);
            this.lbl_008_matrix1_3.TabIndex = 12;
            this.lbl_008_matrix1_3.Text = "Y:";
            // The lists are filled only after all three combo boxes exist, because the fill adds
            // items to each of them.
            fuelle_matrix_default();
            if (this.btn_ok != null)
                this.btn_ok.MouseDown += make_008_beschreibung;
        }

        private void make_008_beschreibung(object sender, EventArgs e)
        {
            // Uses the visible Text of each combo box, so with P1, P2 and auto chosen the text
            // reads "Set Crosspoint: P1 <--> P2 über Y-Schiene: auto".
            txt_Beschreibung.Text = "Set Crosspoint: " + cmb_008_matrix_1_x1.Text + " <--> " + cmb_008_matrix_1_x2.Text + $" über Y-Schiene: " + cmb_008_matrix_1_y.Text;
        }

        /// <summary>
        /// The X lists come from the pin names of a fresh matrix_pin, and the Y list always starts
        /// with "auto". For example, with only valdalio_3 set the Y list is auto, 1 to 8; with both
        /// flags set, "1" to "8" appear twice, because both loops run.
        /// </summary>
        private void fuelle_matrix_default()
        {
          
            // A local matrix_pin only supplies the pin name list. Both X boxes get the same names,
            // so any pin can be picked on either side.
            var dev_matrix_pin = new matrix_pin();
            cmb_008_matrix_1_x1.Items.AddRange(dev_matrix_pin.pin_bezeichnungen.ToArray());
            cmb_008_matrix_1_x2.Items.AddRange(dev_matrix_pin.pin_bezeichnungen.ToArray());
            cmb_008_matrix_1_y.Items.Add("auto");
            // Y-Schienen der Matrix anlegen.
            if (ablauf_Infos.valdalio_3)
            {
                for (int i = 1; i <= 8; i++)
                {
                    cmb_008_matrix_1_y.Items.Add(i.ToString());
                }
            }
            if (ablauf_Infos.valdalio_2)
            {
                for (int i = 1; i <= 16; i++)
                {
                    cmb_008_matrix_1_y.Items.Add(i.ToString());
                }
            }
        }

        /// <summary>
        /// Returns false when a parameter is missing (step stays 1) or when any call throws (step
        /// 99). On success step is 10, and Ergebniss holds value 0 with bewertung true, while the
        /// caller's result receives a fresh ergebniss with nothing set.
        /// </summary>
        public bool prf_008_matrix_set_cross_make(ref ergebniss result)
        {
            try
            {
                step = 0;
                string tmp_y = "";
                string tmp_x_2 = "";
                string tmp_x_1 = "";

                step = 1;
                // The lookups stop at the first missing key, so x1 is not read when y or x2 is
                // absent.
                if (!get_parameter_value("cmb_matrix_1_y", ref tmp_y))
                    return false;
                if (!get_parameter_value("cmb_matrix_1_x2", ref tmp_x_2))
                    return false;
                if (!get_parameter_value("cmb_matrix_1_x1", ref tmp_x_1))
                    return false;
                step = 3;

                // free_y is the default rail, and only the stored text "auto" keeps it. Any other
                // text is parsed, so "5" gives rail 5; non-numeric text throws and ends in the
                // catch with step 99.
                int y = dev_matrix.free_y;
                if (tmp_y != "auto")
                    y = Convert.ToInt16(tmp_y);
                step = 4;

                // Both X pin names are turned into device pins by get_x_pin before set_port is
                // called with rail y.
                dev_matrix.set_port(y, dev_matrix.get_x_pin(tmp_x_1), dev_matrix.get_x_pin(tmp_x_2), true);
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
