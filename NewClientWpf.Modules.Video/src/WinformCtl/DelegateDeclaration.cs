/*
 * Delegate shapes for title, alarm and recording-foreground callbacks.
 */
namespace NewClientWpf.Modules.Video.WinformCtl
{
    public delegate void DSetTitle(string title,bool clearAlarm);
    public delegate void DSetAlarm(bool val);
    public delegate void DSetRecordForeGround(bool val);
}
