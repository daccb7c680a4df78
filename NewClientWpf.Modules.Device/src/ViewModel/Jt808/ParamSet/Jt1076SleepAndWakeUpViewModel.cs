/*
 * Lets the user edit a device's sleep and wake-up settings and write them back to one or more
 * devices: wake-up modes, alarm triggers, the days of a weekly plan and four time slots.
 * LoadParams copies the queried values into CurrentData once per instance, with LoadPlan turning
 * each slot's "HH:mm" strings into times, and then snapshots the result into _defaultConfig for
 * OnRefresh to restore. OnSave targets the loaded device, and OnSaveToMultiDevice gets its targets
 * from a device picker callback. Both call SaveToDevice, which rebuilds the nested request shape
 * from the flat CurrentData, formats the times back to "HH:mm" and sends a "setSleepAndWakeUp"
 * command, reporting the result as a tip.
 */
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    public class Jt1076SleepAndWakeUpViewModel : JtParamSetBaseViewModel
    {
        /// <summary>
        /// Both services come from the global ServiceLocator in the constructor, so it must be set
        /// up before this view model is built.
        /// </summary>
        private IJt808NetService _jt808NetService;
        private IEventAggregator _eventAggregator;
        private Jt1076SleepAndWakeUpModel _defaultConfig; //保存下发设备的值用于回滚
        /// <summary>
        /// Stays null until LoadParams accepts a result, and OnSave uses it as its only target.
        /// </summary>
        private string _devId;
        /// <summary>
        /// Flat working copy that the view edits; SaveToDevice reads everything from here,
        /// including the four slot objects Time1 to Time4.
        /// </summary>
        public Jt1076SleepAndWakeUpModel CurrentData { get; private set; } //当前值

        public Jt1076SleepAndWakeUpViewModel()
        {
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _defaultConfig = new Jt1076SleepAndWakeUpModel();
            CurrentData = new Jt1076SleepAndWakeUpModel();
        }

        /// <summary>
        ///     弹出提示框
        /// </summary>
        /// <param name="message"></param>
        private void ShowTip(string message)
        {
            // Published as a ShowTipEvent rather than shown directly, so a subscriber to that
            // event does the display.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message
            });
        }

        public override void LoadParams(QueryJtParamResultModel param)
        {
            // Returns with nothing changed when the result has no sleep/wake-up block or a load
            // already happened, so only the first usable result fills CurrentData and the
            // snapshot.
            if (param?.Data.SleepAndWakeUp == null || HasLoaded)
            {
                return;
            }
            HasLoaded = true;
            _devId = param.DevId;

            // Wake-up modes and alarm triggers come from two nested objects and are stored side by
            // side in CurrentData; SaveToDevice splits them back into WakeUpModel and
            // WakeUpAlarmsModel.
            CurrentData.ByAlarm = param.Data.SleepAndWakeUp.WakeUpMode.ByAlarm;
            CurrentData.ByHand = param.Data.SleepAndWakeUp.WakeUpMode.ByHand;
            CurrentData.ByPlan = param.Data.SleepAndWakeUp.WakeUpMode.ByPlan;
            CurrentData.Collision = param.Data.SleepAndWakeUp.Alarms.Collision;
            CurrentData.DoorOpen = param.Data.SleepAndWakeUp.Alarms.DoorOpen;
            CurrentData.Emergence = param.Data.SleepAndWakeUp.Alarms.Emergence;

            //一周计划
            CurrentData.Monday = param.Data.SleepAndWakeUp.Plan.Day.Monday;
            CurrentData.Tuesday = param.Data.SleepAndWakeUp.Plan.Day.Tuesday;
            CurrentData.Wednesday = param.Data.SleepAndWakeUp.Plan.Day.Wednesday;
            // The model property is spelled ThursDay while the request's PlanDay uses Thursday;
            // SaveToDevice maps it back the same way.
            CurrentData.ThursDay = param.Data.SleepAndWakeUp.Plan.Day.Thursday;
            CurrentData.Friday = param.Data.SleepAndWakeUp.Plan.Day.Friday;
            CurrentData.Saturday = param.Data.SleepAndWakeUp.Plan.Day.Saturday;
            CurrentData.Sunday = param.Data.SleepAndWakeUp.Plan.Day.Sunday;

            // Slot times are filled before the snapshot below is taken, so OnRefresh restores the
            // loaded times as well.
            LoadPlan(param);

            //保存数据
            _defaultConfig.MemberClone(CurrentData);
        }

        /// <summary>
        ///     加载具体时间设置
        /// </summary>
        /// <param name="param"></param>
        private void LoadPlan(QueryJtParamResultModel param)
        {
            // A slot is matched by the Index already held in CurrentData.Time1, not by list
            // position; the first match wins, and with no match the slot keeps its current values.
            var tmp1 = param.Data.SleepAndWakeUp.Plan.Time.FirstOrDefault(t => t.Index == CurrentData.Time1.Index);
            if (tmp1 != null)
            {
                CurrentData.Time1.WakeUpFlag = tmp1.WakeUpFlag;
                // The hours and minutes are added onto the StartTime the slot already holds, so
                // with a midnight base "07:30" yields 07:30 of that day; a string that does not
                // split into exactly two parts leaves the time unchanged, and a non-numeric part
                // makes Convert.ToInt32 throw.
                var tmps = tmp1.Start.Split(':');
                if (tmps.Length == 2)
                    CurrentData.Time1.StartTime =
                        CurrentData.Time1.StartTime.AddHours(Convert.ToInt32(tmps[0]))
                            .AddMinutes(Convert.ToInt32(tmps[1]));
                // The end time is parsed the same way, independently of the start, so an end
                // earlier than the start is accepted as it is.
                var tmpes = tmp1.End.Split(':');
                if (tmpes.Length == 2)
                    CurrentData.Time1.EndTime = CurrentData.Time1.EndTime.AddHours(Convert.ToInt32(tmpes[0]))
                        .AddMinutes(Convert.ToInt32(tmpes[1]));
            }
            // Slots 2 to 4 repeat the slot 1 steps, each against its own Index.
            var tmp2 = param.Data.SleepAndWakeUp.Plan.Time.FirstOrDefault(t => t.Index == CurrentData.Time2.Index);
            if (tmp2 != null)
            {
                CurrentData.Time2.WakeUpFlag = tmp2.WakeUpFlag;
                var tmps = tmp2.Start.Split(':');
                if (tmps.Length == 2)
                    CurrentData.Time2.StartTime =
                        CurrentData.Time2.StartTime.AddHours(Convert.ToInt32(tmps[0]))
                            .AddMinutes(Convert.ToInt32(tmps[1]));
                var tmpes = tmp2.End.Split(':');
                if (tmpes.Length == 2)
                    CurrentData.Time2.EndTime = CurrentData.Time2.EndTime.AddHours(Convert.ToInt32(tmpes[0]))
                        .AddMinutes(Convert.ToInt32(tmpes[1]));
            }
            var tmp3 = param.Data.SleepAndWakeUp.Plan.Time.FirstOrDefault(t => t.Index == CurrentData.Time3.Index);
            if (tmp3 != null)
            {
                CurrentData.Time3.WakeUpFlag = tmp3.WakeUpFlag;
                var tmps = tmp3.Start.Split(':');
                if (tmps.Length == 2)
                    CurrentData.Time3.StartTime =
                        CurrentData.Time3.StartTime.AddHours(Convert.ToInt32(tmps[0]))
                            .AddMinutes(Convert.ToInt32(tmps[1]));
                var tmpes = tmp3.End.Split(':');
                if (tmpes.Length == 2)
                    CurrentData.Time3.EndTime = CurrentData.Time3.EndTime.AddHours(Convert.ToInt32(tmpes[0]))
                        .AddMinutes(Convert.ToInt32(tmpes[1]));
            }
            var tmp4 = param.Data.SleepAndWakeUp.Plan.Time.FirstOrDefault(t => t.Index == CurrentData.Time4.Index);
            if (tmp4 != null)
            {
                CurrentData.Time4.WakeUpFlag = tmp4.WakeUpFlag;
                var tmps = tmp4.Start.Split(':');
                if (tmps.Length == 2)
                    CurrentData.Time4.StartTime =
                        CurrentData.Time4.StartTime.AddHours(Convert.ToInt32(tmps[0]))
                            .AddMinutes(Convert.ToInt32(tmps[1]));
                var tmpes = tmp4.End.Split(':');
                if (tmpes.Length == 2)
                    CurrentData.Time4.EndTime = CurrentData.Time4.EndTime.AddHours(Convert.ToInt32(tmpes[0]))
                        .AddMinutes(Convert.ToInt32(tmpes[1]));
            }
        }

        /// <summary>
        ///     刷新当前数据
        /// </summary>
        public override void OnRefresh()
        {
            // Discards unsaved edits by copying the load-time snapshot back into CurrentData, the
            // reverse of the MemberClone call at the end of LoadParams.
            CurrentData.MemberClone(_defaultConfig);
        }

        /// <summary>
        ///     保存到一个设备
        /// </summary>
        public override void OnSave()
        {
            // A single-device save targets the device whose parameters were loaded.
            SaveToDevice(new List<string>() { _devId });
        }

        /// <summary>
        ///     保存到多个设备
        /// </summary>
        public override void OnSaveToMultiDevice()
        {
            // The picker is opened through an event, and the save happens only when it calls
            // SaveToMultiDevice with the chosen nodes; the flags ask for checkable, online-only
            // nodes.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            });
        }

        /// <summary>
        ///     保存到多个设备
        /// </summary>
        /// <param name="devices"></param>
        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            // Each node's NodeId is used as the device ID in the command.
            var devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }

        /// <summary>
        ///     保存到设备
        /// </summary>
        /// <param name="devs"></param>
        private void SaveToDevice(List<string> devs)
        {
            // base.OnSave runs before the empty check; with no target, IsBusy is cleared and
            // nothing is sent.
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }
            //设备ID
            var devIds = new System.Text.StringBuilder();
            // IDs are joined with a trailing comma that Trim(',') removes, so {"A1","B2"} is sent
            // as "A1,B2".
            devs.ForEach(dev => { devIds.Append(dev + ","); });

            // The flat CurrentData is rebuilt into the nested shape that LoadParams read from, so
            // every field loaded there is sent back here, and the same values go to every target.
            var cmd = new SetDevParamRequestModel<SleepAndWakeUpModel>
            {
                Cmd = "setSleepAndWakeUp",
                DevIds = devIds.ToString().Trim(','),
                Params = new SleepAndWakeUpModel
                {
                    WakeUpMode = new WakeUpModel
                    {
                        ByHand = CurrentData.ByHand,
                        ByAlarm = CurrentData.ByAlarm,
                        ByPlan = CurrentData.ByPlan
                    },
                    Alarms = new WakeUpAlarmsModel
                    {
                        Collision = CurrentData.Collision,
                        DoorOpen = CurrentData.DoorOpen,
                        Emergence = CurrentData.Emergence
                    },
                    Plan = new WakeUpPlanModel
                    {
                        Day = new PlanDay
                        {
                            Monday = CurrentData.Monday,
                            Tuesday = CurrentData.Tuesday,
                            Wednesday = CurrentData.Wednesday,
                            Thursday = CurrentData.ThursDay,
                            Friday = CurrentData.Friday,
                            Saturday = CurrentData.Saturday,
                            Sunday = CurrentData.Sunday
                        },
                        Time = new List<PlanTime>
                        {
                            new PlanTime
                            {
                                // Each slot keeps its own Index and is sent as "HH:mm", a 24-hour
                                // two-digit format that LoadPlan can split and parse again: a
                                // 07:05 start is sent as "07:05".
                                Index = CurrentData.Time1.Index,
                                WakeUpFlag = CurrentData.Time1.WakeUpFlag,
                                Start = CurrentData.Time1.StartTime.ToString("HH:mm"),
                                End = CurrentData.Time1.EndTime.ToString("HH:mm")
                            },
                            new PlanTime
                            {
                                Index = CurrentData.Time2.Index,
                                WakeUpFlag = CurrentData.Time2.WakeUpFlag,
                                Start = CurrentData.Time2.StartTime.ToString("HH:mm"),
                                End = CurrentData.Time2.EndTime.ToString("HH:mm")
                            },
                            new PlanTime
                            {
                                Index = CurrentData.Time3.Index,
                                WakeUpFlag = CurrentData.Time3.WakeUpFlag,
                                Start = CurrentData.Time3.StartTime.ToString("HH:mm"),
                                End = CurrentData.Time3.EndTime.ToString("HH:mm")
                            },
                            new PlanTime
                            {
                                Index = CurrentData.Time4.Index,
                                WakeUpFlag = CurrentData.Time4.WakeUpFlag,
                                Start = CurrentData.Time4.StartTime.ToString("HH:mm"),
                                End = CurrentData.Time4.EndTime.ToString("HH:mm")
                            },
                        }
                    }
                }
            };

            // Success needs a parsed result with ErrorCode 0. On the 30000 ms timeout IsBusy is
            // cleared and a failure tip is shown.
            _jt808NetService.WebSocketRequest(cmd, p =>
            {
                // IsBusy is cleared before the reply is parsed, so the view leaves its busy state
                // whichever tip is shown.
                IsBusy = false;
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                if (result != null && result.ErrorCode == 0)
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                else
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, () =>
            {
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, 30000);
        }
    }
}
