/*
 * Keeps per-user polling group lists in memory, loaded from and saved to the PollingListJson
 * setting as a dictionary keyed by user name. Init must run first because it creates the
 * dictionary; an empty or undeserializable string yields an empty one. GetPollingGroupByUserName
 * returns the live collection for a user and creates and stores an empty one for an unknown name.
 * Save writes the whole dictionary back.
 */
using NewClientWpf.Model;
using NewClientWpf.Service;
using NewClientWpf.Util;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace NewClientWpf.Modules.Device
{
    public class SettingManager
    {
        private static Dictionary<string, ObservableCollection<PollingGroupModel>> dicPollingGroup;
        public static void Init()
        {
            string json = Settings.Default.PollingListJson;
            if (json != "")
            {
                dicPollingGroup = JsonHelper.DeserializeJsonToObject(json, typeof(Dictionary<string, ObservableCollection<PollingGroupModel>>)) as Dictionary<string, ObservableCollection<PollingGroupModel>>;
                if (dicPollingGroup == null)
                    dicPollingGroup = new Dictionary<string, ObservableCollection<PollingGroupModel>>();
            }
            else
                dicPollingGroup = new Dictionary<string, ObservableCollection<PollingGroupModel>>();
        }

        public static ObservableCollection<PollingGroupModel> GetPollingGroupByUserName(string userName)
        {
            if (dicPollingGroup.ContainsKey(userName))
            {
                var groupList = dicPollingGroup[userName];
                var delChannels = new List<PollingGroupModel>();
                // Each group drops channel children whose ChannelID is at or beyond the device's
                // ChannelNum: with ChannelNum 4, IDs 4 and up go, and children whose device is not
                // found are kept. Removals are collected first so Childs is not changed while it
                // is being enumerated.
                groupList.ToList().ForEach(g =>
                {
                    delChannels.Clear();
                    foreach (var ch in g.Childs)
                    {
                        if (ch.IsChannel)
                        {
                            var dev = DeviceManager.Instance.GetDevice(ch.DevID);
                            if (dev != null && ch.ChannelID >= dev.ChannelNum)
                            {
                                delChannels.Add(ch);
                            }
                        }
                    }
                    delChannels.ForEach(c => g.Childs.Remove(c));
                });
                return groupList;
            }
            else
            {
                var newGroup = new ObservableCollection<PollingGroupModel>();
                dicPollingGroup.Add(userName, newGroup);
                return newGroup;
            }
        }

        public static void Save()
        {
            Settings.Default.PollingListJson = JsonHelper.SerializeObject(dicPollingGroup);
            Settings.Default.Save();
        }

    }
}
