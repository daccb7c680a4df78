/*
 * Sends a text message to one or more devices picked in a vehicle tree, with four checkbox flags
 * choosing how the text is delivered. The constructor gets the network service and event
 * aggregator, builds a checkable VehicleTreeViewModel filtered on SupportTts, and preselects the
 * device the window was opened for. SetCommand turns the flags into 0/1 fields, joins the distinct
 * checked node ids into one comma-separated string, checks the content and sends a "sendText"
 * request. The outcome appears as a published tip. UnloadedCommand releases the tree's
 * subscriptions when the view unloads.
 */
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using System.Collections.Generic;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    public class TxtSendViewModel : ObservableBase
    {
        private IJt808NetService iJt808NetService;
        private IEventAggregator eventAggregator;
        string DevID;
        public TxtSendViewModel(string devID)
        {
            DevID = devID;
            iJt808NetService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IJt808NetService>();
            eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();

            // SetCommand reads the tree's SelectedNodes list rather than one selection, which is
            // why check support is turned on. The FilterFunc predicate tests each node's
            // SupportTts.
            this.VehicleTreeVm = new VehicleTreeViewModel()
            {
                IsSupportCheck = true,
                ShowChannels = false,
                IsOnlyShowOnline = true,
                IsJtDevOnly = true,
                FilterFunc = p => p.SupportTts,
                SelectNodeChangedCommand = new DelegateCommand<DeviceNode>(OnSelectNode),
            };
            // Set after the tree is built, so the device passed to the constructor starts out
            // selected.
            this.VehicleTreeVm.DefSelectDev = devID;
            InitCmd();
        }

        public VehicleTreeViewModel VehicleTreeVm { get; private set; }

        /// <summary>
        /// Starts as true and is set to true again by LoadCommand.
        /// </summary>
        private bool urgentSelected = true;
        public bool UrgentSelected
        {
            get
            {
                return urgentSelected;
            }
            set
            {
                Set(() => UrgentSelected, ref urgentSelected, value);
            }
        }

        private string tipMsg;
        public string TipMsg
        {
            get
            {
                return tipMsg;
            }
            set
            {
                Set(() => TipMsg, ref tipMsg, value);
            }
        }
        /// <summary>
        /// Plain auto-properties without Set, read only when SetCommand runs.
        /// </summary>
        public bool DevShowSelected { get; set; }
        public bool TTSSelected { get; set; }
        public bool AdvertiseSelected { get; set; }
        private string _content;
        public string Content
        {
            get { return _content; }
            set
            {
                Set(() => Content, ref _content, value);
            }
        }

        public DelegateCommand SetCommand { get; set; }
        public ICommand UnloadedCommand { get; private set; }

        public DelegateCommand LoadCommand { get; set; }

        private void OnSelectNode(DeviceNode node)
        {
        }
        private void InitCmd()
        {
            LoadCommand = new DelegateCommand(() =>
            {
                UrgentSelected = true;
            });

            SetCommand = new DelegateCommand(() =>
            {
                // Cleared first so that an empty-content warning from an earlier attempt does not
                // stay visible.
                TipMsg = "";
                TxtSendModel model = new TxtSendModel();
                model.Cmd = "sendText";
                model.TextType1 = 0;
                model.TextType2 = 0;
                model.TextType3 = 0;
                model.TextType4 = 0;
                // Each checked flag becomes 1. Urgent plus TTS, for example, gives 1, 0, 1, 0.
                if (UrgentSelected)
                    model.TextType1 = 1;

                if (DevShowSelected)
                    model.TextType2 = 1;

                if (TTSSelected)
                    model.TextType3 = 1;

                if (AdvertiseSelected)
                    model.TextType4 = 1;

                // With no flag checked, the command returns silently: no request, no message, and
                // the model is discarded.
                if (!UrgentSelected && !DevShowSelected && !TTSSelected && !AdvertiseSelected)
                {
                    return;
                }

                // The device check comes before the content check, so an empty selection shows a
                // popup even when the content is also empty.
                if (VehicleTreeVm.SelectedNodes == null || VehicleTreeVm.SelectedNodes.Count == 0)
                {
                    eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel()
                    {
                        WindowType = WindowType.Warn,
                        Vm = new SimplePopupDialogViewModel()
                        {
                            Title = ResourceHelper.FindKey("VideoSysTip"),
                            Message = ResourceHelper.FindKey("Jt808_PopUp_SelectDev")
                        }
                    });

                    return;
                }
                List<string> devIds = new List<string>();
                // Duplicate ids are dropped while the order is kept. Nodes "101", "102", "101"
                // give "101,102".
                foreach (var item in VehicleTreeVm.SelectedNodes)
                {
                    if (devIds.Contains(item.NodeId) == false)
                        devIds.Add(item.NodeId);
                }
                var devIdnos = string.Join(",", devIds.ToArray());
                model.DevIdnos = devIdnos;

                // Empty content is reported inline through TipMsg rather than as a popup.
                if (string.IsNullOrEmpty(Content))
                {
                    this.TipMsg = ResourceHelper.FindKey("Jt808_PopUp_ContentNotEmpty");
                    return;
                }
                model.Content = Content;
                // The reply is read as CommonResultModel and only its ErrorCode decides the tip.
                // No server text is shown.
                iJt808NetService.WebSocketRequest(model, (data) =>
                {
                    CommonResultModel result = JsonConvert.DeserializeObject<CommonResultModel>(data);
                    // Only status 0 counts as success; the tips are fixed text.
                    eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = ResourceHelper.FindKey(result != null && result.ErrorCode == 0 ? "Jt808_PopUp_SendSuccess" : "Jt808_PopUp_SendFail") });
                }, () =>
                {
                    // Shows the same text as a non-zero ErrorCode, so the tip does not tell a
                    // failed request apart from a rejected one.
                    eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = ResourceHelper.FindKey("Jt808_PopUp_SendFail") });
                }, 30000);
            });

            UnloadedCommand = new DelegateCommand(() =>
            {
                // Releases the tree's subscriptions when the view unloads.
                VehicleTreeVm?.Unsubscribe();
            });
        }
    }
}
