/*
 * Sets up a MindFusion DiagramView as the program's drawing surface. Init stores the view in a
 * static field and then applies behavior, appearance, event wiring and an optional theme file, in
 * that order. Most UtilDatagram members read that stored view, so Init must run first. The font
 * and mouse-wheel helpers reach the view through Project.GetView() instead. ProxyLinks holds no
 * state of its own: each property forwards to UtilLinks, so a property grid bound to it reads and
 * writes the shared link settings, while New swaps in a fresh view and diagram.
 */
using System;
using System.Linq;
using System.ComponentModel;

using System.IO;

using System.Drawing;
using MindFusion.Drawing;
using System.Windows.Forms;


using MindFusion.Diagramming.WinForms;
using MindFusion.Diagramming;

namespace InfoGraphX
{
    // Made visual property window proxy for the links dynamic properties.
    // This proxy will be useful for Arrow dynamic centering.

    class ProxyLinks
    {
        public ProxyLinks()
        {

        }

        /* _ARROW_ : <Appearance> section */

        [Category("Appearance")]
        public ArrowHead ArrowHead
        {
            // The getter and setter only forward to UtilLinks, so every ProxyLinks instance shows
            // and changes the same values.
            get { return UtilLinks.GetArrowHead(); }
            set { UtilLinks.SetArrowHead(value); }
        }
        /// <summary>
        /// The Category attribute controls which group a property grid lists the property under.
        /// </summary>
        [Category("Appearance")]
        public int ArrowHeadSize
        {
            get { return UtilLinks.GetArrowHeadSize(); }
            set { UtilLinks.SetArrowHeadSize(value); }
        }
        [Category("Appearance")]
        public int Thickness
        {
            get { return UtilLinks.GetArrowThickness(); }
            set { UtilLinks.SetArrowThickness(value); }
        }
        [Category("Appearance")]
        public bool ArrowAutoCenter
        {
            // The value is kept and read by UtilLinks, so toggling it here affects any other code
            // that reads the same setting.
            get { return UtilLinks.GetArrowDynamic(); }
            set { UtilLinks.SetArrowDynamic(value); }
        }

        /* _LINE_ : <Plus> section */

        [Category("+")]
        public LinkStyle Style
        {
            get { return UtilLinks.GetLinkStyle(); }
            set { UtilLinks.SetLinkStyle(value); }
        }
        /// <summary>
        /// Sections shares the "+" group with Style, so both appear together in the property grid.
        /// </summary>
        [Category("+")]
        public int Sections
        {
            get { return UtilLinks.GetLinkSections(); }
            set { UtilLinks.SetLinkSections(value); }
        }
        /// <summary>
        /// Color sits in the line section of this class but is listed under Appearance in the grid.
        /// </summary>
        [Category("Appearance")]
        public Color Color
        {
            get { return UtilLinks.GetLinkColor(); }
            set { UtilLinks.SetLinkColor(value); }
        }
    }

    // Significant methods for the datagram visual properties.

    public static class UtilDatagram
    {
        // Basic components
        // Colors: Default Rectangle & Links
        static Color coolBlue = Color.FromArgb(70, Color.RoyalBlue);

        // Brushes: Mindfusion Drawing
        static MindFusion.Drawing.Brush blueBrush = new MindFusion.Drawing.SolidBrush(Color.RoyalBlue);
        /// <summary>
        /// These brushes are static and created once, so the same brush instance is given to the
        /// diagram on each DatagramInit call.
        /// </summary>
        static MindFusion.Drawing.Brush whiteBrush = new MindFusion.Drawing.SolidBrush(Color.White);
        /// <summary>
        /// Used as the default shape fill in NoteAppearance, so new rectangles are drawn unfilled
        /// and only their outline shows.
        /// </summary>
        static MindFusion.Drawing.Brush transBrush = new MindFusion.Drawing.SolidBrush(Color.Transparent);

        // Fonts
        static Font defaultFont = new Font("Tahoma", 12, FontStyle.Regular);
        /// <summary>
        /// This smaller font is applied to the view's in-place editor, separate from the 12-point
        /// diagram font.
        /// </summary>
        static Font defaultEditFont = new Font("Tahoma", 9, FontStyle.Regular);

