using NewClientWpf.Model;

namespace NewClientWpf.Modules.Device
{
    /// <summary>
    /// A check box entry that stands for one bit of a mask: the checked entries set their BitIndex.
    /// </summary>
    public class BitCheckKeyValueModel : CheckKeyValueModel
    {
        public int BitIndex { get; set; }
    }
}
