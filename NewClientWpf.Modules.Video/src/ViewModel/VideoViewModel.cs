using System.ComponentModel.Composition;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Video.ViewModel
{
    /// <summary>
    /// DataContext of the split-screen video view, which MEF imports into it. The view drives its
    /// windows itself, so nothing is bound yet.
    /// </summary>
    [Export]
    public class VideoViewModel : ObservableBase
    {
    }
}
