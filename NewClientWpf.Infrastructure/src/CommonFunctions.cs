using System.Windows.Controls;

namespace NewClientWpf.Infrastructure
{
    /// <summary>
    /// Helpers of the device tree menus.
    /// </summary>
    public static class CommonFunctions
    {
        /// <summary>
        /// The blind-spot calibration items of the channel menu: a device with four-direction
        /// reverse control can calibrate all four sides, any other only the rear right one.
        /// </summary>
        public static void BsdTransFunTyp(MenuItem item, bool supportFourDirection)
        {
            if (item.Name == "bsd_rf" || item.Name == "bsd_lb" || item.Name == "bsd_lf")
            {
                item.IsEnabled = supportFourDirection;
            }
        }
    }
}
