/*
 * Plays live video for a device channel and lays a calibration dialog over it. On load, the window
 * starts playback through playCtl, picks a dialog type from the calibration type, matches the
 * dialog's size and position to its own, and shows it modally. Moving the dialog moves the player
 * with it, and closing the dialog stops playback and closes the player. A 360 calibration view
 * model can switch the playing channel, and a GetLastScreenEvent brings both windows to the front.
 */
using NewClientWpf.Modules.Device.ViewModel.AiParamConfig;
using NewClientWpf.PubStubEvents;
using Prism.Events;

using System.Windows;

namespace NewClientWpf.Modules.Device.View.AiParamConfig
{
    /// <summary>
    /// PlayView.xaml 的交互逻辑
    /// </summary>
    public partial class PlayView : Window
    {
        string devid;
        int channel;
        CalibrationType calibrationType;
        IEventAggregator _eventAggregator;
        public PlayView(string devId, int channel, CalibrationType type)
        {
            InitializeComponent();

            this.devid = devId;
            this.channel = channel;
            this.calibrationType = type;

            // Removing each handler before adding it keeps exactly one copy attached.
            this.Loaded -= PlayerView_Loaded;
            this.Loaded += PlayerView_Loaded;

            this.Activated -= PlayView_Activated;
            this.Activated += PlayView_Activated;

            _eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();
            _eventAggregator.GetEvent<GetLastScreenEvent>().Subscribe(ShellActive);
        }

        /// <summary>
        /// The bool argument is not used. The player is activated first and the dialog second, so
        /// the dialog ends up in front. Any exception is ignored.
        /// </summary>
        private void ShellActive(bool active)
        {
            try
            {
                if (win != null)
                {
                    this.Activate();
                    win.Activate();
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Whenever the player gains focus, focus moves on to the dialog so the video never covers
        /// it.
        /// </summary>
        private void PlayView_Activated(object sender, System.EventArgs e)
        {
            if (win != null)
            {
                win.Activate();
            }
        }

        /// <summary>
        /// The calibration dialog starts as null and is created on first load. It stays null for a
        /// type with no matching case, and then the video plays with no dialog.
        /// </summary>
        System.Windows.Window win;
        Calibration360ViewModel Calibr360VM;
        private void PlayerView_Loaded(object sender, RoutedEventArgs e)
        {
            // Playback starts before the dialog opens, because ShowDialog does not return until
            // the dialog is closed.
            playCtl.StartPlay(devid, channel);

            if (win == null)
            {
                switch (calibrationType)
                {
                    case CalibrationType.ADAS:
                        win = new AdasCalibrationView(devid);
                        break;
                    case CalibrationType.DSM:
                        win = new DsmCalibrationView(devid);
                        break;
                    case CalibrationType.BSD_rb:
                    case CalibrationType.BSD_rf:
                    case CalibrationType.BSD_lb:
                    case CalibrationType.BSD_lf:
                        win = new BsdCalibrationView(devid, channel, calibrationType);
                        break;
                    case CalibrationType.AisleOvercrowding:
                        win = new AisleOvercrowdingCalibrationView(devid);
                        break;
                    case CalibrationType.FishBSD_l:
                    case CalibrationType.FishBSD_r:
                    case CalibrationType.FishBSD_f:
                    case CalibrationType.FishBSD_b:
                        win = new FishBsdCalibrationView(devid, channel, calibrationType);
                        break;
                    case CalibrationType.FootPosition_lf:
                    case CalibrationType.FootPosition_rf:
                    case CalibrationType.FootPosition_lb:
                    case CalibrationType.FootPosition_rb:
                        win = new FootPositionCalibrationView(devid, channel, calibrationType);
                        break;
                    case CalibrationType.Legs:
                        win = new LegsCalibrationView(devid, channel, calibrationType);
                        break;
                    case CalibrationType.ThreeSixZero:
                        win = new Calibration360View(devid, channel, calibrationType);
                        // The view model is taken from the view's DataContext only so its
                        // channel-change event can be hooked up.
                        Calibr360VM = (Calibration360ViewModel)((Calibration360View)win).DataContext;
                        Calibr360VM.OnPlayChanel += PlayChannel;
                        break;
                    default:
                        break;
                }

                if (win == null)
                { return; }

                win.Closed -= View_Closed;
                win.Closed += View_Closed;
                // Copying the player's bounds makes the dialog lie exactly on top of the video.
                win.Width = this.Width;
                win.Height = this.Height;
                win.Left = this.Left;
                win.Top = this.Top;
                win.LocationChanged += View_LocationChanged;
                // This call blocks until the dialog closes, and View_Closed runs on that close.
                win.ShowDialog();
            }
            else
            {
                win.ShowDialog();
            }

        }

        /// <summary>
        /// Playback restarts on the new channel, but the stored channel field keeps its old value.
        /// </summary>
        private void PlayChannel(int channel)
        {
            playCtl.StopPlay();
            playCtl.StartPlay(devid, channel);

        }

        private void View_Closed(object sender, System.EventArgs e)
        {
            this.playCtl.StopPlay();
            this.Close();
        }

        /// <summary>
        /// Only Left and Top follow the dialog. A later resize of the dialog is not copied to the
        /// player.
        /// </summary>
        private void View_LocationChanged(object sender, System.EventArgs e)
        {
            Window parentForm = (Window)sender;
            this.Left = parentForm.Left;
            this.Top = parentForm.Top;
        }
    }
}