        // Mouse wheel handler
        static MouseEventHandler mouseWheelHandler;

        // Datagram view reference.
        static DiagramView datagramView;
        /// <summary>
        /// The view is stored before DatagramInit runs, because every step of DatagramInit reads
        /// the static field.
        /// </summary>
        public static void Init(DiagramView _datagramView)
        {
            datagramView = _datagramView;
            DatagramInit();
        }
        /// <summary>
        /// Appearance is set before events are wired, and the theme loads last, so anything the
        /// theme file sets is applied after these defaults. Each call adds the event handlers again
        /// with +=, so calling this twice on one view subscribes them twice.
        /// </summary>
        public static void DatagramInit()
        {
            DatagramBehavior();
            DatagramAppearance();
            NoteAppearance();
            LinkAppearance();

            DatagramEvents();
            NoteEvents();
            LinkEvents();

            LoadDefaultTheme();
        }

        /* DatagramBehavior() */

        static void DatagramBehavior()
        {
            Diagram _datagram = datagramView.Diagram;

            // Design behavior lets the user draw and edit nodes and links with the mouse.
            datagramView.Behavior = MindFusion.Diagramming.Behavior.Design;

            datagramView.AllowInplaceEdit = false;
            datagramView.AllowDrop = true;

            _datagram.AllowSelfLoops = false;
            _datagram.DynamicLinks = true;
            _datagram.EnableStyledText = true;

            // Pixel units make the bounds below count in pixels rather than in document units.
            _datagram.MeasureUnit = GraphicsUnit.Pixel;
            // With None the diagram keeps the fixed page size set below, and GetDatagramAutoSize
            // reports false until SetDatagramAutoSize(true) changes it.
            _datagram.AutoResize = AutoResize.None;
            
            // 8.5 x 11 inches
            RectangleF rect = new RectangleF(0, 0, 816, 1056);
            // At 96 pixels per inch, 8.5 × 96 = 816 and 11 × 96 = 1056, which gives a letter-size
            // page.
            _datagram.Bounds = rect;

            datagramView.ControlMouseAction = ControlMouseAction.Select;
            // The Delete key removes whatever is selected, including links.
            datagramView.DelKeyAction = DelKeyAction.DeleteSelection;
            datagramView.MiddleButtonActions = MouseButtonActions.Drag;
            // SelectedOnly means an item must be selected before a drag can move or resize it.
            datagramView.ModificationStart = ModificationStart.SelectedOnly;
            datagramView.RightButtonActions = MouseButtonActions.Modify;
            // Undo is turned on per diagram, so the fresh diagram created in New gets it again
            // through Init.
            _datagram.UndoManager.UndoEnabled = true;
            _datagram.TextFormat.Trimming = StringTrimming.Word;
        }
        static void DatagramAppearance()
        {
            Diagram _datagram = datagramView.Diagram;

            _datagram.BackBrush = whiteBrush;
            _datagram.TextColor = Color.Black;
            _datagram.GridColor = Color.LightBlue;
            _datagram.GridStyle = GridStyle.Lines;
            // Grid cells are 8 by 8 pixels, because MeasureUnit was set to Pixel earlier.
            _datagram.GridSizeX = 8;
            _datagram.GridSizeY = 8;
            _datagram.ShadowsStyle = MindFusion.Diagramming.ShadowsStyle.OneLevel;

            // The default image alignment for notes is kept in UtilNotes rather than on the
            // diagram.
            UtilNotes.SetDefaultImageAlignment(MindFusion.Drawing.ImageAlign.Tile);
            _datagram.ShowAnchors = ShowAnchors.Selected;

            _datagram.Font = defaultFont;
            datagramView.Font = defaultFont;
            datagramView.InplaceEditFont = defaultEditFont;
            // GetHandleSize later casts this value to int, so this 5 reads back as 5.
            _datagram.AdjustmentHandlesSize = 5;
            _datagram.ShapeHandlesStyle = HandlesStyle.EasyMove;
            datagramView.ControlHandlesStyle = HandlesStyle.HatchHandles;
        }
        static void NoteAppearance()
        {
            Diagram _datagram = datagramView.Diagram;

            _datagram.ShapeBrush = transBrush;
            // A new Pen is built on each call, while the fill reuses the shared transparent brush.
            _datagram.ShapePen = new MindFusion.Drawing.Pen(Color.RoyalBlue, 2);
            _datagram.DefaultShape = MindFusion.Diagramming.Shapes.Rectangle;
        }
        static void LinkAppearance()
        {
            Diagram _datagram = datagramView.Diagram;

            _datagram.LinkBrush = whiteBrush;
            // coolBlue is RoyalBlue at alpha 70 out of 255, about 27% opaque, so links draw
            // lighter than node outlines.
            _datagram.LinkPen = new MindFusion.Drawing.Pen(coolBlue, 2);
            _datagram.LinkHeadShape = ArrowHead.Triangle;
            _datagram.LinkHeadShapeSize = 16;
        }

