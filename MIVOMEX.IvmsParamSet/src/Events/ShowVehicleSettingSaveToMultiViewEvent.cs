using System;
using System.Collections.Generic;
using System.Text;
using MIVOMEX.ParamSet.Model;
using Prism.Events;

namespace MIVOMEX.ParamSet.Events
{
    /// <summary>
    /// Opens the save-to-several-devices dialog: the pages, the target devices, the whole parameter
    /// text, the source device id, the text encoding and the version section.
    /// </summary>
    public class ShowVehicleSettingSaveToMultiViewEvent : PubSubEvent<Tuple<object, List<SavingDeviceModel>, string, string, Encoding, string>>
    {
    }
}
