using System.Collections.Generic;

namespace NewClientWpf.Service
{
    /// <summary>
    /// A FuncModule node of ivmsCfg.xml: its name, whether it is enabled ("1") and its own
    /// FuncModule children.
    /// </summary>
    public class XmlFuncModule
    {
        public string XmlCode { get; set; }

        public bool Enable { get; set; }

        public List<XmlFuncModule> ChildNodes { get; } = new List<XmlFuncModule>();
    }
}
