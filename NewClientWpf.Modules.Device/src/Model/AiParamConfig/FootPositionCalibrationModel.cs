/*
 * Holds sixteen integer calibration values that Newtonsoft.Json reads from and writes to JSON. By
 * name prefix they form four groups (left front, right front, left back and right back), each with
 * x0, x1, y0 and y1. Every property follows one pattern: a private backing field, a JsonProperty
 * attribute that fixes the JSON key, a getter that returns the field, and a setter that passes the
 * field by reference to ModelBase.RaisePropertyChanged. Nothing here checks the values or relates
 * one property to another.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
    /// <summary>
    /// Values start at zero. When Newtonsoft deserializes, a key absent from the JSON leaves its
    /// property at zero rather than failing, so a stored zero cannot be told apart from a missing
    /// key.
    /// </summary>
    public class FootPositionCalibrationModel : ModelBase
    {
        private int _legs_left_front_x0;
        /// <summary>
        /// The attribute fixes the JSON key. Renaming the C# property leaves the wire format
        /// unchanged, but changing this string changes it, and the key must match the other side
        /// exactly.
        /// </summary>
        [JsonProperty("legs_left_front_x0")]
        public int legs_left_front_x0
        {
            get { return _legs_left_front_x0; }
            set
            {
                // The setter never writes the field itself. The new value reaches
                // _legs_left_front_x0 only through the ref argument, and the lambda supplies the
                // property name for the change notification.
                RaisePropertyChanged(() => legs_left_front_x0, ref _legs_left_front_x0, value);
            }
        }


        private int _legs_left_front_x1;
        [JsonProperty("legs_left_front_x1")]
        public int legs_left_front_x1
        {
            get { return _legs_left_front_x1; }
            set
            {
                RaisePropertyChanged(() => legs_left_front_x1, ref _legs_left_front_x1, value);
            }
        }


        /// <summary>
        /// Each x0/x1 and y0/y1 pair is stored independently. Nothing enforces x0 &lt;= x1 or y0
        /// &lt;= y1, so a swapped pair is kept exactly as given.
        /// </summary>
        private int _legs_left_front_y0;



        [JsonProperty("legs_left_front_y0")]
        public int legs_left_front_y0
        {
            get { return _legs_left_front_y0; }
            set
            {
                RaisePropertyChanged(() => legs_left_front_y0, ref _legs_left_front_y0, value);
            }
        }


        private int _legs_left_front_y1;


        [JsonProperty("legs_left_front_y1")]
        public int legs_left_front_y1
        {
            get { return _legs_left_front_y1; }
            set
            {
                RaisePropertyChanged(() => legs_left_front_y1, ref _legs_left_front_y1, value);
            }
        }


        private int _legs_right_front_x0;

        /// <summary>
        /// The right-front group repeats the left-front pattern with its own fields. When a block
        /// is copied to add a property, the field in the getter, the ref argument, the lambda and
        /// the JSON key must all be updated together; if one is missed, the value lands in another
        /// property's field or under another key.
        /// </summary>
        [JsonProperty("legs_right_front_x0")]
        public int legs_right_front_x0
        {
            get { return _legs_right_front_x0; }
            set
            {
                RaisePropertyChanged(() => legs_right_front_x0, ref _legs_right_front_x0, value);
            }
        }

        private int _legs_right_front_x1;

        [JsonProperty("legs_right_front_x1")]
        public int legs_right_front_x1
        {
            get { return _legs_right_front_x1; }
            set
            {
                RaisePropertyChanged(() => legs_right_front_x1, ref _legs_right_front_x1, value);
            }
        }


        private int _legs_right_front_y0;


        [JsonProperty("legs_right_front_y0")]
        public int legs_right_front_y0
        {
            get { return _legs_right_front_y0; }
            set
            {
                RaisePropertyChanged(() => legs_right_front_y0, ref _legs_right_front_y0, value);
            }
        }


        private int _legs_right_front_y1;


        [JsonProperty("legs_right_front_y1")]
        public int legs_right_front_y1
        {
            get { return _legs_right_front_y1; }
            set
            {
                RaisePropertyChanged(() => legs_right_front_y1, ref _legs_right_front_y1, value);
            }
        }



        private int _legs_left_back_x0;

        /// <summary>
        /// The property type is int, so a JSON number for any of these keys must fit in a 32-bit
        /// signed integer.
        /// </summary>
        [JsonProperty("legs_left_back_x0")]
        public int legs_left_back_x0
        {
            get { return _legs_left_back_x0; }
            set
            {
                RaisePropertyChanged(() => legs_left_back_x0, ref _legs_left_back_x0, value);
            }
        }

        private int _legs_left_back_x1;

        [JsonProperty("legs_left_back_x1")]
        public int legs_left_back_x1
        {
            get { return _legs_left_back_x1; }
            set
            {
                RaisePropertyChanged(() => legs_left_back_x1, ref _legs_left_back_x1, value);
            }
        }



        private int _legs_left_back_y0;
        [JsonProperty("legs_left_back_y0")]
        public int legs_left_back_y0
        {
            get { return _legs_left_back_y0; }
            set
            {
                RaisePropertyChanged(() => legs_left_back_y0, ref _legs_left_back_y0, value);
            }
        }


        private int _legs_left_back_y1;
        [JsonProperty("legs_left_back_y1")]
        public int legs_left_back_y1
        {
            get { return _legs_left_back_y1; }
            set
            {
                RaisePropertyChanged(() => legs_left_back_y1, ref _legs_left_back_y1, value);
            }
        }


        private int _legs_right_back_x0;

        [JsonProperty("legs_right_back_x0")]
        public int legs_right_back_x0
        {
            get { return _legs_right_back_x0; }
            set
            {
                RaisePropertyChanged(() => legs_right_back_x0, ref _legs_right_back_x0, value);
            }
        }

        private int _legs_right_back_x1;

        [JsonProperty("legs_right_back_x1")]
        public int legs_right_back_x1
        {
            get { return _legs_right_back_x1; }
            set
            {
                RaisePropertyChanged(() => legs_right_back_x1, ref _legs_right_back_x1, value);
            }
        }


        private int _legs_right_back_y0;


        [JsonProperty("legs_right_back_y0")]
        public int legs_right_back_y0
        {
            get { return _legs_right_back_y0; }
            set
            {
                RaisePropertyChanged(() => legs_right_back_y0, ref _legs_right_back_y0, value);
            }
        }


        private int _legs_right_back_y1;
        [JsonProperty("legs_right_back_y1")]
        public int legs_right_back_y1
        {
            get { return _legs_right_back_y1; }
            set
            {
                RaisePropertyChanged(() => legs_right_back_y1, ref _legs_right_back_y1, value);
            }
        }
    }
}
