namespace NewClientWpf.Infrastructure
{
    /// <summary>
    /// Index of a function module of the tool bar (FuncModule.ModuleIndex), which picks its icons.
    /// </summary>
    public enum MenuViewIndex
    {
        Console,
        Monitor,
        Videoplay,
        Track,
        Record,
        Analyze,
        Manage,
        Setting,
        HKTaxi
    }
}
