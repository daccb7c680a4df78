/*
 * Hosts the four fence query tabs (circle, rectangle, polygon and line) as MEF-imported child view
 * models inside a dialog. Setting DevId forwards the device id to every child. OnLoaded clears
 * each child's HasLoadData and then loads the circle tab, so each tab resets its search id and
 * flags the first time it is shown after the dialog loads. Switching tabs calls LoadData on the
 * tab at the selected index.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using Prism.Commands;
using Prism.Events;
using System.Windows;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Infrastructure.Interfaces;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// 查询区域和线
    /// </summary>
    [Export]
    public class QueryAreasAndLinesViewModel : BaseDialogViewModel
    {
        private readonly INetworkService _networkService;

        #region Properties

        private string _DevId;
        public string DevId
        {
            get { return _DevId; }
            // All four imports must already be set when this runs, because each child is written
            // to directly. The setter raises no change notification.
            set
            {
                _DevId = value;
                CircleQueryVm.DevId = _DevId;
                LineQueryVm.DevId = _DevId;
                PolygonQueryVm.DevId = _DevId;
                RectangleQueryVm.DevId = _DevId;
            }
        }

        #endregion

        #region Command

        public ICommand SelectChangeCommand { get; private set; }

        #endregion

        [ImportingConstructor]
        public QueryAreasAndLinesViewModel(INetworkService networkService)
        {
            _networkService = networkService;
            SelectChangeCommand = new DelegateCommand<object>(ItemSelectChange);
        }


        /// <summary>
        /// index must be a boxed int, because the unboxing cast accepts no other type. The values
        /// map as 0 circle, 1 rectangle, 2 polygon and 3 line; any other value does nothing.
        /// </summary>
        private void ItemSelectChange(object index)
        {
            int curIndex = (int)index;
            switch (curIndex)
            {
                case 0:
                    CircleQueryVm.LoadData();
                    break;
                case 1:
                    RectangleQueryVm.LoadData();
                    break;
                case 2:
                    PolygonQueryVm.LoadData();
                    break;
                case 3:
                    LineQueryVm.LoadData();
                    break;
            }
        }

        /// <summary>
        /// 圆
        /// </summary>
        [Import]
        public CircleQueryViewModel CircleQueryVm { get; set; }

        /// <summary>
        /// 线
        /// </summary>
        [Import]
        public LineQueryViewModel LineQueryVm { get; set; }


        /// <summary>
        /// 多边形
        /// </summary>
        [Import]
        public PolygonQueryViewModel PolygonQueryVm { get; set; }

        /// <summary>
        /// 矩形
        /// </summary>
        [Import]
        public RectangleQueryViewModel RectangleQueryVm { get; set; }

        /// <summary>
        /// Clears the loaded state of all four tabs, then loads only the circle tab at index 0; the
        /// other tabs load when SelectChangeCommand selects them.
        /// </summary>
        public override void OnLoaded()
        {
            CircleQueryVm.HasLoadData = false;
            LineQueryVm.HasLoadData = false;
            PolygonQueryVm.HasLoadData = false;
            RectangleQueryVm.HasLoadData = false;
            CircleQueryVm.LoadData();
        }

        /// <summary>
        /// Returns true when the marker type equals either the track map type or the polyline
        /// global type.
        /// </summary>
        private bool IsLine(int markerType)
        {
            return markerType == (int)GpsMapMarkTypes.GMTT_Track || markerType == (byte)GlobalMarkerType.Polyline;
        }
    }
}
