/*
 * Contract for loading parameters from an XML node or a string, and for writing them back out as a
 * string.
 */
using System.Xml;

namespace NewClientWpf.Modules.Device.Interface {
    public interface IOperateParams {
        void LoadParams(XmlNode doc);
        void LoadParams(string cfgStr);
        string FormatParams(bool saveAllParams = false);
    }
}
