namespace NewClientWpf.Modules.Device.ViewModel.Jt808 {
    /// <summary>
    ///     围栏区域类型
    /// </summary>
    public enum HardMarkerType {
        /// <summary>
        ///     圆形区域
        /// </summary>
        Circle = 1,

        /// <summary>
        ///     矩形区域
        /// </summary>
        Rec = 2,

        /// <summary>
        ///     多边形区域
        /// </summary>
        Polygon = 3,

        /// <summary>
        ///     路线
        /// </summary>
        Line = 4
    }
}
