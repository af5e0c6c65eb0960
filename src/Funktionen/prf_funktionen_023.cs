namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        // PLATZHALTER: wird ersetzt
        public bool prf_023_Plasma_LED_schalten_init() { return true; }
        public bool prf_023_Plasma_LED_schalten_make(ref ergebniss result) { return false; }
    }
}
