namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// One "Key = Value" entry of a device parameter block, as BlockParamModel reads it; the value
    /// first loaded is the one IsDataChanged compares against.
    /// </summary>
    public class ParamItemModel : ModelBase
    {
        private string _value;

        public string Block { get; set; }

        public string Key { get; set; }

        public string Value
        {
            get { return _value; }
            set { RaisePropertyChanged(() => Value, ref _value, value); }
        }
    }
}
