using System;

namespace NewClientWpf.Infrastructure.Behaviors
{
    /// <summary>
    /// Names the XML element and attribute of the device parameter XML that a parameter property is
    /// read from and written to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class XmlParamAttribute : Attribute
    {
        public XmlParamAttribute(string xmlTagName, string xmlAttrName)
        {
            XmlTagName = xmlTagName;
            XmlAttrName = xmlAttrName;
        }

        public string XmlTagName { get; }

        public string XmlAttrName { get; }
    }
}
