/*
 * Forwards each menu command to one helper: undo and redo go to the UndoManager of the diagram
 * fetched from Project.GetView() at call time, clipboard commands to UtilClipboard, and select-all
 * to UtilDatagram.
 */
using System.Windows.Forms;

using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using MindFusion.Drawing;

namespace InfoGraphX
{
  public static class UtilMenu
  {
    public static void menuSettings()
    {
      UISettings uiSettings = new UISettings();
      // Show is modeless, so each call opens another settings window.
      uiSettings.Show();
    }

    public static void menuUndo()
    {
      DiagramView view = Project.GetView();
      Diagram datagram = view.Diagram;

      datagram.UndoManager.Undo();
    }

    public static void menuRedo()
    {
      DiagramView view = Project.GetView();
      Diagram datagram = view.Diagram;

      datagram.UndoManager.Redo();
    }

    public static void menuCut()
    {
      UtilClipboard.Cut();
    }

    public static void menuCopy()
    {
      UtilClipboard.Copy();
    }

    public static void menuPaste()
    {
      UtilClipboard.Paste();
    }

    public static void menuSelectAll()
    {
      UtilDatagram.SelectAll();
    }
  }
}
