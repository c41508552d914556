using System.Runtime.InteropServices; // for DllImport
using System.Windows.Forms;
using System.IO; // Directory
using System.Diagnostics; // Process
using System;

using MindFusion.Drawing;

// Structure used to retreive the file info
public struct SHFILEINFO
{
    public IntPtr hIcon;
    public int iIcon;
    public uint dwAttributes;

    /// <summary>
    /// The fixed 260 and 80 character sizes set the struct layout for marshalling, so they must not
    /// be changed.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
    public string szDisplayName;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
    public string szTypeName;
};
