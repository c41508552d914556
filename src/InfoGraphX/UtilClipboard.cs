/*
 * Handles cut, copy and paste for the diagram in Project.GetView(), and keeps a running paste
 * offset in dX and dY so that each paste of one copy is shifted further down by the heights
 * already pasted. Copy seeds dY with the selection's total height, and each diagram paste adds the
 * heights of the pasted nodes. Paste chooses by what the clipboard holds: a bitmap goes into the
 * selected shape nodes, text goes into one selected shape node, and anything else is pasted as
 * diagram items.
 */
using System;

using System.Drawing;
using System.Windows.Forms;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;

using System.Resources;

namespace InfoGraphX
{
    class UtilClipboard
    {

        /// <summary>
        /// The offset handed to PasteFromClipboard; this class only ever sets dX to 0, so
        /// successive pastes move vertically only.
        /// </summary>
        private static int dX = 0;
        private static int dY = 0;

        public static void Cut()
        {
            dX = 0;
            dY = 0;
            DiagramView view = Project.GetView();
            view.CutToClipboard(true, true);
        }

        public static void Copy()
        {
            dX = 0;
            dY = 0;
            DiagramView view = Project.GetView();
            //measure position of next map
            foreach (DiagramNode note in view.Diagram.Selection.Nodes)
            {
                // Heights add up, e.g. notes of 40 and 80 give dY = 120.
                dY += (int)note.Bounds.Height;
            }


            view.CopyToClipboard(true, true);
        }

        public static void Paste()
        {
            DiagramView view = Project.GetView();
            Diagram datagram = view.Diagram;

            IDataObject data = Clipboard.GetDataObject();
            // Mono gives no data object while the clipboard is empty: nothing to paste.
            if (data == null)
                return;

            //pastes the picture over the node
            if (data.GetDataPresent(DataFormats.Bitmap)
                && datagram.Selection.Nodes.Count > 0)
            {
                // A bitmap takes priority over text, but only when something is selected; a bitmap
                // with no selection falls through to the text check and then to the diagram paste.
                Image image = (System.Drawing.Image) data.GetData(DataFormats.Bitmap, true);
                for (int i = 0; i < datagram.Selection.Nodes.Count; i++)
                {
                    if (datagram.Selection.Nodes[i] is ShapeNode)
                    {
                        MindFusion.Diagramming.ShapeNode note = (MindFusion.Diagramming.ShapeNode)datagram.Selection.Nodes[i];
                        note.Image = image;
                        note.ImageAlign = MindFusion.Drawing.ImageAlign.Center;
                        note.ResizeToFitImage();

                        //resize to fit grid
                        float width = note.Bounds.Width + 8 - (note.Bounds.Width % 8);
                        // As with the width, each side is raised to the next multiple of 8, and a
                        // full 8 is added when it already is one: 100 becomes 104, and 96 becomes
                        // 104 too.
                        float height = note.Bounds.Height + 8 - (note.Bounds.Height % 8);
                        note.Resize(width, height);
                    }

                }
                return;

                
            } else if (data.GetDataPresent(DataFormats.Text))
            {
                // Text on the clipboard ends Paste here even when PasteText changes nothing, so no
                // diagram paste follows.
                PasteText();
                return;
            }


            // E.g. after copying one 40-high note, the first paste is offset by 40 and dY becomes
            // 80, so the next paste is offset by 80; the loop below reads the selection after the
            // paste.
            view.PasteFromClipboard(dX, dY);

            //reset the font and measure position of next map
            foreach (DiagramNode note in view.Diagram.Selection.Nodes)
            {
                note.Font = note.Font;
                dY += (int)note.Bounds.Height;
            }
            
        }



        /// <summary>
        /// A single-node form of the bitmap branch in Paste: it acts only when exactly one node is
        /// selected and that node is a ShapeNode, and rounds the size to multiples of 8 in the same
        /// way.
        /// </summary>
        private static void PastePicture()
        {
            DiagramView view = Project.GetView();
            Diagram datagram = view.Diagram;

            //check if there is at least one item in the selection
            if (datagram.Selection.Nodes.Count == 1)
            {
                IDataObject data = Clipboard.GetDataObject();
                Image image = (System.Drawing.Image)data.GetData(DataFormats.Bitmap, true);

                if (datagram.Selection.Nodes[0] is ShapeNode)
                {
                    MindFusion.Diagramming.ShapeNode note = (MindFusion.Diagramming.ShapeNode)datagram.Selection.Nodes[0];
                    note.Image = image;
                    note.ImageAlign = MindFusion.Drawing.ImageAlign.Center;
                    note.ResizeToFitImage();

                    //resize to fit grid
                    float width = note.Bounds.Width + 8 - (note.Bounds.Width % 8);
                    float height = note.Bounds.Height + 8 - (note.Bounds.Height % 8);
                    note.Resize(width, height);
                }

            }

        }

        /// <summary>
        /// Replaces the text of the selected node only when exactly one node is selected and it is
        /// a ShapeNode; otherwise the clipboard is never read.
        /// </summary>
        private static void PasteText()
        {
            DiagramView view = Project.GetView();
            Diagram datagram = view.Diagram;
            if (view.Diagram.Selection.Nodes.Count == 1)
            {
                IDataObject data = Clipboard.GetDataObject();
                String text = (String)data.GetData(DataFormats.Text, true);
                if (datagram.Selection.Nodes[0] is ShapeNode)
                {
                    MindFusion.Diagramming.ShapeNode note = (MindFusion.Diagramming.ShapeNode)datagram.Selection.Nodes[0];
                    note.Text = text;
                }
            }
        }
    }
}
