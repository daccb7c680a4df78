/*
 * Exposes busy and expansion flags for a map view, with Loaded and Unloaded commands that toggle
 * the busy flag. The constructor subscribes to a web socket initialization event, and each
 * successful result publishes a request to show toolbar menu item 19 on the UI thread.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Input;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.Map.ViewModel
{
    /// <summary>
    /// MEF creates one shared instance and hands it to every importer, so all views using it share
    /// its state.
    /// </summary>
    [Export(typeof(MapViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MapViewModel : ObservableBase
    {
        private readonly IEventAggregator _eventAggregator;

        private bool _expanded;
        private bool _isBusy;
        /// <summary>
        /// Set on first load only; later Loaded invocations leave IsBusy unchanged, even after
        /// UnloadedCommand has cleared it.
        /// </summary>
        private bool _hasLoaded;

        [ImportingConstructor]
        public MapViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            InitCommand();
            Subscribe();
        }

        public bool Expanded { get { return _expanded; } set { Set(() => Expanded, ref _expanded, value); } }
        public bool IsBusy { get { return _isBusy; } set { Set(() => IsBusy, ref _isBusy, value); } }
        public ICommand LoadedCommand { get; private set; }
        public ICommand UnloadedCommand { get; private set; }

        private void InitCommand()
        {
            LoadedCommand = new DelegateCommand(() =>
            {
                if (_hasLoaded)
                    return;
                _hasLoaded = true;
                IsBusy = true;
            });
            UnloadedCommand = new DelegateCommand(() =>
            {
                IsBusy = false;
            });
        }

        private void Subscribe()
        {
            // The final true keeps a strong reference to the handler; a false result publishes
            // nothing.
            _eventAggregator.GetEvent<WebSocketInitializedEvent>().Subscribe(success =>
            {
                if (success)
                {
                    _eventAggregator.GetEvent<ShowToolBarEvent>().Publish(new ShowToolBarEventParam
                    {
                        MenuItemIds = new[] { 19 }.ToList(),
                        Show = true
                    });
                }
            }, ThreadOption.UIThread, true);
        }
    }
}
