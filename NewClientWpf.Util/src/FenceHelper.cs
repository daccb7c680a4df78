using System.Collections.Generic;
using System.Linq;
using NewClientWpf.Model;

namespace NewClientWpf.Util
{
    /// <summary>
    /// The platform fences (map markers) known to the client, by marker id. The screens that load
    /// or edit fences keep FenceDict filled; alarm texts look the names up here.
    /// </summary>
    public class FenceHelper
    {
        public static readonly FenceHelper Instance = new FenceHelper();

        public Dictionary<uint, MarkerModel> FenceDict { get; } = new Dictionary<uint, MarkerModel>();

        /// <summary>
        /// The fence with that id, or null.
        /// </summary>
        public MarkerModel GetFence(uint markerId)
        {
            return FenceDict.TryGetValue(markerId, out var fence) ? fence : null;
        }

        public List<MarkerModel> GetFenceList()
        {
            return FenceDict.Values.ToList();
        }
    }
}
