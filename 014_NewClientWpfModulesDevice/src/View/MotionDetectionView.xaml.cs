using System.Linq;
using System.Windows.Controls.Primitives;
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// Motion detection of a channel: enable, sensitivity and the 22 x 18 detection grid over a
    /// snapshot. Checking a cell sets its mask bit (SetGridCellCommand with the cell index, row by
    /// row), unchecking clears it. ClearGridCellEvent unchecks every cell; CloseMotionDetectionWindowEvent
    /// closes the window.
    /// </summary>
    public partial class MotionDetectionView : BaseDialog
    {
        private const int GridColumns = 22;
        private const int GridRows = 18;

        private readonly IEventAggregator _eventAggregator;
        private readonly SubscriptionToken _closeToken;
        private readonly SubscriptionToken _clearToken;
        private bool _clearing;

        public MotionDetectionView()
        {
            InitializeComponent();
            for (int i = 0; i < GridColumns * GridRows; i++)
            {
                var cell = new ToggleButton { Tag = i, Opacity = 0.4 };
                cell.Checked += (s, e) => Vm?.SetGridCellCommand.Execute((int?)(int)((ToggleButton)s).Tag);
                cell.Unchecked += (s, e) =>
                {
                    if (!_clearing)
                    {
                        Vm?.ResetGridCellCommand.Execute((int?)(int)((ToggleButton)s).Tag);
                    }
                };
                cells.Children.Add(cell);
            }
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _closeToken = _eventAggregator.GetEvent<CloseMotionDetectionWindowEvent>().Subscribe(p => Close(), ThreadOption.UIThread, true);
            _clearToken = _eventAggregator.GetEvent<ClearGridCellEvent>().Subscribe(p =>
            {
                _clearing = true;
                cells.Children.OfType<ToggleButton>().ToList().ForEach(c => c.IsChecked = false);
                _clearing = false;
            }, ThreadOption.UIThread, true);
            Closed += (s, e) =>
            {
                _eventAggregator.GetEvent<CloseMotionDetectionWindowEvent>().Unsubscribe(_closeToken);
                _eventAggregator.GetEvent<ClearGridCellEvent>().Unsubscribe(_clearToken);
            };
        }

        private MotionDetectionViewModel Vm => DataContext as MotionDetectionViewModel;
    }
}
