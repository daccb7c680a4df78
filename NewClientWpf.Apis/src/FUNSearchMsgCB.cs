using System;

namespace NewClientWpf.Apis
{
    /// <summary>
    /// Progress callback of a local recording search. It must stay referenced from managed code
    /// until the search handle is stopped.
    /// </summary>
    public delegate void FUNSearchMsgCB(int nMsg, int nParam, IntPtr pUsr);
}
