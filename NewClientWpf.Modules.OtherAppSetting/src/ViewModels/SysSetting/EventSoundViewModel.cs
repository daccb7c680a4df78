/*
 * Backs the event-sound settings view: for each of seven connection events (DevOnLine, DevOffLine,
 * ExceptionOffLine, and connect and disconnect on the MainLink and ViceLink) it holds a chosen
 * sound file and three flags, one for playing the sound, one for the Txt option and one for the
 * Msg option. The constructor lists the files of the AlarmWav folder under the application base
 * directory into WavDataSource, which supplies the choices for every event. On the first Loaded
 * command, the saved EventSoundItem list in EventSoundHelper.Instance is matched by file name
 * against that list to restore the selections and flags. PlayWav previews the file chosen for one
 * event, and Save turns the current state into seven EventSoundItem records for
 * EventSoundHelper.Instance.SaveEventSound. Save results and playback failures are reported by
 * publishing ShowTipEvent through the Prism event aggregator that the constructor resolves.
 */
using CommonServiceLocator;
using Newtonsoft.Json;
using NewClientWpf.Data;
using NewClientWpf.DTO;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using NewClientWpf.Service;
using System.Windows.Controls;
using NewClientWpf.Controls;

namespace NewClientWpf.Modules.OtherAppSetting.ViewModels.SysSetting
{
    /// <summary>
    /// 事件声音
    /// </summary>
    public class EventSoundViewModel : ObservableBase
    {
        private IAppSettingService _appSettingService = null;
        private IEventAggregator _eventAggregator = null;

        /// <summary>
        /// Chosen sound per event, each starting as a new KeyValueModel. OnLoaded replaces it with
        /// the matching item from WavDataSource, and PlayWav and Save read its Name.
        /// </summary>
        private KeyValueModel _DevOnLineVoice = new KeyValueModel();
        private KeyValueModel _DevOffLineVoice = new KeyValueModel();
        private KeyValueModel _ExceptionOffLineVoice = new KeyValueModel();
        private KeyValueModel _MainLinkConnectionVoice = new KeyValueModel();
        private KeyValueModel _MainLinkDisconVoice = new KeyValueModel();
        private KeyValueModel _ViceLinkConnectionVoice = new KeyValueModel();
        private KeyValueModel _ViceLinkDisconVoice = new KeyValueModel();
        /// <summary>
        /// Play-sound flags start enabled, so an event with no restored setting is saved with
        /// IsEnablePlay true.
        /// </summary>
        private bool _DevOnLineChecked = true;
        private bool _DevOffLineChecked = true;
        private bool _ExceptionOffLineChecked = true;
        private bool _MainLinkConnectionChecked = true;
        private bool _MainLinkDisconChecked = true;
        private bool _ViceLinkConnectionChecked = true;
        private bool _ViceLinkDisconChecked = true;
        /// <summary>
        /// Txt flags start disabled. They are saved as IsEnablePlayTxt and restored from it.
        /// </summary>
        private bool _DevOnLineTxtChecked = false;
        private bool _DevOffLineTxtChecked = false;
        private bool _ExceptionOffLineTxtChecked = false;
        private bool _MainLinkConnectionTxtChecked = false;
        private bool _MainLinkDisconTxtChecked = false;
        private bool _ViceLinkConnectionTxtChecked = false;
        private bool _ViceLinkDisconTxtChecked = false;
        /// <summary>
        /// Msg flags start disabled. They are saved as IsEnableShowMsg and restored from it.
        /// </summary>
        private bool _DevOnLineMsgChecked = false;
        private bool _DevOffLineMsgChecked = false;
        private bool _ExceptionOffLineMsgChecked = false;
        private bool _MainLinkConnectionMsgChecked = false;
        private bool _MainLinkDisconMsgChecked = false;
        private bool _ViceLinkConnectionMsgChecked = false;
        private bool _ViceLinkDisconMsgChecked = false;


        private string _prevLang = string.Empty;
        /// <summary>
        /// AlarmWav folder found by InitAlarmWavDataSource. PlayWav joins it with the chosen file's
        /// Name to rebuild the full path.
        /// </summary>
        private string path = string.Empty;

