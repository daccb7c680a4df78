/*
 * Integer codes naming a change kind: add is 1, edit 2, delete 3.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class ChangeType
    {
        public const int Add = 1;     //添加
        public const int Edit = 2;     //编辑
        public const int Delete = 3;     //删除
    }
}
