/*
 * Converts alarm action settings between the byte-oriented AlarmActionEx_S struct and
 * AlarmActionExModel, field by field in both directions. ConvertDto decodes byte-array text fields
 * with CommonHelper.GetStringFromBytes. ConvertOtD re-encodes them with UTF-8 and narrows three
 * numeric fields to byte, so edits to one method's field pairings must be matched in the other.
 */
using System.Text;
using NewClientWpf.Data;
using NewClientWpf.Model;
using NewClientWpf.Util;

namespace NewClientWpf.DTO {
    public static class AlarmActionExDto {

        /// <summary>
        /// Field names differ between the two types: A_AlarmVideoCount lands in RecordVideoSecond,
        /// C_* in the Snap* properties and V_Stream in StreamType. ConvertOtD reverses the same 16
        /// pairings.
        /// </summary>
        public static AlarmActionExModel ConvertDto(AlarmActionEx_S entity) {
            return new AlarmActionExModel {
                AlarmCount = entity.A_Count,
                AlarmType = entity.A_Type,
                AlarmVideoCloseSecond = entity.A_VideoCloseSecond,
                RecordVideoSecond = entity.A_AlarmVideoCount,
                AlarmWav = CommonHelper.GetStringFromBytes(entity.A_Wav),
                Channel = entity.V_Channel,
                RecordChannel = entity.R_Channel,
                Reserve = CommonHelper.GetStringFromBytes(entity.Reserve),
                SnapChannel = entity.C_Channel,
                SnapCount = entity.C_Count,
                SnapTimeInterval = entity.C_TimeInterval,
                StreamType = entity.V_Stream,
                cSetBit = entity.cSetBit,
                cSetBitEx = entity.cSetBitEx,
                sReserve1 = entity.sReserve1,
                sReserve2 = entity.sReserve2
            };
        }

        /// <summary>
        /// Encoding.UTF8.GetBytes throws ArgumentNullException on a null AlarmWav or Reserve. The
        /// array it returns is as long as the encoded text. The byte casts keep only the low 8 bits
        /// in an unchecked context, so a StreamType of 300 becomes 44.
        /// </summary>
        public static AlarmActionEx_S ConvertOtD(AlarmActionExModel model) {
            return new AlarmActionEx_S {
                A_Count = model.AlarmCount,
                A_Type = model.AlarmType,
                A_VideoCloseSecond = model.AlarmVideoCloseSecond,
                A_AlarmVideoCount = model.RecordVideoSecond,
                A_Wav = Encoding.UTF8.GetBytes(model.AlarmWav),
                V_Channel = model.Channel,
                R_Channel = model.RecordChannel,
                Reserve = Encoding.UTF8.GetBytes(model.Reserve),
                C_Channel = model.SnapChannel,
                C_Count = model.SnapCount,
                C_TimeInterval = model.SnapTimeInterval,
                V_Stream = (byte)model.StreamType,
                cSetBit = (byte)model.cSetBit,
                cSetBitEx = (byte)model.cSetBitEx,
                sReserve1 = model.sReserve1,
                sReserve2 = model.sReserve2
            };
        }

    }
}
