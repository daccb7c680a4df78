namespace NewClientWpf.Service
{
    /// <summary>
    /// A top-level Module node of ivmsCfg.xml.
    /// </summary>
    public class XmlModule : XmlFuncModule
    {
    }
}