        /* DatagramEvents */

        static void DatagramEvents()
        {
            Diagram _datagram = datagramView.Diagram;

            _datagram.NodeModified += new MindFusion.Diagramming.NodeEventHandler(EventsDatagram.NodeModified);
            _datagram.DoubleClicked += new DiagramEventHandler(EventsDatagram.DoubleClick);
            // This is the same diagram as _datagram, reached through the view.
            datagramView.Diagram.BoundsChanged += new EventHandler(EventsDatagram.SizeChanged);

            _datagram.ContainerChildAdded += new ContainerChildEventHandler(EventsDatagram.ContainerChildAdded);

            // The handler is kept in a static field so SetMouseWheelBehavior can unsubscribe
            // exactly this delegate later.
            mouseWheelHandler = new MouseEventHandler(EventsDatagram.MouseWheel);
            datagramView.MouseWheel += mouseWheelHandler;
            datagramView.KeyDown += new KeyEventHandler(EventsDatagram.KeyDown);
            datagramView.DragEnter += new DragEventHandler(EventsDatagram.DragEnter);
            datagramView.DragDrop += new DragEventHandler(EventsDatagram.DragDrop);

            datagramView.MouseClick += new MouseEventHandler(EventsDatagram.MouseClick);
        }
        static void NoteEvents()
        {
            Diagram _datagram = datagramView.Diagram;

            _datagram.NodeSelected += new MindFusion.Diagramming.NodeEventHandler(EventsNote.NoteSelected);
            _datagram.NodeDeselected += new MindFusion.Diagramming.NodeEventHandler(EventsNote.NoteDeselected);
            _datagram.NodeClicked += new MindFusion.Diagramming.NodeEventHandler(EventsNote.SingleClick);
            _datagram.NodeDoubleClicked += new MindFusion.Diagramming.NodeEventHandler(EventsNote.DoubleClick);
        }
        static void LinkEvents()
        {
            Diagram _datagram = datagramView.Diagram;

            _datagram.LinkSelected += new LinkEventHandler(EventsLink.LinkSelected);
            _datagram.LinkDeselected += new LinkEventHandler(EventsLink.LinkDeselected);
        }

        // Return the datagram view of the opened window.
        public static DiagramView GetDatagramView()
        {
            // Returns null until Init has run.
            return datagramView;
        }

        // Return the datagram (diagram) from within the datagram view (diagram view).
        public static Diagram GetDatagram()
        {
            return GetDatagramView().Diagram;
        }

        /* UTIL NOTES - Node Attributes */

        public static void SetSizeAsDefault()
        {
	        // Only an exact single-node selection is accepted. With none or several selected, the
	        // stored default size stays unchanged.
	        if (GetDatagram().Selection.Nodes.Count == 1)
	        {
		        UtilNotes.SetDefaultSize(GetDatagram().Selection.Nodes[0].Bounds.Width, 
                    GetDatagram().Selection.Nodes[0].Bounds.Height);
	        }
        }
        public static void SetSizeToDefault()
        {
            // Nodes that are not ShapeNodes are skipped and keep their size.
            foreach (DiagramNode _node in GetDatagram().Selection.Nodes)
	        {
		        if (_node is ShapeNode)
		        {
			        ShapeNode _shapeNode = (ShapeNode)_node;
			        _shapeNode.Resize(UtilNotes.GetDefaultWidth(), UtilNotes.GetDefaultHeight());
		        }
	        }
        }

