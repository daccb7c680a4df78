/*
 * Dialog view model that sends one of six driving-recorder parameter blocks to a single device
 * over the JT808 WebSocket service. The user picks a block with TravelDataSelectIndex and fills
 * the bound properties. ConfirmCommand then reads the index and builds the matching request, which
 * carries the command name jT2019SetDrivingParameter, a fixed dataType and the device id, and
 * sends it. Apart from a transport failure, the direct reply is ignored. The real outcome arrives
 * later as a ShowDrivingParameterSetResult event, which the constructor subscribes to and which
 * pops a success or failure tip. CancelCommand drops that subscription and then publishes the
 * close request.
 */
using System;
using System.Windows.Input;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using CommonServiceLocator;
using Prism.Events;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Commands;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Each backed property goes through ObservableBase.Set with a lambda naming that property.
    /// ConfirmCommand reads these values at the moment it runs, not when they change, so whatever
    /// the editors hold at the click is what gets sent.
    /// </summary>
    public class TravelDataDownloadJt2019ViewModel : ObservableBase
    {
        //服务类
        IJt808NetService iJt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
        /// <summary>
        /// Resolved from the service locator at construction; this one instance carries the result
        /// subscription, every tip popup and the close request.
        /// </summary>
        private IEventAggregator eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        /// <summary>
        /// Target device id copied into devIdnos of every request; the value passed to the
        /// constructor is sent as given, and nothing in the class changes it afterwards.
        /// </summary>
        private string DevID;
        private int _TravelDataSelectIndex;
        private string _VehicleCode;
        private string _PlateIdNo;
        private string _PlateType;
        private DateTime _FirstInstallTime;
        private string _SignalNameD0;
        private string _SignalNameD1;
        private string _SignalNameD2;
        private string _SignalNameD3;
        private string _SignalNameD4;
        private string _SignalNameD5;
        private string _SignalNameD6;
        private string _SignalNameD7;
        private DateTime _realTime;
        private ushort _PulseFactor;
        private DateTime _FactorRealTime;
        private DateTime _StartRealTime;
        private DateTime _FirstRealTime;
        private uint _TotalMileage;
        private uint _InitialMileage;
        /// <summary>
        /// Backs UrgentSelected; LoadCommand turns it on each time it runs.
        /// </summary>
        private bool urgentSelected;
        private string tipMsg;
        /// <summary>
        /// Token returned by Subscribe and handed back to Unsubscribe in CancelCommand; because the
        /// constructor subscribes, it is always assigned before the view can invoke Cancel.
        /// </summary>
        private SubscriptionToken resultToken;

        /// <summary>
        /// Commands are created first. Every date property is then set to the current local time,
        /// so the pickers open on now rather than DateTime.MinValue. The result subscription is
        /// made last.
        /// </summary>
        public TravelDataDownloadJt2019ViewModel(string devID)
        {
            this.DevID = devID;
            InitCmd();
            //初始化时间
            this.RealTime = DateTime.Now;
            this.FactorRealTime = DateTime.Now;
            this.FirstInstallTime = DateTime.Now;
            this.FirstRealTime = DateTime.Now;
            this.StartRealTime = DateTime.Now;
            //订阅设置结果
            Subscribe();
        }

        /// <summary>
        ///     行车数据采集类型索引
        ///     0 设置车辆信息
        ///     1 设置首次安装时间
        ///     2 设置状态量配置信息
        ///     3 设置记录仪时间
        ///     4 设置脉冲系数
        ///     5 设置初始里程
        /// </summary>
        public int TravelDataSelectIndex
        {
            get { return _TravelDataSelectIndex; }
            set { Set(() => TravelDataSelectIndex, ref _TravelDataSelectIndex, value); }
        }

        public string VehicleCode
        {
            get { return _VehicleCode; }
            set { Set(() => VehicleCode, ref _VehicleCode, value); }
        }

        public string PlateIdNo
        {
            get { return _PlateIdNo; }
            set { Set(() => PlateIdNo, ref _PlateIdNo, value); }
        }

        public string PlateType
        {
            get { return _PlateType; }
            set { Set(() => PlateType, ref _PlateType, value); }
        }

        public DateTime FirstInstallTime
        {
            get { return _FirstInstallTime; }
            set { Set(() => FirstInstallTime, ref _FirstInstallTime, value); }
        }

        public string SignalNameD0
        {
            get { return _SignalNameD0; }
            set { Set(() => SignalNameD0, ref _SignalNameD0, value); }
        }

        public string SignalNameD1
        {
            get { return _SignalNameD1; }
            set { Set(() => SignalNameD1, ref _SignalNameD1, value); }
        }

        public string SignalNameD2
        {
            get { return _SignalNameD2; }
            set { Set(() => SignalNameD2, ref _SignalNameD2, value); }
        }

        public string SignalNameD3
        {
            get { return _SignalNameD3; }
            set { Set(() => SignalNameD3, ref _SignalNameD3, value); }
        }

        public string SignalNameD4
        {
            get { return _SignalNameD4; }
            set { Set(() => SignalNameD4, ref _SignalNameD4, value); }
        }

        public string SignalNameD5
        {
            get { return _SignalNameD5; }
            set { Set(() => SignalNameD5, ref _SignalNameD5, value); }
        }

        public string SignalNameD6
        {
            get { return _SignalNameD6; }
            set { Set(() => SignalNameD6, ref _SignalNameD6, value); }
        }

        public string SignalNameD7
        {
            get { return _SignalNameD7; }
            set { Set(() => SignalNameD7, ref _SignalNameD7, value); }
        }

        public DateTime RealTime
        {
            get { return _realTime; }
            set { Set(() => RealTime, ref _realTime, value); }
        }

        public ushort PulseFactor
        {
            get { return _PulseFactor; }
            set { Set(() => PulseFactor, ref _PulseFactor, value); }
        }

        public DateTime FactorRealTime
        {
            get { return _FactorRealTime; }
            set { Set(() => FactorRealTime, ref _FactorRealTime, value); }
        }

        public DateTime StartRealTime
        {
            get { return _StartRealTime; }
            set { Set(() => StartRealTime, ref _StartRealTime, value); }
        }

        public DateTime FirstRealTime
        {
            get { return _FirstRealTime; }
            set { Set(() => FirstRealTime, ref _FirstRealTime, value); }
        }

        public uint TotalMileage
        {
            get { return _TotalMileage; }
            set { Set(() => TotalMileage, ref _TotalMileage, value); }
        }

        public uint InitialMileage
        {
            get { return _InitialMileage; }
            set { Set(() => InitialMileage, ref _InitialMileage, value); }
        }

        public bool UrgentSelected
        {
            get { return urgentSelected; }
            set { Set(() => UrgentSelected, ref urgentSelected, value); }
        }

        public bool DevShowSelected { get; set; }

        public bool TTSSelected { get; set; }

        public bool AdvertiseSelected { get; set; }
        public string TipMsg
        {
            get { return tipMsg; }
            set { Set(() => TipMsg, ref tipMsg, value); }
        }
        public string Content { get; set; }

        /// <summary>
        /// 初始化命令
        /// </summary>
       public DelegateCommand LoadCommand { get; set; }

        /// <summary>
        /// 确定命令
        /// </summary>
        public ICommand ConfirmCommand { get; private set; }

        /// <summary>
        /// 取消命令
        /// </summary>
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// 订阅行车参数设置结果
        /// </summary>
        private void Subscribe()
        {
            // This runs on the UI thread because the handler publishes tip windows. The false
            // argument makes the aggregator hold the handler weakly, and Cancel removes it, so a
            // closed dialog is not kept alive by the aggregator.
            resultToken = eventAggregator.GetEvent<ShowDrivingParameterSetResult>().Subscribe(p =>
            {
                //解析Json数据，判断命令是否发送成功
                ResponseBaseModel model = JsonHelper.DeserializeJsonToObject<ResponseBaseModel>(p);
                // A reply that does not deserialize yields null and is handled like a nonzero
                // ErrorCode, so only a parsed model with ErrorCode 0 counts as success. The
                // handler reacts to every ShowDrivingParameterSetResult event, whichever request
                // produced it.
                if (model != null && model.ErrorCode == 0)
                {
                    this.ShowTipMsg(ResourceHelper.FindKey("Jt808_PopUp_SendSuccess"));
                }
                else
                {
                    this.ShowTipMsg(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
                }
            }, ThreadOption.UIThread, false);
        }


        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCmd()
        {
            #region 初始化命令
         
            // LoadCommand only presets UrgentSelected to true; repeated runs leave the same value.
            LoadCommand = new DelegateCommand(() =>
            {
                //默认紧急
                this.UrgentSelected = true;
            });
            //获取确定命令
            ConfirmCommand = new DelegateCommand(() =>
            {
                // Exactly one branch runs per click, chosen by TravelDataSelectIndex; an index
                // outside 0 to 5 sends nothing and shows no tip. In each branch the request class,
                // data class and dataType are kept in step, and the dataType tells the service
                // which parameter block the data object carries.
                if (this.TravelDataSelectIndex == 0)
                {
                    // Vehicle info block, dataType 130: the three strings are sent as entered,
                    // including null for a field never edited. In this and every branch, Crc32 is
                    // computed over a freshly generated GUID string, so it differs per request and
                    // does not depend on the payload.
                    var request = new SetVehicleInfo()
                    {
                        Cmd = "jT2019SetDrivingParameter",
                        data = new DataVehicleInfo()
                        {
                            PlateIdNo = this.PlateIdNo,
                            PlateType = this.PlateType,
                            VehicleCode = this.VehicleCode
                        },
                        dataType = 130,
                        devIdnos = this.DevID,
                        Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
                    };
                    // The success callback does nothing because the outcome arrives separately
                    // through the ShowDrivingParameterSetResult subscription. Only a failed send
                    // raises a tip here; a delivered send gets its tip later from the result
                    // handler.
                    iJt808NetService.WebSocketRequest(request, data =>
                    {
                        return;
                    }, () =>
                    {
                        //发送失败
                        this.ShowTipMsg(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));

                    });

                }
                else if (this.TravelDataSelectIndex == 1)
                {
                    // First installation time, dataType 131, is sent as text in 24-hour form, so a
                    // picker time of 2:05:09 PM becomes 14:05:09 in the time part.
                    var request = new SetFirstInstall()
                    {
                        Cmd = "jT2019SetDrivingParameter",
                        data = new DataFirstInstall()
                        {
                           FirstInstallTime = this.FirstInstallTime.ToString("yyyy-MM-dd HH:mm:ss")
     
                        },
                        dataType = 131,
                        devIdnos = this.DevID,
                        Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
                    };
                    // Publishing ShowTipEvent inline here has the same effect as the ShowTipMsg
                    // call used by branch 0.
                    iJt808NetService.WebSocketRequest(request, data =>
                    {
                        return;
                    }, () =>
                    {
                        //发送失败
                        this.eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                        {
                            Message = ResourceHelper.FindKey("Jt808_PopUp_SendFail")
                        });
                    });



                }
                else if (this.TravelDataSelectIndex == 2)
                {
                    // Status configuration, dataType 132: SignalNameD0 to SignalNameD7 map one to
                    // one onto signalNameD0 to signalNameD7, and any name never edited goes out as
                    // null.
                    var request = new SetStatusConfig()
                    {
                        Cmd = "jT2019SetDrivingParameter",
                        data = new DataStatusConfig()
                        {
                           signalNameD0 = this.SignalNameD0,
                           signalNameD1 = this.SignalNameD1,
                           signalNameD2 = this.SignalNameD2,
                           signalNameD3 = this.SignalNameD3,
                           signalNameD4 = this.SignalNameD4,
                           signalNameD5 = this.SignalNameD5,
                           signalNameD6 = this.SignalNameD6,
                           signalNameD7 = this.SignalNameD7

                        },
                        dataType = 132,
                        devIdnos = this.DevID,
                        Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
                    };
                    iJt808NetService.WebSocketRequest(request, data =>
                    {
                        return;
                    }, () =>
                    {
                        //发送失败
                        this.eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                        {
                            Message = ResourceHelper.FindKey("Jt808_PopUp_SendFail")
                        });
                    });


                }
                else if (this.TravelDataSelectIndex == 3)
                {
                    // Recorder clock, dataType 194: if the user never touches RealTime, it still
                    // holds the time the dialog was constructed, not the time of the click.
                    var request = new SetRecorderTime()
                    {
                        Cmd = "jT2019SetDrivingParameter",
                        data = new DataRecorderTime()
                        {
                           realTime = this.RealTime.ToString("yyyy-MM-dd HH:mm:ss")
                        },
                        dataType = 194,
                        devIdnos = this.DevID,
                        Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
                    };
                    iJt808NetService.WebSocketRequest(request, data =>
                    {
                        return;
                    }, () =>
                    {
                        //发送失败
                        this.eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                        {
                            Message = ResourceHelper.FindKey("Jt808_PopUp_SendFail")
                        });
                    });


                }
                else if (this.TravelDataSelectIndex == 4)
                {
                    // Pulse factor, dataType 195: PulseFactor is limited to 0 to 65535 by its
                    // ushort type and is sent together with FactorRealTime formatted as text.
                    var request = new SetRecorderPulse()
                    {
                        Cmd = "jT2019SetDrivingParameter",
                        data = new DataRecorderPulse()
                        {
                            pulseFactor = this.PulseFactor,
                            realTime = this.FactorRealTime.ToString("yyyy-MM-dd HH:mm:ss")
                        },
                        dataType = 195,
                        devIdnos = this.DevID,
                        Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
                    };
                    iJt808NetService.WebSocketRequest(request, data =>
                    {
                        return;
                    }, () =>
                    {
                        //发送失败
                        this.eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                        {
                            Message = ResourceHelper.FindKey("Jt808_PopUp_SendFail")
                        });
                    });

                }
                else if (this.TravelDataSelectIndex == 5)
                {
                    // Initial mileage, dataType 196: both mileages become decimal strings, so
                    // 12345 is sent as "12345". FirstRealTime goes out as the installation time
                    // and StartRealTime as the clock time.
                    var request = new SetStartMileage()
                    {
                        Cmd = "jT2019SetDrivingParameter",
                        data = new DataStartMileage()
                        {
                            firstInstallTime = this.FirstRealTime.ToString("yyyy-MM-dd HH:mm:ss"),
                            initialMileage = this.InitialMileage.ToString(),
                            totalMileage = this.TotalMileage.ToString(),
                            realTime= this.StartRealTime.ToString("yyyy-MM-dd HH:mm:ss")
                        },
                        dataType = 196,
                        devIdnos = this.DevID,
                        Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
                    };
                    iJt808NetService.WebSocketRequest(request, data =>
                    {
                        return;
                    }, () =>
                    {
                        //发送失败
                        this.eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                        {
                            Message = ResourceHelper.FindKey("Jt808_PopUp_SendFail")
                        });
                    });

                }

            });

            //获取取消命令
            CancelCommand = new DelegateCommand(() =>
            {
                // Unsubscribing before the close event is published removes this instance's
                // handler, so result events arriving after the dialog closes raise no tips from
                // it.
                this.eventAggregator.GetEvent<ShowDrivingParameterSetResult>().Unsubscribe(resultToken);
                // The close request is published with an empty string as its payload.
                this.eventAggregator.GetEvent<CloseSelectDeviceEvent>().Publish(string.Empty);
            });

            #endregion 初始化命令


        }

        /// <summary>
        /// Wraps the message in a TipWindowViewModel and publishes it on ShowTipEvent; used by the
        /// result handler and by the branch 0 failure path.
        /// </summary>
        private void ShowTipMsg(string msg)
        {
            this.eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = msg
            });
        }
    }
}
