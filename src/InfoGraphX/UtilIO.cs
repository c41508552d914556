using System;
using System.Runtime.InteropServices; // for DllImport
using System.Drawing;
using System.Windows.Forms;
using System.IO; // Directory
using System.Diagnostics; // Process

using MindFusion.Diagramming.WinForms;
using MindFusion.Diagramming;
using MindFusion.Drawing; // ImageAlign

namespace InfoGraphX
{
  /// <summary>
  /// Static IO helpers; InitIO must run before any dialog-based method, since the dialog fields
  /// start null.
  /// </summary>
  class UtilIO
  {
    /// <summary>
    /// Dialogs for opening and saving project files
    /// </summary>
    static OpenFileDialog openDlg = null;
    static SaveFileDialog saveDlg = null;
    /// <summary>
    /// Dialog for saving picture export
    /// </summary>
    static SaveFileDialog picDlg = null;

    /// <summary>
    /// Obtains references to 3 dialog panels
    /// </summary>
    /// <param name="openFileDialog">Load dialog</param>
    /// <param name="saveFileDialog">Save IGX file dialog</param>
    /// <param name="savePicDialog">Save image dialog</param>
    public static void InitIO(OpenFileDialog openFileDialog, SaveFileDialog saveFileDialog,
      SaveFileDialog savePicDialog)
    {
      openDlg = openFileDialog;
      saveDlg = saveFileDialog;
      picDlg = savePicDialog;
    }

    /// <summary>
    /// Save project data
    /// </summary>
    public static bool Save()
    {
      bool rs = false;

      if (Project.IsKnown() == true)
      {
        string fileName = Project.ReadFileName();
        SaveXML(fileName);
        rs = true;
      }
      else
      {
        rs = SaveAs();
      }

      return rs;
    }

    /// <summary>
    /// Save project data with a file-name prompt
    /// </summary>
    public static bool SaveAs()
    {
      bool rs = false;
      // Default name offered when the project has never been saved.
      string fileName = "Project.igx";

      if (Project.IsKnown() == true)
      {
        fileName = Project.ReadFileName();
      }

      saveDlg.FileName = fileName;

      DialogResult rfile = saveDlg.ShowDialog();
      if (rfile == DialogResult.OK)
      {
        fileName = saveDlg.FileName;
      }
      else
      {
        // Cancel returns false so callers such as a closing handler can tell nothing was written.
        return rs;
      }

      SaveXML(fileName);

      rs = true;
      return rs;
    }

    /// <summary>
    /// Load project from IGX file
    /// </summary>
    public static void Load()
    { // load datagram
      string fileName = "";

      DialogResult rfile = openDlg.ShowDialog();
      if (rfile == DialogResult.OK)
      {
        fileName = openDlg.FileName;
      }
      else
      {
        return;
      }

      LoadXML(fileName);
    }

    /// <summary>
    /// Load project from XML file
    /// </summary>
    /// <param name="fileName">XML file name</param>
    public static void LoadXML(string fileName)
    {
      // The canvas is cleared before loading, so a failed load leaves an empty diagram rather than
      // the previous one.
      UtilDatagram.New();

      DiagramView view = Project.GetView();
      Diagram datagram = view.Diagram;

      try
      {
        datagram.LoadFromXml(fileName);
      }
      catch (Exception)
      {
        // The first exception is dropped on purpose so the file can be retried in the binary
        // format.
        try
        {
          // Fallback for projects that are not XML; only when both loaders fail is the error shown
          // and the file name left unchanged.
          datagram.LoadFromFile(fileName);
        }
        catch (Exception ex2)
        {
          MessageBox.Show(ex2.Message);
          return;
        }
      }

      Project.SetFileName(fileName);

      // reconnect proxy object for Diagram
      UtilGrid.AttachProxies();
    }

