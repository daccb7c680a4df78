using System;
using System.IO;
using NewClientWpf.Model;
using NewClientWpf.Util;
using Xunit;

namespace NewClientWpf.Modules.Video.Tests
{
    /// <summary>
    /// What outlives a session: the windows each user had open, and a snapshot's remark.
    /// </summary>
    public class VideoSettingsTests
    {
        [Fact]
        public void TheWindowsAUserHadOpenComeBackAtTheNextStartAndOnlyForThatUser()
        {
            var user = "user-" + Guid.NewGuid().ToString("N");
            SettingManager.Init();
            var windows = SettingManager.GetPollingGroupByUserName(user);
            Assert.Empty(windows);
            // A window that starts playing adds itself, then saves (VideoCtl.StartPlay).
            windows.Add(5, new PlayInfoModel { DevID = "video-1", Channel = 1, SteamMode = 1 });
            SettingManager.Save();

            // The next start reads the settings again.
            SettingManager.Init();
            var restored = SettingManager.GetPollingGroupByUserName(user);
            Assert.Equal(new PlayInfoModel { DevID = "video-1", Channel = 1, SteamMode = 1 }, restored[5]);
            Assert.Single(restored);
            Assert.Empty(SettingManager.GetPollingGroupByUserName(user + "-other"));
        }

        [Fact]
        public void ASnapshotRemarkIsReplacedNotStackedAndThePictureIsKept()
        {
            var file = new FileInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bmp"));
            var picture = new byte[] { 0x42, 0x4D, 1, 2, 3, 4, 5 };
            File.WriteAllBytes(file.FullName, picture);
            try
            {
                Assert.Equal(string.Empty, FileHelper.ReadStrToFileEnd(file));

                FileHelper.WriteStrToFileEnd(file, "first note");
                FileHelper.WriteStrToFileEnd(file, "vehicle stopped at the gate");
                Assert.Equal("vehicle stopped at the gate", FileHelper.ReadStrToFileEnd(file));

                var bytes = File.ReadAllBytes(file.FullName);
                Assert.Equal(picture, new ArraySegment<byte>(bytes, 0, picture.Length));
                Assert.Equal(picture.Length + "vehicle stopped at the gate".Length + 8, bytes.Length);
            }
            finally
            {
                file.Delete();
            }
        }
    }
}
