using System;

namespace NewClientWpf.Apis
{
    /// <summary>
    /// Message callback of a local recording handle (RecCtrlApiLib.RECCTRL_SetRecMsgCB). It must
    /// stay referenced from managed code until the handle is closed.
    /// </summary>
    public delegate void FUNRecMsgCB(int nMsg, int nParam, IntPtr pUsr);
}
