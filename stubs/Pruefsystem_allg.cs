// Replacement of the host's common library Pruefsystem_allg: general helpers (allgemein) and the
// config file handler (file_handler) of the test system, doing the real work.
using System;
using System.Globalization;
using System.IO;

namespace Pruefsystem_allg
{
    public class allgemein
    {
        public string debug_log = "";
        public bool prefix;
        public int prefix_nachkomma = 3;

        /// <summary>
        /// The value as text with its unit; with prefix on, scaled to an SI prefix and rounded
        /// to prefix_nachkomma decimals, e.g. 0.0015 with "A" gives "1.5 mA".
        /// </summary>
        public string FindePraefix(double wert, string einheit)
        {
            string einheit_rein = einheit.TrimStart();
            string abstand = einheit.Length > einheit_rein.Length ? einheit.Substring(0, einheit.Length - einheit_rein.Length) : " ";
            if (!prefix)
                return wert.ToString(CultureInfo.InvariantCulture) + abstand + einheit_rein;

            string[] praefixe = { "p", "n", "µ", "m", "", "k", "M", "G" };
            int stufe = 4;
            double betrag = Math.Abs(wert);
            if (betrag != 0)
            {
                stufe = 4 + (int)Math.Floor(Math.Log10(betrag) / 3);
                stufe = Math.Max(0, Math.Min(praefixe.Length - 1, stufe));
            }
            double skaliert = Math.Round(wert / Math.Pow(1000, stufe - 4), prefix_nachkomma);
            return skaliert.ToString(CultureInfo.InvariantCulture) + abstand + praefixe[stufe] + einheit_rein;
        }
    }

    public class file_handler
    {
        private readonly string config_dir;

        public file_handler(string config_dir)
        {
            this.config_dir = config_dir;
        }

        private string pfad(string ordner, string name)
        {
            string teil = ordner.Replace('\\', Path.DirectorySeparatorChar);
            return Path.Combine(config_dir, teil, name + ".shsw");
        }

        /// <summary>The lines of &lt;config_dir&gt;/&lt;ordner&gt;/&lt;name&gt;.shsw; throws when the file is missing.</summary>
        public string[] read_config(bool intern, string name, string ordner, bool verschluesselt)
        {
            string datei = pfad(ordner, name);
            if (!File.Exists(datei))
                throw new FileNotFoundException("Konfiguration nicht gefunden: " + datei);
            return File.ReadAllLines(datei);
        }

        public void save_config(string name, string ordner, string[] zeilen, string version)
        {
            string datei = pfad(ordner, name);
            Directory.CreateDirectory(Path.GetDirectoryName(datei));
            File.WriteAllLines(datei, zeilen);
        }

        /// <summary>Deletes &lt;name&gt;.shsw wherever it lies under config_dir.</summary>
        public bool delete_config(string name, string version)
        {
            if (!Directory.Exists(config_dir)) return false;
            bool geloescht = false;
            foreach (string datei in Directory.GetFiles(config_dir, name + ".shsw", SearchOption.AllDirectories))
            {
                File.Delete(datei);
                geloescht = true;
            }
            return geloescht;
        }
    }
}
