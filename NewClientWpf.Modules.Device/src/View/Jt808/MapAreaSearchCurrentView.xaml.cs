/*
 * Dialog that shows current-position search results in the searchResult grid and requests detailed
 * addresses for the row models as the grid is scrolled or resized. A SearchCurrentCompletedEvent
 * carrying true turns lookups on and runs a first pass, unless the user holds the
 * config.limitMapApiRequest permission; false turns them off. Each pass walks the DataGridRow
 * objects found under the grid and queues one address request for each model not yet handled.
 * Closing the window removes the Loaded and Closed handlers and the event subscription.
 */
using NewClientWpf.Controls;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using Prism.Events;
using CommonServiceLocator;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.View.Jt808
{
    /// <summary>
    /// MapAreaSearchCurrentView.xaml 的交互逻辑
    /// </summary>
    public partial class MapAreaSearchCurrentView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Gate for address lookups, false until a completed search arrives and the permission
        /// check passes.
        /// </summary>
        private bool _canShowDetailAddr;

        public MapAreaSearchCurrentView()
        {
            InitializeComponent();

            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            Subscribe();
        }

        private void Subscribe()
        {
            this.Loaded += this.MapAreaSearchCurrentView_Loaded;
            this.Closed += this.MapAreaSearchCurrentView_Closed;

            _eventAggregator.GetEvent<SearchCurrentCompletedEvent>().Subscribe(this.OnSearchCurrentCompleted,
                ThreadOption.UIThread);
        }

        private void MapAreaSearchCurrentView_Closed(object sender, EventArgs e)
        {
            this.Unsubscribe();
        }

        /// <summary>
        /// The ScrollViewer is looked up at load, once the grid's visual tree exists, rather than
        /// in the constructor; if none is found, only size changes trigger lookups.
        /// </summary>
        private void MapAreaSearchCurrentView_Loaded(object sender, RoutedEventArgs e)
        {
            var viewer = searchResult.GetVisualChild<ScrollViewer>();
            if (viewer != null)
            {
                viewer.ScrollChanged += ScrollViewer_ScrollChanged;
            }
            searchResult.SizeChanged += new SizeChangedEventHandler(SearchResult_SizeChanged);
        }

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
            if (!_canShowDetailAddr) return;

            var rows =
                searchResult.GetChildObjects<DataGridRow>();

            if (rows == null || !rows.Any())
                return;

            rows
                .Select(x => x.DataContext as AreaSearchCurrentModel)
                .ToList()
                .ForEach(m =>
                {
                    // HasDetailAddr marks a model as handled, so repeated scrolling does not send
                    // a second request for the same row model.
                    if (!m.HasDetailAddr)
                    {
                        if (CommonHelper.IsValidPosition(m.Lng, m.Lat))
                        {
                            double lat = m.Lat, lng = m.Lng;
                            // The coordinates are corrected in place through the ref arguments and
                            // then sent as invariant-culture strings, so a decimal comma never
                            // appears.
                            CommonHelper.GeoDecodeFixGps(lng, lat, ref lng, ref lat);
                            var param = new PositionParam
                            {
                                DevId = m.DevId,
                                Id = Crc32Helper.Instance.GenerateUniqueId(),
                                Latitude = lat.ToString(CultureInfo.InvariantCulture),
                                Longitude = lng.ToString(CultureInfo.InvariantCulture)
                            };
                            PositionManager.Instance.AddInstantRequest(param, m);
                        }
                        // Set even when the position is invalid, so rows without usable
                        // coordinates are skipped on later passes instead of being checked again.
                        m.HasDetailAddr = true;
                    }
                });
        }

        private void OnSearchCurrentCompleted(bool completed)
        {
            if (completed)
            {
                // With the limit permission the flag keeps its current value, so a true result
                // does not enable lookups.
                if (!UserPrivilegeManager.Instance.HasXmlPermission("config.limitMapApiRequest"))
                {
                    _canShowDetailAddr = completed;
                    GetVisualItemsAddr();
                }
            }
            else
            {
                _canShowDetailAddr = completed;
            }
        }

        private void Unsubscribe()
        {
            this.Loaded -= this.MapAreaSearchCurrentView_Loaded;
            this.Closed -= this.MapAreaSearchCurrentView_Closed;

            _eventAggregator.GetEvent<SearchCurrentCompletedEvent>().Unsubscribe(this.OnSearchCurrentCompleted);
        }
    }
}
