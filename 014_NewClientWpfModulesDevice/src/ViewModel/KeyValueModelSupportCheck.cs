using System;
using NewClientWpf.Model;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// A key/value entry with a check box; OnAction is told the new state each time the check changes.
    /// </summary>
    public class KeyValueModelSupportCheck : KeyValueModel
    {
        private bool _isChecked;
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    OnAction?.Invoke(value);
                }
            }
        }

        public Action<bool> OnAction { get; set; }
    }
}
