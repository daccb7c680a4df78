/*
 * Backs the add-marker dialog: it checks the name a user enters for a map marker, area or track
 * line, packs the entry into fixed-layout byte records, passes them to the network service's
 * native add calls and reports the outcome through Prism events. Confirm runs OnAddMarker, which
 * validates the name, fills the type descriptions, builds a MarkerJsonModel and hands it to
 * SaveMarkerToDb. SaveMarkerToDb keeps the model in _jsonModel and chooses SaveMarkerEx,
 * SaveMapLine or SaveMarker by app version and by whether the entry comes from a track. Each save
 * copies its records into unmanaged blocks held in three pointer fields, which ReleasePtr frees on
 * failure or when the matching callback reports success. The callbacks do their UI work through
 * DispatcherHelper: they publish the new marker, write a user log, close the dialog and show a
 * tip. CurrentData and MapTabNames must be set before OnLoaded runs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Input;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// State for one save lives in instance fields shared between the save methods and the
    /// callbacks, so only the most recent save's model and buffers are tracked at any time.
    /// </summary>
    public class AddMarkerViewModel : BaseDialogViewModel
    {
        #region Private Fields

        /// <summary>
        /// The callback delegates are held in fields so they stay reachable while native code may
        /// still call them; because the fields are static, each new instance replaces the delegates
        /// stored by the previous one.
        /// </summary>
        private static NetApi.FUNMCMsgCB_L _dAddMap;
        private static NetApi.FUNDownDataCB _addMapLineCb;
        private static NetApi.FUNDownDataCB _newAddMarkerCb;
        private string _errorMsg;
        private int _mapHandle;
        private string _title;
        private SubscriptionToken _saveMarkerToken;

        private SubscriptionToken _stopShowLoadingToken;
        /// <summary>
        /// These are the unmanaged blocks of the save in progress: the marker record, the
        /// coordinate array used by the extended call, and the block passed to the native call.
        /// Each is IntPtr.Zero when nothing is held, which ReleasePtr relies on to free each block
        /// at most once.
        /// </summary>
        private IntPtr _markerDataPtr = IntPtr.Zero;
        private IntPtr _lngLatDataPtr = IntPtr.Zero;
        private IntPtr _saveMarkerDataPtr = IntPtr.Zero;
        /// <summary>
        /// This is the model of the current save, set by SaveMarkerToDb. The callbacks read it to
        /// build the published marker and write the returned marker id into it.
        /// </summary>
        private MarkerJsonModel _jsonModel;
        private readonly IEventAggregator _eventAggregator;
        private readonly INetworkService _networkService;
        private readonly IUserLogService _userLogService;
        private readonly AppGlobalData _appGlobalData;

        #endregion

        #region Constructors

        public AddMarkerViewModel(INetworkService networkService, IEventAggregator eventAggregator, IUserLogService userLogService, AppGlobalData appGlobalData)
        {
            _networkService = networkService;
            _eventAggregator = eventAggregator;
            _userLogService = userLogService;
            _appGlobalData = appGlobalData;

            // The delegates are bound here, before any save can run, because every save method
            // passes one of these fields to the network service.
            _dAddMap = AddMapTabCallBack;
            _addMapLineCb = AddMapLineCallBack;
            _newAddMarkerCb = NewAddMarkerCallBack;
            Subscribe();
            // Area types for the video-inspection build use alarm categories; the StdRaldaVio
            // build loads no type list; all others use the twelve tab types.
            if (ConfigHelper.GetAppConfig(ConfigHelper.CustomType) == CustomFunctionType.OBNETRA.ToString())
            {
                InitOBNETRADataSource();
            }
            else if (ConfigHelper.GetAppConfig(ConfigHelper.CustomType) != CustomFunctionType.StdRaldaVio.ToString())
            {
                InitDataSource();
            }
            InitCommand();
        }

        #endregion

        #region Public Properties

        public List<string> MapTabNames { get; set; }

        public MarkerRectViewModel CurrentData { get; set; }

        public List<KeyValueModel> MarkerTypeDataSource { get; private set; }

        public ICommand ConfirmCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        #endregion

        #region Private Methods

        private void Subscribe()
        {
            // The handler runs on the UI thread and Prism keeps a strong reference to it, so it
            // lives until OnUnloaded removes it with this token. Any StopShowLoadingEvent clears
            // the busy state, whatever its payload.
            _stopShowLoadingToken = _eventAggregator.GetEvent<StopShowLoadingEvent>().Subscribe(p =>
            {
                IsBusy = false;
            }, ThreadOption.UIThread, true);
        }

        /// <summary>
        /// 视频巡检添加标注区域类型加载
        /// </summary>
        private void InitOBNETRADataSource()
        {
            MarkerTypeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name = MapOBNETRA_AlarmTypeAreaDes.GetDes((int)MapOBNETRAAlarm_Type_e.MapOBNETRAAlarm_Extjam), Value = ((int)MapOBNETRAAlarm_Type_e.MapOBNETRAAlarm_Extjam).ToString()},
                new KeyValueModel{Name = MapOBNETRA_AlarmTypeAreaDes.GetDes((int)MapOBNETRAAlarm_Type_e.MapOBNETRAAlarm_Intrusion), Value = ((int)MapOBNETRAAlarm_Type_e.MapOBNETRAAlarm_Intrusion).ToString()},
                new KeyValueModel{Name = MapOBNETRA_AlarmTypeAreaDes.GetDes((int)MapOBNETRAAlarm_Type_e.MapOBNETRAAlarm_Illegalparking), Value = ((int)MapOBNETRAAlarm_Type_e.MapOBNETRAAlarm_Illegalparking).ToString()},
                new KeyValueModel{Name = MapOBNETRA_AlarmTypeAreaDes.GetDes((int)MapOBNETRAAlarm_Type_e.MapOBNETRAAlarm_Snlljud), Value = ((int)MapOBNETRAAlarm_Type_e.MapOBNETRAAlarm_Snlljud).ToString()},
                new KeyValueModel{Name = MapOBNETRA_AlarmTypeAreaDes.GetDes((int)MapOBNETRAAlarm_Type_e.MapOBNETRAAlarm_Litter), Value = ((int)MapOBNETRAAlarm_Type_e.MapOBNETRAAlarm_Litter).ToString()}
            };

            // CurrentData is created here only to hold the default selection. If the caller
            // assigns CurrentData afterwards, the new object replaces this one and the default is
            // lost.
            if (CurrentData == null)
            {
                CurrentData = new MarkerRectViewModel();
            }
            CurrentData.TabSubType = (int)MapOBNETRAAlarm_Type_e.MapOBNETRAAlarm_Extjam;
        }
        private void InitDataSource()
        {
            // Each entry's Value is the tab type number as text, from 1 to 12, and its Name is
            // looked up for that number; the selected Value is what ends up in
            // CurrentData.TabSubType.
            MarkerTypeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name = CommonHelper.GetTabTypeName(1), Value = 1.ToString()},
                new KeyValueModel{Name = CommonHelper.GetTabTypeName(2), Value = 2.ToString()},
                new KeyValueModel{Name = CommonHelper.GetTabTypeName(3), Value = 3.ToString()},
                new KeyValueModel{Name = CommonHelper.GetTabTypeName(4), Value = 4.ToString()},
                new KeyValueModel{Name = CommonHelper.GetTabTypeName(5), Value = 5.ToString()},
                new KeyValueModel{Name = CommonHelper.GetTabTypeName(6), Value = 6.ToString()},
                new KeyValueModel{Name = CommonHelper.GetTabTypeName(7), Value = 7.ToString()},
                new KeyValueModel{Name = CommonHelper.GetTabTypeName(8), Value = 8.ToString()},
                new KeyValueModel{Name = CommonHelper.GetTabTypeName(9), Value = 9.ToString()},
                new KeyValueModel{Name = CommonHelper.GetTabTypeName(10), Value = 10.ToString()},
                new KeyValueModel{Name = CommonHelper.GetTabTypeName(11), Value = 11.ToString()},
                new KeyValueModel{Name = CommonHelper.GetTabTypeName(12), Value = 12.ToString()}
            };
        }

        private void InitCommand()
        {
            // Confirm runs the whole validate-and-save path. Cancel only publishes the close event
            // and sends nothing to the network service.
            ConfirmCommand = new DelegateCommand(OnAddMarker);
            CancelCommand = new DelegateCommand(Close);
        }

        /// <summary>
        /// OnLoaded calls this with CurrentData.MarkerType, not the tab type. Types 4 and 9 share
        /// the line title, and any type not listed gives an empty title.
        /// </summary>
        private string GetTitle(int tabSubType)
        {
            var title = string.Empty;
            switch (tabSubType)//MarkerType
            {
                case 1:
                    title = ResourceHelper.FindKey("AddMarkerPoint");//添加标注点,
                    break;
                case 10://圆形
                    title = ResourceHelper.FindKey("AddMarkerCircle");
                    break;
                case 2://矩形
                    title = ResourceHelper.FindKey("AddMarkerRectangle");
                    break;
                case 3://多边形
                    title = ResourceHelper.FindKey("AddMarkerPolyon");
                    break;
                case 4:
                case 9:
                    title = ResourceHelper.FindKey("AddMarkerLine");
                    break;
                default:
                    title = string.Empty;
                    break;
            }
            return title;
        }

        /// <summary>
        /// This gives live feedback while the user types. Only MarkerName changes are checked, and
        /// it only sets ErrorMsg; it never blocks saving by itself.
        /// </summary>
        private void CurrentData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "MarkerName")
            {
                // The empty check comes first, so a blank name always reports empty rather than
                // duplicate. The duplicate check is an exact, case-sensitive List.Contains, so
                // "Road" and "road" count as different names.
                if (string.IsNullOrWhiteSpace(CurrentData.MarkerName))
                {
                    ErrorMsg = ResourceHelper.FindKey("MarkerNameEmpty");
                }
                else if (MapTabNames.Contains(CurrentData.MarkerName))
                {
                    ErrorMsg = ResourceHelper.FindKey("MarkerNameExists");
                }
                else
                {
                    ErrorMsg = string.Empty;
                }
            }
        }

        private void OnAddMarker()
        {
            // The checks from the PropertyChanged handler are repeated here because the user can
            // confirm without ever editing the name, in which case that handler never runs.
            if (string.IsNullOrWhiteSpace(CurrentData.MarkerName))
            {
                ErrorMsg = ResourceHelper.FindKey("MarkerNameEmpty");
                return;
            }
            if (MapTabNames.Contains(CurrentData.MarkerName))
            {
                ErrorMsg = ResourceHelper.FindKey("MarkerNameExists");
                return;
            }
            // Both descriptions are filled before the model is built, because AddMapLine and
            // AddMarker copy them into it. StatusDesc is derived from the marker description and
            // the type name set on the line above.
            CurrentData.TabSubTypeDesc = CommonHelper.GetTabTypeName(CurrentData.TabSubType);
            CurrentData.StatusDesc = CommonHelper.GenerateMarkerStatusDesc(CurrentData.MarkerDesc, CurrentData.TabSubTypeDesc);
            // Track entries go through the line path. Everything else goes through the marker
            // path.
            if (CurrentData.IsFromTrack)
            {
                AddMapLine();
                return;
            }
            AddMarker();
        }

        private void AddMapLine()
        {
            // IsBusy stays set until a callback, a StopShowLoadingEvent or a failed native call
            // clears it.
            IsBusy = true;
            // Unlike the model in AddMarker, this one carries no MapType or ZoomMapType.
            var markerModel = new MarkerJsonModel
            {
                MapHandle = CurrentData.MapHandle,
                MarkerHandle = CurrentData.MarkerHandle,
                MarkerName = CurrentData.MarkerName,
                MarkerDesc = CurrentData.MarkerDesc,
                MarkerColor = CurrentData.MarkerColor,
                MarkerType = CurrentData.MarkerType,
                ZoomLevel = CurrentData.ZoomLevel,
                Longitude = CurrentData.JingDu,
                Latitude = CurrentData.WeiDu,
                StatusDesc = CurrentData.StatusDesc,
                TabType = CurrentData.TabSubType,
                TabTypeDesc = CurrentData.TabSubTypeDesc,
                AllowUserShared = CurrentData.AllowUserView,
                Radius = CurrentData.Radius
            };

            SaveMarkerToDb(markerModel);
        }

        private void AddMarker()
        {
            IsBusy = true;
            // The coordinates are still in the current map's system at this point; each save
            // method converts them with ConvertToWGS when it packs them, and the model keeps the
            // original text.
            var markerModel = new MarkerJsonModel
            {
                MapHandle = CurrentData.MapHandle,
                MarkerHandle = CurrentData.MarkerHandle,
                MarkerName = CurrentData.MarkerName,
                MarkerDesc = CurrentData.MarkerDesc,
                MarkerColor = CurrentData.MarkerColor,
                MarkerType = CurrentData.MarkerType,
                Longitude = CurrentData.JingDu,
                Latitude = CurrentData.WeiDu,
                StatusDesc = CurrentData.StatusDesc,
                TabType = CurrentData.TabSubType,
                TabTypeDesc = CurrentData.TabSubTypeDesc,
                AllowUserShared = CurrentData.AllowUserView,
                Radius = CurrentData.Radius,
                MapType = CurrentData.MapType,//地图类型
                ZoomLevel = CurrentData.ZoomLevel,
                ZoomMapType = CurrentData.ZoomMapType
            };

            SaveMarkerToDb(markerModel);
        }

        /// <summary>
        /// The model is stored before branching so that whichever callback answers can read it. App
        /// versions at or above 8200825 use SaveMarkerEx for both markers and track lines. Lower
        /// versions split between SaveMapLine for tracks and SaveMarker for everything else.
        /// </summary>
        private void SaveMarkerToDb(MarkerJsonModel model)
        {
            _jsonModel = model;
            if (UserHelper.Instance.AppVersion >= 8200825)
            {
                SaveMarkerEx(model);
                return;
            }

            CommonHelper.LogDebug("new add marker interface not supported..");
            if (CurrentData.IsFromTrack)
            {
                SaveMapLine(model);
                return;
            }
            SaveMarker(model);
        }

        /// <summary>
        /// The record is built in a zero-filled 670-byte array in this order: handle, marker type,
        /// tab type, a zero field, share flag, a 32-byte name, 256-byte longitude and latitude
        /// text, a 10-byte color, a 64-byte description, a 2-byte radius, a 2-byte zero and 28 zero
        /// bytes.
        /// </summary>
        private void SaveMarker(MarkerJsonModel model)
        {
            var totalLength = 670;
            var markerData = new byte[totalLength];
            var index = 0;
            var temp = BitConverter.GetBytes(model.MarkerHandle);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            temp = BitConverter.GetBytes(model.MarkerType);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            temp = BitConverter.GetBytes(model.TabType);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            // A zero is written into the fourth field, the same position where SaveMarkerEx writes
            // the current user id.
            temp = BitConverter.GetBytes(0);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            // The share flag is written as a full integer, 1 or 0, not as a single byte.
            temp = BitConverter.GetBytes(model.AllowUserShared ? 1 : 0);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            temp = Encoding.UTF8.GetBytes(model.MarkerName);
            Array.Copy(temp, 0, markerData, index, Math.Min(temp.Length, 32));
            // The name takes a fixed 32-byte slot; the cursor advances by the slot width, not the
            // encoded length, and a name longer than 32 UTF-8 bytes is cut to the slot width.
            index += 32;

            // The raw text is used as the starting value so that, when ConvertToWGS returns early
            // because one list is empty, the unconverted values are written instead.
            var newLat = model.Latitude;
            var newLng = model.Longitude;
            var currentMapType = AppHelper.Instance.GetMapType();
            ConvertToWGS(currentMapType, model.Latitude, model.Longitude, ref newLat, ref newLng);

            // The longitude and latitude lists are written as comma-separated text into 256-byte
            // slots. The cursor moves by the slot width, and any bytes after shorter text stay
            // zero from the array allocation.
            temp = Encoding.UTF8.GetBytes(newLng);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += 256;

            temp = Encoding.UTF8.GetBytes(newLat);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += 256;

            // The color text takes a 10-byte slot, and the cursor moves by 10 whatever the encoded
            // length.
            temp = Encoding.UTF8.GetBytes(model.MarkerColor);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += 10;

            // The description passes through a zeroed 64-byte scratch buffer. This cuts it at 64
            // bytes, and a null description is written as 64 zero bytes.
            temp = new byte[64];
            Array.Clear(temp, 0, 64);
            var markerDesc = Encoding.UTF8.GetBytes(model.MarkerDesc ?? string.Empty);
            Array.Copy(markerDesc, 0, temp, 0, Math.Min(markerDesc.Length, 64));
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += 64;

            //区域形状大小
            if (CurrentData.MarkerType == (int)MarkerType_e.MT_CIRCLE)
            {
                // Only circles carry a radius here, converted to double and then truncated to a
                // ushort; for example, a radius of 150.8 is stored as 150. Every other shape
                // stores 0.
                temp = BitConverter.GetBytes((ushort)Convert.ToDouble(model.Radius));
            }
            else
            {
                temp = BitConverter.GetBytes((short)0);
            }

            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            temp = BitConverter.GetBytes((short)0);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            // Twenty-eight zero bytes close the record. Any part of the 670 bytes not written
            // stays zero.
            temp = new byte[28];
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;
            // The record is copied into unmanaged memory held in _saveMarkerDataPtr, which stays
            // allocated until ReleasePtr runs on failure or in AddMapTabCallBack.
            _saveMarkerDataPtr = markerData.BytesToPtr(markerData.Length);
            var lHandle = model.MapHandle;
            // The native call is made on the UI thread. A nonzero return is treated as failure:
            // the busy state is cleared and the failure path frees the buffer. With a zero return,
            // the outcome is left to AddMapTabCallBack.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (_networkService.AddMapMarker(_saveMarkerDataPtr, this.GetHandle(), _dAddMap, ref lHandle) != 0)
                {
                    IsBusy = false;
                    ShowSaveFailedTip();
                }
            });
        }

        /// <summary>
        /// The extended layout splits the data into two records. The first is a fixed marker header
        /// sized from GPSMapMarkerEx_S; the second is a separate array of float coordinate pairs.
        /// Both are referenced from a CMDMapMarker block that is handed to AddMapMarkers.
        /// </summary>
        private void SaveMarkerEx(MarkerJsonModel model)
        {
            var markerData = new byte[Marshal.SizeOf<GPSMapMarkerEx_S>()];
            var index = 0;
            // This header starts with MarkerId, where the older layouts start with MarkerHandle.
            var temp = BitConverter.GetBytes(model.MarkerId);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            temp = BitConverter.GetBytes(model.MarkerType);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            temp = BitConverter.GetBytes(model.TabType);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            // The fourth field carries the current user's id, where the older records write a
            // zero.
            temp = BitConverter.GetBytes(UserHelper.Instance.CurrentUser.UserId);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            temp = BitConverter.GetBytes(model.AllowUserShared ? 1 : 0);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            // The name is cut to 32 bytes as in the older layout. Coordinates are not stored as
            // text in this header.
            temp = Encoding.UTF8.GetBytes(model.MarkerName);
            Array.Copy(temp, 0, markerData, index, Math.Min(temp.Length, 32));
            index += 32;

            temp = Encoding.UTF8.GetBytes(model.MarkerColor);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += 10;

            temp = new byte[64];
            Array.Clear(temp, 0, 64);
            var markerDesc = Encoding.UTF8.GetBytes(model.MarkerDesc ?? string.Empty);
            Array.Copy(markerDesc, 0, temp, 0, Math.Min(markerDesc.Length, 64));
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += 64;

            // Two zero 16-bit fields sit here in place of the older record's radius and its
            // following zero.
            temp = BitConverter.GetBytes((UInt16)0);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            temp = BitConverter.GetBytes((UInt16)0);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            //设备类型，描述常规
            temp = new byte[1];
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            //报警类型？描述调度台
            temp = new byte[1];
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            // A zeroed 64-byte block follows the two single-byte fields.
            temp = new byte[64];
            Array.Clear(temp, 0, 64);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            // The zoom level and radius are written in their own binary form, with no circle check
            // and no truncation, unlike the ushort radius of the older records.
            temp = BitConverter.GetBytes(model.ZoomLevel);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            temp = BitConverter.GetBytes(model.Radius);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            var newLat = model.Latitude;
            var newLng = model.Longitude;
            var currentMapType = AppHelper.Instance.GetMapType();
            ConvertToWGS(currentMapType, model.Latitude, model.Longitude, ref newLat, ref newLng);

            // The point count comes from the number of converted longitudes, the list the
            // coordinate loop below follows; the coordinate buffer below is sized from it.
            var lngLatCount = (uint)newLng.Split(',').Length;
            // The point count is the last header field written, and the cursor is not advanced
            // after it.
            temp = BitConverter.GetBytes(lngLatCount);
            Array.Copy(temp, 0, markerData, index, temp.Length);

            // The header bytes are copied into unmanaged memory held in _markerDataPtr, which the
            // CMDMapMarker block below points to.
            _markerDataPtr = markerData.BytesToPtr(Marshal.SizeOf<GPSMapMarkerEx_S>());

            var lngLats = newLng.Split(',');
            var lats = newLat.Split(',');
            var lngLatData = new byte[Marshal.SizeOf<GPSLngLat_S>() * lngLatCount];
            index = 0;
            // Each point is written as a longitude float followed by a latitude float. For
            // example, longitudes "120.1,120.2" and latitudes "30.1,30.2" give a count of 2 and
            // are written as 120.1, 30.1, 120.2, 30.2. The loop follows the longitude list and
            // reads the latitude list at the same index.
            for (var i = 0; i < lngLats.Length; i++)
            {
                temp = BitConverter.GetBytes(lngLats[i].ToSingle());
                Array.Copy(temp, 0, lngLatData, index, temp.Length);
                index += temp.Length;

                temp = BitConverter.GetBytes(lats[i].ToSingle());
                Array.Copy(temp, 0, lngLatData, index, temp.Length);
                index += temp.Length;
            }

            _lngLatDataPtr = lngLatData.BytesToPtr(lngLatData.Length);

            // The wrapper stores both unmanaged addresses and the point count as int fields.
            var cMDMapMarker = new CMDMapMarker
            {
                pMarker = (int)_markerDataPtr,
                pLngLat = (int)_lngLatDataPtr,
                nLngLatCount = (int)lngLatCount
            };

            // The wrapper gets its own unmanaged block in _saveMarkerDataPtr. That makes three
            // blocks in total, all of which ReleasePtr frees.
            _saveMarkerDataPtr = Marshal.AllocHGlobal(Marshal.SizeOf<CMDMapMarker>());
            Marshal.StructureToPtr(cMDMapMarker, _saveMarkerDataPtr, true);
            var lHandle = model.MapHandle;
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // One wrapper is sent per call, and NewAddMarkerCallBack reports the outcome. A
                // nonzero return takes the failure path at once.
                if (_networkService.AddMapMarkers(_saveMarkerDataPtr, 1, this.GetHandle(), _newAddMarkerCb, ref lHandle) != 0)
                {
                    IsBusy = false;
                    ShowSaveFailedTip();
                }
            });
        }

        /// <summary>
        /// Each coordinate is converted from the current map's system back to GPS, and the results
        /// are rebuilt as comma-separated text. If either input is null or empty, the method
        /// returns without touching the ref outputs, so callers that prefill them with the raw text
        /// keep that text.
        /// </summary>
        private void ConvertToWGS(int mapType, string latitude, string longitude, ref string newLatitude, ref string newLongitude)
        {
            if (string.IsNullOrEmpty(latitude) || string.IsNullOrEmpty(longitude))
            {
                return;
            }
            var lats = latitude.Split(',');
            var lngs = longitude.Split(',');
            // Only as many points as the shorter list holds are converted. For example, three
            // latitudes and two longitudes give two points.
            var count = Math.Min(lats.Length, lngs.Length);
            var sbLat = new StringBuilder();
            var sbLng = new StringBuilder();
            for (var i = 0; i < count; i++)
            {
                // If either value at a position is empty, the point is skipped in both lists, so
                // they stay the same length. For example, "30.1,,30.3" drops the second point from
                // both outputs.
                if (string.IsNullOrEmpty(lats[i]) || string.IsNullOrEmpty(lngs[i]))
                {
                    continue;
                }
                var oldLat = lats[i].ToDouble();
                var oldLon = lngs[i].ToDouble();
                var gpsLat = oldLat;
                var gpsLon = oldLon;
                // The outputs start as the original values and ConverBackGps overwrites them with
                // the converted values for the given map type.
                PositionToAddressHelper.ConverBackGps(mapType, oldLon, oldLat, ref gpsLon, ref gpsLat);

                // Each value is formatted with six decimals and passed through ReplaceCommaToDot
                // before it is joined, so the comma is left to act as the list separator.
                var oldLatitude = $"{gpsLat:f6}".ReplaceCommaToDot();
                var oldLongitude = $"{gpsLon:f6}".ReplaceCommaToDot();
                sbLat.Append($"{oldLatitude}" + ",");
                sbLng.Append($"{oldLongitude}" + ",");
            }
            // Each value is appended with a trailing comma, and the final comma is trimmed here.
            // For example, two points give "30.100000,30.200000".
            newLatitude = sbLat.ToString().Trim(new char[] { ',' });
            newLongitude = sbLng.ToString().Trim(new char[] { ',' });
        }

        /// <summary>
        /// This is the older track-line record, a zero-filled 220672-byte array. The header matches
        /// SaveMarker, but the 256-byte coordinate slots are left empty and the full coordinate
        /// lists follow the header in two 110000-byte text slots.
        /// </summary>
        private void SaveMapLine(MarkerJsonModel model)
        {
            var totalLength = 220672;
            var markerData = new byte[totalLength];
            var index = 0;
            var temp = BitConverter.GetBytes(model.MarkerHandle);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            temp = BitConverter.GetBytes(model.MarkerType);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            temp = BitConverter.GetBytes(model.TabType);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            temp = BitConverter.GetBytes(0);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            temp = BitConverter.GetBytes(model.AllowUserShared ? 1 : 0);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            temp = Encoding.UTF8.GetBytes(model.MarkerName);
            Array.Copy(temp, 0, markerData, index, Math.Min(temp.Length, 32));
            index += 32;

            // Encoding an empty string yields no bytes, so these two 256-byte slots stay zero.
            temp = Encoding.UTF8.GetBytes(string.Empty);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += 256;

            temp = Encoding.UTF8.GetBytes(string.Empty);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += 256;

            temp = Encoding.UTF8.GetBytes(model.MarkerColor);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += 10;

            temp = new byte[64];
            Array.Clear(temp, 0, 64);
            var markerDesc = Encoding.UTF8.GetBytes(model.MarkerDesc ?? string.Empty);
            Array.Copy(markerDesc, 0, temp, 0, Math.Min(markerDesc.Length, 64));
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += 64;

            //区域形状大小
            if (CurrentData.MarkerType == (int)MarkerType_e.MT_CIRCLE)
            {
                temp = BitConverter.GetBytes((ushort)Convert.ToDouble(model.Radius));
            }
            else
            {
                temp = BitConverter.GetBytes((short)0);
            }

            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            temp = BitConverter.GetBytes((short)0);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;

            // This padding is 30 bytes here, where SaveMarker uses 28, so the coordinate text
            // begins right after it.
            temp = new byte[30];
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += temp.Length;
            var newLat = model.Latitude;
            var newLng = model.Longitude;
            var currentMapType = AppHelper.Instance.GetMapType();
            ConvertToWGS(currentMapType, model.Latitude, model.Longitude, ref newLat, ref newLng);

            // The converted longitude list comes first and the latitude list second, each in a
            // 110000-byte slot; bytes after the text stay zero.
            temp = Encoding.UTF8.GetBytes(newLng);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += 110000;
            temp = Encoding.UTF8.GetBytes(newLat);
            Array.Copy(temp, 0, markerData, index, temp.Length);
            index += 110000;
            _saveMarkerDataPtr = markerData.BytesToPtr(markerData.Length);
            var lHandle = model.MapHandle;
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // AddMapLineCallBack reports the outcome of the line request. A nonzero return
                // takes the failure path immediately.
                if (_networkService.AddMapLine(_saveMarkerDataPtr, this.GetHandle(), _addMapLineCb, ref lHandle) != 0)
                {
                    IsBusy = false;
                    ShowSaveFailedTip();
                }
            });
        }

        private void AddClientLog(string message)
        {
            // This publishes the message as a client log entry for whichever subscriber records
            // client logs.
            _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog { Content = message });
        }

        /// <summary>
        /// The unmanaged buffers are freed before the tip is shown, so every failure path, whether
        /// from a return code or a callback, releases them. The tip has no confirm button.
        /// </summary>
        private void ShowSaveFailedTip()
        {
            ReleasePtr();
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = ResourceHelper.FindKey("SaveFailed"),
                ShowConfirm = false
            });
        }

        /// <summary>
        /// Each block is freed only if it is held, and its field is reset to IntPtr.Zero. This
        /// makes repeated calls harmless, for example a failure tip after a callback has already
        /// released the buffers.
        /// </summary>
        private void ReleasePtr()
        {
            if (_saveMarkerDataPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_saveMarkerDataPtr);
                _saveMarkerDataPtr = IntPtr.Zero;
            }

            if (_markerDataPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_markerDataPtr);
                _markerDataPtr = IntPtr.Zero;
            }

            if (_lngLatDataPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_lngLatDataPtr);
                _lngLatDataPtr = IntPtr.Zero;
            }
        }
        /// <summary>
        /// This answers the older AddMapMarker call. The busy state is cleared first in every case,
        /// and the result is then read from the GPSMCMsg_S that pMsg points to.
        /// </summary>
        private void AddMapTabCallBack(IntPtr pMsg, IntPtr pUsr)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = false;
            });
            // The struct is read right away, outside the dispatched work, which only uses the
            // copied value.
            var addResult = pMsg.IntPtrToStruct<GPSMCMsg_S>();
            // A zero nResult means success, and pParam[1] carries the new marker id.
            if (addResult.nResult == 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    ReleasePtr();
                    AddClientLog("AddMapTabCallBack invoked......");
                    var markerModel = new MarkerModel
                    {
                        MarkerType = _jsonModel.MarkerType,
                        MarkerId = (UInt32)addResult.pParam[1].ToInt32(),
                        MarkerName = _jsonModel.MarkerName,
                        MarkerTypeDesc = _jsonModel.MarkerDesc,
                        TabType = _jsonModel.TabType,
                        TabTypeDesc = _jsonModel.TabTypeDesc,
                        Longitude = _jsonModel.Longitude,
                        Latitude = _jsonModel.Latitude,
                        MarkerHandle = _jsonModel.MarkerHandle,
                        MarkerColor = _jsonModel.MarkerColor,
                        Radius = _jsonModel.Radius,
                        IsChecked = true
                    };
                    // The id is written into the stored model before it is published to the cache,
                    // so the cache receives the id the server assigned.
                    _jsonModel.MarkerId = markerModel.MarkerId;
                    // The coordinates are logged as "[latitude],[longitude]" using the text kept
                    // in the model, not the converted values.
                    _userLogService.WriteLog(UserLogType.操作类型, (int)ModuleModifyUserlog.dimensionEventEvidence, string.Format("{0}", markerModel.MarkerId),
                        _appGlobalData.LocalAddr, _appGlobalData.MacAddr, "[" + markerModel.Latitude + "],[" + markerModel.Longitude + "]", _appGlobalData.PcLoginUsrName, markerModel.MarkerName);
                    // The cache is updated first, then the marker is added to the map, then the
                    // dialog closes and the success tip appears.
                    _eventAggregator.GetEvent<NotifyAddMarkerToCacheEvent>().Publish(_jsonModel);
                    _eventAggregator.GetEvent<AddMarkerToMyMap>().Publish(markerModel);
                    Close();
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                    {
                        Message = ResourceHelper.FindKey("SaveSuccess"),
                    });
                });
            }
            else
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    // Buffers are freed and the generic failure tip shown first; the error text
                    // for the server's code then goes to the dialog's error line.
                    ShowSaveFailedTip();
                    ErrorMsg = ErrorHelper.GetErrorString(addResult.nResult, ErrorComponent.COMPONENT_OPERATE);
                });
            }
        }

        /// <summary>
        /// The handler branches on the nType code. A failure clears the busy state and frees the
        /// buffers. A repeat code carries the marker id in pData. A success publishes the line
        /// using the id stored earlier. Any other code is ignored.
        /// </summary>
        private void AddMapLineCallBack(int nType, IntPtr pData, IntPtr pUsr)
        {
            if ((int)LocationAction_e.LOCATION_INFOR_Failure == nType)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                    ShowSaveFailedTip();
                    ErrorMsg = ResourceHelper.FindKey("SaveMarkerFailed");
                });
            }
            else if ((int)LocationAction_e.LOCATION_INFO_CMS_REPEAT == nType)
            {
                // The id is stored without dispatching because the success branch reads it from
                // _jsonModel later, so a repeat code must arrive before success for the published
                // marker to carry an id.
                _jsonModel.MarkerId = (UInt32)pData.ToInt32();
            }
            else if ((int)ServerOption_e.MO_CMD_S_SUCCESS == nType)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    ReleasePtr();
                    AddClientLog("AddMapLineCallBack invoked......");
                    // This marker is built without a Radius, unlike the ones published by the
                    // other two callbacks.
                    var markerModel = new MarkerModel
                    {
                        MarkerType = _jsonModel.MarkerType,
                        MarkerId = _jsonModel.MarkerId,
                        MarkerName = _jsonModel.MarkerName,
                        MarkerTypeDesc = _jsonModel.MarkerDesc,
                        TabType = _jsonModel.TabType,
                        TabTypeDesc = _jsonModel.TabTypeDesc,
                        Longitude = _jsonModel.Longitude,
                        Latitude = _jsonModel.Latitude,
                        MarkerHandle = _jsonModel.MarkerHandle,
                        MarkerColor = _jsonModel.MarkerColor,
                        IsChecked = true
                    };
                    // The user log entry uses the add-line subtype and leaves the coordinate text
                    // empty.
                    _userLogService.WriteLog(UserLogType.操作类型, UserLogDef.USRLOG_LOGIN_SUB_TYPE_ADD_MAP_LINE, string.Format("{0}", markerModel.MarkerId),
                        _appGlobalData.LocalAddr, _appGlobalData.MacAddr, "", _appGlobalData.PcLoginUsrName, markerModel.MarkerName);
                    _eventAggregator.GetEvent<NotifyAddMarkerToCacheEvent>().Publish(_jsonModel);
                    _eventAggregator.GetEvent<AddMarkerToMyMap>().Publish(markerModel);
                    Close();
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                    {
                        Message = ResourceHelper.FindKey("SaveSuccess"),
                    });
                });
            }
        }

        /// <summary>
        /// The nType handling is the same as in AddMapLineCallBack. On success, the published
        /// marker also carries the radius, zoom level and zoom map type, and the log uses the same
        /// subtype as AddMapTabCallBack.
        /// </summary>
        private void NewAddMarkerCallBack(int nType, IntPtr pData, IntPtr pUsr)
        {
            if ((int)LocationAction_e.LOCATION_INFOR_Failure == nType)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                    ShowSaveFailedTip();
                    ErrorMsg = ResourceHelper.FindKey("SaveMarkerFailed");
                });
            }
            else if ((int)LocationAction_e.LOCATION_INFO_CMS_REPEAT == nType)
            {
                _jsonModel.MarkerId = (UInt32)pData.ToInt32();
            }
            else if ((int)ServerOption_e.MO_CMD_S_SUCCESS == nType)
            {
                // This debug line is written on the calling thread before the UI work is queued.
                CommonHelper.LogDebug($"add marker: name({_jsonModel.MarkerName}),type({_jsonModel.TabTypeDesc}),zoom level({_jsonModel.ZoomLevel}),src map type({_jsonModel.ZoomMapType})");
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    ReleasePtr();
                    var markerModel = new MarkerModel
                    {
                        MarkerType = _jsonModel.MarkerType,
                        MarkerId = _jsonModel.MarkerId,
                        MarkerName = _jsonModel.MarkerName,
                        MarkerTypeDesc = _jsonModel.MarkerDesc,
                        TabType = _jsonModel.TabType,
                        TabTypeDesc = _jsonModel.TabTypeDesc,
                        Longitude = _jsonModel.Longitude,
                        Latitude = _jsonModel.Latitude,
                        MarkerHandle = _jsonModel.MarkerHandle,
                        MarkerColor = _jsonModel.MarkerColor,
                        Radius = _jsonModel.Radius,
                        ZoomLevel = _jsonModel.ZoomLevel,
                        ZoomMapType = _jsonModel.ZoomMapType,
                        IsChecked = true
                    };
                    _userLogService.WriteLog(UserLogType.操作类型, (int)ModuleModifyUserlog.dimensionEventEvidence, string.Format("{0}", markerModel.MarkerId),
                        _appGlobalData.LocalAddr, _appGlobalData.MacAddr, "[" + markerModel.Latitude + "],[" + markerModel.Longitude + "]", _appGlobalData.PcLoginUsrName, markerModel.MarkerName);
                    _eventAggregator.GetEvent<NotifyAddMarkerToCacheEvent>().Publish(_jsonModel);
                    _eventAggregator.GetEvent<AddMarkerToMyMap>().Publish(markerModel);
                    Close();
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                    {
                        Message = ResourceHelper.FindKey("SaveSuccess"),
                    });
                });
            }
        }

        /// <summary>
        /// This only publishes CloseAddMarkerEvent with no payload. The dialog closes only if a
        /// subscriber to that event acts on it.
        /// </summary>
        private void Close()
        {
            _eventAggregator.GetEvent<CloseAddMarkerEvent>().Publish(null);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// CurrentData must be set before this runs, because both the title and the name validation
        /// read it, and the handler also needs MapTabNames to be non-null.
        /// </summary>
        public override void OnLoaded()
        {
            // The title comes from the shape type, not from the selected tab type.
            Title = GetTitle(this.CurrentData.MarkerType);
            // The handler is attached on load rather than in the constructor because CurrentData
            // may be replaced by the caller after construction.
            CurrentData.PropertyChanged += CurrentData_PropertyChanged;
        }

        public override void OnUnloaded()
        {
            // Both tokens are passed to their events, and the StopShowLoadingEvent token is the
            // one created in Subscribe.
            _eventAggregator.GetEvent<SaveMarkerEvent>().Unsubscribe(_saveMarkerToken);
            _eventAggregator.GetEvent<StopShowLoadingEvent>().Unsubscribe(_stopShowLoadingToken);
        }

        #endregion
    }
}
