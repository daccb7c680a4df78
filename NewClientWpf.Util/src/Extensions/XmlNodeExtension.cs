using System.Xml;

namespace NewClientWpf.Util.Extensions
{
    /// <summary>
    /// XmlNode扩展类
    /// </summary>
    public static class XmlNodeExtension
    {
        /// <summary>
        /// 读取指定属性的属性值
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="attrName"></param>
        /// <returns></returns>
        public static string ReadAttribute(this XmlNode xmlNode, string attrName)
        {
            return xmlNode.Attributes?.GetNamedItem(attrName)?.Value;
        }

    }
}
