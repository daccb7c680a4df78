namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// One "Key = Value" entry of a parameter block, as BlockParamModel reads it.
    /// </summary>
    public class ParamItemModel : ModelBase
    {
        private string _value;

        public string Key { get; set; }

        public string Value
        {
            get { return _value; }
            set { RaisePropertyChanged(() => Value, ref _value, value); }
        }
    }
}
