/*
 * Sequential Ansi layout, so the SHGetFileInfo import must also use the Ansi character set. The
 * two strings are inline buffers of 260 and 80 characters, as in the Win32 declaration.
 */
using System;
using System.Runtime.InteropServices;

namespace HelperClasses
{
    /// <summary>
    /// The Win32 SHFILEINFO structure that SHGetFileInfo fills.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }
}