        /// <summary>
        /// The order matters: WavDataSource must exist before InitIoc fills it. Also,
        /// _eventAggregator is only set inside InitIoc, so PlayWav and Save would fail on it if
        /// they ran before construction finishes.
        /// </summary>
        public EventSoundViewModel()
        {
            WavDataSource = new ObservableCollection<KeyValueModel>();
            InitCommand();
            InitDataSource();
            InitIoc();
        }

        #region 属性
        /// <summary>
        /// Each Voice property is assigned through ObservableBase.Set. OnLoaded assigns the
        /// collection's own KeyValueModel instance rather than a copy with the same Name.
        /// </summary>
        public KeyValueModel DevOnLineVoice
        {
            get { return _DevOnLineVoice; }
            set { Set(() => DevOnLineVoice, ref _DevOnLineVoice, value); }
        }



        public KeyValueModel DevOffLineVoice
        {
            get { return _DevOffLineVoice; }
            set { Set(() => DevOffLineVoice, ref _DevOffLineVoice, value); }
        }


        public KeyValueModel ExceptionOffLineVoice
        {
            get { return _ExceptionOffLineVoice; }
            set { Set(() => ExceptionOffLineVoice, ref _ExceptionOffLineVoice, value); }
        }

        public KeyValueModel MainLinkConnectionVoice
        {
            get { return _MainLinkConnectionVoice; }
            set { Set(() => MainLinkConnectionVoice, ref _MainLinkConnectionVoice, value); }
        }


        public KeyValueModel MainLinkDisconVoice
        {
            get { return _MainLinkDisconVoice; }
            set { Set(() => MainLinkDisconVoice, ref _MainLinkDisconVoice, value); }
        }

        public KeyValueModel ViceLinkConnectionVoice
        {
            get { return _ViceLinkConnectionVoice; }
            set { Set(() => ViceLinkConnectionVoice, ref _ViceLinkConnectionVoice, value); }
        }


        public KeyValueModel ViceLinkDisconVoice
        {
            get { return _ViceLinkDisconVoice; }
            set { Set(() => ViceLinkDisconVoice, ref _ViceLinkDisconVoice, value); }
        }

        /// <summary>
        /// Saved as IsEnablePlay for the event and restored from it only when the saved sound name
        /// is found in WavDataSource.
        /// </summary>
        public bool DevOnLineChecked
        {
            get { return _DevOnLineChecked; }
            set { Set(() => DevOnLineChecked, ref _DevOnLineChecked, value); }
        }

        public bool DevOffLineChecked
        {
            get { return _DevOffLineChecked; }
            set { Set(() => DevOffLineChecked, ref _DevOffLineChecked, value); }
        }

        public bool ExceptionOffLineChecked
        {
            get { return _ExceptionOffLineChecked; }
            set { Set(() => ExceptionOffLineChecked, ref _ExceptionOffLineChecked, value); }
        }

        public bool MainLinkConnectionChecked
        {
            get { return _MainLinkConnectionChecked; }
            set { Set(() => MainLinkConnectionChecked, ref _MainLinkConnectionChecked, value); }
        }

        public bool MainLinkDisconChecked
        {
            get { return _MainLinkDisconChecked; }
            set { Set(() => MainLinkDisconChecked, ref _MainLinkDisconChecked, value); }
        }

        public bool ViceLinkConnectionChecked
        {
            get { return _ViceLinkConnectionChecked; }
            set { Set(() => ViceLinkConnectionChecked, ref _ViceLinkConnectionChecked, value); }
        }

        public bool ViceLinkDisconChecked
        {
            get { return _ViceLinkDisconChecked; }
            set { Set(() => ViceLinkDisconChecked, ref _ViceLinkDisconChecked, value); }
        }

        /// <summary>
        /// Saved as IsEnablePlayTxt. Like the other flags, it stays at its default when the saved
        /// sound file is not in the folder.
        /// </summary>
        public bool DevOnLineTxtChecked
        {
            get { return _DevOnLineTxtChecked; }
            set { Set(() => DevOnLineTxtChecked, ref _DevOnLineTxtChecked, value); }
        }

