// Stand-in for the diagram library's Overview control, written from this program's calls alone:
// the whole page of its DiagramView scaled to fit, with the view's visible part framed.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MindFusion.Diagramming.WinForms
{
    public class Overview : Control
    {
        DiagramView view;

        public Overview()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw, true);
        }

        public DiagramView DiagramView
        {
            get { return view; }
            set
            {
                if (view != null)
                    view.Painted -= ViewPainted;
                view = value;
                if (view != null)
                    view.Painted += ViewPainted;
                Invalidate();
            }
        }

        void ViewPainted(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// This stub only paints and has no mouse handling, so dragging the red frame does not
        /// scroll the view as it does in MindFusion's Overview.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (view == null)
                return;
            RectangleF page = view.Diagram.Bounds;
            float scale = Math.Min((Width - 4) / page.Width, (Height - 4) / page.Height);
            if (scale <= 0)
                return;
            e.Graphics.TranslateTransform(2, 2);
            e.Graphics.ScaleTransform(scale, scale);
            e.Graphics.TranslateTransform(-page.X, -page.Y);
            Painter.Paint(e.Graphics, view.Diagram, false);
            float zoom = view.ZoomFactor / 100;
            using (Pen frame = new Pen(Color.Red, 2 / scale))
                e.Graphics.DrawRectangle(frame, view.ScrollX, view.ScrollY, view.Width / zoom, view.Height / zoom);
        }
    }
}
