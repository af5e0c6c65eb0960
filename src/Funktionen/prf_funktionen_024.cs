namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        // PLATZHALTER: wird ersetzt
        public bool prf_024_Plasma_IO_init() { return true; }
        public bool prf_024_Plasma_IO_editor_make(ref ergebniss result) { return false; }
    }
}
