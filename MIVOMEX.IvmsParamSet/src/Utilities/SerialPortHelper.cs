/*
 * Builds, as a process-wide singleton, the list of serial ports and the devices each port
 * supports, read from an XML file under the application's SerialPortConf folder.
 * ReadSerialPortSettingFromXml picks the file through GetXmlFilePath, clears SerialPorts, then
 * turns each child of the SerialDev element into one SerialPortEntity whose port number comes from
 * the element name and whose dev children become SerialDeviceModel entries. Any exception while
 * loading or reading ends the read silently, so SerialPorts keeps only the ports added before it.
 */
using MIVOMEX.ParamSet.Model;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace MIVOMEX.ParamSet.Utilities
{
    public class SerialPortHelper
    {
        /// <summary>
        /// 串口通道
        /// </summary>
        public List<SerialPortEntity> SerialPorts { get; private set; }

        public static readonly SerialPortHelper Instance = new SerialPortHelper();

        /// <summary>
        /// Device ids listed here get RequiredIp set; the comparison is an exact, case-sensitive
        /// string match.
        /// </summary>
        private List<string> _devsWithIp = new List<string>() { "0x527","0x52e","0x52d" };

        private SerialPortHelper()
        {
            SerialPorts = new List<SerialPortEntity>();
        }
       
        public void ReadSerialPortSettingFromXml(bool isJtDev, string devType,/*在该机型上支持ADAS和DSM的设备*/bool supportAdasDsm)
        {
            // Cleared before anything can fail, so ports from an earlier read never remain, even
            // when the file is missing or has no SerialDev element.
            SerialPorts.Clear();

            var appContext = ServiceLocator.Current.GetInstance<AppDataContext>();
            var xmlFile = GetXmlFilePath(devType,supportAdasDsm,isJtDev);

            try
            {
                var doc = new XmlDocument();

                doc.Load(xmlFile);

                var nodes = doc.SelectSingleNode("//SerialDev");

                if (nodes==null)
                {
                    return;
                }

                foreach (XmlNode node in nodes.ChildNodes)
                {
                    // Element names must be the stExtDevSerial prefix followed by an integer, for
                    // example stExtDevSerial2 gives port 2; any other child, such as a comment
                    // node, throws here and stops the read.
                    var port = Convert.ToInt32(node.Name.Replace("stExtDevSerial", ""));
                    var port2dev = new SerialPortEntity { PortNum = port };
                    var subNodes = node.SelectNodes("dev");

                    if (subNodes != null)
                    {
                        foreach (XmlNode subNode in subNodes)
                        {
                            if (subNode.Attributes != null)
                            {
                                // The display name comes from name_ch when the app language is
                                // zh-CN and from name_en otherwise; each attribute read below must
                                // exist, or the null attribute throws and ends the read.
                                var devName = appContext.Lang == "zh-CN" ? "name_ch" : "name_en";
                                var dev = new SerialDeviceModel
                                {
                                    Id = subNode.Attributes["id"].Value,
                                    Baudrate = subNode.Attributes["baudrate"].Value,
                                    DataLen = subNode.Attributes["datalen"].Value,
                                    Parity = subNode.Attributes["parity"].Value,
                                    StopBit = subNode.Attributes["stopbit"].Value,
                                    FlowCtrl = subNode.Attributes["flowctrl"].Value,
                                    Name = subNode.Attributes[devName].Value
                                };

                                dev.RequiredIp=_devsWithIp.Contains(dev.Id);

                                port2dev.SupportDevices.Add(dev);
                            }
                        }
                    }

                    SerialPorts.Add(port2dev);
                }
            }
            catch (Exception)
            {

            }
        }

        string GetXmlFilePath(string devType,bool supportAdasDsm, bool isJtDev)
        {
            // Example: devType "1", ADAS/DSM support and a non-JT device give
            // SerialPortConf/Mdvr/SerDevChinese.xml under the base directory; any devType other
            // than "1" picks the English file.
            string lang = devType == "1" ? "Chinese" : "English";
            string xmlFile = (supportAdasDsm?"SerDev":"SerDevNoAdasDsm") + lang + ".xml";
            string mediaType = isJtDev ? "Jt1076" : "Mdvr";

            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SerialPortConf/" + mediaType + "/" + xmlFile);
        }
    }
}
