/*
 * Gathers system events published on AddSysLogToMonitorEvent into SysEventsDataSource, kept
 * newest-first and restarted after 1000 entries, and lets the user clear or export them as a
 * table. Incoming events are moved to the UI thread before the list changes. Every access to the
 * list, from the handler and from the clear, export and right-click commands, takes the monitor on
 * this, so they do not interleave.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Threading;
using System.Windows.Input;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using System;

namespace NewClientWpf.Modules.MapMonitor.ViewModel
{
  [Export]
  public class SystemEventMonitorViewModel : ObservableBase
  {
    private IEventAggregator _eventAggregator;
    /// <summary>
    /// Newest-first list of system events shown in the monitor, filled only by the Subscribe
    /// handler and emptied by OnClearEvent.
    /// </summary>
    public ObservableCollection<EventLogModel> SysEventsDataSource { get; set; }
    #region 命令
    public ICommand ExportCommand { get; private set; }
    public ICommand ClearEventCommand { get; private set; }
    public ICommand PreviewMouseRightButtonUpCommand { get; private set; }
    #endregion

    private void Subscribe()
    {
      _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Subscribe(e =>
      {
        // The background-thread event is moved to the UI thread before the list is changed.
        DispatcherHelper.CheckBeginInvokeOnUI(() =>
        {
          Monitor.Enter(this);
          if (SysEventsDataSource.Count == 0)
          {
            SysEventsDataSource.Add(e);
          }
          else if (SysEventsDataSource.Count >= 1000)
          {
            // At 1000 entries the list is cleared, so the 1001st event leaves a list of one.
            SysEventsDataSource.Clear();
            SysEventsDataSource.Add(e);
          }
          else
          {
            var inserted = false;
            for (var i = 0; i < SysEventsDataSource.Count; i++)
            {
              // The list is kept newest-first. An event not newer than any entry never matches
              // and is appended at the end.
              if (SysEventsDataSource[i].EventTime < e.EventTime)
              {
                SysEventsDataSource.Insert(i, e);
                inserted = true;
                break;
              }
            }
            if (!inserted)
            {
              SysEventsDataSource.Add(e);
            }
          }
          Monitor.Exit(this);
        });
      }, ThreadOption.BackgroundThread, true);
    }

    private void InitCommand()
    {
      ExportCommand = new DelegateCommand(OnExport);
      ClearEventCommand = new DelegateCommand(OnClearEvent);
      PreviewMouseRightButtonUpCommand = new DelegateCommand<MouseButtonEventArgs>(OnPreviewMouseRightButtonUp);
    }


    /// <summary>
    /// With an empty list the right-button-up event is marked handled, which stops it from routing
    /// further.
    /// </summary>
    private void OnPreviewMouseRightButtonUp(MouseButtonEventArgs e)
    {
      Monitor.Enter(this);
      if (SysEventsDataSource.Count == 0)
      {
        e.Handled = true;
      }
      Monitor.Exit(this);
    }

    private void OnClearEvent()
    {
      Monitor.Enter(this);
      SysEventsDataSource.Clear();
      Monitor.Exit(this);
    }

    private void OnExport()
    {
      // The lock is held while rows are copied and released on both exits, before the tip or the
      // export event is published.
      Monitor.Enter(this);
      if (SysEventsDataSource.Count == 0)
      {
        Monitor.Exit(this);
        ShowTip(ResourceHelper.FindKey("NoDataToExport"));
        return;
      }

      var scope = new DataTable(ResourceHelper.FindKey("MonitorSysEventHeader"));
      scope.Columns.AddRange(new[] { 
        new DataColumn(ResourceHelper.FindKey("SysEventMonitorTimeHeader")),
        new DataColumn(ResourceHelper.FindKey("SysEventMonitorContentHeader")),
      });


      for (var i = 0; i < SysEventsDataSource.Count; i++)
      {
        var row = scope.NewRow();
        row[0] = SysEventsDataSource[i].EventTime.ToString("yyyy-MM-dd HH:mm:ss");
        row[1] = SysEventsDataSource[i].EventContent;
        scope.Rows.Add(row);
      }

      Monitor.Exit(this);
      // The file name is the table name plus "_" and a yyyyMMddHHmmss timestamp.
      var export = new ExportModel { FileName = $"{scope.TableName}_{DateTime.Now:yyyyMMddHHmmss}", Data = scope };
      _eventAggregator.GetEvent<ExportDataEvent>().Publish(export);
    }

    private void ShowTip(string message)
    {
      _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
    }

    [ImportingConstructor]
    public SystemEventMonitorViewModel(IEventAggregator eventAggregator)
    {
      SysEventsDataSource = new ObservableCollection<EventLogModel>();

      // InitIoc must come before Subscribe, which calls GetEvent on _eventAggregator.
      InitCommand();
      InitIoc(eventAggregator);

      Subscribe();
    }

    private void InitIoc(IEventAggregator eventAggregator)
    {
      _eventAggregator = eventAggregator;
    }
  }
}
