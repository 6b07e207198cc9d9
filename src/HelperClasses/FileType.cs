using System;
using System.Runtime.InteropServices;

namespace HelperClasses
{
    /// <summary>
    /// This class returns the type of the passed file
    /// </summary>
    /// <example>
    /// <code>
    /// FileType fileType = new FileType();
    /// String type=fileType.GetFileType(filePath);
    /// </code>
    /// </example>
    public class FileType
    {
        /// <summary>
        /// Returns the type of the file
        /// </summary>
        public string GetFileType(string filePath)
        {
            try
            {
                SHFILEINFO shinfo = new SHFILEINFO();
                // SHGetFileInfo fills the struct by size, so the size passed must match the
                // marshalled SHFILEINFO layout. With only SHGFI_TYPENAME set, the path does not
                // have to exist, which is why broken links still get a type.
                Win32.SHGetFileInfo(filePath, 0, ref shinfo, (uint)Marshal.SizeOf(shinfo), Win32.SHGFI_TYPENAME);
                // szTypeName comes back padded from the fixed-length buffer, so it is trimmed
                // before it is returned.
                return shinfo.szTypeName.Trim();
            }
            catch
            {
                throw;
            }
        }
    }

    #region Win32
    /// <summary>
    /// Thin P/Invoke wrapper over shell32. The flag values are combined bitwise in uFlags, and
    /// SHGFI_LARGEICON is zero, so it is the default when SHGFI_SMALLICON is absent.
    /// </summary>
    internal class Win32
    {
        public const uint SHGFI_DISPLAYNAME = 0x000000200;
        public const uint SHGFI_TYPENAME = 0x00000400;
        public const uint SHGFI_ICON = 0x000000100;
        public const uint SHGFI_LARGEICON = 0x000000000;
        public const uint SHGFI_SMALLICON = 0x000000001;

        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo")]
        public extern static IntPtr SHGetFileInfo(string pszPath,
                    uint dwFileAttributes,
                    ref SHFILEINFO psfi,
                    uint cbSizeFileInfo,
                    uint uFlags);
    }
    #endregion

}
