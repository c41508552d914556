/*
 * Edits a whole multi-item selection at once. Each property setter applies one value to every
 * matching item in the held collection. Note properties touch only ShapeNodes, Color and ArrowHead
 * touch only DiagramLinks, and other items are skipped. All getters return null, so every field
 * starts blank and never shows current values; only assigning a value has an effect. Nullable
 * types allow that blank state, and assigning null changes nothing.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using MindFusion.Diagramming;

namespace InfoGraphX
{
    class ProxySelectedNotesAndLinks
    {
        /// <summary>
        /// The collection given to the constructor; it is walked each time a setter runs, so
        /// whatever items it holds then are the ones changed.
        /// </summary>
        private MindFusion.Diagramming.DiagramItemCollection selectedItems;
        public ProxySelectedNotesAndLinks(MindFusion.Diagramming.DiagramItemCollection _selectedItems)
        {
            selectedItems = _selectedItems;
        }
        /// <summary>
        /// Frame colour goes through UtilNotes.SetNoteFrameColor rather than a ShapeNode property;
        /// for a null value the loop runs but changes nothing.
        /// </summary>
        [Category("+"),
        Editor(typeof(System.Drawing.Design.ColorEditor), typeof(UITypeEditor))]
        public Color? NoteFrameColor
        {
            get
            {
                return null;
            }
            set
            {
                foreach (var item in selectedItems)
                {

                    if (item is ShapeNode && value != null)
                    {
                        UtilNotes.SetNoteFrameColor((ShapeNode)item, (Color)value);
                    }
                }
            }
        }
        /// <summary>
        /// Font has no nullable wrapper because it is a reference type; null still means no change.
        /// </summary>
        [Category("Notes")]
        public Font Font
        {
            get
            {
                return null;
            }
            set
            {
                foreach (var item in selectedItems)
                {

                    if (item is ShapeNode && value != null)
                    {
                        ShapeNode selectedNote = (ShapeNode)item;
                        selectedNote.Font = value;
                    }
                }
            }
        }
        /// <summary>
        /// The frame width is passed as a whole number to UtilNotes.SetNoteFrameThickness for each
        /// note.
        /// </summary>
        [Category("Notes")]
        public int? FrameWidth
        {
            get
            {
                return null;
            }
            set
            {
                foreach (var item in selectedItems)
                {

                    if (item is ShapeNode && value != null)
                    {
                        UtilNotes.SetNoteFrameThickness((ShapeNode)item, (int)value);
                    }
                }
            }
        }
        [Category("+"),
        TypeConverter(typeof(StringListConverter))]
        public string NoteShape
        {
            get
            {
                return null;
            }
            set
            {
                // Null or empty text is ignored. Any other string is passed to Shape.FromId for
                // each note, so it must be a shape id.
                if (value != null && value != "")
                {
                    foreach (var item in selectedItems)
                    {

                        if (item is ShapeNode)
                        {
                            ShapeNode selectedNote = (ShapeNode)item;
                            selectedNote.Shape = Shape.FromId(value);
                        }
                    }
                }
            }
        }
        [Category("Notes"),
        Editor(typeof(System.Drawing.Design.ColorEditor), typeof(UITypeEditor))]
        public Color? TextColor
        {
            get
            {
                return null;
            }
            set
            {
                foreach (var item in selectedItems)
                {

                    if (item is ShapeNode && value != null)
                    {
                        ShapeNode selectedNote = (ShapeNode)item;
                        selectedNote.TextColor = (Color)value;
                    }
                }
            }
        }

        /// <summary>
        /// Fill colour goes through UtilNotes.SetNoteFillColor rather than being set on the node
        /// directly.
        /// </summary>
        [Category("Notes"),
        Editor(typeof(System.Drawing.Design.ColorEditor), typeof(UITypeEditor))]
        public Color? FillColor
        {
            get
            {
                return null;
            }
            set
            {
                foreach (var item in selectedItems)
                {

                    if (item is ShapeNode && value != null)
                    {
                        ShapeNode selectedNote = (ShapeNode)item;
                        UtilNotes.SetNoteFillColor(selectedNote, (Color)value);
                    }
                }
            }
        }

        /// <summary>
        /// Width and Height are applied one axis at a time through UtilNotes, so setting one leaves
        /// the other dimension of each note unchanged.
        /// </summary>
        [Category("Notes")]
        public int? Width
        {
            get
            {
                return null;
            }
            set
            {
                if (value != null)
                {
                    foreach (var item in selectedItems)
                    {

                        if (item is ShapeNode)
                        {
                            ShapeNode selectedNote = (ShapeNode)item;
                            UtilNotes.SetNoteWidth(selectedNote, (int)value);
                        }
                    }
                }
            }
        }

        [Category("Notes")]
        public int? Height
        {
            get
            {
                return null;
            }
            set
            {
                if (value != null)
                {
                    foreach (var item in selectedItems)
                    {

                        if (item is ShapeNode)
                        {
                            ShapeNode selectedNote = (ShapeNode)item;
                            UtilNotes.SetNoteHeight(selectedNote, (int)value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This colour applies only to links, through UtilLinks; notes get colours from
        /// NoteFrameColor, TextColor and FillColor.
        /// </summary>
        [Category("Links"),
        Editor(typeof(System.Drawing.Design.ColorEditor), typeof(UITypeEditor))]
        public Color? Color
        {
            get 
            {
                return null;
            }
            set 
            {
                if (value != null)
                {
                    foreach (var item in selectedItems)
                    {

                        if (item is DiagramLink)
                        {
                            DiagramLink selectedLink = (DiagramLink)item;
                            UtilLinks.SetLinkColor(selectedLink, (Color)value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The trimming mode is applied to each note's text through UtilNotes.SetNoteTextTrimming.
        /// </summary>
        [Category("Notes")]
        public StringTrimming? TextTrim
        {
            get
            {
                return null;
            }
            set
            {
                if (value != null)
                {
                    foreach (var item in selectedItems)
                    {

                        if (item is ShapeNode)
                        {
                            ShapeNode selectedNote = (ShapeNode)item;
                            UtilNotes.SetNoteTextTrimming(selectedNote, (StringTrimming)value);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sets HeadShape directly on each selected link; notes in the selection are untouched.
        /// </summary>
        [Category("Links")]
        public ArrowHead? ArrowHead
        {
            get
            {
                return null;
            }
            set
            {
                if (value != null)
                {
                    foreach (var item in selectedItems)
                    {

                        if (item is DiagramLink)
                        {
                            DiagramLink selectedLink = (DiagramLink)item;
                            selectedLink.HeadShape = (ArrowHead)value;
                        }
                    }
                }
            }
        }
    }
}
