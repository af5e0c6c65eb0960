// Short example host for PruefablaufLibrary: does the host's part (settings, instruments, list
// views) and no more. Beispiel.exe [config] [ablauf] [--start] [--debug]
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Prüfsystem.Geräteklassen;
using Prüfsystem.Global;
using Prüfsystem.Prueffunktionen;

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        // Arguments starting with -- are flags and may appear anywhere; the rest are positional.
        // Example: 'cfg Test --start' gives frei = {cfg, Test}, so config is cfg and name is Test.
        var frei = args.Where(a => !a.StartsWith("--")).ToArray();
        // Without a first positional argument, the config folder is the config subfolder beside
        // the executable.
        string config = frei.Length > 0 ? frei[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config");
        string name = frei.Length > 1 ? frei[1] : "Demo";
        // GetFullPath resolves a relative config path against the current working directory, not
        // against the executable's folder.
        var form = new Hauptfenster(Path.GetFullPath(config), name, args.Contains("--debug"));
        if (!args.Contains("--start"))
        {
            Application.Run(form);
            // In window mode the exit code is always 0, whatever the runs inside the window
            // reported.
            return 0;
        }
        // Without a window: the list views get their handles, the run stays on this thread, so the
        // library's Invoke calls run at once.
        bool ok = form.Starten(false);
        // Each row prints its sub-item texts joined by ' | ', followed by the name of its
        // background color in brackets.
        foreach (ListViewItem z in form.pruefungen.Items)
            Console.WriteLine(string.Join(" | ", z.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)) + " [" + z.BackColor.Name + "]");
        Console.WriteLine("Gesamtergebnis: " + (form.ges ? "OK" : "NIO") + (form.fehler == "" ? "" : "\nFehler: " + form.fehler));
        // Exit code 0 needs both a completed run and an overall result of true; every other case
        // gives 1.
        return ok && form.ges ? 0 : 1;
    }
}

/// <summary>
/// Main window: owns the shared run settings, the instrument objects and the list views, and starts
/// runs or the editor from its buttons.
/// </summary>
class Hauptfenster : Form
{
    readonly string name;
    ablauf.stc_ablauf_infos infos;
    /// <summary>
    /// The instrument objects are created once and handed to every new run, so all runs of this
    /// window share the same instances.
    /// </summary>
    readonly gbl_steuer_netzteil netzteil = new gbl_steuer_netzteil();
    readonly gbl_steuer_matrix matrix = new gbl_steuer_matrix();
    readonly gbl_steuer_last last = new gbl_steuer_last { spannung = 24.0 };
    readonly gbl_steuer_multimeter multimeter = new gbl_steuer_multimeter { volt = "24" };
    readonly mvcam kamera = new mvcam();
    public readonly ListView gruppen, pruefungen, editor_liste;
    readonly ListBox ok_nio = new ListBox(), zusatz = new ListBox();
    readonly ProgressBar fortschritt = new ProgressBar();
    readonly Label status = new Label { AutoEllipsis = true };
    readonly CheckBox anhalten = new CheckBox { Text = "Anhalten" };
    readonly Panel schritt_panel = new Panel { BorderStyle = BorderStyle.FixedSingle, AutoScroll = true };
    /// <summary>
    /// Polls progress every 200 ms on the UI thread; it is started only for a background run.
    /// </summary>
    readonly System.Windows.Forms.Timer takt = new System.Windows.Forms.Timer { Interval = 200 };
    ablauf lauf, editor;
    public string fehler = "";
    public bool ges;

    public Hauptfenster(string config_dir, string name, bool debug)
    {
        this.name = name;
        // The folder path gets a trailing separator before it is stored and given to file_handler;
        // for example C:\cfg becomes C:\cfg\ while C:\cfg\ stays as it is.
        if (!config_dir.EndsWith(Path.DirectorySeparatorChar.ToString())) config_dir += Path.DirectorySeparatorChar;
        infos = new ablauf.stc_ablauf_infos
        {
            config_dir = config_dir,
            allg = new Pruefsystem_allg.allgemein(),
            FileHdl = new Pruefsystem_allg.file_handler(config_dir),
            pruefporg_version = "1.0",
            lst_cls_Mvk = new List<mvk>(),
            erweiterte_ansicht = true,
            xml_pruefgruppe_text = "1",
            serial = "SN0001",
            Artikelnummer = "4711",
            mac_soll_modul = "00:1A:2B:3C:4D:5E",
            debug_modus = debug,
        };
        // The simulated module under test: it answers the product software version request of
        // step 014 with version 01.05.12.b.03.00; step 011 gives it its loopback IP.
        var modul = new simuliertes_modul(infos.mac_soll_modul);
        modul.set_antwort(new byte[] { 0x00, 0x09, 0x00, 0x0a, 0x02, 0x00, 0x00, 0x00, 0x00 }, new byte[] { 1, 5, 12, (byte)'b', 3, 0 });
        // mvk.module is static, so each new window adds one more simulated module to it.
        mvk.module.Add(modul);

        Text = "Prüfablauf Beispiel - " + name;
        ClientSize = new Size(1240, 860);
        gruppen = Liste(8, 48, 220, 372, "Gruppe", 110, "Status", 90);
        pruefungen = Liste(236, 48, 700, 372, "Prüfung", 380, "Min", 100, "Max", 100, "Wert", 100);
        editor_liste = Liste(8, 430, 690, 420, "Prüfung / Schritt", 320, "Min", 70, "Max", 70, "Schritt-ID", 90, "Prüfungs-ID", 80, "Verschachtelt", 50);
        editor_liste.SelectedIndexChanged += (s, e) => Zeige_Panel();
        ok_nio.SetBounds(944, 48, 60, 372);
        zusatz.SetBounds(1012, 48, 220, 372);
        schritt_panel.SetBounds(706, 430, 526, 420);
        fortschritt.SetBounds(560, 12, 200, 24);
        status.SetBounds(770, 8, 462, 36);
        anhalten.SetBounds(196, 12, 90, 24);
        // The hold flag reaches only an existing run, and before the first start nothing happens;
        // Starten copies the box state into each new run.
        anhalten.CheckedChanged += (s, e) => lauf?.set_hold_on(anhalten.Checked);
        Knopf("Start", 8, (s, e) => Starten(true));
        Knopf("Abbrechen", 102, (s, e) => lauf?.set_abbruch());
        Knopf("Editor", 296, (s, e) => Editor());
        // Saving goes through the editor instance, so it needs a prior Editor press; the status
        // then shows what save_ablauf returns.
        Knopf("Speichern", 390, (s, e) => status.Text = editor == null ? "Erst Editor öffnen" : "Gespeichert: " + editor.save_ablauf(name));
        Controls.AddRange(new Control[] { ok_nio, zusatz, schritt_panel, fortschritt, status, anhalten });
        // Math.Min keeps the value at or below 100, since a ProgressBar throws when Value exceeds
        // its Maximum, which is 100 by default.
        takt.Tick += (s, e) => { if (lauf != null) fortschritt.Value = Math.Min(100, lauf.get_progressbar()); };
        // The library calls Invoke on the list views, which needs their handles.
        foreach (Control c in new Control[] { this, gruppen, pruefungen, editor_liste, ok_nio, zusatz }) { var h = c.Handle; }
    }

