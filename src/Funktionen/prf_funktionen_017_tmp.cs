namespace Prüfsystem.Prueffunktionen.Funktionen
{
    public partial class prf_funktionen
    {
        // PLATZHALTER: wird ersetzt (017 make gehört nach prf_funktionen.2.4.cs)
        public bool prf_017_Plasma_Spannungen_make(ref ergebniss result) { return false; }
    }
}