        public bool DevOffLineTxtChecked
        {
            get { return _DevOffLineTxtChecked; }
            set { Set(() => DevOffLineTxtChecked, ref _DevOffLineTxtChecked, value); }
        }

        public bool ExceptionOffLineTxtChecked
        {
            get { return _ExceptionOffLineTxtChecked; }
            set { Set(() => ExceptionOffLineTxtChecked, ref _ExceptionOffLineTxtChecked, value); }
        }

        public bool MainLinkConnectionTxtChecked
        {
            get { return _MainLinkConnectionTxtChecked; }
            set { Set(() => MainLinkConnectionTxtChecked, ref _MainLinkConnectionTxtChecked, value); }
        }

        public bool MainLinkDisconTxtChecked
        {
            get { return _MainLinkDisconTxtChecked; }
            set { Set(() => MainLinkDisconTxtChecked, ref _MainLinkDisconTxtChecked, value); }
        }

        public bool ViceLinkConnectionTxtChecked
        {
            get { return _ViceLinkConnectionTxtChecked; }
            set { Set(() => ViceLinkConnectionTxtChecked, ref _ViceLinkConnectionTxtChecked, value); }
        }

        public bool ViceLinkDisconTxtChecked
        {
            get { return _ViceLinkDisconTxtChecked; }
            set { Set(() => ViceLinkDisconTxtChecked, ref _ViceLinkDisconTxtChecked, value); }
        }

        /// <summary>
        /// Saved as IsEnableShowMsg, with the same restore rule as the other two flags of the
        /// event.
        /// </summary>
        public bool DevOnLineMsgChecked
        {
            get { return _DevOnLineMsgChecked; }
            set { Set(() => DevOnLineMsgChecked, ref _DevOnLineMsgChecked, value); }
        }

        public bool DevOffLineMsgChecked
        {
            get { return _DevOffLineMsgChecked; }
            set { Set(() => DevOffLineMsgChecked, ref _DevOffLineMsgChecked, value); }
        }

        public bool ExceptionOffLineMsgChecked
        {
            get { return _ExceptionOffLineMsgChecked; }
            set { Set(() => ExceptionOffLineMsgChecked, ref _ExceptionOffLineMsgChecked, value); }
        }

        public bool MainLinkConnectionMsgChecked
        {
            get { return _MainLinkConnectionMsgChecked; }
            set { Set(() => MainLinkConnectionMsgChecked, ref _MainLinkConnectionMsgChecked, value); }
        }

        public bool MainLinkDisconMsgChecked
        {
            get { return _MainLinkDisconMsgChecked; }
            set { Set(() => MainLinkDisconMsgChecked, ref _MainLinkDisconMsgChecked, value); }
        }

        public bool ViceLinkConnectionMsgChecked
        {
            get { return _ViceLinkConnectionMsgChecked; }
            set { Set(() => ViceLinkConnectionMsgChecked, ref _ViceLinkConnectionMsgChecked, value); }
        }

        public bool ViceLinkDisconMsgChecked
        {
            get { return _ViceLinkDisconMsgChecked; }
            set { Set(() => ViceLinkDisconMsgChecked, ref _ViceLinkDisconMsgChecked, value); }
        }

        /// <summary>
        /// Guards OnLoaded so that saved settings are copied in only once. Later Loaded commands
        /// keep whatever the user has changed since.
        /// </summary>
        bool isFirstLoad = true;
        #endregion

        #region 命令
        /// <summary>
        /// One entry per file in the AlarmWav folder: Name is the bare file name and Value is the
        /// full path. When it is empty, OnLoaded restores nothing and Save returns without saving
        /// or showing a tip.
        /// </summary>
        public ObservableCollection<KeyValueModel> WavDataSource { get; set; }

        /// <summary>
        /// Bound to OnLoaded, which does its work only on the first call.
        /// </summary>
        public ICommand LoadedCommand { get; private set; }
        public ICommand UnloadedCommand { get; private set; }
        public ICommand BrouseSnapshotSaveDirCommand { get; private set; }

