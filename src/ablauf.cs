/*
 * Holds one test sequence as an ordered list of tests that are loaded from and saved to config
 * files. It edits that list and runs it against the instrument controllers, painting progress into
 * Windows Forms list views. A sequence is loaded by name: its list file gives test IDs, each test
 * loads its own steps, and a separate file gives the group names. Pruefablauf_starten initializes
 * the tests, walks them in order, runs each enabled step, writes results into the result view by
 * matching row text, and resets the instruments at the end or on abort. Adding, copying and
 * deleting tests act only while the editor flag from the license file check is set. UI updates go
 * through Invoke on the result list view, so that view must be set before any of them run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Prüfsystem;
using Prüfsystem.Geräteklassen;
using Prüfsystem.Global;

namespace Prüfsystem.Prueffunktionen
{
    public class ablauf
    {
        /// <summary>
        /// Settings and helpers handed in by the caller. Being a struct, it is held by value in
        /// ablauf_Infos, so changes made here to its plain fields stay in this instance's copy.
        /// </summary>
        public struct stc_ablauf_infos
        {
            public string config_dir;
            public string serial;
            public string Artikelnummer;
            public string mac_soll_modul;
            public int adapter_typ_OT;
            public bool valdalio_3;
            public bool valdalio_2;
            public Pruefsystem_allg.allgemein allg;
            public Pruefsystem_allg.file_handler FileHdl;
            public string pruefporg_version;
            public List<mvk> lst_cls_Mvk;
            /// <summary>
            /// Set to true by check_editor_freigabe when the license file matches; only
            /// set_ablauf_infos, by replacing the whole struct, can bring it back to false.
            /// </summary>
            public bool editor_aktiv;
            public bool erweiterte_ansicht;
            /// <summary>
            /// Chooses what lst_zusatz_titel receives for each row added to the run view: "2" gives
            /// the test name, "1" gives the test group, and any other value gives nothing.
            /// </summary>
            public string xml_pruefgruppe_text;
            /// <summary>
            /// Read by hold_ablauf before each enabled step; set_hold_on writes it in place, so a
            /// later step sees the new value.
            /// </summary>
            public bool hold_on_pruefung;
            /// <summary>
            /// When true, a step that fails to execute asks whether to go on instead of aborting
            /// the run.
            /// </summary>
            public bool debug_modus;
        }

        /// <summary>
        /// Tests in run order; this index is the one used by get_pruefung, del_pruefung,
        /// move_pruefung and the progress value.
        /// </summary>
        private List<pruefung> lst_pruefungen;
        /// <summary>
        /// Group and result list views, set by Pruefablauf_starten (and the result view also by
        /// Pruefablauf_spz_editor); they stay null after construction until then.
        /// </summary>
        private ListView lst_gruppe;
        private ListView lst_pruefung;
        private int modultyp;
        private stc_ablauf_infos ablauf_Infos;
        /// <summary>
        /// Instrument controllers and camera; only the second constructor sets them, and
        /// Pruefablauf_starten refuses to run while any of the four controllers is null.
        /// </summary>
        private gbl_steuer_netzteil steuer_netzteil;
        private gbl_steuer_matrix steuer_matrix;
        private gbl_steuer_last steuer_last;
        private gbl_steuer_multimeter steuer_multimeter;
        private mvcam Kamera;
        /// <summary>
        /// Stop request raised by set_abbruch and checked before each test in the run loop, which
        /// clears it when it stops.
        /// </summary>
        private bool prf_abbrechen = false;
        /// <summary>
        /// Group names as loaded from or appended to the "gruppen" file; duplicates are kept as
        /// given.
        /// </summary>
        List<string> lst_gruppen;
        /// <summary>
        /// Index of the test the run loop is on; get_progressbar reads it.
        /// </summary>
        private int current_idx;
        /// <summary>
        /// Receives one "1" or "0" for each result written by the set_listview_ergebnis overloads,
        /// in the order the results arrive.
        /// </summary>
        private ListBox lst_ok_nio;
        /// <summary>
        /// Receives one title entry for each row added to the run view, depending on
        /// xml_pruefgruppe_text.
        /// </summary>
        private ListBox lst_zusatz_titel;
        /// <summary>
        /// Started only by the first constructor, where it re-runs the license check every second;
        /// as a Windows Forms timer its ticks run on the thread that pumps messages.
        /// </summary>
        private Timer t1;

        /// <summary>
        /// Builds a sequence for editing without instruments. It loads tests and groups when a name
        /// is given, creates its own result and title list boxes, checks the license file and
        /// starts the one-second license timer. The instrument fields stay null, so
        /// Pruefablauf_starten on this instance returns false.
        /// </summary>
        public ablauf(stc_ablauf_infos ablauf_Infos, string ablauf_name)
        {
            lst_gruppen = new List<string>();
            this.ablauf_Infos = ablauf_Infos;
            ablauf_Infos.lst_cls_Mvk = new List<mvk>();
            lst_pruefungen = new List<pruefung>();

            // An empty name gives an empty sequence with no groups.
            if (ablauf_name != "")
            {
                // Tests are loaded before groups; a failure in either read is logged or swallowed
                // and leaves that list partly filled.
                load_ablauf(ablauf_name);
                load_gruppen(ablauf_name);
            }
            lst_ok_nio = new ListBox();
            lst_zusatz_titel = new ListBox();
            check_editor_freigabe();

            t1 = new Timer();
            t1.Interval = 1000;
            t1.Tick += T1_Tick;
            t1.Start();
        }

        /// <summary>
        /// Builds a runnable sequence. It keeps the four instrument controllers, the camera and the
        /// caller's result and title list boxes, then loads tests and groups for the name. It
        /// starts no timer, so the editor flag reflects only the check at construction and those
        /// done by editing calls.
        /// </summary>
        public ablauf(stc_ablauf_infos ablauf_Infos, string ablauf_name, mvk cls_Mvk, gbl_steuer_netzteil steuer_netzteil, 
                gbl_steuer_matrix steuer_matrix, gbl_steuer_last steuer_last, gbl_steuer_multimeter steuer_multimeter, 
                mvcam Kamera, ListBox lst_ok_nio, ListBox lst_zusatz_titel)
        {
            this.ablauf_Infos = ablauf_Infos;
            this.ablauf_Infos.lst_cls_Mvk = new List<mvk>();
            this.steuer_netzteil = steuer_netzteil;
            this.steuer_matrix = steuer_matrix;
            this.steuer_last = steuer_last;
            this.steuer_multimeter = steuer_multimeter;
            this.Kamera = Kamera;
            this.lst_ok_nio = lst_ok_nio;
            this.lst_zusatz_titel = lst_zusatz_titel;

            lst_pruefungen = new List<pruefung>();

            load_ablauf(ablauf_name);
            lst_gruppen = new List<string>();
            load_gruppen(ablauf_name);
            check_editor_freigabe();
        }

        /// <summary>
        /// Replaces the whole settings copy, including editor_aktiv and hold_on_pruefung.
        /// </summary>
        public void set_ablauf_infos(stc_ablauf_infos ablauf_Infos)
        {
            this.ablauf_Infos = ablauf_Infos;
        }

        /// <summary>
        /// Switches the stop-at-evaluation-step mode; hold_ablauf reads the flag before each
        /// enabled step of a run.
        /// </summary>
        public void set_hold_on(bool anhalten)
        {
            ablauf_Infos.hold_on_pruefung = anhalten;
            ablauf_Infos.allg.debug_log += "ablauf - set_hold_on: " + anhalten.ToString();
        }

        /// <summary>
        /// Reads the first line of lizenzkeys.shsw in config_dir and returns true only when it
        /// equals "Ablaufeditor_aktiv", also setting editor_aktiv. A missing or unreadable file, or
        /// an empty one with no index 0, lands in the empty catch and returns false. editor_aktiv
        /// is never cleared here, so once set it stays true for this instance.
        /// </summary>
        private bool check_editor_freigabe()
        {
            try
            {
                string[] lst_lines = File.ReadAllLines(ablauf_Infos.config_dir + "\\lizenzkeys.shsw");
                if (lst_lines[0] == "Ablaufeditor_aktiv")
                {
                    ablauf_Infos.editor_aktiv = true;
                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Keeps editor_aktiv current while the edit-only instance is open; the result is not used.
        /// </summary>
        private void T1_Tick(object sender, EventArgs e)
        {
            check_editor_freigabe();
        }

        /// <summary>
        /// Each line of the sequence file has the form save_ablauf writes, "Name;ID", and only the
        /// second field is used: the ID goes to add_pruefung. A line without a semicolon throws;
        /// the catch logs it and returns false, and tests read before that line stay in the list.
        /// </summary>
        private bool load_ablauf(string ablauf_name)
        {
            try
            {
                ablauf_Infos.allg.debug_log += "ablauf - load_ablauf: " + ablauf_name;
                string[] lines = ablauf_Infos.FileHdl.read_config(true, $"ablauf_{ablauf_name}", $"Ablauf\\{ablauf_name}", false);
                foreach (string line in lines)
                {
                    string[] tmp = line.Split(';');
                    add_pruefung(tmp[1], ablauf_name);
                }
                return true;
            }
            catch (Exception ex)
            {
                ablauf_Infos.allg.debug_log += "ablauf - load_ablauf fehler: " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Shared generator for new test and step IDs; being static, all instances draw from one
        /// sequence.
        /// </summary>
        static Random random = new Random();
        /// <summary>
        /// Builds a string of the given length from the 36 upper-case letters and digits, each
        /// character picked independently; the IDs here use length 10.
        /// </summary>
        static string RandomString(int length)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            return new string(Enumerable.Repeat(chars, length)
              .Select(s => s[random.Next(s.Length)]).ToArray());
        }

        /// <summary>
        /// Writes the sequence back in three stages: a zip backup of the whole Ablauf folder, then
        /// each test's own file, then the list of "Name;ID" lines in current order. A test with no
        /// sequence name gets this one before it is saved, which attaches tests made by
        /// add_new_pruefung. Any exception, including one from the backup, is logged and returns
        /// false, and the stages after it are skipped.
        /// </summary>
        public bool save_ablauf(string ablauf_name)
        {
            try
            {
                // The backup comes first so the zip holds the folder as it was before this save.
                export_ablauf();
                ablauf_Infos.allg.debug_log += "ablauf - save_ablauf: " + ablauf_name;

                string[] lines = new string[lst_pruefungen.Count];
                for (int i = 0; i < lst_pruefungen.Count; i++)
                {
                    if (lst_pruefungen[i].ablauf_name == "" || lst_pruefungen[i].ablauf_name == null)
                        lst_pruefungen[i].ablauf_name = ablauf_name;
                    lst_pruefungen[i].save_pruefung();
                    lines[i] = lst_pruefungen[i].Name + ";" + lst_pruefungen[i].pruefungs_ID;
                }

                string name = "ablauf_" + ablauf_name;
                ablauf_Infos.FileHdl.save_config(name, $"Ablauf\\{ablauf_name}", lines, ablauf_Infos.pruefporg_version);
                return true;
            }
            catch (Exception ex)
            {
                ablauf_Infos.allg.debug_log += "ablauf - save_ablauf fehler: " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Backup target in config_dir, named with the current time down to the second.
        /// </summary>
        private void export_ablauf()
        {
            export_ablauf(ablauf_Infos.config_dir + "\\Ablauf_Sicherung_" + DateTime.Now.ToString("yyyMMddHHmmss") + ".zip");
        }

        /// <summary>
        /// Zips config_dir\Ablauf with its subfolders into the given file.
        /// ZipFile.CreateFromDirectory throws if the target already exists or the folder is
        /// missing; nothing here catches that, so callers other than save_ablauf see the exception.
        /// </summary>
        public void export_ablauf(string zieldatei)
        {
            ablauf_Infos.allg.debug_log += "ablauf - Führe Datensicherung durch";
            System.IO.Compression.ZipFile.CreateFromDirectory(ablauf_Infos.config_dir + "\\Ablauf", zieldatei);
            ablauf_Infos.allg.debug_log += "ablauf - Datensicherung beendet";
        }

        /// <summary>
        /// Creates a test with a new 10-character ID and adds it in memory only; its sequence name
        /// and file come with the next save_ablauf. Without the editor flag the call does nothing.
        /// An index of 0 appends rather than inserting first, and any other index inserts there.
        /// Example: with 3 tests, index 0 puts the new test at position 3 and index 1 at position
        /// 1; an index above 3 throws.
        /// </summary>
        public void add_new_pruefung(string Nummer, string Name, string Beschreibung, string Gruppe, int index = 0)
        {
            if (check_editor_freigabe())
            {
                ablauf_Infos.allg.debug_log += "ablauf - add_new_pruefung: " + Nummer + ", " + Name + ", " + Beschreibung + ", " + Gruppe;
                pruefung prf = new pruefung(ablauf_Infos);

                prf.nummer = Nummer;
                prf.Name = Name;
                prf.Beschreibung = Beschreibung;
                prf.Gruppe = Gruppe;
                prf.pruefungs_ID = RandomString(10);

                if (index == 0)
                    lst_pruefungen.Add(prf);
                else
                    lst_pruefungen.Insert(index, prf);
            }
        }

        /// <summary>
        /// The sequence name and ID are set before load_pruefung is called, and each loaded test is
        /// appended in file order.
        /// </summary>
        private void add_pruefung(string id, string ablaufname)
        {
            ablauf_Infos.allg.debug_log += "ablauf - add_pruefung id:" + id + ",ablaufname: " + ablaufname;
            pruefung prf = new pruefung(ablauf_Infos);
            prf.ablauf_name = ablaufname;
            prf.pruefungs_ID = id;
            prf.load_pruefung();

            lst_pruefungen.Add(prf);
        }

        public int get_pruefungen_count() => lst_pruefungen.Count;

        /// <summary>
        /// The list indexer throws ArgumentOutOfRangeException for an index outside 0 to count
        /// minus one.
        /// </summary>
        public pruefung get_pruefung(int index)
        {
            return lst_pruefungen[index];
        }

        /// <summary>
        /// Finds the first test whose Name equals name exactly, so with duplicate names the
        /// earliest one wins. On a miss prf is left as passed in and false is returned.
        /// </summary>
        public bool get_pruefung(string name, ref pruefung prf)
        {
            for (int i = 0; i < lst_pruefungen.Count(); i++)
            {
                if (lst_pruefungen[i].Name == name)
                {
                    prf = lst_pruefungen[i];
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Removes the test at index from memory and deletes its stored file "pruefung_&lt;ID&gt;"
        /// and the sequence list file "ablauf_&lt;name&gt;". Without the editor flag nothing
        /// happens.
        /// </summary>
        public void del_pruefung(string ablauf_name, int index)
        {
            if (check_editor_freigabe())
            {
                pruefung prf = get_pruefung(index);
                // Steps are deleted from the last index down, so each removal leaves the lower
                // indexes valid.
                for (int i = prf.get_funktionen_count() - 1; i >= 0; i--)
                {
                    prf.del_funktion(i);
                }

                string form = "pruefung_" + prf.pruefungs_ID;
                ablauf_Infos.FileHdl.delete_config(form, ablauf_Infos.pruefporg_version);
                lst_pruefungen.RemoveAt(index);

                string name = "ablauf_" + ablauf_name;
                ablauf_Infos.FileHdl.delete_config(name, ablauf_Infos.pruefporg_version);
            }
        }

        /// <summary>
        /// Moves a test in memory without touching any file. newidx counts positions after the
        /// removal: with A,B,C, moving 0 to 2 gives B,C and then B,C,A, and moving 2 to 0 gives
        /// C,A,B. newidx may be at most the original count minus one.
        /// </summary>
        public void move_pruefung(int oldidx, int newidx)
        {
            pruefung prf = lst_pruefungen[oldidx];
            lst_pruefungen.RemoveAt(oldidx);

            lst_pruefungen.Insert(newidx, prf);
        }

        /// <summary>
        /// Inserts a duplicate of prf at idx_pos with new IDs for the test and for each step, and
        /// saves it at once. With funktionen_status true, the copy keeps the name, step states and
        /// step descriptions. With false, the name gets " Copy" appended, every step is disabled
        /// and step descriptions are blanked. Without the editor flag nothing happens.
        /// </summary>
        public void copy_pruefung(pruefung prf, int idx_pos, bool funktionen_status)
        {
            if (check_editor_freigabe())
            {
                pruefung prf_copy = new pruefung(ablauf_Infos);

                if (!funktionen_status)
                    prf_copy.Name = prf.Name + " Copy";
                else
                    prf_copy.Name = prf.Name;
                prf_copy.Beschreibung = prf.Beschreibung;
                prf_copy.nummer = prf.nummer;
                // A fresh ID gives the copy its own "pruefung_<ID>" file, apart from the source's.
                prf_copy.pruefungs_ID = RandomString(10);
                prf_copy.Gruppe = prf.Gruppe;
                prf_copy.ablauf_name = prf.ablauf_name;

                for (int i = 0; i < prf.get_funktionen_count(); i++)
                {
                    Funktionen.prf_funktionen prf_funktionen = new Funktionen.prf_funktionen(ablauf_Infos);
                    if (funktionen_status)
                        prf_funktionen.aktiviert = prf.get_funktionen(i).aktiviert;
                    else
                        prf_funktionen.aktiviert = false;
                    if (funktionen_status)
                        prf_funktionen.Beschreibung = prf.get_funktionen(i).Beschreibung;
                    else
                        prf_funktionen.Beschreibung = "";
                    prf_funktionen.id = RandomString(10);
                    prf_funktionen.Name = prf.get_funktionen(i).Name;
                    prf_funktionen.nummer = prf.get_funktionen(i).nummer;
                    prf_funktionen.typ = prf.get_funktionen(i).typ;
                    prf_funktionen.ablauf_name = prf.get_funktionen(i).ablauf_name;

                    for (int x = 0; x < prf.get_funktionen(i).get_parameter_count(); x++)
                    {
                        Funktionen.prf_funktionen.paramteter para = prf.get_funktionen(i).get_parameter(x);
                        prf_funktionen.add_parameter(para);
                    }
                    // The copied step keeps the state set above: its source's state with
                    // funktionen_status, otherwise disabled.
                    prf_funktionen.aktiviert = funktionen_status && prf_funktionen.aktiviert;
                    prf_copy.add_funktion(prf_funktionen);
                }
                // The copy's own file is written here; the sequence list file gains it only at the
                // next save_ablauf.
                prf_copy.save_pruefung(true);

                // Insert throws if idx_pos exceeds the count, and by then the copy has already
                // been saved.
                lst_pruefungen.Insert(idx_pos, prf_copy);
            }
        }

        /// <summary>
        /// Appends the first field of each line of the "gruppen" file to the group list without
        /// clearing it, so a second call repeats every name. Any error, such as a missing file,
        /// returns false silently and keeps the groups read so far.
        /// </summary>
        public bool load_gruppen(string ablauf_name)
        {
            try
            {
                string[] lst_lines = ablauf_Infos.FileHdl.read_config(true, "gruppen", $"Ablauf\\{ablauf_name}", false);
                foreach (string line in lst_lines)
                {
                    string[] tmp = line.Split(';');
                    lst_gruppen.Add(tmp[0]);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Adds the name in memory first, then rewrites the whole "gruppen" file from the list. It
        /// checks for neither duplicates nor the editor flag. If the write fails, the name stays in
        /// memory and false is returned.
        /// </summary>
        public bool add_gruppe(string gruppe, string ablauf_name)
        {
            lst_gruppen.Add(gruppe);
            try
            {
                string[] lines = new string[lst_gruppen.Count];
                for (int i = 0; i < lst_gruppen.Count; i++)
                {
                    lines[i] = lst_gruppen[i];
                }
                string name = "gruppen";
                ablauf_Infos.FileHdl.save_config(name, $"Ablauf\\{ablauf_name}", lines, ablauf_Infos.pruefporg_version);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers that change it change this sequence's
        /// groups.
        /// </summary>
        public List<string> get_gruppen()
        {
            return lst_gruppen;
        }

        /// <summary>
        /// Percentage of tests the run loop has passed, rounded to a whole number. Example: 3 tests
        /// with current_idx 2 gives 100/3*2 = 66.67, returned as 67. An empty list returns 0
        /// instead of dividing by zero.
        /// </summary>
        public int get_progressbar()
        {
            if (lst_pruefungen.Count == 0)
                return 0;
            double wert = 100.0 / lst_pruefungen.Count * current_idx;
            return Convert.ToInt16(wert);
        }

        /// <summary>
        /// The loop sees the request only before starting the next test, so the current test
        /// finishes first.
        /// </summary>
        public void set_abbruch()
        {
            prf_abbrechen = true;
        }

        /// <summary>
        /// Adds a test's row to the run view on the UI thread and, with schritte_anzeigen, one
        /// smaller-font row for each step; disabled tests add nothing. The row texts built here are
        /// the keys the result methods search for, so they must match the strings built in
        /// Pruefablauf_starten. A test row reads "nummer - Name - Beschreibung", and a step row is
        /// a tab followed by "nummer - Beschreibung - id". Each row's three columns for min, max
        /// and result start as dashes.
        /// </summary>
        private void lade_ablauf_ansicht(pruefung prf, bool schritte_anzeigen)
        {
            lst_pruefung.Invoke((MethodInvoker)delegate
            {
                if (!prf.aktiviert) return;
                ListViewItem lst;
                lst = new ListViewItem();
                string txt = prf.nummer + " - " + prf.Name + " - " + prf.Beschreibung;
                lst.Text = txt;
                lst.SubItems.Add("-");
                lst.SubItems.Add("-");
                lst.SubItems.Add("-");
                lst_pruefung.Items.Add(lst);

                // lst_zusatz_titel gets one entry for each added row, so its items stay aligned
                // with the list view rows.
                if (ablauf_Infos.xml_pruefgruppe_text == "2")
                    lst_zusatz_titel.Items.Add(prf.Name);
                else if (ablauf_Infos.xml_pruefgruppe_text == "1")
                    lst_zusatz_titel.Items.Add(prf.Gruppe);

                if (schritte_anzeigen)
                {
                    for (int i = 0; i < prf.get_funktionen_count(); i++)
                    {
                        Funktionen.prf_funktionen funktion = prf.get_funktionen(i);

                        string max = "";
                        string min = "";
                        // A step row shows the step's limits when it has them, otherwise dashes.
                        bool grenzen_vorhanden = funktion.get_parameter_min_max(ref min, ref max);

                        ListViewItem lst_funktion;
                        lst_funktion = new ListViewItem();
                        float neueGroesse = lst_funktion.Font.Size - 1;
                        lst_funktion.Font = new Font("Microsoft Sans Serif", neueGroesse);
                        lst_funktion.Text = "\t" + funktion.nummer + " - " + funktion.Beschreibung + " - " + funktion.id;
                        if (grenzen_vorhanden == true)
                        {
                            lst_funktion.SubItems.Add(min);
                            lst_funktion.SubItems.Add(max);
                            lst_funktion.SubItems.Add("-");
                        }
                        else
                        {
                            lst_funktion.SubItems.Add("-");
                            lst_funktion.SubItems.Add("-");
                            lst_funktion.SubItems.Add("-");
                        }
                        lst_pruefung.Items.Add(lst_funktion);

                        if (ablauf_Infos.xml_pruefgruppe_text == "2")
                            lst_zusatz_titel.Items.Add(prf.Name);
                        else if (ablauf_Infos.xml_pruefgruppe_text == "1")
                            lst_zusatz_titel.Items.Add(prf.Gruppe);
                    }
                }
            });
        }

        /// <summary>
        /// Returns the cached flag without re-reading the license file.
        /// </summary>
        public bool get_editor_freigabe()
        {
            return ablauf_Infos.editor_aktiv;
        }

        /// <summary>
        /// Lists the subfolder names of the Ablauf folder; each is a sequence name as the
        /// constructors and load_ablauf take it. A missing folder throws from GetDirectories,
        /// uncaught here.
        /// </summary>
        public List<string> get_all_abläufe()
        {
            List<string> lst_abl = new List<string>();
            string strDirName = ablauf_Infos.config_dir + "Ablauf\\";
            DirectoryInfo info = new DirectoryInfo(strDirName);
            DirectoryInfo[] subDirs = info.GetDirectories();
            foreach (DirectoryInfo sub in subDirs)
            {
                lst_abl.Add(sub.Name);
            }
            return lst_abl;
        }

        /// <summary>
        /// Writes a plain number or text result into the row whose text starts with name and
        /// colours it. A dbl_value of 9999 leaves the result column alone and paints the row beige;
        /// 0 writes txt_value instead; any other value writes the number. bewertung adds "1" or "0"
        /// to lst_ok_nio in every case. Pruefablauf_starten passes 9999 for tests without an
        /// evaluation step, giving a beige row counted as "1".
        /// </summary>
        private void set_listview_ergebnis(string name, double dbl_value, string txt_value, bool bewertung)
        {
            lst_pruefung.Invoke((MethodInvoker)delegate
            {
                ListViewItem lst;
                // FindItemWithText returns the first item whose text begins with the given string,
                // so a key that is a prefix of an earlier row's text finds that earlier row.
                lst = lst_pruefung.FindItemWithText(name);
                if (dbl_value != 9999)
                    lst.SubItems[3].Text = dbl_value.ToString();
                if (dbl_value == 0)
                    lst.SubItems[3].Text = txt_value.ToString();

                if (bewertung)
                {
                    if (dbl_value == 9999) 
                        lst.BackColor = Color.Beige;
                    else
                        lst.BackColor = Color.YellowGreen;

                    lst_ok_nio.Items.Add("1");
                }
                else
                {
                    if (dbl_value == 9999) 
                        lst.BackColor = Color.Beige;
                    else
                        lst.BackColor = Color.Red;

                    lst_ok_nio.Items.Add("0");
                }
                lst_pruefung.EnsureVisible(lst_pruefung.Items.IndexOf(lst));
            });
        }

        /// <summary>
        /// Writes a step result into the step's row. With a unit set, the result column gets the
        /// value formatted with prefix and unit; otherwise it gets the result text, or the value
        /// when the text is empty. A value of 9999 writes nothing there. error paints the row beige
        /// instead of red or green, so a step that did not execute stands apart from a failed
        /// measurement. lst_ok_nio still gets "1" or "0" from bewertung.
        /// </summary>
        private void set_listview_ergebnis(string name, Funktionen.prf_funktionen.ergebniss ergebniss, bool error)
        {
            lst_pruefung.Invoke((MethodInvoker)delegate
            {
                ListViewItem lst;
                lst = lst_pruefung.FindItemWithText(name);
                // A step without a row, as when the run view shows no step rows, is skipped, and
                // then nothing is added to lst_ok_nio.
                if (lst == null) return;
                // Limits are replaced only when the row already shows limits and the result
                // carries both; a result without limits (null) leaves the row's limits or dashes.
                if (!string.IsNullOrEmpty(ergebniss.min) && !string.IsNullOrEmpty(ergebniss.max) && lst.SubItems[1].Text != "" && lst.SubItems[2].Text != "")
                {
                    lst.SubItems[2].Text = ergebniss.max;
                    lst.SubItems[1].Text = ergebniss.min;
                }

                if (ergebniss.value != 9999)
                {
                    if (ergebniss.SI_Einheit != "" && ergebniss.SI_Einheit != null)
                        lst.SubItems[3].Text = ablauf_Infos.allg.FindePraefix(ergebniss.value, ergebniss.SI_Einheit);
                    else
                        lst.SubItems[3].Text = ergebniss.text == "" ? ergebniss.value.ToString() : ergebniss.text;
                }
                // This check runs after the one above, so a zero value always ends with the text,
                // even when a unit is set.
                if (ergebniss.value == 0)
                    lst.SubItems[3].Text = ergebniss.text;

                if (ergebniss.bewertung)
                {
                    if (ergebniss.value == 9999)
                        lst.BackColor = Color.Beige;
                    else if (error == true)
                        lst.BackColor = Color.Beige;
                    else
                        lst.BackColor = Color.YellowGreen;

                    lst_ok_nio.Items.Add("1");
                }
                else
                {
                    if (ergebniss.value == 9999)
                        lst.BackColor = Color.Beige;
                    else if (error == true)
                        lst.BackColor = Color.Beige;
                    else
                        lst.BackColor = Color.Red;

                    lst_ok_nio.Items.Add("0");
                }
                lst_pruefung.EnsureVisible(lst_pruefung.Items.IndexOf(lst));
            });
        }

        private void set_listview_ergebnis(string name, string min, string max, Funktionen.prf_funktionen.ergebniss ergebniss)
        {
            lst_pruefung.Invoke((MethodInvoker)delegate
            {
                ListViewItem lst;
                lst = lst_pruefung.FindItemWithText(name);

                if (ergebniss.SI_Einheit != "" && ergebniss.SI_Einheit != null )
                {
                    if (min != "")
                        lst.SubItems[1].Text = ablauf_Infos.allg.FindePraefix(Convert.ToDouble(min), ergebniss.SI_Einheit);
                    else
                        lst.SubItems[1].Text = min.ToString();
                    
                    if (max != "")
                        lst.SubItems[2].Text = ablauf_Infos.allg.FindePraefix(Convert.ToDouble(max), ergebniss.SI_Einheit);
                    else
                        lst.SubItems[2].Text = max.ToString();
                    
                    lst.SubItems[3].Text = ablauf_Infos.allg.FindePraefix(ergebniss.value, ergebniss.SI_Einheit);
                }
                else
                {
                    lst.SubItems[1].Text = min.ToString();
                    lst.SubItems[2].Text = max.ToString();
                    if (ergebniss.text == "")
                        lst.SubItems[3].Text = ergebniss.value.ToString();
                    else
                        lst.SubItems[3].Text = ergebniss.text;
                }
                // When the caller has no limits but the result carries both, the result's own
                // limits fill the columns instead.
                if (ergebniss.min != "" && ergebniss.max != "" && min == "" && max == "")
                {
                    lst.SubItems[1].Text = ergebniss.min;
                    lst.SubItems[2].Text = ergebniss.max;
                }
                if (ergebniss.bewertung)
                {
                    lst.BackColor = Color.YellowGreen;
                    lst_ok_nio.Items.Add("1");
                }
                else
                {
                    lst.BackColor = Color.Red;
                    lst_ok_nio.Items.Add("0");
                }
                lst_pruefung.EnsureVisible(lst_pruefung.Items.IndexOf(lst));
            });
        }

        /// <summary>
        /// Marks the row whose text begins with name as running; a missing row is ignored.
        /// </summary>
        private void set_listview_in_arbeit(string name)
        {
            lst_pruefung.Invoke((MethodInvoker)delegate
            {
                ListViewItem lst;
                lst = lst_pruefung.FindItemWithText(name);
                if (lst != null)
                    lst.BackColor = Color.Yellow;
            });
        }

        /// <summary>
        /// Marks a test's row as running, first adding the test's rows when no row starts with its
        /// text; this is how tests appear during a run without preview. lade_ablauf_ansicht invokes
        /// on the same control from inside this delegate, and that runs directly since the code is
        /// already on the control's thread.
        /// </summary>
        private void set_listview_in_arbeit(pruefung prf, bool add_if_not_there)
        {
            lst_pruefung.Invoke((MethodInvoker)delegate
            {
                ListViewItem lst;
                string pruefungs_txt = prf.nummer + " - " + prf.Name + " - " + prf.Beschreibung;
                lst = lst_pruefung.FindItemWithText(pruefungs_txt);
                if (lst == null)
                    lade_ablauf_ansicht(prf, ablauf_Infos.erweiterte_ansicht);
                lst = lst_pruefung.FindItemWithText(pruefungs_txt);
                if (lst != null)
                    lst.BackColor = Color.Yellow;
            });
        }

        /// <summary>
        /// Paints a row light blue for a step or test that did not execute; later result writes on
        /// the same row can recolour it.
        /// </summary>
        private void set_listview_error(string name)
        {
            lst_pruefung.Invoke((MethodInvoker)delegate
            {
                ListViewItem lst;
                lst = lst_pruefung.FindItemWithText(name);
                if (lst != null)
                    lst.BackColor = Color.LightSkyBlue;
            });
        }

        /// <summary>
        /// Group view updates marshal through lst_pruefung but change lst_gruppe, so both views
        /// must belong to the same UI thread. The group row must already exist, which the add loop
        /// in Pruefablauf_starten ensures.
        /// </summary>
        private void set_grp_listview_in_arbeit(string name)
        {
            lst_pruefung.Invoke((MethodInvoker)delegate
            {
                ListViewItem lst;
                lst = lst_gruppe.FindItemWithText(name);
                lst.BackColor = Color.Yellow;
                lst.SubItems[1].Text = "in Arbeit";
            });
        }

        /// <summary>
        /// Used for groups left out by a run's group filter.
        /// </summary>
        private void set_grp_listview_ausgelassen(string name)
        {
            lst_pruefung.Invoke((MethodInvoker)delegate
            {
                ListViewItem lst;
                lst = lst_gruppe.FindItemWithText(name);
                lst.BackColor = Color.LightSkyBlue;
                lst.SubItems[1].Text = "Übersprungen";
            });
        }

        /// <summary>
        /// Used when a step fails to execute, and for each group with a failed evaluation in the
        /// run.
        /// </summary>
        private void set_grp_listview_error(string name)
        {
            lst_pruefung.Invoke((MethodInvoker)delegate
            {
                ListViewItem lst;
                lst = lst_gruppe.FindItemWithText(name);
                lst.BackColor = Color.Red;
                lst.SubItems[1].Text = "error";
            });
        }

        private void set_grp_listview_OK(string name)
        {
            lst_pruefung.Invoke((MethodInvoker)delegate
            {
                ListViewItem lst;
                lst = lst_gruppe.FindItemWithText(name);
                lst.BackColor = Color.YellowGreen;
                lst.SubItems[1].Text = "Ok";
            });
        }

        /// <summary>
        /// Adds a group row with status "-" only if no row starts with the name yet, so a group
        /// shared by many tests gets one row.
        /// </summary>
        private void set_grp_listview_add(string name)
        {
            lst_pruefung.Invoke((MethodInvoker)delegate
            {
                ListViewItem lst;
                lst = lst_gruppe.FindItemWithText(name);

                if (lst == null)
                {
                    lst = new ListViewItem();
                    lst.Text = name;
                    lst.SubItems.Add("-");
                    lst_gruppe.Items.Add(lst);
                }
            });
        }

        /// <summary>
        /// Empties the result view and its title list together so the two stay aligned. The title
        /// list is cleared directly when no marshalling is needed, as with the list box the first
        /// constructor creates.
        /// </summary>
        private void clr_lst_pruefung()
        {
            lst_pruefung.Invoke((MethodInvoker)delegate
            {
                lst_pruefung.Items.Clear();
            });

            if(lst_zusatz_titel.InvokeRequired)
            {
                lst_zusatz_titel.Invoke((MethodInvoker)delegate
                {
                    lst_zusatz_titel.Items.Clear();
                });
            }
            else
                lst_zusatz_titel.Items.Clear();
        }

        private void clr_lst_gruppe()
        {
            lst_pruefung.Invoke((MethodInvoker)delegate
            {
                lst_gruppe.Items.Clear();
            });
        }

        /// <summary>
        /// Acts only in hold mode and only for a test's evaluation step (bewertung_von, -1 when
        /// there is none). It runs the step, shows its value, bewertung and limits, and repeats
        /// while the user picks Retry. Limits come from the result when it carries a min, otherwise
        /// from the evaluation step's parameters. It returns false on every path and the caller
        /// does not use the value. After it returns, Pruefablauf_starten executes the same step
        /// once more, so the final result comes from that run.
        /// </summary>
        private bool hold_ablauf(pruefung prf, Funktionen.prf_funktionen funktion)
        {
            if (ablauf_Infos.hold_on_pruefung == true)
            {
                if (prf.bewertung_von != -1 && prf.get_funktionen(prf.bewertung_von).id == funktion.id)
                {
                    bool wiederholen = false;

                    do
                    {
                        // A failed execution ends the repeat.
                        wiederholen = false;
                        if (prf.execute_funktion(funktion))
                        {
                            string msg_messwert = "";
                            string min = "";
                            string max = "";

                            if (funktion.Ergebniss.min != "" && funktion.Ergebniss.min != null)
                            {
                                min = funktion.Ergebniss.min;
                                max = funktion.Ergebniss.max;
                            }
                            else
                                prf.get_funktionen(prf.bewertung_von).get_parameter_min_max(ref min, ref max);

                            // A null text shows the number with its unit; any other text, even an
                            // empty one, is shown as it is.
                            if (funktion.Ergebniss.text == null)
                            {
                                msg_messwert = funktion.Ergebniss.value.ToString() + funktion.Ergebniss.SI_Einheit;
                            }
                            else
                            {
                                msg_messwert = funktion.Ergebniss.text.ToString();
                            }
                            ablauf_Infos.allg.debug_log += "ablauf - hold_ablauf: " + prf.Name + " die Grenzen sind: " + min + " < -" + msg_messwert + "-> " + max;

                            if (MessageBox.Show($"Die Prüfung: \n\n" + prf.Name + $"\n\nwurde in der Funktion: \n\n" + funktion.Name + "\n\nangehalten. "
                                    + "\nDer aktuelle Messwert ist: " + $"'{msg_messwert}' ---> Bewertung: " + funktion.Ergebniss.bewertung
                                    + "\ndie Grenzen sind: " + min + " <- " + msg_messwert + " -> " + max + "\n\n"
                                    + "[Retry] wird die Prüfung erneut ausgeführt \n" +
                                    "[Cancel] wird der Ablauf fortgesetzt (nächste Prüfung).",
                                    "Prüfablauf angehalten", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand) == DialogResult.Retry)
                                wiederholen = true;
                            else
                                wiederholen = false;
                        }
                    }
                    while (wiederholen == true);
                }
            }
            return false;
        }

        /// <summary>
        /// Runs every group: an empty filter list is passed on, which the full overload treats as
        /// no filter.
        /// </summary>
        public bool Pruefablauf_starten(ListView lst_gruppe, ListView lst_pruefung, int modultyp, bool praefix, 
                                        bool continue_on_error, bool vorschau, ref string error, ref bool ges_ergebnis)
        {
            return Pruefablauf_starten(lst_gruppe, lst_pruefung, modultyp, praefix, continue_on_error, new List<string>() { }, vorschau, ref error, ref ges_ergebnis);
        }

        /// <summary>
        /// Runs the sequence and reports through error and ges_ergebnis. It returns false when a
        /// controller is missing, or when a step fails to execute and the run is aborted. It
        /// returns true when the loop ends, when a stop is requested or when a failed evaluation
        /// stops it, so the caller must read ges_ergebnis for the verdict. ges_ergebnis is written
        /// only when a test with an evaluation step runs or on abort; otherwise it keeps the
        /// caller's value. The instruments are reset at the end and on abort, but not on the early
        /// false for missing controllers.
        /// </summary>
        public bool Pruefablauf_starten(ListView lst_gruppe, ListView lst_pruefung, int modultyp, bool praefix, 
                                        bool continue_on_error, List<string> gruppenname, bool vorschau, ref string error, ref bool ges_ergebnis)
        {
            ablauf_Infos.allg.debug_log += "ablauf - Pruefablauf_starten: ";
            if( steuer_netzteil == null || steuer_matrix == null || steuer_last == null || steuer_multimeter == null )
            {
                error = "Pruefablauf_starten, Geräete nicht richtig initialisiert!.";
                ablauf_Infos.allg.debug_log += "ablauf - Error Pruefablauf_starten: " + error;
                return false;
            }
            else
            {
                this.lst_gruppe = lst_gruppe;
                this.lst_pruefung = lst_pruefung;
                this.modultyp = modultyp;
                // Sets allg's prefix option from praefix before any result is formatted.
                ablauf_Infos.allg.prefix = praefix;
                ablauf_Infos.allg.prefix_nachkomma = 5;

                ablauf_Infos.allg.debug_log += "ablauf - Pruefablauf_starten, Lade Prüfungen und Gruppen";
                clr_lst_pruefung();
                clr_lst_gruppe();

                // Every test's group gets a row, even when filtered out. Only tests in the filter
                // are initialized with the instruments and, in preview mode, drawn in advance.
                for (int i = 0; i < lst_pruefungen.Count; i++)
                {
                    set_grp_listview_add(lst_pruefungen[i].Gruppe);
                    if (gruppenname.Count > 0)
                    {
                        if (!gruppenname.Contains(lst_pruefungen[i].Gruppe))
                        {
                            continue;
                        }
                    }
                    lst_pruefungen[i].init_prf(steuer_netzteil, steuer_matrix, steuer_last, steuer_multimeter, Kamera);
                    if (vorschau == true)
                        lade_ablauf_ansicht(lst_pruefungen[i], ablauf_Infos.erweiterte_ansicht);
                }

                current_idx = 0;
                // Groups with a failed evaluation in this run; they and the overall result stay NOK.
                List<string> nio_gruppen = new List<string>();
                // Example with groups A and B and a filter of ["B"]: a test in A was not
                // initialized above. Here its group is briefly marked running, then set to
                // Übersprungen, and the test is skipped.
                while (current_idx < lst_pruefungen.Count)
                {
                    if (prf_abbrechen)
                    {
                        ablauf_Infos.allg.debug_log += "ablauf - Abbruch durch Benutzer";
                        prf_abbrechen = false;
                        break;
                    }

                    pruefung prf = lst_pruefungen[current_idx];
                    string pruefungs_txt = prf.nummer + " - " + prf.Name + " - " + prf.Beschreibung;

                    ablauf_Infos.allg.debug_log += "ablauf - Pruefablauf_starten Name: " + pruefungs_txt;
                    // Disabled tests are passed over with no view change.
                    if (prf.aktiviert == true)
                    {
                        ablauf_Infos.allg.debug_log += "ablauf - Pruefablauf_starten Ausführen, Name: " + pruefungs_txt;

                        set_grp_listview_in_arbeit(prf.Gruppe);
                        if (gruppenname.Count > 0)
                        {
                            if (!gruppenname.Contains(prf.Gruppe))
                            {
                                set_grp_listview_ausgelassen(prf.Gruppe);
                                current_idx++;
                                continue;
                            }
                        }
                        set_listview_in_arbeit(prf, true);

                        for (int i = 0; i < prf.get_funktionen_count(); i++)
                        {
                            Funktionen.prf_funktionen funktion = prf.get_funktionen(i);
                            string func_txt = "\t" + funktion.nummer + " - " + funktion.Beschreibung + " - " + funktion.id;

                            ablauf_Infos.allg.debug_log += "ablauf - Pruefablauf_starten Funktion: " + func_txt;
                            if (funktion.aktiviert)
                            {
                                ablauf_Infos.allg.debug_log += "ablauf - Pruefablauf_starten Ausführen, Funktion: " + func_txt;

                                set_listview_in_arbeit(func_txt);
                                bool fehler_listview = false;
                                hold_ablauf(prf, funktion);
                                bool abbruch = false;
                                string fehlercode = "";
                                // A false return means the step did not execute: the test row,
                                // step row and group are painted as errors. The run then stops
                                // unless debug mode is on and the user answers Yes.
                                if (!prf.execute_funktion(funktion))
                                {
                                    set_listview_error(pruefungs_txt);
                                    set_listview_error(func_txt);
                                    set_grp_listview_error(prf.Gruppe);

                                    error = func_txt + "\n" + $" Interner Fehler in Schritt:" + funktion.step + ". Funktion wurde nicht ordnungsgemäß ausgeführt.";
                                    fehlercode = funktion.step.ToString();
                                    fehler_listview = true;

                                    if(ablauf_Infos.debug_modus == true)
                                    {
                                        if (MessageBox.Show("Fehler aufgetreten soll weiter gemacht werden?\n " + error, "Fehler", MessageBoxButtons.YesNo) == DialogResult.No)
                                        {
                                            abbruch = true;
                                        }
                                        else
                                        {
                                            error = error + "\n\n" + " Prüfung wird forgeführt obwohl schwerwiegender Fehler vorliegt.";
                                        }
                                    }
                                    else
                                    {
                                        abbruch = true;
                                    }
                                    ablauf_Infos.allg.debug_log += "ablauf - Pruefablauf_starten Ausführen, Funktion Fehler: " + error;

                                    // The unit is cleared so the result writes below show the
                                    // errorcode text instead of a formatted value; this also keeps
                                    // the "Ok" limits in the next call from being parsed as
                                    // numbers.
                                    funktion.Ergebniss.SI_Einheit = null;
                                    funktion.Ergebniss.bewertung = false;
                                    funktion.Ergebniss.text = "NOk (errorcode: " + fehlercode + ")";
                                    
                                }
                                // A null text becomes empty, so the step row shows the value
                                // instead.
                                if (funktion.Ergebniss.text == null)
                                    funktion.Ergebniss.text = "";
                                set_listview_ergebnis(func_txt, funktion.Ergebniss, fehler_listview);
                                if (abbruch == true)
                                {
                                    // Before stopping, the test row is filled from the failed
                                    // step, with "Ok" written into both limit columns, and a reset
                                    // is sent to the instruments.
                                    set_listview_ergebnis(pruefungs_txt, "Ok", "Ok", funktion.Ergebniss);
                                    error = error + "\n\n" + " Prüfung wird abgebrochen!";

                                    // A separate step object drives the instrument reset, using
                                    // the same controllers as the run.
                                    Funktionen.prf_funktionen.ergebniss ergebniss = new Funktionen.prf_funktionen.ergebniss();
                                    Funktionen.prf_funktionen Reset_Funktion = new Funktionen.prf_funktionen(ablauf_Infos);
                                    Reset_Funktion.init_devices(steuer_netzteil, steuer_matrix, steuer_last, steuer_multimeter, Kamera);
                                    Reset_Funktion.prf_005_Reset_make(ref ergebniss);
                                    ges_ergebnis = false;
                                    return false;
                                }
                            }
                        }

                        // With an evaluation step, its result and its parameter limits become the
                        // test row's result and decide whether the test passes. Example: a failed
                        // test in group A adds A to nio_gruppen and turns ges_ergebnis false for
                        // the rest of the run. A is then shown red even if later tests in A pass.
                        if (prf.bewertung_von != -1)
                        {
                            string min = "";
                            string max = "";

                            prf.get_funktionen(prf.bewertung_von).get_parameter_min_max(ref min, ref max);
                            set_listview_ergebnis(pruefungs_txt, min, max, prf.get_funktionen(prf.bewertung_von).Ergebniss);
                            if (prf.get_funktionen(prf.bewertung_von).Ergebniss.bewertung == false) nio_gruppen.Add(prf.Gruppe);
                            ges_ergebnis = nio_gruppen.Count == 0;

                            // Without continue_on_error, the first failed evaluation leaves the
                            // loop. The break skips the group colouring below, so that group row
                            // keeps "in Arbeit", and the final reset still runs.
                            if (!continue_on_error && prf.get_funktionen(prf.bewertung_von).Ergebniss.bewertung == false)
                            {
                                ablauf_Infos.allg.debug_log += "ablauf - Pruefablauf_starten Bewertung -> NOK";
                                ges_ergebnis = false;
                                break;
                            }
                            else
                            {
                                ablauf_Infos.allg.debug_log += "ablauf - Pruefablauf_starten Bewertung -> OK";
                            }
                        }
                        else
                        {
                            // A test without an evaluation step counts as passed.
                            set_listview_ergebnis(pruefungs_txt, 9999, "", true);
                            ablauf_Infos.allg.debug_log += "ablauf - Pruefablauf_starten keine Bewertung -> OK";
                        }

                        if (nio_gruppen.Contains(prf.Gruppe)) set_grp_listview_error(prf.Gruppe);
                        else set_grp_listview_OK(prf.Gruppe);
                    }
                    ablauf_Infos.allg.debug_log += "ablauf - Pruefablauf_starten Fertig";
                    ablauf_Infos.allg.debug_log += "-----------------------------------------------------------";
                    current_idx++;
                }

                // Instrument reset after the loop, reached by the normal end, a stop request or a
                // failed evaluation.
                Funktionen.prf_funktionen.ergebniss ergebniss_ende = new Funktionen.prf_funktionen.ergebniss();
                Funktionen.prf_funktionen Reset_Funktion_Ende = new Funktionen.prf_funktionen(ablauf_Infos);
                Reset_Funktion_Ende.init_devices(steuer_netzteil, steuer_matrix, steuer_last, steuer_multimeter, Kamera);
                Reset_Funktion_Ende.prf_005_Reset_make(ref ergebniss_ende);

                ablauf_Infos.allg.debug_log += "ablauf - Fertig";
                // Clears any stop request that arrived after the last check so it does not end the
                // next run.
                prf_abbrechen = false;
                return true;
            }
        }

        /// <summary>
        /// Adds one editor row for each test, enabled or not, with its checkbox taken from
        /// aktiviert. The columns hold min, max, the evaluation step ID, the test ID, and the IDs
        /// of steps of type prf_003_Pruefung or prf_019_Pruefung_Byte joined with ";", trailing
        /// semicolon included. With schritte_anzeigen, one smaller row per step follows with its
        /// limits and ID. Unlike the run view, every test is shown here.
        /// </summary>
        private void lade_editor_ansicht(pruefung prf, bool schritte_anzeigen)
        {
            lst_pruefung.Invoke((MethodInvoker)delegate
            {
                ListViewItem lst;
                lst = new ListViewItem();
                string txt = prf.nummer + " - " + prf.Name + " - " + prf.Beschreibung;
                lst.Text = txt;

                if (prf.aktiviert)
                    lst.Checked = true;
                else
                    lst.Checked = false;

                bool mess_prf = false;

                if (prf.bewertung_von != -1)
                {
                    Funktionen.prf_funktionen funktion_tmp = prf.get_funktionen(prf.bewertung_von);
                    string min = "";
                    string max = "";
                    if (funktion_tmp.get_parameter_min_max(ref min, ref max) == true)
                    {
                        lst.SubItems.Add(min);
                        lst.SubItems.Add(max);
                    }
                    else
                    {
                        lst.SubItems.Add("-");
                        lst.SubItems.Add("-");
                    }
                    lst.SubItems.Add(funktion_tmp.id);

                    if(funktion_tmp.typ == (int)Funktionen.prf_funktionen.Funktionstype.prf_053_SAVE_VALUE_DOUBLE
                    || funktion_tmp.typ == (int)Funktionen.prf_funktionen.Funktionstype.prf_057_SAVE_VALUE_STRING)
                        mess_prf = true;
                    
                }
                else
                {
                    lst.SubItems.Add("-");
                    lst.SubItems.Add("-");
                    lst.SubItems.Add("-");
                }

                lst.SubItems.Add(prf.pruefungs_ID);

                // Enabled tests are green; a test whose evaluation step is one of the two
                // save-value types turns MediumVioletRed, overriding the green.
                if (prf.aktiviert)
                    lst.BackColor = Color.YellowGreen;
                
                if (mess_prf)
                    lst.BackColor = Color.MediumVioletRed;

                //eigene pruefungs_id um verschachtelung zu realisieren
                string test_ids = "";
                for (int i = 0; i < prf.get_funktionen_count(); i++)
                {
                    Funktionen.prf_funktionen funktion_tmp = prf.get_funktionen(i);
                    if (funktion_tmp.typ == (int)Funktionen.prf_funktionen.Funktionstype.prf_003_Pruefung ||
                        funktion_tmp.typ == (int)Funktionen.prf_funktionen.Funktionstype.prf_019_Pruefung_Byte)
                    {
                        test_ids += funktion_tmp.id + ";";
                    }
                }
                lst.SubItems.Add(test_ids);
                lst_pruefung.Items.Add(lst);

                if (schritte_anzeigen)
                {
                    for (int i = 0; i < prf.get_funktionen_count(); i++)
                    {
                        Funktionen.prf_funktionen funktion = prf.get_funktionen(i);

                        string max = "";
                        string min = "";
                        bool grenzen_vorhanden = funktion.get_parameter_min_max(ref min, ref max);

                        ListViewItem lst_funktion;
                        lst_funktion = new ListViewItem();
                        float neueGroesse = lst_funktion.Font.Size - 1;
                        lst_funktion.Font = new Font("Microsoft Sans Serif", neueGroesse);
                        lst_funktion.Text = "\t\t" + funktion.nummer + " - " + funktion.Beschreibung;

                        if (grenzen_vorhanden == true)
                        {
                            lst_funktion.SubItems.Add(min);
                            lst_funktion.SubItems.Add(max);
                            lst_funktion.SubItems.Add(funktion.id);
                        }
                        else
                        {
                            lst_funktion.SubItems.Add("-");
                            lst_funktion.SubItems.Add("-");
                            lst_funktion.SubItems.Add(funktion.id);
                        }

                        // A step row is green only when both the step and its test are enabled.
                        if (prf.aktiviert && funktion.aktiviert)
                            lst_funktion.BackColor = Color.YellowGreen;

                        lst_pruefung.Items.Add(lst_funktion);
                    }
                }
            });
        }

        /// <summary>
        /// Enables or disables all tests in memory; nothing is saved until save_ablauf.
        /// </summary>
        public void Pruefablauf_spz_editor_prf_aktive(bool aktive)
        {
            foreach (pruefung prf in lst_pruefungen)
                prf.aktiviert = aktive;
        }

        /// <summary>
        /// Shows the whole sequence in the editor list, clearing it and its title list first, and
        /// returns true on every path.
        /// </summary>
        public bool Pruefablauf_spz_editor(ListView lst_pruefung, bool erweiterte_ansicht)
        {
            ablauf_Infos.allg.debug_log += "ablauf - Pruefablauf_spz_editor: ";
            this.lst_pruefung = lst_pruefung;

            ablauf_Infos.allg.debug_log += "ablauf - Pruefablauf_spz_editor, Lade Prüfungen und Gruppen";
            clr_lst_pruefung();
            for (int i = 0; i < lst_pruefungen.Count; i++)
            {
                lade_editor_ansicht(lst_pruefungen[i], erweiterte_ansicht);
            }

            ablauf_Infos.allg.debug_log += "ablauf - Fertig";
            
            return true;
        }

        /// <summary>
        /// Returns the parameter edit panel of the first step with this ID in any test, placed at
        /// 10,10, or null when no step matches.
        /// </summary>
        public Panel edit_prf_funktion(string id)
        {
            for (int i = 0; i < lst_pruefungen.Count; i++)
            {
                pruefung prf = lst_pruefungen[i];
                for (int ii = 0; ii < prf.get_funktionen_count(); ii++)
                {
                    Funktionen.prf_funktionen funktion = prf.get_funktionen(ii);
                    if (funktion.id == id)
                    {
                        return funktion.get_panel_edit_paramter(10, 10, false);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the panel for the test with this ID, placed at 10,10, or null when no test
        /// matches.
        /// </summary>
        public Panel edit_prf(string pruefungs_ID)
        {
            for (int i = 0; i < lst_pruefungen.Count; i++)
            {
                pruefung prf = lst_pruefungen[i];
                if (prf.pruefungs_ID == pruefungs_ID)
                {
                    return prf.get_prf_panel(10, 10);
                }
            }
            return null;
        }
    }
}
