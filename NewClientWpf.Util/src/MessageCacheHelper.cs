using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NewClientWpf.Model.JsonModel;

namespace NewClientWpf.Util
{
    /// <summary>
    /// The event settings and questions sent to JT/T 808 terminals, so that an event report or
    /// an answer, which carries only the id, can be shown with its text. Kept per user in
    /// messagecache.json of the user's configuration folder.
    /// </summary>
    public class MessageCacheHelper
    {
        public static readonly MessageCacheHelper Instance = new MessageCacheHelper();

        private readonly object _lock = new object();
        private Cache _cache = new Cache();

        private class Cache
        {
            public Dictionary<string, string> Events { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, QuestionDownModel> Questions { get; set; } = new Dictionary<string, QuestionDownModel>();
        }

        private static string CacheFile
        {
            get
            {
                var user = UserHelper.Instance.CurrentUser;
                var dir = Path.Combine(ConfigHelper.ConfigDirPath, ConfigHelper.ConfigDirName, $"{user.UserName}_{user.ServerIp}");
                return Path.Combine(dir, "messagecache.json");
            }
        }

        /// <summary>
        /// Reads the cache of the signed-in user; a missing or broken file gives an empty one.
        /// </summary>
        public void LoadCache()
        {
            lock (_lock)
            {
                try
                {
                    var file = CacheFile;
                    _cache = File.Exists(file) ? JsonHelper.DeserializeJsonToObject<Cache>(File.ReadAllText(file)) ?? new Cache() : new Cache();
                }
                catch (Exception e)
                {
                    CommonHelper.LogDebug("load message cache failed: " + e.Message);
                    _cache = new Cache();
                }
            }
        }

        /// <summary>
        /// Keeps the content of each event of the setting for each device it went to.
        /// </summary>
        public void AddEvenSetCache(EvenSetModel model)
        {
            if (model?.channel == null) return;
            lock (_lock)
            {
                foreach (var devId in Devices(model.devIdnos))
                {
                    foreach (var e in model.channel)
                    {
                        _cache.Events[EventKey(devId, e.eventType)] = e.content;
                    }
                }
                Save();
            }
        }

        /// <summary>
        /// The content of an event set on a device, or null.
        /// </summary>
        public string GetEventSetContentCache(string devId, int eventId)
        {
            lock (_lock)
            {
                return _cache.Events.TryGetValue(EventKey(devId, eventId), out var content) ? content : null;
            }
        }

        public void AddQuestionCache(QuestionDownModel model)
        {
            if (model == null) return;
            lock (_lock)
            {
                foreach (var devId in Devices(model.devIdnos))
                {
                    _cache.Questions[QuestionKey(model.QuestionIndex, devId)] = model;
                }
                Save();
            }
        }

        /// <summary>
        /// The question sent to a device under that index, or null.
        /// </summary>
        public QuestionDownModel GetQuestionCache(int questionIndex, string devId)
        {
            lock (_lock)
            {
                return _cache.Questions.TryGetValue(QuestionKey(questionIndex, devId), out var question) ? question : null;
            }
        }

        private static IEnumerable<string> Devices(string devIdnos)
        {
            return (devIdnos ?? string.Empty).Split(',').Select(d => d.Trim()).Where(d => d.Length > 0);
        }

        private static string EventKey(string devId, int eventId) => $"{devId}|{eventId}";

        private static string QuestionKey(int index, string devId) => $"{devId}|{index}";

        private void Save()
        {
            try
            {
                var file = CacheFile;
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, JsonHelper.SerializeObject(_cache));
            }
            catch (Exception e)
            {
                CommonHelper.LogDebug("save message cache failed: " + e.Message);
            }
        }
    }
}
