/*
 * Tests of the rules the step types follow where a case takes its own path: missing parameters, a
 * max of 0, clamped and failing readings, case-sensitive choices, test mode flags, module info
 * comparison, culture-independent parsing, repeated measurements and ping. The shared helpers come
 * from Bank and StepTests through using static. Abbruch gathers the checks for a step that aborts
 * the whole run, and Mess builds a measuring step with fixed range and wait.
 */
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;
using static Bank;
using static StepTests;

/// <summary>The rules the steps rest on, each case where it takes its own path.</summary>
public class StepRuleTests
{
    /// <summary>A step that fails stops the run with its error text; its row shows the error code.</summary>
    static void Abbruch(Bank b, string schritt)
    {
        // Starte returning false means the run itself was stopped, not just rated bad.
        Assert.False(b.Starte(b.Lauf("T")));
        Assert.False(b.ges);
        // The trailing period keeps code "2" from also matching a message for step "20" or "29".
        Assert.Contains("Interner Fehler in Schritt:" + schritt + ".", b.fehler);
        Assert.Contains("Prüfung wird abgebrochen!", b.fehler);
        Zeile(b.Zeile("S0"), "NOk (errorcode: " + schritt + ")", Fehler);
        // Follows Lauf's pattern for a one-step test: both recorded entries are "0".
        Assert.Equal("00", string.Concat(b.ok_nio.Items.Cast<string>()));
    }

    /// <summary>A measuring step (003, 026, 028, 029) with range "1" and no wait.</summary>
    static (int, string[]) Mess(int typ, string min, string max) =>
        S(typ, $"cmb_{typ:000}_range", "1", "num_soll_min", min, "num_soll_max", max, "num_soll_wait", "0");

    [Fact]
    public void Missing_parameter_fails_the_step_before_the_device_and_stops_the_run()
    {
        using (var b = new Bank())
        {
            // The power step has no num_001_spannung, so it fails with code 0 before the supply is
            // touched.
            b.Pruefung("T", "Einzel", "G1", new[] { S(1, "num_001_channel", "2", "num_001_strom", "1"), Volt("2", "0", "30") });
            Abbruch(b, "0");
            // The current limit on channel 2 stays at 0.0, which shows the device was never set.
            Assert.Equal(0.0, b.netzteil.strom_grenze[2]);
            // The second step never ran, so its row keeps "-".
            Assert.Equal("-", b.Zeile("S1").SubItems[3].Text);
        }
    }

    [Theory]
    [InlineData(3, "5000 Ω")]
    [InlineData(26, "50 V")]
    [InlineData(28, "50 A")]
    [InlineData(29, "50 A")]
    public void Max_0_means_no_upper_limit(int typ, string wert)
    {
        using (var b = new Bank())
        {
            b.multimeter.ohm = "5000";
            b.multimeter.volt = b.multimeter.strom = "50";
            // Step 029 reads the load, so its current is set to 50 as well.
            b.last.set_strom_value(50);
            // With min 4 and max 0 the reading of 50 or 5000 passes, and the row shows the limits
            // exactly as given, "4" and "0".
            Zeile(Lauf(b, true, Mess(typ, "4", "0")), wert, Gut, "4", "0");
        }
    }

    [Fact]
    public void Resistance_with_an_exponent_above_10_is_clamped()
    {
        using (var b = new Bank())
        {
            b.multimeter.ohm = "9.9E+37";
            // 9.9E+37 is shown as 999999999 Ω. Limits of 0 and 0 let any value pass, so only the
            // display is tested.
            Zeile(Lauf(b, true, Mess(3, "0", "0")), "999999999 Ω", Gut);
        }
    }

    [Theory]
    [InlineData(3)]
    [InlineData(26)]
    [InlineData(28)]
    public void Reading_minus_99_fails_the_step(int typ)
    {
        using (var b = new Bank())
        {
            // No reading is set on the simulated multimeter, and the step aborts the run with code
            // 2.
            b.Pruefung("T", "Einzel", "G1", new[] { Mess(typ, "0", "0") });
            Abbruch(b, "2");
        }
    }

    [Fact]
    public void Unknown_led_choice_fails_with_step_98()
    {
        using (var b = new Bank())
        {
            // "ROT" in capitals is not accepted, while StepTests' "rot" is, so the LED choice is
            // case-sensitive and fails with code 98.
            b.Pruefung("T", "Einzel", "G1", new[] { S(7, "cmb_007_led_auswahl", "ROT") });
            Abbruch(b, "98");
        }
    }

    [Theory]
    [InlineData(true, false, "00:1A:2B:3C:4D:5E", "OK (status: Nur IP)")]
    [InlineData(false, true, "00:1A:2B:3C:4D:5E", "OK (status: Exit)")]
    [InlineData(false, false, "00:11:22:33:44:55", " (status: IP: False, Testmodus: False)")]
    public void Test_mode_only_ip_exit_and_unknown_mac(bool nur_ip, bool exit, string mac, string text)
    {
        using (var b = new Bank())
        {
            var m = b.Modul();
            // Only the first two rows expect an OK text; the unknown MAC gives a row text with no
            // status word in front.
            bool gut = text.StartsWith("OK");
            var s = Testmodus(IP, mac, nur_ip, exit);
            // The exit case first runs a plain test mode step, so there is a test mode to leave.
            // The other cases run only the step under test.
            Zeile(exit ? Lauf(b, gut, Testmodus(IP), s) : Lauf(b, gut, s), text, gut ? Gut : Schlecht);
            // None of the three cases leaves the module in test mode.
            Assert.False(m.testmodus);
            // The module keeps the IP only when the step passed.
            Assert.Equal(gut ? IP : null, m.ip);
        }
    }

