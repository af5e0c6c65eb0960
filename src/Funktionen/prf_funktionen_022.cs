namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        // PLATZHALTER: wird ersetzt
        public bool prf_022_Plasma_SysStatus_init() { return true; }
        public bool prf_022_Plasma_SysStatus_make(ref ergebniss result) { return false; }
    }
}
