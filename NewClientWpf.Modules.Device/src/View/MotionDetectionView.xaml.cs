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
    /// Motion detection of a channel: enable, sensitivity and the detection grid over a snapshot.
    /// Checking a cell sets its mask bit (SetGridCellCommand with the cell number, from 1, row by
    /// row), unchecking clears it; the mask read from the device checks its cells.
    /// ClearGridCellEvent unchecks every cell; CloseMotionDetectionWindowEvent closes the window.
    /// </summary>
    public partial class MotionDetectionView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly SubscriptionToken _closeToken;
        private readonly SubscriptionToken _clearToken;

        public MotionDetectionView()
        {
            InitializeComponent();
            for (int i = 1; i <= MotionDetectionViewModel.GridColumns * MotionDetectionViewModel.GridRows; i++)
            {
                var cell = new ToggleButton { Tag = i, Opacity = 0.4 };
                cell.Checked += (s, e) => Vm?.SetGridCellCommand.Execute((int?)(int)((ToggleButton)s).Tag);
                cell.Unchecked += (s, e) => Vm?.ResetGridCellCommand.Execute((int?)(int)((ToggleButton)s).Tag);
                cells.Children.Add(cell);
            }
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _closeToken = _eventAggregator.GetEvent<CloseMotionDetectionWindowEvent>().Subscribe(p => Close(), ThreadOption.UIThread, true);
            _clearToken = _eventAggregator.GetEvent<ClearGridCellEvent>().Subscribe(p =>
                cells.Children.OfType<ToggleButton>().ToList().ForEach(c => c.IsChecked = false), ThreadOption.UIThread, true);
            DataContextChanged += (s, e) => Vm.PropertyChanged += (o, a) =>
            {
                if (a.PropertyName == nameof(MotionDetectionViewModel.CurrentData))
                {
                    cells.Children.OfType<ToggleButton>().ToList().ForEach(c =>
                        c.IsChecked = MotionDetectionViewModel.IsGridCellSet(Vm.CurrentData.MotionMask, (int)c.Tag));
                }
            };
            Closed += (s, e) =>
            {
                _eventAggregator.GetEvent<CloseMotionDetectionWindowEvent>().Unsubscribe(_closeToken);
                _eventAggregator.GetEvent<ClearGridCellEvent>().Unsubscribe(_clearToken);
            };
        }

        private MotionDetectionViewModel Vm => DataContext as MotionDetectionViewModel;
    }
}