        /* DIAGRAM PREFERENCES */

        public static bool GetDatagramAutoSize()
        {
            Diagram _datagram = datagramView.Diagram;
            // Any mode other than None, such as RightAndDown, counts as auto-size on.
            if (_datagram.AutoResize == AutoResize.None)
                return false;

            return true;
        }
        public static void SetDatagramAutoSize(bool _autoSize)
        {
            Diagram _datagram = datagramView.Diagram;
            if (!_autoSize)
                _datagram.AutoResize = AutoResize.None;
            else
                _datagram.AutoResize = AutoResize.RightAndDown;
        }

        /* DIAGRAM ATTRIBUTES */

        public static float GetDatagramWidth()
        {
            Diagram _datagram = GetDatagram();
            return _datagram.Bounds.Width;
        }
        public static float GetDatagramHeight()
        {
            Diagram _datagram = GetDatagram();
            return _datagram.Bounds.Height;
        }
        public static void SetDatagramWidth(float _width)
        {
            Diagram _datagram = GetDatagram();
            // X, Y and the current height are kept, and only the width changes. For example, a
            // width of 1000 on the default page gives 1000 × 1056.
            RectangleF newRect = new RectangleF(
                _datagram.Bounds.X,
                _datagram.Bounds.Y,
                _width,
                GetDatagramHeight());

            _datagram.Bounds = newRect;
        }
        public static void SetDatagramHeight(float _height)
        {
            Diagram _datagram = GetDatagram();
            RectangleF newRect = new RectangleF(
                _datagram.Bounds.X,
                _datagram.Bounds.Y,
                GetDatagramWidth(),
                _height);

            _datagram.Bounds = newRect;
        }
        public static Color GetBackColor()
        {
            Diagram _datagram = GetDatagram();
            // The cast expects BackBrush to be a SolidBrush. Any other brush type assigned
            // elsewhere makes this cast throw.
            MindFusion.Drawing.SolidBrush _brush = (MindFusion.Drawing.SolidBrush)_datagram.BackBrush;
            return _brush.Color;
        }
        public static void SetBackColor(Color color)
        {
            Diagram _datagram = GetDatagram();
            // A new brush is created on each call rather than changing the shared whiteBrush.
            MindFusion.Drawing.SolidBrush _brush = new MindFusion.Drawing.SolidBrush(color);
            _datagram.BackBrush = _brush;
        }
        public static Image GetBackImage()
        {
            Diagram _datagram = GetDatagram();
            return _datagram.BackgroundImage;
        }
        public static void SetBackImage(Image image)
        {
            Diagram _datagram = GetDatagram();
            _datagram.BackgroundImage = image;
        }
        public static MindFusion.Drawing.ImageAlign GetBackImageAlign()
        {
            Diagram _datagram = GetDatagram();
            return _datagram.BackgroundImageAlign;
        }
        public static void SetBackImageAlign(MindFusion.Drawing.ImageAlign align)
        {
            Diagram _datagram = GetDatagram();
            _datagram.BackgroundImageAlign = align;
        }
        public static int GetHandleSize()
        {
            Diagram _datagram = GetDatagram();
            // AdjustmentHandlesSize is a float, and the cast truncates it, so 5.7 would return 5.
            return (int)_datagram.AdjustmentHandlesSize;
        }
        public static void SetHandleSize(int size)
        {
            Diagram _datagram = GetDatagram();
            _datagram.AdjustmentHandlesSize = size;
        }
        public static Color GetGridColor()
        {
            Diagram _datagram = GetDatagram();
            return _datagram.GridColor;
        }
        public static void SetGridColor(Color color)
        {
            Diagram _datagram = GetDatagram();
            _datagram.GridColor = color;
        }
        public static GridStyle GetGridStyle()
        {
            Diagram _datagram = GetDatagram();
            return _datagram.GridStyle;
        }
        public static void SetGridStyle(GridStyle style)
        {
            Diagram _datagram = GetDatagram();
            _datagram.GridStyle = style;
        }
        public static bool GetGridVisible()
        {
            Diagram _datagram = GetDatagram();
            return _datagram.ShowGrid;
        }
        public static void SetGridVisible(bool toggle)
        {
            Diagram _datagram = GetDatagram();
            _datagram.ShowGrid = toggle;
        }
        public static bool GetNotesExpandable()
        {
            Diagram _datagram = GetDatagram();
            return _datagram.NodesExpandable;
        }
        public static void SetNotesExpandable(bool toggle)
        {
            Diagram _datagram = GetDatagram();
            _datagram.NodesExpandable = toggle;
        }
        public static System.Drawing.Drawing2D.SmoothingMode GetSmoothing()
        {
            return datagramView.SmoothingMode;
        }
        public static void SetSmoothing(System.Drawing.Drawing2D.SmoothingMode mode)
        {
            datagramView.SmoothingMode = mode;
        }

