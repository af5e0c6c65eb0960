// Stand-in for the electronic load device (Prüfsystem.Geräteklassen.gbl_steuer_last).
// Not the device driver.
namespace Prüfsystem.Geräteklassen
{
    public class gbl_steuer_last
    {
        public enum betriebsart { aus, strom, widerstand }

        public betriebsart modus = betriebsart.aus;
        public double sollwert;
        public bool ausgang;
        /// <summary>The voltage at the load's input, set by the host; null while none is connected.</summary>
        public double? spannung;

        // Setting a value puts the load into that mode and switches its input on.
        public void set_Widerstand_value(double ohm) { modus = betriebsart.widerstand; sollwert = ohm; ausgang = true; }

        public void set_strom_value(double ampere) { modus = betriebsart.strom; sollwert = ampere; ausgang = true; }

        public void set_Output(bool an) { ausgang = an; }

        public bool get_spannung(ref double wert)
        {
            if (spannung == null) return false;
            wert = spannung.Value;
            return true;
        }

        /// <summary>The current drawn: the set current in current mode, U/R in resistance mode, 0 while off.</summary>
        public bool get_strom(ref double wert)
        {
            if (!ausgang) { wert = 0; return true; }
            if (modus == betriebsart.strom) { wert = sollwert; return true; }
            if (modus == betriebsart.widerstand && spannung != null && sollwert > 0) { wert = spannung.Value / sollwert; return true; }
            return false;
        }
    }
}
