using Xunit;

public class SmokeTests
{
    [Fact]
    public void Power_on_sets_the_channel()
    {
        using (var b = new Bank())
        {
            var row = b.Einzel(1, "num_001_channel", "2", "num_001_strom", "1", "num_001_spannung", "24");
            Assert.Equal(24.0, b.netzteil.spannung[2]);
            Assert.True(b.ges, b.fehler);
        }
    }
}
