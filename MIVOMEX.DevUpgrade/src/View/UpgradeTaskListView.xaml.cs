using MIVOMEX.DevUpgrade.ViewModel;

namespace MIVOMEX.DevUpgrade.View
{
    /// <summary>
    /// Task list of one upgrade file (UpgradeTaskListViewModel): loading starts the query,
    /// unloading releases the native handles.
    /// </summary>
    public partial class UpgradeTaskListView
    {
        public UpgradeTaskListView()
        {
            InitializeComponent();
            Loaded += (s, e) => (DataContext as UpgradeTaskListViewModel)?.LoadedCommand.Execute(null);
            Unloaded += (s, e) => (DataContext as UpgradeTaskListViewModel)?.UnloadedCommand.Execute(null);
        }
    }
}
