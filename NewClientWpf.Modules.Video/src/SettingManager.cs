using System.Collections.Generic;
using NewClientWpf.Model;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Video
{
    /// <summary>
    /// What each live video window of a user plays (window index to device, channel and stream),
    /// kept as one JSON dictionary keyed by user name in the module's user settings
    /// (Video.PlayInfos), so that the windows open at the last exit come back at the next start.
    /// </summary>
    public static class SettingManager
    {
        private static Dictionary<string, Dictionary<int, PlayInfoModel>> _playInfos;

        /// <summary>
        /// Reads the stored windows; an empty setting or JSON that fails to parse gives none.
        /// </summary>
        public static void Init()
        {
            _playInfos = JsonHelper.DeserializeJsonToObject<Dictionary<string, Dictionary<int, PlayInfoModel>>>(Video.Default.PlayInfos)
                ?? new Dictionary<string, Dictionary<int, PlayInfoModel>>();
        }

        /// <summary>
        /// The windows of one user; an unknown user gets a new empty set that is kept at once, so
        /// later changes to it are saved too.
        /// </summary>
        public static Dictionary<int, PlayInfoModel> GetPollingGroupByUserName(string userName)
        {
            if (_playInfos == null)
            {
                Init();
            }
            if (!_playInfos.TryGetValue(userName ?? string.Empty, out var playInfos))
            {
                playInfos = new Dictionary<int, PlayInfoModel>();
                _playInfos.Add(userName ?? string.Empty, playInfos);
            }
            return playInfos;
        }

        /// <summary>
        /// Writes every user's windows back; changes made through the returned sets persist only
        /// when this is called.
        /// </summary>
        public static void Save()
        {
            if (_playInfos == null)
            {
                return;
            }
            Video.Default.PlayInfos = JsonHelper.SerializeObject(_playInfos);
            Video.Default.Save();
        }
    }
}
