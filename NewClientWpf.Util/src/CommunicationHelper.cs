/*
 * Holds one port number for the whole process in a single shared instance. Callers store it with
 * SetCommunicationPort and read it back with GetCommunicationPort, and it reads 0 until a port is
 * set.
 */
using NewClientWpf.Infrastructure;
using System.Collections.Concurrent;
using System.Media;
using System.Speech.Synthesis;

namespace NewClientWpf.Util
{
    public class CommunicationHelper
    {
        int _mapPort = 0;

        private CommunicationHelper() { }
        public int GetCommunicationPort()
        {
            return _mapPort;
        }

        public void SetCommunicationPort(int port)
        {
            _mapPort = port;
        }
        public static readonly CommunicationHelper Instance = new CommunicationHelper();

    }
}
