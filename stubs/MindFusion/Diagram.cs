// Stand-in for the diagram library's Diagram, its factory, selection and undo history, written
// from this program's calls alone. Undo keeps snapshots of the diagram's saved form.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using MindFusion.Drawing;
using Brush = MindFusion.Drawing.Brush;
using Image = System.Drawing.Image;
using Pen = MindFusion.Drawing.Pen;
using SolidBrush = MindFusion.Drawing.SolidBrush;

namespace MindFusion.Diagramming
{
    /// <summary>
    /// The page, its items and the defaults that new items take.
    /// </summary>
    public class Diagram
    {
        internal readonly List<Control> views = new List<Control>();
        // While the mouse moves nodes, boxes wait for the drop to fit their children.
        internal bool dragging;
        RectangleF bounds = new RectangleF(0, 0, 800, 600);

        public Diagram()
        {
            Items = new DiagramItemCollection();
            Selection = new Selection(this);
            Factory = new Factory(this);
            UndoManager = new UndoManager(this);
            Font = new Font(FontFamily.GenericSansSerif, 10);
            TextColor = Color.Black;
            TextFormat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            ShapeText = "";
            BackBrush = new SolidBrush(Color.White);
            ShapeBrush = new SolidBrush(Color.White);
            ShapePen = new Pen(Color.Black, 1);
            DefaultShape = Shapes.Rectangle;
            LinkBrush = new SolidBrush(Color.Black);
            LinkPen = new Pen(Color.Black, 1);
            LinkHeadShape = ArrowHead.Arrow;
            LinkHeadShapeSize = 8;
            LinkSegments = 1;
            ShowGrid = true;
            GridColor = Color.LightGray;
            GridSizeX = GridSizeY = 8;
            AdjustmentHandlesSize = 5;
        }

        public DiagramItemCollection Items { get; private set; }
        public Selection Selection { get; private set; }
        public Factory Factory { get; private set; }
        public UndoManager UndoManager { get; private set; }

        /// <summary>
        /// Whether an item was created, deleted or changed since the diagram was made, saved or
        /// loaded.
        /// </summary>
        public bool Modified { get; private set; }

        /// <summary>
        /// The page; setting it raises BoundsChanged.
        /// </summary>
        public RectangleF Bounds
        {
            get { return bounds; }
            set
            {
                bounds = value;
                Repaint();
                if (BoundsChanged != null)
                    BoundsChanged(this, EventArgs.Empty);
            }
        }

        public AutoResize AutoResize { get; set; }
        public GraphicsUnit MeasureUnit { get; set; }
        public bool AllowSelfLoops { get; set; }
        public bool DynamicLinks { get; set; }
        public bool EnableStyledText { get; set; }
        public bool NodesExpandable { get; set; }
        public Brush BackBrush { get; set; }
        public Image BackgroundImage { get; set; }
        public ImageAlign BackgroundImageAlign { get; set; }
        public bool ShowGrid { get; set; }
        public Color GridColor { get; set; }
        public GridStyle GridStyle { get; set; }
        public float GridSizeX { get; set; }
        public float GridSizeY { get; set; }
        public ShadowsStyle ShadowsStyle { get; set; }
        public ShowAnchors ShowAnchors { get; set; }
        public float AdjustmentHandlesSize { get; set; }
        public HandlesStyle ShapeHandlesStyle { get; set; }
        public Font Font { get; set; }
        public Color TextColor { get; set; }
        public StringFormat TextFormat { get; set; }
        public string ShapeText { get; set; }
        public Brush ShapeBrush { get; set; }
        public Pen ShapePen { get; set; }
        public Shape DefaultShape { get; set; }
        public Brush LinkBrush { get; set; }
        public Pen LinkPen { get; set; }
        public ArrowHead LinkHeadShape { get; set; }
        public float LinkHeadShapeSize { get; set; }
        public LinkStyle LinkStyle { get; set; }
        public short LinkSegments { get; set; }

        public event EventHandler BoundsChanged;
        public event NodeEventHandler NodeModified;
        public event NodeEventHandler NodeSelected;
        public event NodeEventHandler NodeDeselected;
        public event NodeEventHandler NodeClicked;
        public event NodeEventHandler NodeDoubleClicked;
        public event LinkEventHandler LinkSelected;
        public event LinkEventHandler LinkDeselected;
        public event DiagramEventHandler DoubleClicked;
        public event ContainerChildEventHandler ContainerChildAdded;

        /// <summary>
        /// The topmost item at a page point; a link counts within a few units of its line.
        /// </summary>
        public DiagramItem GetItemAt(PointF point, bool excludeLocked)
        {
            // In this stub excludeLocked is ignored and locked items are returned too, unlike
            // MindFusion, which skips locked items when it is true.
            for (int i = Items.Count - 1; i >= 0; i--)
                if (Items[i].HitTest(point))
                    return Items[i];
            return null;
        }

