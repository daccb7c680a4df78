using System;
using System.Linq;
using System.Xml;
using NewClientWpf.Modules.Device.Model.AiParamConfig;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using Xunit;

namespace NewClientWpf.Modules.Device.Tests
{
    /// <summary>
    /// The device parameter pages: a model reads its block of the device's parameter text (or its
    /// XML element) into values, and writes back the block with the values that changed.
    /// </summary>
    public class ParamConfigTests
    {
        private static XmlNode Xml(string inner)
        {
            var doc = new XmlDocument();
            doc.LoadXml("<SystemParamConfig>" + inner + "</SystemParamConfig>");
            return doc.DocumentElement;
        }

        [Fact]
        public void DialUpPageWritesOnlyTheChangedKeyUnlessAllAreAsked()
        {
            var model = new WirelessSetModel();
            model.LoadParams("isOpen = 1,APN = cmnet,UserName = card");
            Assert.Equal("cmnet", model.APN);
            Assert.False(model.IsDataChanged());

            model.APN = "internet";

            Assert.True(model.IsDataChanged());
            // The header line ends with the platform's line break (AppendLine), the entries with CRLF.
            Assert.Equal("[DialUpSet]" + Environment.NewLine + "APN = internet\r\n", model.FormatParams());
            var all = model.FormatParams(true);
            Assert.Contains("isOpen = 1", all);
            Assert.Contains("UserName = card", all);
        }

        [Fact]
        public void XmlPagesWriteTheirElementBackInXml()
        {
            var wireless = new WirelessSetModel();
            wireless.LoadParams(Xml("<NET_3G_DEV isOpen=\"1\" APN=\"cmnet\" m_NetModeSel=\"2\" />"));
            wireless.APN = "internet";
            var element = Xml(wireless.FormatParams()).SelectSingleNode("NET_3G_DEV");
            Assert.Equal("internet", element.Attributes["APN"].Value);
            Assert.Equal("2", element.Attributes["m_NetModeSel"].Value);

            var backup = new SdCardBackupModel();
            backup.LoadParams(Xml("<REC_SD_BACKUP enable=\"false\" />"));
            backup.Enable = "true";
            Assert.Equal("<REC_SD_BACKUP enable=\"true\" />", backup.FormatParams());
        }

        [Fact]
        public void SdCardBackupWritesNothingWhenTheLoadedTextEndsWithALineBreak()
        {
            var model = new SdCardBackupModel();
            model.LoadParams("Enable = true\r\n");

            Assert.Equal(string.Empty, model.FormatParams());
        }

        [Fact]
        public void WifiPageDropsTheBlockWhenNothingChanged()
        {
            var model = new WifiSetModel();
            model.LoadParams("isOpen = 1,Ap = hotspot,Pwd = abc");
            Assert.Equal(string.Empty, model.FormatParams());

            model.Pwd = "xyz";

            Assert.Equal("[WifiSet]" + Environment.NewLine + "Pwd = xyz\r\n", model.FormatParams());
        }

        [Fact]
        public void WifiPasswordsHoldingEqualsLoadWhole()
        {
            var model = new WifiSetModel();
            model.LoadParams("isOpen = 1,Pwd = ab=cd,EncryptSw 0 = 1,IntSSID 0 = Home,Pwd 0 = p=ss");

            Assert.Equal("ab=cd", model.Pwd);
            Assert.Equal("p=ss", model.Wifis[0].Pwd);
        }

        [Fact]
        public void BlockPageKeepsHeadersAndWritesAlarmChannelAndCountTogether()
        {
            var model = new RecordGeneralModel();
            model.LoadParams("[RecordSet]\r\nAdasChn = 0,AdasAlarmRecVidNum = 2,AutoCover = 1,devMaxChNum = 4\r\n[BaseSetup]\r\nm_TtsVolume = 3\r\n");
            Assert.Equal("4", model.devMaxChNum);
            Assert.Equal(string.Empty, model.FormatParams());

            model.SetValue("AdasChn", "1");
            model.SetValue("m_TtsVolume", "5");

            Assert.Equal("[RecordSet]\r\nAdasChn = 1,AdasAlarmRecVidNum = 2\r\n[BaseSetup]\r\nm_TtsVolume = 5\r\n", model.FormatParams());

            var jt = new RecordGeneralModel { IsJt = true };
            jt.LoadParams("AutoCover = 1");
            jt.SetValue("AutoCover", "0");
            Assert.Equal("[JT1076RecordSet]\r\nAutoCover = 0\r\n", jt.FormatParams());
        }

        [Fact]
        public void UserManagementWritesTheSlotsThatChanged()
        {
            var model = new SecuritySetModel();
            model.LoadParams("OnOrOff = 1,User1UserName = admin,User1UserKey = 111111,User1UserType = 1,User1UserFlag = 1," +
                             "User1AuthorityFlag1 = 1,User2UserName = ,User2UserKey = ,User2UserType = 0,User2UserFlag = 2,User2AuthorityFlag1 = 0");
            Assert.Single(model.Users);
            Assert.Equal(2, model.AllUsers.Count);
            Assert.True(model.GetIsOldSecurityConfig());
            Assert.False(model.IsDataChanged());

            var edited = (UserSecurityModel)model.Users[0].Clone();
            edited.UserName = "boss";
            model.Users[0].MemberClone(edited);

            var text = model.FormatParams();
            Assert.StartsWith("[SecuritySet]\r\n", text);
            Assert.Contains("User1UserName = boss", text);
            Assert.Contains("User1UserKey = 111111", text);
            Assert.DoesNotContain("User2", text);
            Assert.DoesNotContain("OnOrOff", text);
        }

        [Fact]
        public void TemperatureSensorKeepsValuesHoldingCommas()
        {
            var disk = new TemperatureAlarmModel { UnitAlias = "HDD" };
            disk.LoadParams("HDDTemperatureLowAlarm01=0,0,alarm,true,HDDTemperatureAlarm=1,85,alarm,true");
            Assert.Equal(2, disk.Items.Count);

            disk.Items.Single(i => i.Key == "HDDTemperatureAlarm").Value = "1,90,alarm,true";

            Assert.Equal("HDDTemperatureAlarm = 1,90,alarm,true", disk.FormatParams());

            var ext = new TemperatureAlarmModel { UnitAlias = "Ext2" };
            ext.LoadParams("ExtTemperatureCnt=2,ExtTemperatureLowAlarm01=0,401,alarm,ExtTemperatureLowAlarm02=1,402,alarm");
            Assert.Equal("ExtTemperatureLowAlarm02", ext.Items.Single().Key);
        }

        [Fact]
        public void CalibrationCopyIsDeepAndListsTheDeviceKeys()
        {
            var model = new AdasCalibrationModel();
            model.adas_factory_19.adas_horizon_x = 400;

            var copy = (AdasCalibrationModel)model.Clone();
            copy.adas_factory_19.adas_horizon_x = 640;

            Assert.Equal(400, model.adas_factory_19.adas_horizon_x);
            var keys = copy.adas_factory_19.DicKeyValues(copy.adas_factory_19);
            Assert.Equal(640, keys["adas_horizon_x"]);
        }
    }
}
