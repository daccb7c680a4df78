/*
 * Holds the user's privilege codes and a module tree read from ivmsCfg.xml, and answers permission
 * checks against both. The singleton builds the tree once, when it is constructed.
 * LoadUserPrivileges or RefreshUserPrivileges fill the code list from a comma-separated string and
 * raise LoadUserRoleCompletedEvent. HasPermission checks a code against the list. HasXmlPermission
 * walks a dotted path down the tree, and the two-argument overload needs both checks to pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Path = System.IO.Path;

namespace NewClientWpf.Service
{
    public class UserPrivilegeManager
    {
        public event EventHandler<EventArgs> LoadUserRoleCompletedEvent;
        public readonly List<string> Privileges = new List<string>();

        /// <summary>
        /// Top-level modules keyed by their name attribute; the first module with a given name is
        /// kept and later duplicates are ignored.
        /// </summary>
        private readonly Dictionary<string,XmlModule> _ivmsCfgDict = new Dictionary<string, XmlModule>();
        public int UsrLevel = 1;
        public static readonly UserPrivilegeManager Instance = new UserPrivilegeManager();

        private UserPrivilegeManager()
        {
            // Because the file is read here, ivmsCfg.xml must be in the application base directory
            // when Instance is first used; a load error surfaces from that first use.
            LoadIvmsCfg();
        }

        /// <summary>
        /// 是否允许日志记录轨迹
        /// </summary>
        public bool EnableLogTrackData { get; set; }

        /// <summary>
        /// 是否允许日志记录位置
        /// </summary>
        public bool EnableLogGpsData { get; set; }

        /// <summary>
        /// 是否允许日志记录报警
        /// </summary>
        public bool EnableLogAlarmData { get; set; }

        /// <summary>
        /// 是否允许日志记录设备列表变更
        /// </summary>
        public bool EnableLogDevListData { get; set; }

        public bool SupportAlarmDetail { get; set; }

        public void LoadUserPrivileges(int userType, string privilege)
        {
            // Privileges is not cleared here, so calling this twice appends the second set to the
            // first; RefreshUserPrivileges clears the list first and leaves UsrLevel unchanged.
            UsrLevel = userType;
            var pattern = "[1-9][0-9]{5}"; //any six digital number
            // The pattern is unanchored: any run of six digits not starting with 0 matches, so
            // "100001" sets it, and so does "1234567" inside the list, while "12345" does not.
            SupportAlarmDetail = Regex.IsMatch(privilege, pattern);
            var prList = new List<string>();
            // Outer commas are trimmed before splitting, so ",601,602,601," gives 601, 602, 601;
            // an empty string still splits into one empty item, so Any() is always true here.
            var pris = privilege.Trim(',').Split(',');
            if (pris.Any())
            {
                prList.AddRange(pris);
            }

            // Distinct drops repeats, so 601, 602, 601 becomes 601, 602 before the codes are
            // appended and logged.
            var joinedPrList = prList.Distinct().ToList();
            if (joinedPrList.Any())
            {
                Privileges.AddRange(joinedPrList);
                CommonHelper.LogDebug("current user privileges: " + joinedPrList.JoinTogether(','));
            }

            // Raised with a null sender and null args after every load, even when no code was
            // added.
            LoadUserRoleCompletedEvent?.Invoke(null, null);
        }

        public void RefreshUserPrivileges(string privilege)
        {
            Privileges.Clear();
            var pattern = "[1-9][0-9]{5}"; //any six digital number
            SupportAlarmDetail = Regex.IsMatch(privilege, pattern);
            var prList = new List<string>();
            var pris = privilege.Trim(',').Split(',');
            if (pris.Any())
            {
                prList.AddRange(pris);
            }

            var joinedPrList = prList.Distinct().ToList();
            if (joinedPrList.Any())
            {
                Privileges.AddRange(joinedPrList);
                CommonHelper.LogDebug($"current user privileges: {joinedPrList.JoinTogether(',')}");
            }

            LoadUserRoleCompletedEvent?.Invoke(null, null);
        }

        private void LoadIvmsCfg()
        {
            // Expects a root element Modules with Module children, each carrying name and enable
            // attributes; enable counts as on only when it is exactly "1".
            var cfgPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ivmsCfg.xml");
            var doc = new XmlDocument();
            doc.Load(cfgPath);
            var mds = doc.SelectNodes("Modules/Module");
            if (null == mds)
            {
                return;
            }
            foreach (var mdNode in mds)
            {
                var node = mdNode as XmlNode;
                if (node == null)
                {
                    continue;
                }

                var mdNodeAttributes = node.Attributes;
                if (mdNodeAttributes == null)
                {
                    continue;
                }

                var mdName = node.Attributes["name"].Value;
                var mdEnabled = node.Attributes["enable"].Value == "1";
                var md = new XmlModule{XmlCode = mdName, Enable = mdEnabled};
                var fuNodes = node.SelectNodes("FuncModule");
                if (null == fuNodes)
                {
                    continue;
                }

                foreach (var fuNode in fuNodes)
                {
                    var subNode = fuNode as XmlNode;
                    if (subNode == null)
                    {
                        continue;
                    }

                    var subNodeAttributes = subNode.Attributes;
                    if (subNodeAttributes == null)
                    {
                        continue;
                    }

                    var fuName = subNode.Attributes["name"].Value;
                    var fuEnable = subNode.Attributes["enable"].Value == "1";
                    var fu = new XmlFuncModule {XmlCode = fuName, Enable = fuEnable};
                    GetXmlChildNodes(fu, subNode);
                    md.ChildNodes.Add(fu);
                }

                if (!_ivmsCfgDict.ContainsKey(md.XmlCode))
                {
                    _ivmsCfgDict.Add(md.XmlCode, md);
                }
            }
        }

        /// <summary>
        /// Builds the subtree depth first: each FuncModule child becomes an XmlFuncModule, has its
        /// own children filled by the recursive call, and is then appended in document order.
        /// </summary>
        private void GetXmlChildNodes(XmlFuncModule funcModule, XmlNode xmlFuncNode)
        {
            var fuNodes = xmlFuncNode.SelectNodes("FuncModule");
            if (null == fuNodes)
            {
                return;
            }

            foreach (var fuNode in fuNodes)
            {
                var node = fuNode as XmlNode;
                if (node == null)
                {
                    continue;
                }

                var funcNodeAttributes = node.Attributes;
                if (funcNodeAttributes == null)
                {
                    continue;
                }

                var fuName = node.Attributes["name"].Value;
                var fuEnable = node.Attributes["enable"].Value == "1";
                var fuChild = new XmlFuncModule { XmlCode = fuName, Enable = fuEnable };
                GetXmlChildNodes(fuChild, node);
                funcModule.ChildNodes.Add(fuChild);
            }
        }

        /// <summary>
        /// Resolves a dotted path one segment per call: the part before the first dot names a
        /// direct child and the rest is passed down; for example, "Play.Export" finds child Play,
        /// then looks for Export under it.
        /// </summary>
        private bool IsFuncModuleEnable(XmlFuncModule funcModule, string xmlPath)
        {
            if (string.IsNullOrEmpty(xmlPath))
            {
                return false;
            }

            var targetPath = xmlPath;
            var nextPath = string.Empty;
            if (xmlPath.Contains("."))
            {
                var index = xmlPath.IndexOf('.');
                if (index < 0)
                {
                    return false;
                }

                targetPath = xmlPath.Substring(0, index);
                nextPath = xmlPath.Substring(index + 1);
            }

            var funcChild = funcModule.ChildNodes.FirstOrDefault(c => c.XmlCode == targetPath);
            if (funcChild == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(nextPath))
            {
                return funcChild.Enable;
            }

            // A disabled node stops the walk and returns false, so a path is enabled only when
            // every node along it is enabled.
            return funcChild.Enable ? IsFuncModuleEnable(funcChild, nextPath) : funcChild.Enable;
        }

        /// <summary>
        /// Order matters: level 0 and an empty code both grant access before the list is read;
        /// otherwise the code must match an entry in Privileges exactly.
        /// </summary>
        public bool HasPermission(string permissionCode)
        {
            if (UsrLevel == 0) return true;
            if (string.IsNullOrEmpty(permissionCode)) return true;
            if (!Privileges.Any()) return false;
            return Privileges.Contains(permissionCode);
        }

        /// <summary>
        /// Splits the path like IsFuncModuleEnable, but looks up the first segment among the
        /// top-level modules; an unknown or empty path gives false.
        /// </summary>
        public bool HasXmlPermission(string xmlCodePath)
        {
            if (string.IsNullOrEmpty(xmlCodePath))
            {
                return false;
            }

            var targetPath = xmlCodePath;
            var nextPath = string.Empty;
            if (xmlCodePath.Contains("."))
            {
                var index = xmlCodePath.IndexOf('.');
                if (index < 0)
                {
                    return false;
                }

                targetPath = xmlCodePath.Substring(0, index);
                nextPath = xmlCodePath.Substring(index + 1);
            }

            if (_ivmsCfgDict.ContainsKey(targetPath))
            {
                var md = _ivmsCfgDict[targetPath];
                if (string.IsNullOrEmpty(nextPath))
                {
                    return md.Enable;
                }

                return md.Enable ? IsFuncModuleEnable(md, nextPath) : md.Enable;
            }

            return false;
        }

        /// <summary>
        /// Both checks must pass; an empty xmlCodePath fails here even though an empty
        /// permissionCode passes.
        /// </summary>
        public bool HasPermission(string permissionCode, string xmlCodePath)
        {
            return HasPermission(permissionCode) && HasXmlPermission(xmlCodePath);
        }

        /// <summary>
        /// Only for the customized build; returns the codes 614 to 617 that the user lacks, each
        /// followed by a colon, e.g. holding only 615 gives "614:616:617:". A single empty
        /// privilege returns nothing.
        /// </summary>
        public string getDevParamConfDlgPivilege()
        {
            var ret = "";
            // Every other custom type gets an empty string, as if the user lacked no code.
            if (ConfigHelper.GetAppConfig(ConfigHelper.CustomType) != CustomFunctionType.Guangxi_seltelin.ToString())
                return ret;

            var l = new List<string>(){"614","615","616","617"};
            var count = Privileges.Count;
            // With one privilege, that privilege is removed whatever it is, and an empty one
            // clears the list, so the result is empty rather than all four codes; with no
            // privileges, all four remain: "614:615:616:617:".
            if (count == 1)
            {
                if (Privileges[0].IsNullOrEmpty())
                {
                    l.Clear();
                }
                else
                {
                    l.Remove(Privileges[0]);
                }
            }
            else if (count > 1)
            {
                for (int i = 0; i < count; i++)
                {
                    if (Privileges[i] == "614" || Privileges[i] == "615" || Privileges[i] == "616" || Privileges[i] == "617")
                        l.Remove(Privileges[i]);
                }
            }
            if (l.Count > 0)
            {
                for (int i = 0; i < l.Count; i++)
                {
                    ret += l[i];
                    ret += ":";
                }
            }
            return ret;
        }
    }
}
