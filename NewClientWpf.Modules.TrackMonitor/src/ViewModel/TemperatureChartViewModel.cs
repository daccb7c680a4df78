/*
 * An exported MEF view model for the temperature chart. Its importing constructor stores the
 * injected event aggregator, and it exposes no other state or members.
 */
using System.ComponentModel.Composition;
using NewClientWpf.Infrastructure;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.TrackMonitor.ViewModel
{
    [Export]
    public class TemperatureChartViewModel: ObservableBase
    {
        #region Field

        private readonly IEventAggregator _eventAggregator;

        #endregion

        #region Constructor

        [ImportingConstructor]
        public TemperatureChartViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        #endregion
    }
}
