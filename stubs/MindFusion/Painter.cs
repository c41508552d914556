// Stand-in for the diagram library's drawing, written from this program's calls alone: the one
// plain painter that the views, the mini map and Diagram.CreateImage share.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using MindFusion.Drawing;
using Brush = MindFusion.Drawing.Brush;

namespace MindFusion.Diagramming
{
    static class Painter
    {
        // Handle positions around a node's bounds, as fractions of its width and height.
        internal static readonly float[] HandleX = { 0, 0.5f, 1, 1, 1, 0.5f, 0, 0 };
        internal static readonly float[] HandleY = { 0, 0, 0, 0.5f, 1, 1, 1, 0.5f };

        /// <summary>
        /// The page in page units: back colour, back image, grid, items in order, and the handles
        /// of the selected items when asked.
        /// </summary>
        internal static void Paint(Graphics graphics, Diagram diagram, bool handles)
        {
            RectangleF page = diagram.Bounds;
            using (GraphicsPath path = Shapes.Rectangle.Outline(page))
                Fill(graphics, diagram.BackBrush, path);
            if (diagram.BackgroundImage != null)
                DrawImage(graphics, diagram.BackgroundImage, diagram.BackgroundImageAlign, page);
            if (diagram.ShowGrid)
                DrawGrid(graphics, diagram, page);
            foreach (DiagramItem item in diagram.Items)
                item.Draw(graphics);
            if (!handles)
                return;
            float size = diagram.AdjustmentHandlesSize;
            foreach (DiagramItem item in diagram.Selection.Items)
            {
                DiagramNode node = item as DiagramNode;
                if (node != null)
                {
                    using (System.Drawing.Pen frame = new System.Drawing.Pen(Color.Gray) { DashStyle = DashStyle.Dot })
                        graphics.DrawRectangle(frame, node.Bounds.X, node.Bounds.Y, node.Bounds.Width, node.Bounds.Height);
                    for (int i = 0; i < HandleX.Length; i++)
                        DrawHandle(graphics, Handle(node.Bounds, i), size);
                }
                else
                    foreach (PointF point in ((DiagramLink)item).Points())
                        DrawHandle(graphics, point, size);
            }
        }

        internal static PointF Handle(RectangleF box, int i)
        {
            return new PointF(box.X + box.Width * HandleX[i], box.Y + box.Height * HandleY[i]);
        }

        static void DrawHandle(Graphics graphics, PointF center, float size)
        {
            RectangleF square = new RectangleF(center.X - size / 2, center.Y - size / 2, size, size);
            graphics.FillRectangle(Brushes.White, square);
            graphics.DrawRectangle(Pens.Black, square.X, square.Y, square.Width, square.Height);
        }

        static void DrawGrid(Graphics graphics, Diagram diagram, RectangleF page)
        {
            using (System.Drawing.Pen pen = new System.Drawing.Pen(diagram.GridColor))
            using (System.Drawing.Brush dot = new System.Drawing.SolidBrush(diagram.GridColor))
            {
                for (float x = page.Left; x <= page.Right && diagram.GridSizeX > 0; x += diagram.GridSizeX)
                {
                    if (diagram.GridStyle == GridStyle.Lines)
                        graphics.DrawLine(pen, x, page.Top, x, page.Bottom);
                    else
                        for (float y = page.Top; y <= page.Bottom && diagram.GridSizeY > 0; y += diagram.GridSizeY)
                            graphics.FillRectangle(dot, x, y, 1, 1);
                }
                for (float y = page.Top; y <= page.Bottom && diagram.GridStyle == GridStyle.Lines && diagram.GridSizeY > 0; y += diagram.GridSizeY)
                    graphics.DrawLine(pen, page.Left, y, page.Right, y);
            }
        }

        internal static void Fill(Graphics graphics, Brush brush, GraphicsPath path)
        {
            if (brush == null)
                return;
            using (System.Drawing.Brush gdiBrush = brush.Create())
                graphics.FillPath(gdiBrush, path);
        }

        internal static void DrawText(Graphics graphics, DiagramItem item, RectangleF box, StringFormat format)
        {
            if (string.IsNullOrEmpty(item.Text))
                return;
            using (System.Drawing.Brush brush = new System.Drawing.SolidBrush(item.TextColor))
                graphics.DrawString(item.Text, item.Font, brush, box, format);
        }

        internal static SizeF Measure(string text, Font font)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
                return graphics.MeasureString(text, font);
        }

        internal static void DrawImage(Graphics graphics, Image image, ImageAlign align, RectangleF box)
        {
            float width = image.Width, height = image.Height;
            switch (align)
            {
                case ImageAlign.Stretch:
                    graphics.DrawImage(image, box);
                    return;
                case ImageAlign.Tile:
                    GraphicsState state = graphics.Save();
                    graphics.IntersectClip(box);
                    for (float x = box.Left; x < box.Right; x += width)
                        for (float y = box.Top; y < box.Bottom; y += height)
                            graphics.DrawImage(image, x, y, width, height);
                    graphics.Restore(state);
                    return;
                case ImageAlign.Fit:
                    float scale = Math.Min(box.Width / width, box.Height / height);
                    width *= scale;
                    height *= scale;
                    break;
                case ImageAlign.TopLeft:
                    graphics.DrawImage(image, box.X, box.Y, width, height);
                    return;
            }
            graphics.DrawImage(image, box.X + (box.Width - width) / 2, box.Y + (box.Height - height) / 2, width, height);
        }

        /// <summary>
        /// The link's head at its end, pointing away from the point before it, outlined with its
        /// HeadPen and filled with its Brush.
        /// </summary>
        internal static void DrawHead(Graphics graphics, DiagramLink link, PointF before, PointF end)
        {
            float size = link.HeadShapeSize;
            double angle = Math.Atan2(end.Y - before.Y, end.X - before.X);
            float ux = (float)Math.Cos(angle) * size, uy = (float)Math.Sin(angle) * size;
            PointF back = new PointF(end.X - ux, end.Y - uy);
            PointF left = new PointF(back.X + uy / 3, back.Y - ux / 3), right = new PointF(back.X - uy / 3, back.Y + ux / 3);
            using (GraphicsPath path = new GraphicsPath())
            using (System.Drawing.Pen pen = (link.HeadPen ?? link.Pen).Create())
            {
                switch (link.HeadShape)
                {
                    case ArrowHead.Triangle:
                        path.AddPolygon(new[] { end, left, right });
                        Fill(graphics, link.Brush, path);
                        break;
                    case ArrowHead.Circle:
                        path.AddEllipse(end.X - (ux + size) / 2, end.Y - (uy + size) / 2, size, size);
                        Fill(graphics, link.Brush, path);
                        break;
                    case ArrowHead.Arrow:
                        path.AddLines(new[] { left, end, right });
                        break;
                    default:
                        return;
                }
                graphics.DrawPath(pen, path);
            }
        }
    }
}
