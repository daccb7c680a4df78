using System.Windows;
using System.Windows.Media;
using NewClientWpf.Infrastructure.Interfaces;

namespace NewClientWpf.Service
{
    /// <summary>
    /// Puts the named font into the application resources under "DefaultFontFamily", where the
    /// drawing helpers look it up.
    /// </summary>
    public class FontService : IFontService
    {
        public void Load(string fontString)
        {
            Application.Current.Resources["DefaultFontFamily"] = new FontFamily(fontString);
        }
    }
}
