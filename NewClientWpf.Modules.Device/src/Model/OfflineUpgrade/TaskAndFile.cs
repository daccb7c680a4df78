using NewClientWpf.Data;
using System.Runtime.InteropServices;

namespace NewClientWpf.Modules.Device.Model.OfflineUpgrade
{
    /// <summary>
    /// A device's offline upgrade task as the task query reports it: the task, then the uploaded
    /// file it names.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TaskAndFile
    {
        public GPSDevOflTask_S Task;
        public GPSOflFileInfo_S File;
    }
}
