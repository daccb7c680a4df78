using System;

namespace NewClientWpf.Model
{
    /// <summary>
    /// A key/value entry with a check box; OnChecked is told the entry's Value and its new state
    /// each time the check changes.
    /// </summary>
    public class CheckKeyValueModel : KeyValueModel
    {
        private bool _isChecked;
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    OnChecked?.Invoke(Value, value);
                }
            }
        }

        public Action<string, bool> OnChecked { get; set; }
    }
}
