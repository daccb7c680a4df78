using System;
using System.Collections.Generic;

namespace MIVOMEX.DevUpgrade.Model
{
    /// <summary>
    /// Options of a device picker request, passed to SelectDeviceViewModel.
    /// </summary>
    public class ShowSelectDeviceEventParam
    {
        public bool IsSupportCheck { get; set; }
        public string DefSelectDev { get; set; }
        public bool ShowTaskLevel { get; set; }
        public Action<List<DevNode>, int> CallbackEx { get; set; }
    }
}
