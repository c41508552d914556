using System;

using System.Runtime.InteropServices;

using MindFusion.Drawing;
using System.Windows.Forms;

// Structure used to retreive the file info
public struct SHFILEINFO
{
    public IntPtr hIcon;
    public IntPtr iIcon;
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
