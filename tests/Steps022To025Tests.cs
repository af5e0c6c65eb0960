/*
 * Checks that steps 022 to 025 run correctly after a round trip through the editor. Each test
 * registers fake module replies on a Bank and builds each step as a step number plus name/value
 * pairs of panel control settings. Gespeichert writes the steps, opens each panel, saves from the
 * panels and runs the test. Assertions read each step's result row (text in column 3 and back
 * color), the module or load state and the overall verdict b.ges.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Prüfsystem.Geräteklassen;
using Prüfsystem.Prueffunktionen;
using Xunit;

/// <summary>Steps 022 to 025, each loaded in the editor, saved from its panel, reloaded and run.</summary>
public class Steps022To025Tests
{
    const string Mac = "00:1A:2B:3C:4D:5E", Ip = "127.0.0.2";
    /// <summary>
    /// These arrays are request keys that the tests pair with reply bytes through set_antwort; when
    /// no reply is registered for LedGruen, the LED step gets no acknowledgement.
    /// </summary>
    static readonly byte[] Status = { 0, 9, 0, 0x0A, 0x10, 0, 0, 0, 0 }, LedGruen = { 0, 9, 0, 0x0A, 0x11, 0, 0, 0, 3 };

    static (int, string[]) SysStatus(string mac) =>
        Bank.S(22, "txt_022_mac_adresse", mac, "txt_022_modul_ip", Ip, "cmb_022_netzwerkadapter", "IP: 127.0.0.1 - rpcap://lo");

    /// <summary>
    /// Exactly one of the seven LED radio buttons is "True": Led("green") sets
    /// rdb_led_schalten_green to True and all others, including green_aus, to False.
    /// </summary>
    static (int, string[]) Led(string farbe) => Bank.S(23, new[] { "red", "yellow", "green", "red_aus", "yellow_aus", "green_aus", "aus" }
        .SelectMany(f => new[] { "rdb_led_schalten_" + f, (f == farbe).ToString() }).Concat(new[] { "txt_led_schalten_ip", Ip }).ToArray());

    /// <summary>
    /// The on and off radio buttons are always set opposite to each other, and pruefen sets the
    /// check box.
    /// </summary>
    static (int, string[]) IO(bool an, bool pruefen) => Bank.S(24, "rdb_plasma_io_an", an.ToString(), "rdb_plasma_io_aus", (!an).ToString(),
        "chk_plasmaio_check", pruefen.ToString(), "cmb_plasmaio_portpin", "C2_TEST_IO_FDO1, IO_ID 0x02", "txt_plasmaIO_IP", Ip);

    /// <summary>Writes the test, opens every step's panel, saves the sequence from the panels, then runs it.</summary>
    static void Gespeichert(Bank b, params (int, string[])[] schritte)
    {
        b.Pruefung("T", "Einzel", "G1", schritte);
        var editor = new ablauf(b.infos, "T");
        // Panels are named P1F0, P1F1 and so on in the order of schritte, so every step's panel
        // must open.
        for (int i = 0; i < schritte.Length; i++) Assert.NotNull(editor.edit_prf_funktion("P1F" + i));
        // Saving takes its values from the panels, so a control that loads wrongly changes what
        // runs.
        Assert.True(editor.save_ablauf("T"));
        b.Starte(b.Lauf("T"));
    }

    static void Zeile(Bank b, string schritt, string text, Color farbe)
    {
        var z = b.Zeile(schritt);
        Assert.Equal(text, z.SubItems[3].Text);
        Assert.Equal(farbe, z.BackColor);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SysStatus_bringt_Modul_hoch_und_LED_wertet_Quittung(bool quittiert)
    {
        using (var b = new Bank())
        {
            var m = b.Modul(Mac);
            m.set_antwort(Status, new byte[] { 0x01, 0x80 });
            if (quittiert) m.set_antwort(LedGruen, new byte[] { 0 });
            Gespeichert(b, SysStatus(Mac), Led("green"));
            // S0 shows the reply bytes as hex.
            Zeile(b, "S0", "01-80", Color.YellowGreen);
            Assert.Equal(Ip, m.ip);
            Zeile(b, "S1", quittiert ? "OK" : "NOK", quittiert ? Color.YellowGreen : Color.Red);
            Assert.Equal(quittiert, b.ges);
        }
    }

    [Fact]
    public void SysStatus_mit_unbekannter_MAC_bricht_ab()
    {
        using (var b = new Bank())
        {
            b.Modul(Mac).set_antwort(Status, new byte[] { 0x01 });
            Gespeichert(b, SysStatus("00:00:00:00:00:01"));
            // An unknown MAC makes the step end with error code 8, which also appears in b.fehler.
            Zeile(b, "S0", "NOk (errorcode: 8)", Color.Beige);
            Assert.Contains("Schritt:8", b.fehler);
            Assert.False(b.ges);
        }
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void IO_schalten_und_pruefen(bool erwartet_an)
    {
        using (var b = new Bank())
        {
            var m = b.Modul(Mac);
            Gespeichert(b, Bank.Testmodus(Ip, Mac), IO(true, false), IO(erwartet_an, true));
            // The first IO step switched pin 0x02 on and the second only checks it, so expecting
            // off gives NOK.
            Assert.True(m.io_ports[2]);
            Zeile(b, "S1", "OK", Color.YellowGreen);
            Zeile(b, "S2", erwartet_an ? "OK" : "NOK", erwartet_an ? Color.YellowGreen : Color.Red);
        }
    }

    /// <summary>Current mode with a comma value, or off mode saved with an empty value field.</summary>
    [Theory]
    [InlineData(false, "2,5")]
    [InlineData(true, "")]
    public void Last_setzen_stellt_Strom_ein_oder_aus(bool aus, string wert)
    {
        using (var b = new Bank())
        {
            Gespeichert(b, Bank.S(25, "rdb_lastset_cc", (!aus).ToString(), "rdb_lastset_cr", "False", "rdb_lastset_aus", aus.ToString(), "txt_lastset_wert", wert));
            Assert.True(b.ges, b.fehler);
            Assert.Equal(aus ? gbl_steuer_last.betriebsart.aus : gbl_steuer_last.betriebsart.strom, b.last.modus);
            // The value "2,5" with a comma becomes 2.5, and off mode with an empty value gives 0.
            Assert.Equal(aus ? 0 : 2.5, b.last.sollwert);
        }
    }
}
