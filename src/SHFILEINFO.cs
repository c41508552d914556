using System.Runtime.InteropServices; // for DllImport
using System.Windows.Forms;
using System.IO; // Directory
using System.Diagnostics; // Process
