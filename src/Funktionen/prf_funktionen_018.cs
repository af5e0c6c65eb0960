namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        // PLATZHALTER: wird ersetzt
        public bool prf_018_Plasma_Scheibenart_init() { return true; }
        public bool prf_018_Plasma_Scheibenart_make(ref ergebniss result) { return false; }
    }
}
