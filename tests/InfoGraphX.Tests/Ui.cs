using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;

namespace InfoGraphX.Tests
{
    /// <summary>
    /// Starts the program as Program.Main does and hands a user's mouse and keys to the view's
    /// own handling. At zoom 100 and no scroll a screen point is the page point.
    /// </summary>
    static class Ui
    {
        public static MainWindow Start()
        {
            UtilNotes.SetDefaultWidth(128);
            UtilNotes.SetDefaultHeight(40);
            UtilNotes.SetDefaultFillColor(Color.Transparent);
            return new MainWindow();
        }

        public static DiagramView View { get { return Project.GetView(); } }
        public static Diagram Diagram { get { return Project.GetView().Diagram; } }

        public static void Send(Control control, string handler, EventArgs e)
        {
            control.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        public static MouseEventArgs Mouse(float x, float y, int clicks = 1)
        {
            return new MouseEventArgs(MouseButtons.Left, clicks, (int)x, (int)y, 0);
        }

        public static void Click(float x, float y)
        {
            Send(View, "OnMouseDown", Mouse(x, y));
            Send(View, "OnMouseClick", Mouse(x, y));
            Send(View, "OnMouseUp", Mouse(x, y));
        }

        public static void Drag(float x, float y, float toX, float toY)
        {
            Send(View, "OnMouseDown", Mouse(x, y));
            Send(View, "OnMouseMove", Mouse((x + toX) / 2, (y + toY) / 2));
            Send(View, "OnMouseMove", Mouse(toX, toY));
            Send(View, "OnMouseUp", Mouse(toX, toY));
        }

        public static void Key(Keys keys)
        {
            Send(View, "OnKeyDown", new KeyEventArgs(keys));
        }

        public static ShapeNode Note(float x, float y)
        {
            return UtilNotes.NewNote(x, y, Diagram);
        }

        /// <summary>
        /// Two unselected notes and a link drawn from one to the other, its middle at (222, 128).
        /// </summary>
        public static void TwoLinkedNotes()
        {
            Note(16, 16);
            Note(300, 200);
            Diagram.Selection.Clear();
            Drag(80, 36, 360, 220);
        }

        public static object SelectedGrid { get { return Project.GetMainWindow().gridSelected.SelectedObject; } }
    }
}
