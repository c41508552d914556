/*
 * Creates notes and boxes on a Diagram and reads or writes defaults for notes and for the diagram.
 * Default width, height, image alignment, fill, frame colour and frame thickness live in static
 * fields, and NewNote copies them onto each new ShapeNode through ApplyProperties. Default shape,
 * text, text alignment and trimming are instead read from and written to the Diagram of
 * Project.GetView() at the time of each call. Per-note getters and setters change single notes,
 * and the link launchers pass a node's HyperLink, or that of a node grouped with it, to
 * Process.Start.
 */
using System;
using MindFusion.Diagramming;
using System.Drawing;
using MindFusion.Drawing;

namespace InfoGraphX
{
class UtilNotes
    {
        /// <summary>
        /// SetDefaultSize changes this and defaultHeight and also reloads the note grid, while
        /// SetDefaultWidth and SetDefaultHeight change only their own field.
        /// </summary>
        private static float defaultWidth = 128;
        private static float defaultHeight = 40;
        /// <summary>
        /// This field has no initialiser, so it holds the enum's default value until
        /// SetDefaultImageAlignment is called.
        /// </summary>
        private static ImageAlign imageAlignment;
        private static System.Drawing.Color fillColor = System.Drawing.Color.Transparent;
        private static System.Drawing.Color frameColor = System.Drawing.Color.Navy;
        private static int frameThickness = 2;

        public static float GetDefaultWidth()
        {
            return defaultWidth;
        }

        public static float GetDefaultHeight()
        {
            return defaultHeight;
        }

        public static void SetDefaultWidth(float _width)
        {
            defaultWidth = _width;
        }

        public static void SetDefaultHeight(float _height)
        {
            defaultHeight = _height;
        }

        public static ShapeNode NewNote(float x, float y, Diagram datagram)
        {
            // The size is read from the static defaults when the call runs, so a later change to
            // them affects only notes created afterwards.
            ShapeNode note = datagram.Factory.CreateShapeNode(x, y, defaultWidth, defaultHeight);
            ApplyProperties(note);
            note.Selected = true;
            return note;
        }

        public static ContainerNode NewBox(float x, float y, Diagram datagram)
         {
             // Boxes are 16 wider and twice as tall as a note, e.g. defaults 128 x 40 give 144 x
             // 80. They skip ApplyProperties, so they get no default fill or frame, and only the
             // empty HyperLink that LaunchIconURL reads.
             ContainerNode note = datagram.Factory.CreateContainerNode(x, y, defaultWidth + 16, defaultHeight * 2);
            note.HyperLink = "";
            note.Selected = true;
            note.EnabledHandles = AdjustmentHandles.All;
            
            return note;
        }
        
        /// <summary>
        /// Each pen setter builds a new Pen and keeps the other half of the old one. Colour is set
        /// with the existing width, and thickness is then set with the new colour, which leaves a
        /// pen of frameColor and frameThickness. Tag and HyperLink start as empty strings, which
        /// the launchers' Length &gt; 1 test skips.
        /// </summary>
        private static void ApplyProperties(ShapeNode note)
        {
			note.PolygonalTextLayout = true;
            note.EnableStyledText = true;
            note.RotateImage = true;
            note.Tag = "";
            note.HyperLink = "";
			note.ImageAlign = imageAlignment;
            SetNoteFillColor(note, fillColor);
            SetNoteFrameColor(note, frameColor);
            SetNoteFrameThickness(note, frameThickness);
            
        }

        public static void SetDefaultSize(float width, float height)
        {
            defaultWidth = width;
            defaultHeight = height;
            UtilGrid.ReloadNoteGrid();
        }

        public static ShapeNode GetSelectedNote()
        {
            MindFusion.Diagramming.WinForms.DiagramView view = Project.GetView();
            Diagram datagram = view.Diagram;

            //compare if there is only one selected item
            if (datagram.Selection.Nodes.Count == 1 && datagram.Selection.Nodes[0] is ShapeNode)
            {
               return (ShapeNode)datagram.Selection.Nodes[0];
            }

            // Null covers no selection, several selected nodes, and a single selected node that is
            // not a ShapeNode.
            return null;
        }

        public static DiagramNodeCollection GetSelectedNotes()
        {
            MindFusion.Diagramming.WinForms.DiagramView view = Project.GetView();
            Diagram datagram = view.Diagram;
            // The collection can hold nodes of any kind, not only ShapeNodes.
            return datagram.Selection.Nodes; 
        }
        //getting the height of note
        public static int GetNoteHeight(ShapeNode note)
        {
            // The cast truncates toward zero, so 40.9 gives 40; GetNoteWidth does the same.
            return (int)note.Bounds.Height;
        }

