/*
 * Builds a "setInfoMenu" request for one device from four ID/text pairs and a chosen operation,
 * then sends it through the JT808 network service. IDs are checked to lie in 0–255 before anything
 * is sent, and input errors are written to TipMsg for inline display. The result of the send is
 * reported separately, as a popup published through ShowTipEvent. LoadCommand preselects the
 * delete option, and SetCommand does the validation, building and sending in one pass.
 */
using CommonServiceLocator;
using Newtonsoft.Json;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;


namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    public class InfoPlayMenuViewModel : ObservableBase
    {
        IJt808NetService iJt808NetService;
        IEventAggregator eventAggregator;
        string DevID;

        /// <summary>
        /// The device ID is fixed at construction and copied into every request SetCommand builds;
        /// both services are resolved from the service locator before InitCmd creates the commands.
        /// </summary>
        public InfoPlayMenuViewModel(string devID)
        {
            this.DevID = devID;
            iJt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            InitCmd();
        }

        #region 变量
        bool delSelected;
        /// <summary>
        /// Of the four operation flags, only this one raises change notification, and it is the
        /// only one the view model itself writes (from LoadCommand).
        /// </summary>
        public bool DelSelected
        {
            get { return delSelected; }
            set { Set(() => DelSelected, ref delSelected, value); }
        }
        public bool UpdateSelected { get; set; }
        public bool AppendSelected { get; set; }
        public bool AlertSelected { get; set; }
        string tipMsg;
        public string TipMsg
        {
            get { return tipMsg; }
            set { Set(() => TipMsg, ref tipMsg, value); }
        }

        /// <summary>
        /// Each ID is kept as text; SetCommand parses it to check the range but sends the text
        /// unchanged, so "007" goes out as "007".
        /// </summary>
        public string ID1 { get; set; }
        public string IDContent1 { get; set; }
        public string ID2 { get; set; }
        public string IDContent2 { get; set; }
        public string ID3 { get; set; }
        public string IDContent3 { get; set; }
        public string ID4 { get; set; }
        public string IDContent4 { get; set; }
        #endregion

        #region 命令
        public DelegateCommand SetCommand { get; set; }
        public DelegateCommand LoadCommand { get; set; }

        #endregion

        #region 函数
        void ShowTip(string msg)
        {
            var tipWindow = new TipWindowViewModel()
            {
                Message = msg,
            };

            eventAggregator.GetEvent<ShowTipEvent>().Publish(tipWindow);
        }

        void InitCmd()
        {
            LoadCommand = new DelegateCommand(() =>
            {
                DelSelected = true;
            });

            SetCommand = new DelegateCommand(() =>
            {
                // The previous message is cleared first so that an earlier error does not stay
                // visible after a successful attempt.
                TipMsg = "";
                try
                {
                    InfoPlayMenuSetModel model = new InfoPlayMenuSetModel();
                    model.Cmd = "setInfoMenu";

                    model.DevIdnos = DevID;

                    // The first true flag, in the order delete, update, append, alert, chooses
                    // OperType 0 to 3; if none is true, OperType is left at whatever the model
                    // starts with.
                    if (DelSelected)
                    {
                        model.OperType = 0;
                    }
                    else if (UpdateSelected)
                    {
                        model.OperType = 1;
                    }
                    else if (AppendSelected)
                    {
                        model.OperType = 2;
                    }
                    else if (AlertSelected)
                    {
                        model.OperType = 3;
                    }

                    InfoPlayMenuItem item1 = new InfoPlayMenuItem();
                    // An empty ID skips the check; otherwise "256" or "-1" sets TipMsg to "ID1"
                    // plus the range message and returns before any request is built, while text
                    // such as "abc" makes int.Parse throw and lands in the catch below.
                    if (!string.IsNullOrEmpty(ID1))
                    {
                        int data = int.Parse(ID1);
                        if (data < 0 || data > 255)
                        {
                            TipMsg = $"ID1{ResourceHelper.FindKey("Jt808_InfoDemandMenu_OutOfRange")}";
                            return;
                        }
                    }
                    if (!string.IsNullOrEmpty(ID2))
                    {
                        int data = int.Parse(ID2);
                        if (data < 0 || data > 255)
                        {
                            TipMsg = $"ID2{ResourceHelper.FindKey("Jt808_InfoDemandMenu_OutOfRange")}";
                            return;
                        }
                    }
                    if (!string.IsNullOrEmpty(ID3))
                    {
                        int data = int.Parse(ID3);
                        if (data < 0 || data > 255)
                        {
                            TipMsg = $"ID3{ResourceHelper.FindKey("Jt808_InfoDemandMenu_OutOfRange")}";
                            return;
                        }
                    }
                    if (!string.IsNullOrEmpty(ID4))
                    {
                        int data = int.Parse(ID4);
                        if (data < 0 || data > 255)
                        {
                            TipMsg = $"ID4{ResourceHelper.FindKey("Jt808_InfoDemandMenu_OutOfRange")}";
                            return;
                        }
                    }



                    // Empty fields become "" rather than being dropped, so all four slots are
                    // always sent; with only ID1 filled, items 2 to 4 carry empty InfoType and
                    // Text.
                    item1.InfoType = string.IsNullOrEmpty(ID1) ? "" : ID1;
                    item1.Text = string.IsNullOrEmpty(IDContent1) ? "" : IDContent1;

                    InfoPlayMenuItem item2 = new InfoPlayMenuItem();
                    item2.InfoType = string.IsNullOrEmpty(ID2) ? "" : ID2;
                    item2.Text = string.IsNullOrEmpty(IDContent2) ? "" : IDContent2;

                    InfoPlayMenuItem item3 = new InfoPlayMenuItem();
                    item3.InfoType = string.IsNullOrEmpty(ID3) ? "" : ID3;
                    item3.Text = string.IsNullOrEmpty(IDContent3) ? "" : IDContent3;

                    InfoPlayMenuItem item4 = new InfoPlayMenuItem();
                    item4.InfoType = string.IsNullOrEmpty(ID4) ? "" : ID4;
                    item4.Text = string.IsNullOrEmpty(IDContent4) ? "" : IDContent4;

                    // The list order fixes which slot is which: item1 through item4, matching ID1
                    // through ID4.
                    model.Menus = new List<InfoPlayMenuItem>();
                    model.Menus.Add(item1);
                    model.Menus.Add(item2);
                    model.Menus.Add(item3);
                    model.Menus.Add(item4);

                    // A reply with ErrorCode 0 shows the success popup and any other code shows
                    // the failure popup; the second callback also shows the failure popup.
                    iJt808NetService.WebSocketRequest(model, (data) =>
                    {
                        CommonResultModel jBasResult = JsonConvert.DeserializeObject<CommonResultModel>(data);
                        if (jBasResult.ErrorCode == 0)
                            ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendSuccess"));
                        else
                            ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
                    }, () =>
                    {
                        ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
                    }, 30000u);
                }
                catch (Exception)
                {
                    // Parse errors and any other exception thrown while building or sending are
                    // reported inline through TipMsg rather than as a popup.
                    TipMsg = ResourceHelper.FindKey("Jt808_InfoDemandMenu_DataAnomaly");
                    return;
                }
            });
        }
        #endregion
    }
}
