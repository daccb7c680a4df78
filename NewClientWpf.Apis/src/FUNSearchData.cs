using System;

namespace NewClientWpf.Apis
{
    /// <summary>
    /// Data callback of a local recording search: pRecFileInfo points to one LPIRECFileInfo_S.
    /// It must stay referenced from managed code until the search handle is stopped.
    /// </summary>
    public delegate void FUNSearchData(IntPtr pRecFileInfo, IntPtr pUsr);
}
