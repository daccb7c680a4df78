using MIVOMEX.ParamSet.Model;

namespace MIVOMEX.ParamSet.Extension
{
    public static class DevNodeExtension
    {
        /// <summary>
        /// JT808/1078 terminals: device types 6 (standard 808), 7 (standard 1078) and 8 (taxi
        /// 1078), as in the upgrade tool.
        /// </summary>
        public static bool IsJtDev(this DevNode dev)
        {
            return dev != null && (dev.DevType == 6 || dev.DevType == 7 || dev.DevType == 8);
        }
    }
}
