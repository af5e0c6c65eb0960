using System.Drawing;

namespace PruefablaufLibrary.Properties
{
    /// <summary>
    /// The library's images. OK.png is a blank placeholder for the image of the Ok/Speichern buttons.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap OK => new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("PruefablaufLibrary.Properties.OK.png"));
    }
}
