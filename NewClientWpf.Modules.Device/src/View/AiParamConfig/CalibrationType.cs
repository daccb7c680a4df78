/*
 * Calibration targets with implicit values from ADAS = 0 to ThreeSixZero = 16; reordering the
 * members changes their numbers.
 */
namespace NewClientWpf.Modules.Device.View.AiParamConfig {
    public enum CalibrationType {
        ADAS,
        DSM,
        BSD_rb,
        BSD_rf,
        BSD_lb,
        BSD_lf,
        AisleOvercrowding,
        FishBSD_l,
        FishBSD_r,
        FishBSD_f,
        FishBSD_b,
        FootPosition_lf,
        FootPosition_rf,
        FootPosition_lb,
        FootPosition_rb,
        Legs,
        ThreeSixZero
    }
}
