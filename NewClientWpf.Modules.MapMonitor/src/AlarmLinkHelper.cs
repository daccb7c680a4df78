/*
 * Turns a device alarm into the configured linked actions: locating the vehicle on the map,
 * opening video previews, taking snapshots, playing a sound, recording and starting or stopping
 * talk-back. Each entry point gets the device's alarm action from AlarmActionHelper and returns
 * early if none is configured or the current time is outside its defend window. It then calls the
 * Do*AlarmLink methods, each guarded by a user permission check. Most actions are handed off as
 * Prism events through the shared event aggregator. Snapshot and audio work blocks its thread, so
 * the entry points run it on background tasks.
 */
using CommonServiceLocator;
using Prism.Events;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using System;
using System.IO;
using System.Media;
using System.Threading;
using System.Threading.Tasks;
using NewClientWpf.Model;
using NewClientWpf.DTO;

namespace NewClientWpf.Modules.MapMonitor
{
    /// <summary>
    /// Used only through the Instance singleton; the constructor is private.
    /// </summary>
    public class AlarmLinkHelper
    {
        /// <summary>
        /// Created when the type is initialised, so the service locator must already provide an
        /// IEventAggregator before this class is first used.
        /// </summary>
        public static readonly AlarmLinkHelper Instance = new AlarmLinkHelper();
        /// <summary>
        /// Every event this helper publishes goes through this aggregator, so subscribers elsewhere
        /// in the client carry out the actual preview, recording, map and talk-back work.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        private AlarmLinkHelper()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }

        /// <summary>
        /// The talk-back permission is read once at the start because two places below use it: the
        /// alarm-end branch and the final talk-back step.
        /// </summary>
        public void DoAlarmAction(string devId, ushort alarmType, DateTime alarmTime)
        {
            var hasTalkBackPermission = UserPrivilegeManager.Instance.HasPermission("623", "monitor.audio.talkback");
            // Devices without any alarm-link configuration are skipped before any action lookup.
            if (AlarmActionHelper.Instance.HasConfigAlarmLink(devId) == false)
            {
                return;
            }

            AlarmActionSerializeModel alarmAction = AlarmActionHelper.Instance.GetAlarmActionByDevId(devId, alarmType);


            // Filled through the ref argument below with the alarm type to use when this alarm
            // counts as an alarm end.
            var newAlarmType = 0;
            // When this branch is taken, the method returns right after the talk-back stop. The
            // null, defend-time and arrears checks and all other linked actions are skipped.
            // Without talk-back permission the alarm falls through to the normal path below.
            if (AlarmActionHelper.Instance.HasAlarmActtionByAlarmEndType(devId, alarmType, ref newAlarmType) && hasTalkBackPermission)
            {
                //若包含在 事件结束 里的话，那么也会处理结束报警；否则还是走原来逻辑
                alarmAction = AlarmActionHelper.Instance.GetAlarmActionByDevId(devId, newAlarmType);
                DoTalkBackAlarmLink(alarmAction, true);
                return;
            }

            if (alarmAction == null)
            {
                return;
            }

            if (!IsInDefendTime(alarmAction))
            {
                return;
            }

            var device = DeviceManager.Instance.GetDevice(devId);

            // A device that IsArrear reports true for gets no linked actions at all. The later
            // security entry points do not make this check.
            if (CommonHelper.IsArrear(device))
                return;

            //处理地图定位报警联动
            DoMapLocateVehicleAlarmLink(alarmAction);

            //处理视频预览报警联动
            if (UserPrivilegeManager.Instance.HasPermission("621", "video"))
            {
                DoVideoPreviewAlarmLink(alarmAction, device, alarmTime);
            }

            // 处理抓拍报警联动
            if (UserPrivilegeManager.Instance.HasPermission("625", "monitor.menus.snapshot"))
            {
                // Snapshot linking can sleep between rounds, so it runs on a task to keep the
                // alarm caller from blocking.
                Task.Factory.StartNew(() =>
                                      DoSnapshotAlarmLink(alarmAction, device));
            }

            // 处理音频报警联动
            if (UserPrivilegeManager.Instance.HasPermission("622", "audio"))
            {
                // Audio playback uses PlaySync and may repeat several times, so it also runs off
                // the calling thread.
                Task.Factory.StartNew(() =>
                                      DoAudioAlarmLink(alarmAction));
            }

            // 处理录像报警联动
            if (UserPrivilegeManager.Instance.HasPermission("627", "record"))
            {
                DoVideoRecordAlarmLink(alarmAction, device);
            }

            // 处理语音报警联动
            if (hasTalkBackPermission)
            {
                DoTalkBackAlarmLink(alarmAction);
            }


        }

