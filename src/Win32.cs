using System;
using System.Runtime.InteropServices; // for DllImport
using System.Windows.Forms;
using System.IO; // Directory
using System.Diagnostics; // Process

// Functions accessible through the Win32 API

class Win32
{
    /// <summary>
    /// Flags are OR-ed into uFlags; large icon is zero, so it is the default when SHGFI_SMALLICON
    /// is absent.
    /// </summary>
    public const uint SHGFI_ICON = 0x000000100; // get icon
    public const uint SHGFI_LARGEICON = 0x000000000; // get large icon
    public const uint SHGFI_SMALLICON = 0x000000001; // get small icon

    /// <summary>
    /// SHGetFileInfo fills the passed SHFILEINFO in place; with SHGFI_ICON the icon handle in it
    /// must be released by the caller.
    /// </summary>
    [DllImport("shell32.dll")]
    public static extern IntPtr SHGetFileInfo(
        string pszPath, uint dwFileAttributes,
        ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);
}
