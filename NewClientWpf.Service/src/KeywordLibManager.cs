/*
 * Loads the keyword library from the platform with a websocket request and keeps keywords by id
 * and alarm types by type number for lookup. The request is only sent when the user has a given
 * XML permission. afterAction is invoked after the success handler, from the failure callback, or
 * directly when the request is skipped, so callers can chain work after loading. Entries that
 * already exist are updated with MemberClone, so the instances already stored stay in the
 * dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NewClientWpf.Service
{
    public class KeywordLibManager
    {
        public static readonly KeywordLibManager Instance = new KeywordLibManager();

        private readonly Dictionary<uint, KeywordEntity> _keywords = new Dictionary<uint, KeywordEntity>();
        private readonly Dictionary<int, AlarmTypeModel> _alarmTypes = new Dictionary<int, AlarmTypeModel>();
        private readonly IJt808NetService _jt808NetService;

        private KeywordLibManager()
        {
            // Resolved through ServiceLocator when Instance is first created, so the locator must
            // be configured before this class is first used.
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
        }

        /// <summary>
        /// 加载关键词
        /// </summary>
        public void LoadKeywords(Action afterAction)
        {
            if (UserPrivilegeManager.Instance.HasXmlPermission("config.jk6aYunNan"))
            {
                // The Crc32 field is computed from a fresh GUID string, so it differs for every
                // request.
                var req = new KeywordLibraryManagerQueryFromPlatRequest
                {
                    Cmd = "keywordLibraryManagerQueryFromPlat",
                    Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString()),
                };

                _jt808NetService.WebSocketRequest(req, (p) =>
                {
                    var jo = JsonConvert.DeserializeObject<JObject>(p);
                    // Only status 0 changes the dictionaries. Any other status leaves them
                    // unchanged but still reaches afterAction below.
                    if (jo.GetToken<int>("$.status") == 0)
                    {
                        var keywords = jo.GetToken<JArray>(".data.keywords");
                        if (keywords != null)
                        {
                            keywords.ToList().ForEach((k) =>
                            {
                                KeywordEntity keyword = new KeywordEntity();
                                keyword.Id = k.GetToken<uint>("$.id");
                                keyword.AlarmType = k.GetToken<int>("$.alarmType");
                                keyword.AlarmLevel = k.GetToken<int>("$.alarmLevel");
                                keyword.Keyword = k.GetToken<string>("$.keyword");
                                keyword.TtsText = k.GetToken<string>("$.ttsText");
                                keyword.AlarmName = k.GetToken<string>("$.alarmName");

                                // An id seen before updates the stored entity in place instead of
                                // replacing it.
                                if (_keywords.TryGetValue(keyword.Id, out KeywordEntity k2))
                                {
                                    k2.MemberClone(keyword);
                                }
                                else
                                {
                                    _keywords.Add(keyword.Id, keyword);
                                }

                                AlarmTypeModel type = new AlarmTypeModel
                                {
                                    AlarmType = keyword.AlarmType,
                                    AlarmName = keyword.AlarmName
                                };
                                // Several keywords can share one alarm type. Each one overwrites
                                // the type's name, so the last keyword in the array decides it.
                                if (_alarmTypes.TryGetValue(keyword.AlarmType, out AlarmTypeModel t))
                                {
                                    t.MemberClone(type);
                                }
                                else
                                {
                                    _alarmTypes.Add(keyword.AlarmType, type);
                                }
                            });
                        }
                    }

                    afterAction?.Invoke();
                }, () =>
                {
                    afterAction?.Invoke();
                }, 30000u);
            }
            else
            {
                afterAction?.Invoke();
            }
        }

        /// <summary>
        /// 获取一个关键词
        /// </summary>
        public KeywordEntity GetKeyword(uint id)
        {
            // Returns null for an unknown id.
            _keywords.TryGetValue(id, out KeywordEntity k);
            return k;
        }

        /// <summary>
        /// Both properties return new lists on each access, so callers get a snapshot they can
        /// change freely.
        /// </summary>
        public List<AlarmTypeModel> AlarmTypes => _alarmTypes.Values.ToList();
        public List<KeywordEntity> Keywords => _keywords.Values.ToList();

        /// <summary>
        /// 获取一个警情类型的名称
        /// </summary>
        public string GetAlarmName(int alarmType)
        {
            // Falls back to the number as text, so an unknown type 5 yields "5". A known type
            // returns its stored name, even if that name is null.
            string name = alarmType.ToString();
            if (_alarmTypes.TryGetValue(alarmType, out AlarmTypeModel k))
            {
                name = k?.AlarmName;
            }

            return name;
        }

    }
}
