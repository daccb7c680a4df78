using MIVOMEX.DevUpgrade.Utilities;
using Xunit;

public class CommonHelperTests
{
    [Theory]
    [InlineData(@"C:\up\app-release.APK", 7)]
    [InlineData("7A01-MCU-20210.bin", 4)]
    [InlineData("AI_Module_T12345_01.zip", 200)]
    [InlineData("VVTK8297+JS-JTY-02-20540.crc", 2)]
    [InlineData("T123456.crc", 2)]
    public void UpgradeFileTypeIsDetectedFromTheName(string file, int type)
    {
        Assert.Equal(type, CommonHelper.AutoDetectUpgradeFileType(file));
    }

    [Theory]
    [InlineData(2, "/Style/Themes/IOSTheme.xaml")]
    [InlineData(9, "/Style/Themes/ClassicTheme.xaml")]
    public void ThemeNumberSelectsTheDictionary(int theme, string url)
    {
        Assert.Equal(url, CommonHelper.GetStyleUrlByTheme(theme));
    }
}
