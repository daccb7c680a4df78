using System.Drawing;

namespace NewClientWpf.Modules.Record.Properties
{
    /// <summary>
    /// The images of the record player control, embedded in this assembly from src/Resources
    /// (plain placeholder images).
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap video_bksmall => Load(nameof(video_bksmall));
        internal static Bitmap video_ios_bksmall => Load(nameof(video_ios_bksmall));
        internal static Bitmap playButton => Load(nameof(playButton));
        internal static Bitmap playButton_move => Load(nameof(playButton_move));
        internal static Bitmap play_new => Load(nameof(play_new));
        internal static Bitmap play_2 => Load(nameof(play_2));
        internal static Bitmap ios_play => Load(nameof(ios_play));
        internal static Bitmap ios_play_2 => Load(nameof(ios_play_2));

        private static Bitmap Load(string name)
        {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("NewClientWpf.Modules.Record.Resources." + name + ".png"))
            using (var image = Image.FromStream(stream))
            {
                // The stream is closed afterwards, so the bitmap is copied out of it.
                return new Bitmap(image);
            }
        }
    }
}
