/*
 * Lists the vehicles whose last reported position lies inside a rectangle drawn on the map, and
 * lets the user pick one. On load, the rectangle in CurrentMarker is converted from map
 * coordinates back to GPS coordinates and sent as a queryAreaVehicleLastPosition request. The
 * reply becomes rows of Vehicles, added on the UI thread. Search start and completion are
 * announced through SearchCurrentCompletedEvent, and IsBusy covers the wait. Selecting a row
 * requests a street address for it once and publishes it as a search result. Unloading asks the
 * map to drop vehicles recorded in _insertedVechiles.
 */
using CommonServiceLocator;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NetworkCommonLib;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.View.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    public class MapAreaSearchCurrentViewModel : BaseDialogViewModel
    {
        private IEventAggregator _eventAggregator;
        private IJt808NetService _websocketNetService;
        /// <summary>
        /// Identity value put on every SearchVehicleResultModel this view publishes.
        /// </summary>
        private readonly string _identity = "Map.Vedio";
        /// <summary>
        /// Device ids whose markers this view counts as placed on the map. RemoveVechicleFromMap
        /// acts only on ids found here.
        /// </summary>
        private readonly List<string> _insertedVechiles = new List<string>();
        #region 车辆行驶数据
        /// <summary>
        /// Running row number for results, starting at 1. It is incremented per added row and is
        /// not reset by Vehicles.Clear, so a later search continues the numbering.
        /// </summary>
        private int _startIndex = 1;

        public MapAreaSearchCurrentViewModel()
        {
            this.Title = ResourceHelper.FindKey("DeviceInfo");
            this.Vehicles = new ObservableCollection<AreaSearchCurrentModel>();
            this.InitIoc();
            this.SelectCommand = new DelegateCommand<AreaSearchCurrentModel>(this.OnSelect);
        }

        /// <summary>
        /// 搜索区域
        /// </summary>
        public MapRectangleModel CurrentMarker
        {
            get;
            set;
        }

        public ObservableCollection<AreaSearchCurrentModel> Vehicles
        {
            get;
            set;
        }

        public ICommand SelectCommand { get; }

        private void InitIoc()
        {
            this._eventAggregator = ServiceLocator.Current.GetInstance(typeof(IEventAggregator)) as IEventAggregator;
            this._websocketNetService = ServiceLocator.Current.GetInstance(typeof(IJt808NetService)) as IJt808NetService;
        }



        /// <summary>
        /// A null selection is ignored. A row with no detailed address and a valid position has its
        /// coordinates converted in place by GeoDecodeFixGps and queued as an instant address
        /// request tied to the row. HasDetailAddr is then set, so later selections do not queue it
        /// again. The vehicle is published as a selection whatever its address state.
        /// </summary>
        private void OnSelect(AreaSearchCurrentModel model)
        {
            if (model == null)
            {
                return;
            }

            if (!model.HasDetailAddr)
            {
                if (CommonHelper.IsValidPosition(model.Lng, model.Lat))
                {
                    double lat = model.Lat;
                    double lng = model.Lng;
                    CommonHelper.GeoDecodeFixGps(lng, lat, ref lng, ref lat);
                    // Coordinates are formatted with the invariant culture, so the decimal
                    // separator is always a dot: 22.5 gives "22.5", never "22,5". Each request
                    // gets a fresh unique Id.
                    PositionManager.Instance.AddInstantRequest(new PositionParam()
                    {
                        DevId = model.DevId,
                        Id = Crc32Helper.Instance.GenerateUniqueId(),
                        Latitude = lat.ToString(CultureInfo.InvariantCulture),
                        Longitude = lng.ToString(CultureInfo.InvariantCulture)
                    }, model);


                    model.HasDetailAddr = true;
                }

            }

            SearchVehicleResultModel item = new SearchVehicleResultModel();
            item.Identity = this._identity;
            item.DevId = model.DevId;
            item.DevName = model.DevName;
            this._eventAggregator.GetEvent<SelectSearchVehicleEvent>().Publish(item);
        }

        /// <summary>
        /// JT devices take the plate colour from their JT vehicle state, and other devices from the
        /// device record. A null device, or a JT device with no state, gives an empty string.
        /// </summary>
        private string GetPlateColor(DeviceModel device)
        {
            if (device == null)
                return string.Empty;

            if (device.IsJtDev)
            {
                JtVehicleStateModel _stata = JtVehicleStateManager.Instance.GetStatus(device.DevID);
                if (_stata == null)
                    return string.Empty;

                return _stata.PlateColor;
            }
            else
                return device.PlateColor;
        }

        /// <summary>
        /// The busy flag and a not-completed progress event go out first, and the old rows are
        /// cleared before the request is sent. The corner variables start as the raw rectangle
        /// values and are overwritten through ref by ConverBackGps for the current map type.
        /// </summary>
        private void SearchVehiclesInArea(MapRectangleModel area)
        {
            this.IsBusy = true;
            this.NotifySearchProgress(false);
            this.Vehicles.Clear();

            double minLat = area.weidumin;
            double minLng = area.jindumin;
            double maxLat = area.weidumax;
            double maxLng = area.jindumax;
            PositionToAddressHelper.ConverBackGps(AppHelper.Instance.GetMapType(), area.jindumin, area.weidumin, ref minLng, ref minLat);
            PositionToAddressHelper.ConverBackGps(AppHelper.Instance.GetMapType(), area.jindumax, area.weidumax, ref maxLng, ref maxLat);

            // Crc32 is computed from a new Guid, so each request carries a different value. Online
            // is sent as 0.
            QueryAreaVehicleLastPositionRequest request = new QueryAreaVehicleLastPositionRequest()
            {
                Cmd = "queryAreaVehicleLastPosition",
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString()),
                Online = 0,
                MinLatitude = minLat,
                MaxLatitude = maxLat,
                MinLongitude = minLng,
                MaxLongitude = maxLng,
            };

            this._websocketNetService.WebSocketRequest(request, (jsonData) =>
            {
                // The busy flag is cleared on every reply. An empty reply ends handling here
                // without touching Vehicles.
                this.HideBusyLoading();

                if (string.IsNullOrEmpty(jsonData))
                {
                    return;
                }

                JObject rsp = JsonConvert.DeserializeObject<JObject>(jsonData);
                int status = rsp.GetToken<int>("$.status");
                // Rows are added, and completion is published, only for status 0 with a non-empty
                // data array. Any other status, or no entries, ends with the busy flag off and no
                // completion event.
                if (status == 0)
                {
                    this.HideBusyLoading();

                    JArray devs = rsp.GetToken<JArray>("$.data");
                    if (devs != null && devs.Any())
                    {
                        // Vehicles is an ObservableCollection raising change notifications, so
                        // rows are added through the dispatcher. The speed unit is read once for
                        // the whole batch.
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            int spdUnit = AppHelper.Instance.GetSpeedUnit();
                            lock (this.Vehicles)
                            {
                                #region 添加事件


                                devs.ToList().ForEach(vehicle =>
                                {
                                    string devId = vehicle.GetToken<string>("$.devIDNO");
                                    DeviceModel dm = DeviceManager.Instance.GetDevice(devId);
                                    // Entries for devices unknown to DeviceManager are skipped and
                                    // take no row number.
                                    if (dm == null)
                                    {
                                        return;
                                    }

                                    string time = vehicle.GetToken<string>("$.dateTime");
                                    double lat = vehicle.GetToken<double>("$.loc.lat");
                                    double lng = vehicle.GetToken<double>("$.loc.lng");
                                    double mileage = vehicle.GetToken<double>("$.mileage");
                                    uint direction = vehicle.GetToken<uint>("$.angle");
                                    double speeed = vehicle.GetToken<double>("$.speed");
                                    // Mileage and speed are converted to the user's speed unit and
                                    // shown with two decimals plus the unit, and speed also
                                    // carries the formatted heading. Location is latitude then
                                    // longitude at six decimals: 22.5 and 114.05 give
                                    // "22.500000,114.050000".
                                    AreaSearchCurrentModel item = new AreaSearchCurrentModel
                                    {
                                        DevId = devId,
                                        NId = dm.nID,
                                        DevName = dm.DevName,
                                        Index = _startIndex++,
                                        PlateNo = dm.VechileNo,
                                        Mileage = string.Format("{0:f2}{1}", CommonHelper.ConvertBySpeedUnit(mileage, spdUnit), CommonHelper.GetMileageUnit(spdUnit)),
                                        Spd = string.Format("{0:F2}{1}({2})", CommonHelper.ConvertBySpeedUnit(speeed, spdUnit), CommonHelper.GetSpeedUnit(spdUnit), CommonHelper.FormatGpsDirection(direction)),
                                        Lat = lat,
                                        Lng = lng,
                                        Location = string.Format("{0:f6},{1:f6}", lat, lng),
                                        GpsTime = time,
                                        PlateColor = this.GetPlateColor(dm)
                                    };
                                    this.Vehicles.Add(item);
                                });
                                #endregion
                            }

                            this.NotifySearchProgress(true);
                        });
                    }

                    return;
                }

                this.HideBusyLoading();
            }, () =>
            {
                this.HideBusyLoading();
            });
        }

        /// <summary>
        /// Publishes false when a search starts and true after rows have been added.
        /// </summary>
        private void NotifySearchProgress(bool completed)
        {
            this._eventAggregator.GetEvent<SearchCurrentCompletedEvent>().Publish(completed);
        }

        /// <summary>
        /// IsBusy is always set through the dispatcher, so this can be called from any thread.
        /// </summary>
        private void HideBusyLoading()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(new Action(() =>
            {
                this.IsBusy = false;
            }));
        }

        /// <summary>
        /// Only ids recorded in _insertedVechiles are handled, and each is removed first, so a
        /// repeat call does nothing. The delete event carries the numeric id and is published only
        /// when the vehicle's current position, taken from the JT or generic state, is valid.
        /// </summary>
        private void RemoveVechicleFromMap(string devId, int nId)
        {
            if (!this._insertedVechiles.Contains(devId))
            {
                return;
            }

            this._insertedVechiles.Remove(devId);

            JtVehicleStateModel jtstate = JtVehicleStateManager.Instance.GetStatus(devId);
            VehicleStateModel state = DeviceManager.Instance.GetStatus(devId);
            double lat;
            double lng;
            CommonHelper.GetVehiclePosition(jtstate, state, out lng, out lat);
            if (CommonHelper.IsValidPosition(lng, lat))
            {
                this._eventAggregator.GetEvent<DeleteVehicleEvent>().Publish(new List<int>()
                        {
                            nId
                        });
            }
        }

        /// <summary>
        /// CurrentMarker must be set before the view loads, because the search reads its bounds
        /// directly.
        /// </summary>
        public override void OnLoaded()
        {
            this.SearchVehiclesInArea(this.CurrentMarker);
        }

        public override void OnUnloaded()
        {
            this.Vehicles.ToList().ForEach(x =>
            {
                this.RemoveVechicleFromMap(x.DevId, x.NId);
            });
        }
        #endregion
    }
}
