using System;
using MIVOMEX.ParamSet.Interface;
using MIVOMEX.ParamSet.Model;
using MIVOMEX.ParamSet.Utilities;
using MIVOMEX.ParamSet.ViewModel;
using Xunit;

namespace MIVOMEX.ParamSet.Tests
{
    public class ParamBlockTests
    {
        private const string DeviceText =
            "[DEVPara]\r\nMaxChnNum = 4\r\n" +
            "[PrivacyManger]\r\nAccOffChnRecord = 3,AccOffChnDisplayRemote = 5\r\n" +
            "[DialUpSet]\r\nisOpen = 1,\r\nAPN = net1\r\n";

        [Fact]
        public void BlocksAreFoundByName()
        {
            Assert.Equal("AccOffChnRecord = 3,AccOffChnDisplayRemote = 5", ParamBlockHelper.GetBlockBody(DeviceText, "PrivacyManger"));
            // Lines of one block are joined like the entries of a line.
            Assert.Equal("isOpen = 1,APN = net1", ParamBlockHelper.GetBlockBody(DeviceText, "DialUpSet"));
            Assert.Null(ParamBlockHelper.GetBlockBody(DeviceText, "Privacy"));
            Assert.Equal("MaxChnNum = 4,isOpen = 1,APN = net1", ParamBlockHelper.GetBlocksBody(DeviceText, "DEVPara,Missing,DialUpSet"));
            Assert.Equal("[DialUpSet]\r\nisOpen = 1,APN = net1\r\n", ParamBlockHelper.GetBlocksText(DeviceText, "DialUpSet"));
        }

        [Fact]
        public void EditedRowsAreWrittenBack()
        {
            const string text = "[BaseSetup]\r\nLockSimPasswd = 1234,LockSimState = 1\r\n" +
                "[SecuritySet]\r\nOnOrOff = 1,User1UserName = admin,User1UserKey = 1,User1UserType = 1,User1UserFlag = 1\r\n";

            // SIM page: a new password counts as a change and is written once its change is ticked.
            var sim = new ParamPageViewModel<SimSetModel>();
            sim.LoadParams(ParamBlockHelper.GetBlocksBody(text, "BaseSetup"));
            sim.CurrentData.LockSimPasswd = "5678";
            Assert.True(sim.IsDataChanged());
            sim.CurrentData.ModifyPwd = true;
            Assert.Equal("[BaseSetup]" + Environment.NewLine + "LockSimPasswd = 5678\r\n", sim.SaveParams());

            // Security block, reached through IOperateParams as the pages reach their models: a
            // user's row edited counts as a change, and each entry the page shows is written.
            var security = new SecuritySetModel(null);
            IOperateParams model = security;
            model.LoadParams(ParamBlockHelper.GetBlocksBody(text, "SecuritySet"));
            security.AllUsers[0].UserName = "guest";
            Assert.True(model.IsDataChanged());
            foreach (var entry in security.GetEntries())
            {
                entry.Value = "0";
            }
            var written = model.FormatParams();
            Assert.Equal("[SecuritySet]\r\nOnOrOff = 0,User1UserName = guest,User1UserKey = 1,User1UserType = 1,User1UserFlag = 1\r\n", written);
            Assert.All(security.GetEntries(), e => Assert.Contains(e.Key + " = 0", written));
        }

        [Fact]
        public void MirrorEditsAreWrittenWhole()
        {
            const string text = "[JT1076MirrorSet]\r\nCh1isRec = 1,Ch1Resolution = 1,Ch1FrameRate = 25,Ch1Quality = 3," +
                "Ch1HaveAudio = 1,Ch1LossALMEnable = 0,Ch1Gop = 25,Ch1BitRate = 512,Ch1EncCtrlMode = 0,Ch1EncodeOsd = 1\r\n";
            var page = new ParamPageViewModel<JTMirrorSetModel>();
            page.LoadParams(ParamBlockHelper.GetBlocksBody(text, "JT1076MirrorSet"));
            page.CurrentData.Channels[0].Resolution = "12";
            page.CurrentData.Channels[0].BitRate = "1024";
            Assert.Equal("[JT1076MirrorSet]" + Environment.NewLine + "Ch1Resolution = 12,Ch1BitRate = 1024\r\n", page.SaveParams());
        }

        [Fact]
        public void CameraPasswordLoadsAsSent()
        {
            var ipcSet = new IpcSetModel();
            ipcSet.LoadParams("IPCNumber = 1,BncNum = 4,IPC1PtotocolType = 1,IPC1UserName = admin,IPC1PassWord = ab_c=d");
            Assert.Equal("ab_c=d", ipcSet.Ipcs[0].PassWord);
        }

        [Fact]
        public void WifiPasswordsWithEqualsLoadAndStay()
        {
            var wifi = new WifiSetModel();
            wifi.LoadParams("isOpen = 1,ModuleType = 0,Pwd = ab=cd1234,EncryptSw 0 = 1,AuthMode 0 = 3,Encrypt 0 = 1," +
                "IntSSID 0 = Home,Pwd 0 = p=ss,IpAddr 0 = ,SubNet 0 = ,GateWay 0 = ,DHCPSwitch 0 = 1");
            Assert.Equal("ab=cd1234", wifi.Pwd);
            Assert.Equal("p=ss", wifi.Wifis[0].Pwd);
            // Another edit writes only itself, not the passwords as emptied.
            wifi.isOpen = "0";
            Assert.Equal("[WifiSet]" + Environment.NewLine + "isOpen = 0\r\n", wifi.FormatParams());
        }

        [Fact]
        public void RepeatedOrEmptyEntriesStillLoad()
        {
            const string text = "[BaseSetup]\r\nm_SpeedPercent = 10,m_OpenCarSpeed = 1\r\n" +
                "[SpdSet]\r\nSpeedSource = 0,,SpeedUnit = 1,,SpeedRatio = 100,SpeedUnit = 2\r\n[Fuelset]\r\nFuelTankVol = 0\r\n";
            var speed = new ParamPageViewModel<SpeedAlarmModel>();
            speed.LoadParams(ParamBlockHelper.GetBlocksBody(text, "BaseSetup,SpdSet"));
            speed.CurrentData.SpeedRatio = "90";
            Assert.Equal("[SpdSet]" + Environment.NewLine + "SpeedRatio = 90\r\n", speed.SaveParams());

            // A fuel block without any sensor loads no sensor and writes nothing.
            IOperateParams fuel = new FuelSetModel();
            fuel.LoadParams(ParamBlockHelper.GetBlockBody(text, "Fuelset"));
            Assert.Equal(string.Empty, fuel.FormatParams());
        }

        [Fact]
        public void SaveAllWritesAlarmLevelsToo()
        {
            // The level is added by hand, as LoadParams looks its alias up in the WPF resources.
            var speed = new SpeedAlarmModel();
            speed.LoadParams("SpeedRatio = 100");
            var low = new SpeedAlarmItemModel { ParamName = "Low" };
            low.LoadParams("LowisOpen = 1,LowisRecord = 0,LowAlarmValue = 80");
            speed.AlarmItems.Add(low);
            Assert.Equal("[SpdSet]" + Environment.NewLine + "SpeedRatio = 100,LowisOpen = 1,LowisRecord = 0,LowAlarmValue = 80\r\n",
                speed.FormatParams(saveAllParams: true));
        }
    }
}
