using MIVOMEX.Framework;

namespace MIVOMEX.ParamSet.View
{
    /// <summary>
    /// Add-camera dialog; PopWindowManager opens and closes it.
    /// </summary>
    public partial class AddIpcView : BaseDialog
    {
        public AddIpcView()
        {
            InitializeComponent();
        }
    }
}
