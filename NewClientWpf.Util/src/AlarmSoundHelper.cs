/*
 * Plays notification sounds from WAV files in an AlarmWav folder under the program directory,
 * through one shared instance. PlaySound puts an Alarm entry in the queue unless one is already
 * waiting. Paly then starts a background task that walks the queue, dequeuing and playing each
 * entry whose file exists. IsPlaying is set once that loop finds a file and cleared when it ends;
 * while it is set, later calls return without starting another task. The EventSoundItem list is
 * filled at construction with seven link and device events.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Media;
using System.Threading.Tasks;

namespace NewClientWpf.Util
{
    public class AlarmSoundHelper
    {
        private bool IsPlaying = false;

        private string AlarmSoundPath = string.Empty;
        /// <summary>
        ///  状态变更集合
        /// </summary>
        private List<EventSoundItem> _LsEventSound = new List<EventSoundItem>();

        /// <summary>
        /// Sole instance: the constructor is private, so the folder is created and the event list
        /// filled when this field is first initialized.
        /// </summary>
        public static readonly AlarmSoundHelper Instance = new AlarmSoundHelper();

        /// <summary>
        /// Pending sounds; PlaySound adds only Alarm. An entry whose file is missing is never
        /// dequeued, and it then stops any further Alarm entry from being queued.
        /// </summary>
        private ConcurrentQueue<SoundType> LsSound = new ConcurrentQueue<SoundType>();

        private AlarmSoundHelper()
        {
            InitEnentSoundDir();
            LoadEventSound();
        }

        /// <summary>
        /// 初始化文件夹
        /// </summary>
        private  void InitEnentSoundDir()
        {
            // Creating the folder gives the path even when no sounds are installed, but then every
            // File.Exists check fails and nothing plays.
            AlarmSoundPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AlarmWav");
            if (!Directory.Exists(AlarmSoundPath))
            {
                Directory.CreateDirectory(AlarmSoundPath);
            }
        }


        /// <summary>
        /// Appends seven entries on each call, so calling it again duplicates them; PlaySound calls
        /// it only when the list is empty.
        /// </summary>
        public void LoadEventSound()
        {
            _LsEventSound.Add(new EventSoundItem() { EvenType = SoundType.DevOnLine, IsEnablePlay = true, SoundName = "LinkOn.wav", IsEnablePlayTxt = false, IsEnableShowMsg = true });
            _LsEventSound.Add(new EventSoundItem() { EvenType = SoundType.DevOffLine, IsEnablePlay = true, SoundName = "LinkOff.wav", IsEnablePlayTxt = false, IsEnableShowMsg = true });
            _LsEventSound.Add(new EventSoundItem() { EvenType = SoundType.ExceptionOffLine, IsEnablePlay = true, SoundName = "ExptionOffLine.wav", IsEnablePlayTxt = false, IsEnableShowMsg = true });
            _LsEventSound.Add(new EventSoundItem() { EvenType = SoundType.MainLinkConnection, IsEnablePlay = true, SoundName = "LinkOn.wav", IsEnablePlayTxt = false, IsEnableShowMsg = true });
            _LsEventSound.Add(new EventSoundItem() { EvenType = SoundType.MainLinkDiscon, IsEnablePlay = true, SoundName = "LinkOff.wav", IsEnablePlayTxt = false, IsEnableShowMsg = true });
            _LsEventSound.Add(new EventSoundItem() { EvenType = SoundType.ViceLinkConnection, IsEnablePlay = true, SoundName = "LinkOn.wav", IsEnablePlayTxt = false, IsEnableShowMsg = true });
            _LsEventSound.Add(new EventSoundItem() { EvenType = SoundType.ViceLinkDiscon, IsEnablePlay = true, SoundName = "LinkOff.wav", IsEnablePlayTxt = false, IsEnableShowMsg = true });

        }

        public void PlaySound()
        {
            if (_LsEventSound.Count == 0)
            {
                LoadEventSound();
            }
            SoundType soundType = SoundType.Alarm;
            if (LsSound == null || LsSound.Count == 0)
            {
                LsSound.Enqueue(soundType);
            }
            else
            {
                if (!LsSound.Contains(soundType))
                {
                    LsSound.Enqueue(soundType);
                }
            }
            Paly(SoundType.Alarm);

        }

        /// <summary>
        /// 循环播放队列
        /// </summary>
        /// <param name="type"></param>
        private void Paly(SoundType type)
        {
            if (IsPlaying)
                return;
                Task.Factory.StartNew(() =>
                {
                    // Enumerating a ConcurrentQueue walks a snapshot taken when the loop starts,
                    // so entries queued meanwhile wait for a later call.
                    foreach (var item in LsSound)
                    {
                        string sound = string.Empty;

                        // A type with no case keeps an empty name. The path then names the folder
                        // itself, File.Exists is false, and the entry is skipped.
                        switch (item)
                        {
                            case SoundType.Alarm:
                                sound = "alarm.wav";
                                break;
                            case SoundType.DevOnLine:
                            case SoundType.MainLinkConnection:
                            case SoundType.ViceLinkConnection:
                                sound = "LinkOn.wav";
                                break;
                            case SoundType.ExceptionOffLine:
                                sound = "ExptionOffLine.wav";
                                break;
                            case SoundType.DevOffLine:
                            case SoundType.MainLinkDiscon:
                            case SoundType.ViceLinkDiscon:
                                sound = "LinkOff.wav";
                                break;
                        }


                        var path = AlarmSoundPath + "\\" + sound;
                        if (File.Exists(path))
                        {
                            IsPlaying = true;
                            SoundPlayer p = new SoundPlayer(path);
                            SoundType s;
                            // The entry is dequeued before playback, so a file that fails to play
                            // is still dropped from the queue.
                            LsSound.TryDequeue(out s);
                            try
                            {
                                // SoundPlayer.Play returns once playback has started on another
                                // thread, so the loop moves on without waiting for the sound to
                                // end. An InvalidOperationException for a file that can't be
                                // played is swallowed.
                                p.Play();
                            }
                            catch (InvalidOperationException)
                            {
                            }
                        }

                    }
                    IsPlaying = false;
                });

        }

    }

    /// <summary>
    /// Settings for one event's sound; only EvenType, SoundName and the three flags are set in this
    /// file.
    /// </summary>
    [Serializable]
    public class EventSoundItem
    {
        /// <summary>
        /// 事件类型
        /// </summary>
        public SoundType EvenType { get; set; }
        /// <summary>
        /// 音频存储路径
        /// </summary>
        public string SoundPath { get; set; }

        /// <summary>
        ///  从XML名称
        /// </summary>
        public string SoundName { get; set; }
        /// <summary>
        /// 音频名称
        /// </summary>
        public string SoundValue { get; set; }

        /// <summary>
        /// 是否启用播报
        /// </summary>
        public bool IsEnablePlay { get; set; }

        /// <summary>
        /// 是否启用文本
        /// </summary>
        public bool IsEnablePlayTxt { get; set; }

        /// <summary>
        /// 是否经常MSG
        /// </summary>
        public bool IsEnableShowMsg { get; set; }

        /// <summary>
        /// 播报文本
        /// </summary>
        public string PlayTxt { get; set; }

    }

}
