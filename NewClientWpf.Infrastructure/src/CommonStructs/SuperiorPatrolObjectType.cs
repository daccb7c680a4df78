/*
 * Target scopes for a superior patrol, numbered 1 to 3. They cover the currently linked
 * lower-level platform, a single user of one, and all users of one.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class SuperiorPatrolObjectType
    {
        /// <summary>
        /// 当前链接下级平台
        /// </summary>
        public const int SubordinatePlatformOfCurrentLink = 1;

        /// <summary>
        /// 指定下级平台单个用户
        /// </summary>
        public const int SingleUserOfSubordinatePlatform = 2;

        /// <summary>
        /// 指定下级平台所有用户
        /// </summary>
        public const int AllUsersOfSubordinatePlatform = 3;
    }
}
