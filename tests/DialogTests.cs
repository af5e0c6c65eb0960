/*
 * Tests that answer the run's prompts from code: a WinForms timer created on the test thread polls
 * for the open modal form and clicks its buttons by caption, in the order given. The timer must be
 * started before Starte, because Starte blocks in the modal box's message loop and the Tick
 * handler only runs while that loop pumps messages. The tests then check the log of hold prompts,
 * the overall result and the rows each answer leaves behind.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

/// <summary>The run's prompts: answered from the test through the message box's buttons.</summary>
public class DialogTests
{
    /// <summary>
    /// Same as the overload below, with no action before each click.
    /// </summary>
    static Timer Antworte(params string[] knoepfe) => Antworte(null, knoepfe);

    /// <summary>Clicks the buttons of the next message boxes, in order, from a timer on the test thread; vor_klick runs before each click.</summary>
    static Timer Antworte(System.Action vor_klick, params string[] knoepfe)
    {
        // The queue order is the order in which the prompts are expected; each caption is used up
        // by exactly one click.
        var offen = new Queue<string>(knoepfe);
        // A System.Windows.Forms.Timer ticks on the thread that created it. So every 100 ms the
        // handler runs inside the message loop of whichever modal box is open.
        var t = new Timer { Interval = 100 };
        t.Tick += (s, e) =>
        {
            // Null while no modal box is open yet; the ?. on the next line then yields null and
            // the tick waits.
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
            // Captions may carry "&" mnemonic markers, so "&Retry" is matched as "Retry". Peek
            // leaves the caption queued until a matching button is really found.
            Button knopf = box?.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == offen.Peek());
            if (knopf == null) return;
            offen.Dequeue();
            // The action runs before the click, so a changed device value is already in place when
            // the run resumes after the box closes.
            vor_klick?.Invoke();
            knopf.PerformClick();
            // Stopping after the last answer keeps later ticks from calling Peek on an empty
            // queue, which would throw.
            if (offen.Count == 0) t.Stop();
        };
        t.Start();
        // Returned so a caller can stop polling if not every expected prompt appears.
        return t;
    }

    [Fact]
    public void Hold_on_repeats_the_evaluation_step_until_cancel()
    {
        using (var b = new Bank())
        {
            // 5 V lies inside the 4 to 6 limits, so the evaluation step passes each time it is
            // repeated.
            b.multimeter.volt = "5";
            b.Pruefung("T", "Halt", "G1", new[] { Bank.S(26, "cmb_026_range", "10", "num_soll_min", "4", "num_soll_max", "6", "num_soll_wait", "0") });
            var abl = b.Lauf("T");
            abl.set_hold_on(true);
            // Retry repeats the evaluation step and brings the prompt back; Cancel ends the hold.
            // That gives the two hold entries counted below.
            Antworte("Retry", "Cancel");
            Assert.True(b.Starte(abl));
            Assert.Equal(2, Regex.Matches(b.infos.allg.debug_log, "ablauf - hold_ablauf: ").Count);
            Assert.True(b.ges);
        }
    }

    /// <summary>After Retry the repeated step fails: the hold ends and the run stops with the step's error, no further prompt.</summary>
    [Fact]
    public void Hold_on_ends_when_the_repeated_step_fails()
    {
        using (var b = new Bank())
        {
            b.multimeter.volt = "5";
            b.Pruefung("T", "Halt", "G1", new[] { Bank.S(26, "cmb_026_range", "10", "num_soll_min", "4", "num_soll_max", "6", "num_soll_wait", "0") });
            var abl = b.Lauf("T");
            abl.set_hold_on(true);
            // Without the end of the hold, the failing step repeats until the reading is back and prompts again.
            Timer t = Antworte(() => b.multimeter.volt = null, "Retry", "Cancel");
            // This one-shot pool timer puts the reading back after 3 s, and the using disposes it
            // once Starte returns.
            using (new System.Threading.Timer(_ => b.multimeter.volt = "5", null, 3000, System.Threading.Timeout.Infinite))
                Assert.False(b.Starte(abl));
            // Cancel is never expected here, so the form timer would otherwise keep polling.
            t.Stop();
            Assert.Contains("Interner Fehler in Schritt:2", b.fehler);
            Assert.Single(Regex.Matches(b.infos.allg.debug_log, "ablauf - hold_ablauf: ").Cast<Match>());
        }
    }

    [Fact]
    public void Hold_on_skips_a_test_without_an_evaluation_step()
    {
        using (var b = new Bank())
        {
            b.Pruefung("T", "Halt", "G1", new[] { Bank.S(1, "num_001_channel", "3", "num_001_strom", "1", "num_001_spannung", "24"),
                Bank.S(9, "num_009_channel", "3", "num_soll_min", "23", "num_soll_max", "25") });
            // The second test is added with bewertung -1, so it has no evaluation step and the
            // hold must pass over it.
            b.Pruefung("T", "Ohne", "G1", new[] { Bank.S(1, "num_001_channel", "2", "num_001_strom", "1", "num_001_spannung", "12") }, bewertung: -1);
            var abl = b.Lauf("T");
            abl.set_hold_on(true);
            // Only the first test holds, so a single Cancel is enough.
            Antworte("Cancel");
            Assert.True(b.Starte(abl), b.fehler);
            Assert.True(b.ges);
            Assert.Single(Regex.Matches(b.infos.allg.debug_log, "ablauf - hold_ablauf: ").Cast<Match>());
            Assert.Equal(System.Drawing.Color.Beige, b.PruefZeile("Ohne").BackColor);
            // No supply output may be left switched on after the run.
            Assert.DoesNotContain(true, b.netzteil.ausgang);
        }
    }

    [Theory]
    [InlineData("Yes")]
    [InlineData("No")]
    public void Debug_mode_asks_whether_to_go_on_after_a_failed_step(string antwort)
    {
        using (var b = new Bank())
        {
            b.infos.debug_modus = true;
            // Step 026 is given no limits or wait; its row ends as "NOk (errorcode: 0)" whatever
            // the answer is.
            b.Pruefung("T", "Kaputt", "G1", new[] { Bank.S(26, "cmb_026_range", "10") });
            Antworte(antwort);
            // Yes lets the run carry on past the failed step, so Starte returns true; No stops it.
            Assert.Equal(antwort == "Yes", b.Starte(b.Lauf("T")));
            Assert.Equal(antwort == "Yes", b.fehler.Contains("forgeführt"));
            Assert.Equal("NOk (errorcode: 0)", b.Zeile("S0", "Kaputt").SubItems[3].Text);
        }
    }
}