        private ICommand _playWavCommand;
        /// <summary>
        /// Takes the event tag as its command parameter, for example "DevOnLine", and passes it to
        /// PlayWav.
        /// </summary>
        public ICommand PlayWavCommand
        {
            get { return _playWavCommand; }
            private set { _playWavCommand = value; }
        }

        /// <summary>
        /// Runs Save, which always builds seven records from the current properties.
        /// </summary>
        public ICommand SaveCommand { get; private set; }

        #endregion

        #region 关联IOC
        private void InitIoc()
        {
            // Resolution happens inside the constructor, so the ServiceLocator must already be
            // configured when this view model is created.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            // Filled here, after the services are resolved, so WavDataSource is populated before
            // any Loaded command can run.
            InitAlarmWavDataSource();
        }


        /// <summary>
        /// 初始化报警声音文件
        /// </summary>
        private void InitAlarmWavDataSource()
        {
            // wav
            WavDataSource?.Clear();
            // The folder sits under the application's base directory, not the working directory,
            // so the location does not change with how the program is started.
            var alarmWav_Path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AlarmWav");
            if (!Directory.Exists(alarmWav_Path))
            {
                // Creating the folder when it is missing means GetFiles below sees an empty folder
                // instead of throwing for a missing directory.
                Directory.CreateDirectory(alarmWav_Path);
            }
            path = alarmWav_Path;

            // No search pattern is passed, so every top-level file is listed whatever its
            // extension. Subfolders are not searched.
            var files = Directory.GetFiles(alarmWav_Path);
            if (files == null) return;
            // Keeps the order that GetFiles returns. Because file names are unique within one
            // folder, Name identifies an entry.
            files.ToList().ForEach((string file) =>
            {
                WavDataSource.Add(new KeyValueModel
                {
                    Name = Path.GetFileName(file),
                    Value = file
                });
            });
        }

        private void InitDataSource()
        {
        }

        private void InitCommand()
        {
            // Only these four commands are created here, and each is built once, at construction.
            LoadedCommand = new DelegateCommand(OnLoaded);
            BrouseSnapshotSaveDirCommand = new DelegateCommand(OnBrouseSnapshotSaveDir);
            // The generic command hands the view's string parameter straight to PlayWav as the
            // tag.
            PlayWavCommand = new DelegateCommand<string>(PlayWav);
            SaveCommand = new DelegateCommand(Save);
        }

        /// <summary>
        /// Previews the file chosen for one event. The tag selects the Voice property, for example
        /// "MainLinkDiscon" selects MainLinkDisconVoice.
        /// </summary>
        private void PlayWav(string tag)
        {
            // A tag outside the seven cases leaves keyValueModel as the fresh instance created on
            // the next line, and type keeps its DevOnLine default.
            SoundType type = SoundType.DevOnLine;
            KeyValueModel keyValueModel = new KeyValueModel();
            switch (tag)
            {
                case "DevOnLine":
                    keyValueModel = DevOnLineVoice;
                    type = SoundType.DevOnLine;
                    break;
                case "DevOffLine":
                    keyValueModel = DevOffLineVoice;
                    type = SoundType.DevOffLine;
                    break;
                case "ExceptionOffLine":
                    keyValueModel = ExceptionOffLineVoice;
                    type = SoundType.ExceptionOffLine;
                    break;
                case "MainLinkConnection":
                    keyValueModel = MainLinkConnectionVoice;
                    type = SoundType.MainLinkConnection;
                    break;
                case "MainLinkDiscon":
                    keyValueModel = MainLinkDisconVoice;
                    type = SoundType.MainLinkDiscon;
                    break;
                case "ViceLinkConnection":
                    keyValueModel = ViceLinkConnectionVoice;
                    type = SoundType.ViceLinkConnection;
                    break;
                case "ViceLinkDiscon":
                    keyValueModel = ViceLinkDisconVoice;
                    type = SoundType.ViceLinkDiscon;
                    break;
            }
            // Nothing is played when no file name is chosen for the event.
            if (string.IsNullOrEmpty(keyValueModel.Name)) return;

            // The path is rebuilt from the AlarmWav folder and Name rather than taken from Value.
            // A file removed from the folder after the list was built is skipped here without any
            // tip.
            if (File.Exists(Path.Combine(path, keyValueModel.Name)))
            {
                try
                {
                    // The file selected for the event is played, not the fixed file that
                    // EventSoundHelper picks by event type.
                    new System.Media.SoundPlayer(Path.Combine(path, keyValueModel.Name)).Play();
                }
                catch
                {
                    // Any exception while creating or playing the sound is reported as a tip with
                    // ShowConfirm set, unlike the save tip, which does not set it.
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                    {
                        Message = ResourceHelper.FindKey("AudioPlayFailedTip"),
                        ShowConfirm = true
                    });
                }
            }

        }


