// Stand-in for the diagram library's DiagramView control, written from this program's calls
// alone: it draws its diagram with the shared painter and lets the user select, move, resize,
// link, edit text in place, zoom and scroll. A page point p shows at
// (p - scroll) * ZoomFactor / 100.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace MindFusion.Diagramming.WinForms
{
    public class DiagramView : Control
    {
        const string ClipboardFormat = "DiagramItems";

        enum Drag { None, Move, Resize, Link, Pan }

        Diagram diagram;
        float zoomFactor = 100, scrollX, scrollY;
        TextBox editBox;
        DiagramItem editItem;
        Drag drag;
        bool dragged;
        int handle;
        Point downPoint;
        PointF lastPoint, downScroll;
        DiagramItem downItem;

        /// <summary>
        /// Raised after each paint, so that a mini map can follow.
        /// </summary>
        internal event EventHandler Painted;

        public DiagramView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.AppWorkspace;
            Diagram = new Diagram();
        }

        public Diagram Diagram
        {
            get { return diagram; }
            set
            {
                if (diagram != null)
                    diagram.views.Remove(this);
                diagram = value;
                diagram.views.Add(this);
                Invalidate();
            }
        }

        public Behavior Behavior { get; set; }
        public bool AllowInplaceEdit { get; set; }
        public ControlMouseAction ControlMouseAction { get; set; }
        public DelKeyAction DelKeyAction { get; set; }
        public MouseButtonActions MiddleButtonActions { get; set; }
        public MouseButtonActions RightButtonActions { get; set; }
        public ModificationStart ModificationStart { get; set; }
        public HandlesStyle ControlHandlesStyle { get; set; }
        public Font InplaceEditFont { get; set; }
        public SmoothingMode SmoothingMode { get; set; }

        /// <summary>
        /// In percent.
        /// </summary>
        public float ZoomFactor
        {
            get { return zoomFactor; }
            set { zoomFactor = value; Invalidate(); }
        }

        /// <summary>
        /// In page units.
        /// </summary>
        public float ScrollX
        {
            get { return scrollX; }
            set { scrollX = value; Invalidate(); }
        }

        public float ScrollY
        {
            get { return scrollY; }
            set { scrollY = value; Invalidate(); }
        }

        PointF ToPage(Point point)
        {
            return new PointF(point.X * 100 / zoomFactor + scrollX, point.Y * 100 / zoomFactor + scrollY);
        }

        Rectangle ToScreen(RectangleF box)
        {
            float zoom = zoomFactor / 100;
            return Rectangle.Round(new RectangleF((box.X - scrollX) * zoom, (box.Y - scrollY) * zoom, box.Width * zoom, box.Height * zoom));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = SmoothingMode;
            graphics.ScaleTransform(zoomFactor / 100, zoomFactor / 100);
            graphics.TranslateTransform(-scrollX, -scrollY);
            Painter.Paint(graphics, diagram, true);
            if (drag == Drag.Link && dragged)
                using (Pen pen = new Pen(Color.Gray) { DashStyle = DashStyle.Dash })
                    graphics.DrawLine(pen, DiagramLink.Center(((DiagramNode)downItem).Bounds), lastPoint);
            base.OnPaint(e);
            if (Painted != null)
                Painted(this, EventArgs.Empty);
        }

        /// <summary>
        /// A press on a handle of a selected node starts a resize, on a selected node a move, on
        /// another node a new link, and with the middle button a drag of the page.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
            downPoint = e.Location;
            lastPoint = ToPage(e.Location);
            dragged = false;
            drag = Drag.None;
            downItem = null;
            if (e.Button == MouseButtons.Middle && MiddleButtonActions == MouseButtonActions.Drag)
            {
                drag = Drag.Pan;
                downScroll = new PointF(scrollX, scrollY);
            }
            if (e.Button != MouseButtons.Left || e.Clicks > 1)
                return;
            float reach = diagram.AdjustmentHandlesSize;
            foreach (DiagramNode node in diagram.Selection.Nodes)
                for (int i = 0; i < Painter.HandleX.Length; i++)
                {
                    PointF center = Painter.Handle(node.Bounds, i);
                    if (Math.Abs(center.X - lastPoint.X) <= reach && Math.Abs(center.Y - lastPoint.Y) <= reach)
                    {
                        downItem = node;
                        handle = i;
                        drag = Drag.Resize;
                        return;
                    }
                }
            downItem = diagram.GetItemAt(lastPoint, false);
            if (downItem is DiagramNode)
                drag = downItem.Selected ? Drag.Move : Drag.Link;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (drag == Drag.None)
                return;
            if (!dragged && Math.Abs(e.X - downPoint.X) + Math.Abs(e.Y - downPoint.Y) < 4)
                return;
            if (!dragged && (drag == Drag.Move || drag == Drag.Resize))
                diagram.UndoManager.Record();
            dragged = true;
            diagram.dragging = drag == Drag.Move;
            PointF point = ToPage(e.Location);
            if (drag == Drag.Pan)
            {
                ScrollX = downScroll.X - (e.X - downPoint.X) * 100 / zoomFactor;
                ScrollY = downScroll.Y - (e.Y - downPoint.Y) * 100 / zoomFactor;
                return;
            }
            if (drag == Drag.Move)
                diagram.MoveNodes(diagram.Selection.Nodes, point.X - lastPoint.X, point.Y - lastPoint.Y);
            if (drag == Drag.Resize)
            {
                DiagramNode node = (DiagramNode)downItem;
                RectangleF box = node.Bounds;
                float left = box.Left, top = box.Top, right = box.Right, bottom = box.Bottom;
                if (Painter.HandleX[handle] == 0) left = Math.Min(point.X, right - 8);
                if (Painter.HandleX[handle] == 1) right = Math.Max(point.X, left + 8);
                if (Painter.HandleY[handle] == 0) top = Math.Min(point.Y, bottom - 8);
                if (Painter.HandleY[handle] == 1) bottom = Math.Max(point.Y, top + 8);
                node.Bounds = RectangleF.FromLTRB(left, top, right, bottom);
            }
            lastPoint = point;
            Invalidate();
        }

        /// <summary>
        /// A release without a drag is a click: it selects the item alone, adds it with Ctrl, or
        /// clears the selection on empty page. Otherwise it ends the move, resize or new link.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Drag ended = drag;
            drag = Drag.None;
            diagram.dragging = false;
            if (e.Button != MouseButtons.Left || e.Clicks > 1)
                return;
            PointF point = ToPage(e.Location);
            DiagramNode node = downItem as DiagramNode;
            if (!dragged)
                SelectClicked(downItem, ModifierKeys == Keys.Control);
            else if (ended == Drag.Link)
            {
                DiagramNode target = diagram.Items.OfType<DiagramNode>().LastOrDefault(n => n.HitTest(point));
                if (target != null && (target != node || diagram.AllowSelfLoops))
                    diagram.Factory.CreateDiagramLink(node, target);
            }
            else if (ended == Drag.Move)
                foreach (DiagramNode moved in diagram.Selection.Nodes.ToList())
                {
                    DropInto(moved);
                    diagram.RaiseNodeModified(moved);
                }
            else if (ended == Drag.Resize)
                diagram.RaiseNodeModified(node);
            Invalidate();
        }

        void SelectClicked(DiagramItem item, bool add)
        {
            if (!add)
                diagram.Selection.Clear();
            if (item == null)
                return;
            item.Selected = true;
            if (item is DiagramNode)
                diagram.RaiseNodeClicked((DiagramNode)item);
        }

        /// <summary>
        /// A node dropped with its centre inside a box becomes its child and comes to the front;
        /// dropped outside its box, it leaves it.
        /// </summary>
        void DropInto(DiagramNode node)
        {
            PointF center = DiagramLink.Center(node.Bounds);
            ContainerNode box = diagram.Items.OfType<ContainerNode>().LastOrDefault(b => b.HitTest(center) && !Inside(b, node));
            if (box == node.container)
            {
                if (box != null)
                    box.Fit();
                return;
            }
            if (box == null)
            {
                node.container.Remove(node);
                return;
            }
            box.Add(node, true);
            diagram.Items.Remove(node);
            diagram.Items.Add(node);
        }

        static bool Inside(DiagramNode node, DiagramNode box)
        {
            for (; node != null; node = node.container)
                if (node == box)
                    return true;
            return false;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Button != MouseButtons.Left)
                return;
            EndEdit(false);
            PointF point = ToPage(e.Location);
            DiagramItem item = diagram.GetItemAt(point, false);
            if (item is DiagramNode)
                diagram.RaiseNodeDoubleClicked((DiagramNode)item);
            else if (item == null)
                diagram.RaiseDoubleClicked(point);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Delete && DelKeyAction == DelKeyAction.DeleteSelection && diagram.Selection.Items.Count > 0)
            {
                diagram.UndoManager.Record();
                diagram.DeleteSelection();
            }
        }

        /// <summary>
        /// Opens a text box over the item; Enter keeps the text, Esc drops it.
        /// </summary>
        public void BeginEdit(DiagramItem item)
        {
            EndEdit(true);
            DiagramNode node = item as DiagramNode;
            PointF middle = node != null ? PointF.Empty : DiagramLink.Middle(((DiagramLink)item).Points());
            RectangleF box = node != null ? node.Bounds : new RectangleF(middle.X - 60, middle.Y - 12, 120, 24);
            editItem = item;
            editBox = new TextBox { Multiline = true, Font = InplaceEditFont, Text = item.Text, Bounds = ToScreen(box) };
            editBox.KeyDown += EditKeyDown;
            editBox.Leave += delegate { EndEdit(true); };
            Controls.Add(editBox);
            editBox.Focus();
            editBox.SelectAll();
        }

        void EditKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                e.SuppressKeyPress = true;
                EndEdit(e.KeyCode == Keys.Enter);
            }
        }

        /// <summary>
        /// Ends an open edit, keeping its text only when accept is true.
        /// </summary>
        public void EndEdit(bool accept)
        {
            TextBox box = editBox;
            if (box == null)
                return;
            editBox = null;
            if (accept && box.Text != editItem.Text)
            {
                diagram.UndoManager.Record();
                editItem.Text = box.Text;
            }
            Controls.Remove(box);
            box.Dispose();
            Focus();
        }

        /// <summary>
        /// Puts the selected nodes, and the links between them, on the clipboard.
        /// </summary>
        public void CopyToClipboard(bool copyLinks, bool groups)
        {
            DiagramNodeCollection nodes = diagram.Selection.Nodes;
            var items = nodes.Cast<DiagramItem>().ToList();
            items.AddRange(diagram.Items.OfType<DiagramLink>().Where(l => nodes.Contains(l.origin) && nodes.Contains(l.destination)));
            Clipboard.SetData(ClipboardFormat, DiagramXml.SaveItems(items).ToString());
        }

        public void CutToClipboard(bool copyLinks, bool groups)
        {
            CopyToClipboard(copyLinks, groups);
            diagram.UndoManager.Record();
            diagram.DeleteSelection();
        }

        /// <summary>
        /// Adds copies of the clipboard's items moved by dx, dy, and selects them.
        /// </summary>
        public void PasteFromClipboard(float dx, float dy)
        {
            IDataObject data = Clipboard.GetDataObject();
            if (data == null || !data.GetDataPresent(ClipboardFormat))
                return;
            diagram.UndoManager.Record();
            diagram.Selection.Clear();
            foreach (DiagramItem item in DiagramXml.LoadItems(diagram, XElement.Parse((string)data.GetData(ClipboardFormat)), dx, dy))
                item.Selected = true;
        }
    }
}