        /// <summary>
        /// Handles the end of a security alarm with the same configuration, null and defend-time
        /// gates as DoSecurityAlarmLink. Its only action is a talk-back call, made with isEnd
        /// false.
        /// </summary>
        public void DoSecurityAlarmLinkEnd(string devId, int alarmType, DateTime alarmTime)
        {
            if (AlarmActionHelper.Instance.HasConfigAlarmLink(devId) == false)
            {
                return;
            }

            var alarmAction = AlarmActionHelper.Instance.GetAlarmActionByDevId(devId, alarmType);

            if (alarmAction == null)
            {
                return;
            }

            if (!IsInDefendTime(alarmAction))
            {
                return;
            }
            // The device is looked up here but is not passed to the talk-back call, which looks it
            // up again by id.
            var device = DeviceManager.Instance.GetDevice(devId);

            // 处理语音报警联动
            if (UserPrivilegeManager.Instance.HasPermission("623", "monitor.audio.talkback"))
            {
                DoTalkBackAlarmLink(alarmAction, isEnd: false);
            }

        }

        /// <summary>
        /// Runs the same action sequence as DoAlarmAction, in the same order. It has no alarm-end
        /// branch and no arrears check, and it takes an int alarm type.
        /// </summary>
        public void DoSecurityAlarmLink(string devId, int alarmType, DateTime alarmTime)
        {
            if (AlarmActionHelper.Instance.HasConfigAlarmLink(devId) == false)
            {
                return;
            }

            var alarmAction = AlarmActionHelper.Instance.GetAlarmActionByDevId(devId, alarmType);

            if (alarmAction == null)
            {
                return;
            }

            if (!IsInDefendTime(alarmAction))
            {
                return;
            }

            var device = DeviceManager.Instance.GetDevice(devId);

            //处理地图定位报警联动
            DoMapLocateVehicleAlarmLink(alarmAction);

            //处理视频预览报警联动
            if (UserPrivilegeManager.Instance.HasPermission("621", "video"))
            {
                DoVideoPreviewAlarmLink(alarmAction, device, alarmTime);
            }

            // 处理抓拍报警联动
            if (UserPrivilegeManager.Instance.HasPermission("625", "monitor.menus.snapshot"))
            {
                Task.Factory.StartNew(() =>
                                      DoSnapshotAlarmLink(alarmAction, device));
            }

            // 处理音频报警联动
            if (UserPrivilegeManager.Instance.HasPermission("622", "audio"))
            {
                Task.Factory.StartNew(() =>
                                      DoAudioAlarmLink(alarmAction));
            }

            // 处理录像报警联动
            if (UserPrivilegeManager.Instance.HasPermission("627", "record"))
            {
                DoVideoRecordAlarmLink(alarmAction, device);
            }


            // 处理语音报警联动
            if (UserPrivilegeManager.Instance.HasPermission("623", "monitor.audio.talkback"))
            {
                DoTalkBackAlarmLink(alarmAction);
            }

        }

        /// <summary>
        /// Publishes one preview event per channel selected in the Channel mask. A mask of 0 or a
        /// disabled flag means no previews.
        /// </summary>
        public void DoVideoPreviewAlarmLink(AlarmActionSerializeModel alarmAction, DeviceModel device, DateTime alarmTime)
        {
            if (alarmAction.VideoEnable == false || alarmAction.Channel == 0)
            {
                return;
            }

            // Only indexes below device.ChannelNum are tested, so mask bits at or above the
            // channel count are ignored.
            for (var channelIndex = 0; channelIndex < device.ChannelNum; channelIndex++)
            {
                if (BitHelper.BitGet(channelIndex, alarmAction.Channel) == 0)
                {
                    continue;
                }

                // The auto-close settings and the alarm time are passed along, so the subscriber
                // can close the preview after AlarmVideoCloseSecond seconds.
                var eventParam = new VideoPreviewAlarmLinkEventParam { DevId = alarmAction.DevId, ChIndex = channelIndex, ChName = device.Channels[channelIndex], IsAllowAutoClose = alarmAction.AlarmVideoAutoCloseEnable, AutoCloseInterval = (int)alarmAction.AlarmVideoCloseSecond, AlarmTime = alarmTime };
                CommonHelper.LogDebug("triggered video preview alarm action,devId(" + alarmAction.DevId + "),chname(" + eventParam.ChName + ")");
                _eventAggregator.GetEvent<VideoPreviewAlarmLinkEvent>().Publish(eventParam);
            }
        }

