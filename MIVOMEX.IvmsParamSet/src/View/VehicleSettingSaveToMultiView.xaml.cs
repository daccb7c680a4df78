using System;
using MIVOMEX.Framework;

namespace MIVOMEX.ParamSet.View
{
    /// <summary>
    /// Save-to-several-devices dialog; PopWindowManager opens and closes it.
    /// </summary>
    public partial class VehicleSettingSaveToMultiView : BaseDialog
    {
        public VehicleSettingSaveToMultiView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stops the uploads the dialog started.
        /// </summary>
        private void OnClosed(object sender, EventArgs e)
        {
            (DataContext as BaseDialogViewModel)?.OnUnloaded();
        }
    }
}
