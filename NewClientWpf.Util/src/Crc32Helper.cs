using System;
using System.Text;

namespace NewClientWpf.Util
{
    /// <summary>
    /// CRC-32 (IEEE 802.3, as zip) of text; the request tags the server echoes back ("crc32")
    /// are the CRC of a new GUID.
    /// </summary>
    public class Crc32Helper
    {
        public static readonly Crc32Helper Instance = new Crc32Helper();

        private readonly uint[] _table = new uint[256];

        private Crc32Helper()
        {
            for (uint i = 0; i < 256; i++)
            {
                var c = i;
                for (var k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }
                _table[i] = c;
            }
        }

        /// <summary>
        /// The CRC-32 of the UTF-8 bytes of the text; "123456789" gives 0xCBF43926.
        /// </summary>
        public uint GetCRC32Str(string text)
        {
            var crc = 0xFFFFFFFF;
            foreach (var b in Encoding.UTF8.GetBytes(text ?? string.Empty))
            {
                crc = _table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return crc ^ 0xFFFFFFFF;
        }

        public uint GetCrc32ByGuid()
        {
            return GetCRC32Str(Guid.NewGuid().ToString());
        }

        /// <summary>
        /// An id for an address or position request. It comes back in VehicleAddrJsonModel.Id, an
        /// int, so it is kept within the positive int range.
        /// </summary>
        public long GenerateUniqueId()
        {
            return GetCrc32ByGuid() & 0x7FFFFFFF;
        }
    }
}
