using System.Collections.Generic;
using MIVOMEX.ParamSet.Model;
using Prism.Events;

namespace MIVOMEX.ParamSet.Events
{
    /// <summary>
    /// Opens the add-camera dialog with the cameras that can still be added.
    /// </summary>
    public class ShowAddIpcWindowEvent : PubSubEvent<List<IpcCameraModel>>
    {
    }
}
