/*
 * Hosts a WinForms playback control (playView) for recorded video inside this WPF view, sizes it
 * to a chosen aspect-ratio mode, and tracks which player is selected. The MEF-imported
 * RecordViewModel becomes the DataContext and receives the play control and loading gif. The
 * PlayerIndex and IsSelect setters push their values to both the control and the view model. The
 * size mode is read from the RECCONFIG/RecordVideoLayoutMode setting on load and on resize, or
 * comes from RecordCmdEvent messages, and every applied resize writes the mode back. Clicks raise
 * OnSelect/OnFullScreen for the owning container, and hovering the progress slider shows a clock
 * time derived from the view model's BeginTimeStr.
 */
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Media;
using CommonServiceLocator;
using static NewClientWpf.Apis.MediaNetLIB;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.Enums;
using NewClientWpf.Modules.Record.ViewModel;
using NewClientWpf.Modules.Record.WinformCtl;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;

namespace NewClientWpf.Modules.Record.View
{
    /// <summary>
    /// RecordView.xaml 的交互逻辑
    /// </summary>
    public partial class RecordView : UserControl
    {
        IEventAggregator iEventAggregator;
        private IAppSettingService _appSettingService;
        public Action<RecordView> OnSelect;
        public Action<RecordView> OnFullScreen;

        private int _PlayerIndex;
        public int PlayerIndex
        {
            get { return _PlayerIndex; }
            set
            {
                _PlayerIndex = value;
                // Besides the index, the setter wires the control's restart callbacks to the view
                // model's RestartPaly/RestartDatPaly.
                CurrPlayCtl.Index = value;
                CurrPlayCtl.OnStartPlay = OnStartPlay;
                CurrPlayCtl.OnStartDatPlay = OnStartDatPlay;
                // The index reaches the view model only if Vm has already been imported; set
                // PlayerIndex after import for it to propagate.
                if (this.DataContext != null)
                {
                    ((RecordViewModel)this.DataContext).PlayerIndex = value;
                }
            }
        }

        private void OnStartPlay(GPSFile_S file)
        {
            ((RecordViewModel)this.DataContext).RestartPaly(file);
        }

        private void OnStartDatPlay(GPSFileDat_S file)
        {
            ((RecordViewModel)this.DataContext).RestartDatPaly(file);
        }

        public PlayCtl CurrPlayCtl
        {
            get
            {
                return playView;
            }
        }

        private bool _IsSelect;
        public bool IsSelect
        {
            get { return _IsSelect; }
            set
            {
                _IsSelect = value;
                playView.IsSelected = value;
                RefreshBorder(value);
                if (this.DataContext != null)
                {
                    ((RecordViewModel)this.DataContext).IsSelected = value;
                }
            }
        }

        public void Refresh()
        {
            RefreshBorder(IsSelect);
        }

