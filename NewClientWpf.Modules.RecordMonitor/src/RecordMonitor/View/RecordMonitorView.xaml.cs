using System.ComponentModel.Composition;
using System.Windows.Controls;
using CommonServiceLocator;
using NewClientWpf.Model;
using NewClientWpf.Modules.RecordMonitor.Event;
using NewClientWpf.Modules.RecordMonitor.ViewModel;
using NewClientWpf.Util;
using Prism.Events;

namespace NewClientWpf.Modules.RecordMonitor.View
{
    /// <summary>
    /// The record page's lists under the player: the files a search found and the download tasks.
    /// </summary>
    [Export]
    public partial class RecordMonitorView : UserControl
    {
        private RecordMonitorViewModel _vm;

        public RecordMonitorView()
        {
            InitializeComponent();
            // The download tasks are shown once a download was asked for.
            ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<SelectDownEvent>()
                .Subscribe(p => DispatcherHelper.CheckBeginInvokeOnUI(() => tabLists.SelectedItem = tabDownloads), true);
            Loaded += (s, e) => _vm?.LoadedCommand.Execute();
        }

        /// <summary>MEF sets the view model after the constructor.</summary>
        [Import]
        RecordMonitorViewModel Vm
        {
            set
            {
                _vm = value;
                DataContext = value;
            }
        }

        /// <summary>The single dat playback plays the channel of the selected row.</summary>
        private void GridFiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_vm != null && gridFiles.SelectedItem is VideoFileModel file)
            {
                _vm.CurrChannel = file.Chnanel;
            }
        }
    }
}
