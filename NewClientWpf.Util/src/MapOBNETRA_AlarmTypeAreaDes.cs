/*
 * Maps an alarm area type number to a localized description: 1 dangerous area, 2 restricted area,
 * 3 to 5 speed limits of 40, 60 and 80. Any other number returns an empty string.
 */
namespace NewClientWpf.Util
{
    public class MapOBNETRA_AlarmTypeAreaDes
    {
        public static string GetDes(int type)
        {
            //类型 1 危险区域 2 限制区域 3限速区域40 4限速区域60 5限速区域80 
            if (type == 1)
                return ResourceHelper.FindKey("DevFence_DangerousArea");
            else if (type == 2)
                return ResourceHelper.FindKey("DevFence_RestrictedArea");
            else if (type == 3)
                return ResourceHelper.FindKey("DevFence_SpeedLimitOf40");
            else if (type == 4)
                return ResourceHelper.FindKey("DevFence_SpeedLimitOf60");
            else if (type == 5)
                return ResourceHelper.FindKey("DevFence_SpeedLimitOf80");
            else return string.Empty;
        }
    }
}
