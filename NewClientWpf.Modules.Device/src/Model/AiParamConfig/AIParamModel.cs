/*
 * Keeps a flat set of integer and floating-point settings that move between JSON text and a
 * bindable object. Newtonsoft.Json reads each value by the key in its JsonProperty attribute and
 * assigns it through the property setter. Serializing reads the getters back out under the same
 * keys. Every setter passes its backing field by reference, together with the value and a lambda
 * naming the property, to RaisePropertyChanged from ModelBase, so changes from the deserializer
 * and from the UI take the same route. The properties share no state and need no call order; each
 * one reads and writes only its own field.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
    /// <summary>
    /// Derives from ModelBase to reach RaisePropertyChanged and declares no constructor, so a new
    /// instance starts with every int at 0 and every double at 0.0 until JSON or a caller
    /// overwrites it. Newtonsoft.Json leaves a property untouched when its key is absent, so a
    /// partial payload gives a model that mixes received values with those zeros. With default
    /// serializer settings, saving that model writes the zeros out as well.
    /// </summary>
    public class AIParamModel : ModelBase
    {
        /// <summary>
        /// Backing store for the property below. Newtonsoft.Json's default member selection skips
        /// private fields, so only the public property and its attribute appear in JSON.
        /// </summary>
        private int _enable_adas_alarm_camera_occlusion;
        /// <summary>
        /// The attribute fixes the JSON key independently of the C# name, so renaming the property
        /// keeps the wire format, while changing the string changes which key is read and written.
        /// On reading, Newtonsoft.Json falls back to a case-insensitive match; on writing, it emits
        /// exactly this spelling.
        /// </summary>
        [JsonProperty("enable_adas_alarm_camera_occlusion")]
        public int enable_adas_alarm_camera_occlusion
        {
            get
            {
                // Returns the stored field directly with no conversion, so a read has no side
                // effects and a binding that re-reads after a change sees exactly what the setter
                // stored.
                return _enable_adas_alarm_camera_occlusion;
            }
            set
            {
                // Passing the field by ref lets the ModelBase helper perform the assignment;
                // assigning the field directly here would skip that helper. The lambda must name
                // this same property and the ref must be this property's own field, because the
                // two are passed separately and nothing here checks that they belong together,
                // which matters when copying a block to add a new setting.
                RaisePropertyChanged(() => enable_adas_alarm_camera_occlusion, ref _enable_adas_alarm_camera_occlusion, value);
            }
        }


        /// <summary>
        /// The setter has no range check, so a negative or very large int from JSON or from a
        /// binding is stored as given and serialized back unchanged. Any limits must come from
        /// whatever assigns it.
        /// </summary>
        private int _adas_collision_alert_speed;
        [JsonProperty("adas_collision_alert_speed")]
        public int adas_collision_alert_speed
        {
            get
            {
                return _adas_collision_alert_speed;
            }
            set
            {
                RaisePropertyChanged(() => adas_collision_alert_speed, ref _adas_collision_alert_speed, value);
            }
        }

        /// <summary>
        /// An int key: with default serializer settings a value of 50 is written as 50 with no
        /// decimal point, unlike the double-typed properties further down.
        /// </summary>
        private int _adas_collision_alert_distance;
        [JsonProperty("adas_collision_alert_distance")]
        public int adas_collision_alert_distance
        {
            get
            {
                return _adas_collision_alert_distance;
            }
            set
            {
                RaisePropertyChanged(() => adas_collision_alert_distance, ref _adas_collision_alert_distance, value);
            }
        }

        /// <summary>
        /// Because an int cannot hold null, a JSON null under this key makes Newtonsoft.Json raise
        /// a conversion error for the deserialization instead of leaving 0 here.
        /// </summary>
        private int _adas_human_alert_speed;
        [JsonProperty("adas_human_alert_speed")]
        public int adas_human_alert_speed
        {
            get
            {
                return _adas_human_alert_speed;
            }
            set
            {
                RaisePropertyChanged(() => adas_human_alert_speed, ref _adas_human_alert_speed, value);
            }
        }

        /// <summary>
        /// Stored as an int. Assigning the same number twice still calls RaisePropertyChanged both
        /// times; whether that raises a second notification is decided in ModelBase, not here.
        /// </summary>
        private int _adas_cross_speed_limit;
        [JsonProperty("adas_cross_speed_limit")]
        public int adas_cross_speed_limit
        {
            get
            {
                return _adas_cross_speed_limit;
            }
            set
            {
                RaisePropertyChanged(() => adas_cross_speed_limit, ref _adas_cross_speed_limit, value);
            }
        }

        /// <summary>
        /// The first double in the class. Newtonsoft.Json writes doubles with a fractional part, so
        /// 1 is sent as 1.0 and 0.35 stays 0.35, while a JSON integer such as 3 reads in as 3.0.
        /// </summary>
        private double _adas_car_lane_offset_limit;
        [JsonProperty("adas_car_lane_offset_limit")]
        public double adas_car_lane_offset_limit
        {
            get
            {
                return _adas_car_lane_offset_limit;
            }
            set
            {
                RaisePropertyChanged(() => adas_car_lane_offset_limit, ref _adas_car_lane_offset_limit, value);
            }
        }

        /// <summary>
        /// Accepts any double, including negative values or values above 1, because nothing here
        /// clamps a threshold. Bounds are the concern of whatever assigns it.
        /// </summary>
        private double _adas_car_detect_threshold;
        [JsonProperty("adas_car_detect_threshold")]
        public double adas_car_detect_threshold
        {
            get
            {
                return _adas_car_detect_threshold;
            }
            set
            {
                RaisePropertyChanged(() => adas_car_detect_threshold, ref _adas_car_detect_threshold, value);
            }
        }

        /// <summary>
        /// Independent of adas_car_detect_threshold above. The two fields share nothing, so
        /// changing one never alters the other's value.
        /// </summary>
        private double _adas_person_detect_threshold;
        [JsonProperty("adas_person_detect_threshold")]
        public double adas_person_detect_threshold
        {
            get
            {
                return _adas_person_detect_threshold;
            }
            set
            {
                RaisePropertyChanged(() => adas_person_detect_threshold, ref _adas_person_detect_threshold, value);
            }
        }

        /// <summary>
        /// A two-way binding and deserialization both reach this same setter, so both paths go
        /// through the base helper in the same way.
        /// </summary>
        private double _adas_trafficsign_detect_threshold;
        [JsonProperty("adas_trafficsign_detect_threshold")]
        public double adas_trafficsign_detect_threshold
        {
            get
            {
                return _adas_trafficsign_detect_threshold;
            }
            set
            {
                RaisePropertyChanged(() => adas_trafficsign_detect_threshold, ref _adas_trafficsign_detect_threshold, value);
            }
        }

        /// <summary>
        /// Keeps whatever precision the double carries. If arithmetic produced 0.30000000000000004,
        /// a bound view shows that long fraction, because the model does no rounding.
        /// </summary>
        private double _adas_lane_detect_threshold;
        [JsonProperty("adas_lane_detect_threshold")]
        public double adas_lane_detect_threshold
        {
            get
            {
                return _adas_lane_detect_threshold;
            }
            set
            {
                RaisePropertyChanged(() => adas_lane_detect_threshold, ref _adas_lane_detect_threshold, value);
            }
        }

        /// <summary>
        /// Serialized under the same key it is read from, so a load followed by a save returns the
        /// value unchanged as long as nothing assigns it in between.
        /// </summary>
        private double _adas_cross_threshold;
        [JsonProperty("adas_cross_threshold")]
        public double adas_cross_threshold
        {
            get
            {
                return _adas_cross_threshold;
            }
            set
            {
                RaisePropertyChanged(() => adas_cross_threshold, ref _adas_cross_threshold, value);
            }
        }

        /// <summary>
        /// Typed int rather than bool. A value such as 2 or -1 is stored as given, because the
        /// setter does not narrow it to 0 and 1.
        /// </summary>
        private int _enable_alarm_traffic_sign;
        [JsonProperty("enable_alarm_traffic_sign")]
        public int enable_alarm_traffic_sign
        {
            get
            {
                return _enable_alarm_traffic_sign;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_traffic_sign, ref _enable_alarm_traffic_sign, value);
            }
        }

        /// <summary>
        /// Each enable_alarm_* flag is a separate field, so switching one leaves every other flag
        /// as it was; no code in this class overrides them as a group.
        /// </summary>
        private int _enable_alarm_car_collision;
        [JsonProperty("enable_alarm_car_collision")]
        public int enable_alarm_car_collision
        {
            get
            {
                return _enable_alarm_car_collision;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_car_collision, ref _enable_alarm_car_collision, value);
            }
        }

        /// <summary>
        /// Linked by name to interval_alarm_u_car_collision and adas_alarm_u_car_collision further
        /// down, but the class keeps no link between them: any one may be set while the others stay
        /// at 0.
        /// </summary>
        private int _enable_alarm_u_car_collision;
        [JsonProperty("enable_alarm_u_car_collision")]
        public int enable_alarm_u_car_collision
        {
            get
            {
                return _enable_alarm_u_car_collision;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_u_car_collision, ref _enable_alarm_u_car_collision, value);
            }
        }

        /// <summary>
        /// Holds an int, so a checkbox bound to it needs a converter between its bool and this
        /// number; the property itself accepts only int.
        /// </summary>
        private int _enable_alarm_human_collision;
        [JsonProperty("enable_alarm_human_collision")]
        public int enable_alarm_human_collision
        {
            get
            {
                return _enable_alarm_human_collision;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_human_collision, ref _enable_alarm_human_collision, value);
            }
        }

        /// <summary>
        /// On a new instance fed a payload without this key, the value stays 0 after
        /// deserialization, which cannot be told apart from a payload that sent 0 explicitly.
        /// </summary>
        private int _enable_alarm_cross_human;
        [JsonProperty("enable_alarm_cross_human")]
        public int enable_alarm_cross_human
        {
            get
            {
                return _enable_alarm_cross_human;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_cross_human, ref _enable_alarm_cross_human, value);
            }
        }

        /// <summary>
        /// Has no side effect on distance_lane_departure or adas_alarm_lane_departure_speed;
        /// setting this flag does not fill in those companion values.
        /// </summary>
        private int _enable_alarm_lane_departure;
        [JsonProperty("enable_alarm_lane_departure")]
        public int enable_alarm_lane_departure
        {
            get
            {
                return _enable_alarm_lane_departure;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_lane_departure, ref _enable_alarm_lane_departure, value);
            }
        }

        /// <summary>
        /// Returns the last int stored through the setter, or 0 if nothing has been assigned since
        /// construction.
        /// </summary>
        private int _enable_alarm_cross_overspeed;
        [JsonProperty("enable_alarm_cross_overspeed")]
        public int enable_alarm_cross_overspeed
        {
            get
            {
                return _enable_alarm_cross_overspeed;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_cross_overspeed, ref _enable_alarm_cross_overspeed, value);
            }
        }

        /// <summary>
        /// With default settings, serialization writes this key even when the value is 0, so a save
        /// sends an explicit 0 rather than leaving the key out.
        /// </summary>
        private int _enable_alarm_distance_maintenance;
        [JsonProperty("enable_alarm_distance_maintenance")]
        public int enable_alarm_distance_maintenance
        {
            get
            {
                return _enable_alarm_distance_maintenance;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_distance_maintenance, ref _enable_alarm_distance_maintenance, value);
            }
        }

        /// <summary>
        /// The key is read and written as spelled in the attribute. A payload using any other
        /// spelling, apart from a case variant, leaves the property at its previous value.
        /// </summary>
        private int _enable_alarm_start_font_car;
        [JsonProperty("enable_alarm_start_font_car")]
        public int enable_alarm_start_font_car
        {
            get
            {
                return _enable_alarm_start_font_car;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_start_font_car, ref _enable_alarm_start_font_car, value);
            }
        }

        /// <summary>
        /// A double, so a payload value of 30 reads in as 30.0 and is written back as 30.0; a
        /// receiver expecting an integer token for this key sees the fractional form.
        /// </summary>
        private double _adas_alarm_car_collision_speed;
        [JsonProperty("adas_alarm_car_collision_speed")]
        public double adas_alarm_car_collision_speed
        {
            get
            {
                return _adas_alarm_car_collision_speed;
            }
            set
            {
                RaisePropertyChanged(() => adas_alarm_car_collision_speed, ref _adas_alarm_car_collision_speed, value);
            }
        }

        /// <summary>
        /// A double independent of enable_alarm_u_car_collision. Setting it does not change that
        /// flag or its interval.
        /// </summary>
        private double _adas_alarm_u_car_collision;
        [JsonProperty("adas_alarm_u_car_collision")]
        public double adas_alarm_u_car_collision
        {
            get
            {
                return _adas_alarm_u_car_collision;
            }
            set
            {
                RaisePropertyChanged(() => adas_alarm_u_car_collision, ref _adas_alarm_u_car_collision, value);
            }
        }

        /// <summary>
        /// Stored with full double precision, so 12.5 survives a load and a save, whereas the
        /// int-typed intervals nearby hold whole numbers only.
        /// </summary>
        private double _adas_alarm_lane_departure_speed;
        [JsonProperty("adas_alarm_lane_departure_speed")]
        public double adas_alarm_lane_departure_speed
        {
            get
            {
                return _adas_alarm_lane_departure_speed;
            }
            set
            {
                RaisePropertyChanged(() => adas_alarm_lane_departure_speed, ref _adas_alarm_lane_departure_speed, value);
            }
        }

        /// <summary>
        /// No relation to adas_collision_alert_distance or duration_alarm_distance is enforced;
        /// each is an independent field with its own setter.
        /// </summary>
        private double _adas_alarm_distance_speed;
        [JsonProperty("adas_alarm_distance_speed")]
        public double adas_alarm_distance_speed
        {
            get
            {
                return _adas_alarm_distance_speed;
            }
            set
            {
                RaisePropertyChanged(() => adas_alarm_distance_speed, ref _adas_alarm_distance_speed, value);
            }
        }

        /// <summary>
        /// A negative value is accepted and serialized as is, because the setter does no sign
        /// check.
        /// </summary>
        private double _adas_alarm_start_front_car_speed;
        [JsonProperty("adas_alarm_start_front_car_speed")]
        public double adas_alarm_start_front_car_speed
        {
            get
            {
                return _adas_alarm_start_front_car_speed;
            }
            set
            {
                RaisePropertyChanged(() => adas_alarm_start_front_car_speed, ref _adas_alarm_start_front_car_speed, value);
            }
        }

        /// <summary>
        /// Forms a pair of doubles with adas_alarm_humen_collision_min_speed below, but nothing
        /// checks their order: 20 here and 30 there are stored without complaint.
        /// </summary>
        private double _adas_alarm_humen_collision_speed;
        [JsonProperty("adas_alarm_humen_collision_speed")]
        public double adas_alarm_humen_collision_speed
        {
            get
            {
                return _adas_alarm_humen_collision_speed;
            }
            set
            {
                RaisePropertyChanged(() => adas_alarm_humen_collision_speed, ref _adas_alarm_humen_collision_speed, value);
            }
        }

        /// <summary>
        /// Read and written apart from the value above. Its setter names only this property to the
        /// helper, so a view that shows both must bind to each.
        /// </summary>
        private double _adas_alarm_humen_collision_min_speed;
        [JsonProperty("adas_alarm_humen_collision_min_speed")]
        public double adas_alarm_humen_collision_min_speed
        {
            get
            {
                return _adas_alarm_humen_collision_min_speed;
            }
            set
            {
                RaisePropertyChanged(() => adas_alarm_humen_collision_min_speed, ref _adas_alarm_humen_collision_min_speed, value);
            }
        }

        /// <summary>
        /// A double, while its sibling interval_alarm_car_collision is an int. Assigning 2.5 here
        /// keeps the fraction; the same 2.5 needs an explicit cast to go into the interval, which
        /// truncates it to 2.
        /// </summary>
        private double _duration_alarm_car_collision;
        [JsonProperty("duration_alarm_car_collision")]
        public double duration_alarm_car_collision
        {
            get
            {
                return _duration_alarm_car_collision;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_car_collision, ref _duration_alarm_car_collision, value);
            }
        }

        /// <summary>
        /// 0.0 on a new instance, so a save made before any load sends 0.0 for this key.
        /// </summary>
        private double _duration_alarm_distance;
        [JsonProperty("duration_alarm_distance")]
        public double duration_alarm_distance
        {
            get
            {
                return _duration_alarm_distance;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_distance, ref _duration_alarm_distance, value);
            }
        }

        /// <summary>
        /// Holds whole numbers only. The setter stores whatever int the deserializer or a binding
        /// supplies, with no minimum, so 0 or a negative value is kept.
        /// </summary>
        private int _interval_alarm_car_collision;
        [JsonProperty("interval_alarm_car_collision")]
        public int interval_alarm_car_collision
        {
            get
            {
                return _interval_alarm_car_collision;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_car_collision, ref _interval_alarm_car_collision, value);
            }
        }

        /// <summary>
        /// An int interval beside the double adas_alarm_u_car_collision, so a value of 5 is written
        /// as 5 here and as 5.0 there.
        /// </summary>
        private int _interval_alarm_u_car_collision;
        [JsonProperty("interval_alarm_u_car_collision")]
        public int interval_alarm_u_car_collision
        {
            get
            {
                return _interval_alarm_u_car_collision;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_u_car_collision, ref _interval_alarm_u_car_collision, value);
            }
        }

        /// <summary>
        /// The setter sets no lower bound, so 0 is stored and written back unchanged.
        /// </summary>
        private int _interval_alarm_lane_departure;
        [JsonProperty("interval_alarm_lane_departure")]
        public int interval_alarm_lane_departure
        {
            get
            {
                return _interval_alarm_lane_departure;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_lane_departure, ref _interval_alarm_lane_departure, value);
            }
        }

        /// <summary>
        /// Serialized as an integer token. Changing the type to double would change the wire form
        /// from 10 to 10.0, which matters to a receiver that parses strictly.
        /// </summary>
        private int _interval_alarm_distance;
        [JsonProperty("interval_alarm_distance")]
        public int interval_alarm_distance
        {
            get
            {
                return _interval_alarm_distance;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_distance, ref _interval_alarm_distance, value);
            }
        }

        /// <summary>
        /// Independent of enable_alarm_start_font_car and adas_alarm_start_front_car_speed; the
        /// class does not require the flag to be set before the interval is assigned.
        /// </summary>
        private int _interval_alarm_start_front_car;
        [JsonProperty("interval_alarm_start_front_car")]
        public int interval_alarm_start_front_car
        {
            get
            {
                return _interval_alarm_start_front_car;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_start_front_car, ref _interval_alarm_start_front_car, value);
            }
        }

        /// <summary>
        /// Even int.MaxValue is stored as is. The model only holds and passes the value on and
        /// never adds it to anything, so no overflow can arise here.
        /// </summary>
        private int _interval_alarm_humen_collision;
        [JsonProperty("interval_alarm_humen_collision")]
        public int interval_alarm_humen_collision
        {
            get
            {
                return _interval_alarm_humen_collision;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_humen_collision, ref _interval_alarm_humen_collision, value);
            }
        }

        /// <summary>
        /// A double kept apart from the lane-departure flag and interval; none of the three setters
        /// touches the others' fields.
        /// </summary>
        private double _distance_lane_departure;
        [JsonProperty("distance_lane_departure")]
        public double distance_lane_departure
        {
            get
            {
                return _distance_lane_departure;
            }
            set
            {
                RaisePropertyChanged(() => distance_lane_departure, ref _distance_lane_departure, value);
            }
        }

        /// <summary>
        /// Has no enable flag or interval beside it; it is a standalone double, stored and
        /// serialized like the rest.
        /// </summary>
        private double _ms_cam_to_ground;
        [JsonProperty("ms_cam_to_ground")]
        public double ms_cam_to_ground
        {
            get
            {
                return _ms_cam_to_ground;
            }
            set
            {
                RaisePropertyChanged(() => ms_cam_to_ground, ref _ms_cam_to_ground, value);
            }
        }

        /// <summary>
        /// First of four adas_tts_* doubles. Each has its own field and key, so this class puts no
        /// order or sum constraint on the four.
        /// </summary>
        private double _adas_tts_hmw;
        [JsonProperty("adas_tts_hmw")]
        public double adas_tts_hmw
        {
            get
            {
                return _adas_tts_hmw;
            }
            set
            {
                RaisePropertyChanged(() => adas_tts_hmw, ref _adas_tts_hmw, value);
            }
        }

        /// <summary>
        /// Linked by name to adas_tts_fcw_high below, but nothing keeps low below high, so 3 and 2
        /// are stored exactly as assigned.
        /// </summary>
        private double _adas_tts_fcw_low;
        [JsonProperty("adas_tts_fcw_low")]
        public double adas_tts_fcw_low
        {
            get
            {
                return _adas_tts_fcw_low;
            }
            set
            {
                RaisePropertyChanged(() => adas_tts_fcw_low, ref _adas_tts_fcw_low, value);
            }
        }

        /// <summary>
        /// Has its own key, so a payload that carries only adas_tts_fcw_low leaves this value
        /// untouched on an existing instance, or at 0.0 on a new one.
        /// </summary>
        private double _adas_tts_fcw_high;
        [JsonProperty("adas_tts_fcw_high")]
        public double adas_tts_fcw_high
        {
            get
            {
                return _adas_tts_fcw_high;
            }
            set
            {
                RaisePropertyChanged(() => adas_tts_fcw_high, ref _adas_tts_fcw_high, value);
            }
        }

        /// <summary>
        /// Last of the adas_tts_* group. It goes through the base helper like the others and starts
        /// at 0.0.
        /// </summary>
        private double _adas_tts_pcw;
        [JsonProperty("adas_tts_pcw")]
        public double adas_tts_pcw
        {
            get
            {
                return _adas_tts_pcw;
            }
            set
            {
                RaisePropertyChanged(() => adas_tts_pcw, ref _adas_tts_pcw, value);
            }
        }
        /// <summary>
        /// A plain int; the class gives no meaning to particular numbers, so any int is stored,
        /// including one that no UI choice offers.
        /// </summary>
        private int _adas_factory;
        [JsonProperty("adas_factory")]
        public int adas_factory
        {
            get
            {
                return _adas_factory;
            }
            set
            {
                RaisePropertyChanged(() => adas_factory, ref _adas_factory, value);
            }
        }
        /// <summary>
        /// Same shape as adas_factory above but an independent field, so changing one leaves the
        /// other as it was.
        /// </summary>
        private int _dsm_factory;
        [JsonProperty("dsm_factory")]
        public int dsm_factory
        {
            get
            {
                return _dsm_factory;
            }
            set
            {
                RaisePropertyChanged(() => dsm_factory, ref _dsm_factory, value);
            }
        }
        /// <summary>
        /// The class never reads this int, so it does not gate any adas_* value in this model;
        /// those stay readable and writable whatever it holds.
        /// </summary>
        private int _adas_detect_switch;
        [JsonProperty("adas_detect_switch")]
        public int adas_detect_switch
        {
            get
            {
                return _adas_detect_switch;
            }
            set
            {
                RaisePropertyChanged(() => adas_detect_switch, ref _adas_detect_switch, value);
            }
        }
        /// <summary>
        /// Starts a trio with adas_alarm_cross_walk_min_speed and interval_alarm_cross_walk. All
        /// three are ints, unlike most *_speed entries, which are doubles.
        /// </summary>
        private int _enable_alarm_cross_walk;
        [JsonProperty("enable_alarm_cross_walk")]
        public int enable_alarm_cross_walk
        {
            get
            {
                return _enable_alarm_cross_walk;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_cross_walk, ref _enable_alarm_cross_walk, value);
            }
        }

        /// <summary>
        /// An int although most other *_speed properties are doubles, so 15 is written as 15 rather
        /// than 15.0, and C# code cannot assign a fraction without an explicit cast.
        /// </summary>
        private int _adas_alarm_cross_walk_min_speed;

        [JsonProperty("adas_alarm_cross_walk_min_speed")]
        public int adas_alarm_cross_walk_min_speed
        {
            get
            {
                return _adas_alarm_cross_walk_min_speed;
            }
            set
            {
                RaisePropertyChanged(() => adas_alarm_cross_walk_min_speed, ref _adas_alarm_cross_walk_min_speed, value);
            }
        }

        /// <summary>
        /// A whole-number interval with no coupling to its flag, so it can be set on a model whose
        /// flag is 0.
        /// </summary>
        private int _interval_alarm_cross_walk;
        [JsonProperty("interval_alarm_cross_walk")]
        public int interval_alarm_cross_walk
        {
            get
            {
                return _interval_alarm_cross_walk;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_cross_walk, ref _interval_alarm_cross_walk, value);
            }
        }

        /// <summary>
        /// Begins the bsd_* block. The class treats this int like any other field and does not hide
        /// or reset the bsd values that follow when it is 0.
        /// </summary>
        private int _bsd_detect_switch;
        [JsonProperty("bsd_detect_switch")]
        public int bsd_detect_switch
        {
            get
            {
                return _bsd_detect_switch;
            }
            set
            {
                RaisePropertyChanged(() => bsd_detect_switch, ref _bsd_detect_switch, value);
            }
        }

        /// <summary>
        /// A double threshold with no range applied; a value above 1 or below 0 is held and
        /// serialized unchanged.
        /// </summary>
        private double _bsd_detection_threshold;
        [JsonProperty("bsd_detection_threshold")]
        public double bsd_detection_threshold
        {
            get
            {
                return _bsd_detection_threshold;
            }
            set
            {
                RaisePropertyChanged(() => bsd_detection_threshold, ref _bsd_detection_threshold, value);
            }
        }

        /// <summary>
        /// First of three numbered bsd speeds. The numbers 1, 2 and 3 exist only in the names and
        /// keys; the class keeps no order between the three values.
        /// </summary>
        private double _bsd_alarm_1_humen_speed;
        [JsonProperty("bsd_alarm_1_humen_speed")]
        public double bsd_alarm_1_humen_speed
        {
            get
            {
                return _bsd_alarm_1_humen_speed;
            }
            set
            {
                RaisePropertyChanged(() => bsd_alarm_1_humen_speed, ref _bsd_alarm_1_humen_speed, value);
            }
        }

        /// <summary>
        /// Independent of the _1 and _3 entries, so assigning 40 here after 50 in _1 is accepted as
        /// is.
        /// </summary>
        private double _bsd_alarm_2_humen_speed;
        [JsonProperty("bsd_alarm_2_humen_speed")]
        public double bsd_alarm_2_humen_speed
        {
            get
            {
                return _bsd_alarm_2_humen_speed;
            }
            set
            {
                RaisePropertyChanged(() => bsd_alarm_2_humen_speed, ref _bsd_alarm_2_humen_speed, value);
            }
        }

        /// <summary>
        /// Completes the numbered speed trio; each level is read and written under its own key.
        /// </summary>
        private double _bsd_alarm_3_humen_speed;
        [JsonProperty("bsd_alarm_3_humen_speed")]
        public double bsd_alarm_3_humen_speed
        {
            get
            {
                return _bsd_alarm_3_humen_speed;
            }
            set
            {
                RaisePropertyChanged(() => bsd_alarm_3_humen_speed, ref _bsd_alarm_3_humen_speed, value);
            }
        }

        /// <summary>
        /// An int flag for level 1; any number is stored, and code here does not tie it to the
        /// matching speed or interval.
        /// </summary>
        private int _enable_alarm_1_bsd_humen;
        [JsonProperty("enable_alarm_1_bsd_humen")]
        public int enable_alarm_1_bsd_humen
        {
            get
            {
                return _enable_alarm_1_bsd_humen;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_1_bsd_humen, ref _enable_alarm_1_bsd_humen, value);
            }
        }

        /// <summary>
        /// The level 2 flag, independent of levels 1 and 3, so setting it alone leaves the others
        /// unchanged.
        /// </summary>
        private int _enable_alarm_2_bsd_humen;
        [JsonProperty("enable_alarm_2_bsd_humen")]
        public int enable_alarm_2_bsd_humen
        {
            get
            {
                return _enable_alarm_2_bsd_humen;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_2_bsd_humen, ref _enable_alarm_2_bsd_humen, value);
            }
        }

        /// <summary>
        /// The level 3 flag. Switching all three levels takes three separate assignments, each
        /// through its own setter.
        /// </summary>
        private int _enable_alarm_3_bsd_humen;
        [JsonProperty("enable_alarm_3_bsd_humen")]
        public int enable_alarm_3_bsd_humen
        {
            get
            {
                return _enable_alarm_3_bsd_humen;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_3_bsd_humen, ref _enable_alarm_3_bsd_humen, value);
            }
        }

        /// <summary>
        /// An int, while the numbered bsd intervals below are doubles, so 3 is written as 3 here
        /// but as 3.0 under interval_alarm_bsd_1_humen.
        /// </summary>
        private int _duration_end_alarm_bsd;
        [JsonProperty("duration_end_alarm_bsd")]
        public int duration_end_alarm_bsd
        {
            get
            {
                return _duration_end_alarm_bsd;
            }
            set
            {
                RaisePropertyChanged(() => duration_end_alarm_bsd, ref _duration_end_alarm_bsd, value);
            }
        }

        /// <summary>
        /// A double interval, unlike the int interval_alarm_* fields elsewhere, so a fractional
        /// value such as 1.5 is kept rather than truncated.
        /// </summary>
        private double _interval_alarm_bsd_1_humen;
        [JsonProperty("interval_alarm_bsd_1_humen")]
        public double interval_alarm_bsd_1_humen
        {
            get
            {
                return _interval_alarm_bsd_1_humen;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_bsd_1_humen, ref _interval_alarm_bsd_1_humen, value);
            }
        }

        /// <summary>
        /// The level 2 interval, stored under its own key; no relation to the level 1 value is
        /// checked.
        /// </summary>
        private double _interval_alarm_bsd_2_humen;
        [JsonProperty("interval_alarm_bsd_2_humen")]
        public double interval_alarm_bsd_2_humen
        {
            get
            {
                return _interval_alarm_bsd_2_humen;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_bsd_2_humen, ref _interval_alarm_bsd_2_humen, value);
            }
        }

        /// <summary>
        /// The level 3 interval. The three numbered intervals can be set in any order, because no
        /// setter reads another field.
        /// </summary>
        private double _interval_alarm_bsd_3_humen;
        [JsonProperty("interval_alarm_bsd_3_humen")]
        public double interval_alarm_bsd_3_humen
        {
            get
            {
                return _interval_alarm_bsd_3_humen;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_bsd_3_humen, ref _interval_alarm_bsd_3_humen, value);
            }
        }

        /// <summary>
        /// An int threshold, unlike the double thresholds elsewhere, so C# code can assign only
        /// whole numbers to it.
        /// </summary>
        private int _dsm_occlusion_thresh;
        [JsonProperty("dsm_occlusion_thresh")]
        public int dsm_occlusion_thresh
        {
            get
            {
                return _dsm_occlusion_thresh;
            }
            set
            {
                RaisePropertyChanged(() => dsm_occlusion_thresh, ref _dsm_occlusion_thresh, value);
            }
        }

        /// <summary>
        /// Starts the dsm_* block. No other dsm_* setter reads this int, so they stay editable
        /// whatever it holds.
        /// </summary>
        private int _dsm_detect_switch;
        [JsonProperty("dsm_detect_switch")]
        public int dsm_detect_switch
        {
            get
            {
                return _dsm_detect_switch;
            }
            set
            {
                RaisePropertyChanged(() => dsm_detect_switch, ref _dsm_detect_switch, value);
            }
        }

        /// <summary>
        /// A double with no clamping; any double a binding pushes is stored and sent back as is.
        /// </summary>
        private double _dsm_face_detect_sensitivity;
        [JsonProperty("dsm_face_detect_sensitivity")]
        public double dsm_face_detect_sensitivity
        {
            get
            {
                return _dsm_face_detect_sensitivity;
            }
            set
            {
                RaisePropertyChanged(() => dsm_face_detect_sensitivity, ref _dsm_face_detect_sensitivity, value);
            }
        }

        /// <summary>
        /// Separate from the sensitivity above; both are doubles with their own keys and setters.
        /// </summary>
        private double _dsm_face_detect_nms;
        [JsonProperty("dsm_face_detect_nms")]
        public double dsm_face_detect_nms
        {
            get
            {
                return _dsm_face_detect_nms;
            }
            set
            {
                RaisePropertyChanged(() => dsm_face_detect_nms, ref _dsm_face_detect_nms, value);
            }
        }

        /// <summary>
        /// An int; 0 is stored without complaint, because the setter has no minimum.
        /// </summary>
        private int _dsm_face_detect_interval;
        [JsonProperty("dsm_face_detect_interval")]
        public int dsm_face_detect_interval
        {
            get
            {
                return _dsm_face_detect_interval;
            }
            set
            {
                RaisePropertyChanged(() => dsm_face_detect_interval, ref _dsm_face_detect_interval, value);
            }
        }

        /// <summary>
        /// A whole-number value, independent of dsm_face_detect_interval and of the face-loss alarm
        /// entries further down.
        /// </summary>
        private int _dsm_face_loss_threshold;
        [JsonProperty("dsm_face_loss_threshold")]
        public int dsm_face_loss_threshold
        {
            get
            {
                return _dsm_face_loss_threshold;
            }
            set
            {
                RaisePropertyChanged(() => dsm_face_loss_threshold, ref _dsm_face_loss_threshold, value);
            }
        }

        /// <summary>
        /// An int interval next to a double recognition threshold, so the two serialize
        /// differently: 5 here, 0.7-style fractions there.
        /// </summary>
        private int _dsm_face_recognition_interval;
        [JsonProperty("dsm_face_recognition_interval")]
        public int dsm_face_recognition_interval
        {
            get
            {
                return _dsm_face_recognition_interval;
            }
            set
            {
                RaisePropertyChanged(() => dsm_face_recognition_interval, ref _dsm_face_recognition_interval, value);
            }
        }

        /// <summary>
        /// A double threshold read and written under its own key, with no link to the recognition
        /// interval above.
        /// </summary>
        private double _dsm_face_recognition_threshold;
        [JsonProperty("dsm_face_recognition_threshold")]
        public double dsm_face_recognition_threshold
        {
            get
            {
                return _dsm_face_recognition_threshold;
            }
            set
            {
                RaisePropertyChanged(() => dsm_face_recognition_threshold, ref _dsm_face_recognition_threshold, value);
            }
        }

        /// <summary>
        /// First of four head angles. Each is a separate double, and the class does not require up
        /// and down, or left and right, to match or to have any particular sign.
        /// </summary>
        private double _dsm_head_up_angle;
        [JsonProperty("dsm_head_up_angle")]
        public double dsm_head_up_angle
        {
            get
            {
                return _dsm_head_up_angle;
            }
            set
            {
                RaisePropertyChanged(() => dsm_head_up_angle, ref _dsm_head_up_angle, value);
            }
        }

        /// <summary>
        /// Independent of dsm_head_up_angle, so 20 here and 15 there are stored as given.
        /// </summary>
        private double _dsm_head_down_angle;
        [JsonProperty("dsm_head_down_angle")]
        public double dsm_head_down_angle
        {
            get
            {
                return _dsm_head_down_angle;
            }
            set
            {
                RaisePropertyChanged(() => dsm_head_down_angle, ref _dsm_head_down_angle, value);
            }
        }

        /// <summary>
        /// A double angle; a negative value is accepted because the setter does no sign check.
        /// </summary>
        private double _dsm_head_left_angle;
        [JsonProperty("dsm_head_left_angle")]
        public double dsm_head_left_angle
        {
            get
            {
                return _dsm_head_left_angle;
            }
            set
            {
                RaisePropertyChanged(() => dsm_head_left_angle, ref _dsm_head_left_angle, value);
            }
        }

        /// <summary>
        /// Completes the four angles. They are not grouped into one object, so reading all four
        /// takes four getters.
        /// </summary>
        private double _dsm_head_right_angle;
        [JsonProperty("dsm_head_right_angle")]
        public double dsm_head_right_angle
        {
            get
            {
                return _dsm_head_right_angle;
            }
            set
            {
                RaisePropertyChanged(() => dsm_head_right_angle, ref _dsm_head_right_angle, value);
            }
        }

        /// <summary>
        /// First of four int calibration coordinates. Each has its own field and key, and the class
        /// does not check that x0 is at most x1 or that y0 is at most y1.
        /// </summary>
        private int _dsm_calibration_x0;
        [JsonProperty("dsm_calibration_x0")]
        public int dsm_calibration_x0
        {
            get
            {
                return _dsm_calibration_x0;
            }
            set
            {
                RaisePropertyChanged(() => dsm_calibration_x0, ref _dsm_calibration_x0, value);
            }
        }

        /// <summary>
        /// Assigning 100 here while dsm_calibration_x0 holds 200 is accepted, because the pair is
        /// only stored and serialized, never compared.
        /// </summary>
        private int _dsm_calibration_x1;
        [JsonProperty("dsm_calibration_x1")]
        public int dsm_calibration_x1
        {
            get
            {
                return _dsm_calibration_x1;
            }
            set
            {
                RaisePropertyChanged(() => dsm_calibration_x1, ref _dsm_calibration_x1, value);
            }
        }

        /// <summary>
        /// An independent int, so a view that edits all four coordinates makes four separate setter
        /// calls.
        /// </summary>
        private int _dsm_calibration_y0;
        [JsonProperty("dsm_calibration_y0")]
        public int dsm_calibration_y0
        {
            get
            {
                return _dsm_calibration_y0;
            }
            set
            {
                RaisePropertyChanged(() => dsm_calibration_y0, ref _dsm_calibration_y0, value);
            }
        }

        /// <summary>
        /// The last coordinate; like the others it is 0 after construction until a payload or a
        /// caller supplies it.
        /// </summary>
        private int _dsm_calibration_y1;
        [JsonProperty("dsm_calibration_y1")]
        public int dsm_calibration_y1
        {
            get
            {
                return _dsm_calibration_y1;
            }
            set
            {
                RaisePropertyChanged(() => dsm_calibration_y1, ref _dsm_calibration_y1, value);
            }
        }

        /// <summary>
        /// An int stored as given, with no lower bound.
        /// </summary>
        private int _dsm_eye_blocked_frame;
        [JsonProperty("dsm_eye_blocked_frame")]
        public int dsm_eye_blocked_frame
        {
            get
            {
                return _dsm_eye_blocked_frame;
            }
            set
            {
                RaisePropertyChanged(() => dsm_eye_blocked_frame, ref _dsm_eye_blocked_frame, value);
            }
        }

        /// <summary>
        /// An int threshold, while dsm_eye_blocked_alarm_speed and the eye_blocked durations
        /// elsewhere are doubles; the group is spread through the class and shares no state.
        /// </summary>
        private int _dsm_eye_blocked_threshold;
        [JsonProperty("dsm_eye_blocked_threshold")]
        public int dsm_eye_blocked_threshold
        {
            get
            {
                return _dsm_eye_blocked_threshold;
            }
            set
            {
                RaisePropertyChanged(() => dsm_eye_blocked_threshold, ref _dsm_eye_blocked_threshold, value);
            }
        }

        /// <summary>
        /// An int; no check ties it to dsm_close_eye_percent below.
        /// </summary>
        private int _dsm_eye_statistics;
        [JsonProperty("dsm_eye_statistics")]
        public int dsm_eye_statistics
        {
            get
            {
                return _dsm_eye_statistics;
            }
            set
            {
                RaisePropertyChanged(() => dsm_eye_statistics, ref _dsm_eye_statistics, value);
            }
        }

        /// <summary>
        /// A double. A value such as 0.6 and one such as 60 are both accepted, because the setter
        /// does not fix a scale.
        /// </summary>
        private double _dsm_close_eye_percent;
        [JsonProperty("dsm_close_eye_percent")]
        public double dsm_close_eye_percent
        {
            get
            {
                return _dsm_close_eye_percent;
            }
            set
            {
                RaisePropertyChanged(() => dsm_close_eye_percent, ref _dsm_close_eye_percent, value);
            }
        }

        /// <summary>
        /// An int threshold kept separate from dsm_close_eye_alarm_threshold; the two are never
        /// compared.
        /// </summary>
        private int _dsm_long_close_eye_threshold;
        [JsonProperty("dsm_long_close_eye_threshold")]
        public int dsm_long_close_eye_threshold
        {
            get
            {
                return _dsm_long_close_eye_threshold;
            }
            set
            {
                RaisePropertyChanged(() => dsm_long_close_eye_threshold, ref _dsm_long_close_eye_threshold, value);
            }
        }

        /// <summary>
        /// An independent int that, with default settings, is serialized even when 0.
        /// </summary>
        private int _dsm_close_eye_alarm_threshold;
        [JsonProperty("dsm_close_eye_alarm_threshold")]
        public int dsm_close_eye_alarm_threshold
        {
            get
            {
                return _dsm_close_eye_alarm_threshold;
            }
            set
            {
                RaisePropertyChanged(() => dsm_close_eye_alarm_threshold, ref _dsm_close_eye_alarm_threshold, value);
            }
        }

        /// <summary>
        /// An int with a double companion, dsm_smoke_percent, so 5 is written as 5 here and as 5.0
        /// there.
        /// </summary>
        private int _dsm_smoke_statistics;
        [JsonProperty("dsm_smoke_statistics")]
        public int dsm_smoke_statistics
        {
            get
            {
                return _dsm_smoke_statistics;
            }
            set
            {
                RaisePropertyChanged(() => dsm_smoke_statistics, ref _dsm_smoke_statistics, value);
            }
        }

        /// <summary>
        /// A double handled like dsm_close_eye_percent: any value is stored, with no scale imposed.
        /// </summary>
        private double _dsm_smoke_percent;
        [JsonProperty("dsm_smoke_percent")]
        public double dsm_smoke_percent
        {
            get
            {
                return _dsm_smoke_percent;
            }
            set
            {
                RaisePropertyChanged(() => dsm_smoke_percent, ref _dsm_smoke_percent, value);
            }
        }

        /// <summary>
        /// An int laid out like the smoke statistics and percent pair but sharing no field with it.
        /// </summary>
        private int _dsm_yawn_statistics;
        [JsonProperty("dsm_yawn_statistics")]
        public int dsm_yawn_statistics
        {
            get
            {
                return _dsm_yawn_statistics;
            }
            set
            {
                RaisePropertyChanged(() => dsm_yawn_statistics, ref _dsm_yawn_statistics, value);
            }
        }

        /// <summary>
        /// A double linked by name to dsm_yawn_statistics above; both are saved even if only one of
        /// them was loaded.
        /// </summary>
        private double _dsm_yawn_percent;
        [JsonProperty("dsm_yawn_percent")]
        public double dsm_yawn_percent
        {
            get
            {
                return _dsm_yawn_percent;
            }
            set
            {
                RaisePropertyChanged(() => dsm_yawn_percent, ref _dsm_yawn_percent, value);
            }
        }

        /// <summary>
        /// An int interval with no minimum, so 0 is stored and written back unchanged.
        /// </summary>
        private int _dsm_phone_detect_interval;
        [JsonProperty("dsm_phone_detect_interval")]
        public int dsm_phone_detect_interval
        {
            get
            {
                return _dsm_phone_detect_interval;
            }
            set
            {
                RaisePropertyChanged(() => dsm_phone_detect_interval, ref _dsm_phone_detect_interval, value);
            }
        }

        /// <summary>
        /// First of three dsm_phone_* doubles; the three are independent and have no order
        /// constraint.
        /// </summary>
        private double _dsm_phone_hand_threshold;
        [JsonProperty("dsm_phone_hand_threshold")]
        public double dsm_phone_hand_threshold
        {
            get
            {
                return _dsm_phone_hand_threshold;
            }
            set
            {
                RaisePropertyChanged(() => dsm_phone_hand_threshold, ref _dsm_phone_hand_threshold, value);
            }
        }

        /// <summary>
        /// Separate from the hand threshold above; its setter names only this property to the
        /// helper.
        /// </summary>
        private double _dsm_phone_hand_nms_threshold;
        [JsonProperty("dsm_phone_hand_nms_threshold")]
        public double dsm_phone_hand_nms_threshold
        {
            get
            {
                return _dsm_phone_hand_nms_threshold;
            }
            set
            {
                RaisePropertyChanged(() => dsm_phone_hand_nms_threshold, ref _dsm_phone_hand_nms_threshold, value);
            }
        }

        /// <summary>
        /// A double, stored with full precision and not clamped.
        /// </summary>
        private double _dsm_phone_mobile_threshold;
        [JsonProperty("dsm_phone_mobile_threshold")]
        public double dsm_phone_mobile_threshold
        {
            get
            {
                return _dsm_phone_mobile_threshold;
            }
            set
            {
                RaisePropertyChanged(() => dsm_phone_mobile_threshold, ref _dsm_phone_mobile_threshold, value);
            }
        }

        /// <summary>
        /// First of four dsm_fatigue_driving_* ints. Each is set independently, and nothing in this
        /// class makes the strategy value decide which of the others apply.
        /// </summary>
        private int _dsm_fatigue_driving_time;
        [JsonProperty("dsm_fatigue_driving_time")]
        public int dsm_fatigue_driving_time
        {
            get
            {
                return _dsm_fatigue_driving_time;
            }
            set
            {
                RaisePropertyChanged(() => dsm_fatigue_driving_time, ref _dsm_fatigue_driving_time, value);
            }
        }

        /// <summary>
        /// An int independent of dsm_fatigue_driving_closeeye, so both may be non-zero at once.
        /// </summary>
        private int _dsm_fatigue_driving_yawn;
        [JsonProperty("dsm_fatigue_driving_yawn")]
        public int dsm_fatigue_driving_yawn
        {
            get
            {
                return _dsm_fatigue_driving_yawn;
            }
            set
            {
                RaisePropertyChanged(() => dsm_fatigue_driving_yawn, ref _dsm_fatigue_driving_yawn, value);
            }
        }

        /// <summary>
        /// An int stored as given, with no check against dsm_fatigue_driving_time.
        /// </summary>
        private int _dsm_fatigue_driving_closeeye;
        [JsonProperty("dsm_fatigue_driving_closeeye")]
        public int dsm_fatigue_driving_closeeye
        {
            get
            {
                return _dsm_fatigue_driving_closeeye;
            }
            set
            {
                RaisePropertyChanged(() => dsm_fatigue_driving_closeeye, ref _dsm_fatigue_driving_closeeye, value);
            }
        }

        /// <summary>
        /// An int with no set of allowed values here; 7 or -1 is kept just like 0 or 1.
        /// </summary>
        private int _dsm_fatigue_driving_strategy;
        [JsonProperty("dsm_fatigue_driving_strategy")]
        public int dsm_fatigue_driving_strategy
        {
            get
            {
                return _dsm_fatigue_driving_strategy;
            }
            set
            {
                RaisePropertyChanged(() => dsm_fatigue_driving_strategy, ref _dsm_fatigue_driving_strategy, value);
            }
        }

        /// <summary>
        /// Starts the dsm_driving_clone_* ints; the interval and each direction value are separate
        /// fields.
        /// </summary>
        private int _dsm_driving_clone_interval;
        [JsonProperty("dsm_driving_clone_interval")]
        public int dsm_driving_clone_interval
        {
            get
            {
                return _dsm_driving_clone_interval;
            }
            set
            {
                RaisePropertyChanged(() => dsm_driving_clone_interval, ref _dsm_driving_clone_interval, value);
            }
        }

        /// <summary>
        /// An int for the head-down direction. Each direction has its own setter, so four
        /// directions take four assignments.
        /// </summary>
        private int _dsm_driving_clone_headdown;
        [JsonProperty("dsm_driving_clone_headdown")]
        public int dsm_driving_clone_headdown
        {
            get
            {
                return _dsm_driving_clone_headdown;
            }
            set
            {
                RaisePropertyChanged(() => dsm_driving_clone_headdown, ref _dsm_driving_clone_headdown, value);
            }
        }

        /// <summary>
        /// An int independent of dsm_driving_clone_headright.
        /// </summary>
        private int _dsm_driving_clone_headleft;
        [JsonProperty("dsm_driving_clone_headleft")]
        public int dsm_driving_clone_headleft
        {
            get
            {
                return _dsm_driving_clone_headleft;
            }
            set
            {
                RaisePropertyChanged(() => dsm_driving_clone_headleft, ref _dsm_driving_clone_headleft, value);
            }
        }

        /// <summary>
        /// An int stored and passed to the helper on its own.
        /// </summary>
        private int _dsm_driving_clone_headright;
        [JsonProperty("dsm_driving_clone_headright")]
        public int dsm_driving_clone_headright
        {
            get
            {
                return _dsm_driving_clone_headright;
            }
            set
            {
                RaisePropertyChanged(() => dsm_driving_clone_headright, ref _dsm_driving_clone_headright, value);
            }
        }

        /// <summary>
        /// An int. The double dsm_head_up_angle earlier is a different field, so changing one
        /// leaves the other as it was.
        /// </summary>
        private int _dsm_driving_clone_headup;
        [JsonProperty("dsm_driving_clone_headup")]
        public int dsm_driving_clone_headup
        {
            get
            {
                return _dsm_driving_clone_headup;
            }
            set
            {
                RaisePropertyChanged(() => dsm_driving_clone_headup, ref _dsm_driving_clone_headup, value);
            }
        }

        /// <summary>
        /// An int like dsm_fatigue_driving_strategy but a separate field, so the two can hold
        /// different values.
        /// </summary>
        private int _dsm_driving_clone_strategy;
        [JsonProperty("dsm_driving_clone_strategy")]
        public int dsm_driving_clone_strategy
        {
            get
            {
                return _dsm_driving_clone_strategy;
            }
            set
            {
                RaisePropertyChanged(() => dsm_driving_clone_strategy, ref _dsm_driving_clone_strategy, value);
            }
        }

        /// <summary>
        /// A double. dsm_closeeye_critical_speed later is a separate double, and no relation
        /// between the two is enforced.
        /// </summary>
        private double _dsm_closeeye_alarm_speed;
        [JsonProperty("dsm_closeeye_alarm_speed")]
        public double dsm_closeeye_alarm_speed
        {
            get
            {
                return _dsm_closeeye_alarm_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_closeeye_alarm_speed, ref _dsm_closeeye_alarm_speed, value);
            }
        }

        /// <summary>
        /// First of three double calibration angles; unlike the int x0/x1/y0/y1 coordinates, these
        /// keep fractions.
        /// </summary>
        private double _dsm_calibration_yaw;
        [JsonProperty("dsm_calibration_yaw")]
        public double dsm_calibration_yaw
        {
            get
            {
                return _dsm_calibration_yaw;
            }
            set
            {
                RaisePropertyChanged(() => dsm_calibration_yaw, ref _dsm_calibration_yaw, value);
            }
        }

        /// <summary>
        /// An independent double; any sign is accepted.
        /// </summary>
        private double _dsm_calibration_roll;
        [JsonProperty("dsm_calibration_roll")]
        public double dsm_calibration_roll
        {
            get
            {
                return _dsm_calibration_roll;
            }
            set
            {
                RaisePropertyChanged(() => dsm_calibration_roll, ref _dsm_calibration_roll, value);
            }
        }

        /// <summary>
        /// Completes yaw, roll and pitch; each is written under its own key on save.
        /// </summary>
        private double _dsm_calibration_pitch;
        [JsonProperty("dsm_calibration_pitch")]
        public double dsm_calibration_pitch
        {
            get
            {
                return _dsm_calibration_pitch;
            }
            set
            {
                RaisePropertyChanged(() => dsm_calibration_pitch, ref _dsm_calibration_pitch, value);
            }
        }

        /// <summary>
        /// A double linked by name to dsm_phone_critical_speed and the phone durations. The class
        /// keeps them in separate fields with no cross-check.
        /// </summary>
        private double _dsm_phone_alarm_speed;
        [JsonProperty("dsm_phone_alarm_speed")]
        public double dsm_phone_alarm_speed
        {
            get
            {
                return _dsm_phone_alarm_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_phone_alarm_speed, ref _dsm_phone_alarm_speed, value);
            }
        }

        /// <summary>
        /// A double, so setting it to 10 writes 10.0 on save.
        /// </summary>
        private double _dsm_smoking_alarm_speed;
        [JsonProperty("dsm_smoking_alarm_speed")]
        public double dsm_smoking_alarm_speed
        {
            get
            {
                return _dsm_smoking_alarm_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_smoking_alarm_speed, ref _dsm_smoking_alarm_speed, value);
            }
        }

        /// <summary>
        /// A double independent of the int dsm_driving_clone_* values above.
        /// </summary>
        private double _dsm_driving_clone_alarm_speed;
        [JsonProperty("dsm_driving_clone_alarm_speed")]
        public double dsm_driving_clone_alarm_speed
        {
            get
            {
                return _dsm_driving_clone_alarm_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_driving_clone_alarm_speed, ref _dsm_driving_clone_alarm_speed, value);
            }
        }

        /// <summary>
        /// An int flag. enable_belt further down has a separate key and field, so the two can
        /// disagree, and both are saved.
        /// </summary>
        private int _enable_alarm_no_belt;
        [JsonProperty("enable_alarm_no_belt")]
        public int enable_alarm_no_belt
        {
            get
            {
                return _enable_alarm_no_belt;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_no_belt, ref _enable_alarm_no_belt, value);
            }
        }

        /// <summary>
        /// A double stored as given, even when it is below dsm_faceloss_critical_speed, because
        /// nothing compares them.
        /// </summary>
        private double _dsm_faceloss_alarm_speed;
        [JsonProperty("dsm_faceloss_alarm_speed")]
        public double dsm_faceloss_alarm_speed
        {
            get
            {
                return _dsm_faceloss_alarm_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_faceloss_alarm_speed, ref _dsm_faceloss_alarm_speed, value);
            }
        }

        /// <summary>
        /// A double separate from enable_adas_alarm_camera_occlusion at the top of the class.
        /// </summary>
        private double _dsm_camera_occlusion_alarm_speed;
        [JsonProperty("dsm_camera_occlusion_alarm_speed")]
        public double dsm_camera_occlusion_alarm_speed
        {
            get
            {
                return _dsm_camera_occlusion_alarm_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_camera_occlusion_alarm_speed, ref _dsm_camera_occlusion_alarm_speed, value);
            }
        }

        /// <summary>
        /// A double independent of enable_alarm_driver_changed.
        /// </summary>
        private double _dsm_driver_changed_alarm_speed;
        [JsonProperty("dsm_driver_changed_alarm_speed")]
        public double dsm_driver_changed_alarm_speed
        {
            get
            {
                return _dsm_driver_changed_alarm_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_driver_changed_alarm_speed, ref _dsm_driver_changed_alarm_speed, value);
            }
        }

        /// <summary>
        /// A double read and written only through its own key.
        /// </summary>
        private double _dsm_driver_back_alarm_speed;
        [JsonProperty("dsm_driver_back_alarm_speed")]
        public double dsm_driver_back_alarm_speed
        {
            get
            {
                return _dsm_driver_back_alarm_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_driver_back_alarm_speed, ref _dsm_driver_back_alarm_speed, value);
            }
        }

        /// <summary>
        /// A double linked by name to dsm_eye_blocked_critical_speed and the eye-blocked durations,
        /// all of them stored independently.
        /// </summary>
        private double _dsm_eye_blocked_alarm_speed;
        [JsonProperty("dsm_eye_blocked_alarm_speed")]
        public double dsm_eye_blocked_alarm_speed
        {
            get
            {
                return _dsm_eye_blocked_alarm_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_eye_blocked_alarm_speed, ref _dsm_eye_blocked_alarm_speed, value);
            }
        }

        /// <summary>
        /// A double that is zero on a new instance until loaded.
        /// </summary>
        private double _dsm_yawn_alarm_speed;
        [JsonProperty("dsm_yawn_alarm_speed")]
        public double dsm_yawn_alarm_speed
        {
            get
            {
                return _dsm_yawn_alarm_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_yawn_alarm_speed, ref _dsm_yawn_alarm_speed, value);
            }
        }

        /// <summary>
        /// A double independent of the int dsm_fatigue_driving_* values.
        /// </summary>
        private double _dsm_fatigue_driving_alarm_speed;
        [JsonProperty("dsm_fatigue_driving_alarm_speed")]
        public double dsm_fatigue_driving_alarm_speed
        {
            get
            {
                return _dsm_fatigue_driving_alarm_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_fatigue_driving_alarm_speed, ref _dsm_fatigue_driving_alarm_speed, value);
            }
        }

        /// <summary>
        /// An int flag. No setter here reacts to it, so the close-eye durations and interval keep
        /// their values whether it is 0 or not.
        /// </summary>
        private int _enable_alarm_close_eye;
        [JsonProperty("enable_alarm_close_eye")]
        public int enable_alarm_close_eye
        {
            get
            {
                return _enable_alarm_close_eye;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_close_eye, ref _enable_alarm_close_eye, value);
            }
        }

        /// <summary>
        /// An int flag separate from enabel_play_phone further down; the two are distinct keys
        /// saved independently.
        /// </summary>
        private int _enable_alarm_mobile_phone;
        [JsonProperty("enable_alarm_mobile_phone")]
        public int enable_alarm_mobile_phone
        {
            get
            {
                return _enable_alarm_mobile_phone;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_mobile_phone, ref _enable_alarm_mobile_phone, value);
            }
        }


        /// <summary>
        /// An int flag stored as given.
        /// </summary>
        private int _enable_alarm_smoking;
        [JsonProperty("enable_alarm_smoking")]
        public int enable_alarm_smoking
        {
            get
            {
                return _enable_alarm_smoking;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_smoking, ref _enable_alarm_smoking, value);
            }
        }


        /// <summary>
        /// An int flag; assigning it does not reset any dsm_driving_clone_* value.
        /// </summary>
        private int _enable_alarm_driving_clone;
        [JsonProperty("enable_alarm_driving_clone")]
        public int enable_alarm_driving_clone
        {
            get
            {
                return _enable_alarm_driving_clone;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_driving_clone, ref _enable_alarm_driving_clone, value);
            }
        }

        /// <summary>
        /// An int flag independent of the face-loss durations and interval.
        /// </summary>
        private int _enable_alarm_face_loss;
        [JsonProperty("enable_alarm_face_loss")]
        public int enable_alarm_face_loss
        {
            get
            {
                return _enable_alarm_face_loss;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_face_loss, ref _enable_alarm_face_loss, value);
            }
        }

        /// <summary>
        /// Separate from enable_adas_alarm_camera_occlusion at the top: a different key and a
        /// different field, with no link between them.
        /// </summary>
        private int _enable_alarm_camera_occlusion;
        [JsonProperty("enable_alarm_camera_occlusion")]
        public int enable_alarm_camera_occlusion
        {
            get
            {
                return _enable_alarm_camera_occlusion;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_camera_occlusion, ref _enable_alarm_camera_occlusion, value);
            }
        }

        /// <summary>
        /// An int flag stored and passed to the helper on its own.
        /// </summary>
        private int _enable_alarm_driver_changed;
        [JsonProperty("enable_alarm_driver_changed")]
        public int enable_alarm_driver_changed
        {
            get
            {
                return _enable_alarm_driver_changed;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_driver_changed, ref _enable_alarm_driver_changed, value);
            }
        }

        /// <summary>
        /// An int flag that accepts any int.
        /// </summary>
        private int _enable_alarm_driver_back;
        [JsonProperty("enable_alarm_driver_back")]
        public int enable_alarm_driver_back
        {
            get
            {
                return _enable_alarm_driver_back;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_driver_back, ref _enable_alarm_driver_back, value);
            }
        }

        /// <summary>
        /// An int flag linked by name to the eye-blocked settings but sharing no state with them.
        /// </summary>
        private int _enable_alarm_eye_blocked;
        [JsonProperty("enable_alarm_eye_blocked")]
        public int enable_alarm_eye_blocked
        {
            get
            {
                return _enable_alarm_eye_blocked;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_eye_blocked, ref _enable_alarm_eye_blocked, value);
            }
        }

        /// <summary>
        /// An int flag independent of dsm_yawn_statistics and dsm_yawn_percent.
        /// </summary>
        private int _enable_alarm_yawn;
        [JsonProperty("enable_alarm_yawn")]
        public int enable_alarm_yawn
        {
            get
            {
                return _enable_alarm_yawn;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_yawn, ref _enable_alarm_yawn, value);
            }
        }

        /// <summary>
        /// An int flag. The JSON key is matched as written in the attribute, so it must be kept
        /// character for character, allowing only for case when reading.
        /// </summary>
        private int _enable_alarm_alarm_fatigue_driving;
        [JsonProperty("enable_alarm_alarm_fatigue_driving")]
        public int enable_alarm_alarm_fatigue_driving
        {
            get
            {
                return _enable_alarm_alarm_fatigue_driving;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_alarm_fatigue_driving, ref _enable_alarm_alarm_fatigue_driving, value);
            }
        }

        /// <summary>
        /// First of many low and high duration pairs. The class stores the two separately and does
        /// not require either to be larger, so 3.0 and 1.0 are kept as given.
        /// </summary>
        private double _duration_alarm_close_eye_low_speed;
        [JsonProperty("duration_alarm_close_eye_low_speed")]
        public double duration_alarm_close_eye_low_speed
        {
            get
            {
                return _duration_alarm_close_eye_low_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_close_eye_low_speed, ref _duration_alarm_close_eye_low_speed, value);
            }
        }

        /// <summary>
        /// The high-speed counterpart of the field above, with an independent setter and key.
        /// </summary>
        private double _duration_alarm_close_eye_high_speed;
        [JsonProperty("duration_alarm_close_eye_high_speed")]
        public double duration_alarm_close_eye_high_speed
        {
            get
            {
                return _duration_alarm_close_eye_high_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_close_eye_high_speed, ref _duration_alarm_close_eye_high_speed, value);
            }
        }

        /// <summary>
        /// A double; the left-head pair follows the same low and high layout with no cross-check.
        /// </summary>
        private double _duration_alarm_left_head_low_speed;
        [JsonProperty("duration_alarm_left_head_low_speed")]
        public double duration_alarm_left_head_low_speed
        {
            get
            {
                return _duration_alarm_left_head_low_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_left_head_low_speed, ref _duration_alarm_left_head_low_speed, value);
            }
        }

        /// <summary>
        /// A double that may be set before or after its low counterpart, because no setter reads
        /// another field.
        /// </summary>
        private double _duration_alarm_left_head_high_speed;
        [JsonProperty("duration_alarm_left_head_high_speed")]
        public double duration_alarm_left_head_high_speed
        {
            get
            {
                return _duration_alarm_left_head_high_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_left_head_high_speed, ref _duration_alarm_left_head_high_speed, value);
            }
        }

        /// <summary>
        /// A double stored as given.
        /// </summary>
        private double _duration_alarm_right_head_low_speed;
        [JsonProperty("duration_alarm_right_head_low_speed")]
        public double duration_alarm_right_head_low_speed
        {
            get
            {
                return _duration_alarm_right_head_low_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_right_head_low_speed, ref _duration_alarm_right_head_low_speed, value);
            }
        }

        /// <summary>
        /// A double that completes the right-head pair.
        /// </summary>
        private double _duration_alarm_right_head_high_speed;
        [JsonProperty("duration_alarm_right_head_high_speed")]
        public double duration_alarm_right_head_high_speed
        {
            get
            {
                return _duration_alarm_right_head_high_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_right_head_high_speed, ref _duration_alarm_right_head_high_speed, value);
            }
        }

        /// <summary>
        /// A double in the up-head pair, independent of dsm_head_up_angle.
        /// </summary>
        private double _duration_alarm_up_head_low_speed;
        [JsonProperty("duration_alarm_up_head_low_speed")]
        public double duration_alarm_up_head_low_speed
        {
            get
            {
                return _duration_alarm_up_head_low_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_up_head_low_speed, ref _duration_alarm_up_head_low_speed, value);
            }
        }

        /// <summary>
        /// A double, the high-speed value, written under its own key.
        /// </summary>
        private double _duration_alarm_up_head_high_speed;
        [JsonProperty("duration_alarm_up_head_high_speed")]
        public double duration_alarm_up_head_high_speed
        {
            get
            {
                return _duration_alarm_up_head_high_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_up_head_high_speed, ref _duration_alarm_up_head_high_speed, value);
            }
        }

        /// <summary>
        /// A double, the low value of the down-head pair.
        /// </summary>
        private double _duration_alarm_down_head_low_speed;
        [JsonProperty("duration_alarm_down_head_low_speed")]
        public double duration_alarm_down_head_low_speed
        {
            get
            {
                return _duration_alarm_down_head_low_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_down_head_low_speed, ref _duration_alarm_down_head_low_speed, value);
            }
        }

        /// <summary>
        /// A double that completes the four head-direction pairs.
        /// </summary>
        private double _duration_alarm_down_head_high_speed;
        [JsonProperty("duration_alarm_down_head_high_speed")]
        public double duration_alarm_down_head_high_speed
        {
            get
            {
                return _duration_alarm_down_head_high_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_down_head_high_speed, ref _duration_alarm_down_head_high_speed, value);
            }
        }

        /// <summary>
        /// From here the pairs list high before low. Field order has no effect on reading, because
        /// Newtonsoft.Json matches by key, though it can affect the order in which keys are
        /// written.
        /// </summary>
        private double _duration_alarm_face_loss_high_speed;
        [JsonProperty("duration_alarm_face_loss_high_speed")]
        public double duration_alarm_face_loss_high_speed
        {
            get
            {
                return _duration_alarm_face_loss_high_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_face_loss_high_speed, ref _duration_alarm_face_loss_high_speed, value);
            }
        }

        /// <summary>
        /// A double, the low-speed face-loss value, separate from the high one above.
        /// </summary>
        private double _duration_alarm_face_loss_low_speed;
        [JsonProperty("duration_alarm_face_loss_low_speed")]
        public double duration_alarm_face_loss_low_speed
        {
            get
            {
                return _duration_alarm_face_loss_low_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_face_loss_low_speed, ref _duration_alarm_face_loss_low_speed, value);
            }
        }

        /// <summary>
        /// A double, the high-speed value of this pair, with its own key.
        /// </summary>
        private double _duration_alarm_occlution_high_speed;
        [JsonProperty("duration_alarm_occlution_high_speed")]
        public double duration_alarm_occlution_high_speed
        {
            get
            {
                return _duration_alarm_occlution_high_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_occlution_high_speed, ref _duration_alarm_occlution_high_speed, value);
            }
        }

        /// <summary>
        /// A double, the low counterpart of the field above; the two are never compared.
        /// </summary>
        private double _duration_alarm_occlution_low_speed;
        [JsonProperty("duration_alarm_occlution_low_speed")]
        public double duration_alarm_occlution_low_speed
        {
            get
            {
                return _duration_alarm_occlution_low_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_occlution_low_speed, ref _duration_alarm_occlution_low_speed, value);
            }
        }

        /// <summary>
        /// A double high-speed phone value, separate from dsm_phone_alarm_speed and
        /// dsm_phone_critical_speed.
        /// </summary>
        private double _duration_alarm_phone_high_speed;
        [JsonProperty("duration_alarm_phone_high_speed")]
        public double duration_alarm_phone_high_speed
        {
            get
            {
                return _duration_alarm_phone_high_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_phone_high_speed, ref _duration_alarm_phone_high_speed, value);
            }
        }

        /// <summary>
        /// A double low-speed phone value, stored as given.
        /// </summary>
        private double _duration_alarm_phone_low_speed;
        [JsonProperty("duration_alarm_phone_low_speed")]
        public double duration_alarm_phone_low_speed
        {
            get
            {
                return _duration_alarm_phone_low_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_phone_low_speed, ref _duration_alarm_phone_low_speed, value);
            }
        }

        /// <summary>
        /// A double high-speed smoking value, independent of enable_alarm_smoking.
        /// </summary>
        private double _duration_alarm_smoking_high_speed;
        [JsonProperty("duration_alarm_smoking_high_speed")]
        public double duration_alarm_smoking_high_speed
        {
            get
            {
                return _duration_alarm_smoking_high_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_smoking_high_speed, ref _duration_alarm_smoking_high_speed, value);
            }
        }

        /// <summary>
        /// A double low-speed smoking value; 0.0 until loaded.
        /// </summary>
        private double _duration_alarm_smoking_low_speed;
        [JsonProperty("duration_alarm_smoking_low_speed")]
        public double duration_alarm_smoking_low_speed
        {
            get
            {
                return _duration_alarm_smoking_low_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_smoking_low_speed, ref _duration_alarm_smoking_low_speed, value);
            }
        }

        /// <summary>
        /// A double high-speed yawn value with its own key.
        /// </summary>
        private double _duration_alarm_yawn_high_speed;
        [JsonProperty("duration_alarm_yawn_high_speed")]
        public double duration_alarm_yawn_high_speed
        {
            get
            {
                return _duration_alarm_yawn_high_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_yawn_high_speed, ref _duration_alarm_yawn_high_speed, value);
            }
        }

        /// <summary>
        /// A double low-speed yawn value; no order against the high value is enforced.
        /// </summary>
        private double _duration_alarm_yawn_low_speed;
        [JsonProperty("duration_alarm_yawn_low_speed")]
        public double duration_alarm_yawn_low_speed
        {
            get
            {
                return _duration_alarm_yawn_low_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_yawn_low_speed, ref _duration_alarm_yawn_low_speed, value);
            }
        }

        /// <summary>
        /// A double high-speed eye-blocked value, independent of the int dsm_eye_blocked_threshold.
        /// </summary>
        private double _duration_alarm_eye_blocked_high_speed;
        [JsonProperty("duration_alarm_eye_blocked_high_speed")]
        public double duration_alarm_eye_blocked_high_speed
        {
            get
            {
                return _duration_alarm_eye_blocked_high_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_eye_blocked_high_speed, ref _duration_alarm_eye_blocked_high_speed, value);
            }
        }

        /// <summary>
        /// A double that completes the duration pairs; like each one before it, the class keeps it
        /// separate from its partner.
        /// </summary>
        private double _duration_alarm_eye_blocked_low_speed;
        [JsonProperty("duration_alarm_eye_blocked_low_speed")]
        public double duration_alarm_eye_blocked_low_speed
        {
            get
            {
                return _duration_alarm_eye_blocked_low_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_eye_blocked_low_speed, ref _duration_alarm_eye_blocked_low_speed, value);
            }
        }

        /// <summary>
        /// An int interval for the driving_clone group. dsm_driving_clone_interval earlier is a
        /// different key and holds its own value.
        /// </summary>
        private int _interval_alarm_driving_clone;
        [JsonProperty("interval_alarm_driving_clone")]
        public int interval_alarm_driving_clone
        {
            get
            {
                return _interval_alarm_driving_clone;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_driving_clone, ref _interval_alarm_driving_clone, value);
            }
        }

        /// <summary>
        /// An int separate from dsm_close_eye_alarm_threshold and dsm_alarm_close_eye_thresh.
        /// </summary>
        private int _interval_alarm_close_eye;
        [JsonProperty("interval_alarm_close_eye")]
        public int interval_alarm_close_eye
        {
            get
            {
                return _interval_alarm_close_eye;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_close_eye, ref _interval_alarm_close_eye, value);
            }
        }

        /// <summary>
        /// A double threshold, while dsm_close_eye_alarm_threshold earlier is an int; the two keys
        /// are distinct and hold independent values.
        /// </summary>
        private double _dsm_alarm_close_eye_thresh;
        [JsonProperty("dsm_alarm_close_eye_thresh")]
        public double dsm_alarm_close_eye_thresh
        {
            get
            {
                return _dsm_alarm_close_eye_thresh;
            }
            set
            {
                RaisePropertyChanged(() => dsm_alarm_close_eye_thresh, ref _dsm_alarm_close_eye_thresh, value);
            }
        }

        /// <summary>
        /// An int interval with no minimum, so 0 round-trips.
        /// </summary>
        private int _interval_alarm_fatigue_driving;
        [JsonProperty("interval_alarm_fatigue_driving")]
        public int interval_alarm_fatigue_driving
        {
            get
            {
                return _interval_alarm_fatigue_driving;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_fatigue_driving, ref _interval_alarm_fatigue_driving, value);
            }
        }

        /// <summary>
        /// An int interval independent of interval_play_phone further down.
        /// </summary>
        private int _interval_alarm_mobile_phone;
        [JsonProperty("interval_alarm_mobile_phone")]
        public int interval_alarm_mobile_phone
        {
            get
            {
                return _interval_alarm_mobile_phone;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_mobile_phone, ref _interval_alarm_mobile_phone, value);
            }
        }

        /// <summary>
        /// An int interval, written as an integer token.
        /// </summary>
        private int _interval_alarm_smoking;
        [JsonProperty("interval_alarm_smoking")]
        public int interval_alarm_smoking
        {
            get
            {
                return _interval_alarm_smoking;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_smoking, ref _interval_alarm_smoking, value);
            }
        }

        /// <summary>
        /// An int interval independent of the face-loss flag.
        /// </summary>
        private int _interval_alarm_face_loss;
        [JsonProperty("interval_alarm_face_loss")]
        public int interval_alarm_face_loss
        {
            get
            {
                return _interval_alarm_face_loss;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_face_loss, ref _interval_alarm_face_loss, value);
            }
        }

        /// <summary>
        /// An int interval stored as given.
        /// </summary>
        private int _interval_alarm_eye_blocked;
        [JsonProperty("interval_alarm_eye_blocked")]
        public int interval_alarm_eye_blocked
        {
            get
            {
                return _interval_alarm_eye_blocked;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_eye_blocked, ref _interval_alarm_eye_blocked, value);
            }
        }

        /// <summary>
        /// An int interval separate from the adas-side camera-occlusion flag.
        /// </summary>
        private int _interval_alarm_camera_occlusion;
        [JsonProperty("interval_alarm_camera_occlusion")]
        public int interval_alarm_camera_occlusion
        {
            get
            {
                return _interval_alarm_camera_occlusion;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_camera_occlusion, ref _interval_alarm_camera_occlusion, value);
            }
        }

        /// <summary>
        /// An int interval; negative values are kept, because there is no sign check.
        /// </summary>
        private int _interval_alarm_yawn;
        [JsonProperty("interval_alarm_yawn")]
        public int interval_alarm_yawn
        {
            get
            {
                return _interval_alarm_yawn;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_yawn, ref _interval_alarm_yawn, value);
            }
        }

        /// <summary>
        /// An int interval with its own key.
        /// </summary>
        private int _interval_alarm_driver_changed;
        [JsonProperty("interval_alarm_driver_changed")]
        public int interval_alarm_driver_changed
        {
            get
            {
                return _interval_alarm_driver_changed;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_driver_changed, ref _interval_alarm_driver_changed, value);
            }
        }

        /// <summary>
        /// An int interval; assigning it does not affect enable_alarm_driver_back or the
        /// back-related speeds.
        /// </summary>
        private int _interval_alarm_back;
        [JsonProperty("interval_alarm_back")]
        public int interval_alarm_back
        {
            get
            {
                return _interval_alarm_back;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_back, ref _interval_alarm_back, value);
            }
        }

        /// <summary>
        /// First of the dsm_*_critical_speed doubles. Each sits beside a dsm_*_alarm_speed of the
        /// same group, but no code here compares them, so a critical value below the alarm value is
        /// accepted.
        /// </summary>
        private double _dsm_closeeye_critical_speed;
        [JsonProperty("dsm_closeeye_critical_speed")]
        public double dsm_closeeye_critical_speed
        {
            get
            {
                return _dsm_closeeye_critical_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_closeeye_critical_speed, ref _dsm_closeeye_critical_speed, value);
            }
        }

        /// <summary>
        /// A double that may be set independently of dsm_phone_alarm_speed.
        /// </summary>
        private double _dsm_phone_critical_speed;
        [JsonProperty("dsm_phone_critical_speed")]
        public double dsm_phone_critical_speed
        {
            get
            {
                return _dsm_phone_critical_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_phone_critical_speed, ref _dsm_phone_critical_speed, value);
            }
        }

        /// <summary>
        /// A double stored with full precision.
        /// </summary>
        private double _dsm_smoking_critical_speed;
        [JsonProperty("dsm_smoking_critical_speed")]
        public double dsm_smoking_critical_speed
        {
            get
            {
                return _dsm_smoking_critical_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_smoking_critical_speed, ref _dsm_smoking_critical_speed, value);
            }
        }

        /// <summary>
        /// A double independent of the int dsm_driving_clone_* values.
        /// </summary>
        private double _dsm_driving_clone_critical_speed;
        [JsonProperty("dsm_driving_clone_critical_speed")]
        public double dsm_driving_clone_critical_speed
        {
            get
            {
                return _dsm_driving_clone_critical_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_driving_clone_critical_speed, ref _dsm_driving_clone_critical_speed, value);
            }
        }

        /// <summary>
        /// A double with its own key; 0.0 until loaded.
        /// </summary>
        private double _dsm_faceloss_critical_speed;
        [JsonProperty("dsm_faceloss_critical_speed")]
        public double dsm_faceloss_critical_speed
        {
            get
            {
                return _dsm_faceloss_critical_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_faceloss_critical_speed, ref _dsm_faceloss_critical_speed, value);
            }
        }

        /// <summary>
        /// A double stored as given.
        /// </summary>
        private double _dsm_camera_occlusion_critical_speed;
        [JsonProperty("dsm_camera_occlusion_critical_speed")]
        public double dsm_camera_occlusion_critical_speed
        {
            get
            {
                return _dsm_camera_occlusion_critical_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_camera_occlusion_critical_speed, ref _dsm_camera_occlusion_critical_speed, value);
            }
        }

        /// <summary>
        /// A double independent of its alarm-speed counterpart.
        /// </summary>
        private double _dsm_driver_changed_critical_speed;
        [JsonProperty("dsm_driver_changed_critical_speed")]
        public double dsm_driver_changed_critical_speed
        {
            get
            {
                return _dsm_driver_changed_critical_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_driver_changed_critical_speed, ref _dsm_driver_changed_critical_speed, value);
            }
        }

        /// <summary>
        /// A double written as 0.0 on save if never assigned.
        /// </summary>
        private double _dsm_driver_back_critical_speed;
        [JsonProperty("dsm_driver_back_critical_speed")]
        public double dsm_driver_back_critical_speed
        {
            get
            {
                return _dsm_driver_back_critical_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_driver_back_critical_speed, ref _dsm_driver_back_critical_speed, value);
            }
        }

        /// <summary>
        /// A double with no range check.
        /// </summary>
        private double _dsm_eye_blocked_critical_speed;
        [JsonProperty("dsm_eye_blocked_critical_speed")]
        public double dsm_eye_blocked_critical_speed
        {
            get
            {
                return _dsm_eye_blocked_critical_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_eye_blocked_critical_speed, ref _dsm_eye_blocked_critical_speed, value);
            }
        }

        /// <summary>
        /// A double, separate from dsm_yawn_alarm_speed.
        /// </summary>
        private double _dsm_yawn_critical_speed;
        [JsonProperty("dsm_yawn_critical_speed")]
        public double dsm_yawn_critical_speed
        {
            get
            {
                return _dsm_yawn_critical_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_yawn_critical_speed, ref _dsm_yawn_critical_speed, value);
            }
        }

        /// <summary>
        /// The last critical speed; like the others it keeps no order against its alarm speed.
        /// </summary>
        private double _dsm_fatigue_driving_critical_speed;
        [JsonProperty("dsm_fatigue_driving_critical_speed")]
        public double dsm_fatigue_driving_critical_speed
        {
            get
            {
                return _dsm_fatigue_driving_critical_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_fatigue_driving_critical_speed, ref _dsm_fatigue_driving_critical_speed, value);
            }
        }

        /// <summary>
        /// An int stored independently of dsm_occlusion_thresh.
        /// </summary>
        private int _dsm_occlusion_statistics;
        [JsonProperty("dsm_occlusion_statistics")]
        public int dsm_occlusion_statistics
        {
            get
            {
                return _dsm_occlusion_statistics;
            }
            set
            {
                RaisePropertyChanged(() => dsm_occlusion_statistics, ref _dsm_occlusion_statistics, value);
            }
        }

        /// <summary>
        /// An int flag that starts the no_mask group; the values after it stay editable whatever it
        /// holds.
        /// </summary>
        private int _enable_alarm_no_mask;
        [JsonProperty("enable_alarm_no_mask")]
        public int enable_alarm_no_mask
        {
            get
            {
                return _enable_alarm_no_mask;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_no_mask, ref _enable_alarm_no_mask, value);
            }
        }

        /// <summary>
        /// A double alarm speed for the no_mask group.
        /// </summary>
        private double _dsm_alarm_no_mask_speed;
        [JsonProperty("dsm_alarm_no_mask_speed")]
        public double dsm_alarm_no_mask_speed
        {
            get
            {
                return _dsm_alarm_no_mask_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_alarm_no_mask_speed, ref _dsm_alarm_no_mask_speed, value);
            }
        }

        /// <summary>
        /// A double, with no order enforced against dsm_alarm_no_mask_speed.
        /// </summary>
        private double _dsm_no_mask_critical_speed;
        [JsonProperty("dsm_no_mask_critical_speed")]
        public double dsm_no_mask_critical_speed
        {
            get
            {
                return _dsm_no_mask_critical_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_no_mask_critical_speed, ref _dsm_no_mask_critical_speed, value);
            }
        }

        /// <summary>
        /// A double low-speed value, listed here before its high partner; the order has no effect
        /// on reading.
        /// </summary>
        private double _duration_alarm_no_mask_low_speed;
        [JsonProperty("duration_alarm_no_mask_low_speed")]
        public double duration_alarm_no_mask_low_speed
        {
            get
            {
                return _duration_alarm_no_mask_low_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_no_mask_low_speed, ref _duration_alarm_no_mask_low_speed, value);
            }
        }

        /// <summary>
        /// A double high-speed value, independent of the low one.
        /// </summary>
        private double _duration_alarm_no_mask_high_speed;
        [JsonProperty("duration_alarm_no_mask_high_speed")]
        public double duration_alarm_no_mask_high_speed
        {
            get
            {
                return _duration_alarm_no_mask_high_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_no_mask_high_speed, ref _duration_alarm_no_mask_high_speed, value);
            }
        }

        /// <summary>
        /// A double, while the other interval_alarm_* settings are mostly ints, so 10 is written
        /// here as 10.0.
        /// </summary>
        private double _interval_alarm_no_mask;
        [JsonProperty("interval_alarm_no_mask")]
        public double interval_alarm_no_mask
        {
            get
            {
                return _interval_alarm_no_mask;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_no_mask, ref _interval_alarm_no_mask, value);
            }
        }

        /// <summary>
        /// An int flag separate from enable_alarm_no_belt earlier; both keys exist and are saved.
        /// </summary>
        private int _enable_belt;
        [JsonProperty("enable_belt")]
        public int enable_belt
        {
            get
            {
                return _enable_belt;
            }
            set
            {
                RaisePropertyChanged(() => enable_belt, ref _enable_belt, value);
            }
        }

        /// <summary>
        /// A double speed in the belt group.
        /// </summary>
        private double _belt_speed;
        [JsonProperty("belt_speed")]
        public double belt_speed
        {
            get
            {
                return _belt_speed;
            }
            set
            {
                RaisePropertyChanged(() => belt_speed, ref _belt_speed, value);
            }
        }

        /// <summary>
        /// A double, so a fraction such as 2.5 is kept.
        /// </summary>
        private double _duration_belt;
        [JsonProperty("duration_belt")]
        public double duration_belt
        {
            get
            {
                return _duration_belt;
            }
            set
            {
                RaisePropertyChanged(() => duration_belt, ref _duration_belt, value);
            }
        }

        /// <summary>
        /// An int interval, while duration_belt above is a double.
        /// </summary>
        private int _interval_belt;
        [JsonProperty("interval_belt")]
        public int interval_belt
        {
            get
            {
                return _interval_belt;
            }
            set
            {
                RaisePropertyChanged(() => interval_belt, ref _interval_belt, value);
            }
        }

        /// <summary>
        /// An int flag that starts the hand group.
        /// </summary>
        private int _enable_hand;
        [JsonProperty("enable_hand")]
        public int enable_hand
        {
            get
            {
                return _enable_hand;
            }
            set
            {
                RaisePropertyChanged(() => enable_hand, ref _enable_hand, value);
            }
        }

        /// <summary>
        /// An int, unlike belt_speed and play_phone_speed, which are doubles, so 20 is written as
        /// 20 here.
        /// </summary>
        private int _hand_speed;
        [JsonProperty("hand_speed")]
        public int hand_speed
        {
            get
            {
                return _hand_speed;
            }
            set
            {
                RaisePropertyChanged(() => hand_speed, ref _hand_speed, value);
            }
        }

        /// <summary>
        /// A double duration stored as given.
        /// </summary>
        private double _duration_hand;
        [JsonProperty("duration_hand")]
        public double duration_hand
        {
            get
            {
                return _duration_hand;
            }
            set
            {
                RaisePropertyChanged(() => duration_hand, ref _duration_hand, value);
            }
        }

        /// <summary>
        /// An int interval with no minimum.
        /// </summary>
        private int _interval_hand;
        [JsonProperty("interval_hand")]
        public int interval_hand
        {
            get
            {
                return _interval_hand;
            }
            set
            {
                RaisePropertyChanged(() => interval_hand, ref _interval_hand, value);
            }
        }

        /// <summary>
        /// An int flag distinct from enable_alarm_mobile_phone. The key is matched as written, so a
        /// payload must use this exact spelling, apart from case, to reach it.
        /// </summary>
        private int _enabel_play_phone;
        [JsonProperty("enabel_play_phone")]
        public int enabel_play_phone
        {
            get
            {
                return _enabel_play_phone;
            }
            set
            {
                RaisePropertyChanged(() => enabel_play_phone, ref _enabel_play_phone, value);
            }
        }

        /// <summary>
        /// A double speed for the play_phone group.
        /// </summary>
        private double _play_phone_speed;
        [JsonProperty("play_phone_speed")]
        public double play_phone_speed
        {
            get
            {
                return _play_phone_speed;
            }
            set
            {
                RaisePropertyChanged(() => play_phone_speed, ref _play_phone_speed, value);
            }
        }

        /// <summary>
        /// A double duration; assigning it does not affect the interval below.
        /// </summary>
        private double _duration_play_phone;
        [JsonProperty("duration_play_phone")]
        public double duration_play_phone
        {
            get
            {
                return _duration_play_phone;
            }
            set
            {
                RaisePropertyChanged(() => duration_play_phone, ref _duration_play_phone, value);
            }
        }

        /// <summary>
        /// An int interval stored as given.
        /// </summary>
        private int _interval_play_phone;
        [JsonProperty("interval_play_phone")]
        public int interval_play_phone
        {
            get
            {
                return _interval_play_phone;
            }
            set
            {
                RaisePropertyChanged(() => interval_play_phone, ref _interval_play_phone, value);
            }
        }

        /// <summary>
        /// An int flag that starts the over_board group.
        /// </summary>
        private int _enable_over_board;
        [JsonProperty("enable_over_board")]
        public int enable_over_board
        {
            get
            {
                return _enable_over_board;
            }
            set
            {
                RaisePropertyChanged(() => enable_over_board, ref _enable_over_board, value);
            }
        }

        /// <summary>
        /// An int, so a fractional speed cannot be assigned from C# without a cast. The key is
        /// matched as written in the attribute.
        /// </summary>
        private int _over_boad_speed;
        [JsonProperty("over_boad_speed")]
        public int over_boad_speed
        {
            get
            {
                return _over_boad_speed;
            }
            set
            {
                RaisePropertyChanged(() => over_boad_speed, ref _over_boad_speed, value);
            }
        }

        /// <summary>
        /// An int, unlike the double durations in most groups, so 3 is written as 3 rather than
        /// 3.0.
        /// </summary>
        private int _duration_over_board;
        [JsonProperty("duration_over_board")]
        public int duration_over_board
        {
            get
            {
                return _duration_over_board;
            }
            set
            {
                RaisePropertyChanged(() => duration_over_board, ref _duration_over_board, value);
            }
        }

        /// <summary>
        /// An int interval for the over_board group.
        /// </summary>
        private int _interval_over_board;
        [JsonProperty("interval_over_board")]
        public int interval_over_board
        {
            get
            {
                return _interval_over_board;
            }
            set
            {
                RaisePropertyChanged(() => interval_over_board, ref _interval_over_board, value);
            }
        }

        /// <summary>
        /// The int flag of the left_front legs block. Nine settings follow, three ints and six
        /// doubles, none of which reads this flag.
        /// </summary>
        private int _enable_left_front_legs;
        [JsonProperty("enable_left_front_legs")]
        public int enable_left_front_legs
        {
            get
            {
                return _enable_left_front_legs;
            }
            set
            {
                RaisePropertyChanged(() => enable_left_front_legs, ref _enable_left_front_legs, value);
            }
        }

        /// <summary>
        /// First of three int durations; person, plate and leg are separate fields with no order
        /// constraint.
        /// </summary>
        private int _duration_left_front_person_legs;
        [JsonProperty("duration_left_front_person_legs")]
        public int duration_left_front_person_legs
        {
            get
            {
                return _duration_left_front_person_legs;
            }
            set
            {
                RaisePropertyChanged(() => duration_left_front_person_legs, ref _duration_left_front_person_legs, value);
            }
        }

        /// <summary>
        /// An int duration independent of the person value.
        /// </summary>
        private int _duration_left_front_plate_legs;
        [JsonProperty("duration_left_front_plate_legs")]
        public int duration_left_front_plate_legs
        {
            get
            {
                return _duration_left_front_plate_legs;
            }
            set
            {
                RaisePropertyChanged(() => duration_left_front_plate_legs, ref _duration_left_front_plate_legs, value);
            }
        }

        /// <summary>
        /// An int that completes the three left_front durations.
        /// </summary>
        private int _duration_left_front_leg_legs;
        [JsonProperty("duration_left_front_leg_legs")]
        public int duration_left_front_leg_legs
        {
            get
            {
                return _duration_left_front_leg_legs;
            }
            set
            {
                RaisePropertyChanged(() => duration_left_front_leg_legs, ref _duration_left_front_leg_legs, value);
            }
        }

        /// <summary>
        /// First of three double sensitivities, each stored without clamping.
        /// </summary>
        private double _sensitivity_left_front_person_legs;
        [JsonProperty("sensitivity_left_front_person_legs")]
        public double sensitivity_left_front_person_legs
        {
            get
            {
                return _sensitivity_left_front_person_legs;
            }
            set
            {
                RaisePropertyChanged(() => sensitivity_left_front_person_legs, ref _sensitivity_left_front_person_legs, value);
            }
        }

        /// <summary>
        /// A double sensitivity separate from the person value.
        /// </summary>
        private double _sensitivity_left_front_plate_legs;
        [JsonProperty("sensitivity_left_front_plate_legs")]
        public double sensitivity_left_front_plate_legs
        {
            get
            {
                return _sensitivity_left_front_plate_legs;
            }
            set
            {
                RaisePropertyChanged(() => sensitivity_left_front_plate_legs, ref _sensitivity_left_front_plate_legs, value);
            }
        }

        /// <summary>
        /// A double that completes the left_front sensitivities.
        /// </summary>
        private double _sensitivity_left_front_leg_legs;
        [JsonProperty("sensitivity_left_front_leg_legs")]
        public double sensitivity_left_front_leg_legs
        {
            get
            {
                return _sensitivity_left_front_leg_legs;
            }
            set
            {
                RaisePropertyChanged(() => sensitivity_left_front_leg_legs, ref _sensitivity_left_front_leg_legs, value);
            }
        }

        /// <summary>
        /// First of three double scores; no check ties a score to its sensitivity.
        /// </summary>
        private double _score_left_front_person_legs;
        [JsonProperty("score_left_front_person_legs")]
        public double score_left_front_person_legs
        {
            get
            {
                return _score_left_front_person_legs;
            }
            set
            {
                RaisePropertyChanged(() => score_left_front_person_legs, ref _score_left_front_person_legs, value);
            }
        }

        /// <summary>
        /// A double score stored as given.
        /// </summary>
        private double _score_left_front_plate_legs;
        [JsonProperty("score_left_front_plate_legs")]
        public double score_left_front_plate_legs
        {
            get
            {
                return _score_left_front_plate_legs;
            }
            set
            {
                RaisePropertyChanged(() => score_left_front_plate_legs, ref _score_left_front_plate_legs, value);
            }
        }

        /// <summary>
        /// A double that closes the left_front block.
        /// </summary>
        private double _score_left_front_leg_legs;
        [JsonProperty("score_left_front_leg_legs")]
        public double score_left_front_leg_legs
        {
            get
            {
                return _score_left_front_leg_legs;
            }
            set
            {
                RaisePropertyChanged(() => score_left_front_leg_legs, ref _score_left_front_leg_legs, value);
            }
        }

        /// <summary>
        /// The int flag of the left_back block, which repeats the left_front layout under separate
        /// keys.
        /// </summary>
        private int _enable_left_back_legs;
        [JsonProperty("enable_left_back_legs")]
        public int enable_left_back_legs
        {
            get
            {
                return _enable_left_back_legs;
            }
            set
            {
                RaisePropertyChanged(() => enable_left_back_legs, ref _enable_left_back_legs, value);
            }
        }

        /// <summary>
        /// An int duration independent of its left_front counterpart.
        /// </summary>
        private int _duration_left_back_person_legs;
        [JsonProperty("duration_left_back_person_legs")]
        public int duration_left_back_person_legs
        {
            get
            {
                return _duration_left_back_person_legs;
            }
            set
            {
                RaisePropertyChanged(() => duration_left_back_person_legs, ref _duration_left_back_person_legs, value);
            }
        }

        /// <summary>
        /// An int duration for plate.
        /// </summary>
        private int _duration_left_back_plate_legs;
        [JsonProperty("duration_left_back_plate_legs")]
        public int duration_left_back_plate_legs
        {
            get
            {
                return _duration_left_back_plate_legs;
            }
            set
            {
                RaisePropertyChanged(() => duration_left_back_plate_legs, ref _duration_left_back_plate_legs, value);
            }
        }

        /// <summary>
        /// An int duration for leg.
        /// </summary>
        private int _duration_left_back_leg_legs;
        [JsonProperty("duration_left_back_leg_legs")]
        public int duration_left_back_leg_legs
        {
            get
            {
                return _duration_left_back_leg_legs;
            }
            set
            {
                RaisePropertyChanged(() => duration_left_back_leg_legs, ref _duration_left_back_leg_legs, value);
            }
        }

        /// <summary>
        /// A double sensitivity with no clamping.
        /// </summary>
        private double _sensitivity_left_back_person_legs;
        [JsonProperty("sensitivity_left_back_person_legs")]
        public double sensitivity_left_back_person_legs
        {
            get
            {
                return _sensitivity_left_back_person_legs;
            }
            set
            {
                RaisePropertyChanged(() => sensitivity_left_back_person_legs, ref _sensitivity_left_back_person_legs, value);
            }
        }

        /// <summary>
        /// A double sensitivity for plate.
        /// </summary>
        private double _sensitivity_left_back_plate_legs;
        [JsonProperty("sensitivity_left_back_plate_legs")]
        public double sensitivity_left_back_plate_legs
        {
            get
            {
                return _sensitivity_left_back_plate_legs;
            }
            set
            {
                RaisePropertyChanged(() => sensitivity_left_back_plate_legs, ref _sensitivity_left_back_plate_legs, value);
            }
        }

        /// <summary>
        /// A double sensitivity for leg.
        /// </summary>
        private double _sensitivity_left_back_leg_legs;
        [JsonProperty("sensitivity_left_back_leg_legs")]
        public double sensitivity_left_back_leg_legs
        {
            get
            {
                return _sensitivity_left_back_leg_legs;
            }
            set
            {
                RaisePropertyChanged(() => sensitivity_left_back_leg_legs, ref _sensitivity_left_back_leg_legs, value);
            }
        }

        /// <summary>
        /// A double score for person.
        /// </summary>
        private double _score_left_back_person_legs;
        [JsonProperty("score_left_back_person_legs")]
        public double score_left_back_person_legs
        {
            get
            {
                return _score_left_back_person_legs;
            }
            set
            {
                RaisePropertyChanged(() => score_left_back_person_legs, ref _score_left_back_person_legs, value);
            }
        }

        /// <summary>
        /// A double score for plate.
        /// </summary>
        private double _score_left_back_plate_legs;
        [JsonProperty("score_left_back_plate_legs")]
        public double score_left_back_plate_legs
        {
            get
            {
                return _score_left_back_plate_legs;
            }
            set
            {
                RaisePropertyChanged(() => score_left_back_plate_legs, ref _score_left_back_plate_legs, value);
            }
        }

        /// <summary>
        /// A double that closes the left_back block.
        /// </summary>
        private double _score_left_back_leg_legs;
        [JsonProperty("score_left_back_leg_legs")]
        public double score_left_back_leg_legs
        {
            get
            {
                return _score_left_back_leg_legs;
            }
            set
            {
                RaisePropertyChanged(() => score_left_back_leg_legs, ref _score_left_back_leg_legs, value);
            }
        }

        /// <summary>
        /// The int flag of the right_front block; assigning it copies nothing from the left-side
        /// blocks.
        /// </summary>
        private int _enable_right_front_legs;
        [JsonProperty("enable_right_front_legs")]
        public int enable_right_front_legs
        {
            get
            {
                return _enable_right_front_legs;
            }
            set
            {
                RaisePropertyChanged(() => enable_right_front_legs, ref _enable_right_front_legs, value);
            }
        }

        /// <summary>
        /// An int duration for person.
        /// </summary>
        private int _duration_right_front_person_legs;
        [JsonProperty("duration_right_front_person_legs")]
        public int duration_right_front_person_legs
        {
            get
            {
                return _duration_right_front_person_legs;
            }
            set
            {
                RaisePropertyChanged(() => duration_right_front_person_legs, ref _duration_right_front_person_legs, value);
            }
        }

        /// <summary>
        /// An int duration for plate.
        /// </summary>
        private int _duration_right_front_plate_legs;
        [JsonProperty("duration_right_front_plate_legs")]
        public int duration_right_front_plate_legs
        {
            get
            {
                return _duration_right_front_plate_legs;
            }
            set
            {
                RaisePropertyChanged(() => duration_right_front_plate_legs, ref _duration_right_front_plate_legs, value);
            }
        }

        /// <summary>
        /// An int duration for leg.
        /// </summary>
        private int _duration_right_front_leg_legs;
        [JsonProperty("duration_right_front_leg_legs")]
        public int duration_right_front_leg_legs
        {
            get
            {
                return _duration_right_front_leg_legs;
            }
            set
            {
                RaisePropertyChanged(() => duration_right_front_leg_legs, ref _duration_right_front_leg_legs, value);
            }
        }

        /// <summary>
        /// A double sensitivity for person.
        /// </summary>
        private double _sensitivity_right_front_person_legs;
        [JsonProperty("sensitivity_right_front_person_legs")]
        public double sensitivity_right_front_person_legs
        {
            get
            {
                return _sensitivity_right_front_person_legs;
            }
            set
            {
                RaisePropertyChanged(() => sensitivity_right_front_person_legs, ref _sensitivity_right_front_person_legs, value);
            }
        }

        /// <summary>
        /// A double sensitivity for plate.
        /// </summary>
        private double _sensitivity_right_front_plate_legs;
        [JsonProperty("sensitivity_right_front_plate_legs")]
        public double sensitivity_right_front_plate_legs
        {
            get
            {
                return _sensitivity_right_front_plate_legs;
            }
            set
            {
                RaisePropertyChanged(() => sensitivity_right_front_plate_legs, ref _sensitivity_right_front_plate_legs, value);
            }
        }

        /// <summary>
        /// A double sensitivity for leg.
        /// </summary>
        private double _sensitivity_right_front_leg_legs;
        [JsonProperty("sensitivity_right_front_leg_legs")]
        public double sensitivity_right_front_leg_legs
        {
            get
            {
                return _sensitivity_right_front_leg_legs;
            }
            set
            {
                RaisePropertyChanged(() => sensitivity_right_front_leg_legs, ref _sensitivity_right_front_leg_legs, value);
            }
        }

        /// <summary>
        /// A double score for person.
        /// </summary>
        private double _score_right_front_person_legs;
        [JsonProperty("score_right_front_person_legs")]
        public double score_right_front_person_legs
        {
            get
            {
                return _score_right_front_person_legs;
            }
            set
            {
                RaisePropertyChanged(() => score_right_front_person_legs, ref _score_right_front_person_legs, value);
            }
        }

        /// <summary>
        /// A double score for plate.
        /// </summary>
        private double _score_right_front_plate_legs;
        [JsonProperty("score_right_front_plate_legs")]
        public double score_right_front_plate_legs
        {
            get
            {
                return _score_right_front_plate_legs;
            }
            set
            {
                RaisePropertyChanged(() => score_right_front_plate_legs, ref _score_right_front_plate_legs, value);
            }
        }

        /// <summary>
        /// A double that closes the right_front block.
        /// </summary>
        private double _score_right_front_leg_legs;
        [JsonProperty("score_right_front_leg_legs")]
        public double score_right_front_leg_legs
        {
            get
            {
                return _score_right_front_leg_legs;
            }
            set
            {
                RaisePropertyChanged(() => score_right_front_leg_legs, ref _score_right_front_leg_legs, value);
            }
        }

        /// <summary>
        /// The int flag of the last legs block, right_back.
        /// </summary>
        private int _enable_right_back_legs;
        [JsonProperty("enable_right_back_legs")]
        public int enable_right_back_legs
        {
            get
            {
                return _enable_right_back_legs;
            }
            set
            {
                RaisePropertyChanged(() => enable_right_back_legs, ref _enable_right_back_legs, value);
            }
        }
        /// <summary>
        /// An int duration for person, independent of the other three positions.
        /// </summary>
        private int _duration_right_back_person_legs;
        [JsonProperty("duration_right_back_person_legs")]
        public int duration_right_back_person_legs
        {
            get
            {
                return _duration_right_back_person_legs;
            }
            set
            {
                RaisePropertyChanged(() => duration_right_back_person_legs, ref _duration_right_back_person_legs, value);
            }
        }
        /// <summary>
        /// An int duration for plate.
        /// </summary>
        private int _duration_right_back_plate_legs;
        [JsonProperty("duration_right_back_plate_legs")]
        public int duration_right_back_plate_legs
        {
            get
            {
                return _duration_right_back_plate_legs;
            }
            set
            {
                RaisePropertyChanged(() => duration_right_back_plate_legs, ref _duration_right_back_plate_legs, value);
            }
        }
        /// <summary>
        /// An int duration for leg.
        /// </summary>
        private int _duration_right_back_leg_legs;
        [JsonProperty("duration_right_back_leg_legs")]
        public int duration_right_back_leg_legs
        {
            get
            {
                return _duration_right_back_leg_legs;
            }
            set
            {
                RaisePropertyChanged(() => duration_right_back_leg_legs, ref _duration_right_back_leg_legs, value);
            }
        }
        /// <summary>
        /// A double sensitivity for person.
        /// </summary>
        private double _sensitivity_right_back_person_legs;
        [JsonProperty("sensitivity_right_back_person_legs")]
        public double sensitivity_right_back_person_legs
        {
            get
            {
                return _sensitivity_right_back_person_legs;
            }
            set
            {
                RaisePropertyChanged(() => sensitivity_right_back_person_legs, ref _sensitivity_right_back_person_legs, value);
            }
        }
        /// <summary>
        /// A double sensitivity for plate.
        /// </summary>
        private double _sensitivity_right_back_plate_legs;
        [JsonProperty("sensitivity_right_back_plate_legs")]
        public double sensitivity_right_back_plate_legs
        {
            get
            {
                return _sensitivity_right_back_plate_legs;
            }
            set
            {
                RaisePropertyChanged(() => sensitivity_right_back_plate_legs, ref _sensitivity_right_back_plate_legs, value);
            }
        }
        /// <summary>
        /// A double sensitivity for leg.
        /// </summary>
        private double _sensitivity_right_back_leg_legs;
        [JsonProperty("sensitivity_right_back_leg_legs")]
        public double sensitivity_right_back_leg_legs
        {
            get
            {
                return _sensitivity_right_back_leg_legs;
            }
            set
            {
                RaisePropertyChanged(() => sensitivity_right_back_leg_legs, ref _sensitivity_right_back_leg_legs, value);
            }
        }
        /// <summary>
        /// A double score for person.
        /// </summary>
        private double _score_right_back_person_legs;
        [JsonProperty("score_right_back_person_legs")]
        public double score_right_back_person_legs
        {
            get
            {
                return _score_right_back_person_legs;
            }
            set
            {
                RaisePropertyChanged(() => score_right_back_person_legs, ref _score_right_back_person_legs, value);
            }
        }
        /// <summary>
        /// A double score for plate.
        /// </summary>
        private double _score_right_back_plate_legs;
        [JsonProperty("score_right_back_plate_legs")]
        public double score_right_back_plate_legs
        {
            get
            {
                return _score_right_back_plate_legs;
            }
            set
            {
                RaisePropertyChanged(() => score_right_back_plate_legs, ref _score_right_back_plate_legs, value);
            }
        }
        /// <summary>
        /// A double that closes the four legs blocks; the sixteen int and twenty-four double
        /// settings in them are all independent.
        /// </summary>
        private double _score_right_back_leg_legs;
        [JsonProperty("score_right_back_leg_legs")]
        public double score_right_back_leg_legs
        {
            get
            {
                return _score_right_back_leg_legs;
            }
            set
            {
                RaisePropertyChanged(() => score_right_back_leg_legs, ref _score_right_back_leg_legs, value);
            }
        }

        /// <summary>
        /// An int flag separate from enable_alarm_cross_overspeed earlier.
        /// </summary>
        private int _enable_alarm_tsr_overspeed;
        [JsonProperty("enable_alarm_tsr_overspeed")]
        public int enable_alarm_tsr_overspeed
        {
            get
            {
                return _enable_alarm_tsr_overspeed;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_tsr_overspeed, ref _enable_alarm_tsr_overspeed, value);
            }
        }
         /// <summary>
         /// An int interval paired by name with the flag above; neither setter reads the other.
         /// </summary>
         private int _interval_alarm_tsr_overspeed;
        [JsonProperty("interval_alarm_tsr_overspeed")]
        public int interval_alarm_tsr_overspeed
        {
            get
            {
                return _interval_alarm_tsr_overspeed;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_tsr_overspeed, ref _interval_alarm_tsr_overspeed, value);
            }
        }

        /// <summary>
        /// First of the yz_adas_* doubles, each stored under its own key with no range check.
        /// </summary>
        private double _yz_adas_fcw_gps_ttc_thresh;
        [JsonProperty("yz_adas_fcw_gps_ttc_thresh")]
        public double yz_adas_fcw_gps_ttc_thresh
        {
            get
            {
                return _yz_adas_fcw_gps_ttc_thresh;
            }
            set
            {
                RaisePropertyChanged(() => yz_adas_fcw_gps_ttc_thresh, ref _yz_adas_fcw_gps_ttc_thresh, value);
            }
        }

        /// <summary>
        /// A double, stored as given.
        /// </summary>
        private double _yz_adas_ldw_warn_thresh;
        [JsonProperty("yz_adas_ldw_warn_thresh")]
        public double yz_adas_ldw_warn_thresh
        {
            get
            {
                return _yz_adas_ldw_warn_thresh;
            }
            set
            {
                RaisePropertyChanged(() => yz_adas_ldw_warn_thresh, ref _yz_adas_ldw_warn_thresh, value);
            }
        }

        /// <summary>
        /// A double, independent of yz_adas_ldw_warn_thresh.
        /// </summary>
        private double _yz_adas_ldw_change_lane_dist;
        [JsonProperty("yz_adas_ldw_change_lane_dist")]
        public double yz_adas_ldw_change_lane_dist
        {
            get
            {
                return _yz_adas_ldw_change_lane_dist;
            }
            set
            {
                RaisePropertyChanged(() => yz_adas_ldw_change_lane_dist, ref _yz_adas_ldw_change_lane_dist, value);
            }
        }

        /// <summary>
        /// First of four numbered doubles; the numbers exist only in the keys, and no order among
        /// the four is enforced.
        /// </summary>
        private double _yz_adas_hmw_gps_ttc_thresh_1;
        [JsonProperty("yz_adas_hmw_gps_ttc_thresh_1")]
        public double yz_adas_hmw_gps_ttc_thresh_1
        {
            get
            {
                return _yz_adas_hmw_gps_ttc_thresh_1;
            }
            set
            {
                RaisePropertyChanged(() => yz_adas_hmw_gps_ttc_thresh_1, ref _yz_adas_hmw_gps_ttc_thresh_1, value);
            }
        }

        /// <summary>
        /// A double; a value below _1 is accepted.
        /// </summary>
        private double _yz_adas_hmw_gps_ttc_thresh_2;
        [JsonProperty("yz_adas_hmw_gps_ttc_thresh_2")]
        public double yz_adas_hmw_gps_ttc_thresh_2
        {
            get
            {
                return _yz_adas_hmw_gps_ttc_thresh_2;
            }
            set
            {
                RaisePropertyChanged(() => yz_adas_hmw_gps_ttc_thresh_2, ref _yz_adas_hmw_gps_ttc_thresh_2, value);
            }
        }

        /// <summary>
        /// A double with its own key.
        /// </summary>
        private double _yz_adas_hmw_gps_ttc_thresh_3;
        [JsonProperty("yz_adas_hmw_gps_ttc_thresh_3")]
        public double yz_adas_hmw_gps_ttc_thresh_3
        {
            get
            {
                return _yz_adas_hmw_gps_ttc_thresh_3;
            }
            set
            {
                RaisePropertyChanged(() => yz_adas_hmw_gps_ttc_thresh_3, ref _yz_adas_hmw_gps_ttc_thresh_3, value);
            }
        }

        /// <summary>
        /// A double that completes the numbered four.
        /// </summary>
        private double _yz_adas_hmw_gps_ttc_thresh_4;
        [JsonProperty("yz_adas_hmw_gps_ttc_thresh_4")]
        public double yz_adas_hmw_gps_ttc_thresh_4
        {
            get
            {
                return _yz_adas_hmw_gps_ttc_thresh_4;
            }
            set
            {
                RaisePropertyChanged(() => yz_adas_hmw_gps_ttc_thresh_4, ref _yz_adas_hmw_gps_ttc_thresh_4, value);
            }
        }

        /// <summary>
        /// A double, stored with full precision.
        /// </summary>
        private double _yz_adas_fmw_min_static_time;
        [JsonProperty("yz_adas_fmw_min_static_time")]
        public double yz_adas_fmw_min_static_time
        {
            get
            {
                return _yz_adas_fmw_min_static_time;
            }
            set
            {
                RaisePropertyChanged(() => yz_adas_fmw_min_static_time, ref _yz_adas_fmw_min_static_time, value);
            }
        }

        /// <summary>
        /// A double, independent of yz_adas_fmw_warn_dist_leave.
        /// </summary>
        private double _yz_adas_fmw_warn_car_inside_dist;
        [JsonProperty("yz_adas_fmw_warn_car_inside_dist")]
        public double yz_adas_fmw_warn_car_inside_dist
        {
            get
            {
                return _yz_adas_fmw_warn_car_inside_dist;
            }
            set
            {
                RaisePropertyChanged(() => yz_adas_fmw_warn_car_inside_dist, ref _yz_adas_fmw_warn_car_inside_dist, value);
            }
        }

        /// <summary>
        /// A double, stored as given.
        /// </summary>
        private double _yz_adas_fmw_warn_dist_leave;
        [JsonProperty("yz_adas_fmw_warn_dist_leave")]
        public double yz_adas_fmw_warn_dist_leave
        {
            get
            {
                return _yz_adas_fmw_warn_dist_leave;
            }
            set
            {
                RaisePropertyChanged(() => yz_adas_fmw_warn_dist_leave, ref _yz_adas_fmw_warn_dist_leave, value);
            }
        }

        /// <summary>
        /// A double, separate from adas_tts_pcw earlier.
        /// </summary>
        private double _yz_adas_pcw_gps_ttc_thresh;
        [JsonProperty("yz_adas_pcw_gps_ttc_thresh")]
        public double yz_adas_pcw_gps_ttc_thresh
        {
            get
            {
                return _yz_adas_pcw_gps_ttc_thresh;
            }
            set
            {
                RaisePropertyChanged(() => yz_adas_pcw_gps_ttc_thresh, ref _yz_adas_pcw_gps_ttc_thresh, value);
            }
        }

        /// <summary>
        /// A double that, like the angle below it, accepts any sign.
        /// </summary>
        private double _yz_adas_camera_angle_x;
        [JsonProperty("yz_adas_camera_angle_x")]
        public double yz_adas_camera_angle_x
        {
            get
            {
                return _yz_adas_camera_angle_x;
            }
            set
            {
                RaisePropertyChanged(() => yz_adas_camera_angle_x, ref _yz_adas_camera_angle_x, value);
            }
        }

        /// <summary>
        /// A double that completes the x and y pair; each is set on its own.
        /// </summary>
        private double _yz_adas_camera_angle_y;
        [JsonProperty("yz_adas_camera_angle_y")]
        public double yz_adas_camera_angle_y
        {
            get
            {
                return _yz_adas_camera_angle_y;
            }
            set
            {
                RaisePropertyChanged(() => yz_adas_camera_angle_y, ref _yz_adas_camera_angle_y, value);
            }
        }

        #region 头盔佩戴的

        /// <summary>
        /// An int flag that starts the region's helmet group of six settings, none of which reads
        /// the others.
        /// </summary>
        private int _enable_alarm_helmet;

        [JsonProperty("enable_alarm_helmet")]
        public int enable_alarm_helmet
        {
            get
            {
                return _enable_alarm_helmet;
            }
            set
            {
                RaisePropertyChanged(() => enable_alarm_helmet, ref _enable_alarm_helmet, value);
            }
        }

        /// <summary>
        /// A double alarm speed for the helmet group.
        /// </summary>
        private double _dsm_alarm_helmet_speed;

        [JsonProperty("dsm_alarm_helmet_speed")]
        public double dsm_alarm_helmet_speed
        {
            get
            {
                return _dsm_alarm_helmet_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_alarm_helmet_speed, ref _dsm_alarm_helmet_speed, value);
            }
        }

        /// <summary>
        /// A double with no order enforced against dsm_alarm_helmet_speed.
        /// </summary>
        private double _dsm_helmet_critical_speed;
        [JsonProperty("dsm_helmet_critical_speed")]
        public double dsm_helmet_critical_speed
        {
            get
            {
                return _dsm_helmet_critical_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_helmet_critical_speed, ref _dsm_helmet_critical_speed, value);
            }
        }

        /// <summary>
        /// A double high-speed value, listed before its low partner.
        /// </summary>
        private double _duration_alarm_helmet_high_speed;
        [JsonProperty("duration_alarm_helmet_high_speed")]
        public double duration_alarm_helmet_high_speed
        {
            get
            {
                return _duration_alarm_helmet_high_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_helmet_high_speed, ref _duration_alarm_helmet_high_speed, value);
            }
        }

        /// <summary>
        /// A double low-speed value, independent of the high one.
        /// </summary>
        private double _duration_alarm_helmet_low_speed;
        [JsonProperty("duration_alarm_helmet_low_speed")]
        public double duration_alarm_helmet_low_speed
        {
            get
            {
                return _duration_alarm_helmet_low_speed;
            }
            set
            {
                RaisePropertyChanged(() => duration_alarm_helmet_low_speed, ref _duration_alarm_helmet_low_speed, value);
            }
        }

        /// <summary>
        /// An int interval that closes the helmet group.
        /// </summary>
        private int _interval_alarm_helmet;
        [JsonProperty("interval_alarm_helmet")]
        public int interval_alarm_helmet
        {
            get
            {
                return _interval_alarm_helmet;
            }
            set
            {
                RaisePropertyChanged(() => interval_alarm_helmet, ref _interval_alarm_helmet, value);
            }
        }

        #endregion

        /// <summary>
        /// An int with no set of allowed values in this class; the auto-calibration values below
        /// keep their contents whatever mode it holds.
        /// </summary>
        private int _dsm_calibration_mode;

        [JsonProperty("dsm_calibration_mode")]
        public int dsm_calibration_mode
        {
            get
            {
                return _dsm_calibration_mode;
            }
            set
            {
                RaisePropertyChanged(() => dsm_calibration_mode, ref _dsm_calibration_mode, value);
            }
        }

        /// <summary>
        /// A double, stored as given.
        /// </summary>
        private double _dsm_auto_calibration_speed;
        [JsonProperty("dsm_auto_calibration_speed")]
        public double dsm_auto_calibration_speed
        {
            get
            {
                return _dsm_auto_calibration_speed;
            }
            set
            {
                RaisePropertyChanged(() => dsm_auto_calibration_speed, ref _dsm_auto_calibration_speed, value);
            }
        }

        /// <summary>
        /// A double and the last setting in the class; like the rest, it is 0.0 until a payload or
        /// a caller assigns it.
        /// </summary>
        private double _dsm_auto_calibration_time;
        [JsonProperty("dsm_auto_calibration_time")]
        public double dsm_auto_calibration_time
        {
            get
            {
                return _dsm_auto_calibration_time;
            }
            set
            {
                RaisePropertyChanged(() => dsm_auto_calibration_time, ref _dsm_auto_calibration_time, value);
            }
        }
    }
}
