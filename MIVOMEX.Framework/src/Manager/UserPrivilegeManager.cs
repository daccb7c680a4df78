using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace MIVOMEX.Framework.Manager
{
    /// <summary>
    /// The function switches of the ivms configuration file (Modules/Module/FuncModule... each
    /// with a name and an enable attribute, "1" meaning enabled), which the client hands to the
    /// tools on their command line.
    /// </summary>
    public class UserPrivilegeManager
    {
        public static readonly UserPrivilegeManager Instance = new UserPrivilegeManager();

        private readonly Dictionary<string, XmlFuncModule> _ivmsCfgDict = new Dictionary<string, XmlFuncModule>();

        private UserPrivilegeManager()
        {
        }

        /// <summary>
        /// Reads the configuration file at cfgPath. When two modules share a name, the first one
        /// read is kept.
        /// </summary>
        public void LoadIvmsCfg(string cfgPath)
        {
            var doc = new XmlDocument();
            doc.Load(cfgPath);
            foreach (XmlNode node in doc.SelectNodes("Modules/Module"))
            {
                var md = ReadModule(node);
                if (!_ivmsCfgDict.ContainsKey(md.XmlCode))
                {
                    _ivmsCfgDict.Add(md.XmlCode, md);
                }
            }
        }

        /// <summary>
        /// A dotted path such as "config.JtUpgrade": the module, then its function modules one
        /// level at a time. Every level must be present and enabled; an empty path is false.
        /// </summary>
        public bool HasXmlPermission(string xmlCodePath)
        {
            if (string.IsNullOrEmpty(xmlCodePath))
            {
                return false;
            }

            var names = xmlCodePath.Split('.');
            if (!_ivmsCfgDict.TryGetValue(names[0], out var module) || !module.Enable)
            {
                return false;
            }

            foreach (var name in names.Skip(1))
            {
                module = module.ChildNodes.FirstOrDefault(c => c.XmlCode == name);
                if (module == null || !module.Enable)
                {
                    return false;
                }
            }

            return true;
        }

        private static XmlFuncModule ReadModule(XmlNode node)
        {
            var module = new XmlFuncModule
            {
                XmlCode = node.Attributes["name"].Value,
                Enable = node.Attributes["enable"].Value == "1"
            };
            foreach (XmlNode child in node.SelectNodes("FuncModule"))
            {
                module.ChildNodes.Add(ReadModule(child));
            }

            return module;
        }

        private class XmlFuncModule
        {
            public string XmlCode { get; set; }

            public bool Enable { get; set; }

            public List<XmlFuncModule> ChildNodes { get; } = new List<XmlFuncModule>();
        }
    }
}
