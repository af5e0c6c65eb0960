// Stand-in for the power supply device (Prüfsystem.Global.gbl_steuer_netzteil): four channels,
// a simulated load resistance on each output. Not the device driver.
using System;
using System.Globalization;

namespace Prüfsystem.Global
{
    public class gbl_steuer_netzteil
    {
        /// <summary>Simulated load resistance on every output, in ohms.</summary>
        public double last_widerstand = 100.0;
        public readonly double[] spannung = new double[5];
        public readonly double[] strom_grenze = new double[5];
        public readonly bool[] ausgang = new bool[5];

        private static double zahl(string text) =>
            double.Parse(text.Replace(',', '.'), CultureInfo.InvariantCulture);

        private static string text(double wert) => wert.ToString(CultureInfo.InvariantCulture);

        public void set_volt(int kanal, string volt) { spannung[kanal] = zahl(volt); }

        public void set_curr(int kanal, string strom) { strom_grenze[kanal] = zahl(strom); }

        public void set_output(int kanal, bool an) { ausgang[kanal] = an; }

        /// <summary>Waits until the output has reached the voltage; the stand-in is there at once.</summary>
        public void waitVolt_output(int kanal, string volt) { }

        public string get_Volt_output(int kanal) => ausgang[kanal] ? text(spannung[kanal]) : "0";

        public string get_Curr_output(int kanal)
        {
            if (!ausgang[kanal]) return "0";
            return text(Math.Min(spannung[kanal] / last_widerstand, strom_grenze[kanal]));
        }
    }
}
