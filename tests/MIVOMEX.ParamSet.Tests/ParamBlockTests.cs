using System;
using MIVOMEX.ParamSet.ParamModels;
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
        public void UnchangedBlockIsWrittenBackAsLoaded()
        {
            var page = new PrivacySetViewModel();
            page.LoadParams(ParamBlockHelper.GetBlocksBody(DeviceText, "PrivacyManger"));

            Assert.False(page.IsDataChanged());
            Assert.Equal(string.Empty, page.SaveParams());
            // The page writes its header line with the platform line end.
            Assert.Equal("[PrivacyManger]" + Environment.NewLine + "AccOffChnRecord = 3,AccOffChnDisplayRemote = 5\r\n", page.CurrentData.FormatParams(false, true));
        }

        [Fact]
        public void ChangedValueIsWrittenIntoItsBlock()
        {
            var page = new PrivacySetViewModel();
            page.LoadParams(ParamBlockHelper.GetBlocksBody(DeviceText, "PrivacyManger"));
            page.CurrentData.AccOffChnRecord = "7";
            Assert.True(page.IsDataChanged());
            Assert.Equal("[PrivacyManger]" + Environment.NewLine + "AccOffChnRecord = 7\r\n", page.SaveParams());

            // A block kept as its entries: only the changed entry is sent, and a key the device
            // did not send is not added.
            var dialUp = new WirelessSetModel();
            dialUp.LoadParams(ParamBlockHelper.GetBlocksBody(DeviceText, "DialUpSet"));
            Assert.Equal(string.Empty, dialUp.FormatParams());
            dialUp.SetValue("APN", "net2");
            dialUp.SetValue("UserName", "guest");
            Assert.True(dialUp.IsDataChanged());
            Assert.Equal("[DialUpSet]\r\nAPN = net2\r\n", dialUp.FormatParams());
            Assert.Equal("[DialUpSet]\r\nisOpen = 1,APN = net2\r\n", dialUp.FormatParams(false, true));
        }
    }
}
