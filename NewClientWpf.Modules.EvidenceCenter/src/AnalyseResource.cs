using System.Drawing;

namespace NewClientWpf.Modules.EvidenceCenter
{
    /// <summary>
    /// The backgrounds of the analysis window's video panel, embedded in this assembly from
    /// src/Resources (plain placeholder images). Each read gives a new Bitmap.
    /// </summary>
    internal static class AnalyseResource
    {
        internal static Bitmap video_bksmall => Load(nameof(video_bksmall));
        internal static Bitmap ios_video_bksmall => Load(nameof(ios_video_bksmall));

        private static Bitmap Load(string name)
        {
            using (var stream = typeof(AnalyseResource).Assembly.GetManifestResourceStream("NewClientWpf.Modules.EvidenceCenter.Resources." + name + ".png"))
            using (var image = Image.FromStream(stream))
            {
                // The stream is closed afterwards, so the bitmap is copied out of it.
                return new Bitmap(image);
            }
        }
    }
}
