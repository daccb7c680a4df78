/*
 * Integer codes for adding to or removing from a group.
 */
namespace NewClientWpf.Modules.Device.ViewModel
{
    public class GroupOperator
    {
        public const int Add = 1;
        public const int Remove = 2;
    }
}
