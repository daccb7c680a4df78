namespace NewClientWpf.Controls.ViewModels
{
    /// <summary>
    /// Page button selection
    /// </summary>
    public enum PageCanOperator
    {
        /// <summary>
        /// All are available
        /// </summary>
        CanALL,
        /// <summary>
        /// Previous only page Button is enabled
        /// </summary>
        CanPre,
        /// <summary>
        /// Only the next page button is enabled
        /// </summary>
        CanNext,
        /// <summary>
        /// All page buttons are disabled
        /// </summary>
        CanNotAll
    }

    /// <summary>
    /// Page cut event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void PageChangedRouteEventHandler(object sender, PageChangedEventArgs e);

    /// <summary>
    /// Page cut event handling
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void PageChangingRouteEventHandler(object sender, PageChangingEventArgs e);
}
