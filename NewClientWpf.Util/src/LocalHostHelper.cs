using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace NewClientWpf.Util
{
    /// <summary>
    /// The address and MAC of this PC, sent with the sign-in.
    /// </summary>
    public static class LocalHostHelper
    {
        /// <summary>
        /// The first IPv4 address of an interface that is up, other than loopback, or "".
        /// </summary>
        public static string GetLocalIp()
        {
            return UpInterfaces()
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(a => a.Address.ToString())
                .FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// The MAC of the first interface that is up, as "AA-BB-CC-DD-EE-FF", or "".
        /// </summary>
        public static string GetMacAddr()
        {
            var mac = UpInterfaces().Select(n => n.GetPhysicalAddress().GetAddressBytes())
                .FirstOrDefault(b => b.Length == 6);
            return mac == null ? string.Empty : string.Join("-", mac.Select(b => b.ToString("X2")));
        }

        private static System.Collections.Generic.IEnumerable<NetworkInterface> UpInterfaces()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
        }
    }
}
