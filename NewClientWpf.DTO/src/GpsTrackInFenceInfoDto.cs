/*
 * Converts a GPSTrackInFenceInfo_S record into a GpsTrackInFenceInfoModel. Begin and end times
 * pass through ToDTime, integer coordinates are divided by 1e6, and start and end points are also
 * rendered as text.
 */
using NewClientWpf.Data;
using NewClientWpf.Model;
using NewClientWpf.Util;

namespace NewClientWpf.DTO {
    public static class GpsTrackInFenceInfoDto {

        public static GpsTrackInFenceInfoModel ConvertDto(GPSTrackInFenceInfo_S entity) {
            // Numeric coordinates are set even when zero, but the text forms stay empty unless
            // IsGpsValid passes. For example, nStartJingDu 113123456 and nStartWeiDu 22543210 give
            // "113.123456,22.543210", with the JingDu value first and the current culture's
            // decimal separator.
            return new GpsTrackInFenceInfoModel {
                DevId = entity.nDevID,
                EnterTime = entity.BeginTime.ToDTime(),
                LeaveTime = entity.EndTime.ToDTime(),
                StartLongitude = entity.nStartJingDu / 1e6,
                StartLatitude = entity.nStartWeiDu / 1e6,
                EndLongitude = entity.nEndJingDu / 1e6,
                EndLatitude = entity.nEndWeiDu / 1e6,
                EnterLocation =
                    IsGpsValid(entity.nStartWeiDu, entity.nStartJingDu)
                        ? $"{entity.nStartJingDu / 1e6:f6},{entity.nStartWeiDu / 1e6:f6}"
                        : string.Empty,
                LeaveLocation =
                    IsGpsValid(entity.nEndWeiDu, entity.nEndJingDu)
                        ? $"{entity.nEndJingDu / 1e6:f6},{entity.nEndWeiDu / 1e6:f6}"
                        : string.Empty,
                Reserve = CommonHelper.GetStringFromBytes(entity.szRes)
            };
        }

        /// <summary>
        /// Both arguments must be non-zero, and a single zero coordinate is enough to reject the
        /// point, so argument order does not change the result.
        /// </summary>
        private static bool IsGpsValid(int latitude, int longitude) {
            return latitude != 0 && longitude != 0;
        }

    }
}
