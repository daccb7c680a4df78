/*
 * Holds the calibration set that AdasCalibrationModel stores under the key adas_factory_16:
 * integer x/y pairs for a horizon and for three pole positions named leftdown, middleup and
 * rightdown, plus five double values. Each property has a fixed JSON key and a setter that hands
 * its backing field by reference to ModelBase.RaisePropertyChanged. The first eight keys also
 * appear in adas_factory_19, but this class keeps its own fields, so the two sets are edited and
 * serialized independently.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
    public class adas_factory_16 : ModelBase{
            private int _adas_horizon_x;
            /// <summary>
            /// The horizon is stored as two separate ints, so moving it means two property sets,
            /// each going through its own RaisePropertyChanged call.
            /// </summary>
            [JsonProperty("adas_horizon_x")]
            public int adas_horizon_x
            {
                set { this.RaisePropertyChanged<int>(() => adas_horizon_x, ref _adas_horizon_x, value); }
                get { return _adas_horizon_x; }
            }
        
            private int _adas_horizon_y;
            [JsonProperty("adas_horizon_y")]
            public int adas_horizon_y
            {
                set { this.RaisePropertyChanged<int>(() => adas_horizon_y, ref _adas_horizon_y, value); }
                get { return _adas_horizon_y; }
            }
        
            /// <summary>
            /// The three pole positions follow the same pattern as the horizon: an x field, then
            /// its y field, in the order leftdown, middleup, rightdown.
            /// </summary>
            private int _adas_pole_video_leftdown_x;
            [JsonProperty("adas_pole_video_leftdown_x")]
            public int adas_pole_video_leftdown_x
            {
                set { this.RaisePropertyChanged<int>(() => adas_pole_video_leftdown_x, ref _adas_pole_video_leftdown_x, value); }
                get { return _adas_pole_video_leftdown_x; }
            }
        
            private int _adas_pole_video_leftdown_y;
            [JsonProperty("adas_pole_video_leftdown_y")]
            public int adas_pole_video_leftdown_y
            {
                set { this.RaisePropertyChanged<int>(() => adas_pole_video_leftdown_y, ref _adas_pole_video_leftdown_y, value); }
                get { return _adas_pole_video_leftdown_y; }
            }
        
            /// <summary>
            /// middleup sits between the two down positions in both declaration and key naming; its
            /// pair is adas_pole_video_middleup_x with adas_pole_video_middleup_y.
            /// </summary>
            private int _adas_pole_video_middleup_x;
            [JsonProperty("adas_pole_video_middleup_x")]
            public int adas_pole_video_middleup_x
            {
                set { this.RaisePropertyChanged<int>(() => adas_pole_video_middleup_x, ref _adas_pole_video_middleup_x, value); }
                get { return _adas_pole_video_middleup_x; }
            }
        
            private int _adas_pole_video_middleup_y;
            [JsonProperty("adas_pole_video_middleup_y")]
            public int adas_pole_video_middleup_y
            {
                set { this.RaisePropertyChanged<int>(() => adas_pole_video_middleup_y, ref _adas_pole_video_middleup_y, value); }
                get { return _adas_pole_video_middleup_y; }
            }
        
            private int _adas_pole_video_rightdown_x;
            [JsonProperty("adas_pole_video_rightdown_x")]
            public int adas_pole_video_rightdown_x
            {
                set { this.RaisePropertyChanged<int>(() => adas_pole_video_rightdown_x, ref _adas_pole_video_rightdown_x, value); }
                get { return _adas_pole_video_rightdown_x; }
            }
        
            private int _adas_pole_video_rightdown_y;
            [JsonProperty("adas_pole_video_rightdown_y")]
            public int adas_pole_video_rightdown_y
            {
                set { this.RaisePropertyChanged<int>(() => adas_pole_video_rightdown_y, ref _adas_pole_video_rightdown_y, value); }
                get { return _adas_pole_video_rightdown_y; }
            }
        
            /// <summary>
            /// From here the fields switch to double, so a value such as 1.75 is kept as given,
            /// while the int fields above hold whole numbers only.
            /// </summary>
            private double _adas_pole_width;
            [JsonProperty("adas_pole_width")]
            public double adas_pole_width
            {
                set { this.RaisePropertyChanged<double>(() => adas_pole_width, ref _adas_pole_width, value); }
                get { return _adas_pole_width; }
            }
        
            private double _adas_pole_to_cam;
            [JsonProperty("adas_pole_to_cam")]
            public double adas_pole_to_cam
            {
                set { this.RaisePropertyChanged<double>(() => adas_pole_to_cam, ref _adas_pole_to_cam, value); }
                get { return _adas_pole_to_cam; }
            }
        
            /// <summary>
            /// A key missing from the JSON leaves its double at 0.0, which reads the same as an
            /// explicit zero.
            /// </summary>
            private double _adas_camera_height;
            [JsonProperty("adas_camera_height")]
            public double adas_camera_height
            {
                set { this.RaisePropertyChanged<double>(() => adas_camera_height, ref _adas_camera_height, value); }
                get { return _adas_camera_height; }
            }
        
            /// <summary>
            /// The last two keys use an ms_ prefix instead of adas_; the JSON names must be kept
            /// exactly as written, prefix included, because Newtonsoft matches them by this string.
            /// </summary>
            private double _ms_cam_to_center;
            [JsonProperty("ms_cam_to_center")]
            public double ms_cam_to_center
            {
                set { this.RaisePropertyChanged<double>(() => ms_cam_to_center, ref _ms_cam_to_center, value); }
                get { return _ms_cam_to_center; }
            }
        
            /// <summary>
            /// ms_cam_to_center and ms_cam_to_front_bumper are also declared in adas_factory_19
            /// under the same keys, but each class stores its own copy.
            /// </summary>
            private double _ms_cam_to_front_bumper;
            [JsonProperty("ms_cam_to_front_bumper")]
            public double ms_cam_to_front_bumper
            {
                set { this.RaisePropertyChanged<double>(() => ms_cam_to_front_bumper, ref _ms_cam_to_front_bumper, value); }
                get { return _ms_cam_to_front_bumper; }
            }
        

    }
}
