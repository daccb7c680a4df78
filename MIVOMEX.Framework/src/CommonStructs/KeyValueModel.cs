using MIVOMEX.Framework.Model;

namespace MIVOMEX.Framework.CommonStructs
{
    /// <summary>
    /// One entry of a choice list: the text shown and the value it stands for.
    /// </summary>
    public class KeyValueModel : ObservableBase
    {
        private string _name;
        private string _value;

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        public string Value
        {
            get { return _value; }
            set { SetProperty(ref _value, value); }
        }
    }
}
