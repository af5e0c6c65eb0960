/*
 * Drives ablauf the way a host does, against a Bank that each test creates and disposes through
 * using. Tests and steps are written with Bank.Pruefung and read back by constructing ablauf from
 * b.infos, then edited, saved, exported or run. Runs go through b.Lauf and b.Starte, and their
 * outcome is read from the Bank's list views and instruments. The shared arrays hold alternating
 * parameter names and values, and Zwei builds the two-test sequence most tests start from. Failing
 * runs are checked for their error text, their row colours, and that power outputs and matrix
 * connections end switched off.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Prüfsystem.Prueffunktionen;
using Prüfsystem.Prueffunktionen.Funktionen;
using Xunit;

/// <summary>Loading, editing, saving and running a sequence through ablauf, as a host uses it.</summary>
public class AblaufTests
{
    /// <summary>
    /// Name/value pairs for a type 1 step: channel 1, current 1, 24 volts.
    /// </summary>
    static readonly string[] Versorgung = { "num_001_channel", "1", "num_001_strom", "1", "num_001_spannung", "24" };
    /// <summary>
    /// A type 9 step with limits 23 to 25. The run test expects its 24 V reading to be shown
    /// between "23 V" and "25 V".
    /// </summary>
    static readonly string[] Messe24V = { "num_009_channel", "1", "num_soll_min", "23", "num_soll_max", "25" };
    /// <summary>
    /// A type 26 step with range "10", limits 4 to 6 and no wait. With the multimeter at "5" it
    /// passes, "9" fails its limits, and null makes the step itself fail.
    /// </summary>
    static readonly string[] Multimeter5V = { "cmb_026_range", "10", "num_soll_min", "4", "num_soll_max", "6", "num_soll_wait", "0" };

    /// <summary>Sequence "Seq": test "Versorgung" (group G1: power on, measure 24 V) and test "Messung" (group G2: multimeter 5 V).</summary>
    static Bank Zwei()
    {
        var b = new Bank();
        b.Pruefung("Seq", "Versorgung", "G1", new[] { Bank.S(1, Versorgung), Bank.S(9, Messe24V) });
        b.Pruefung("Seq", "Messung", "G2", new[] { Bank.S(26, Multimeter5V) });
        // Stores the group list G1, G2 for the sequence, and get_gruppen returns it in this order.
        b.infos.FileHdl.save_config("gruppen", "Ablauf\\Seq", new[] { "G1", "G2" }, "1");
        b.multimeter.volt = "5";
        return b;
    }

    /// <summary>
    /// Returns value_0 of the first parameter with that name. First throws when the step has none,
    /// which fails the calling test.
    /// </summary>
    static string Wert(prf_funktionen f, string name) =>
        Enumerable.Range(0, f.get_parameter_count()).Select(f.get_parameter).First(p => p.name == name).value_0;

    [Fact]
    public void Loads_tests_steps_parameters_and_groups_and_lists_sequences()
    {
        using (var b = Zwei())
        {
            var abl = new ablauf(b.infos, "Seq");
            Assert.Equal(2, abl.get_pruefungen_count());
            pruefung prf = abl.get_pruefung(0);
            // Without a bewertung argument, Bank.Pruefung gives a test with bewertung_von 1, and
            // the two steps load in their written order.
            Assert.Equal(new object[] { "Versorgung", "G1", 1, 2 }, new object[] { prf.Name, prf.Gruppe, prf.bewertung_von, prf.get_funktionen_count() });
            Assert.Equal(9, prf.get_funktionen(1).typ);
            Assert.Equal("24", Wert(prf.get_funktionen(0), "num_001_spannung"));
            Assert.Equal(new[] { "G1", "G2" }, abl.get_gruppen());
            Assert.Equal(new[] { "Seq" }, abl.get_all_abläufe());

            // add_gruppe takes effect at once: a freshly loaded ablauf already sees G3 without any
            // save_ablauf call.
            Assert.True(abl.add_gruppe("G3", "Seq"));
            Assert.Equal(new[] { "G1", "G2", "G3" }, new ablauf(b.infos, "Seq").get_gruppen());
        }
    }

    [Fact]
    public void Save_makes_a_backup_then_writes_tests_steps_and_sequence()
    {
        using (var b = Zwei())
        {
            var abl = new ablauf(b.infos, "Seq");
            // After the move Messung is at index 0, so index 1 is Versorgung, which is renamed
            // before saving. The reload checks both the new order and that the renamed test kept
            // its two steps.
            abl.move_pruefung(1, 0);
            abl.get_pruefung(1).Name = "Versorgung neu";
            Assert.True(abl.save_ablauf("Seq"));
            // Exactly one Ablauf_Sicherung_*.zip must exist in b.dir after the save, so both a
            // missing backup and a second one fail.
            Assert.Single(Directory.GetFiles(b.dir, "Ablauf_Sicherung_*.zip"));

            var neu = new ablauf(b.infos, "Seq");
            Assert.Equal(new[] { "Messung", "Versorgung neu" }, new[] { neu.get_pruefung(0).Name, neu.get_pruefung(1).Name });
            Assert.Equal(2, neu.get_pruefung(1).get_funktionen_count());

            string ziel = Path.Combine(b.dir, "export.zip");
            // The exported zip must contain the sequence file under its stored name
            // ablauf_Seq.shsw.
            abl.export_ablauf(ziel);
            using (var zip = System.IO.Compression.ZipFile.OpenRead(ziel))
                Assert.Contains(zip.Entries, e => e.Name == "ablauf_Seq.shsw");
        }
    }

    [Fact]
    public void Editor_view_lists_tests_and_steps_and_sets_all_active()
    {
        using (var b = Zwei())
        {
            var abl = new ablauf(b.infos, "Seq");
            // With false, the view has one row per test. Row 0 shows the title "1 - Versorgung -
            // BVersorgung", then "23" and "25" (the Messe24V limits of step 1, the step
            // bewertung_von names), then the keys "P1F1" and "P1".
            abl.Pruefablauf_spz_editor(b.pruefungen, false);
            Assert.Equal(2, b.pruefungen.Items.Count);
            ListViewItem zeile = b.pruefungen.Items[0];
            Assert.Equal(new[] { "1 - Versorgung - BVersorgung", "23", "25", "P1F1", "P1" }, zeile.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(5).Select(s => s.Text));
            Assert.True(zeile.Checked);

            // After every test is switched off, the step view shows 2 test rows plus 3 step rows.
            // The tests are unchecked and the step rows are labelled like "Schritt0 Versorgung".
            abl.Pruefablauf_spz_editor_prf_aktive(false);
            abl.Pruefablauf_spz_editor(b.pruefungen, true);
            Assert.Equal(5, b.pruefungen.Items.Count);
            Assert.False(b.pruefungen.Items[0].Checked);
            Assert.Contains("Schritt0 Versorgung", b.pruefungen.Items[1].Text);

            abl.Pruefablauf_spz_editor_prf_aktive(true);
            Assert.True(abl.get_pruefung(1).aktiviert);
        }
    }

    /// <summary>
    /// PerformClick raises Click only on a button that can be selected, so the panel is first put
    /// into a shown form. Find searches nested controls, and Single requires exactly one match.
    /// </summary>
    static void Klick(Panel panel, string knopf)
    {
        var form = new Form();
        form.Controls.Add(panel);
        form.Show();
        ((Button)panel.Controls.Find(knopf, true).Single()).PerformClick();
        form.Close();
    }

    [Fact]
    public void Edit_panels_save_the_test_and_the_step_parameters()
    {
        using (var b = Zwei())
        {
            var abl = new ablauf(b.infos, "Seq");
            // Keys are P plus the 1-based test number, so P2 is Messung. Its new title ends up as
            // the second ;-separated field of the first line of pruefung_P2.shsw.
            Panel prf_panel = abl.edit_prf("P2");
            prf_panel.Controls.Find("txt_pruefung_titel", true).Single().Text = "Messung 2";
            Klick(prf_panel, "btn_pruefung_ok");

            // P2F0 is step 0 of test 2. btn_ok must fit inside the panel's height, and clicking it
            // must save num_soll_max 7 and the step being switched off.
            Panel schritt = abl.edit_prf_funktion("P2F0");
            Assert.InRange(schritt.Controls.Find("btn_ok", true).Single().Bottom, 0, schritt.Height);
            ((NumericUpDown)schritt.Controls.Find("num_soll_max", true).Single()).Value = 7;
            schritt.Controls.Find("txt_Beschreibung", true).Single().Text = "";
            ((CheckBox)schritt.Controls.Find("chk_aktiviert", true).Single()).Checked = false;
            Klick(schritt, "btn_ok");
            // An unknown step key gives null rather than a panel.
            Assert.Null(abl.edit_prf_funktion("fehlt"));

            var neu = new ablauf(b.infos, "Seq");
            Assert.Equal("Messung 2", File.ReadAllLines(Path.Combine(b.dir, "Ablauf", "Seq", "pruefung_P2.shsw"))[0].Split(';')[1]);
            Assert.Equal("7", Wert(neu.get_pruefung(1).get_funktionen(0), "num_soll_max"));
            Assert.False(neu.get_pruefung(1).get_funktionen(0).aktiviert);
        }
    }

    /// <summary>A Y rail of the other matrix variant (012) and a range no longer listed (026) stay through load and save.</summary>
    [Fact]
    public void Stored_values_the_editor_does_not_list_keep_their_steps()
    {
        using (var b = new Bank())
        {
            // With valdalio_3 set, both the 012 step with Y "12" and the 026 step with range "7"
            // must survive load, save and reload. That means two steps every time and Y still
            // "12".
            b.infos.valdalio_3 = true;
            b.Pruefung("Seq", "Matrix", "G1", new[] { Bank.S(12, "cmb_matrix_1_y", "12", "cmb_matrix_1_x2", "GND", "cmb_matrix_1_x1", "US1"),
                Bank.S(26, "cmb_026_range", "7", "num_soll_min", "4", "num_soll_max", "6", "num_soll_wait", "0") });
            Assert.Equal(2, new ablauf(b.infos, "Seq").get_pruefung(0).get_funktionen_count());
            Assert.True(new ablauf(b.infos, "Seq").save_ablauf("Seq"));
            pruefung neu = new ablauf(b.infos, "Seq").get_pruefung(0);
            Assert.Equal(2, neu.get_funktionen_count());
            Assert.Equal("12", Wert(neu.get_funktionen(0), "cmb_matrix_1_y"));
        }
    }

    [Fact]
    public void Every_step_type_can_be_added_shows_its_panel_and_is_found_by_name()
    {
        using (var b = Zwei())
        {
            var abl = new ablauf(b.infos, "Seq");
            pruefung prf = abl.get_pruefung(1);
            // Each type from 1 to 31 is added to Messung and must yield a step of that typ with an
            // edit panel. Lookup by name uses the default step name, "031_Ping" for type 31, and
            // an unknown name gives false.
            for (int typ = 1; typ <= 31; typ++)
            {
                Assert.True(prf.add_funktion(typ, typ.ToString()));
                prf_funktionen f = prf.get_funktionen(prf.get_funktionen_count() - 1);
                Assert.Equal(typ, f.typ);
                Assert.NotNull(f.get_panel_edit_paramter(0, 0));
            }
            prf_funktionen gefunden = null;
            Assert.True(prf.get_funktionen("031_Ping", ref gefunden));
            Assert.Equal(31, gefunden.typ);
            Assert.False(prf.get_funktionen("fehlt", ref gefunden));

            pruefung p = null;
            // Lookup of a test by name returns the loaded instance itself, the same object as
            // get_pruefung(0).
            Assert.True(abl.get_pruefung("Versorgung", ref p));
            Assert.Same(abl.get_pruefung(0), p);
            Assert.False(abl.get_pruefung("fehlt", ref p));
        }
    }

    [Fact]
    public void Editing_without_the_key_file_changes_nothing()
    {
        using (var b = Zwei())
        {
            // Here get_editor_freigabe is false, and every edit call must leave memory and files
            // as they were loaded. That means two tests, steps still typ 1 then 9, two pruefung
            // files and the sequence file.
            var abl = new ablauf(b.infos, "Seq");
            pruefung prf = abl.get_pruefung(0);
            abl.add_new_pruefung("9", "Neu", "", "G1");
            abl.copy_pruefung(prf, 0, true);
            abl.del_pruefung("Seq", 0);
            prf.move_funktion(0, 1);
            prf.del_funktion(0);

            Assert.False(abl.get_editor_freigabe());
            Assert.Equal(2, abl.get_pruefungen_count());
            Assert.Equal(new[] { 1, 9 }, new[] { prf.get_funktionen(0).typ, prf.get_funktionen(1).typ });
            Assert.Equal(2, Directory.GetFiles(Path.Combine(b.dir, "Ablauf", "Seq"), "pruefung_*").Length);
            Assert.True(File.Exists(Path.Combine(b.dir, "Ablauf", "Seq", "ablauf_Seq.shsw")));
        }
    }

    [Fact]
    public void Run_fills_group_test_and_step_rows_and_resets_the_instruments()
    {
        using (var b = Zwei())
        {
            // b.Lauf gives an ablauf that can run, unlike the bare one in the last test. b.fehler
            // is used as the assertion message when Starte fails.
            var abl = b.Lauf("Seq");
            Assert.True(b.Starte(abl), b.fehler);
            Assert.True(b.ges);

            ListViewItem test = b.PruefZeile("Versorgung");
            // The test row shows the limits and reading of its bewertung step with units, and
            // YellowGreen marks a pass.
            Assert.Equal(new[] { "23 V", "25 V", "24 V" }, new[] { test.SubItems[1].Text, test.SubItems[2].Text, test.SubItems[3].Text });
            Assert.Equal(Color.YellowGreen, test.BackColor);
            Assert.Equal("5 V", b.PruefZeile("Messung").SubItems[3].Text);
            Assert.Equal(Color.YellowGreen, b.Zeile("S1").BackColor);
            Assert.Equal(new[] { "G1", "Ok", "G2", "Ok" }, b.gruppen.Items.Cast<ListViewItem>().SelectMany(i => new[] { i.Text, i.SubItems[1].Text }));
            Assert.DoesNotContain("0", b.ok_nio.Items.Cast<string>());
            // zusatz holds one group name per test row and per step row: G1 for Versorgung and its
            // two steps, G2 for Messung and its one step.
            Assert.Equal(new[] { "G1", "G1", "G1", "G2", "G2" }, b.zusatz.Items.Cast<string>());
            // Power output 1 is switched off again when the run ends, and the progress bar ends at
            // 100.
            Assert.False(b.netzteil.ausgang[1]);
            Assert.Equal(100, abl.get_progressbar());
        }
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void A_failed_evaluation_stops_the_run_unless_continue_on_error(bool weiter)
    {
        using (var b = Zwei())
        {
            // A reading of 9 is outside 4 to 6, so Messung is rated NOK: its row is red and ok_nio
            // contains "0". Starte still returns true because every step itself ran.
            b.multimeter.volt = "9";
            // Dritte, with bewertung -1, follows the failed test. Its row turns Beige only when
            // weiter is true.
            b.Pruefung("Seq", "Dritte", "G2", new[] { Bank.S(1, Versorgung) }, bewertung: -1);
            Assert.True(b.Starte(b.Lauf("Seq"), weiter));
            Assert.False(b.ges);
            Assert.Equal(Color.Red, b.PruefZeile("Messung").BackColor);
            Assert.Contains("0", b.ok_nio.Items.Cast<string>());
            Assert.Equal(weiter, b.PruefZeile("Dritte").BackColor == Color.Beige);
            Assert.False(b.netzteil.ausgang[1]);
        }
    }

    [Fact]
    public void Group_filter_runs_only_the_named_groups()
    {
        using (var b = Zwei())
        {
            // Only G2 runs: G1 is marked Übersprungen, Messung still reads 5 V, and no row for
            // Versorgung is added.
            Assert.True(b.Starte(b.Lauf("Seq"), false, new List<string> { "G2" }));
            Assert.Equal("Übersprungen", b.gruppen.Items[0].SubItems[1].Text);
            Assert.Equal("Ok", b.gruppen.Items[1].SubItems[1].Text);
            Assert.Equal("5 V", b.PruefZeile("Messung").SubItems[3].Text);
            Assert.DoesNotContain(b.pruefungen.Items.Cast<ListViewItem>(), i => i.Text.Contains("Versorgung"));
        }
    }

    [Fact]
    public void A_failed_step_stops_the_run_with_its_error_text_and_resets()
    {
        using (var b = Zwei())
        {
            // A null multimeter reading makes the 026 step fail at its step 2. Output 2, switched
            // on beforehand, must be off after the abort, and the later test Danach stays at "-".
            b.multimeter.volt = null;
            b.netzteil.set_output(2, true);
            b.Pruefung("Seq", "Danach", "G2", new[] { Bank.S(1, Versorgung) });
            var abl = b.Lauf("Seq");
            Assert.False(b.Starte(abl));
            Assert.False(b.ges);
            Assert.Contains("Schritt0 Messung", b.fehler);
            Assert.Contains("Interner Fehler in Schritt:2", b.fehler);
            Assert.Equal("NOk (errorcode: 2)", b.Zeile("S0", "Messung").SubItems[3].Text);
            Assert.Equal("error", b.gruppen.Items[1].SubItems[1].Text);
            Assert.False(b.netzteil.ausgang[2]);
            Assert.Equal("-", b.PruefZeile("Danach").SubItems[3].Text);
        }
    }

    /// <summary>The failing 026 comes after the evaluation step (1), in a test without one (-1), or before it on a second run of the same ablauf (3).</summary>
    [Theory]
    [InlineData(1)]
    [InlineData(-1)]
    [InlineData(3)]
    public void A_failed_step_outside_the_evaluation_step_stops_the_run_shows_the_failure_and_resets(int bewertung)
    {
        using (var b = new Bank())
        {
            b.multimeter.volt = "5";
            // Four steps with the 026 step at index 2. The first run passes, so the second run on
            // the same ablauf fails only because of the changed multimeter and matrix state.
            b.Pruefung("Seq", "Test", "G1", new[] { Bank.S(1, Versorgung), Bank.S(9, Messe24V), Bank.S(26, Multimeter5V), Bank.S(9, Messe24V) }, bewertung);
            var abl = b.Lauf("Seq");
            Assert.True(b.Starte(abl), b.fehler);

            b.multimeter.volt = null;
            // A null reading and an open matrix connection before the second run: the abort must
            // clear the matrix and switch every power output off.
            b.matrix.set_port(0, 1, 2, true);
            Assert.False(b.Starte(abl));
            Assert.False(b.ges);
            Assert.Contains("Interner Fehler in Schritt:2", b.fehler);
            Assert.EndsWith("Prüfung wird abgebrochen!", b.fehler);
            ListViewItem test = b.PruefZeile("Test");
            // Whichever position bewertung names, the test row shows the failing step's error code
            // in its third column and turns red.
            Assert.Equal(new[] { "Ok", "Ok", "NOk (errorcode: 2)" }, new[] { test.SubItems[1].Text, test.SubItems[2].Text, test.SubItems[3].Text });
            Assert.Equal(Color.Red, test.BackColor);
            Assert.DoesNotContain(true, b.netzteil.ausgang);
            Assert.Empty(b.matrix.verbindungen);
        }
    }

    [Fact]
    public void Cancel_is_seen_before_the_next_test_and_cleared_for_the_next_run()
    {
        using (var b = Zwei())
        {
            var abl = b.Lauf("Seq");
            // A cancel set before the start stops the run before its first test: Starte still
            // returns true, progress stays 0 and nothing is measured. The next Starte on the same
            // ablauf runs normally, so the cancel does not outlast one run.
            abl.set_abbruch();
            Assert.True(b.Starte(abl));
            Assert.Equal(0, abl.get_progressbar());
            Assert.Equal("-", b.PruefZeile("Versorgung").SubItems[3].Text);

            Assert.True(b.Starte(abl));
            Assert.Equal("24 V", b.PruefZeile("Versorgung").SubItems[3].Text);
        }
    }

    [Fact]
    public void Missing_instruments_give_false_and_an_error()
    {
        using (var b = Zwei())
        {
            // An ablauf built directly, without Lauf, has no instruments, so Starte returns false
            // and the error mentions "nicht richtig initialisiert".
            Assert.False(b.Starte(new ablauf(b.infos, "Seq")));
            Assert.Contains("nicht richtig initialisiert", b.fehler);
        }
    }
}
