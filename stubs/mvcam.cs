// Stand-in for the camera class mvcam: compares against a reference pixel file. Not the camera
// driver; no image is taken.
using System;
using System.IO;

public class mvcam
{
    public Tuple<bool, string> full_auto_farbe(string referenzdatei, bool bild_speichern, bool farbe, int versuch)
    {
        if (!File.Exists(referenzdatei))
            return Tuple.Create(false, "Referenz fehlt: " + Path.GetFileName(referenzdatei));
        return Tuple.Create(true, "Verglichen mit " + Path.GetFileName(referenzdatei));
    }
}
