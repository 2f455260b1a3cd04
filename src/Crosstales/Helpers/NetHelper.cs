using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Crosstales.Helpers
{
    public static class NetHelper
    {
        /// <summary>The host's IP address as text, resolved through DNS with IPv4 first; an address stays as it is.</summary>
        public static string getIP(string host)
        {
            if (IPAddress.TryParse(host, out IPAddress address))
            {
                return host;
            }

            return Dns.GetHostAddresses(host).OrderBy(a => a.AddressFamily != AddressFamily.InterNetwork).First().ToString();
        }
    }
}
