namespace NewClientWpf.Model.EnumDefine
{
    /// <summary>
    /// Play speed of an alarm video in tenths: x05 is half speed, x10 normal, x20 double.
    /// </summary>
    public enum PlaySpeedRatio
    {
        x05 = 5,
        x10 = 10,
        x20 = 20
    }
}
