using NewClientWpf.Model.JsonModel;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// One group of the tree handed to the tools (their GroupDataModel): id, name and parentId.
    /// </summary>
    public class GroupTransferModel : DevGroupJsonModel
    {
    }
}
