namespace MIVOMEX.DevUpgrade.View
{
    /// <summary>
    /// Upload of an upgrade file to the server (UploadFileViewModel); closed by
    /// CloseUploadUpgradeFileWindowEvent through PopupWindowManager.
    /// </summary>
    public partial class UploadFileView
    {
        public UploadFileView()
        {
            InitializeComponent();
        }
    }
}
