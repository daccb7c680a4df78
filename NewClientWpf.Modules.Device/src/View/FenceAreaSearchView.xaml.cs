/*
 * Shows area search results in a dialog and fills in the enter and leave addresses of the rows on
 * screen by sending reverse-geocode requests through PositionManager. Scroll and size changes of
 * the result grid, and on-demand AddRequestAddrDetailEvent messages, issue those requests. Each
 * request id is stored in a start or end dictionary that maps it to its row model, and
 * UpdateVehicleLocationEvent replies are matched back by that id. SearchCompletedEvent clears both
 * dictionaries and switches the automatic lookup for visible rows on or off. Subscriptions made in
 * the constructor are released when the window closes.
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
    /// Interaction logic for FenceAreaSearchView.xaml
    /// </summary>
    public partial class FenceAreaSearchView : BaseDialog
    {
        /// <summary>
        /// Resolved from the service locator; Subscribe and the Closed handler must use this same
        /// aggregator so that the unsubscribe calls match the subscriptions.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Token for the close-event subscription, which is held with a strong reference and so has
        /// to be removed by this token when the window closes.
        /// </summary>
        private SubscriptionToken _closeToken;
        public FenceAreaSearchView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            this.Closed += FenceAreaSearchView_Closed;
            this.Loaded += FenceAreaSearchView_Loaded;
            // Subscribing in the constructor means close and search events published before the
            // window is shown are already handled.
            Subscribe();
        }
        private void FenceAreaSearchView_Loaded(object sender, RoutedEventArgs e)
        {
            // The grid's ScrollViewer comes from its template, so it is looked up at Loaded, once
            // the visual tree exists; if none is found, only size changes trigger lookups.
            var viewer = VisualElementHelper.GetVisualChild<ScrollViewer>(searchResult);
            if (viewer != null)
            {
                viewer.ScrollChanged += ScrollViewer_ScrollChanged;
            }
            searchResult.SizeChanged += SearchResult_SizeChanged;
        }
        /// <summary>
        /// Resizing and scrolling both change which rows are on screen, so each reruns the lookup;
        /// rows already handled are skipped through HasDetailAddr.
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
            // Stays off until a search completes and the request-limit permission is absent.
            if (!_canShowDetailAddr)
            {
                return;
            }
            // Only DataGridRow elements present in the visual tree are read, so rows that are not
            // realized get no request until they appear.
            var items = VisualElementHelper.GetChildObjects<DataGridRow>(searchResult);
            if (items == null || !items.Any())
            {
                return;
            }
            var tars = items.Select(x => x.DataContext as GpsTrackInFenceInfoModel).ToList();
            // Ids are a timestamp (raised past ids already issued) plus a running counter so each
            // request is distinct, e.g. base 1000 with two rows of both points gives 1000, 1001,
            // 1002, 1003.
            var idBase = Math.Max(CommonHelper.GetTimeStamp(), _nextRequestId);
            uint i = 0;
            tars.ForEach(m =>
            {
                // Each row is processed once: HasDetailAddr is set even when neither point is
                // valid, so later scrolls do not retry it.
                if (!m.HasDetailAddr)
                {
                    if (CommonHelper.IsValidPosition(m.StartLongitude, m.StartLatitude))
                    {
                        var oStartLat = m.StartLatitude;
                        var oStartLon = m.StartLongitude;
                        // The ref arguments overwrite the locals with the converted coordinates
                        // before they are sent; invariant culture keeps '.' as the decimal
                        // separator whatever the user's locale.
                        CommonHelper.GeoDecodeFixGps(oStartLon, oStartLat, ref oStartLon, ref oStartLat);

                        var start = new PositionParam
                        {
                            Id = idBase + i++,
                            Latitude = oStartLat.ToString(CultureInfo.InvariantCulture),
                            Longitude = oStartLon.ToString(CultureInfo.InvariantCulture)
                        };
                        // Dictionary.Add throws on a key that is already pending, so ids must not
                        // repeat until OnSearchCompleted clears the maps.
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
                        // End requests go in their own map, so their replies fill LeaveLocation
                        // rather than EnterLocation.
                        _endRequestsDict.Add(end.Id, m);
                        PositionManager.Instance.AddInstantRequest(end, null);
                    }
                    m.HasDetailAddr = true;
                }
            });
            // Stores the first unused id, so the next pass or NextRequestId starts above it even
            // if the timestamp has not moved.
            _nextRequestId = idBase + i;
        }

        private long _nextRequestId;

        /// <summary>
        /// Issues one id: the larger of the current timestamp and the next unused id, then moves
        /// the counter one past it; for example, timestamp 1000 with _nextRequestId 1005 returns
        /// 1005 and leaves 1006.
        /// </summary>
        private long NextRequestId()
        {
            _nextRequestId = Math.Max(CommonHelper.GetTimeStamp(), _nextRequestId) + 1;
            return _nextRequestId - 1;
        }
        private void FenceAreaSearchView_Closed(object sender, EventArgs e)
        {
            // The close subscription is removed by its token; the others are removed by handler.
            _eventAggregator.GetEvent<CloseFenceAreaSearchWindowEvent>().Unsubscribe(_closeToken);
            _eventAggregator.GetEvent<SearchCompletedEvent>().Unsubscribe(OnSearchCompleted);
            _eventAggregator.GetEvent<UpdateVehicleLocationEvent>().Unsubscribe(OnReceivedNewDetailAddr);
            _eventAggregator.GetEvent<AddRequestAddrDetailEvent>().Unsubscribe(OnAddRequestAddrDetail);
        }
        private void Subscribe()
        {
            // The third argument keeps this subscriber strongly referenced, which is why its token
            // is stored for the Closed handler.
            _closeToken = _eventAggregator.GetEvent<CloseFenceAreaSearchWindowEvent>().Subscribe(() =>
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
            // Uses the default thread option, so this handler runs on whichever thread publishes
            // the event.
            _eventAggregator.GetEvent<AddRequestAddrDetailEvent>().Subscribe(OnAddRequestAddrDetail);
        }

        /// <summary>
        /// Gates the automatic lookups in GetVisualItemsAddr and is set only by OnSearchCompleted;
        /// on-demand requests ignore it.
        /// </summary>
        private bool _canShowDetailAddr;
        /// <summary>
        /// Requests addresses for one record on demand, using the caller's id for the start and a
        /// separate id for the end so each reply fills only its own dictionary.
        /// </summary>
        private void OnAddRequestAddrDetail(AddrRequestModel param)
        {
            if (param == null)
            {
                return;
            }
            var p = param.Param;
            // Skips records already requested, whether by a grid pass or by an earlier on-demand
            // call.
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
                        Id = NextRequestId(),
                        Latitude = oEndLat.ToString(CultureInfo.InvariantCulture),
                        Longitude = oEndLon.ToString(CultureInfo.InvariantCulture)
                    };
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
            // A reply id is checked against both maps; entries are not removed after a reply, so a
            // later reply with the same id sets the address again.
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
            // Clearing first means replies to requests from an earlier search find no entry and
            // are dropped.
            _startRequestsDict.Clear();
            _endRequestsDict.Clear();
            if (completed)
            {
                // With the limit permission the method returns without enabling lookups and leaves
                // _canShowDetailAddr as it was; without it, lookups are enabled and run at once
                // for rows already on screen.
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
                // A search that did not complete turns automatic lookups off.
                _canShowDetailAddr = completed;
            }
        }

        /// <summary>
        /// Pending requests by id: start ids map to the row whose EnterLocation they fill, and end
        /// ids, in the next field, map to the row whose LeaveLocation they fill.
        /// </summary>
        private readonly Dictionary<long, GpsTrackInFenceInfoModel> _startRequestsDict = new Dictionary<long, GpsTrackInFenceInfoModel>();
        private readonly Dictionary<long, GpsTrackInFenceInfoModel> _endRequestsDict = new Dictionary<long, GpsTrackInFenceInfoModel>();
    }
}