        /* SELECTED ITEM(S) */
        public static void SelectAll()
        {
            // Every item in the diagram, nodes and links alike, is added to the selection.
            Diagram _diagram = GetDatagram();
            foreach (DiagramItem item in _diagram.Items)
                _diagram.Selection.AddItem(item);
        }

        /* FILE ACTIONS */

        /*
            The if statement asks the user to save the current data.

            A new view with a new diagram replaces the old datagramView.
                Project.Init(DiagramView, MainWindow) and Init(DiagramView) then
                initialize the new view, which is attached to the main window
                before the old view is disposed.
         */

        public static void New()
        {
            // The new view is built only when AskToSaveData returns true. Otherwise the current
            // view and diagram stay as they are.
            if (UtilDialog.AskToSaveData())
            {
                DiagramView _thisView = Project.GetView();
                
                DiagramView _newView = new DiagramView();
                _newView.Dock = DockStyle.Fill;

                Diagram _newDiagram = new Diagram();                
                _newView.Diagram = _newDiagram;
                
                // Project is pointed at the new view before Init, because later helpers look the
                // view up through Project.GetView().
                Project.Init(_newView, Project.GetMainWindow());
                // Init replaces the static view reference and wires all events and defaults onto
                // the new diagram.
                Init(_newView);

                // The new view is attached before the old one is disposed, so the window is not
                // left without a view in between.
                Project.GetMainWindow().AttachDatagramView(_newView);
                _thisView.Dispose();
            }
        }
        
        /*
            Loads a theme if the file exists as theme.xml
                in the project folder.
         */
        public static void LoadDefaultTheme() // Default theme load.
        {
            // The path is the project folder plus \theme.xml. If the file is missing, nothing
            // happens and the defaults from DatagramInit stay.
            string _pathXML = Project.Folder() + @"\theme.xml";
            if (File.Exists(_pathXML))
                UtilThemes.Load(_pathXML);
        }
        /* 
            FONTS
         */
        public static void SetDefaultFontFamily(string fontFamily)
        {
            DiagramView dgView = Project.GetView();
            Diagram dgDiagram = dgView.Diagram;

            float _size = dgDiagram.Font.Size;
            FontStyle _style = dgDiagram.Font.Style;
            // Size and style are carried over. For example, 12-point Regular Tahoma becomes
            // 12-point Regular in the new family.
            Font _newFont = new Font(fontFamily, _size, _style);
            dgDiagram.Font = _newFont;
        }
        public static Font GetDefaultFont()
        {
            DiagramView  dgView = Project.GetView();
            Diagram dgDiagram = dgView.Diagram;

            return dgDiagram.Font;
        }
        public static void SetDefaultFont(Font newFont)
        {
            DiagramView dgView = Project.GetView();
            Diagram dgDiagram = dgView.Diagram;
            dgDiagram.Font = newFont;
        }
        public static Color GetDefaultFontColor()
        {
            DiagramView dgView = Project.GetView();
            Diagram dgDiagram = dgView.Diagram;
            return dgDiagram.TextColor;
        }
        public static void SetDefaultFontColor(Color newColor)
        {
            DiagramView dgView = Project.GetView();
            Diagram dgDiagram = dgView.Diagram;
            dgDiagram.TextColor = newColor;
        }
        public static void SetDefaultFontSize(float fontSize)
        {
            DiagramView dgView = Project.GetView();
            Diagram dgDiagram = dgView.Diagram;
            // The font family is kept along with the style.
            string _fontFamily = dgDiagram.Font.FontFamily.Name;
            FontStyle _fontStyle = dgDiagram.Font.Style;
            // Family and style are kept and only the size changes. For example, 12-point Tahoma
            // with a size of 9 becomes 9-point Tahoma.
            Font _newFont = new Font(_fontFamily, fontSize, _fontStyle); 
            dgDiagram.Font = _newFont;   
        }

