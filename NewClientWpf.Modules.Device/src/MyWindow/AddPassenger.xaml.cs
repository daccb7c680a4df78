using System.Collections.Generic;
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// Adds a face (name, id number, picture) to the blacklist; lsHasFace holds the names already there.
    /// Closes when its view model publishes CloseAddMarkerEvent.
    /// </summary>
    public partial class AddPassenger : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly SubscriptionToken _closeToken;

        public AddPassenger(List<string> lsHasFace)
        {
            InitializeComponent();
            DataContext = new AddPassengerViewModel(lsHasFace);
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _closeToken = _eventAggregator.GetEvent<CloseAddMarkerEvent>().Subscribe(p => Close(), ThreadOption.UIThread, true);
            Closed += (s, e) => _eventAggregator.GetEvent<CloseAddMarkerEvent>().Unsubscribe(_closeToken);
        }
    }
}
