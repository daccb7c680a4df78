/*
 * Copies video colour settings between GPSVideoColor_S and GpsColorModel in both directions.
 * nConstract maps to Contrast and nHue to Tone.
 */
using NewClientWpf.Data;
using NewClientWpf.Model;

namespace NewClientWpf.DTO
{
    public static class GpsColorDto
    {
        public static GpsColorModel ConvertDto(GPSVideoColor_S entity)
        {
            return new GpsColorModel
            {
                Brightness = entity.nBrightness,
                Contrast = entity.nConstract,
                Saturate = entity.nSaturate,
                Exposure = entity.nExposure,
                Tone = entity.nHue,
            };
        }

        /// <summary>
        /// Only Saturate is cast to byte, so in an unchecked context 256 becomes 0. The other four
        /// values are copied without a cast.
        /// </summary>
        public static GPSVideoColor_S ConvertOtD(GpsColorModel model)
        {
            return new GPSVideoColor_S
            {
                nBrightness = model.Brightness,
                nConstract = model.Contrast,
                nSaturate = (byte) model.Saturate,
                nExposure = model.Exposure,
                nHue = model.Tone,
            };
        }
    }
}
