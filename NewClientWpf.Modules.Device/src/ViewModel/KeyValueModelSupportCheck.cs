using System;
using NewClientWpf.Model;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// A key/value entry with a check box; OnAction is told the new state each time the check changes.
    /// </summary>
    public class KeyValueModelSupportCheck : CheckKeyValueModel
    {
        public Action<bool> OnAction
        {
            set { OnChecked = value == null ? null : (Action<string, bool>)((key, isChecked) => value(isChecked)); }
        }
    }
}
