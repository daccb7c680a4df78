/*
 * Operation kinds; Add is an alias of AddGroup, so both equal 0.
 */
namespace NewClientWpf.Modules.Device.ViewModel
{
    public enum OperatorTalkBackGroup
    {
        AddGroup,       // 判断当前的操作
        AddDev,
        DeleteDev,
        Add = AddGroup
    } 
}
