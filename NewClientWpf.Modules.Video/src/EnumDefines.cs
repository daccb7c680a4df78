/*
 * Declares the 1078 play-control command codes and the delegate shapes for title, alarm and
 * recording-foreground callbacks. It also declares the playback state and tile-size enumerations
 * used by the video module.
 */
namespace NewClientWpf.Modules.Video
{
    public enum AV_PLAY_CTRL_1078_TYPE_E
    {
        /// <summary>
        /// Each member has an explicit hex code, so reordering the members leaves their numeric
        /// values unchanged.
        /// </summary>
        AV_PLAY_CTRL_CLOSE_AV = 0x00,
        AV_PLAY_CTRL_CLOSE_AUDIO = 0X01,
        AV_PLAY_CTRL_CLOSE_VIDEO = 0X02,
        AV_PLAY_CTRL_MAIN_STREAM = 0X03,
        AV_PLAY_CTRL_SUB_STREAM = 0X04,
        AV_PLAY_CTRL_PAUSE = 0X05,
        AV_PLAY_CTRL_RENEW = 0X06,
        AV_PLAY_CTRL_CLOSE_TALKBACKS = 0X07,
    }

    public delegate void DSetTitle(string title, bool clearAlarm);
    public delegate void DSetAlarm(bool val);
    public delegate void DSetRecordForeGround(bool val);

    public enum PlayStatuEnum
    {
        Play,//播放
        Stop,//停止播放
        NoStatu//播放之前
    }
    //播放路大小 枚举
    public enum PlayMode
    {
        Big,
        Medium,
        Small,
        VerySmall
    }
}
