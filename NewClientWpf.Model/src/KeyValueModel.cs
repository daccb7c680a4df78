using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// A name shown to the user and the value behind it, the item of the combo boxes and key/value
    /// lists.
    /// </summary>
    public class KeyValueModel : ObservableBase
    {
        private string _name;
        public string Name { get => _name; set => Set(() => Name, ref _name, value); }
        private string _value;
        public string Value { get => _value; set => Set(() => Value, ref _value, value); }
    }
}
