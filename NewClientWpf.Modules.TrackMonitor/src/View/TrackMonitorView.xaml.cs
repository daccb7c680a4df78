/*
 * Drives a track-monitor view: a speed-over-time line chart plus a grid of track points, kept in
 * step through Prism events. A search event clears the chart, stores the returned points, resets
 * the zoom, sizes both axes and then plots the points one by one, sliding the visible window
 * forward when a point lands past its right edge. The x axis counts seconds since 1970-01-01 and
 * spans 24 ticks, where the tick width is the zoom level held by the shared Level singleton. The
 * mouse wheel steps that level and rebuilds the window around the cursor. A chart click on a
 * plotted point, or a locate event, selects the matching grid row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using NewClientWpf.Controls;
using NewClientWpf.Controls.UserControls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Modules.TrackMonitor.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Events;
using Prism.Mef.Modularity;
using Prism.Modularity;
using CommonServiceLocator;
using System.Linq;

namespace NewClientWpf.Modules.TrackMonitor.View
{
    [Export]
    public partial class TrackMonitorView : UserControl
    {
        #region Speed Curve

        /// <summary>
        /// Different Levels' interval time
        /// </summary>
        public class Level
        {
            /// <summary>
            /// Tick width of the chart in seconds; it starts at the one-hour level and moves only
            /// among the six constants below, through the zoom methods or Reset.
            /// </summary>
            private int _currentLevel = Default;
            /// <summary>
            /// The six levels in ascending seconds are 5 min, 10 min, 30 min, 1 h, 2 h and 3 h.
            /// With 24 ticks per window they give windows from 2 h up to 72 h.
            /// </summary>
            private const int Level_1 = 5 * 60;
            private const int Level_2 = 10 * 60;
            private const int Level_3 = 30 * 60;
            private const int Level_4 = 60 * 60;
            private const int Level_5 = 2 * 60 * 60;
            private const int Level_6 = 3 * 60 * 60;
            public const int Default = Level_4;

            /// <summary>
            /// A single static instance, so every view reading Level.Instance sees and changes the
            /// same zoom state.
            /// </summary>
            private static readonly Level _level = new Level();

            public static Level Instance => _level;

            public void Reset()
            {
                _currentLevel = Default;
            }

            /// <summary>
            /// Zooming in is blocked only at the 5-minute level, the finest step.
            /// </summary>
            public bool CanEnlarge()
            {
                if (_currentLevel == Level_1)
                    return false;
                return true;
            }

            /// <summary>
            /// Zooming out is blocked only at the 3-hour level, the coarsest step.
            /// </summary>
            public bool CanShrink()
            {
                if (_currentLevel == Level_6)
                    return false;
                return true;
            }

            // zoom
            public int GetCurrentLevel()
            {
                return _currentLevel;
            }

            public int GetDefaultLevel()
            {
                return Default;
            }

            // zoom in
            public int GetEnlargeLevel()
            {
                // Moves one level finer and stores it, so a later GetCurrentLevel returns the new
                // value; at Level_1 the value stays unchanged.
                var level = _currentLevel;
                switch (_currentLevel)
                {
                    case Level_1:
                        level = Level_1;
                        break;
                    case Level_2:
                        level = Level_1;
                        break;
                    case Level_3:
                        level = Level_2;
                        break;
                    case Level_4:
                        level = Level_3;
                        break;
                    case Level_5:
                        level = Level_4;
                        break;
                    case Level_6:
                        level = Level_5;
                        break;
                }
                _currentLevel = level;
                return level;
            }

            // zoom out
            public int GetShrinkLevel()
            {
                // Mirrors GetEnlargeLevel one level coarser and also stores it, e.g. 3600 becomes
                // 7200; Level_6 stays unchanged.
                var level = _currentLevel;
                switch (_currentLevel)
                {
                    case Level_1:
                        level = Level_2;
                        break;
                    case Level_2:
                        level = Level_3;
                        break;
                    case Level_3:
                        level = Level_4;
                        break;
                    case Level_4:
                        level = Level_5;
                        break;
                    case Level_5:
                        level = Level_6;
                        break;
                    case Level_6:
                        level = Level_6;
                        break;
                }
                _currentLevel = level;
                return level;
            }
        }

        private DataSeriesLineChartControl ds = new DataSeriesLineChartControl();

        /// <summary>
        /// Is the child of myLineChart loaded
        /// </summary>
        private bool _hasLoaded = false;

        /// <summary>
        /// base time is 1970-1-1 : 00:00:00
        /// </summary>
        private DateTime _baseTime = new DateTime(1970, 1, 1);

        /// <summary>
        /// start time of chart
        /// </summary>
        private DateTime _startTime;

        /// <summary>
        /// end time of chart
        /// </summary>
        private DateTime _endTime;

        /// <summary>
        /// last searched points
        /// </summary>
        private List<TrackModel> _lastPoints = new List<TrackModel>(); 

        #endregion

        /// <summary>
        /// The event aggregator must be fetched before Subscribe, which uses it. The first window
        /// runs from today's midnight to the next midnight and is replaced on each search.
        /// </summary>
        public TrackMonitorView()
        {
            InitializeComponent();
            this._eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            _startTime = DateTime.Now.Date;
            _endTime = _startTime.AddDays(1);
            this.Subscribe();

            // draw line: speed curve
            ds.LineColor = Brushes.Blue;
            ds.LineThickness = 1d;
            // Axis setup waits for the chart's Loaded event, and the wheel handler sits on the
            // chart canvas rather than on the whole view.
            myLineChart.Loaded += MyLineChart_Loaded;
            myLineChart.SizeChanged += MyLineChart_SizeChanged;
            myLineChart.ChartCanvas.MouseWheel += MyLineChart_MouseWheel;

            UserPrivilegeManager.Instance.LoadUserRoleCompletedEvent += Instance_LoadUserRoleCompletedEvent;
        }

        void Instance_LoadUserRoleCompletedEvent(object sender, EventArgs e)
        {
            // Role loading may finish off the UI thread, so the visibility change is marshalled
            // onto it; the temperature element is shown only with the track.temperatureCurve
            // permission.
            DispatcherHelper.CheckBeginInvokeOnUI(
                () =>
                {
                    temperature.Visibility = UserPrivilegeManager.Instance.HasXmlPermission("track.temperatureCurve")? Visibility.Visible : Visibility.Collapsed;
                });
        }


        /// <summary>
        /// add event of chart ready
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyLineChart_Loaded(object sender, RoutedEventArgs e)
        {
            // draw axis only at first load
            if (_hasLoaded)
                return;
            // Loaded can fire again when the control re-enters the visual tree; the flag stops
            // later loads from resetting the axis to today's default window.
            _hasLoaded = true;

            this.RefreshChartAxis(_startTime, _endTime, null, Level.Instance.GetDefaultLevel());
        }

        #region RefreshChart Axis

        /// <summary>
        /// The x range comes from startTime and level: Xmin is seconds since 1970-01-01 and Xmax
        /// lies 24 ticks further, e.g. level 600 starting at 08:00 gives a window ending at 12:00.
        /// With points, the y maximum is the speed ceiling and its tick follows from it; with none,
        /// a fixed 0 to 200 scale in steps of 20 is used.
        /// </summary>
        private void RefreshChartAxis(DateTime startTime, DateTime endTime, List<TrackModel> points,
            int level = Level.Default)
        {
            //  x axis
            myLineChart.Xmin = (startTime - new DateTime(1970, 1, 1)).TotalSeconds;
            myLineChart.XTick = level;
            myLineChart.Xmax = myLineChart.Xmin + 24*myLineChart.XTick;

            // y axis
            if (points == null || points.Count == 0)
            {
                myLineChart.Ymax = 200;
                myLineChart.Ymin = 0;
                myLineChart.YTick = 20;
            }
            else
            {
                // For example, a top speed of 57 gives Ymax 60 and a tick of 10.
                myLineChart.Ymax = GetCeiling(points.Max(p => p.Speed));
                myLineChart.YTick = GetTick(myLineChart.Ymax);
            }
            myLineChart.RefreshChart();
        }

        /// <summary>
        /// Rounds up to the next multiple of 10 and adds a full step on exact multiples: 57 gives
        /// 60, 60 gives 70, 0 gives 10.
        /// </summary>
        private double GetCeiling(double v)
        {
            return ((int) (v/10) + 1)*10;
        }

        /// <summary>
        /// Picks the y tick from the axis maximum: up to 10 gives 2, up to 20 gives 5, up to 80
        /// gives 10, up to 120 gives 15, anything higher gives 20; e.g. 110 gives 15.
        /// </summary>
        private double GetTick(double v)
        {
            if (v <= 10)
                return 2;
            if (v <= 20)
                return 5;
            if (v <= 80)
                return 10;
            if (v <= 120)
                return 15;
            return 20;
        }

        private void MyLineChart_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only redraws with the current ranges; resizing leaves the time window and zoom level
            // as they are.
            myLineChart.RefreshChart();
        }

        #endregion

        /// <summary>
        /// MEF injects the view model here and it becomes the DataContext; OnLocateTrackPointInGrid
        /// later casts DataContext back to this type.
        /// </summary>
        [Import]
        private TrackMonitorViewModel Vm
        {
            set { DataContext = value; }
        }

        /// <summary>
        /// subscribe event listener
        /// </summary>
        private void Subscribe()
        {
            // locate point by double clicked path
            this._eventAggregator.GetEvent<LocateTrackPointInGridEvent>()
                .Subscribe(this.OnLocateTrackPointInGrid, ThreadOption.UIThread, true);

            // Speed Curve
            this._eventAggregator.GetEvent<SearchTrackEvent>().Subscribe(
                p =>
                {
                    // A new search replaces everything: the drawn line and its cache are cleared,
                    // the window becomes the searched range, and the zoom returns to the default
                    // level before the axis is sized.
                    myLineChart.ClearLine();
                    myLineChart.ClearLineCache();
                    _startTime = p.StartTime;
                    _endTime = p.EndTime;
                    this._lastPoints?.Clear();
                    // A separate copy is stored, and the click handler and later axis refreshes
                    // search and scale over it.
                    this._lastPoints = new List<TrackModel>(p.TrackDatas);
                    Level.Instance.Reset();

                    // firstly refresh chart axis, then add points. scale according to the maximum speed.
                    this.RefreshChartAxis(_startTime, _endTime, p.TrackDatas);
                    
                    // Points are plotted in list order, and any of them may slide the window
                    // forward, so the axis must already be set from the search start.
                    p.TrackDatas.ForEach(AddPointToChart);
                }, ThreadOption.UIThread, true);

            // Clears the stored points and the drawn line but leaves the axes and zoom level
            // unchanged.
            this._eventAggregator.GetEvent<ClearSpeedCurveEvent>().Subscribe(p =>
            {
                this._lastPoints?.Clear();
                myLineChart.ClearLine();
                myLineChart.ClearLineCache();
            }, ThreadOption.UIThread, true);
            // Keeps the monitor area at least 270 high, so 200 becomes 270. This subscription
            // omits keepSubscriberReferenceAlive, so Prism holds it through a weak reference,
            // unlike the other three.
            this._eventAggregator.GetEvent<RefreshMonitorAreaEvent>().Subscribe(p =>
            {
                monitor.Height = p < 270 ? 270 : p;
                monitor.UpdateLayout();
            }, ThreadOption.UIThread);
        }

        /// <summary>
        /// locate certain point in data grid
        /// </summary>
        /// <param name="trackDataIndex"></param>
        private void OnLocateTrackPointInGrid(int trackDataIndex)
        {
            // Indexes outside the grid's current items are ignored; with an empty grid, Count - 1
            // is -1, so every index returns here.
            if (trackDataIndex < 0 || trackDataIndex > trackGrid.Items.Count - 1)
                return;

            // focus data grid
            trackGrid.Focus();

            // focus item in data grid
            ((TrackMonitorViewModel)DataContext).IsAutoPlayTrace = true;
            // ScrollIntoView needs the item object, so it is taken from Items at the same index
            // that was just selected.
            trackGrid.SelectedIndex = trackDataIndex;
            trackGrid.ScrollIntoView(trackGrid.Items[trackDataIndex]);
        }
        #region Speed Curve

        /// <summary>
        /// add point to chart
        /// </summary>
        /// <param name="pt"></param>
        private void AddPointToChart(TrackModel pt)
        {
            // x uses the same 1970-01-01 seconds scale as the axis, which the click handler
            // reverses to find the point. The tooltip shows the GPS time and Spd, and a non-empty
            // AlarmInfo flags the point.
            double x = (pt.GpsTime - _baseTime).TotalSeconds;
            double y = pt.Speed;
            string content = string.Format("{0}:{1:yyyy-MM-dd HH:mm:ss}\r\n{2}{3}",ResourceHelper.FindKey("Time"), pt.GpsTime, ResourceHelper.FindKey("VehicleTooltipSpeed"), pt.Spd);
            myLineChart.UpdateCurrentPoint(new Point(x, y), pt.GpsTime, content, !string.IsNullOrEmpty(pt.AlarmInfo));
            // scroll chart data when x out of range.
            if (x > myLineChart.Xmax)
            {
                //  start time of scrolled scale
                var startTime = _baseTime.AddSeconds(12 * myLineChart.XTick + myLineChart.Xmin);
                //  end time of scale
                var endTime = this.GetScrolledEndTime(startTime);
                // Past Xmax the window slides by half its width, starting 12 ticks after Xmin;
                // e.g. at 3600 a window of 00:00 to 24:00 moves to start at 12:00. If that would
                // pass the searched end, the window is pinned to end at _endTime and start 24
                // ticks before it.
                if (endTime > _endTime)
                {
                    endTime = _endTime;
                    startTime = _endTime.AddSeconds(-24 * myLineChart.XTick);
                }
                // Keeps the current zoom level and rescales y over all stored points, not only
                // those in view.
                this.RefreshChartAxis(startTime, endTime, this._lastPoints,Level.Instance.GetCurrentLevel());
            }
        }
        #endregion

        #region mouse event

        /// <summary>
        /// mouse event of chart zoom
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyLineChart_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A Delta above zero zooms in one level and anything else zooms out; at either limit
            // the wheel does nothing. The level changes before the window is computed, so
            // GetScrolledEndTime reads the new level.
            var mousePoint = myLineChart.GetMousePosition();

            if (e.Delta > 0)
            {
                // zoom in
                if (!Level.Instance.CanEnlarge())
                    return;

                int level = Level.Instance.GetEnlargeLevel();
                // get point time on mouse position
                var startTime = this.GetScrolledStartTimeFromMousePosition(mousePoint,level);
                var endTime = this.GetScrolledEndTime(startTime);
                this.RefreshChartAxis(startTime, endTime,this._lastPoints, level);
                return;
            }

            //  zoom out
            if (Level.Instance.CanShrink())
            {
                var level = Level.Instance.GetShrinkLevel();
                var startTime = this.GetScrolledStartTimeFromMousePosition(mousePoint, level);
                var endTime = this.GetScrolledEndTime(startTime);

                this.RefreshChartAxis(startTime, endTime,this._lastPoints, level);
            }
        }

        /// <summary>
        /// calculate start time from mouse position
        /// </summary>
        /// <param name="position">mouse position</param>
        /// <param name="level">time interval level</param>
        /// <returns></returns>
        private DateTime GetScrolledStartTimeFromMousePosition(Point position,int level)
        {
            // Keeps the cursor's time near the same tick column. That time is rounded down to the
            // new level and moved back by the whole columns left of the cursor. With width 480, X
            // 130 over 08:00 to 12:00 is 09:05; at level 300 that gives 6 steps and a start of
            // 08:35.
            var startTime = _startTime;

            // chart width
            var width = this.myLineChart.GetChartWidth();
            //  current time of mouse position (seconds)
            var currentTime = this._baseTime.AddSeconds(myLineChart.Xmin + position.X * (myLineChart.Xmax - myLineChart.Xmin) / width);
            // under step time
            currentTime = FormatTimeByLevel(currentTime,level);
            // calculate steps from leftmost to mouse position by step distance(width/24)
            var steps = Math.Floor(position.X / (width / 24));
            startTime = currentTime.AddSeconds(-steps*level);

            // startTime must >= original start time
            startTime = startTime < _startTime ? _startTime : startTime;

            // The result is never earlier than the searched start time.
            return startTime;
        }

        /// <summary>
        /// time interval(5min,10min,30min,1h,2h,3h) must be divided by 1h
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        private DateTime FormatTimeByLevel(DateTime dt, int level)
        {
            // Truncates to the hour, then for the minute levels adds back whole 5, 10 or 30 minute
            // blocks, e.g. 14:37 at 600 becomes 14:30. The hour levels stay on the hour, so 14:37
            // at 7200 gives 14:00; seconds are dropped in every case.
            var baseTime = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, 0,0);
            if (level == 5 * 60)
                baseTime = baseTime.AddMinutes(dt.Minute / 5 * 5);
            if (level == 10 * 60)
                baseTime = baseTime.AddMinutes(dt.Minute / 10 * 10);
            if (level == 30 * 60)
                baseTime = baseTime.AddMinutes(dt.Minute / 30 * 30);
            return baseTime;
        }

        /// <summary>
        /// calculate end time from start time and level
        /// </summary>
        /// <param name="startTime"></param>
        /// <returns></returns>
        private DateTime GetScrolledEndTime(DateTime startTime)
        {
            // Spans 24 ticks of the shared current level, matching the Xmax that RefreshChartAxis
            // computes.
            return startTime.AddSeconds(24 * Level.Instance.GetCurrentLevel());
        }

        /// <summary>
        /// mouse click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyLineChart_OnClick(object sender, RoutedEventArgs e)
        {
            // Only clicks whose original source is a Point are handled; its X is in chart seconds
            // and is turned back into a time.
            switch (e.OriginalSource)
            {
                case Point p:
                    // Show track info
                    var recordTime = this._baseTime.AddSeconds(p.X);
                    // The match needs GpsTime to equal that time exactly; the first equal point
                    // wins, and its list index is also used as the grid row index.
                    var index = this._lastPoints.FindIndex(r => r.GpsTime.Equals(recordTime));
                    if (index != -1)
                    {
                        this.OnLocateTrackPointInGrid(index);
                        // The grid row is selected first, then SelectTrackPointEvent publishes the
                        // found point.
                        this._eventAggregator.GetEvent<SelectTrackPointEvent>().Publish(this._lastPoints[index]);
                    }
                    break;
            }
        }

        /// <summary>
        /// Resolved once in the constructor from the service locator and used for every
        /// subscription and publish in this view.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        #endregion
    }
}
