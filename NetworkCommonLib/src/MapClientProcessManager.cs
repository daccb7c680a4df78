/*
 * Registry of MapClient connections keyed by process id, reached through the single Instance; a
 * repeated id keeps its first client, yet AddClient still returns true.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace NetworkCommonLib
{
    public class MapClientProcessManager
    {
        public static readonly MapClientProcessManager Instance = new MapClientProcessManager();
        private static readonly object _lockHelper = new object();
        private readonly Dictionary<int, MapClient> _mapClients = new Dictionary<int, MapClient>();

        private MapClientProcessManager()
        {
        }

        public bool AddClient(int processId, MapClient client)
        {
            // Throws ArgumentException when no process has this id, so only running processes get
            // registered; the returned Process is not kept.
            Process.GetProcessById(processId);
            lock (_lockHelper)
            {
                if (!_mapClients.ContainsKey(processId)) _mapClients.Add(processId, client);
            }

            return true;
        }
    }
}