        /* GROUP/UNGROUP NOTES */

        public static void SelectedGroup()
        {
            Diagram _datagram = GetDatagram();
            // Grouping needs at least two selected nodes. Each ShapeNode at index i ≥ 1 is
            // attached to the node before it, and then node 0 is attached to the last one. With A,
            // B, C selected this gives B→A, C→B and A→C, closing a ring. Node 0 is attached even
            // if it is not a ShapeNode.
            if (_datagram.Selection.Nodes.Count > 1)
            {
                for (int i = 1; i < _datagram.Selection.Nodes.Count; i++)
                {
                    if (_datagram.Selection.Nodes[i] is ShapeNode)
                        _datagram.Selection.Nodes[i].AttachTo(_datagram.Selection.Nodes[i - 1], AttachToNode.Subordinate);
                }
                _datagram.Selection.Nodes[0].AttachTo(_datagram.Selection.Nodes[_datagram.Selection.Nodes.Count - 1], AttachToNode.Subordinate);
            }
        }
        public static void SelectedUngroup()
        {
            Diagram _datagram = GetDatagram();
            if (_datagram.Selection.Nodes.Count > 0)
            {
                for (int i = 0; i < _datagram.Selection.Nodes.Count; i++)
                {
                    if (_datagram.Selection.Nodes[i] is ShapeNode)
                    {
                        ShapeNode _node = (ShapeNode)_datagram.Selection.Nodes[i];
                        // Each selected ShapeNode starts its own recursive detach. Other node
                        // types in the selection are left as they are.
                        RecursiveUngroup(_node, _datagram);
                    }
                }
            }
        }

        // Depth traversal detaching the selected groups.
        public static void RecursiveUngroup(ShapeNode box, Diagram datagram)
        {
            // A node in no group at all ends the recursion for that branch.
            if (box.MasterGroup == null && box.SubordinateGroup == null)
                return;

            if (box.MasterGroup != null)
            {
                Group _group = box.MasterGroup;
                // The node is detached first, and then the nodes still attached to that group are
                // visited. Each visited node is cast to ShapeNode, so the group must hold only
                // ShapeNodes.
                _group.Detach(box);

                for (int i = 0; i < _group.AttachedNodes.Count; i++)
                {
                    RecursiveUngroup((ShapeNode)_group.AttachedNodes[i], datagram);
                }
            }
            if (box.SubordinateGroup != null)
            {
                Group _group = box.SubordinateGroup;
                // The group this node leads is handled the same way as the group it belongs to:
                // detach, then recurse into the nodes still attached.
                _group.Detach(box);

                for (int i = 0; i < _group.AttachedNodes.Count; i++)
                {
                    RecursiveUngroup((ShapeNode)_group.AttachedNodes[i], datagram);
                }
            }
        }

        // Mouse wheel behavior (navigator) subscription.
        public static void SetMouseWheelBehavior(MouseEventHandler wheelHandler)
        {
            DiagramView _view = Project.GetView();

            // unsubscribe existing handler.
            _view.MouseWheel -= mouseWheelHandler;
            mouseWheelHandler = null;

            mouseWheelHandler = wheelHandler;
            // The new handler is stored so the next call can remove it. If wheelHandler is null,
            // no wheel handler remains subscribed.
            _view.MouseWheel += wheelHandler;
        }
    }    
}
