using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Prüfsystem.Geräteklassen;
using Prüfsystem.Global;
using Prüfsystem.Prueffunktionen;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A test bench for the tests: a temporary config folder with sequences written in the file
/// format of stubs/' file_handler, the stand-ins as instruments and list views with handles.
/// </summary>
public class Bank : IDisposable
{
    public readonly string dir;
    public ablauf.stc_ablauf_infos infos;
    public readonly gbl_steuer_netzteil netzteil = new gbl_steuer_netzteil();
    public readonly gbl_steuer_matrix matrix = new gbl_steuer_matrix();
    public readonly gbl_steuer_last last = new gbl_steuer_last();
    public readonly gbl_steuer_multimeter multimeter = new gbl_steuer_multimeter();
    public readonly mvcam kamera = new mvcam();
    public readonly ListView gruppen = Liste(), pruefungen = Liste();
    public readonly ListBox ok_nio = new ListBox(), zusatz = new ListBox();
    public string fehler = "";
    public bool ges;
    int zaehler;

    public Bank()
    {
        dir = Path.Combine(Path.GetTempPath(), "prfbank_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(dir + "Ablauf");
        infos = new ablauf.stc_ablauf_infos
        {
            config_dir = dir,
            allg = new Pruefsystem_allg.allgemein(),
            FileHdl = new Pruefsystem_allg.file_handler(dir),
            pruefporg_version = "1.0",
            lst_cls_Mvk = new List<mvk>(),
            erweiterte_ansicht = true,
            xml_pruefgruppe_text = "1",
            serial = "SN123",
            Artikelnummer = "ART42",
            mac_soll_modul = "00:1A:2B:3C:4D:5E",
        };
        mvk.module.Clear();
    }

    static ListView Liste()
    {
        var lv = new ListView();
        lv.CreateControl();
        var h = lv.Handle;
        return lv;
    }

    /// <summary>A step: type, then its parameters as "name", "value" pairs.</summary>
    public static (int typ, string[] para) S(int typ, params string[] para) => (typ, para);

    /// <summary>Writes one test with its steps into the sequence; the last step rates it unless bewertung says otherwise.</summary>
    public string Pruefung(string ablauf_name, string name, string gruppe, (int typ, string[] para)[] schritte, int bewertung = -2, bool aktiv = true)
    {
        string id = "P" + (++zaehler);
        var zeilen = new List<string> { $"{zaehler};{name};B{name};{gruppe};{aktiv};{(bewertung == -2 ? schritte.Length - 1 : bewertung)}" };
        for (int i = 0; i < schritte.Length; i++)
        {
            string fid = id + "F" + i, fname = "S" + i;
            zeilen.Add($"{schritte[i].typ};{fname};{fid}");
            var cfg = new List<string> { schritte[i].typ.ToString(), fname, "Schritt" + i + " " + name, "True", i.ToString() };
            for (int p = 0; p + 1 < schritte[i].para.Length; p += 2) cfg.Add(schritte[i].para[p] + ";" + schritte[i].para[p + 1]);
            infos.FileHdl.save_config($"prf_funk_{fid}_{fname}", "Ablauf\\" + ablauf_name, cfg.ToArray(), "1");
        }
        infos.FileHdl.save_config("pruefung_" + id, "Ablauf\\" + ablauf_name, zeilen.ToArray(), "1");
        string datei = Path.Combine(dir, "Ablauf", ablauf_name, $"ablauf_{ablauf_name}.shsw");
        File.AppendAllLines(datei, new[] { name + ";" + id });
        return id;
    }

    public ablauf Lauf(string ablauf_name) =>
        new ablauf(infos, ablauf_name, null, netzteil, matrix, last, multimeter, kamera, ok_nio, zusatz);

    /// <summary>Runs the sequence (all groups, preview on) and returns Pruefablauf_starten's result.</summary>
    public bool Starte(ablauf abl, bool continue_on_error = false, List<string> gruppen_filter = null)
    {
        fehler = "";
        ges = false;
        return abl.Pruefablauf_starten(gruppen, pruefungen, 0, false, continue_on_error, gruppen_filter ?? new List<string>(), true, ref fehler, ref ges);
    }

    /// <summary>One test whose evaluation step is the step under test, run; returns that step's row.</summary>
    public ListViewItem Einzel(int typ, params string[] para) => Einzel(new[] { S(typ, para) });

    public ListViewItem Einzel((int typ, string[] para)[] schritte)
    {
        Pruefung("T", "Einzel", "G1", schritte);
        Starte(Lauf("T"));
        return Zeile("S" + (schritte.Length - 1));
    }

    /// <summary>The step row whose text holds the step's file name (e.g. "S0"), found by its description.</summary>
    public ListViewItem Zeile(string schritt, string test = "") =>
        pruefungen.Items.Cast<ListViewItem>().First(i => i.Text.StartsWith("\t") && i.Text.Contains("Schritt" + schritt.Substring(1) + " " + test));

    public ListViewItem PruefZeile(string name) =>
        pruefungen.Items.Cast<ListViewItem>().First(i => !i.Text.StartsWith("\t") && i.Text.Contains(" - " + name + " - "));

    /// <summary>Step 011 for a module: its IP and MAC on the loopback adapter, test mode on.</summary>
    public static (int typ, string[] para) Testmodus(string ip = "127.0.0.2", string mac = "00:1A:2B:3C:4D:5E", bool nur_ip = false, bool exit = false) =>
        S(11, "chk_011_exit_testmode", exit.ToString(), "txt_011_modul_ip", ip, "rdb_011_mvksafety", "False", "rdb_011_mvkplasma", "True",
            "rdb_011_ida100", "False", "cmb_netzwerkadapter", "IP: 127.0.0.1 - rpcap://lo", "txt_011_mac_adresse", mac, "chk_011_set_only_ip", nur_ip.ToString());

    /// <summary>Registers a simulated module with its MAC; step 011 gives it its IP.</summary>
    public simuliertes_modul Modul(string mac = "00:1A:2B:3C:4D:5E")
    {
        var m = new simuliertes_modul(mac);
        mvk.module.Add(m);
        return m;
    }

    public void Dispose()
    {
        try { Directory.Delete(dir, true); } catch { }
    }
}