    [Theory]
    [InlineData("rdb_modinfo_artikel", "00-08-00-0A-07-00-00-00", "61-72-74-34-32", "art42", "ART42")] // "art42": case counts
    [InlineData("rdb_modinfo_mac", "00-09-00-0A-0D-00-00-00-00", "00-1A-2B-3C-4D-5E", "00-1A-2B-3C-4D-5E", "00-1A-2B-3C-4D-5E")]
    public void Module_info_article_exact_and_mac_normalised(string wahl, string anfrage, string antwort, string wert, string soll)
    {
        using (var b = new Bank())
        {
            // The expected MAC is given in lower case with colons. The MAC case still passes
            // because the module's reply is compared after both are written the same way, as the
            // row shows.
            b.infos.mac_soll_modul = "00:1a:2b:3c:4d:5e";
            b.Modul().set_antwort(Hex(anfrage), Hex(antwort));
            // For the article, "art42" differs from "ART42" only in case, so gut is false and the
            // row must be red.
            bool gut = wert == soll;
            Zeile(Lauf(b, gut, Testmodus(IP), S(13, Wahl(wahl, Info, "txt_modinfo_modull_ip", IP))), wert, gut ? Gut : Schlecht, soll, soll);
        }
    }

    [Theory]
    [InlineData("de-DE")]
    [InlineData("en-US")]
    public void Software_version_in_a_numeric_range_on_any_host(string kultur_name)
    {
        var kultur = Thread.CurrentThread.CurrentCulture;
        // The culture is switched for this thread only and restored in finally, so later tests see
        // the old one.
        Thread.CurrentThread.CurrentCulture = new CultureInfo(kultur_name);
        try
        {
            using (var b = new Bank())
            {
                b.Modul().set_antwort(Hex("00-09-00-0A-02-00-00-00-02"), new byte[] { 1, 5, 12, (byte)'7', 3, 0 });
                // The bytes 1, 5, 12, '7', 3, 0 are written as "01.05.12.7.03.00", which lies
                // between the numeric limits on both cultures.
                Zeile(Lauf(b, true, Testmodus(IP), S(14, Wahl("rdb_swVersion_fdo", Sw, "txt_swVersion_ip", IP,
                    "txt_soll_min", "01.00.00.0.00.00", "txt_soll_max", "01.99.99.9.99.99"))), "01.05.12.7.03.00", Gut);
            }
        }
        finally { Thread.CurrentThread.CurrentCulture = kultur; }
    }

    /// <summary>Readings with a decimal point from the multimeter (003, 026, 028) and the supply (009) on a German host.</summary>
    [Theory]
    [InlineData(3)]
    [InlineData(9)]
    [InlineData(26)]
    [InlineData(28)]
    public void Device_reading_with_a_decimal_point_on_a_german_host(int typ)
    {
        var kultur = Thread.CurrentThread.CurrentCulture;
        // Under de-DE the comma is the decimal separator, so "4.5" has to be read with the point
        // as decimal mark to land in 4 to 6.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            using (var b = new Bank())
            {
                b.multimeter.ohm = b.multimeter.volt = b.multimeter.strom = "4.5";
                // Type 9 reads the supply, so a power step first sets 4.5 V on channel 1.
                if (typ == 9) Lauf(b, true, Power("1", "4.5"), Volt("1", "4", "6"));
                else Lauf(b, true, Mess(typ, "4", "6"));
            }
        }
        finally { Thread.CurrentThread.CurrentCulture = kultur; }
    }

    [Fact]
    public void Temperature_with_no_sensor_chosen_fails()
    {
        using (var b = new Bank())
        {
            b.Modul();
            // "-" matches no sensor name, so every radio is "False"; the row shows "255 °C" and
            // fails.
            Zeile(Lauf(b, false, Testmodus(IP), S(16, Wahl("-", Temp, "txt_temp_ip", IP, "num_soll_min", "20", "num_soll_max", "40"))), "255 °C", Schlecht);
        }
    }

    [Fact]
    public void Current_out_of_range_is_measured_three_times()
    {
        using (var b = new Bank())
        {
            b.multimeter.strom = "5";
            // 5 A lies outside 1 to 3, so the step fails.
            Zeile(Lauf(b, false, Mess(28, "1", "3")), "5 A", Schlecht);
            // Splitting on "Messung:" gives one part more than there are matches, so 4 parts mean
            // 3 measurements.
            Assert.Equal(3, b.infos.allg.debug_log.Split(new[] { "Messung:" }, System.StringSplitOptions.None).Length - 1);
        }
    }

    [Fact]
    public void Failed_ping_fails_the_step_but_not_the_run()
    {
        using (var b = new Bank())
        {
            b.Pruefung("T", "Einzel", "G1", new[] { S(31, "txt_ping_ip", "0.0.0.0") });
            // The ping fails and marks the row red, yet Starte returns true because the run goes
            // on; only the overall result ges is false.
            Assert.True(b.Starte(b.Lauf("T")));
            Assert.False(b.ges);
            Zeile(b.Zeile("S0"), "", Schlecht);
        }
    }
}