    /// <summary>
    /// Load project from binary file
    /// </summary>
    /// <param name="fileName">BIN file name</param>
    public static void LoadBin(string fileName)
    {
      UtilDatagram.New();

      DiagramView view = Project.GetView();
      Diagram datagram = view.Diagram;

      datagram.LoadFromFile(fileName);

      Project.SetFileName(fileName);

      // reconnect proxy object for Diagram
      UtilGrid.AttachProxies();
    }

    /// <summary>
    /// Save project in XML file format
    /// </summary>
    static void SaveXML(string fileName)
    {
      DiagramView view = Project.GetView();
      Diagram datagram = view.Diagram;

      datagram.SaveToXml(fileName);
      Project.SetFileName(fileName);
    }

    /// <summary>
    /// Save project in silence
    /// </summary>
    public static void QuickSave()
    {
      // Does nothing for an unsaved project, so it never prompts.
      if (Project.IsKnown() == true)
      {
        string fileName = Project.ReadFileName();

        DiagramView view = Project.GetView();
        Diagram datagram = view.Diagram;

        datagram.SaveToXml(fileName);
      }
    }

    /// <summary>
    /// Provide file name for saving the project
    /// </summary>
    public static void Save(FormClosingEventArgs e)
    {
      //showing save dialog
      string fileName = "";

      DialogResult rfile = saveDlg.ShowDialog();
      if (rfile == DialogResult.OK)
      {
        fileName = saveDlg.FileName;
      }
      else if (rfile == DialogResult.Cancel)
      {
        // Cancel aborts the window close; any other non-OK result falls through and saves to an
        // empty file name.
        e.Cancel = true;
        return;
      }

      SaveXML(fileName);
    }

    /// <summary>
    /// Split full file path and return file name
    /// </summary>
    public static string SplitFileName(string filePath)
    {
      // Only backslash separators are recognised; a path without one returns the whole string.
      string[] parts = filePath.Split('\\');

      return parts[parts.Length - 1];
    }

    /// <summary>
    /// Split path string and return folder name string
    /// </summary>
    public static string GetFolderName(string filePath)
    {
      string[] parts = filePath.Split('\\');

      string folderName = "";
      // Each part keeps its separator, e.g. "C:\a\b.igx" gives "C:\a\".
      for (int k = 0; k < parts.Length - 1; k++)
      {
        folderName += parts[k] + "\\";
      }

      return folderName;
    }

    /// <summary>
    /// Open link in Web browser
    /// </summary>
    public static void LaunchURL(string url)
    {
      try // open browser to reguested URL page
      {
        // Strings of length 0 or 1 are ignored; Process.Start hands the rest to the shell's
        // default handler.
        if (url.Length > 1)
        {
          Process.Start(url);
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }

    /// <summary>
    /// Save image as PNG file
    /// </summary>
    /// <param name="fileName">Output file</param>
    static void SavePNG(string fileName)
    {
      DiagramView view = Project.GetView();
      Diagram datagram = view.Diagram;

      // Clearing the selection keeps selection handles out of the exported image.
      datagram.Selection.Clear();

      using (var img = datagram.CreateImage())
      {
        img.Save(fileName, System.Drawing.Imaging.ImageFormat.Png);
      }
    }

    /// <summary>
    /// Export image in PNG format
    /// </summary>
    public static void SavePic()
    {
      DialogResult rfile = picDlg.ShowDialog();
      if (rfile == DialogResult.OK)
      {
        SavePNG(picDlg.FileName);
      }
    }

    /// <summary>
    /// Get icon for a given file name
    /// </summary>
    public static System.Drawing.Icon GetIcon(string fileName)
    {
      SHFILEINFO info = new SHFILEINFO();

      // On failure info.hIcon stays zero, and the file gets the application icon.
      Win32.SHGetFileInfo(fileName, 0,
            ref info, (uint)Marshal.SizeOf(info),
            Win32.SHGFI_ICON | Win32.SHGFI_LARGEICON);
      if (info.hIcon == IntPtr.Zero)
        return SystemIcons.Application;

      // get a GDI object from the HICON
      return Icon.FromHandle(info.hIcon);
    }
  }
}
