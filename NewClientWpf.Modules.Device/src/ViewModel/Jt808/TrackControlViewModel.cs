/*
 * Sends a temporary position-tracking request to one device after checking the entered interval
 * and validity span. Interval and Span are text bound from the view. SetCommand validates them,
 * writes any validation message into TipMsg, and then sends a reportTemporary request through the
 * JT808 network service. The reply's ErrorCode decides whether a success or failure tip is
 * published through ShowTipEvent.
 */
using CommonServiceLocator;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using System;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    public  class TrackControlViewModel : ObservableBase
    {
        IJt808NetService iJt808NetService;
        IEventAggregator eventAggregator;
        /// <summary>
        /// Target device id, sent as DevIdnos.
        /// </summary>
        string DevID;


        #region//字段

        string tipMsg;
        /// <summary>
        /// Inline validation message, cleared at the start of each SetCommand run.
        /// </summary>
        public string TipMsg
        {
            get { return tipMsg;}
            set { this.Set(() => TipMsg, ref this.tipMsg, value);}
        }

        string interval;

        public string Interval
        {
            get { return interval; }
            set { this.Set(() => Interval, ref this.interval, value); }
        }

        string span;
        public string Span
        {
            get { return span; }
            set { this.Set(() => Span, ref this.span, value); }
        }
        #endregion
        #region//命令


        public DelegateCommand SetCommand { get; set; }
        public DelegateCommand LoadCommand { get; set; }
        #endregion


        public TrackControlViewModel(string devID)
        {
            this.DevID = devID;
            this.iJt808NetService = ServiceLocator.Current.GetInstance(typeof(IJt808NetService)) as IJt808NetService;
            this.eventAggregator = ServiceLocator.Current.GetInstance(typeof(IEventAggregator)) as IEventAggregator;
            InitCmd();
        }

        /// <summary>
        /// Pop-up tips report the request outcome, while validation problems go to TipMsg instead.
        /// </summary>
        private void ShowTip(string msg)
        {
            this.eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = msg
            });
        }


        void InitCmd()
        {
            LoadCommand = new DelegateCommand(() =>
            {
               
            });


            SetCommand = new DelegateCommand(() =>{

                // Null and empty strings are rejected before any parsing.
                TipMsg = "";
                try
                {
                    if (string.IsNullOrEmpty(Interval))
                    {
                        TipMsg = ResourceHelper.FindKey("Jt808_TrackingControl_IntervalCannotBeEmpty");
                        return;
                    }

                    if (string.IsNullOrEmpty(Span))
                    {
                        TipMsg = ResourceHelper.FindKey("Jt808_TrackingControl_ValidityCannotBeEmpty");
                        return;
                    }

                    TrackControlModel track = new TrackControlModel();
                    track.Cmd = "reportTemporary";
                    track.DevIdnos = DevID;
                    // int.Parse throws on non-numeric or too-large text, such as "abc" or
                    // "5000000000". The catch below turns that into the data-anomaly message.
                    track.Interval = int.Parse(interval);
                    track.Span = int.Parse(Span);

                    // Range checks run after parsing: interval 0 to 1800 and span 0 to 65535,
                    // inclusive. So 1800 passes and 1801 is rejected.
                    if (track.Interval < 0 || track.Interval > 1800)
                    {
                        TipMsg = ResourceHelper.FindKey("Jt808_TrackingControl_IntervalOutOfRange");
                        return;
                    }

                    if (track.Span < 0 || track.Span > 65535)
                    {
                        TipMsg = ResourceHelper.FindKey("Jt808_TrackingControl_ExpirationDateIsOutOfRange");
                        return;
                    }

                    // ErrorCode 0 in the reply means success. Any other code, or the failure
                    // callback, shows the send-failure tip.
                    iJt808NetService.WebSocketRequest(track, (data) =>
                    {
                        CommonResultModel rsp = JsonConvert.DeserializeObject<CommonResultModel>(data);
                        if (rsp.ErrorCode == 0)
                        {
                            ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendSuccess"));
                        }
                        else
                        {
                            ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
                        }
                    }, () => {
                        ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
                    });
                }
                catch (Exception)
                {
                    TipMsg = ResourceHelper.FindKey("Jt808_InfoDemandMenu_DataAnomaly");
                }

               
            });
        }
    }
}
