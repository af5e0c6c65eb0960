/*
 * Keeps one test as an ordered list of prf_funktionen. The list is loaded from and saved to a
 * semicolon-separated step file, each function is run according to its numeric type, and the
 * test's own fields can be edited through a small WinForms panel. The step file's first line holds
 * the test fields, and each further line holds one function as type;name;id. Each function loads
 * and saves its own parameters separately, through load_config_para and save_config_para. Loading
 * does not hand out device objects; only init_prf does, so it has to run after the functions are
 * in the list. Reordering and deleting need the editor license check to pass, while adding does
 * not check it.
 */
using Prüfsystem.Geräteklassen;
using Prüfsystem.Prueffunktionen;
using Prüfsystem.Prueffunktionen.Funktionen;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Prüfsystem.Prueffunktionen
{

	public class pruefung
	{
		/// <summary>
		/// Step list in the order written to the step file; positions used by get_funktionen,
		/// move_funktion and del_funktion are indexes into this list.
		/// </summary>
		List<prf_funktionen> funktionen;
		/// <summary>
		/// Shared run information: the config directory, the file handler, the program version and
		/// the editor flag.
		/// </summary>
		ablauf.stc_ablauf_infos ablauf_Infos;
		/// <summary>
		/// Device objects stored by the second constructor or by init_prf and passed on to each
		/// function in init_prf.
		/// </summary>
		Prüfsystem.Global.gbl_steuer_netzteil steuer_netzteil;
		gbl_steuer_matrix steuer_matrix;
		gbl_steuer_last steuer_last;
		Prüfsystem.Global.gbl_steuer_multimeter steuer_multimeter;
		mvcam Kamera;
		/// <summary>
		/// One static generator shared by all instances, used only by RandomString to build
		/// function ids.
		/// </summary>
		static Random random = new Random();


		public string Name { get; set; }
		public string Beschreibung { get; set; }
		public string nummer { get; set; }
		public bool aktiviert { get; set; }
		public string Gruppe { get; set; }
		public string pruefungs_ID { get; set; }
		/// <summary>
		/// Written to and read from the sixth field of the step file header; load_pruefung leaves
		/// it at -1 when that field is missing or not a number.
		/// </summary>
		public int bewertung_von { get; set; }

		/// <summary>
		/// Klasse pruefung generieren
		/// </summary>
		/// <param name="ablauf_Infos">
		/// Infos zum Verzeichniss etc. des Prüfobjekts
		/// </param>
		public pruefung(ablauf.stc_ablauf_infos ablauf_Infos)
		{


			// This constructor neither loads a step file nor stores devices, so the list starts
			// empty until add_funktion or load_pruefung is called.
			this.ablauf_Infos = ablauf_Infos;
			funktionen = new List<prf_funktionen>();
		}
		public string ablauf_name { get; set; }

		/// <summary>
		/// Prüfung generieren
		/// </summary>
		/// <param name="ablauf_Infos">Infos zur Prüfung</param>
		/// <param name="steuer_netzteil">Netzteil Objekt</param>
		/// <param name="steuer_matrix">Matrix Objekt</param>
		/// <param name="steuer_last">Last Objekt</param>
		/// <param name="steuer_multimeter">Multimeter Objekt</param>
		/// <param name="Kamera">Kamera Objekt</param>
		public pruefung(
			ablauf.stc_ablauf_infos ablauf_Infos,
			Prüfsystem.Global.gbl_steuer_netzteil steuer_netzteil,
			gbl_steuer_matrix steuer_matrix,
			gbl_steuer_last steuer_last,
			Prüfsystem.Global.gbl_steuer_multimeter steuer_multimeter,
			mvcam Kamera
			)
		{


			this.ablauf_Infos = ablauf_Infos;
			this.steuer_netzteil = steuer_netzteil;
			this.steuer_matrix = steuer_matrix;
			this.steuer_last = steuer_last;
			this.steuer_multimeter = steuer_multimeter;
			this.Kamera = Kamera;

			funktionen = new List<prf_funktionen>();
			// The return value is dropped here; the call is made for its side effect of setting
			// ablauf_Infos.editor_aktiv when the key file allows it.
			check_editor_freigabe();

			// Reads the file chosen by the current pruefungs_ID and ablauf_name; a failure is
			// reported only through the ignored return value, leaving the list empty or partly
			// filled.
			load_pruefung();
		}

		/// <summary>
		/// Returns true only when the key file in the config directory exists and its first line is
		/// exactly the expected marker, and then also sets the editor flag.
		/// </summary>
		bool check_editor_freigabe()
		{

			try
			{
				// A missing or unreadable file throws here, and an empty file throws at lines[0];
				// both land in the catch and give false.
				string[] lines = File.ReadAllLines(ablauf_Infos.config_dir + "\\lizenzkeys.shsw");
				if (lines[0] == "Ablaufeditor_aktiv")
				{
					ablauf_Infos.editor_aktiv = true;
					return true;
				}
			}
			catch
			{
				// Wenns nicht geht ist kein Editormodus erlaubt.
			}
			return false;
		}

		/// <summary>
		/// Builds a string of the given length, drawing each character uniformly from 26 capital
		/// letters and 10 digits; a length of 10 gives 36^10 possible ids, and a length of 0 gives
		/// an empty string.
		/// </summary>
		public static string RandomString(int length)
		{
			const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
			return new string(Enumerable.Repeat(chars, length)
			  .Select(s => s[random.Next(s.Length)]).ToArray());
		}


		/// <summary>
		/// Überprüft, ob gespeicherte Lizenzschlüssel eine Bedienung des Editors ohne die originale
		/// Hard und Soft Umgebung zulässt.
		/// </summary>
		public bool get_editor_freigabe()
		{

			// Reads the key file again on every call instead of caching the result, so a file
			// added or removed at run time takes effect on the next editor action.
			return check_editor_freigabe();
		}


		/// <summary>
		/// Gibt Anzahl von Funktionen aus der Prüfung zurück
		/// </summary>
		public int get_funktionen_count()
		{

			return funktionen.Count;
		}

		/// <summary>
		/// gibt eine Funktion aus der Prüfung zurück.
		/// </summary>
		/// <param name="index"></param>
		public prf_funktionen get_funktionen(int index)
		{

			// An index outside 0..Count-1 throws ArgumentOutOfRangeException from the list.
			return funktionen[index];
		}


		/// <summary>
		/// sucht eine Funktion der Prüfung anhand ihres Namens
		/// </summary>
		/// <param name="name"></param>
		/// <param name="funktion"></param>
		public bool get_funktionen(string name, ref prf_funktionen funktion)
		{

			// Linear search with case-sensitive string comparison; the first function with a
			// matching Name wins, and on no match the ref argument is left unchanged.
			for (int i = 0; i < funktionen.Count(); i++)
			{

				if (funktionen[i].Name == name)
				{

					funktion = funktionen[i];
					return true;

				}

			}

			return false;
		}

		/// <summary>
		///  Funktionszeile verschieben.
		/// </summary>
		/// <param name="oldidx"></param>
		/// <param name="newidx"></param>
		public void move_funktion(int oldidx, int newidx)
		{

			// Without the editor license the call does nothing and reports nothing; the new order
			// is not saved here.
			if (check_editor_freigabe())
			{

				// newidx counts positions after the removal: moving index 0 to 2 in [A,B,C]
				// removes A to give [B,C], then inserts at 2 to give [B,C,A].
				prf_funktionen func = funktionen[oldidx];
				funktionen.RemoveAt(oldidx);
				funktionen.Insert(newidx, func);
			}
		}

		/// <summary>
		/// fkt an idx in funktionen löschen
		/// </summary>
		/// <param name="idx"></param>
		public void del_funktion(int idx)
		{

			if (check_editor_freigabe())
			{
				// The function's stored parameters are removed before it leaves the list, and the
				// step file is rewritten right after, so the file no longer names a function whose
				// parameters are gone.
				funktionen[idx].del_config_para();

				funktionen.RemoveAt(idx);

				// The bool result of the save is not checked, so a failed save leaves the list and
				// the file out of step.
				save_pruefung();
			}
		}



		/// <summary>
		/// Initialisiert die Funktions Parameter der Funktion passend zum Typ
		/// </summary>
		/// <param name="funktion"></param>
		/// <param name="typ"></param>
		void init_funktionen(prf_funktionen funktion, int typ)
		{

			// The type numbers here must match those in execute_funktion and the type written to
			// the step file; an unknown type skips init without any error.
			if (typ == 1)
			{

				// Each branch sets the default parameters for its type; the matching _make method
				// in execute_funktion expects them.
				funktion.prf_001_power_init();
			}
			else if (typ == 2)
			{

				funktion.prf_002_PowerRampe_init();
			}
			else if (typ == 3)
			{

				funktion.prf_003_Wiederstandsmessung_init();
			}
			else if (typ == 4)
			{

				funktion.prf_004_Warten_init();
			}
			else if (typ == 5)
			{

				funktion.prf_005_Reset_init();
			}
			else if (typ == 6)
			{

				funktion.prf_006_PowerRampeBisStrom_init();
			}
			else if (typ == 7)
			{

				funktion.prf_007_LED_init();
			}
			else if (typ == 8)
			{

				funktion.prf_008_matrix_set_cross_init();
			}
			else if (typ == 9)
			{

				funktion.prf_009_power_mess_volt_init();
			}
			else if (typ == 10)
			{

				funktion.prf_010_power_mess_strom_init();
			}
			else if (typ == 11)
			{

				funktion.prf_011_plasma_testmodus_init();
			}
			else if (typ == 12)
			{

				funktion.prf_012_matrix_clr_cross_init();
			}
			else if (typ == 13)
			{

				funktion.prf_013_Plasma_Modulinfos_init();
			}
			else if (typ == 14)
			{

				funktion.prf_014_Plasma_SW_Version_init();
			}
			else if (typ == 15)
			{

				funktion.prf_015_Plasma_CPUIdent_init();
			}
			else if (typ == 16)
			{

				funktion.prf_016_Plasma_Temperatur_init();
			}
			else if (typ == 17)
			{

				funktion.prf_017_Plasma_Spannungen_init();
			}
			else if (typ == 18)
			{

				funktion.prf_018_Plasma_Scheibenart_init();
			}
			else if (typ == 19)
			{

				funktion.prf_019_Plasma_Scheibenadresse_init();
			}
			else if (typ == 20)
			{

				funktion.prf_020_Plasma_Strom_init();
			}
			else if (typ == 21)
			{

				funktion.prf_021_Plasma_HW_Version_init();
			}
			else if (typ == 22)
			{

				funktion.prf_022_Plasma_SysStatus_init();
			}
			else if (typ == 23)
			{

				funktion.prf_023_Plasma_LED_schalten_init();
			}
			else if (typ == 24)
			{

				funktion.prf_024_Plasma_IO_init();
			}
			else if (typ == 25)
			{

				funktion.prf_025_Last_set_init();
			}
			else if (typ == 26)
			{

				funktion.prf_026_Spannungsmessung_init();
			}
			else if (typ == 27)
			{

				funktion.prf_027_Spannungsmessung_init();
			}
			else if (typ == 28)
			{

				funktion.prf_028_Strommessung_init();
			}
			else if (typ == 29)
			{
				funktion.prf_029_Strommessung_init();
			}
			else if (typ == 30)
			{
				funktion.prf_030_Plasma_PWM_init();
			}
			else if (typ == 31)
			{
				funktion.prf_031_Ping_init();
			}
		}



		/// <summary>
		/// übergebene Funktion passend zu ihrem Typ ausführen
		/// </summary>
		/// <param name="funktion"></param>
		public bool execute_funktion(prf_funktionen funktion)
		{

			prf_funktionen.ergebniss erg;

			// A fresh result object is made for each run; only the bool from the _make method
			// leaves this method, and the result filled through ref is dropped.
			erg = new prf_funktionen.ergebniss();

			if (funktion.typ == 1)
			{

				// Devices are taken from the function itself, so init_prf must have run for it
				// before this call.
				return funktion.prf_001_power_make(ref erg);
			}
			else if (funktion.typ == 2)
			{

				return funktion.prf_002_PowerRampe_make(ref erg);
			}
			else if (funktion.typ == 3)
			{

				return funktion.prf_003_Wiederstandsmessung_make(ref erg);
			}
			else if (funktion.typ == 4)
			{

				return funktion.prf_004_Warten_make(ref erg);
			}
			else if (funktion.typ == 5)
			{

				return funktion.prf_005_Reset_make(ref erg);
			}
			else if (funktion.typ == 6)
			{

				return funktion.prf_006_PowerRampeBisStrom_make(ref erg);
			}
			else if (funktion.typ == 7)
			{

				return funktion.prf_007_LED_make(ref erg);
			}
			else if (funktion.typ == 8)
			{

				return funktion.prf_008_matrix_set_cross_make(ref erg);
			}
			else if (funktion.typ == 9)
			{

				return funktion.prf_009_power_mess_volt_make(ref erg);
			}
			else if (funktion.typ == 10)
			{

				return funktion.prf_010_power_mess_strom_make(ref erg);
			}
			else if (funktion.typ == 11)
			{

				return funktion.prf_011_plasma_testmodus_make(ref erg);
			}
			else if (funktion.typ == 12)
			{

				return funktion.prf_012_matrix_clr_cross_make(ref erg);
			}
			else if (funktion.typ == 13)
			{

				return funktion.prf_013_Plasma_Modulinfos_make(ref erg);
			}
			else if (funktion.typ == 14)
			{

				return funktion.prf_014_Plasma_SW_Version_make(ref erg);
			}
			else if (funktion.typ == 15)
			{

				return funktion.prf_015_Plasma_CPUIdent_make(ref erg);
			}
			else if (funktion.typ == 16)
			{

				return funktion.prf_016_Plasma_Temperatur_make(ref erg);
			}
			else if (funktion.typ == 17)
			{

				return funktion.prf_017_Plasma_Spannungen_make(ref erg);
			}
			else if (funktion.typ == 18)
			{

				return funktion.prf_018_Plasma_Scheibenart_make(ref erg);
			}
			else if (funktion.typ == 19)
			{

				return funktion.prf_019_Plasma_Scheibenadresse_make(ref erg);
			}
			else if (funktion.typ == 20)
			{

				return funktion.prf_020_Plasma_Strom_make(ref erg);
			}
			else if (funktion.typ == 21)
			{

				return funktion.prf_021_Plasma_HW_Version_make(ref erg);
			}
			else if (funktion.typ == 22)
			{

				return funktion.prf_022_Plasma_SysStatus_make(ref erg);
			}
			else if (funktion.typ == 23)
			{

				return funktion.prf_023_Plasma_LED_schalten_make(ref erg);
			}
			else if (funktion.typ == 24)
			{

				return funktion.prf_024_Plasma_IO_make(ref erg);
			}
			else if (funktion.typ == 25)
			{

				return funktion.prf_025_Last_set_make(ref erg);
			}
			else if (funktion.typ == 26)
			{

				return funktion.prf_026_Spannungsmessung_make(ref erg);
			}
			else if (funktion.typ == 27)
			{

				return funktion.prf_027_Spannungsmessung_make(ref erg);
			}
			else if (funktion.typ == 28)
			{

				return funktion.prf_028_Strommessung_make(ref erg);
			}
			else if (funktion.typ == 29)
			{

				return funktion.prf_029_Strommessung_make(ref erg);
			}
			else if (funktion.typ == 30)
			{

				return funktion.prf_030_Plasma_PWM_make(ref erg);
			}
			else if (funktion.typ == 31)
			{

				return funktion.prf_031_Ping_make(ref erg);
			}
			else
				return false;
		}

		/// <summary>
		/// fügt prueffunktion zum Programmablauf hinzu
		/// </summary>
		/// <param name="funktion"></param>
		public bool add_funktion(prf_funktionen funktion)
		{

			// Adds the caller's object as it is: no init by type, no id and no devices, and
			// nothing is saved.
			funktionen.Add(funktion);

			return true;
		}


		/// <summary>
		/// fügt prueffunktion zum Programmablauf hinzu
		/// </summary>
		/// <param name="typ"></param>
		/// <param name="nummer"></param>
		public bool add_funktion(int typ, string nummer)


		{

			// Creates a new step for the editor: empty description, a fresh 10-character random
			// id, default parameters for the type; Name and ablauf_name stay unset until set
			// elsewhere or filled in by save_pruefung.
			prf_funktionen funk = new prf_funktionen(ablauf_Infos);
			funk.Beschreibung = "";
			funk.nummer = nummer;
			funk.id = RandomString(10);
			init_funktionen(funk, typ);
			funktionen.Add(funk);

			return true;
		}


		/// <summary>
		/// fügt prueffunktion zum Programmablauf hinzu
		/// </summary>
		/// <param name="typ"></param>
		/// <param name="name"></param>
		/// <param name="id"></param>
		/// <param name="ablaufname"></param>
		bool add_funktion(int typ, string name, string id, string ablaufname)


		{

			try
			{
				prf_funktionen funk = new prf_funktionen(ablauf_Infos);
				funk.id = id;
				funk.Name = name;
				funk.ablauf_name = ablaufname;
				funk.load_config_para();
				// The function is listed before its init, so a stored value the editor cannot show
				// does not drop it from the test, nor from the file at the next save.
				funktionen.Add(funk);
				init_funktionen(funk, typ);


				return true;
			}
			catch
			{
				// A failure while creating or loading the function is swallowed here so the
				// remaining lines of the step file still load.
				return false;
			}
		}

		/// <summary>
		/// speichert den Prüfungsablauf.
		/// </summary>
		public bool save_pruefung()
		{

			return save_pruefung(false);
		}
		/// <summary>
		/// With copy set, the flag is passed to every function's save_config_para; the step list
		/// itself is always written the same way.
		/// </summary>
		public bool save_pruefung(bool copy)
		{

			try
			{

				// One header line plus one line per function: three functions give an array of
				// four lines.
				string[] datei = new string[funktionen.Count() + 1];
				// Fields are joined with ';' and split on ';' when loading, so a value containing
				// ';' moves every later field along by one when read back.
				datei[0] = nummer + ";" + Name + ";" + Beschreibung + ";" + Gruppe + ";" + aktiviert.ToString() + ";" + bewertung_von.ToString();

				for (int i = 0; i < funktionen.Count(); i++)
				{
					// Functions without their own sequence name take the test's, so their
					// parameters are saved under the same sequence folder.
					if (funktionen[i].ablauf_name == "" || funktionen[i].ablauf_name == null)
						funktionen[i].ablauf_name = ablauf_name;

					// Each function's parameters are written before the step file; if one throws,
					// the method returns false, and parameters saved earlier stay written while
					// the step file keeps its old content.
					funktionen[i].save_config_para(copy);

					datei[i + 1] = funktionen[i].typ.ToString() + ";" + funktionen[i].Name + ";" + funktionen[i].id;
				}

				string dateiname = "pruefung_" + pruefungs_ID;
				// The file name is built from pruefungs_ID and the folder from ablauf_name, the
				// same pair that load_pruefung reads from.
				ablauf_Infos.FileHdl.save_config(dateiname, "Ablauf\\" + ablauf_name, datei, ablauf_Infos.pruefporg_version);
				return true;

			}
			catch
			{
				return false;

			}
		}

		/// <summary>
		/// Lädt die Prüfung.
		/// </summary>
		public bool load_pruefung()
		{

			try
			{

				string dateiname = "pruefung_" + pruefungs_ID;
				string[] datei = ablauf_Infos.FileHdl.read_config(true, dateiname, "Ablauf\\" + ablauf_name, false);

				// Infos auslesen
				string[] infos = datei[0].Split(';');
				// Header fields are assigned in order, so a short header sets the fields it has
				// and leaves the rest as they were, with the exception swallowed.
				try
				{
					nummer = infos[0];
					Name = infos[1];
					Beschreibung = infos[2];
					Gruppe = infos[3];

					// Only the exact text "True" sets the flag; any other value leaves aktiviert
					// unchanged instead of clearing it.
					if (infos[4] == "True")
						aktiviert = true;

					// Set to -1 first so that a missing or non-numeric sixth field leaves a
					// defined value when Convert.ToInt32 throws.
					bewertung_von = -1;
					bewertung_von = Convert.ToInt32(infos[5]);
				}
				catch
				{
				}


				// Functions are appended to the existing list, which is not cleared first, so
				// calling this twice on the same object lists each function twice.
				for (int i = 1; i < datei.Length; i++)
				{
					// Infos auslesen
					string[] inhalt = datei[i].Split(';');
					// A non-numeric type or a line with fewer than three fields throws here,
					// outside add_funktion's own catch; loading stops and returns false, and
					// functions added so far remain.
					add_funktion(Convert.ToInt32(inhalt[0]), inhalt[1], inhalt[2], ablauf_name);
				}

				return true;

			}
			catch
			{
				return false;

			}
		}

		/// <summary>
		/// Initialisiert die Devices der Prüfung
		/// </summary>
		/// <param name="steuer_netzteil">Netzteil Objekt</param>
		/// <param name="steuer_matrix">Matrix Objekt</param>
		/// <param name="steuer_last">Last Objekt</param>
		/// <param name="steuer_multimeter">Multimeter Objekt</param>
		/// <param name="Kamera">Kamera Objekt</param>
		public void init_prf(Prüfsystem.Global.gbl_steuer_netzteil steuer_netzteil,
			gbl_steuer_matrix steuer_matrix,
			gbl_steuer_last steuer_last,
			Prüfsystem.Global.gbl_steuer_multimeter steuer_multimeter,
			mvcam Kamera
			)
		{
			// The devices are stored on the test as well as handed out, so later calls to this
			// method can reuse them.
			this.steuer_netzteil = steuer_netzteil;
			this.steuer_matrix = steuer_matrix;
			this.steuer_last = steuer_last;
			this.steuer_multimeter = steuer_multimeter;
			this.Kamera = Kamera;

			// Functions added after this call do not get the devices unless init_prf is called
			// again.
			for (int i = 0; i < funktionen.Count; i++)
			{
				funktionen[i].init_devices(this.steuer_netzteil,
					this.steuer_matrix,
					this.steuer_last,
					this.steuer_multimeter,
					this.Kamera);
			}
		}

		#region Editor Controls

		/// <summary>
		/// The editor controls are rebuilt on each get_prf_panel call, so these fields always refer
		/// to the most recently created panel.
		/// </summary>
		Button btn_pruefung_ok;


		Panel pal_pruefung;
		TextBox txt_pruefung_nummer;
		Label lbl_pruefung_nummer;
		TextBox txt_pruefung_titel;
		Label lbl_pruefung_titel;
		CheckBox chk_pruefung_aktiviert;
		TextBox txt_pruefung_Beschreibung;
		Label lbl_pruefung_beschreibung;

		/// <summary>
		/// Generiert das Panel zum Bearbeiten der Prüfung
		/// </summary>
		void gen_editor()
		{

			pal_pruefung = new Panel();
			txt_pruefung_nummer = new TextBox();
			lbl_pruefung_nummer = new Label();
			txt_pruefung_titel = new TextBox();
			lbl_pruefung_titel = new Label();
			chk_pruefung_aktiviert = new CheckBox();
			txt_pruefung_Beschreibung = new TextBox();
			lbl_pruefung_beschreibung = new Label();
			btn_pruefung_ok = new Button();

			pal_pruefung.Controls.Add(txt_pruefung_nummer);
			pal_pruefung.Controls.Add(lbl_pruefung_nummer);
			pal_pruefung.Controls.Add(txt_pruefung_titel);
			pal_pruefung.Controls.Add(lbl_pruefung_titel);
			pal_pruefung.Controls.Add(chk_pruefung_aktiviert);
			pal_pruefung.Controls.Add(txt_pruefung_Beschreibung);
			pal_pruefung.Controls.Add(lbl_pruefung_beschreibung);
			pal_pruefung.Controls.Add(btn_pruefung_ok);
			pal_pruefung.Location = new System.Drawing.Point(12, 12);
			pal_pruefung.Name = "pal_pruefung";
			pal_pruefung.Size = new System.Drawing.Size(336, 180);
			pal_pruefung.TabIndex = 21;
			pal_pruefung.TabStop = false;

			txt_pruefung_nummer.Location = new System.Drawing.Point(85, 68);
			txt_pruefung_nummer.Name = "txt_pruefung_nummer";
			txt_pruefung_nummer.Size = new System.Drawing.Size(128, 20);
			txt_pruefung_nummer.TabIndex = 27;
			// Text is set before the TextChanged handler is attached, so filling the box does not
			// fire the handler and write the same value back.
			txt_pruefung_nummer.Text = nummer;
			txt_pruefung_nummer.TextChanged += new System.EventHandler(this.Txt_pruefung_nummer_TextChanged);

			lbl_pruefung_nummer.AutoSize = true;
			lbl_pruefung_nummer.Location = new System.Drawing.Point(33, 71);
			lbl_pruefung_nummer.Name = "lbl_pruefung_nummer";
			lbl_pruefung_nummer.Size = new System.Drawing.Size(46, 13);
			lbl_pruefung_nummer.TabIndex = 26;
			lbl_pruefung_nummer.Text = "Nummer";


			txt_pruefung_titel.Location = new System.Drawing.Point(85, 42);
			txt_pruefung_titel.Name = "txt_pruefung_titel";
			txt_pruefung_titel.Size = new System.Drawing.Size(224, 20);
			txt_pruefung_titel.TabIndex = 25;
			txt_pruefung_titel.Text = Name;
			txt_pruefung_titel.TextChanged += new System.EventHandler(Txt_pruefung_titel_TextChanged);

			lbl_pruefung_titel.AutoSize = true;
			lbl_pruefung_titel.Location = new System.Drawing.Point(52, 45);
			lbl_pruefung_titel.Name = "lbl_pruefung_titel";
			lbl_pruefung_titel.Size = new System.Drawing.Size(27, 13);
			lbl_pruefung_titel.TabIndex = 24;
			lbl_pruefung_titel.Text = "Titel";

			chk_pruefung_aktiviert.AutoSize = true;
			chk_pruefung_aktiviert.Location = new System.Drawing.Point(85, 19);
			chk_pruefung_aktiviert.Name = "chk_pruefung_aktiviert";
			chk_pruefung_aktiviert.Size = new System.Drawing.Size(64, 17);
			chk_pruefung_aktiviert.TabIndex = 23;
			chk_pruefung_aktiviert.Text = "Aktiviert";
			chk_pruefung_aktiviert.UseVisualStyleBackColor = true;
			chk_pruefung_aktiviert.Checked = aktiviert;
			// The panel edits only number, title, description and the activation flag; Gruppe and
			// bewertung_von are saved unchanged.
			chk_pruefung_aktiviert.CheckedChanged += new System.EventHandler(this.Chk_pruefung_aktiviert_CheckedChanged);


			txt_pruefung_Beschreibung.Location = new System.Drawing.Point(85, 94);
			txt_pruefung_Beschreibung.Name = "txt_pruefung_Beschreibung";
			txt_pruefung_Beschreibung.Size = new System.Drawing.Size(224, 20);
			txt_pruefung_Beschreibung.TabIndex = 22;
			txt_pruefung_Beschreibung.Text = Beschreibung;
			txt_pruefung_Beschreibung.TextChanged += new System.EventHandler(this.Txt_pruefung_Beschreibung_TextChanged);

			lbl_pruefung_beschreibung.AutoSize = true;
			lbl_pruefung_beschreibung.Location = new System.Drawing.Point(7, 97);
			lbl_pruefung_beschreibung.Name = "lbl_pruefung_beschreibung";
			lbl_pruefung_beschreibung.Size = new System.Drawing.Size(72, 13);
			lbl_pruefung_beschreibung.TabIndex = 21;
			lbl_pruefung_beschreibung.Text = "Beschreibung";

			btn_pruefung_ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

			btn_pruefung_ok.Image = PruefablaufLibrary.Properties.Resources.OK;
			btn_pruefung_ok.Location = new System.Drawing.Point(243, 131);
			btn_pruefung_ok.Name = "btn_pruefung_ok";
			btn_pruefung_ok.Size = new System.Drawing.Size(94, 29);
			btn_pruefung_ok.TabIndex = 36;
			btn_pruefung_ok.Text = "Speichern";
			btn_pruefung_ok.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			btn_pruefung_ok.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			btn_pruefung_ok.UseVisualStyleBackColor = true;
			btn_pruefung_ok.Click += new System.EventHandler(this.Btn_pruefung_ok_Click);
		}

		private void Btn_pruefung_ok_Click(object sender, EventArgs e)
		{
			// Edits made in the panel are already in the properties; this only writes them,
			// together with all function parameters, to file.
			save_pruefung();
		}

		private void Txt_pruefung_titel_TextChanged(object sender, EventArgs e)
		{
			// Changes the test's Name right away, not only when the save button is pressed.
			Name = txt_pruefung_titel.Text;
		}
		private void Txt_pruefung_nummer_TextChanged(object sender, EventArgs e)
		{
			nummer = txt_pruefung_nummer.Text;
		}

		private void Chk_pruefung_aktiviert_CheckedChanged(object sender, EventArgs e)
		{
			aktiviert = chk_pruefung_aktiviert.Checked;
		}

		private void Txt_pruefung_Beschreibung_TextChanged(object sender, EventArgs e)
		{
			Beschreibung = txt_pruefung_Beschreibung.Text;

		}
		public Panel get_prf_panel(int x, int y)
		{
			// Each call creates a new panel with new handlers; the caller places and owns the
			// returned panel.
			gen_editor();

			pal_pruefung.Location = new System.Drawing.Point(x, y);
			return pal_pruefung;
		}

		#endregion /Editor Controls
	}
}