        //setting the height of note
        public static void SetNoteHeight(ShapeNode note, float height)
        {
            RectangleF oldSize = note.Bounds;
            // X, Y and width are kept, so the top-left corner stays fixed while the height
            // changes.
            note.Bounds = new RectangleF(oldSize.X, oldSize.Y, oldSize.Width, height);
        }

        //getting the width of note
        public static int GetNoteWidth(ShapeNode note)
        {
            return (int)note.Bounds.Width;
        }

        //setting the width of note
        public static void SetNoteWidth(ShapeNode note, float width)
        {
            RectangleF oldSize = note.Bounds;
            note.Bounds = new RectangleF(oldSize.X, oldSize.Y, width, oldSize.Height);
        }

        public static System.Drawing.Color GetNoteFrameColor(ShapeNode note)
        {
            return note.Pen.Color;

            
        }

        public static void SetNoteFrameColor(ShapeNode note, System.Drawing.Color color)
        {
            // The width is carried over, and the colour changes by replacing the whole Pen.
            float oldWidth = note.Pen.Width;
            MindFusion.Drawing.Pen mpen = new MindFusion.Drawing.Pen(color, oldWidth);
            note.Pen = mpen;
            
        }

        public static System.Drawing.Color GetNoteFillColor(ShapeNode note)
        {
            // Expects a SolidBrush, as ApplyProperties and SetNoteFillColor set it; any other
            // brush type makes this cast throw InvalidCastException.
            MindFusion.Drawing.SolidBrush brush = (MindFusion.Drawing.SolidBrush)note.Brush;
            return brush.Color;
        }

        public static void SetNoteFillColor(ShapeNode note, System.Drawing.Color color)
        {
            note.Brush = new MindFusion.Drawing.SolidBrush(color);
        }

        public static int GetNoteFrameThickness(ShapeNode note)
        {
            // Truncated to int, so a pen width of 2.5 reads back as 2.
            return (int)note.Pen.Width;
        }

        public static void SetNoteFrameThickness(ShapeNode note, int thickness)
        {
            
            System.Drawing.Color oldColor = note.Pen.Color;
            MindFusion.Drawing.Pen mpen = new MindFusion.Drawing.Pen(oldColor, thickness);
            note.Pen = mpen;

        }

        public static string GetDefaultShape()
        {
            // This and the shape, text alignment, text and trimming accessors below act on the
            // Diagram of the current view, not on static fields, so they follow whichever diagram
            // Project.GetView() returns at the call.
            MindFusion.Diagramming.WinForms.DiagramView view = Project.GetView();
            Diagram datagram = view.Diagram;
            return datagram.DefaultShape.Id;
        }

        public static void SetDefaultShape(string id)
        {
            MindFusion.Diagramming.WinForms.DiagramView view = Project.GetView();
            Diagram datagram = view.Diagram;
            datagram.DefaultShape = MindFusion.Diagramming.Shape.FromId(id);
        }

        public static System.Drawing.StringAlignment GetDefaultTextAlignmentVertical()
        {
            MindFusion.Diagramming.WinForms.DiagramView view = Project.GetView();
            Diagram datagram = view.Diagram;
            return datagram.TextFormat.LineAlignment;
        }

        public static void SetDefaultTextAlignmentVertical(System.Drawing.StringAlignment newAlign)
        {
            MindFusion.Diagramming.WinForms.DiagramView view = Project.GetView();
            Diagram datagram = view.Diagram;
            datagram.TextFormat.LineAlignment = newAlign;
        }

        public static System.Drawing.StringAlignment GetDefaultTextAlignmentHorizontal()
        {
            MindFusion.Diagramming.WinForms.DiagramView view = Project.GetView();
            Diagram datagram = view.Diagram;
            return datagram.TextFormat.Alignment;
        }

        public static void SetDefaultTextAlignmentHorizontal(System.Drawing.StringAlignment newAlign)
        {
            MindFusion.Diagramming.WinForms.DiagramView view = Project.GetView();
            Diagram datagram = view.Diagram;
            datagram.TextFormat.Alignment = newAlign;
        }

	    public static ImageAlign GetDefaultImageAlignment()
	    {
	        return imageAlignment;
	    }

	    public static void SetDefaultImageAlignment(ImageAlign newAlign)
	    {
	        imageAlignment = newAlign;
	    }
        public static System.Drawing.Color GetDefaultFillColor()
	    {
	        return fillColor;
	    }

        public static void SetDefaultFillColor(System.Drawing.Color newFillColor)
	    {
	        fillColor = newFillColor;
	    }

        public static System.Drawing.Color GetDefaultFrameColor()
	    {
	        return frameColor;
	    }

		public static void SetDefaultFrameColor(System.Drawing.Color newFrameColor)
	    {
	        frameColor = newFrameColor;
        }

