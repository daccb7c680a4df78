/*
 * Shows map area search results in a dialog and requests the enter and leave addresses of the rows
 * on screen from PositionManager. Grid scroll and size changes, and on-demand
 * AddRequestAddrDetailEvent messages, send the requests. The start and end dictionaries map each
 * request id to its row model, and UpdateVehicleLocationEvent replies are routed back by that id
 * to EnterLocation or LeaveLocation. SearchCompletedEvent resets the dictionaries and decides
 * whether automatic lookups run, and the Closed handler releases the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Threading;
using CommonServiceLocator;
using NetworkCommonLib;
using NewClientWpf.Controls;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// Interaction logic for MapAreaSearchView.xaml
    /// </summary>
    public partial class MapAreaSearchView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Token for the close subscription, which is strongly referenced and so must be removed by
        /// this token.
        /// </summary>
        private SubscriptionToken _closeToken;
        /// <summary>
        /// Gates GetVisualItemsAddr; it is set only in OnSearchCompleted, and on-demand requests do
        /// not check it.
        /// </summary>
        private bool _canShowDetailAddr;
        public MapAreaSearchView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            this.Closed += MapAreaSearchView_Closed;
            this.Loaded += MapAreaSearchView_Loaded;
            Subscribe();
        }
        private void MapAreaSearchView_Loaded(object sender, RoutedEventArgs e)
        {
            // The ScrollViewer belongs to the grid's template, so it can only be found once the
            // window has loaded; if it is missing, only size changes trigger lookups.
            var viewer = VisualElementHelper.GetVisualChild<ScrollViewer>(searchResult);
            if (viewer != null)
            {
                viewer.ScrollChanged += ScrollViewer_ScrollChanged;
            }
            searchResult.SizeChanged += SearchResult_SizeChanged;
        }
        /// <summary>
        /// Size and scroll changes alter which rows are realized, so both rerun the lookup, and
        /// rows already handled are skipped.
        /// </summary>
        private void SearchResult_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            GetVisualItemsAddr();
        }
        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            GetVisualItemsAddr();
        }
        private void GetVisualItemsAddr()
        {
            if (!_canShowDetailAddr)
            {
                return;
            }
            // Reads only the rows currently in the visual tree, so rows off screen get no request
            // until they scroll into view.
            var items = VisualElementHelper.GetChildObjects<DataGridRow>(searchResult);
            if (items == null || !items.Any())
            {
                return;
            }
            var tars = items.Select(x => x.DataContext as GpsTrackInFenceInfoModel).ToList();
            // Each id is the timestamp (raised past ids already issued) plus a counter, e.g. base
            // 500 with two rows of both points gives 500 through 503.
            var idBase = Math.Max(CommonHelper.GetTimeStamp(), _nextRequestId);
            uint i = 0;
            tars.ForEach(m =>
            {
                // HasDetailAddr is set even if neither point is valid, so each row is tried only
                // once.
                if (!m.HasDetailAddr)
                {
                    if (CommonHelper.IsValidPosition(m.StartLongitude, m.StartLatitude))
                    {
                        var oStartLat = m.StartLatitude;
                        var oStartLon = m.StartLongitude;
                        // The ref arguments replace the locals with the converted coordinates;
                        // invariant culture keeps '.' as the decimal separator in any locale.
                        CommonHelper.GeoDecodeFixGps(oStartLon, oStartLat, ref oStartLon, ref oStartLat);

                        var start = new PositionParam
                        {
                            Id = idBase + i++,
                            Latitude = oStartLat.ToString(CultureInfo.InvariantCulture),
                            Longitude = oStartLon.ToString(CultureInfo.InvariantCulture)
                        };
                        // Add throws if the id is already pending, which is why ids are raised
                        // past _nextRequestId.
                        _startRequestsDict.Add(start.Id, m);
                        PositionManager.Instance.AddInstantRequest(start, null);
                    }
                    if (CommonHelper.IsValidPosition(m.EndLongitude, m.EndLatitude))
                    {
                        var oEndLat = m.EndLatitude;
                        var oEndLon = m.EndLongitude;
                        CommonHelper.GeoDecodeFixGps(oEndLon, oEndLat, ref oEndLon, ref oEndLat);

                        var end = new PositionParam
                        {
                            Id = idBase + i++,
                            Latitude = oEndLat.ToString(CultureInfo.InvariantCulture),
                            Longitude = oEndLon.ToString(CultureInfo.InvariantCulture)
                        };
                        // A separate end map lets the same reply handler set LeaveLocation rather
                        // than EnterLocation.
                        _endRequestsDict.Add(end.Id, m);
                        PositionManager.Instance.AddInstantRequest(end, null);
                    }
                    m.HasDetailAddr = true;
                }
            });
            // Saves the first unused id, so the next pass starts above it when the timestamp has
            // not advanced.
            _nextRequestId = idBase + i;
        }
        private void MapAreaSearchView_Closed(object sender, EventArgs e)
        {
            // The close subscription is removed by token; the others are removed by handler.
            _eventAggregator.GetEvent<CloseMapAreaSearchWindowEvent>().Unsubscribe(_closeToken);
            _eventAggregator.GetEvent<SearchCompletedEvent>().Unsubscribe(OnSearchCompleted);
            _eventAggregator.GetEvent<UpdateVehicleLocationEvent>().Unsubscribe(OnReceivedNewDetailAddr);
            _eventAggregator.GetEvent<AddRequestAddrDetailEvent>().Unsubscribe(OnAddRequestAddrDetail);
        }
        private void Subscribe()
        {
            // The third argument keeps this subscription strongly referenced, so its token is kept
            // for the Closed handler.
            _closeToken = _eventAggregator.GetEvent<CloseMapAreaSearchWindowEvent>().Subscribe((p) =>
            {
                this.Close();
            }, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<SearchCompletedEvent>().Subscribe(OnSearchCompleted, ThreadOption.UIThread);
            // Runs on the UI thread, so pending requests are read and written on one thread.
            _eventAggregator.GetEvent<UpdateVehicleLocationEvent>().Subscribe(OnReceivedNewDetailAddr, ThreadOption.UIThread);
            _eventAggregator.GetEvent<MapAreaSearchViewCloseEvent>().Subscribe((date) =>
            {
                this.Close();
            }, ThreadOption.UIThread);
            // Subscribed with the default thread option, so it runs on the publisher's thread.
            _eventAggregator.GetEvent<AddRequestAddrDetailEvent>().Subscribe(OnAddRequestAddrDetail);
        }

        /// <summary>
        /// On-demand request for one record; start uses the caller's id and end a newly issued
        /// one, so each reply fills only its own dictionary.
        /// </summary>
        private void OnAddRequestAddrDetail(AddrRequestModel param)
        {
            if (param == null)
            {
                return;
            }
            var p = param.Param;
            // Records already requested by a grid pass or an earlier call are skipped.
            if (p.HasDetailAddr == false)
            {
                if (CommonHelper.IsValidPosition(p.StartLongitude, p.StartLatitude))
                {
                    var oStartLat = p.StartLatitude;
                    var oStartLon = p.StartLongitude;
                    CommonHelper.GeoDecodeFixGps(oStartLon, oStartLat, ref oStartLon, ref oStartLat);

                    var start = new PositionParam
                    {
                        Id = param.Id,
                        Latitude = oStartLat.ToString(CultureInfo.InvariantCulture),
                        Longitude = oStartLon.ToString(CultureInfo.InvariantCulture)
                    };
                    // The caller's id must not already be pending as a start request, or Add
                    // throws.
                    _startRequestsDict.Add(start.Id, p);
                    PositionManager.Instance.AddInstantRequest(start, null);
                }
                if (CommonHelper.IsValidPosition(p.EndLongitude, p.EndLatitude))
                {
                    var oEndLat = p.EndLatitude;
                    var oEndLon = p.EndLongitude;
                    CommonHelper.GeoDecodeFixGps(oEndLon, oEndLat, ref oEndLon, ref oEndLat);

                    var end = new PositionParam
                    {
                        Id = Math.Max(CommonHelper.GetTimeStamp(), _nextRequestId),
                        Latitude = oEndLat.ToString(CultureInfo.InvariantCulture),
                        Longitude = oEndLon.ToString(CultureInfo.InvariantCulture)
                    };
                    _nextRequestId = end.Id + 1;
                    _endRequestsDict.Add(end.Id, p);
                    PositionManager.Instance.AddInstantRequest(end, null);
                }
                p.HasDetailAddr = true;
            }
        }
        private void OnReceivedNewDetailAddr(VehicleAddrJsonModel p)
        {
            if (p == null)
            {
                return;
            }
            // Entries stay after a reply, so a later reply with the same id writes the address
            // again.
            if (_startRequestsDict.ContainsKey(p.Id))
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _startRequestsDict[p.Id].EnterLocation = p.Location;
                });
            }
            if (_endRequestsDict.ContainsKey(p.Id))
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _endRequestsDict[p.Id].LeaveLocation = p.Location;
                });
            }
        }
        private void OnSearchCompleted(bool completed)
        {
            // Replies to requests from a previous search find no entry after this and are dropped.
            _startRequestsDict.Clear();
            _endRequestsDict.Clear();
            if (completed)
            {
                // With the limit permission the method returns and _canShowDetailAddr keeps its
                // previous value; otherwise lookups turn on and run immediately for the rows on
                // screen.
                if (!UserPrivilegeManager.Instance.HasXmlPermission("config.limitMapApiRequest"))
                {
                    _canShowDetailAddr = completed;
                    GetVisualItemsAddr();
                }
                else
                {
                    return;
                }
            }
            else
            {
                // A search that did not complete disables automatic lookups.
                _canShowDetailAddr = completed;
            }
        }

        /// <summary>
        /// Pending start requests by id, each mapped to the row whose EnterLocation its reply
        /// fills; the end map that follows fills LeaveLocation.
        /// </summary>
        private readonly Dictionary<long, GpsTrackInFenceInfoModel> _startRequestsDict = new Dictionary<long, GpsTrackInFenceInfoModel>();
        private readonly Dictionary<long, GpsTrackInFenceInfoModel> _endRequestsDict = new Dictionary<long, GpsTrackInFenceInfoModel>();
        /// <summary>
        /// Next unused request id, shared by the grid pass and the on-demand end request so their
        /// ids do not overlap.
        /// </summary>
        private long _nextRequestId;
    }
}
