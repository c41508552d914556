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
  /// UtilContainer - container functions
  /// </summary>
  public static class UtilContainer
  {
    /// <summary>
    /// Width is overwritten from the notes default on every call; height stays at 64.
    /// </summary>
    static float defaultWidth = 256;
    static float defaultHeight = 64;

    /// <summary>
    /// Create a new ContainerNode
    /// </summary>
    public static MindFusion.Diagramming.ContainerNode NewBox(float x, float y, Diagram datagram)
    {
      // use set values
      defaultWidth = UtilNotes.GetDefaultWidth();

      var factory = datagram.Factory;

      ContainerNode node = factory.CreateContainerNode(x, y, defaultWidth, defaultHeight);

      // The new box is selected so it can be edited immediately.
      node.Selected = true;
      node.EnabledHandles = AdjustmentHandles.All;

      // MinimumSize equals the creation size, so auto-shrink never makes the box smaller than it
      // started.
      node.AutoShrink = true;
      node.MinimumSize = new SizeF(defaultWidth, defaultHeight);

      node.CaptionHeight = 24;
      node.Margin = 8;
      // LaunchIconURL reads HyperLink.Length, so a box starts with an empty link, as notes do.
      node.HyperLink = "";

      return node;
    }
  }
}
