using MIVOMEX.DevUpgrade.ViewModel;

namespace MIVOMEX.DevUpgrade.View
{
    /// <summary>
    /// Device version query for one upgrade file (QueryAiModuleVersionInfoViewModel): loading
    /// starts the query, unloading releases the native handles.
    /// </summary>
    public partial class QueryAiModuleVersionInfoView
    {
        public QueryAiModuleVersionInfoView()
        {
            InitializeComponent();
            Loaded += (s, e) => (DataContext as QueryAiModuleVersionInfoViewModel)?.LoadedCommand.Execute(null);
            Unloaded += (s, e) => (DataContext as QueryAiModuleVersionInfoViewModel)?.UnloadedCommand.Execute(null);
        }
    }
}
