/*
 * Tests of module steps 017 to 021, which read a value from the module and compare it with limits.
 * The helpers build each step's parameters, set the simulated module's answer to the request the
 * step is expected to send, and run a test mode step before the step under test. The tests check
 * unit conversion, numeric and text comparison, a missing radio choice, and that the editor shows,
 * loads and saves each step's parameters.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Prüfsystem.Prueffunktionen;
using Xunit;

/// <summary>Module steps 017 to 021: editor, parameters and runs against a simulated module.</summary>
public class Steps017To021Tests
{
    /// <summary>
    /// Index 3, rdb_spannung_us1fhb, is P017's default; the editor test expects its description to
    /// begin with "US1fhb".
    /// </summary>
    static readonly string[] Schienen = { "rdb_spannung_us1fha", "rdb_spannung_3v3_b_fha", "rdb_spannung_vcc_3V3_A",
        "rdb_spannung_us1fhb", "rdb_spannung_3v3_a_fhb", "rdb_spannung_vcc_3V3_B", "rdb_spannung_us2fdoa",
        "rdb_spannung_3v3_iso_b_fdoa", "rdb_spannung_3v3_iso_a", "rdb_spannung_us2_fdob", "rdb_spannung_3v3_ios_a_fdob", "rdb_spannung_3v3_iso_b" };
    static readonly string[] Sensoren = { "rdb_strom_FDO_0_P_I_FDOA", "rdb_strom_FDO_1_P_I_FDOA", "rdb_strom_FDO_2_P_I_FDOA",
        "rdb_strom_FDO_M_I_FDOA", "rdp_strom_I_Sense_US1", "rdp_strom_I_Sense_US2" };

    /// <summary>The parameters: the fixed pairs, then each radio button with "True" only for the chosen one.</summary>
    static string[] P(string[] radios, int gewaehlt, params string[] rest) =>
        rest.Concat(radios.SelectMany((r, i) => new[] { r, (i == gewaehlt).ToString() })).ToArray();

    static string[] P017(int rail = 3) => P(Schienen, rail, "txt_spannung_ip", "127.0.0.2", "num_soll_min", "12", "num_soll_max", "12.5");
    static string[] P018(string min = "FDO-X", string max = "5") => P(new[] { "rdb_scheibenart_fdo", "rdb_scheibenart_fhead" }, 0, "txt_scheibenart_ip", "127.0.0.2", "txt_soll_min", min, "txt_soll_max", max);
    static string[] P019() => new[] { "txt_schreibenadresse_ip", "127.0.0.2", "txt_soll_min", "100", "txt_soll_max", "300" };
    static string[] P020(int sensor = 4) => P(Sensoren, sensor, "txt_strom_ip", "127.0.0.2", "num_soll_min", "1", "num_soll_max", "1.5");
    static string[] P021() => P(new[] { "rdb_hwVersion_produkt", "rdb_hwVersion_fdo", "rdb_hwVersion_fhead" }, 0, "txt_hwVersion_ip", "127.0.0.2", "txt_soll_min", "01.05.12.b.03.00", "txt_soll_max", "x");

    /// <summary>
    /// Any type other than 17 to 20 gets P021's parameters.
    /// </summary>
    static string[] Para(int typ) => typ == 17 ? P017() : typ == 18 ? P018() : typ == 19 ? P019() : typ == 20 ? P020() : P021();

    /// <summary>Step 011 then the step under test; the module answers the step's request with antwort.</summary>
    static ListViewItem Lauf(Bank b, byte gruppe, byte auswahl, byte[] antwort, int typ, string[] para)
    {
        // The request bytes are fixed apart from gruppe and auswahl, which each test passes for
        // its own step.
        b.Modul().set_antwort(new byte[] { 0x00, 0x09, 0x00, 0x0A, gruppe, 0x00, 0x00, 0x00, auswahl }, antwort);
        return b.Einzel(new[] { Bank.Testmodus(), Bank.S(typ, para) });
    }

    static void Pruefe(Bank b, ListViewItem zeile, string wert, bool gut)
    {
        Assert.Equal(wert, zeile.SubItems[3].Text);
        Assert.Equal(gut ? Color.YellowGreen : Color.Red, zeile.BackColor);
        Assert.Equal(gut, b.ges);
    }

    /// <summary>
    /// Big-endian, low 16 bits only: 12500 gives {0x30, 0xD4}.
    /// </summary>
    static byte[] U16(int v) => new[] { (byte)(v >> 8), (byte)v };

    [Theory]
    [InlineData(12500, "12.5 V", true)]
    [InlineData(11999, "11.999 V", false)]
    public void Spannung_017_in_volts_against_the_limits(int mv, string wert, bool gut)
    {
        // 12500 mV becomes 12.5 V, which is still within max 12.5; 11999 mV becomes 11.999 V,
        // below min 12.
        using (var b = new Bank()) Pruefe(b, Lauf(b, 0x04, 0x04, U16(mv), 17, P017()), wert, gut);
    }

    [Theory]
    [InlineData("5", "1", true)]      // numbers: inclusive range
    [InlineData("6", "1", false)]
    [InlineData("FDO-X", "FDO-X", true)] // a limit that is no number: exact text match
    public void Scheibenart_018_range_or_text(string antwort, string min, bool gut)
    {
        using (var b = new Bank())
            Pruefe(b, Lauf(b, 0x05, 0x02, System.Text.Encoding.ASCII.GetBytes(antwort), 18, P018(min)), antwort, gut);
    }

    [Theory]
    [InlineData(300, true)]
    [InlineData(301, false)]
    public void Scheibenadresse_019_range(int adresse, bool gut)
    {
        // The address is shown as a plain number; 300 is the inclusive max and 301 is over it.
        using (var b = new Bank()) Pruefe(b, Lauf(b, 0x09, 0x00, U16(adresse), 19, P019()), adresse.ToString(), gut);
    }

    [Theory]
    [InlineData(1500, "1.5 A", true)]
    [InlineData(1501, "1.501 A", false)]
    public void Strom_020_in_amperes_against_the_limits(int ma, string wert, bool gut)
    {
        // 1500 mA becomes 1.5 A, which equals max 1.5 and passes; 1501 mA is just above it.
        using (var b = new Bank()) Pruefe(b, Lauf(b, 0x0A, 0x05, U16(ma), 20, P020()), wert, gut);
    }

    [Theory]
    [InlineData((byte)12, "01.05.12.b.03.00", true)]
    [InlineData((byte)13, "01.05.13.b.03.00", false)]
    public void HW_Version_021_written_as_version(byte teil, string wert, bool gut)
    {
        // Min is the exact version text; byte 12 reproduces it and 13 does not.
        using (var b = new Bank())
            Pruefe(b, Lauf(b, 0x0C, 0x00, new byte[] { 1, 5, teil, (byte)'b', 3, 0 }, 21, P021()), wert, gut);
    }

    [Fact]
    public void No_selection_fails_the_step_at_the_request()
    {
        using (var b = new Bank())
        {
            // With rail -1 no voltage radio is chosen, and the step fails with code 8 at its
            // request to the module.
            var zeile = Lauf(b, 0x04, 0x04, U16(12500), 17, P017(rail: -1));
            Assert.Equal("NOk (errorcode: 8)", zeile.SubItems[3].Text);
            Assert.Contains("Schritt:8", b.fehler);
        }
    }

    [Theory]
    [InlineData(17, "017_Plasma_Spannungen", "US1fhb Spannung lesen und vergleichen")]
    [InlineData(18, "018_Plasma_Scheibenart", "F-DO Scheibenart lesen und vergleichen")]
    [InlineData(19, "019_Plasma_Scheibenadresse", "Scheibenadresse lesen und vergleichen")]
    [InlineData(20, "020_Plasma_Strom", "I_Sense_US1 Strom lesen und vergleichen")]
    [InlineData(21, "021_Plasma_HW_Version", "Produkt Hardwareversion lesen und vergleichen")]
    public void Editor_shows_loads_and_saves_the_parameters(int typ, string name, string beschreibung)
    {
        using (var b = new Bank())
        {
            string[] para = Para(typ);
            b.Pruefung("T", "E", "G1", new[] { Bank.S(typ, para) });
            // Loads the saved sequence "T" into a fresh ablauf, so the editor works on what
            // Pruefung wrote.
            var abl = new ablauf(b.infos, "T");
            var prf = abl.get_pruefung(0);
            // Adds a second function of the same type to the test, so get_funktionen(1) is the new
            // one and its name can be checked.
            prf.add_funktion(typ, "9");
            Assert.Equal(name, prf.get_funktionen(1).Name);
            Assert.NotNull(abl.edit_prf_funktion(prf.get_funktionen(1).id));

            // "P1F0" opens the editor for the step saved by Pruefung.
            Panel panel = abl.edit_prf_funktion("P1F0");
            var grp = panel.Controls["grp_parameter"];
            var eingaben = grp.Controls.Cast<Control>().Where(c => !(c is Label)).Select(c => c.Name);
            // Every control that is not a label is named after one parameter, so the names match
            // the parameter names exactly.
            Assert.Equal(Enumerable.Range(0, para.Length / 2).Select(i => para[2 * i]).OrderBy(n => n), eingaben.OrderBy(n => n));
            Assert.Equal(new[] { "Max", "Min", "Modul IP-Adresse" }, grp.Controls.OfType<Label>().Select(l => l.Text).OrderBy(t => t));

            // Ok with an empty description: MouseDown writes it, Click saves the step.
            panel.Controls.Find("txt_Beschreibung", true)[0].Text = "";
            var ok = panel.Controls["btn_ok"];
            // OnMouseDown and OnClick are protected, so reflection is used to raise them in this
            // order without a visible window.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ok, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ok, new object[] { EventArgs.Empty });

            string[] datei = File.ReadAllLines(Path.Combine(b.dir, "Ablauf", "T", "prf_funk_P1F0_S0.shsw"));
            Assert.Equal(beschreibung, datei[2]);
            // What was loaded into the controls is saved again (numbers compared as numbers).
            var gespeichert = datei.Skip(5).Select(z => z.Split(';')).ToDictionary(z => z[0], z => z[1]);
            for (int i = 0; i < para.Length; i += 2)
                if (para[i].StartsWith("num")) Assert.Equal(decimal.Parse(para[i + 1]), decimal.Parse(gespeichert[para[i]]));
                else Assert.Equal(para[i + 1], gespeichert[para[i]]);
        }
    }
}
