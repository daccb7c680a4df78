/*
 * Loads the serial-port device catalogue from an XML file under the application folder into the
 * singleton's SerialPorts list. The file is chosen by device family, ADAS/DSM support and
 * language. Each stExtDevSerialN element becomes a port numbered N holding one SerialDeviceModel
 * for each dev child. Callers read SerialPorts after ReadSerialPortSettingFromXml, which clears
 * the list first.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using NewClientWpf.Model;
using System.IO;

namespace NewClientWpf.Util
{
	public class SerialPortHelper
	{
		/// <summary>
		/// Devices with these ids get RequiredIp set to true.
		/// </summary>
		private List<string> _devsWithIp = new List<string> { "0x527", "0x52e", "0x52d" };
		private SerialPortHelper()
		{
			SerialPorts = new List<SerialPortEntity>();
		}

		public static readonly SerialPortHelper Instance = new SerialPortHelper();

		public List<SerialPortEntity> SerialPorts { get; private set; }

		public void ReadSerialPortSettingFromXml(bool isJtDev, string devType, bool supportAdasDsm)
		{
			SerialPorts.Clear();
			var path = GetXmlFilePath(devType, supportAdasDsm, isJtDev);
			// Exceptions are swallowed, so a missing or malformed file leaves the list empty or
			// holding only the ports read before the failure.
			try
			{
				var xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.Load(path);
				var xmlRoot = xmlDoc.SelectSingleNode("//SerialDev");
				if (xmlRoot == null)
				{
					return;
				}
				// For stExtDevSerial2 the index is 2; a child name that does not reduce to a
				// number throws and ends the load.
				foreach (XmlNode port in xmlRoot.ChildNodes)
				{
					//itemport 为 stExtDevSerial1、stExtDevSerial2 ...
					var index = Convert.ToInt32(port.Name.Replace("stExtDevSerial", ""));
					var serialPortEntity = new SerialPortEntity { PortNum = index };
					var serialDevices = port.SelectNodes("dev");
					if (serialDevices != null)
					{
						foreach (XmlNode dev in serialDevices)
						{
							if (dev.Attributes != null)
							{
								// The display name comes from name_ch when the app language is
								// zh-CN and from name_en otherwise. Every listed attribute must
								// exist, or the access throws.
								var nameStr = AppHelper.Instance.GetLang() == "zh-CN" ? "name_ch" : "name_en";
								var device = new SerialDeviceModel()
								{
									Id = dev.Attributes["id"].Value,
									Baudrate = (dev.Attributes["baudrate"].Value),
									DataLen = (dev.Attributes["datalen"].Value),
									Parity = (dev.Attributes["parity"].Value),
									StopBit = (dev.Attributes["stopbit"].Value),
									FlowCtrl = (dev.Attributes["flowctrl"].Value),
									Name = (dev.Attributes[nameStr].Value)
								};
								device.RequiredIp = _devsWithIp.Contains(device.Id);
								serialPortEntity.SupportDevices.Add(device);
							}
						}
					}
					SerialPorts.Add(serialPortEntity);
				}
			}
			catch (Exception)
			{
			}
		}

		private string GetXmlFilePath(string devType, bool supportAdasDsm, bool isJtDev)
		{
			// For example, isJtDev true, supportAdasDsm false and devType "1" give
			// SerialPortConf/Jt1076/SerDevNoAdasDsmChinese.xml; any devType other than "1" picks
			// the English file.
			var lang = devType == "1" ? "Chinese" : "English";
			var fileNameBase = supportAdasDsm ? "SerDev" : "SerDevNoAdasDsm";
			var fileName = fileNameBase + lang + ".xml";

			var type = isJtDev ? "Jt1076" : "Mdvr";
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SerialPortConf/" + type + "/" + fileName);
		}
	}
}
