/*
 * Keeps a newest-first list of OBD state reports received from the event aggregator, capped at
 * 1000 entries.
 */
using Prism.Events;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using System;
using System.ComponentModel.Composition;
using System.Collections.ObjectModel;

namespace NewClientWpf.Modules.MapMonitor.ViewModel
{
    [Export]
    public class OBDMonitorViewModel:ObservableBase
    {
        public ObservableCollection<TurkeyObdStateViewModel> ObdDataList { get; private set; }
        private readonly IEventAggregator _eventAggregator;
        [ImportingConstructor]
        public OBDMonitorViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            ObdDataList = new ObservableCollection<TurkeyObdStateViewModel>();
            Subscribe();
        }

        private void Subscribe()
        {
            // UI-thread delivery lets the handler change the bound collection directly. Without
            // keepSubscriberReferenceAlive, Prism holds this subscriber weakly.
            _eventAggregator.GetEvent<ReportTurkeyObdStateEvent>().Subscribe(OnReportTurkeyObdState, ThreadOption.UIThread);
        }

        private void OnReportTurkeyObdState(TurkeyObdStateViewModel obd)
        {
            if (obd == null) return;
            lock (ObdDataList)
            {
                try
                {
                    // At the cap, the oldest entry at the tail is removed before the new one goes
                    // to index 0, so the count stays at 1000 instead of growing.
                    if (ObdDataList.Count >= 1000)
                    {
                        ObdDataList.RemoveAt(ObdDataList.Count - 1);
                        ObdDataList.Insert(0, obd);
                    }
                    else
                    {
                        ObdDataList.Insert(0, obd);
                    }
                }
                catch (Exception ex)
                {
                    // Only the exception message is logged, and the incoming report is dropped.
                    CommonHelper.Info(ex.Message);
                }
            }
        }
    }
}