        private void RefreshBorder(bool isSelect)
        {
            // Selected views get an opaque red border; otherwise the themed WindowBorderBrush
            // resource is used.
            this.bordTitle.BorderBrush = isSelect ? new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xFF, 0xFF, 0, 0)) : ResourceHelper.GetResource("WindowBorderBrush") as SolidColorBrush;
        }

        public string PlayFileName { get; set; }

        [Import]
        RecordViewModel Vm
        {
            set
            {
                // DataContext is set first because the callbacks and IsSelect/PlayerIndex setters
                // cast it to RecordViewModel.
                this.DataContext = value;
                value.CurrPlayCtl = this.playView;
                value.LoadingGif = this.loadingGif;
            }
        }


        public RecordView()
        {
            InitializeComponent();
            // MsgSubscribe must run before SetVoice, since it assigns iEventAggregator, which
            // SetVoice publishes through.
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            MsgSubscribe();
            // Publishes an initial voice value of 50 (5 × 10).
            SetVoice(5);

            this.Loaded += RecordView_Loaded;
            this.SizeChanged += RecordView_SizeChanged;
            this.loadingGif.Visibility = Visibility.Hidden;
        }



        private void RecordView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Each size change queues its own update that runs DoUpdateSize on the UI thread about
            // 20 ms later.
            Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.Sleep(20);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    DoUpdateSize();
                });
            });

        }

        public void DoUpdateSize()
        {
            int size = 0;
            try
            {
                // The default "1" matches no branch below, so with no stored setting nothing is
                // resized; unparseable text makes TryParse yield 0, which selects Full.
                int.TryParse(_appSettingService.GetAppSetting("RECCONFIG", "RecordVideoLayoutMode", "1"), out size); //视频显示比例
            }
            catch (Exception)
            {
                size = 0;
            }
            // Only 0, 4 and 16 are recognised, the same codes UpdateSize stores.
            if (size == 0)
                UpdateSize(VideoScale.Full);
            else if (size == 4)
                UpdateSize(VideoScale.FourToThree);
            else if (size == 16)
                UpdateSize(VideoScale.SixteenToNine);
        }

        private void RecordView_Loaded(object sender, RoutedEventArgs e)
        {
            DoUpdateSize();
        }

        private void MsgSubscribe()
        {
            iEventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            iEventAggregator.GetEvent<RecordCmdEvent>().Subscribe((data) =>
            {
                switch (data.Cmd)
                {
                    case VideoCmdEnum.VedioFull:
                        UpdateSize(VideoScale.Full);
                        break;
                    case VideoCmdEnum.VedioFourToThree:
                        UpdateSize(VideoScale.FourToThree);
                        break;
                    case VideoCmdEnum.VedioSixteenToNine:
                        UpdateSize(VideoScale.SixteenToNine);
                        break;
                }
            });
        }

        private void UpdateSize(VideoScale type)
        {
            // Does nothing before layout gives the view a width, so an early Loaded or resize is a
            // no-op.
            if (this.ActualWidth == 0) return;
            double newWidth = 0, newHeight = 0;
            // The fit below compares gdPlay's ratio to the target: a wider area keeps the full
            // height, a narrower one keeps the full width.
            double mainAspectRatio = (gdPlay.ActualWidth) / (gdPlay.ActualHeight);
            // recScale is the code persisted at the end: 0 full, 4 for 4:3, 16 for 16:9.
            int recScale = 1;
            switch (type)
            {
                case VideoScale.Full:
                    {
                        recScale = 0;
                        newWidth = gdPlay.ActualWidth;
                        newHeight = gdPlay.ActualHeight;
                        break;
                    }
                case VideoScale.SixteenToNine: //16:9
                    {
                        recScale = 16;
                        // Example: gdPlay 1000×400 (ratio 2.5 > 1.78) gives height 400, width
                        // 711.1; 800×600 (ratio 1.33) gives width 800, height 450.
                        if (mainAspectRatio > 16.0 / 9.0)
                        {
                            newHeight = (gdPlay.ActualHeight);
                            newWidth = newHeight * 16 / 9;
                        }
                        else
                        {
                            newWidth = gdPlay.ActualWidth;
                            newHeight = gdPlay.ActualWidth * 9 / 16;
                        }
                        break;
                    }
                case VideoScale.FourToThree:
                    {
                        recScale = 4;
                        if (mainAspectRatio > 4.0 / 3.0)
                        {
                            newHeight = (gdPlay.ActualHeight);
                            newWidth = newHeight * 4 / 3;
                        }
                        else
                        {
                            newWidth = gdPlay.ActualWidth;
                            newHeight = gdPlay.ActualWidth * 3 / 4;
                        }
                        break;
                    }
            }
            Graphics Graphics = SystemDpiHelper.GetSystemDpi();
            // Converts WPF units (1/96 inch) to pixels for the WinForms control; at 144 DPI the
            // scale is 1.5, so a width of 711.1 becomes 1067.
            double xScale = Graphics.DpiX * 1.0 / 96;
            double yScale = Graphics.DpiY * 1.0 / 96;
            this.playView.Width = Convert.ToInt32(Math.Round(newWidth * xScale, 0));
            this.playView.Height = Convert.ToInt32(Math.Round(newHeight * yScale, 0));

            // Persisting here lets a mode chosen by command be reapplied by later resizes and on
            // the next load.
            _appSettingService.SetAppSetting("RECCONFIG", "RecordVideoLayoutMode", recScale.ToString());
        }

        private void SetVoice(int num)
        {
            DataObj obj = new DataObj() { Module = (int)DataModule.RecordPlay, Code = (int)DataCode.VoiceFor, CodeValue = num * 10 };
            iEventAggregator.GetEvent<DataEvent>().Publish(obj);
        }

        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OnSelect?.Invoke(this);
            // OnSelect is invoked before this view marks itself selected.
            IsSelect = true;
            if (e.ClickCount == 2)
                OnFullScreen?.Invoke(this);
        }

        /// <summary>
        /// The hosted WinForms control raises its own mouse events, handled here separately from
        /// the WPF handler above.
        /// </summary>
        private void playView_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OnSelect?.Invoke(this);
            IsSelect = true;
        }

        private void playView_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A double-click on the control raises OnFullScreen without OnSelect, unlike the WPF
            // double-click path.
            IsSelect = true;
            OnFullScreen?.Invoke(this);
        }

        DateTime dtPlayVal;
        private void SliderJd_MouseEnterMove(object sender, MouseEventArgs e)
        {
            var P = e.GetPosition(sliderJd).X;

            // The cursor's fraction of the slider width is scaled by the range, not offset by
            // Minimum. Example: cursor at 150 of 300 with range 0..3,600,000 gives 1,800,000.
            var value = P / sliderJd.ActualWidth * (sliderJd.Maximum - sliderJd.Minimum);

            dtPlayVal = Convert.ToDateTime(((RecordViewModel)this.DataContext).BeginTimeStr);
            // The value is treated as milliseconds: 1,800,000 / 1000 = 1800 s, so the label shows
            // the start time plus 30 minutes.
            dtPlayVal = dtPlayVal.AddSeconds(Convert.ToInt32(value / 1000));
            txtPro.Text = dtPlayVal.ToString("HH:mm:ss");
            // Places the label 30 units left of the cursor, clamped to at least 0 and at most 50
            // units short of the right edge.
            double xoldVal = Math.Max(0, P - 30);
            xoldVal = Math.Min(xoldVal, sliderJd.ActualWidth - 50);
            txtPro.Margin = new Thickness(xoldVal, -22, 0, 0);
        }

        private void SliderJd_MouseLeave(object sender, MouseEventArgs e)
        {
            // Clearing the text leaves the time label empty once the pointer leaves the slider.
            txtPro.Text = string.Empty;
        }
    }
}