	    public static int GetDefaultFrameThickness()
	    {
	        return frameThickness;
	    }

	    public static void SetDefaultFrameThickness(int newFrameThickness)
	    {
	        frameThickness = newFrameThickness;
	    }

        public static string GetDefaultText()
        {
            MindFusion.Diagramming.WinForms.DiagramView view = Project.GetView();
            Diagram datagram = view.Diagram;

            return datagram.ShapeText;
        }

        public static void SetDefaultText(string text)
        {
            MindFusion.Diagramming.WinForms.DiagramView view = Project.GetView();
            Diagram datagram = view.Diagram;

            datagram.ShapeText = text;
        }

        public static System.Drawing.StringTrimming GetDefaultTrimming()
        {
            MindFusion.Diagramming.WinForms.DiagramView view = Project.GetView();
            Diagram datagram = view.Diagram;

            System.Drawing.StringFormat format = datagram.TextFormat;
            return format.Trimming;
        }

        public static void SetDefaultTrimming(System.Drawing.StringTrimming trimming)
        {
            MindFusion.Diagramming.WinForms.DiagramView view = Project.GetView();
            Diagram datagram = view.Diagram;

            System.Drawing.StringFormat format = datagram.TextFormat;
            // Sets Trimming on the StringFormat object that TextFormat returns, rather than
            // assigning a format back to the diagram.
            format.Trimming = trimming;
        }

        public static System.Drawing.StringTrimming GetNoteTextTrimming(ShapeNode note)
        {
            return note.TextFormat.Trimming;
        }

        public static void SetNoteTextTrimming(ShapeNode note, System.Drawing.StringTrimming trimming){
            note.TextFormat.Trimming = trimming;
        }

        public static void ShowNoteEditor(ShapeNode note)
        {
            UINoteEditor editor = new UINoteEditor(note);
            // Show is modeless, so this returns at once, and each call opens another editor.
            editor.Show();
        }




        private static void OpenHyperLink(string link)
        {
            Uri uri;
            // Only absolute http or https addresses are opened. A relative path, a link with no
            // scheme, or another scheme such as file or mailto is ignored without a message.
            if (Uri.TryCreate(link, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                // Exceptions from Process.Start reach the callers' catch blocks, which show their
                // message in a MessageBox.
                System.Diagnostics.Process.Start(uri.AbsoluteUri);
            }
        }

        public static void LaunchURL(DiagramNode note)
        {
            try
            {
                // Length > 1 skips empty links and one-character links; a null HyperLink throws
                // inside the try, and its message is shown.
                if (note.HyperLink.Length > 1)
                {
                    OpenHyperLink(note.HyperLink);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Looks for a link across a group that has exactly one attached node, and does nothing for
        /// any other count. A note that has a MasterGroup never reaches the SubordinateGroup
        /// branch.
        /// </summary>
        public static void LaunchIconURL(DiagramNode note)
        {
            //check if the type of note is a masternode, if found launch the url
            if (note.MasterGroup != null && note.MasterGroup.AttachedNodes.Count == 1)
            {
                // With one attached node this loop runs once. If that node's link is longer than
                // one character, it is opened and the method returns before the MainItem fallback.
                foreach (DiagramNode subordinate in note.MasterGroup.AttachedNodes)
                {
                    if (subordinate.HyperLink.Length > 1)
                    {
                        try
                        {
                            OpenHyperLink(subordinate.HyperLink);
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show(ex.Message);
                        }
                        return;
                    }
                }
                //else load the mainnote link
                Group mother = note.MasterGroup;
                // Falls back to the link of the group's MainItem when the attached node has none;
                // a failure to open it is only shown as a message.
                if (mother.MainItem.HyperLink.Length > 1)
                {

                    try
                    {
                        OpenHyperLink(note.MasterGroup.MainItem.HyperLink);
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                    }
                }

                //check if the note is a subordinate, if found then check the master note if the subordinate hyperlink is not found
            } 
            else if (note.MasterGroup == null && note.SubordinateGroup != null && note.SubordinateGroup.AttachedNodes.Count == 1)
            {
                // Mirrors the branch above for a node that has only a SubordinateGroup. It tries
                // the single attached node's link first and then the link of the group's MainItem.
                foreach (DiagramNode mother in note.SubordinateGroup.AttachedNodes)
                {
                    if (mother.HyperLink.Length > 1)
                    {
                        try
                        {
                            OpenHyperLink(mother.HyperLink);
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show(ex.Message);
                        }
                        return;
                    }
                }

                //else load the subordinate note

                Group subordinate = note.SubordinateGroup;
                if (subordinate.MainItem.HyperLink.Length > 1)
                {

                    try
                    {
                        OpenHyperLink(note.SubordinateGroup.MainItem.HyperLink);
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                    }
                }
                
            }
            
        }
    }

}
