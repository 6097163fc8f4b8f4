/*
 * Loads an image from code through DevExpress's DXImage markup extension, without going through
 * XAML.
 */
using DevExpress.Xpf.Core;
using System.Windows.Media;

namespace ResearchMaster.Utilities
{
    public class GlyphHelper
    {
        public static ImageSource GetGlyph(string path)
        {
            return new DXImageExtension(path).ProvideValue(null) as ImageSource;
        }
    }
}