        public void SaveToXml(string fileName)
        {
            DiagramXml.Save(this).Save(fileName);
            Modified = false;
        }

        public void LoadFromXml(string fileName)
        {
            XElement root = XElement.Load(fileName);
            if (root.Name != "Diagram")
                throw new XmlException(fileName + " is not a diagram file.");
            DiagramXml.Load(this, root);
            Modified = false;
        }

        /// <summary>
        /// The binary form: nothing in this program writes it, so the stand-in reads no file in it.
        /// </summary>
        public void LoadFromFile(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Could not find file " + fileName, fileName);
            throw new InvalidDataException(fileName + " is not a binary diagram file.");
        }

        /// <summary>
        /// The page as a picture, drawn as the views draw it, without selection handles.
        /// </summary>
        public Image CreateImage()
        {
            Bitmap image = new Bitmap((int)Math.Ceiling(bounds.Width), (int)Math.Ceiling(bounds.Height));
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.TranslateTransform(-bounds.X, -bounds.Y);
                Painter.Paint(graphics, this, false);
            }
            return image;
        }

        internal void Repaint()
        {
            foreach (Control view in views)
                view.Invalidate();
        }

        internal void OnChanged()
        {
            Modified = true;
            Repaint();
        }

        internal void Add(DiagramItem item)
        {
            item.diagram = this;
            Items.Add(item);
            OnChanged();
        }

        /// <summary>
        /// Deleting a node deletes its links and ends its groups and its place in a box.
        /// </summary>
        internal void Delete(DiagramItem item)
        {
            if (!Items.Contains(item))
                return;
            item.Selected = false;
            Items.Remove(item);
            DiagramNode node = item as DiagramNode;
            if (node != null)
            {
                foreach (DiagramLink link in Items.OfType<DiagramLink>().Where(l => l.origin == node || l.destination == node).ToList())
                    Delete(link);
                if (node.MasterGroup != null)
                    node.MasterGroup.Detach(node);
                if (node.SubordinateGroup != null)
                    foreach (DiagramNode attached in node.SubordinateGroup.AttachedNodes.ToList())
                        node.SubordinateGroup.Detach(attached);
                if (node.container != null)
                    node.container.Remove(node);
                ContainerNode box = node as ContainerNode;
                if (box != null)
                    foreach (DiagramNode child in box.children.ToList())
                        child.container = null;
            }
            item.diagram = null;
            OnChanged();
        }

        internal void DeleteSelection()
        {
            foreach (DiagramItem item in Selection.Items.ToList())
                Delete(item);
        }

        /// <summary>
        /// Moves the nodes, every node attached to them directly or further down, and the
        /// children of boxes, each once.
        /// </summary>
        internal void MoveNodes(IEnumerable<DiagramNode> nodes, float dx, float dy)
        {
            HashSet<DiagramNode> moved = new HashSet<DiagramNode>();
            Stack<DiagramNode> next = new Stack<DiagramNode>(nodes);
            while (next.Count > 0)
            {
                DiagramNode node = next.Pop();
                if (!moved.Add(node))
                    continue;
                if (node.SubordinateGroup != null)
                    foreach (DiagramNode attached in node.SubordinateGroup.AttachedNodes)
                        next.Push(attached);
                ContainerNode box = node as ContainerNode;
                if (box != null)
                    foreach (DiagramNode child in box.children)
                        next.Push(child);
            }
            foreach (DiagramNode node in moved)
                node.Offset(dx, dy);
            foreach (DiagramNode node in moved)
                node.Update();
        }

        internal void GrowPage(RectangleF box)
        {
            if (AutoResize == AutoResize.RightAndDown && (box.Right > bounds.Right || box.Bottom > bounds.Bottom))
                Bounds = RectangleF.FromLTRB(bounds.Left, bounds.Top, Math.Max(bounds.Right, box.Right), Math.Max(bounds.Bottom, box.Bottom));
        }

        internal void RaiseSelection(DiagramItem item)
        {
            DiagramNode node = item as DiagramNode;
            NodeEventHandler nodeHandler = item.Selected ? NodeSelected : NodeDeselected;
            LinkEventHandler linkHandler = item.Selected ? LinkSelected : LinkDeselected;
            if (node != null && nodeHandler != null)
                nodeHandler(this, new NodeEventArgs(node));
            if (item is DiagramLink && linkHandler != null)
                linkHandler(this, new LinkEventArgs((DiagramLink)item));
        }

        internal void RaiseNodeEvent(NodeEventHandler handler, DiagramNode node)
        {
            if (handler != null)
                handler(this, new NodeEventArgs(node));
        }

