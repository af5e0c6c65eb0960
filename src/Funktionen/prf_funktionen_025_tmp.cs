namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        // PLATZHALTER: wird ersetzt (025 init gehört nach prf_funktionen_025.cs)
        public bool prf_025_Last_set_init() { return true; }
    }
}
