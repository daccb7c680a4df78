/*
 * Holds one TCP connection with a UTF-8 reader and writer over its single network stream; Close
 * shuts the reader, then the writer, then the client.
 */
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace NetworkCommonLib
{
    public class MapClient
    {
        public MapClient(TcpClient tcpClient)
        {
            client = tcpClient;
            // GetStream throws if the client is not connected.
            var stream = client.GetStream();
            bw = new BinaryWriter(stream, Encoding.UTF8);
            br = new BinaryReader(stream, Encoding.UTF8);
        }

        public TcpClient client { get; }

        public BinaryWriter bw { get; }

        public BinaryReader br { get; }

        public void Close()
        {
            br.Close();
            bw.Close();
            client.Close();
        }
    }
}