        /// <summary>
        /// 截图保存路径
        /// </summary>
        void OnBrouseSnapshotSaveDir()
        {
            var windE = new System.Windows.Forms.FolderBrowserDialog();
            windE.ShowNewFolderButton = true;
            windE.RootFolder = Environment.SpecialFolder.Desktop;
            windE.Description = ResourceHelper.FindKey("BrouseSnapshotSavePathTip");
        }

        /// <summary>
        /// Copies saved settings into the view only on the first Loaded command, after
        /// WavDataSource has been filled in the constructor.
        /// </summary>
        void OnLoaded()
        {
            // Clearing the flag before the work below means that a failure which is caught and
            // logged is not retried on a later Loaded command.
            if (!isFirstLoad) return;
            isFirstLoad = false;

            #region 系统事件声音
            try
            {
                //系统事件声音
                if (EventSoundHelper.Instance.LsEventSound?.Count > 0 && WavDataSource.Count > 0)
                {
                    // Each saved item is routed by its EvenType to the matching group of four
                    // properties. If two items share a type, the later one overwrites the earlier.
                    EventSoundHelper.Instance.LsEventSound.ForEach((EventSoundItem x) =>
                    {
                        // An EvenType outside the seven cases is ignored.
                        switch (x.EvenType)
                        {
                            case SoundType.DevOnLine:
                                // Example: a saved DevOnLine item with SoundName "LinkOn.wav"
                                // selects the WavDataSource entry whose Name is "LinkOn.wav" and
                                // copies its three flags. With no entry of that name, the voice
                                // and the flags all keep their current values.
                                WavDataSource?.ToList().ForEach((KeyValueModel p) =>
                                {
                                    // The comparison is the case-sensitive string ==. A saved name
                                    // that differs from the file name only in letter case
                                    // therefore finds no match.
                                    if (p.Name == x.SoundName)
                                    {
                                        DevOnLineVoice = p;
                                        DevOnLineChecked = x.IsEnablePlay;
                                        DevOnLineTxtChecked = x.IsEnablePlayTxt;
                                        DevOnLineMsgChecked = x.IsEnableShowMsg;
                                    }
                                });
                                break;
                            case SoundType.DevOffLine:
                                WavDataSource?.ToList().ForEach((KeyValueModel p) =>
                                {
                                    if (p.Name == x.SoundName)
                                    {
                                        DevOffLineVoice = p;
                                        DevOffLineChecked = x.IsEnablePlay;
                                        DevOffLineTxtChecked = x.IsEnablePlayTxt;
                                        DevOffLineMsgChecked = x.IsEnableShowMsg;
                                    }
                                });
                                break;
                            case SoundType.ExceptionOffLine:
                                WavDataSource?.ToList().ForEach((KeyValueModel p) =>
                                {
                                    if (p.Name == x.SoundName)
                                    {
                                        ExceptionOffLineVoice = p;
                                        ExceptionOffLineChecked = x.IsEnablePlay;
                                        ExceptionOffLineTxtChecked = x.IsEnablePlayTxt;
                                        ExceptionOffLineMsgChecked = x.IsEnableShowMsg;
                                    }
                                });
                                break;
                            case SoundType.MainLinkConnection:
                                WavDataSource?.ToList().ForEach((KeyValueModel p) =>
                                {
                                    if (p.Name == x.SoundName)
                                    {
                                        MainLinkConnectionVoice = p;
                                        MainLinkConnectionChecked = x.IsEnablePlay;
                                        MainLinkConnectionTxtChecked = x.IsEnablePlayTxt;
                                        MainLinkConnectionMsgChecked = x.IsEnableShowMsg;
                                    }
                                });
                                break;
                            case SoundType.MainLinkDiscon:
                                WavDataSource?.ToList().ForEach((KeyValueModel p) =>
                                {
                                    if (p.Name == x.SoundName)
                                    {
                                        MainLinkDisconVoice = p;
                                        MainLinkDisconChecked = x.IsEnablePlay;
                                        MainLinkDisconTxtChecked = x.IsEnablePlayTxt;
                                        MainLinkDisconMsgChecked = x.IsEnableShowMsg;
                                    }
                                });
                                break;
                            case SoundType.ViceLinkConnection:
                                WavDataSource?.ToList().ForEach((KeyValueModel p) =>
                                {
                                    if (p.Name == x.SoundName)
                                    {
                                        ViceLinkConnectionVoice = p;
                                        ViceLinkConnectionChecked = x.IsEnablePlay;
                                        ViceLinkConnectionTxtChecked = x.IsEnablePlayTxt;
                                        ViceLinkConnectionMsgChecked = x.IsEnableShowMsg;
                                    }
                                });
                                break;
                            case SoundType.ViceLinkDiscon:
                                WavDataSource?.ToList().ForEach((KeyValueModel p) =>
                                {
                                    if (p.Name == x.SoundName)
                                    {
                                        ViceLinkDisconVoice = p;
                                        ViceLinkDisconChecked = x.IsEnablePlay;
                                        ViceLinkDisconTxtChecked = x.IsEnablePlayTxt;
                                        ViceLinkDisconMsgChecked = x.IsEnableShowMsg;
                                    }
                                });
                                break;
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged. Properties assigned before the exception
                // keep their new values.
                CommonHelper.Info(ex.Message);
            }
            #endregion
        }
        #endregion

        #region 业务逻辑
        /// <summary>
        /// 报警系统事件声音保存
        /// </summary>
        public void Save()
        {
            // The success text is chosen up front and is replaced only in the catch block, so
            // reaching ShowTipMessage without an exception reports success.
            string tipMsg = ResourceHelper.FindKey("SaveSuccess");
            try
            {
                // This return exits the method from inside the try, so with no files in AlarmWav
                // nothing is saved and no tip is published at all.
                if (WavDataSource.Count == 0) return;

                // One item per event type, seven in all. SoundName, which loading and playback
                // read, is the file selected for the event; with none selected it stays the
                // default, and the main-link and backup-link entries reuse LinkOn.wav and
                // LinkOff.wav, the same files as device online and offline.
                List<EventSoundItem> lsEventSound = new List<EventSoundItem>();

                #region 系统
                //上线
                lsEventSound.Add(new EventSoundItem
                {
                    EvenType = SoundType.DevOnLine,
                    IsEnablePlay = DevOnLineChecked,
                    SoundName = DevOnLineVoice?.Name ?? "LinkOn.wav",
                    SoundValue = "LinkOn.wav",
                    SoundPath = Path.Combine(EventSoundHelper.Instance.SoundPath, "LinkOn.wav"),
                    IsEnablePlayTxt = DevOnLineTxtChecked,
                    IsEnableShowMsg = DevOnLineMsgChecked,
                    PlayTxt = string.Empty
                });
                //断线
                lsEventSound.Add(new EventSoundItem
                {
                    EvenType = SoundType.DevOffLine,
                    IsEnablePlay = DevOffLineChecked,
                    SoundName = DevOffLineVoice?.Name ?? "LinkOff.wav",
                    SoundValue = "LinkOff.wav",
                    SoundPath = Path.Combine(EventSoundHelper.Instance.SoundPath, "LinkOff.wav"),
                    IsEnablePlayTxt = DevOffLineTxtChecked,
                    IsEnableShowMsg = DevOffLineMsgChecked,
                    PlayTxt = string.Empty
                });
                //异常下线
                lsEventSound.Add(new EventSoundItem
                {
                    EvenType = SoundType.ExceptionOffLine,
                    IsEnablePlay = ExceptionOffLineChecked,
                    SoundName = ExceptionOffLineVoice?.Name ?? "ExptionOffLine.wav",
                    SoundValue = "ExptionOffLine.wav",
                    SoundPath = Path.Combine(EventSoundHelper.Instance.SoundPath, "ExptionOffLine.wav"),
                    IsEnablePlayTxt = ExceptionOffLineTxtChecked,
                    IsEnableShowMsg = ExceptionOffLineMsgChecked,
                    PlayTxt = string.Empty
                });
                //主链路连接
                lsEventSound.Add(new EventSoundItem
                {
                    EvenType = SoundType.MainLinkConnection,
                    IsEnablePlay = MainLinkConnectionChecked,
                    SoundName = MainLinkConnectionVoice?.Name ?? "LinkOn.wav",
                    SoundValue = "LinkOn.wav",
                    SoundPath = Path.Combine(EventSoundHelper.Instance.SoundPath, "LinkOn.wav"),
                    IsEnablePlayTxt = MainLinkConnectionTxtChecked,
                    IsEnableShowMsg = MainLinkConnectionMsgChecked,
                    PlayTxt = string.Empty
                });
                //主链路断开
                lsEventSound.Add(new EventSoundItem
                {
                    EvenType = SoundType.MainLinkDiscon,
                    IsEnablePlay = MainLinkDisconChecked,
                    SoundName = MainLinkDisconVoice?.Name ?? "LinkOff.wav",
                    SoundValue = "LinkOff.wav",
                    SoundPath = Path.Combine(EventSoundHelper.Instance.SoundPath, "LinkOff.wav"),
                    IsEnablePlayTxt = MainLinkDisconTxtChecked,
                    IsEnableShowMsg= MainLinkDisconMsgChecked
                });
                //备链路连接
                lsEventSound.Add(new EventSoundItem
                {
                    EvenType = SoundType.ViceLinkConnection,
                    IsEnablePlay = ViceLinkConnectionChecked,
                    SoundName = ViceLinkConnectionVoice?.Name ?? "LinkOn.wav",
                    SoundValue = "LinkOn.wav",
                    SoundPath = Path.Combine(EventSoundHelper.Instance.SoundPath, "LinkOn.wav"),
                    IsEnablePlayTxt = ViceLinkConnectionTxtChecked,
                    IsEnableShowMsg = ViceLinkConnectionMsgChecked,
                });
                //备链路断开
                lsEventSound.Add(new EventSoundItem
                {
                    EvenType = SoundType.ViceLinkDiscon,
                    IsEnablePlay = ViceLinkDisconChecked,
                    SoundName = ViceLinkDisconVoice?.Name ?? "LinkOff.wav",
                    SoundValue = "LinkOff.wav",
                    SoundPath = Path.Combine(EventSoundHelper.Instance.SoundPath, "LinkOff.wav"),
                    IsEnablePlayTxt = ViceLinkDisconTxtChecked,
                    IsEnableShowMsg = ViceLinkDisconMsgChecked
                });
                //保存 
                if (lsEventSound.Count > 0)
                {
                    // The whole list of seven items goes to EventSoundHelper in one call. Storage
                    // and later use of the items happen there.
                    EventSoundHelper.Instance.SaveEventSound(lsEventSound);
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any exception while building or saving switches the tip to the failure text. The
                // items built so far are not saved.
                tipMsg = ResourceHelper.FindKey("SaveFailed");
                // The stack trace is logged as well as the message, unlike the restore in
                // OnLoaded, which logs only the message.
                CommonHelper.Info(ex.Message + ",stacktrace:" + ex.StackTrace);
            }
            // Reached after both success and a caught failure, but not after the early return for
            // an empty WavDataSource.
            ShowTipMessage(tipMsg);
        }


        /// <summary>
        /// Publishes ShowTipEvent without ShowConfirm. The view that subscribes to the event
        /// decides how the tip is shown.
        /// </summary>
        void ShowTipMessage(string tipMsg)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = tipMsg
            });
        }
        #endregion
    }
}
