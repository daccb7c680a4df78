/*
 * Plays sounds and spoken alerts for device and link events, using per-user settings saved as XML
 * under the application folder. A single shared instance loads these settings when the class is
 * first used, or builds defaults if there is no file. DoPlaySound and CanShowMsg look up the entry
 * for an event type and act on its flags, and SaveEventSound writes a new list and makes it
 * current. A separate path, PlaySound and Paly, keeps a queue of event types and plays fixed wav
 * files from AlarmWav on a background task without consulting the settings.
 */
using NewClientWpf.Model;
using System.IO;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Speech.Synthesis;
using System.Windows;

namespace NewClientWpf.Util
{
    public class EventSoundHelper
    {
        public List<EventSoundItem> LsEventSound { get { return _LsEventSound; }
            set { _LsEventSound = value; }
        }
        
        /// <summary>
        /// Per-user folder holding the settings file; it is derived from the current user's name
        /// and server address.
        /// </summary>
        public string SoundPath = string.Empty;
        private string EventSoundPath = string.Empty;
        private List<EventSoundItem> _LsEventSound = new List<EventSoundItem>();
        /// <summary>
        /// Event types waiting to be played by Paly; PlaySound keeps at most one entry of each type
        /// in it.
        /// </summary>
        private ConcurrentQueue<SoundType> LsSound = new ConcurrentQueue<SoundType>();
        /// <summary>
        /// Set while the background task is playing a file, so that a second PlaySound does not
        /// start another task.
        /// </summary>
        bool IsPlaying = false;

        /// <summary>
        /// The folder must exist before loading, because both the load and SaveEventSound build
        /// their paths from it.
        /// </summary>
        private EventSoundHelper()
        {
            InitEnentSoundDir();
            LoadEventSound();
        }

        private void InitEnentSoundDir()
        {
            // The current user must already be set when this class is first touched, because the
            // folder name is built from their name and server address.
            string userDir = UserHelper.Instance.CurrentUser.UserName + "_" + UserHelper.Instance.CurrentUser.ServerIp;
            SoundPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine(userDir, "EventAction"));
            if (!Directory.Exists(SoundPath))
                Directory.CreateDirectory(SoundPath);
            EventSoundPath = Path.Combine(SoundPath, "EventSound_ex");
        }

