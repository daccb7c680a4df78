using MIVOMEX.ParamSet.Model;
using Prism.Events;

namespace MIVOMEX.ParamSet.Events
{
    /// <summary>
    /// Carries an IP camera added in the add-camera dialog to the IP camera page.
    /// </summary>
    public class AddNewIpcEvent : PubSubEvent<IpcCameraModel>
    {
    }
}
