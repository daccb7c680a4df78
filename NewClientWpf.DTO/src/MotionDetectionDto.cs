/*
 * Maps motion-detection settings between the native GPSMotionParam_S and MotionDetectionModel,
 * where Enable and Sensitive are held as text.
 */
using NewClientWpf.Data;
using NewClientWpf.Model;
using System;

namespace NewClientWpf.DTO
{
    public static class MotionDetectionDto
    {
        public static MotionDetectionModel ConvertDto(GPSMotionParam_S entity)
        {
            var model = new MotionDetectionModel()
            {
                MotionMask = entity.nMask,
                Enable = entity.bEnable.ToString(),
                Sensitive = entity.nSensitive.ToString()
            };
            return model;
        }

        /// <summary>
        /// Convert.ToInt32 parses the text back: "1" gives 1, null gives 0, and non-numeric text
        /// throws FormatException.
        /// </summary>
        public static GPSMotionParam_S ConvertOtD(MotionDetectionModel model)
        {
            return new GPSMotionParam_S
            {
                nMask = model.MotionMask,
                bEnable = Convert.ToInt32(model.Enable),
                nSensitive = Convert.ToInt32(model.Sensitive)
            };
        }
    }
}
