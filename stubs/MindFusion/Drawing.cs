// Stand-in for the diagram library's MindFusion.Drawing namespace, written from this program's
// calls alone: a pen and a solid brush that the painter turns into GDI+ objects, and the image
// alignments.
using System.Drawing.Drawing2D;

namespace MindFusion.Drawing
{
    /// <summary>
    /// Colour, width and dash style of a line; items get their own copy of a default pen.
    /// </summary>
    public class Pen
    {
        public Pen(System.Drawing.Color color, float width)
        {
            Color = color;
            Width = width;
        }

        public System.Drawing.Color Color { get; private set; }
        public float Width { get; private set; }
        public DashStyle DashStyle { get; set; }

        internal Pen Clone()
        {
            return new Pen(Color, Width) { DashStyle = DashStyle };
        }

        internal System.Drawing.Pen Create()
        {
            return new System.Drawing.Pen(Color, Width) { DashStyle = DashStyle };
        }
    }

    public abstract class Brush
    {
        internal abstract System.Drawing.Brush Create();
    }

    public class SolidBrush : Brush
    {
        public SolidBrush(System.Drawing.Color color)
        {
            Color = color;
        }

        public System.Drawing.Color Color { get; private set; }

        internal override System.Drawing.Brush Create()
        {
            return new System.Drawing.SolidBrush(Color);
        }
    }

    /// <summary>
    /// How an image sits in its rectangle: unscaled at the top left or centre, scaled to fit with
    /// its aspect kept, stretched over it, or repeated across it.
    /// </summary>
    public enum ImageAlign { TopLeft, Center, Fit, Stretch, Tile }
}
