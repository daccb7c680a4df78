namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Whether the AI module matches the device firmware ("AiModule.MatchState").
    /// </summary>
    public enum AiModuleMatchState
    {
        UnMatch = 0,
        Match = 1,
        Multi = 2
    }
}
