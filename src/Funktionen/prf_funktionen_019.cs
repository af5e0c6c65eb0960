namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        // PLATZHALTER: wird ersetzt
        public bool prf_019_Plasma_Scheibenadresse_init() { return true; }
        public bool prf_019_Plasma_Scheibenadresse_make(ref ergebniss result) { return false; }
    }
}
