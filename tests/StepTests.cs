/*
 * One test for each step type, each run through a sequence the way the host runs it, with
 * assertions on the value row and on the simulated devices. The class also holds the helpers the
 * other test classes import through using static. Lauf runs steps as one test via Bank.Einzel and
 * checks the result list, Zeile checks a row's text, colour and limits, and Wahl, Hex, Power and
 * Volt build step parameters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static Bank;

/// <summary>One test a step type, run through a sequence as a host runs it.</summary>
public class StepTests
{
    /// <summary>
    /// Row colours: passed, failed, and aborted or skipped.
    /// </summary>
    internal static readonly Color Gut = Color.YellowGreen, Schlecht = Color.Red, Fehler = Color.Beige;
    /// <summary>
    /// The module IP used by every module step; the simulated module answers on it.
    /// </summary>
    internal const string IP = "127.0.0.2";

    /// <summary>Checks a row's value text and colour, and its limits when given.</summary>
    internal static void Zeile(ListViewItem z, string wert, Color farbe, string min = null, string max = null)
    {
        // Column 3 holds the value text; columns 1 and 2 hold min and max.
        Assert.Equal(wert, z.SubItems[3].Text);
        Assert.Equal(farbe, z.BackColor);
        if (min != null) Assert.Equal(new[] { min, max }, new[] { z.SubItems[1].Text, z.SubItems[2].Text });
    }

    /// <summary>Runs one test rated by its last step; checks the overall result and lst_ok_nio.</summary>
    internal static ListViewItem Lauf(Bank b, bool gut, params (int typ, string[] para)[] s)
    {
        // Returns the row of the last step, whose result rates the test.
        var z = b.Einzel(s);
        Assert.True(gut == b.ges, b.fehler);
        string e = gut ? "1" : "0";
        // Every step but the last must pass. For two steps that pass the list is "111"; if the
        // last one fails it is "100".
        Assert.Equal(new string('1', s.Length - 1) + e + e, string.Concat(b.ok_nio.Items.Cast<string>()));
        return z;
    }

    /// <summary>Radio parameters: the chosen one "True", the others "False", then the rest.</summary>
    internal static string[] Wahl(string gewaehlt, string[] namen, params string[] rest) =>
        namen.SelectMany(n => new[] { n, (n == gewaehlt).ToString() }).Concat(rest).ToArray();

    /// <summary>
    /// "00-1A" gives {0x00, 0x1A}; a part that is not hex makes Convert.ToByte throw.
    /// </summary>
    internal static byte[] Hex(string h) => h.Split('-').Select(x => Convert.ToByte(x, 16)).ToArray();

    internal static readonly string[] Info = { "rdb_modinfo_serial", "rdb_modinfo_artikel", "rdb_modinfo_mac", "rdb_modinfo_gtin", "rdb_modinfo_faddresse" };
    internal static readonly string[] Sw = { "rdb_swVersion_fdo", "rdb_swVersion_IOL", "rdb_swVersion_fhead", "rdb_swVersion_Netx", "rdb_swVersion_produkt" };
    internal static readonly string[] Temp = { "rdb_temp_fdob", "rdb_temp_fdoa", "rdb_temp_fheada", "rdb_temp_fheadb" };

    internal static (int, string[]) Power(string kanal, string volt, string amp = "1") =>
        S(1, "num_001_channel", kanal, "num_001_strom", amp, "num_001_spannung", volt);

    internal static (int, string[]) Volt(string kanal, string min, string max) =>
        S(9, "num_009_channel", kanal, "num_soll_min", min, "num_soll_max", max);

    [Fact]
    public void S001_power_on_is_read_back_by_009()
    {
        using (var b = new Bank())
        {
            // 24 V is read back inside 23 to 25. The step row shows bare limits, while the test
            // row shows them with the unit, "23 V".
            Zeile(Lauf(b, true, Power("2", "24", "2"), Volt("2", "23", "25")), "24 V", Gut, "23", "25");
            Zeile(b.Zeile("S0"), "OK", Gut);
            Zeile(b.PruefZeile("Einzel"), "24 V", Gut, "23 V", "25 V");
            // The 2 A from the power step lands as the current limit of channel 2.
            Assert.Equal(2.0, b.netzteil.strom_grenze[2]);
        }
    }

    [Fact]
    public void S002_ramp_ends_on_the_end_voltage_with_the_channel_on()
    {
        using (var b = new Bank())
        {
            // The ramp runs from 4 V to 12 V over rampen_zeit 2. The following 009 step with
            // limits 12 to 12 only passes if the channel is left on at the end voltage.
            Lauf(b, true, S(2, "num_002_channel", "3", "num_002_strom", "1", "num_002_spannung_von", "4",
                "num_002_spannung_bis", "12", "num_002_rampen_zeit", "2"), Volt("3", "12", "12"));
            Zeile(b.Zeile("S0"), "", Gut);
            Assert.Equal(12.0, b.netzteil.spannung[3]);
        }
    }

    [Fact]
    public void S003_resistance_in_its_range()
    {
        using (var b = new Bank())
        {
            b.multimeter.ohm = "470";
            Zeile(Lauf(b, true, S(3, "cmb_003_range", "100", "num_soll_min", "400", "num_soll_max", "500", "num_soll_wait", "0")),
                "470 Ω", Gut, "400", "500");
            // The range from the step's combo box is passed on to the multimeter unchanged.
            Assert.Equal("100", b.multimeter.letzter_bereich);
        }
    }

    [Fact]
    public void S004_wait()
    {
        using (var b = new Bank())
            Zeile(Lauf(b, true, S(4, "num_004_warten", "0")), "", Gut);
    }

    [Fact]
    public void S005_reset_switches_the_supply_off()
    {
        using (var b = new Bank())
        {
            // After the reset, 009 reads 0 V inside 0 to 0. The reset row itself reads "Ok".
            Zeile(Lauf(b, true, Power("1", "24"), S(5), Volt("1", "0", "0")), "", Gut, "0", "0");
            Zeile(b.Zeile("S1"), "Ok", Gut);
        }
    }

    [Theory]
    [InlineData("0", "10", "2", "0.04", false, "0.05 A", true, 5.0)]   // rising: stops at the first current above
    [InlineData("10", "0", "2", "0.06", true, "0.05 A", true, 5.0)]   // falling edge: stops at the first current below
    [InlineData("0", "10", "1", "0.15", false, "0.1 A", false, 10.0)] // never crossed: ends on "bis", not past it
    public void S006_ramp_until_current(string von, string bis, string schritte, string schwelle, bool fallend, string wert, bool gut, double ende)
    {
        using (var b = new Bank())
        {
            Zeile(Lauf(b, gut, S(6, "num_006_channel", "4", "num_006_strom", "1", "num_006_spannung_von", von, "num_006_spannung_bis", bis,
                "num_006_rampen_schritt", schritte, "num_006_rampe_bis_strom_wert", schwelle, "chk_006_wert_fallend", fallend.ToString())),
                wert, gut ? Gut : Schlecht);
            // The voltage is compared to 6 decimal places, so the ramp's floating-point steps
            // don't cause a mismatch.
            Assert.Equal(ende, b.netzteil.spannung[4], 6);
        }
    }

    [Fact]
    public void S007_camera_compares_with_the_reference_of_the_led()
    {
        using (var b = new Bank())
        {
            // An empty reference file for the chosen LED is enough; the row names the file it
            // compared with.
            File.WriteAllText(b.dir + "0_bildpunkte_plasma_red.shsw", "");
            Zeile(Lauf(b, true, S(7, "cmb_007_led_auswahl", "rot")), "Verglichen mit 0_bildpunkte_plasma_red.shsw", Gut);
        }
    }

    [Fact]
    public void S008_S012_crosspoint_set_then_cleared()
    {
        using (var b = new Bank())
        {
            // b.infos.valdalio_3 is set before the run.
            b.infos.valdalio_3 = true;
            var gesehen = new List<string>();
            bool fertig = false;
            // The run resets the matrix at its end, so the states are watched while it runs.
            var t = new Thread(() =>
            {
                // Volatile read and write keep the flag visible across the two threads.
                while (!Volatile.Read(ref fertig))
                {
                    try
                    {
                        // The key Item1*100+Item2 sorts the pairs by their first item, then by
                        // their second, e.g. "0/3,0/4,3/0,3/1".
                        string s = string.Join(",", b.matrix.verbindungen.OrderBy(v => v.Item1 * 100 + v.Item2).Select(v => v.Item1 + "/" + v.Item2));
                        // Only changes are recorded, so gesehen lists the distinct states in
                        // order.
                        if (gesehen.LastOrDefault() != s) gesehen.Add(s);
                    }
                    catch (Exception) { }
                    Thread.Sleep(2);
                }
            });
            t.Start();
            string[] x(string y, string x1, string x2) => new[] { "cmb_matrix_1_y", y, "cmb_matrix_1_x2", x2, "cmb_matrix_1_x1", x1 };
            // The 0.2 s waits hold each state long enough for the 2 ms sampling to see it.
            var warten = S(4, "num_004_warten", "0.2");
            b.Pruefung("T", "Einzel", "G1", new[] { S(8, x("3", "GND", "US1")), S(8, x("auto", "DO0", "DO1")), warten, S(12, x("3", "US1", "GND")), warten }, 3);
            b.Starte(b.Lauf("T"));
            Volatile.Write(ref fertig, true);
            t.Join();
            Assert.True(b.ges, b.fehler);
            // S1 is the second 008 step with "auto"; S3 is the 012 step that clears rail 3.
            Zeile(b.Zeile("S1"), "", Gut);
            Zeile(b.Zeile("S3"), "", Gut);
            // Set on rail 3, then DO0-DO1 on the first free rail 0, then rail 3 cleared before the reset.
            Assert.Equal(new[] { "0/3,0/4,3/0,3/1", "0/3,0/4" }, gesehen.SkipWhile(s => s != "0/3,0/4,3/0,3/1").Take(2));
        }
    }

    [Fact]
    public void S010_supply_current()
    {
        using (var b = new Bank())
            Zeile(Lauf(b, true, Power("1", "10"), S(10, "num_010_channel", "1", "num_soll_min", "0.05", "num_soll_max", "0.15")),
                "0.1 A", Gut, "0.05", "0.15");
    }

    [Fact]
    public void S011_sets_the_module_ip_and_starts_test_mode()
    {
        using (var b = new Bank())
        {
            var m = b.Modul();
            Zeile(Lauf(b, true, Testmodus(IP)), "OK", Gut);
            Assert.Equal(IP, m.ip);
            Assert.True(m.testmodus);
        }
    }

    [Fact]
    public void S013_module_serial_number()
    {
        using (var b = new Bank())
        {
            // The module answers this request with the ASCII text "SN123", which must equal both
            // limits.
            b.Modul().set_antwort(Hex("00-08-00-0A-03-00-00-00"), Encoding.ASCII.GetBytes("SN123"));
            Zeile(Lauf(b, true, Testmodus(IP), S(13, Wahl("rdb_modinfo_serial", Info, "txt_modinfo_modull_ip", IP))), "SN123", Gut, "SN123", "SN123");
        }
    }

    [Fact]
    public void S014_software_version_as_text()
    {
        using (var b = new Bank())
        {
            // The fourth byte is a letter, so the version is compared as text; min and max are
            // both the exact string.
            b.Modul().set_antwort(Hex("00-09-00-0A-02-00-00-00-01"), new byte[] { 1, 5, 12, (byte)'b', 3, 0 });
            const string v = "01.05.12.b.03.00";
            Zeile(Lauf(b, true, Testmodus(IP), S(14, Wahl("rdb_swVersion_fhead", Sw, "txt_swVersion_ip", IP, "txt_soll_min", v, "txt_soll_max", v))),
                v, Gut, v, v);
        }
    }

    [Fact]
    public void S015_cpu_ident()
    {
        using (var b = new Bank())
        {
            b.Modul().set_antwort(Hex("00-09-00-0A-0B-00-00-00-04"), new byte[] { 0x12, 0xAB, 0x34 });
            var s = S(15, Wahl("rdb_cpuident_fdoa", new[] { "rdb_cpuident_fdob", "rdb_cpuident_fdoa", "rdb_cpuident_fheada", "rdb_cpuident_fheadb", "rdb_cpuident_IOL" },
                "txt_cpuident_ip", IP));
            // 0x12, 0xAB, 0x34 is shown as "0x34AB12", with the last byte first.
            Zeile(Lauf(b, true, Testmodus(IP), s), "0x34AB12", Gut);
        }
    }

    [Fact]
    public void S016_temperature()
    {
        using (var b = new Bank())
        {
            b.Modul().set_antwort(Hex("00-09-00-0A-06-00-00-00-02"), new byte[] { 25, 0x0A, 0 });
            // The reply's first byte 25 becomes "25 °C", inside 20 to 40.
            Zeile(Lauf(b, true, Testmodus(IP), S(16, Wahl("rdb_temp_fheada", Temp, "txt_temp_ip", IP, "num_soll_min", "20", "num_soll_max", "40"))),
                "25 °C", Gut, "20", "40");
        }
    }

    [Fact]
    public void S026_multimeter_voltage()
    {
        using (var b = new Bank())
        {
            b.multimeter.volt = "5";
            Zeile(Lauf(b, true, S(26, "cmb_026_range", "10", "num_soll_min", "4", "num_soll_max", "6", "num_soll_wait", "0")), "5 V", Gut, "4", "6");
            Assert.Equal("10", b.multimeter.letzter_bereich);
        }
    }

    [Fact]
    public void S027_load_voltage()
    {
        using (var b = new Bank())
        {
            b.last.spannung = 12;
            Zeile(Lauf(b, true, S(27, "num_soll_min", "11", "num_soll_max", "13", "num_soll_wait", "0")), "12 V", Gut, "11", "13");
        }
    }

    [Fact]
    public void S028_multimeter_current_measured_once_when_it_passes()
    {
        using (var b = new Bank())
        {
            b.multimeter.strom = "2";
            // 2 A passes on the first measurement, so the log holds a single "Messung:", unlike
            // the three of an out-of-range reading.
            Zeile(Lauf(b, true, S(28, "cmb_028_range", "3", "num_soll_min", "1", "num_soll_max", "3", "num_soll_wait", "0")), "2 A", Gut, "1", "3");
            Assert.Equal("3", b.multimeter.letzter_bereich);
            Assert.Single(b.infos.allg.debug_log.Split(new[] { "Messung:" }, StringSplitOptions.None).Skip(1));
        }
    }

    [Fact]
    public void S029_load_current()
    {
        using (var b = new Bank())
        {
            // Step 025 puts the load in constant current mode at 2, which 029 then reads back as 2
            // A.
            Zeile(Lauf(b, true, S(25, "rdb_lastset_cc", "True", "rdb_lastset_cr", "False", "rdb_lastset_aus", "False", "txt_lastset_wert", "2"),
                S(29, "num_soll_min", "1", "num_soll_max", "3", "num_soll_wait", "0")), "2 A", Gut, "1", "3");
        }
    }

    [Fact]
    public void S030_switches_the_pwm_port_on()
    {
        using (var b = new Bank())
        {
            var m = b.Modul();
            Zeile(Lauf(b, true, Testmodus(IP), S(30, "rdb_plasmaio_pwm_an", "True", "rdb_plasmaio_pwm_aus", "False", "chk_plasmaio_pwm_check", "False",
                "cmb_plasmaio_pwm", "C2_TEST_U_OWM_FDO1, IO_ID 0x02", "txt_plasmaIO_pwm_IP", IP)), "OK", Gut);
            // The choice "IO_ID 0x02" switches on port 2 of the simulated module.
            Assert.True(m.pwm_ports[2]);
        }
    }

    [Fact]
    public void S031_ping_loopback()
    {
        using (var b = new Bank())
            Zeile(Lauf(b, true, S(31, "txt_ping_ip", "127.0.0.1")), "Success", Gut);
    }
}
