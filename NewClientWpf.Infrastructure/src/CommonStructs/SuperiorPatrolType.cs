namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// The two codes differ by one, 0x9301 and 0x9302.
    /// </summary>
    public static class SuperiorPatrolType
    {
        /// <summary>
        /// 巡视
        /// </summary>
        public const int Patrol = 0x9301;

        /// <summary>
        /// 车队信息
        /// </summary>
        public const int Message = 0x9302;
    }
}