        internal void RaiseNodeModified(DiagramNode node) { RaiseNodeEvent(NodeModified, node); }
        internal void RaiseNodeClicked(DiagramNode node) { RaiseNodeEvent(NodeClicked, node); }
        internal void RaiseNodeDoubleClicked(DiagramNode node) { RaiseNodeEvent(NodeDoubleClicked, node); }

        internal void RaiseDoubleClicked(PointF point)
        {
            if (DoubleClicked != null)
                DoubleClicked(this, new DiagramEventArgs(point));
        }

        internal void RaiseContainerChildAdded(ContainerNode box)
        {
            if (ContainerChildAdded != null)
                ContainerChildAdded(this, new ContainerChildEventArgs(box));
        }
    }

    /// <summary>
    /// Makes new items with the diagram's defaults; each creation can be undone.
    /// </summary>
    public class Factory
    {
        readonly Diagram diagram;

        internal Factory(Diagram diagram)
        {
            this.diagram = diagram;
        }

        public ShapeNode CreateShapeNode(float x, float y, float width, float height)
        {
            ShapeNode node = CreateNode(new ShapeNode(), x, y, width, height);
            node.Shape = diagram.DefaultShape;
            return node;
        }

        public ContainerNode CreateContainerNode(float x, float y, float width, float height)
        {
            return CreateNode(new ContainerNode(), x, y, width, height);
        }

        T CreateNode<T>(T node, float x, float y, float width, float height) where T : DiagramNode
        {
            diagram.UndoManager.Record();
            node.Brush = diagram.ShapeBrush;
            node.Pen = diagram.ShapePen.Clone();
            node.Text = diagram.ShapeText;
            node.Font = diagram.Font;
            node.TextColor = diagram.TextColor;
            node.TextFormat = (StringFormat)diagram.TextFormat.Clone();
            diagram.Add(node);
            node.Bounds = new RectangleF(x, y, width, height);
            return node;
        }

        internal DiagramLink CreateDiagramLink(DiagramNode origin, DiagramNode destination)
        {
            diagram.UndoManager.Record();
            DiagramLink link = new DiagramLink { origin = origin, destination = destination };
            link.Pen = link.HeadPen = diagram.LinkPen.Clone();
            link.Brush = diagram.LinkBrush;
            link.Font = diagram.Font;
            link.TextColor = diagram.TextColor;
            link.HeadShape = diagram.LinkHeadShape;
            link.HeadShapeSize = diagram.LinkHeadShapeSize;
            link.Style = diagram.LinkStyle;
            link.SegmentCount = diagram.LinkSegments;
            link.Dynamic = diagram.DynamicLinks;
            diagram.Add(link);
            return link;
        }
    }

    /// <summary>
    /// The selected items, in the order they were selected. Items and Nodes are live: they follow
    /// each change of an item's Selected.
    /// </summary>
    public class Selection
    {
        readonly Diagram diagram;

        internal Selection(Diagram diagram)
        {
            this.diagram = diagram;
            Items = new DiagramItemCollection();
            Nodes = new DiagramNodeCollection();
        }

        public DiagramItemCollection Items { get; private set; }
        public DiagramNodeCollection Nodes { get; private set; }

        public void AddItem(DiagramItem item)
        {
            item.Selected = true;
        }

        public void Clear()
        {
            foreach (DiagramItem item in Items.ToList())
                item.Selected = false;
        }

        internal void OnSelected(DiagramItem item)
        {
            DiagramNode node = item as DiagramNode;
            if (item.Selected)
            {
                Items.Add(item);
                if (node != null)
                    Nodes.Add(node);
            }
            else
            {
                Items.Remove(item);
                Nodes.Remove(node);
            }
            diagram.Repaint();
            diagram.RaiseSelection(item);
        }
    }

    /// <summary>
    /// Keeps the diagram's saved form before each recorded change; Undo and Redo put it back.
    /// </summary>
    public class UndoManager
    {
        readonly Diagram diagram;
        readonly Stack<XElement> undo = new Stack<XElement>();
        readonly Stack<XElement> redo = new Stack<XElement>();

        internal UndoManager(Diagram diagram)
        {
            this.diagram = diagram;
        }

        public bool UndoEnabled { get; set; }

        internal void Record()
        {
            if (!UndoEnabled)
                return;
            undo.Push(DiagramXml.Save(diagram));
            redo.Clear();
        }

        public void Undo()
        {
            Restore(undo, redo);
        }

        public void Redo()
        {
            Restore(redo, undo);
        }

        void Restore(Stack<XElement> from, Stack<XElement> to)
        {
            if (from.Count == 0)
                return;
            to.Push(DiagramXml.Save(diagram));
            DiagramXml.Load(diagram, from.Pop());
            diagram.OnChanged();
        }
    }
}
