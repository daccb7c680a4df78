namespace NewClientWpf
{
    /// <summary>
    /// A yes/no setting as stored in app.ini: 0 or 1.
    /// </summary>
    public enum EnumBool
    {
        No = 0,
        Yes = 1
    }
}
