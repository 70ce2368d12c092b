/*
 * Lists candidate IPv4 host addresses on the local subnets. It walks every network interface that
 * is up and not loopback, takes each IPv4 unicast address with its mask, and yields addresses
 * built from the network prefix plus a small host suffix. The two private helpers convert between
 * IPAddress and a host-order integer so that prefix and suffix can be combined with bitwise
 * operations. Results are produced lazily, so interfaces are read only as the caller iterates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

namespace ZenvoLix
{
    public static class IPEnumerator
    {
        private static int IP2Int(IPAddress ip)
        {
            return IPAddress.NetworkToHostOrder(BitConverter.ToInt32(ip.GetAddressBytes(), 0));
        }

        private static IPAddress Int2IP(int int_hostOrder)
        {
            return new IPAddress(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(int_hostOrder)));
        }

        /// <remarks>
        /// http://stackoverflow.com/a/16275783/119546
        /// </remarks>
        public static IEnumerable<IPAddress> GetLocalIPs()
        {
            foreach (var iface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (iface.OperationalStatus != OperationalStatus.Up) continue;
                if (iface.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;

                foreach (var addr in iface.GetIPProperties().UnicastAddresses)
                {
                    if (addr.Address.AddressFamily != AddressFamily.InterNetwork)
                        continue;

                    int ip4addr = IP2Int(addr.Address);
                    int ip4Mask = IP2Int(addr.IPv4Mask);
                    int ip4Prefix = ip4addr & ip4Mask;

                    // Sanity check.
                    if (addr.IPv4Mask.Equals(new IPAddress(new byte[] { 255, 255, 0, 0 }))
                        && Int2IP(ip4Prefix).Equals(new IPAddress(new byte[] { 169, 254, 0, 0 })))
                        continue;

                    // Pre-calc max.
                    int nHostBits;
                    for (nHostBits = 0; nHostBits <= 31; nHostBits++)
                    {
                        if ((0x1 << nHostBits & ip4Mask) != 0)
                            break;
                    }
                    // Caps the suffix at 255 so only the last octet varies. The loop stops before
                    // the maximum, so a /24 yields .1 through .254, and a /16 also yields only
                    // x.y.0.1 through x.y.0.254.
                    int ip4SuffixMax = Math.Min(255, (0x1 << nHostBits) - 1);

                    var ip4Suffix = 1;
                    while (ip4Suffix < ip4SuffixMax)
                    {
                        int ip4HostAddr = ip4Prefix | ip4Suffix;
                        yield return Int2IP(ip4HostAddr);

                        ip4Suffix++;
                    }
                }
            }
        }
    }
}