        /// <summary>
        /// Called on a background task from the entry points. JT devices get one snapshot task per
        /// selected channel, with count and interval inside it. Other devices are driven here round
        /// by round.
        /// </summary>
        public void DoSnapshotAlarmLink(AlarmActionSerializeModel alarmAction, DeviceModel device)
        {
            if (alarmAction.SnapshotEnable == false || alarmAction.SnapChannel == 0)
            {
                return;
            }

            CommonHelper.LogDebug(String.Format("triggered snapshot alarm action,devId({0}),play count({1})", alarmAction.DevId, alarmAction.SnapCount));

            // 808协议的抓拍
            if (device.IsJtDev)
            {
                // For a JT device, SnapshotNum and SnapshotInterval are set on each task, so this
                // loop queues tasks only once and never sleeps.
                for (var channelIndex = 0; channelIndex < device.ChannelNum; channelIndex++)
                {
                    if (BitHelper.BitGet(channelIndex, alarmAction.SnapChannel) == 0)
                    {
                        continue;
                    }

                    var snapShotParam = new SnapShotParamModel
                    {
                        ChannelIndex = channelIndex,
                        ChannelName = device.Channels[channelIndex],
                        DevId = alarmAction.DevId,
                        DevName = device.DevName,
                        IsJtDev = device.IsJtDev,
                        SnapshotNum = (int)alarmAction.SnapCount,
                        SnapshotInterval = (int)alarmAction.SnapTimeInterval
                    };

                    var snapShot = new DeviceSnapshot(snapShotParam);
                    SnapshotManager.Instance.AddNewSnapshotTask(snapShot);
                }
            }
            else
            {
                // Example: SnapCount 3 and SnapTimeInterval 2 give three rounds, each queuing one
                // task per selected channel and then sleeping 2000 ms. That is about 6 seconds in
                // total, including the sleep after the last round.
                for (var i = 0; i < alarmAction.SnapCount; i++)
                {
                    CommonHelper.LogDebug(String.Format("dev({0})第{1}次抓拍开始", device.DevName, i));
                    for (var channelIndex = 0; channelIndex < device.ChannelNum; channelIndex++)
                    {
                        if (BitHelper.BitGet(channelIndex, alarmAction.SnapChannel) == 0)
                        {
                            continue;
                        }

                        var snapShotParam = new SnapShotParamModel
                        {
                            ChannelIndex = channelIndex,
                            ChannelName = device.Channels[channelIndex],
                            DevId = alarmAction.DevId,
                            DevName = device.DevName,
                            IsJtDev = device.IsJtDev
                        };
                        var snapShot = new DeviceSnapshot(snapShotParam);
                        SnapshotManager.Instance.AddNewSnapshotTask(snapShot);
                    }
                    // Blocks the current thread, which is why this method is started with
                    // Task.Factory.StartNew.
                    Thread.Sleep(alarmAction.SnapTimeInterval * 1000);
                    CommonHelper.LogDebug(String.Format("dev({0})第{1}次抓拍结束", device.DevName, i));
                }
            }
        }

