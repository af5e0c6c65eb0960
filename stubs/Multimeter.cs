// Stand-in for the multimeter device (Prüfsystem.Global.gbl_steuer_multimeter): returns the
// readings the host sets, "-99" (the device error) while none is set. Not the device driver.
namespace Prüfsystem.Global
{
    public class gbl_steuer_multimeter
    {
        public string ohm;
        public string volt;
        public string strom;
        /// <summary>The range asked for by the last measurement.</summary>
        public string letzter_bereich;

        public string get_ohm(int kanal, string bereich) { letzter_bereich = bereich; return ohm ?? "-99"; }

        public string get_volt(int kanal, string bereich, ref string antwort)
        {
            letzter_bereich = bereich;
            antwort = volt ?? "-99";
            return antwort;
        }

        public string get_strom(int kanal, string bereich, bool ac) { letzter_bereich = bereich; return strom ?? "-99"; }
    }
}
