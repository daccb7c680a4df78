/*
 * Edits which alarm types are shielded. OnLoaded builds a two-level tree of alarm shield nodes
 * from the helper's XML data and flattens every child into _childNodes. It then ticks each child
 * whose codes appear in the ALARM/Shield key of app.ini, found in the application's base
 * directory. OnConfirm writes the checked children's codes back to that key, has the helper
 * re-read the setting, closes the dialog and broadcasts the new value. OnUnloaded empties both
 * collections so the next load starts from nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Input;
using Prism.Commands;
using Prism.Events;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using CommonServiceLocator;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Modules.MapMonitor.ViewModel
{
    public class AlarmShieldViewModel : BaseDialogViewModel
    {
        private INetworkService _networkService;
        private IEventAggregator _eventAggregator;
        private int _setAlarmShieldHandle;
        /// <summary>
        /// Holds the delegate handed to native code through SetUsrAlarmShield, so a reference to it
        /// stays reachable while the native side may still call it; being static, each new instance
        /// replaces the previous one.
        /// </summary>
        private static NetApi.FUNMCMsgCB _setAlarmCallback;
        /// <summary>
        /// Flat list of every child under AlarmShieldNodes; OnLoaded ticks these nodes and
        /// OnConfirm reads them, while parent nodes are only for display.
        /// </summary>
        private readonly List<AlarmShieldNode> _childNodes = new List<AlarmShieldNode>();

        public AlarmShieldViewModel()
        {
            Title = ResourceHelper.FindKey("ShieldConfigWindowTitle");
            AlarmShieldNodes = new ObservableCollection<AlarmShieldNode>();
            _setAlarmCallback = OnSetAlarmShieldCallback;
            InitIoc();
            InitCommand();
        }

        public ObservableCollection<AlarmShieldNode> AlarmShieldNodes { get; set; }

        public ICommand ConfirmCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        private void InitIoc()
        {
            _networkService = ServiceLocator.Current.GetInstance<INetworkService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }

        private void InitCommand()
        {
            ConfirmCommand = new DelegateCommand(OnConfirm);
            // Closing is done by publishing CloseAlarmShieldEvent with an empty string; OnConfirm
            // and the native callback reuse this command to close the dialog.
            CancelCommand = new DelegateCommand(() => { _eventAggregator.GetEvent<CloseAlarmShieldEvent>().Publish(string.Empty); });
        }

        private void OnConfirm()
        {
            // Joins the DataValue of every checked child that has one, using commas; a DataValue
            // may itself hold several comma-separated codes, e.g. checked children "3" and "5,6"
            // build "3,5,6," and the trailing comma is then cut to give "3,5,6".
            var dataValueBuilder = new StringBuilder();
            foreach (var node in _childNodes.Where(c => c.IsChecked))
            {
                if (!string.IsNullOrEmpty(node.DataValue))
                {
                    dataValueBuilder.Append(node.DataValue);
                    dataValueBuilder.Append(",");
                }
            }
            if (dataValueBuilder.Length > 0)
            {
                dataValueBuilder.Remove(dataValueBuilder.Length - 1, 1);
            }
            var message = ResourceHelper.FindKey("SaveSuccess");
            // On a successful write the helper re-reads the saved setting before listeners receive
            // UpdateAlarmShieldCfgEvent with the same string; on failure the dialog stays open and
            // only the failure text is chosen.
            if (SaveToLocalAppIni(dataValueBuilder.ToString()))
            {
                AlarmShieldHelper.ReadAlarmShieldSetting();
                CancelCommand.Execute(null);
                _eventAggregator.GetEvent<UpdateAlarmShieldCfgEvent>().Publish(dataValueBuilder.ToString());
            }
            else
            {
                message = ResourceHelper.FindKey("SaveFailed");
            }
            // The tip is published on both paths, carrying whichever message was chosen above.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message, ShowConfirm = false });
        }

        /// <summary>
        /// 从本地app.ini读取配置
        /// </summary>
        private List<string> ReadLocalAppIni()
        {
            AlarmShieldHelper.ReadAlarmShieldSetting();
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.ini");
            // Splits the stored value on commas into single codes; an absent key falls back to the
            // empty default.
            return IniFileHelper.ReadIniData("ALARM", "Shield", string.Empty, path).Split(',').ToList();
        }

        /// <summary>
        /// 报警屏蔽属性保存到本地app.ini文件
        /// </summary>
        private bool SaveToLocalAppIni(string value)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.ini");
            return IniFileHelper.WriteIniData("ALARM", "Shield", value, path);
        }

        private void SaveToServer(string dataValue)
        {
            var nAlarmTypes = dataValue.Split(',').Select(p => new GPSAlarmShield_S { nAlarmType = Convert.ToInt32(p) });
            if (!nAlarmTypes.Any())
            {
                return;
            }
            IsBusy = true;
            _networkService.SetUsrAlarmShield(
                nAlarmTypes.ToArray(),
                nAlarmTypes.Count(),
                this.GetHandle(),
                _setAlarmCallback,
                ref _setAlarmShieldHandle);
        }

        /// <summary>
        /// Called by the network layer with the result of SetUsrAlarmShield; the message pointer is
        /// read as GPSMCMsg_S, and nResult 0 is the success case.
        /// </summary>
        private void OnSetAlarmShieldCallback(IntPtr pmsg, IntPtr pusr)
        {
            var msgModel = pmsg.IntPtrToStruct<GPSMCMsg_S>();
            if (msgModel.nResult == 0)
            {
                // Releasing the handle, clearing IsBusy and closing are pushed to the UI thread
                // through the dispatcher helper, since they touch bound state.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _networkService.MCReleaseHandle(_setAlarmShieldHandle);
                    IsBusy = false;
                    CancelCommand.Execute(null);
                });
            }
            else
            {
                var popupModel = new PopupWindowModel
                {
                    WindowType = WindowType.PopupDialog,
                    Vm = new SimplePopupDialogViewModel
                    {
                        Title = ResourceHelper.FindKey("WarningTitle"),
                        Message = ResourceHelper.FindKey("SaveFailed")
                    }
                };
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(popupModel);
            }
        }

        public override void OnLoaded()
        {
            var data = AlarmShieldHelper.ReadAlarmShieldSettingFromXml();
            if (data != null)
            {
                AlarmShieldNodes.AddRange(data);
                // Copies every parent's children into the flat list so ticking and saving can work
                // on children alone.
                foreach (var l in AlarmShieldNodes.Select(n => n.ChildNodes))
                {
                    _childNodes.AddRange(l);
                }
            }
            // Ticks a child when any one of its comma-separated codes equals a saved code, e.g.
            // saved "3,7" and a child with DataValue "5,7" gives the set {5,7}, which holds "7",
            // so the child is ticked.
            ReadLocalAppIni().ForEach(k => _childNodes.ForEach(c =>
            {
                var paramValue = new HashSet<string>(c.DataValue.Split(','));
                if (paramValue.Contains(k))
                {
                    c.IsChecked = true;
                }
            }));
            // A parent is ticked only when all its children are; a parent with no children is
            // ticked as well, since 0 equals 0.
            AlarmShieldNodes.ToList().ForEach(p =>
            {
                if (p.ChildNodes.Count(c => c.IsChecked) == p.ChildNodes.Count)
                {
                    p.IsChecked = true;
                }
            });
        }

        public override void OnUnloaded()
        {
            // Clearing matters because OnLoaded appends with AddRange; without it a reopened
            // dialog would list each node again.
            AlarmShieldNodes?.Clear();
            _childNodes.Clear();
        }
    }
}
