/*
 * Backs a dialog that turns comma-separated vertex coordinates into an editable line area and
 * sends it to the server through the JT808 websocket service. OnLoaded parses Latitudes and
 * Longitudes into InflectionPoints. Checking rows or clicking a grid row publishes points to the
 * map through the event aggregator. OnConfirm validates the name, packs the points into a JSON
 * data block and sends an add request. If the server reports the area already exists, a popup can
 * resend the same data as an edit through UpdateLine, keyed by the returned index.
 */
using CommonServiceLocator;
using Microsoft.Xaml.Behaviors.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Modules.TrackSideBar.Events;
using NewClientWpf.Modules.TrackSideBar.Model;
using NewClientWpf.Modules.TrackSideBar.Model.Jt808;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NewClientWpf.Modules.TrackSideBar.ViewModel
{
    /// <summary>
    /// Both services are resolved from the static service locator in the constructor, so the view
    /// model can be created with a plain new.
    /// </summary>
    public class AddAreaViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Carries both the add and the edit request; each call passes a response callback, a
        /// second callback that shows a failure tip, and the value 30000.
        /// </summary>
        private readonly IJt808NetService _webNetService;


        #region 字段

        /// <summary>
        /// 设备Id
        /// </summary>
        public string DevId { get; set; }

        /// <summary>
        /// 拐点纬度，逗号分隔
        /// </summary>
        public string Latitudes { get; set; }

        /// <summary>
        /// 拐点经度，逗号分隔
        /// </summary>
        public string Longitudes { get; set; }

        /// <summary>
        /// Defaults to 1 in the constructor and is sent, as a string, only in the add request;
        /// edits identify the area by the server's index id instead.
        /// </summary>
        private int _areaId;

        /// <summary>
        /// 区域Id
        /// </summary>
        public int AreaId
        {
            get => _areaId;
            set => Set(() => AreaId, ref _areaId, value);
        }

        /// <summary>
        /// Copied into every point's AreaFlag when adding; the edit payload built by UpdateLine
        /// leaves AreaFlag out.
        /// </summary>
        private int areaFlag;

        private string _areaName;

        /// <summary>
        /// 区域名称
        /// </summary>
        public string AreaName
        {
            get => _areaName;
            set => Set(() => AreaName, ref _areaName, value);
        }

        private DateTime _startTime;

        /// <summary>
        /// 生效时间
        /// </summary>
        public DateTime StartTime
        {
            get => _startTime;
            set => Set(() => StartTime, ref _startTime, value);
        }

        private DateTime _endTime;

        /// <summary>
        /// 失效时间
        /// </summary>
        public DateTime EndTime
        {
            get => _endTime;
            set => Set(() => EndTime, ref _endTime, value);
        }

        /// <summary>
        /// 区域属性
        /// </summary>
        public int _areaProperty;

        /// <summary>
        /// 区域属性
        /// </summary>
        public int AreaProperty
        {
            get => _areaProperty;
            set => Set(() => AreaProperty, ref _areaProperty, value);
        }

        /// <summary>
        /// 地图是否正在加载
        /// </summary>
        private bool _loadingMap;

        /// <summary>
        /// 地图是否正在加载
        /// </summary>
        public bool LoadingMap
        {
            get => _loadingMap;
            set => Set(() => LoadingMap, ref _loadingMap, value);
        }

        /// <summary>
        /// 绘制路线的拐点信息
        /// </summary>
        public ObservableCollection<InflectionPointModel> InflectionPoints { get; set; }

        #endregion

        #region  构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public AddAreaViewModel()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _webNetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            // The default validity window is the whole current day. For a load at 14:30, StartTime
            // is 00:00:00 and EndTime is 23:59:59 of the same day, one second before the next
            // midnight.
            AreaId = 1;
            var now = DateTime.Now;
            StartTime = now.Date;
            EndTime = now.Date.AddDays(1).AddSeconds(-1);
            InflectionPoints = new ObservableCollection<InflectionPointModel>();
            InitCommand();
        }

        #endregion

        #region 命令

        /// <summary>
        /// 确认
        /// </summary>
        public ICommand ConfirmCommand { get; private set; }

        /// <summary>
        /// 取消
        /// </summary>
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// Takes the raw mouse event so the handler can find the clicked DataGrid row itself.
        /// </summary>
        public ICommand PreviewMouseLeftButtonDownCommand { get; private set; }

        private void InitCommand()
        {
            ConfirmCommand = new DelegateCommand(OnConfirm);
            CancelCommand = new DelegateCommand(OnCancel);
            PreviewMouseLeftButtonDownCommand = new DelegateCommand<MouseButtonEventArgs>(OnPreviewMouseLeftButtonDown);
        }

        #endregion

        #region 事件

        /// <summary>
        /// 修改路线事件
        /// </summary>
        /// <param name="indexId"></param>
        private void UpdateLine(uint indexId)
        {
            // IsBusy is changed through the dispatcher here and in every callback, because the
            // response callbacks are not assumed to run on the UI thread.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = true;
            });

            // Flattens each row into the wire model, turning booleans into 1 or 0; unlike
            // OnConfirm, no AreaFlag is set.
            var points = new List<InflectionPoint>();
            InflectionPoints.ToList().ForEach(p =>
            {
                var info = new InflectionPoint()
                {
                    Latitude = p.Latitude,
                    Longitude = p.Longitude,
                    Id = p.Id,
                    RoadId = p.RoadId,
                    RoadWidth = p.RoadWidth,
                    MaxSpeed = p.MaxSpeed,
                    MaxDrivingTime = p.MaxDrivingTime,
                    MinDrivingTime = p.MinDrivingTime,
                    OverSpeedDuration = p.OverSpeedDuration,
                    RoadProperties = new RoadPropertiesModel()
                    {
                        UseDrivingTime = p.UseDrivingTime ? 1 : 0,
                        UseSpeedLimit = p.UseSpeedLimit ? 1 : 0,
                        LatType = p.LatType ? 1 : 0,
                        LngType = p.LngType ? 1 : 0
                    }
                };

                points.Add(info);
            });

            // The block holds property, startTime, endTime and inflectionPoints. It is serialized
            // to a single string and carried inside the request rather than as separate fields.
            var obj = JObject.FromObject(new
            {
                property = AreaProperty,
                startTime = StartTime,
                endTime = EndTime,
                inflectionPoints = points
            });

            // IndexId is the value the server returned with its Exist status, so this request
            // replaces that stored area instead of adding another.
            var request = new EditAreaLineRequest()
            {
                IndexId = indexId,
                AreaName = AreaName,
                AreaDataBlock = JsonConvert.SerializeObject(obj)
            };

            _webNetService.WebSocketRequest(request, p =>
            {
                CommonHelper.LogDebug(p);

                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                });

                var o = JsonConvert.DeserializeObject<JObject>(p);
                // The status is read by JSON path. Only Success closes the dialog; any other value
                // leaves it open and shows the update-failed tip.
                var status = o.GetToken<int>("$.status");
                if (status == (int) ReceiveMessageType.Success)//成功
                {
                    // Closes the dialog first, then shows the success tip and reopens the area
                    // manage window for DevId.
                    OnCancel();

                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                    {
                        Message = ResourceHelper.FindKey("TrackLineSaveSucceed")
                    });

                    _eventAggregator.GetEvent<ShowAreaManageWindowEvent>().Publish(DevId);
                }
                else
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        IsBusy = false;
                    });

                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                    {
                        Message = ResourceHelper.FindKey("TrackLineUpdateFailed")
                    });
                }
            }, () =>
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                });

                _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                {
                    Message = ResourceHelper.FindKey("TrackLineUpdateFailed")
                });
            }, 30000);
        }

        /// <summary>
        /// 鼠标左键按下事件
        /// </summary>
        /// <param name="e"></param>
        private void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Walks up the visual tree from the clicked element, so a click on any cell's content
            // still finds its row; clicks that hit no row are ignored.
            var dataGridRow = VisualElementHelper.VisualUpwardSearch<DataGridRow>(e.OriginalSource as DependencyObject) as DataGridRow;
            if (dataGridRow == null)
            {
                return;
            }

            // The row is selected and focused here, so the highlighted row matches the point sent
            // to the map.
            dataGridRow.IsSelected = true;
            dataGridRow.Focus();

            //发布线路拐点数据
            if (dataGridRow.DataContext is InflectionPointModel info)
            {
                var lat = info.Latitude;
                var lng = info.Longitude;

                // FixGps converts the row's stored Latitude/Longitude pair and writes the result
                // back into lng and lat. That result overwrites LatOrigin and LngOrigin on every
                // click.
                CommonHelper.FixGps(lng, lat, ref lng, ref lat);

                info.LatOrigin = lat;
                info.LngOrigin = lng;

                // The marker text has six decimals, so 22.5 becomes 22.500000. ToString follows
                // the current culture, which may use a comma, and ReplaceCommaToDot is applied to
                // that text. 0xff0000 formats as FF0000, and MarkerId is always 1.
                _eventAggregator.GetEvent<UpdateTrackLinePointEvent>().Publish(new MarkerJsonModel()
                {
                    Latitude = info.LatOrigin.ToString("f6").ReplaceCommaToDot(),
                    Longitude = info.LngOrigin.ToString("f6").ReplaceCommaToDot(),
                    MarkerColor = 0xff0000.ToString("X"),
                    MarkerType = (int) MarkerIntenalType.AreaVertexType,
                    MarkerId = 1
                });
            }
        }

        /// <summary>
        /// 勾选路线成功后，需要关联设置的拐点
        /// </summary>
        public void DrawTrackLine()
        {
            // Publishes only when at least one point is checked; with nothing checked, no event is
            // raised.
            var selectedItems = InflectionPoints.Where(p => p.IsChecked).ToList();
            if (selectedItems.Any())
            {
                _eventAggregator.GetEvent<UpdateTrackLineEvent>().Publish(selectedItems);
            }
        }

        public override void OnLoaded()
        {
            // Stays true after loading in this class; nothing here clears it.
            LoadingMap = true;
            // Cleared first, so loading again rebuilds the rows instead of appending to them.
            InflectionPoints.Clear();
            // Both strings must be set before loading, and they are parallel lists: the i-th
            // latitude pairs with the i-th longitude. On a count mismatch the method returns with
            // the list left empty.
            var latitudes = Latitudes.Split(',');
            var longitudes = Longitudes.Split(',');
            if (latitudes.Length != longitudes.Length)
            {
                return;
            }

            // For Latitudes "22.5,22.6" and Longitudes "113.9,114.0" this builds two vertices.
            // Their Id and RoadId are 1 and 2, and their names are the Jt808AreaVertex resource
            // text followed by 1 and 2.
            for (var index = 0; index < latitudes.Length; index++)
            {
                var info = new InflectionPointModel()
                {
                    VertexName = $"{ResourceHelper.FindKey("Jt808AreaVertex")}{index + 1}",
                    LatOrigin = latitudes[index].ToDouble(),
                    LngOrigin = longitudes[index].ToDouble(),
                    RoadId = index + 1,
                    Id = index + 1
                };

                var latOrigin = info.LatOrigin;
                var lngOrigin = info.LngOrigin;
                // LatOrigin/LngOrigin keep the parsed values, while Latitude/Longitude receive the
                // ConverBackGps result for the current map type. The requests send the converted
                // pair.
                PositionToAddressHelper.ConverBackGps(AppHelper.Instance.GetMapType(), lngOrigin, latOrigin, ref lngOrigin, ref latOrigin);
                info.Latitude = latOrigin;
                info.Longitude = lngOrigin;
                // LatType and LngType flag negative coordinates, that is southern latitudes and
                // western longitudes, and are sent as 1 or 0.
                info.LatType = info.Latitude < 0;
                info.LngType = info.Longitude < 0;
                InflectionPoints.Add(info);
                // Subscribed per point, so later checkbox changes republish the whole checked set.
                info.PropertyChanged += Point_PropertyChanged;
            }
        }

        private void Point_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Reacts only to IsChecked; edits to speeds, widths or times do not republish the
            // line.
            if (e.PropertyName == "IsChecked")
            {
                var selectedItems = InflectionPoints.Where(p => p.IsChecked).ToList();
                if (selectedItems.Any())
                {
                    _eventAggregator.GetEvent<UpdateTrackLineEvent>().Publish(selectedItems);
                }
            }
        }

        /// <summary>
        /// 确认
        /// </summary>
        private void OnConfirm()
        {
            // Clearing ErrorMsg first removes the message from an earlier attempt, such as the
            // duplicate-name tip.
            ErrorMsg = string.Empty;
            if (string.IsNullOrEmpty(AreaName))
            {
                ErrorMsg = ResourceHelper.FindKey("TraceLineNameEmptyTip");
                return;
            }

            IsBusy = true;

            var points = new List<InflectionPoint>();
            // Same mapping as UpdateLine, plus AreaFlag taken from areaFlag for every point.
            InflectionPoints.ToList().ForEach(p =>
            {
                var info = new InflectionPoint()
                {
                    Latitude = p.Latitude,
                    Longitude = p.Longitude,
                    Id = p.Id,
                    RoadId = p.RoadId,
                    RoadWidth = p.RoadWidth,
                    MaxSpeed = p.MaxSpeed,
                    MaxDrivingTime = p.MaxDrivingTime,
                    MinDrivingTime = p.MinDrivingTime,
                    OverSpeedDuration = p.OverSpeedDuration,
                    RoadProperties = new RoadPropertiesModel()
                    {
                        UseDrivingTime = p.UseDrivingTime ? 1 : 0,
                        UseSpeedLimit = p.UseSpeedLimit ? 1 : 0,
                        LatType = p.LatType ? 1 : 0,
                        LngType = p.LngType ? 1 : 0,
                        AreaFlag = areaFlag
                    }
                };

                points.Add(info);
            });

            var obj = JObject.FromObject(new
            {
                property = AreaProperty,
                startTime = StartTime,
                endTime = EndTime,
                inflectionPoints = points
            });

            // AreaId and AreaType travel as strings, and AreaType marks the area as a line.
            var request = new AddAreaLineRequest()
            {
                AreaId = AreaId.ToString(),
                AreaName = AreaName,
                AreaType = ((int) AreaIntenalType.AreaLineType).ToString(),
                AreaDataBlock = JsonConvert.SerializeObject(obj)
            };

            _webNetService.WebSocketRequest(request, p =>
            {
                CommonHelper.LogDebug(p);
                // Unlike UpdateLine, IsBusy is reset per branch below rather than once at the
                // start of the callback.
                var o = JsonConvert.DeserializeObject<JObject>(p);
                var status = o.GetToken<int>("$.status");
                if (status == (int) ReceiveMessageType.Success) //成功
                {
                    OnCancel();

                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                    {
                        Message = ResourceHelper.FindKey("TrackLineSaveSucceed")
                    });

                    _eventAggregator.GetEvent<ShowAreaManageWindowEvent>().Publish(DevId);
                }
                else if (status == (int) ReceiveMessageType.Exist) //已存在，提示覆盖
                {
                    // The existing area's index is captured here so the popup's confirm can edit
                    // that area through UpdateLine.
                    var indexId = o.GetToken<uint>("$.data.indexId");
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        IsBusy = false;
                    });

                    // Confirm overwrites the area through UpdateLine. Cancel and Deny both close
                    // the dialog and reopen the area manage window without saving.
                    _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel()
                    {
                        WindowType = PopupWindowType.SimpleType,
                        Vm = new SimplePopupDialogViewModel()
                        {
                            Title = ResourceHelper.FindKey("MessageTitle"),
                            Message = ResourceHelper.FindKey("TrackLineUpdateTip"),
                            ConfirmCommand = new ActionCommand(() =>
                            {
                                UpdateLine(indexId);
                            }),
                            CancelCommand = new ActionCommand(() =>
                            {
                                OnCancel();
                                _eventAggregator.GetEvent<ShowAreaManageWindowEvent>().Publish(DevId);
                            }),
                            DenyCommand = new ActionCommand(() =>
                            {
                                OnCancel();
                                _eventAggregator.GetEvent<ShowAreaManageWindowEvent>().Publish(DevId);
                            })
                        }
                    });
                }
                else if (status == (int) ReceiveMessageType.ExistName) //已存在
                {
                    // A duplicate name keeps the dialog open and puts the message in ErrorMsg, so
                    // the user can rename the area and confirm again.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        IsBusy = false;
                    });
                    ErrorMsg = ResourceHelper.FindKey("TrackLineNameExistsTip");
                }
                else
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        IsBusy = false;
                    });
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                    {
                        Message = ResourceHelper.FindKey("TrackLineSaveFailed")
                    });
                }
            }, () =>
            {
                // The second callback clears the busy state and shows the save-failed tip,
                // matching the final else branch above.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                });

                _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                {
                    Message = ResourceHelper.FindKey("TrackLineSaveFailed")
                });
            }, 30000);
        }


        /// <summary>
        /// 取消
        /// </summary>
        private void OnCancel()
        {
            // Closes the dialog by publishing an event with an empty payload rather than through a
            // window reference. It is used on success and by the popup's Cancel and Deny.
            _eventAggregator.GetEvent<CloseAddAreaWindowEvent>().Publish(string.Empty);
        }

        #endregion
    }
}
