// Stands in for SL.DuneApiCodePack, the Dune HD player API used by Tools.GetAdressMac and
// Tools.GetSerialNumber. The player is not rebuilt: both values are derived from its IP address.
using System.Net;
using System.Net.NetworkInformation;

namespace SL.DuneApiCodePack.DuneUtilities
{
    public class Dune
    {
        public class NetworkAdapter
        {
            public PhysicalAddress PhysicalAddress;
        }

        public NetworkAdapter NetworkAdapterInfo = new NetworkAdapter();
        public string SerialNumber;

        /// <summary>
        /// For 192.168.1.20: MAC 0200C0A80114 (locally administered) and serial C0A8-0114.
        /// </summary>
        public Dune(string ip)
        {
            byte[] b = IPAddress.Parse(ip).GetAddressBytes();
            NetworkAdapterInfo.PhysicalAddress = new PhysicalAddress(new byte[] { 2, 0, b[0], b[1], b[2], b[3] });
            SerialNumber = string.Format("{0:X2}{1:X2}-{2:X2}{3:X2}", b[0], b[1], b[2], b[3]);
        }
    }
}
