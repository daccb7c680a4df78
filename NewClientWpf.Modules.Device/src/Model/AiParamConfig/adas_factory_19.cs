/*
 * Holds the calibration set that AdasCalibrationModel stores under adas_factory_19: the same eight
 * integer horizon and pole keys as adas_factory_16, followed by nine double values with ms_ and
 * yz_adas_ prefixes. Every property pairs a fixed JsonProperty key with a setter that routes the
 * backing field by reference through ModelBase.RaisePropertyChanged. The class does not derive
 * from adas_factory_16, so a change to a shared key has to be made in both classes to keep them
 * matching.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
    public class adas_factory_19 : ModelBase{
            /// <summary>
            /// Declared identically to the horizon pair in adas_factory_16, but held in this
            /// object's own field, so writing one object leaves the other unchanged.
            /// </summary>
            private int _adas_horizon_x;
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
            /// The three pole positions are stored as x then y ints in the order leftdown,
            /// middleup, rightdown, matching adas_factory_16 key for key.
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
        
            /// <summary>
            /// rightdown is the last of the eight integer fields; everything after it is a double.
            /// </summary>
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
            /// The double values begin here. Of the nine, only ms_cam_to_center and
            /// ms_cam_to_front_bumper share keys with adas_factory_16; ms_car_length, ms_car_width
            /// and the rest exist only in this class.
            /// </summary>
            private double _ms_car_length;
            [JsonProperty("ms_car_length")]
            public double ms_car_length
            {
                set { this.RaisePropertyChanged<double>(() => ms_car_length, ref _ms_car_length, value); }
                get { return _ms_car_length; }
            }
        
            private double _ms_car_width;
            [JsonProperty("ms_car_width")]
            public double ms_car_width
            {
                set { this.RaisePropertyChanged<double>(() => ms_car_width, ref _ms_car_width, value); }
                get { return _ms_car_width; }
            }
        
            /// <summary>
            /// This class has ms_cam_to_ground where adas_factory_16 has adas_camera_height; the
            /// keys differ, so JSON written for one class does not fill that field in the other.
            /// </summary>
            private double _ms_cam_to_ground;
            [JsonProperty("ms_cam_to_ground")]
            public double ms_cam_to_ground
            {
                set { this.RaisePropertyChanged<double>(() => ms_cam_to_ground, ref _ms_cam_to_ground, value); }
                get { return _ms_cam_to_ground; }
            }
        
            private double _ms_cam_to_center;
            [JsonProperty("ms_cam_to_center")]
            public double ms_cam_to_center
            {
                set { this.RaisePropertyChanged<double>(() => ms_cam_to_center, ref _ms_cam_to_center, value); }
                get { return _ms_cam_to_center; }
            }
        
            private double _ms_cam_to_front_bumper;
            [JsonProperty("ms_cam_to_front_bumper")]
            public double ms_cam_to_front_bumper
            {
                set { this.RaisePropertyChanged<double>(() => ms_cam_to_front_bumper, ref _ms_cam_to_front_bumper, value); }
                get { return _ms_cam_to_front_bumper; }
            }
        
            /// <summary>
            /// ms_cam_focus and ms_cam_dx_sensor are plain doubles with no range check; zero,
            /// negative or fractional values are all stored as given.
            /// </summary>
            private double _ms_cam_focus;
            [JsonProperty("ms_cam_focus")]
            public double ms_cam_focus
            {
                set { this.RaisePropertyChanged<double>(() => ms_cam_focus, ref _ms_cam_focus, value); }
                get { return _ms_cam_focus; }
            }
        
            private double _ms_cam_dx_sensor;
            [JsonProperty("ms_cam_dx_sensor")]
            public double ms_cam_dx_sensor
            {
                set { this.RaisePropertyChanged<double>(() => ms_cam_dx_sensor, ref _ms_cam_dx_sensor, value); }
                get { return _ms_cam_dx_sensor; }
            }
        
            /// <summary>
            /// The two angle keys use a yz_adas_ prefix, unlike the ms_ keys above, and must be
            /// kept exactly as written for Newtonsoft to match them.
            /// </summary>
            private double _yz_adas_camera_angle_x;
            [JsonProperty("yz_adas_camera_angle_x")]
            public double yz_adas_camera_angle_x
            {
                set { this.RaisePropertyChanged<double>(() => yz_adas_camera_angle_x, ref _yz_adas_camera_angle_x, value); }
                get { return _yz_adas_camera_angle_x; }
            }
        
            /// <summary>
            /// A key missing from the JSON leaves this field at 0.0, like every double in the
            /// class, so a zero angle and an absent angle read the same.
            /// </summary>
            private double _yz_adas_camera_angle_y;
            [JsonProperty("yz_adas_camera_angle_y")]
            public double yz_adas_camera_angle_y
            {
                set { this.RaisePropertyChanged<double>(() => yz_adas_camera_angle_y, ref _yz_adas_camera_angle_y, value); }
                get { return _yz_adas_camera_angle_y; }
            }
        

    }
}