        /// <summary>
        /// Plays the configured wav file AlarmCount times, one play after another, each waiting for
        /// the previous one to finish.
        /// </summary>
        public void DoAudioAlarmLink(AlarmActionSerializeModel alarmAction)
        {
            if (alarmAction.AudioAlarmEnable == false || string.IsNullOrEmpty(alarmAction.AlarmWav))
            {
                return;
            }

            CommonHelper.LogDebug(String.Format("triggered audio alarm action,devId({0}),play count({1})", alarmAction.DevId, alarmAction.AlarmCount));

            for (var i = 0; i < alarmAction.AlarmCount; i++)
            {
                // Checked on every play. If the file disappears, the remaining plays are abandoned
                // instead of failing.
                if (!File.Exists(alarmAction.AlarmWav))
                    return;

                // Any exception from loading or playing is swallowed, so a bad file just moves on
                // to the next play.
                try
                {
                    var soundPlayer = new SoundPlayer(alarmAction.AlarmWav);
                    soundPlayer.PlaySync();
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Like the preview link, this publishes one record event per channel selected in the
        /// RecordChannel mask, below device.ChannelNum. RecordVideoSecond is passed as the record
        /// length.
        /// </summary>
        public void DoVideoRecordAlarmLink(AlarmActionSerializeModel alarmAction, DeviceModel device)
        {
            if (alarmAction.AlarmLinkVideoEnable == false || alarmAction.RecordChannel == 0)
            {
                return;
            }

            for (var channelIndex = 0; channelIndex < device.ChannelNum; channelIndex++)
            {
                if (BitHelper.BitGet(channelIndex, alarmAction.RecordChannel) == 0)
                {
                    continue;
                }

                var eventParam = new RecordAlarmLinkEventParam
                {
                    DevId = alarmAction.DevId,
                    ChIndex = channelIndex,
                    ChName = device.Channels[channelIndex],
                    RecordTime = (int)alarmAction.RecordVideoSecond
                };
                CommonHelper.LogDebug(String.Format("triggered video record alarm action,devId({0}),chname({1}),recordtime({2})", alarmAction.DevId, eventParam.ChName, eventParam.RecordTime));
                _eventAggregator.GetEvent<RecordAlarmLinkEvent>().Publish(eventParam);
            }
        }

        /// <summary>
        /// 处理地图定位报警联动
        /// </summary>
        /// <param name="alarmAction"></param>
        public void DoMapLocateVehicleAlarmLink(AlarmActionSerializeModel alarmAction)
        {
            if (alarmAction.MapLockEnable == false)
            {
                return;
            }

            CommonHelper.LogDebug("triggered map locate alarm action: (" + alarmAction.DevId + ")");

            // Only the device id is sent; the subscriber handles finding and showing the vehicle.
            _eventAggregator.GetEvent<LocateVehicleInMapFromAlarmLinkEvent>().Publish(alarmAction.DevId);

        }

        /// <summary>
        /// 语音通话报警联动
        /// </summary>
        /// <param name="alarmAction"></param>
        public void DoTalkBackAlarmLink(AlarmActionSerializeModel alarmAction, bool isEnd = false)
        {
            // The null check matters because DoAlarmAction may pass an action looked up for the
            // alarm-end type, which can be null.
            if (alarmAction == null || !alarmAction.TalkBackEnable)
                return;
            CommonHelper.LogDebug(String.Format("triggered TalkBack  alarm  action: isEnd:{1} ({0})", alarmAction.DevId, isEnd));

            var device = DeviceManager.Instance.GetDevice(alarmAction.DevId);
            // This model is filled in but never published; the events below carry their own new
            // instances.
            var eventParam = new TalkBackNotifyModel() { DevId = alarmAction.DevId };
            eventParam.DevName = device?.DevName;
            eventParam.AlarmTime = DateTime.Now;

            //已经确认是不是在线的这一个过滤必须做，否则后面经纬度信息为空可能会导致空引用问题
            if (device != null && device.IOnline == 1)
            {
                double tempLatitude = 0, tempLongitude = 0;//纬度和经度临时字段
                // If a coordinate string fails to parse, the value stays 0 instead of throwing.
                double.TryParse(device.nWeiDu, out tempLatitude);
                double.TryParse(device.nJingDu, out tempLongitude);
                // isEnd picks the stop event over the start event. Both payloads are built the
                // same way, with AutoStart true.
                if (isEnd)
                {
                    _eventAggregator.GetEvent<NotifyIo3TriggerTalkBackStopEvent>().Publish(new TalkBackNotifyModel()
                    {
                        DevId = alarmAction.DevId,
                        DevName = device?.DevName,
                        AlarmTime = DateTime.Now,
                        Latitude = tempLatitude,
                        Longitude = tempLongitude,
                        AutoStart = true // 报警联动触发的对讲,都是自动打开的
                    });
                }
                else
                {
                    _eventAggregator.GetEvent<NotifyIo3TriggerTalkBackEvent>().Publish(new TalkBackNotifyModel()
                    {
                        DevId = alarmAction.DevId,
                        DevName = device?.DevName,
                        AlarmTime = DateTime.Now,
                        Latitude = tempLatitude,
                        Longitude = tempLongitude,
                        AutoStart = true // 报警联动触发的对讲,都是自动打开的
                    });
                }
            }
        }

        /// <summary>
        /// Compares only the time of day: the configured start and end are moved onto today's date
        /// and both ends are inclusive. Example: with 08:00–18:00, an alarm at 12:30 passes and one
        /// at 18:00:01 does not.
        /// </summary>
        private bool IsInDefendTime(AlarmActionSerializeModel alarmAction)
        {
            var now = DateTime.Now;
            var startTime = new DateTime(now.Year, now.Month, now.Day,
                alarmAction.DefendStartTime.Hour, alarmAction.DefendStartTime.Minute, alarmAction.DefendStartTime.Second);
            var endTime = new DateTime(now.Year, now.Month, now.Day,
                alarmAction.DefendEndTime.Hour, alarmAction.DefendEndTime.Minute, alarmAction.DefendEndTime.Second);

            return now >= startTime && now <= endTime;
        }
    }

}
