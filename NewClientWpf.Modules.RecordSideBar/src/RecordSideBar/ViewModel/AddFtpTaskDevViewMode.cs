/*
 * A view model for the add-FTP-task dialog. It holds the chosen channel, the audio/video, stream
 * and storage combo indexes, three network flags that default to true, a licence plate, a time
 * range that defaults to the whole current day, and an alarm-type bit mask. SaveCommand rejects a
 * range whose start is after its end by publishing a ShowTipEvent; otherwise it hands this object
 * to OnSave and hides the alarm window. AlarmCommand shows an AlarmTypeView modally and, when it
 * is confirmed, turns the selected alarm indexes into the lluAlarm mask and its binary text
 * AlarmMark.
 */
using CommonServiceLocator;
using NewClientWpf.Controls.UserControls;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.MyWindow;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel.Composition;

namespace NewClientWpf.Modules.RecordSideBar.ViewModel
{
    [Export]
    public class AddFtpTaskDevViewMode : ObservableBase
    {
        /// <summary>
        /// Receives this view model and is called only when BeginTime is not after EndTime.
        /// </summary>
        public Action<AddFtpTaskDevViewMode> OnSave;
        /// <summary>
        /// 全局
        /// </summary>
        private IEventAggregator _eventAggregator;

        [ImportingConstructor]
        public AddFtpTaskDevViewMode(IEventAggregator iEventAggregator)
        {
            CommonHelper.IsOnwerMap = false;
            // Each view model makes its own AlarmTypeView and reuses it, since that view hides
            // instead of closing.
            if(atv==null)
                atv = new AlarmTypeView();
            _eventAggregator = iEventAggregator;
            // Formatting the current time down to the day and parsing it back gives today's
            // 00:00:00; the next line gives 23:59:59 of the same day.
            BeginTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 00:00:00"));
            EndTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:59:59"));
            SaveCommand = new DelegateCommand(() =>
            {
                // The comparison is strict, so equal begin and end times are accepted.
                if (BeginTime > EndTime)
                {
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                    {
                        Message = ResourceHelper.FindKey("RecordLTimeError")
                    });
                    return;
                }
                OnSave?.Invoke(this);
                atv.Hide();
            });

            // Hooks the confirm handler to the alarm view's view model, then shows that view
            // modally.
            AlarmCommand = new DelegateCommand(() => 
            {
                ((StandardOptionViewModel)atv.DataContext).OnConfirm += new Action<StandardOptionViewModel>((StandardOptionViewModel a) => 
                {
                    // Builds the mask only when at least one alarm type is selected.
                    if (a.LsSlectAlermType != null && a.LsSlectAlermType.Count > 0)
                    {
                        ulong lluType = 0;
                        // Bit i is set only if i is in the selection, so selected indexes at or
                        // above AlarmBitCount are ignored.
                        for (int i = 0; i < StandardOptionViewModel.AlarmBitCount; i++)
                        {
                            ulong lluMask = 0;
                            lluMask = 1UL << i;
                            // For a selection of 0 and 2, bits 0 and 2 are set, giving 5.
                            if (a.LsSlectAlermType.Exists(x => x == i))
                            { lluType |= lluMask; }
                        }
                        this.lluAlarm = lluType;
                        // The same mask as binary text; a mask of 5 becomes "101".
                        this.AlarmMark =  Convert.ToString((long)lluType, 2);
                    }
                    else
                    {
                        // An empty selection clears the text.
                        this.AlarmMark = "";
                    }
                });
                atv.ShowDialog();
            });
        }
        public ICommand SaveCommand { get; private set; }
        public ICommand AlarmCommand { get; private set; }

        private int _ChanSelectIndex;

        /// <summary>
        /// Bound in AddFtpTaskDevView to the channel combo box, so 0 means the item labelled
        /// channel 1.
        /// </summary>
        public int ChanSelectIndex
        {
            get { return _ChanSelectIndex; }
            set
            {
                Set(() => this.ChanSelectIndex, ref _ChanSelectIndex, value);
            }
        }
        private int _CbxAudioVideoIndex;

        /// <summary>
        /// Each index raises change notification through Set, which lets bound combo boxes follow
        /// it.
        /// </summary>
        public int CbxAudioVideoIndex
        {
            get { return _CbxAudioVideoIndex; }
            set
            {
                Set(() => this.CbxAudioVideoIndex, ref _CbxAudioVideoIndex, value);
            }
        }

        private int _CbxStreamIndex;

        public int CbxStreamIndex
        {
            get { return _CbxStreamIndex; }
            set
            {
                Set(() => this.CbxStreamIndex, ref _CbxStreamIndex, value);
            }
        }

        private int _CbxStoreIndex;

        public int CbxStoreIndex
        {
            get { return _CbxStoreIndex; }
            set
            {
                Set(() => this.CbxStoreIndex, ref _CbxStoreIndex, value);
            }
        }

        /// <summary>
        /// Starts true through its backing field, as do ChkLan and Chk3_4G.
        /// </summary>
        public bool ChkWifi
        {
            get { return _ChkWifi; }
            set
            {
                Set(() => this.ChkWifi, ref _ChkWifi, value);
            }
        }
        public bool ChkLan
        {
            get { return _ChkLan; }
            set
            {
                Set(() => this.ChkLan, ref _ChkLan, value);
            }
        }
        public bool Chk3_4G
        {
            get { return _Chk3_4G; }
            set
            {
                Set(() => this.Chk3_4G, ref _Chk3_4G, value);
            }
        }

        private int _NetSelect;



        private bool _ChkWifi = true;
        private bool _ChkLan = true;
        private bool _Chk3_4G = true;

        private string _DevLicensePlate;


        public string DevLicensePlate
        {
            get { return _DevLicensePlate; }
            set
            {
                Set(() => this.DevLicensePlate, ref _DevLicensePlate, value);
            }
        }

        public string Alerm;
        private DateTime _beginTime;
        private DateTime _endTime;
        private string _AlarmMark = "";

        /// <summary>
        /// Compared with EndTime when saving; the two values are not kept in order while they are
        /// edited.
        /// </summary>
        public DateTime BeginTime
        {
            get { return this._beginTime; }
            set
            {
                this.Set(() => this.BeginTime, ref _beginTime, value);
            }
        }

        public DateTime EndTime
        {
            get { return this._endTime; }
            set
            {
                this.Set(() => this.EndTime, ref _endTime, value);
            }
        }


        List<int> LsSlectAlermType = new List<int>();
        AlarmTypeView atv;
        /// <summary>
        /// A public field, so changes raise no notification; it is written only when a confirm has
        /// at least one selected type.
        /// </summary>
        public ulong lluAlarm;
        /// <summary>
        /// Starts as an empty string.
        /// </summary>
        public string AlarmMark
        {
            get { return this._AlarmMark; }
            set
            {
                this.Set(() => this.AlarmMark, ref _AlarmMark, value);
            }
        }
    }
}
