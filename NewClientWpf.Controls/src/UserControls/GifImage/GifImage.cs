using System.Windows.Controls;

namespace NewClientWpf.Controls.UserControls.GifImage
{
    /// <summary>
    /// The loading image of the record view, shown and hidden by its view model while a
    /// playback opens.
    /// </summary>
    public class GifImage : Image
    {
    }
}
