using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace NewClientWpf
{
    /// <summary>
    /// Writes a minidump of this process (dbghelp's MiniDumpWriteDump) when an unhandled exception
    /// reaches the application domain.
    /// </summary>
    public static class MiniDump
    {
        private const int MiniDumpNormal = 0;

        [DllImport("dbghelp.dll", SetLastError = true)]
        private static extern bool MiniDumpWriteDump(IntPtr hProcess, int processId, SafeHandle hFile, int dumpType,
            IntPtr exceptionParam, IntPtr userStreamParam, IntPtr callbackParam);

        /// <summary>Writes the dump to the file; false when it could not be written.</summary>
        public static bool Write(string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
            {
                var process = Process.GetCurrentProcess();
                return MiniDumpWriteDump(process.Handle, process.Id, stream.SafeFileHandle, MiniDumpNormal,
                    IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            }
        }
    }
}
