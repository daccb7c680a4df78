/*
 * Player states with implicit values Play = 0, Stop = 1, NoStatu = 2.
 */
namespace NewClientWpf.Modules.Device.View.AiParamConfig.Player {
    public enum PlayStatuEnum {
        Play,
        Stop,
        NoStatu
    }
}
