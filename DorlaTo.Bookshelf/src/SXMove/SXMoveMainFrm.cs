/*
 * Declares the kernel32 SetProcessWorkingSetSize call used after closing to trim process memory.
 */
using System.Runtime.InteropServices;

namespace DorlaTo.Bookshelf.SXMove
{
    public partial class SXMoveMainFrm
    {
        [DllImport("kernel32.dll")]
        public static extern int SetProcessWorkingSetSize(System.IntPtr process, System.IntPtr minSize, System.IntPtr maxSize);
    }
}
