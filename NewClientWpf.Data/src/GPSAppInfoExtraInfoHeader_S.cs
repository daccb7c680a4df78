/*
 * Two-byte header: a type byte and a length byte.
 */
namespace NewClientWpf.Data
{
    public struct GPSAppInfoExtraInfoHeader_S
    {
        public byte ucType;
        /// <summary>
        /// Being a byte, the length it gives is at most 255.
        /// </summary>
        public byte ucDataLen;
    }
}
