/*
 * Maps alarm action settings between AlarmActionSerializeModel and AlarmActionExModel in both
 * directions, with no explicit encoding or casting step. Both methods copy the same 26 properties,
 * nearly all under equal names. The two exceptions are the alarm type, which is AlarmType on the
 * serialised side and AlarmTypeEx on the Ex model, and the talk-back flag, which is TalkBackEnable
 * on one side and TalkBack on the other.
 */
using NewClientWpf.Data;
using NewClientWpf.Model;
using NewClientWpf.Util;

namespace NewClientWpf.DTO {
    public static class AlarmActionSerializeDto {

        /// <summary>
        /// Only AlarmTypeEx receives the type. The Ex model's AlarmType, which AlarmActionExDto
        /// fills and reads, keeps its default on this path. A null entity throws
        /// NullReferenceException at the first property read. Each call builds a new model.
        /// </summary>
        public static AlarmActionExModel ConvertDto(AlarmActionSerializeModel entity) {
            return new AlarmActionExModel() {
                DevId =entity.DevId,
                AlarmTypeEx = entity.AlarmType,
                VideoEnable = entity.VideoEnable,
                AlarmVideoAutoCloseEnable = entity.AlarmVideoAutoCloseEnable,
                SnapshotEnable = entity.SnapshotEnable,
                AudioAlarmEnable = entity.AudioAlarmEnable,
                AlarmLinkVideoEnable = entity.AlarmLinkVideoEnable,
                MapLockEnable = entity.MapLockEnable,
                AlarmCount = entity.AlarmCount,
                AlarmVideoCloseSecond = entity.AlarmVideoCloseSecond,
                RecordVideoSecond = entity.RecordVideoSecond,
                AlarmWav = entity.AlarmWav,
                Channel = entity.Channel,
                RecordChannel = entity.RecordChannel,
                Reserve = entity.Reserve,
                SnapChannel = entity.SnapChannel,
                SnapCount = entity.SnapCount,
                SnapTimeInterval = entity.SnapTimeInterval,
                StreamType = entity.StreamType,
                cSetBit = entity.cSetBit,
                cSetBitEx = entity.cSetBitEx,
                sReserve1 = entity.sReserve1,
                sReserve2 = entity.sReserve2,
                DefendStartTime = entity.DefendStartTime,
                DefendEndTime = entity.DefendEndTime,
                TalkBack= entity.TalkBackEnable
            };
        }

        /// <summary>
        /// DevId is copied back as well, so the serialised result keeps its device id;
        /// AlarmTypeEx is written into AlarmType, the reverse of ConvertDto, so a round trip keeps
        /// the type.
        /// </summary>
        public static AlarmActionSerializeModel ConvertOtD(AlarmActionExModel model) {
            // The alarm type is taken from AlarmTypeEx alone. A model filled only by
            // AlarmActionExDto.ConvertDto, which sets AlarmType instead, therefore yields the
            // default AlarmType in the serialised result.
            return new AlarmActionSerializeModel {
                DevId = model.DevId,
                VideoEnable = model.VideoEnable,
                AlarmVideoAutoCloseEnable = model.AlarmVideoAutoCloseEnable,
                SnapshotEnable = model.SnapshotEnable,
                AudioAlarmEnable = model.AudioAlarmEnable,
                AlarmLinkVideoEnable = model.AlarmLinkVideoEnable,
                MapLockEnable = model.MapLockEnable,

                AlarmCount = model.AlarmCount,
                AlarmType = model.AlarmTypeEx,
                AlarmVideoCloseSecond = model.AlarmVideoCloseSecond,
                RecordVideoSecond = model.RecordVideoSecond,
                AlarmWav = model.AlarmWav,
                Channel = model.Channel,
                RecordChannel = model.RecordChannel,
                Reserve = model.Reserve,
                SnapChannel = model.SnapChannel,
                SnapCount = model.SnapCount,
                SnapTimeInterval = model.SnapTimeInterval,
                StreamType = model.StreamType,
                cSetBit = model.cSetBit,
                cSetBitEx = model.cSetBitEx,
                sReserve1 = model.sReserve1,
                sReserve2 = model.sReserve2,
                DefendStartTime = model.DefendStartTime,
                DefendEndTime = model.DefendEndTime,
                TalkBackEnable = model.TalkBack
            };
        }

    }
}