    ListView Liste(int x, int y, int b, int h, params object[] spalten)
    {
        var lv = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
        lv.SetBounds(x, y, b, h);
        // i steps by two over header/width pairs. A wrong type in a slot makes the cast throw, and
        // an odd count puts spalten[i + 1] out of range.
        for (int i = 0; i < spalten.Length; i += 2) lv.Columns.Add((string)spalten[i], (int)spalten[i + 1]);
        Controls.Add(lv);
        return lv;
    }

    void Knopf(string text, int x, EventHandler klick)
    {
        var b = new Button { Text = text };
        b.SetBounds(x, 10, 88, 28);
        b.Click += klick;
        Controls.Add(b);
    }

    /// <summary>Runs the sequence with the stand-ins; im_hintergrund keeps the window responsive.</summary>
    public bool Starten(bool im_hintergrund)
    {
        // takt runs only during a background run, so a second start while one is active returns
        // false at once.
        if (takt.Enabled) return false;
        ok_nio.Items.Clear();
        zusatz.Items.Clear();
        // Each start builds a new ablauf; the instrument objects and infos are the same ones every
        // time.
        lauf = new ablauf(infos, name, null, netzteil, matrix, last, multimeter, kamera, ok_nio, zusatz);
        lauf.set_hold_on(anhalten.Checked);
        fehler = "";
        ges = false;
        // Without a background thread the call blocks until the run ends, and its return value is
        // passed straight back.
        if (!im_hintergrund) return lauf.Pruefablauf_starten(gruppen, pruefungen, 0, false, false, true, ref fehler, ref ges);
        status.Text = "Läuft ...";
        takt.Start();
        // IsBackground lets the process end when the window closes, even if the run is still
        // going.
        new Thread(() =>
        {
            bool ok = lauf.Pruefablauf_starten(gruppen, pruefungen, 0, false, false, true, ref fehler, ref ges);
            // The UI updates are posted back to the window's thread, and newlines in fehler become
            // spaces so the status stays on one line.
            BeginInvoke((MethodInvoker)delegate
            {
                takt.Stop();
                fortschritt.Value = Math.Min(100, lauf.get_progressbar());
                status.Text = "Gesamtergebnis: " + (ok && ges ? "OK" : "NIO") + (fehler == "" ? "" : " - " + fehler.Replace("\n", " "));
            });
        }) { IsBackground = true }.Start();
        return true;
    }

    /// <summary>Editor view: tests with their steps; a chosen row shows its edit panel.</summary>
    void Editor()
    {
        // Each press builds a fresh editor instance, which replaces the earlier one along with any
        // edits it held.
        editor = new ablauf(infos, name);
        editor.Pruefablauf_spz_editor(editor_liste, true);
        status.Text = "Editor: " + editor.get_pruefungen_count() + " Prüfungen";
    }

    void Zeige_Panel()
    {
        // SelectedIndexChanged also fires when the selection is cleared, so an empty selection
        // returns here.
        if (editor == null || editor_liste.SelectedItems.Count == 0) return;
        var z = editor_liste.SelectedItems[0];
        // Step rows start with tabs and carry the step ID in column 3; test rows the test ID in 4.
        Panel p = z.Text.StartsWith("\t") ? editor.edit_prf_funktion(z.SubItems[3].Text) : editor.edit_prf(z.SubItems[4].Text);
        // The old panel is removed before the new one is shown, and also when no panel comes back.
        schritt_panel.Controls.Clear();
        if (p != null) schritt_panel.Controls.Add(p);
        else status.Text = "Kein Panel für " + z.Text.Trim();
    }
}
