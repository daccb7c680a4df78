/*
 * Holds one shared set of four video tabs and the video settings that apply across them. The
 * constructor builds the tabs and loads stream mode, voice and volume from the VIDEO settings
 * section. It then subscribes to aggregated events. Most handlers forward to the Current tab,
 * chosen by CurrentTabIndex. The volume, stream-mode and channel-disable handlers go to every tab
 * and persist settings where needed. Full-screen toggling saves the layout and show index,
 * switches to a one-tile layout, and restores both on the next toggle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using CommonServiceLocator;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.Video.Event;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;

namespace NewClientWpf.Modules.Video.Manage {

    public class VideoTabManager : IEnumerable<VideoManager> {

        private const int MAX_TAB_NUM = 4;

        /// <summary>
        /// Created when the type is first used, and the constructor is private, so this is the only
        /// instance. The constructor resolves services through ServiceLocator.Current, so the
        /// locator must be set up before VideoTabManager is first touched.
        /// </summary>
        public static readonly VideoTabManager Instance = new VideoTabManager();

        private static long NoResponseTick = 0;
        private static bool IsActivated = false;

        /// <summary>
        /// Ratio of the system DPI to the 96 DPI baseline, recomputed on every read; for example,
        /// 144 DPI gives 1.5.
        /// </summary>
        public static double DpiXRatio {
            get {
                return SystemDpiHelper.GetSystemDpi().DpiX / 96.0f;
            }
        }
        public static double DpiYRatio {
            get {
                return SystemDpiHelper.GetSystemDpi().DpiY / 96.0f;
            }
        }

        private readonly IAppSettingService _appSettingService;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Overwritten from settings in the constructor; a stored value that is not numeric makes
        /// Int32.Parse throw there.
        /// </summary>
        public int VideoStreamMode = 2;//0->子码流 1->主码流 2->动态码流
        public bool IsShowTitle = true;//是否显示标题栏
        public int AspectRatio;//0代表未开启

        public bool EnableVideoVoice;//是否开启视频声音
        public int VideoVoiceVolume;//视频音量

        /// <summary>
        /// The constructor fills all four slots. The indexer, the enumerator, Current and every
        /// event handler share this array.
        /// </summary>
        static VideoManager[] VideoTabs;

        public int IsTalkbackOrMonitorOrBroadcast { get; set; }

        /// <summary>
        /// Reads and replaces the slot at CurrentTabIndex; an index outside 0 to 3 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public VideoManager Current
        {
            get {
                return VideoTabs[CurrentTabIndex];
            }
            set {
                VideoTabs[CurrentTabIndex] = value;
            }
        }

        private bool isNoOperateTip;
        public int CurrentTabIndex = 0;

        /// <summary>
        /// The tabs are created before Subscribe, so handlers that reach Current or enumerate the
        /// tabs never see a missing array. Missing settings default to stream mode 2, voice off and
        /// volume 10.
        /// </summary>
        VideoTabManager() {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            VideoTabs = new VideoManager[] {
            new VideoManager(){VideoTabIndex=0},
            new VideoManager(){VideoTabIndex=1},
            new VideoManager(){VideoTabIndex=2},
            new VideoManager(){VideoTabIndex=3} };
            string videoStreamMode = _appSettingService.GetAppSetting("VIDEO", "VideoStreamMode", 2.ToString());
            VideoStreamMode = Int32.Parse(videoStreamMode);
            //视频声音
            EnableVideoVoice = _appSettingService.GetAppSetting("VIDEO", "EnableVideoVoice", "0") == "1";
            //视频音量
            string volume = _appSettingService.GetAppSetting("VIDEO", "VideoVoiceVolume", "10");
            VideoVoiceVolume = Int32.Parse(volume);
            Subscribe();
        }

        /// <summary>
        /// Replaces a null slot with a new VideoManager before returning it; the index must be 0 to
        /// 3.
        /// </summary>
        public VideoManager this[int index]
        {
            get {
                if (VideoTabs[index] == null) {
                    VideoManager newTab = new VideoManager();
                    VideoTabs[index] = newTab;
                }
                return VideoTabs[index];
            }
        }
        #region Left Menu



        public IEnumerator<VideoManager> GetEnumerator() {
            foreach (VideoManager tab in VideoTabs) {
                yield return tab;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        /// <summary>
        /// Flips the flag, then sets the first grid row of each non-null player in every tab to 20
        /// units when titles are shown, or to 0 to hide them.
        /// </summary>
        public void SwitchTitle() {
            IsShowTitle = !IsShowTitle;
            foreach (VideoManager tab in VideoTabs) {
                foreach (View.VideoPlay vp in tab) {
                    if (vp == null)
                        continue;
                    vp.PlayGrid.RowDefinitions[0].Height = IsShowTitle ? new GridLength(20) : new GridLength(0);
                }
            }
        }

        //布局改变
        public void SetVideoLayout(int layout) {
            // Applies the same layout to all four tabs, not only the current one.
            foreach (VideoManager vm in VideoTabs) {
                vm.CurrentLayout = layout;
            }
        }

        /// <summary>
        /// 打开上次关闭时播放的视频
        /// </summary>
        /// <param name="lastOpened"></param>
        public void SetLastPlayInfoDict(Dictionary<int, PlayInfoModel> lastOpened) {
            // Goes through the indexer so any null slot is created before the assignment; every
            // tab is given the same dictionary argument.
            for (int i = 0; i < VideoTabs.Length; i++) {
                this[i].dicPlayInfoModels = lastOpened;
            }
        }

        #endregion

        private void Subscribe() {
            _eventAggregator.GetEvent<RefreshTalkbackOrMonitorOrBroadcastForVideoEvent>().Subscribe(p => {
                IsTalkbackOrMonitorOrBroadcast = p;
            });
            // Entering full screen saves ShowIndex and CurrentLayout, shows data.Index and
            // publishes layout 1. Leaving publishes the saved layout and restores ShowIndex.
            // Example: layout 4 showing index 2, then full screen on index 3, publishes 1; the
            // next event publishes 4 and restores 2.
            _eventAggregator.GetEvent<FullScreenEvent>().Subscribe(data => {
                if (Current._isFull) {
                    // Returning here skips the flip below, so the tab stays marked as full.
                    if (Current._fullScreenInfo == null) return;
                    Current.ShowIndex = Current._fullScreenInfo.ShowIndex;
                    _eventAggregator.GetEvent<VideoLayoutChangedEvent>().Publish(Current._fullScreenInfo.cmd);
                    Current._fullScreenInfo = null;
                } else {
                    Current._fullScreenInfo = new FullScreenInfo();
                    Current._fullScreenInfo.ShowIndex = Current.ShowIndex;
                    Current._fullScreenInfo.cmd = Current.CurrentLayout;
                    Current.ShowIndex = data.Index;
                    _eventAggregator.GetEvent<VideoLayoutChangedEvent>().Publish(1);
                }
                // Flipped last so the branch above sees the state from before this event.
                Current._isFull = !Current._isFull;
            });

            //回放 或者 播放视频片段
            _eventAggregator.GetEvent<VideoCmdEvent>().Subscribe(data => {
                Current.DoVideoPlayerAction(data);
            });

            //点击标题
            _eventAggregator.GetEvent<SelectPlayEvent>().Subscribe(data => {
                Current.DoSelectVideoPlayer(data);
            });
            //从地图上打开视频
            _eventAggregator.GetEvent<PlayVideoFromMapMenuEvent>().Subscribe(data => {
                Current.DoPlayVideoFromMapMenu(data);
            });

            //视频声音大小调整
            _eventAggregator.GetEvent<VideoVolumeChangedEvent>().Subscribe(volume => {
                VideoVoiceVolume = volume;
                _appSettingService.SetAppSetting("VIDEO", "VideoVoiceVolume", VideoVoiceVolume.ToString());
                foreach (VideoManager tab in this) {
                    tab?.DoSetVideoVolume();
                }
            }, ThreadOption.UIThread);

            //设置视频显示模式
            _eventAggregator.GetEvent<SetStreamModeEvent>().Subscribe(data => {
                // The mode is persisted before it is pushed to each non-null tab as an unsigned
                // value.
                SaveVideoStreamMode(data);
                foreach (VideoManager tab in this) {
                    tab?.DoSetStreamMode((uint)data);
                }
            });
            // Only the current tab handles alarm links; the null-conditional skips it when that
            // slot is empty.
            _eventAggregator.GetEvent<VideoPreviewAlarmLinkEvent>().Subscribe(data => {
                Current?.OnVideoAlarmLink(data);
            });

            // Runs on the UI thread and clears the matching video in each non-null tab, passing
            // the tuple's first item and its second item cast to int.
            _eventAggregator.GetEvent<WebNotifyChannelDisableEvent>().Subscribe(p => {
                foreach (VideoManager tab in this) {
                    tab?.DoClearSpecificVideo(p.Item1, (int)p.Item2);
                }
            }, ThreadOption.UIThread);


            // Requires Application.Current to exist, so the instance must be created after the WPF
            // Application object.
            Application.Current.Activated += Current_Activated;
            Application.Current.Deactivated += Current_Deactivated;
        }

        /// <summary>
        /// 保存视频码流模式
        /// </summary>
        /// <param name="videoStreamMode"></param>
        public void SaveVideoStreamMode(int videoStreamMode) {
            _appSettingService.SetAppSetting("VIDEO", "VideoStreamMode", videoStreamMode.ToString());
        }

        /// <summary>
        /// 程序失去焦点时
        /// </summary>
        /// <param name="e"></param>
        private void Current_Deactivated(object sender, EventArgs e) {
            // Losing focus resets the static tick counter and clears the static activation flag;
            // Current_Activated sets the flag again.
            NoResponseTick = 0;
            IsActivated = false;
        }

        /// <summary>
        /// 程序获取焦点
        /// </summary>
        /// <param name="sender"></param>
        private void Current_Activated(object sender, EventArgs e) {
            IsActivated = true;
        }

    }
}
