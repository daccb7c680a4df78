namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// The bit of each offline task kind in the type mask of the upgrade history query, one bit a
    /// kind in the order the history dialog offers them.
    /// </summary>
    public enum BitwiseIndexType
    {
        UpgradeAndroid = 0,
        ParamSetting = 1,
        Apk = 2,
        UpgradeMainBoard = 3,
        UpgradeMcu = 4,
        MapFile = 5,
        AISet = 6,
        AIModel = 7,
        SetColor = 8,
        SetTts = 9
    }
}