        /// <summary>
        /// Replaces the current list with the settings file's contents, or with seven defaults when
        /// the file is missing.
        /// </summary>
        public void LoadEventSound()
        {
            // If the file exists but cannot be read, the list stays empty after this Clear, so
            // CanShowMsg returns true and DoPlaySound does nothing.
            _LsEventSound.Clear();
            if (!File.Exists(EventSoundPath))
            {
                _LsEventSound = new List<EventSoundItem>();
                _LsEventSound.Add(new EventSoundItem() { EvenType = SoundType.DevOnLine, IsEnablePlay = false, SoundName = "LinkOn.wav" ,IsEnablePlayTxt = false,IsEnableShowMsg=false});
                _LsEventSound.Add(new EventSoundItem() { EvenType = SoundType.DevOffLine, IsEnablePlay = false, SoundName = "LinkOff.wav", IsEnablePlayTxt = false, IsEnableShowMsg = false });
                _LsEventSound.Add(new EventSoundItem() { EvenType = SoundType.ExceptionOffLine, IsEnablePlay = false, SoundName = "ExptionOffLine.wav", IsEnablePlayTxt = false, IsEnableShowMsg = false });
                _LsEventSound.Add(new EventSoundItem() { EvenType = SoundType.MainLinkConnection, IsEnablePlay = false, SoundName = "LinkOn.wav", IsEnablePlayTxt = false, IsEnableShowMsg = false });
                _LsEventSound.Add(new EventSoundItem() { EvenType = SoundType.MainLinkDiscon, IsEnablePlay = false, SoundName = "LinkOff.wav", IsEnablePlayTxt = false, IsEnableShowMsg = false });
                _LsEventSound.Add(new EventSoundItem() { EvenType = SoundType.ViceLinkConnection, IsEnablePlay = false, SoundName = "LinkOn.wav", IsEnablePlayTxt = false, IsEnableShowMsg = true });
                _LsEventSound.Add(new EventSoundItem() { EvenType = SoundType.ViceLinkDiscon, IsEnablePlay = false, SoundName = "LinkOff.wav", IsEnablePlayTxt = false, IsEnableShowMsg = false });
                return;
            }

            using (FileStream fs = new FileStream(EventSoundPath, FileMode.Open, FileAccess.Read))
            {
                try
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(List<EventSoundItem>));
                    // A file that holds some other type yields null here, which CanShowMsg and
                    // DoPlaySound treat as having no settings.
                    List<EventSoundItem> ls = serializer.ReadObject(fs) as List<EventSoundItem>;
                    _LsEventSound = ls;
                    return;
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug("load LoadEventSound failed,error message: " + ex.Message);
                }
            }
        }

        

        /// <summary>
        /// 判断是否允许声音弹窗
        /// </summary>
        /// <returns></returns>
        public bool CanShowMsg(SoundType type)
        {
            // With no settings, every event may show a message; with settings, a type that has no
            // entry may not.
            if (LsEventSound == null || LsEventSound.Count == 0) return true;
            bool ret = false;
            // Every entry is checked, so if a type appears more than once the last entry decides.
            LsEventSound.ForEach(p => {
                if (p.EvenType == type)
                {
                    ret = p.IsEnableShowMsg;
                }
                return;
            });
            return ret;
        }

        //播放声音
        public void DoPlaySound(SoundType type)
        {
            // The work runs through DispatcherHelper. Because PlaySync returns only when the file
            // ends, that thread waits for the sound.
            DispatcherHelper.CheckBeginInvokeOnUI(() => {
                if (LsEventSound == null || LsEventSound.Count == 0) return;
                string videoName = string.Empty;
                // Speech starts for each matching entry that has it enabled, and the wav name
                // comes from the last matching entry that has playback enabled.
                LsEventSound.ForEach(p => {
                    if (p.EvenType == type)
                    {
                        if (p.IsEnablePlayTxt)
                        {
                            PlayVoiceTxt(type);
                        }
                        if (p.IsEnablePlay)
                        {
                            videoName = p.SoundName;
                        }
                    }
                    return;
                });
                if (string.IsNullOrEmpty(videoName)) return;
                // Event wav files live in the shared AlarmWav folder under the application, not in
                // the per-user folder.
                string mainPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AlarmWav");
                if (!Directory.Exists(mainPath))
                    Directory.CreateDirectory(mainPath);
                if (!File.Exists(Path.Combine(mainPath, videoName))) return;
                try
                {
                    SoundPlayer sp = new SoundPlayer(Path.Combine(mainPath, videoName));
                    sp.PlaySync();
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug("DoPlaySound failed,error message: " + ex.Message);
                }
            });
        }

        /// <summary>
        /// FileMode.Create overwrites any earlier settings file. On success the passed list itself
        /// becomes the current settings, so later changes to it by the caller show here too.
        /// </summary>
        public bool SaveEventSound(List<EventSoundItem> ls)
        {
            using (FileStream fs = new FileStream(EventSoundPath, FileMode.Create, FileAccess.Write))
            {
                try
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(List<EventSoundItem>));
                    serializer.WriteObject(fs, ls);
                    _LsEventSound = ls;
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug("save alarm action failed,error message: " + ex.Message);
                    // Returns false only for errors raised while serializing; the in-memory
                    // settings stay as they were.
                    return false;
                }
            }
            return true;
        }

        //语音播报
        public void PlayVoiceTxt(SoundType type)
        {
            try
            {
                SpeechSynthesizer play = new SpeechSynthesizer();
                string txt = string.Empty;
                switch (type)
                {
                    case SoundType.DevOnLine:
                        txt = "设备上线";
                        break;
                    case SoundType.DevOffLine:
                        txt = "设备离线";
                        break;
                    case SoundType.ExceptionOffLine:
                        txt = "异常离线";
                        break;
                    case SoundType.MainLinkConnection:
                        txt = "主链路连接";
                        break;
                    case SoundType.MainLinkDiscon:
                        txt = "主链路断开";
                        break;
                    case SoundType.ViceLinkConnection:
                        txt = "从链路连接";
                        break;
                    case SoundType.ViceLinkDiscon:
                        txt = "从链路断开";
                        break;
                    default:
                        break;
                }
                // SpeakAsync returns at once, so the caller is not held while the phrase is
                // spoken.
                play.SpeakAsync(txt);
            }
            catch(Exception ex)
            {
                CommonHelper.LogDebug(" PlayVoice failed,error message: " + ex.Message);
            }
        }


        /// <summary>
        /// Queues the type unless it is already waiting, then asks Paly to play; for example, two
        /// Alarm calls before playback starts leave one Alarm in the queue.
        /// </summary>
        public void PlaySound(SoundType type)
        {
            if (LsSound == null || LsSound.Count == 0)
            {
                LsSound.Enqueue(type);
            }
            else
            {
                if (!LsSound.Contains(type))
                {
                    LsSound.Enqueue(type);
                }
            }
            Paly(type);
        }

        /// <summary>
        /// Created when the class is first used, which runs the constructor and so reads the
        /// current user's folder and settings.
        /// </summary>
        public static readonly EventSoundHelper Instance = new EventSoundHelper();

        /// <summary>
        /// Plays the queued types in order on a background task, mapping each type to a fixed wav
        /// file no matter what the settings say.
        /// </summary>
        private void Paly(SoundType type)
        {
            // Returns at once while a task is playing; types queued meanwhile can be picked up by
            // that task's loop.
            if (IsPlaying)
                return;
            Task.Factory.StartNew(() =>
            {

                // Items are read in queue order, and one item is dequeued for each file that
                // exists, just before it plays.
                foreach (SoundType item in LsSound)
                {
                    string fileName = string.Empty;
                    switch (item)
                    {
                        case SoundType.Alarm:
                            fileName = "alarm.wav";
                            break;
                        case SoundType.DevOnLine:
                        case SoundType.MainLinkConnection:
                        case SoundType.ViceLinkConnection:
                            fileName = "LinkOn.wav";
                            break;
                        case SoundType.ExceptionOffLine:
                            fileName = "ExptionOffLine.wav";
                            break;
                        case SoundType.DevOffLine:
                        case SoundType.MainLinkDiscon:
                        case SoundType.ViceLinkDiscon:
                            fileName = "LinkOff.wav";
                            break;
                        default:
                            break;
                    }
                    string wavPath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AlarmWav"), fileName);
                    if (File.Exists(wavPath))
                    {
                        IsPlaying = true;
                        SoundPlayer loopPlayer = new SoundPlayer(wavPath);
                        Console.WriteLine(wavPath);
                        SoundType tmp;
                        LsSound.TryDequeue(out tmp);
                        try
                        {
                            // PlaySync blocks this background task until the file finishes, so
                            // sounds play one after another.
                            loopPlayer.PlaySync();
                        }
                        catch (InvalidOperationException)
                        {
                        }
                    }
                }
                // Cleared only after the loop ends, so the next PlaySound can start a new task.
                IsPlaying = false;
            });
        }
    }
}
