using System.Linq;
using System.Net.NetworkInformation;

namespace MIVOMEX.Framework.Utilities
{
    public static class LocalHostHelper
    {
        /// <summary>
        /// The MAC address of the first working network adapter that is not the loopback, as
        /// "00-1A-2B-3C-4D-5E"; empty when there is none.
        /// </summary>
        public static string GetMacAddr()
        {
            var nic = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n =>
                n.OperationalStatus == OperationalStatus.Up &&
                n.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                n.GetPhysicalAddress().GetAddressBytes().Length > 0);
            if (nic == null) return string.Empty;
            return string.Join("-", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")));
        }
    }
}
