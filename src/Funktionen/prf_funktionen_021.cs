namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        // PLATZHALTER: wird ersetzt
        public bool prf_021_Plasma_HW_Version_init() { return true; }
        public bool prf_021_Plasma_HW_Version_make(ref ergebniss result) { return false; }
    }
}
