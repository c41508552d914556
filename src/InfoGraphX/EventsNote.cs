/*
 * Handlers for node events on the diagram. They keep the side bar's Selected grid in step with the
 * selection and open the note editor on a double click.
 */
using MindFusion.Diagramming;

namespace InfoGraphX
{
    class EventsNote
    {
        public static void NoteSelected(object sender, NodeEventArgs e)
        {
            UtilMultiSelect.MultiSelect();
        }

        /// <summary>
        /// The Selected grid keeps what stays selected, and is emptied when nothing does.
        /// </summary>
        public static void NoteDeselected(object sender, NodeEventArgs e)
        {
            if (UtilDatagram.GetDatagram().Selection.Items.Count > 0)
            {
                UtilMultiSelect.MultiSelect();
                return;
            }
            UtilGrid.DetachSelectedLink();
        }

        public static void SingleClick(object sender, NodeEventArgs e)
        {
            // Only redraws the values of the object the Selected grid already holds; the selection
            // handlers above choose that object.
            UtilGrid.ReloadSelectedGrid();
        }

        public static void DoubleClick(object sender, NodeEventArgs e)
        {
            // Only shape nodes open the editor; any other kind of node ignores the double click.
            if (e.Node is ShapeNode)
            {
                UtilNotes.ShowNoteEditor((ShapeNode)e.Node);
            }
        }
    }
}
