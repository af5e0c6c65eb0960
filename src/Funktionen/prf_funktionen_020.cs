namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        // PLATZHALTER: wird ersetzt
        public bool prf_020_Plasma_Strom_init() { return true; }
        public bool prf_020_Plasma_Strom_make(ref ergebniss result) { return false; }
    }
}
