/*
 * Four corners with implicit values TopLeft = 0 to BottomRight = 3.
 */
namespace NewClientWpf.Modules.Device.View.AiParamConfig {
    public enum PositionType {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
    }
}
