namespace NewClientWpf.Controls.UserControls
{
    /// <summary>
    /// Menus the map engine shows on a vehicle. The values are the menu ids the engine hands back
    /// to the menu click callback.
    /// </summary>
    public enum VehicleMenu
    {
        PlayVideo = 0,
        TalkBack = 1,
        Monitor = 2,
        SnapShot = 3
    }
}
