using System.Drawing;

namespace NewClientWpf.Modules.Video
{
    /// <summary>
    /// The module's images for the Windows Forms video windows: play buttons, window backgrounds
    /// and the check mark of the window menus, embedded from Resources/*.png. Each read gives a
    /// new Bitmap.
    /// </summary>
    internal static class VideoResource
    {
        internal static Bitmap play_new => Load(nameof(play_new));
        internal static Bitmap play_2 => Load(nameof(play_2));
        internal static Bitmap ios_play => Load(nameof(ios_play));
        internal static Bitmap ios_play_2 => Load(nameof(ios_play_2));
        internal static Bitmap video_bk => Load(nameof(video_bk));
        internal static Bitmap video_bksmall => Load(nameof(video_bksmall));
        internal static Bitmap video_ios_bksmall => Load(nameof(video_ios_bksmall));
        internal static Bitmap selected => Load(nameof(selected));

        private static Bitmap Load(string name)
        {
            using (var stream = typeof(VideoResource).Assembly.GetManifestResourceStream("NewClientWpf.Modules.Video.Resources." + name + ".png"))
            using (var image = Image.FromStream(stream))
            {
                // The stream is closed afterwards, so the bitmap is copied out of it.
                return new Bitmap(image);
            }
        }
    }
}
