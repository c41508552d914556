/*
 * Drives the main window's property grids through their proxy objects and checks that each edit
 * reaches the diagram. Ui.Start builds the window with 128 by 40 transparent note defaults, and
 * the Ui helpers send mouse and key events straight to the view. Each test then casts a grid's
 * SelectedObject to the proxy type it expects. Selection proxies change items already on the page,
 * while the page, notes and links proxies change the page or the values the next note or link
 * gets.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using MindFusion.Diagramming;
using Xunit;

namespace InfoGraphX.Tests
{
    public class GridTests
    {
        [Fact]
        public void SelectedGridEditChangesEverySelectedNoteAndLink()
        {
            Ui.Start();
            Ui.TwoLinkedNotes();
            ShapeNode[] notes = Ui.Diagram.Items.OfType<ShapeNode>().ToArray();
            // Ctrl+A selects both notes and the link, so the selected grid holds the combined
            // proxy rather than the single-link one.
            Ui.Key(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A);
            ProxySelectedNotesAndLinks proxy = (ProxySelectedNotesAndLinks)Ui.SelectedGrid;

            proxy.NoteFrameColor = Color.Red;
            proxy.FrameWidth = 4;
            proxy.NoteShape = "Ellipse";
            proxy.Width = 200;
            // Color is set after NoteFrameColor, yet the notes still assert Red below, so this
            // value lands only on the link's pen.
            proxy.Color = Color.Green;
            // The empty shape name comes last and the loop still expects Ellipse, so an empty
            // value leaves the shape as it was.
            proxy.NoteShape = "";

            foreach (ShapeNode note in notes)
            {
                Assert.Equal(Color.Red, note.Pen.Color);
                Assert.Equal(4, note.Pen.Width);
                Assert.Equal("Ellipse", note.Shape.Id);
                Assert.Equal(200, note.Bounds.Width);
            }
            Assert.Equal(Color.Green, Ui.Diagram.Items.OfType<DiagramLink>().Single().Pen.Color);
        }

        [Fact]
        public void SelectedLinkGridEditsThatLink()
        {
            Ui.Start();
            Ui.TwoLinkedNotes();
            // The link's middle is at (222, 128), so this click selects the link alone and the
            // grid shows the single-link proxy.
            Ui.Click(222, 128);
            ProxySelectedLink proxy = (ProxySelectedLink)Ui.SelectedGrid;

            proxy.Thickness = 5;
            proxy.Dashed = true;
            proxy.HeadColor = Color.Red;

            DiagramLink link = Ui.Diagram.Items.OfType<DiagramLink>().Single();
            Assert.Equal(5, link.Pen.Width);
            Assert.Equal(DashStyle.Dash, link.Pen.DashStyle);
            Assert.Equal(Color.Red, UtilLinks.GetLinkHeadColor(link));
        }

        [Fact]
        public void DiagramGridEditsThePage()
        {
            MainWindow window = Ui.Start();
            ProxyDatagram proxy = (ProxyDatagram)window.gridDiagram.SelectedObject;

            proxy.Width = 1000;
            proxy.BackColor = Color.Beige;
            proxy.GridStyle = GridStyle.Points;
            proxy.GridVisible = false;
            proxy.AutoSize = true;

            // Only the width follows the grid; the height keeps the letter page's 1056.
            Assert.Equal(new RectangleF(0, 0, 1000, 1056), Ui.Diagram.Bounds);
            Assert.Equal(Color.Beige, ((MindFusion.Drawing.SolidBrush)Ui.Diagram.BackBrush).Color);
            Assert.Equal(GridStyle.Points, Ui.Diagram.GridStyle);
            Assert.False(Ui.Diagram.ShowGrid);
            Ui.Note(1200, 16);
            // With AutoSize on, a note 128 wide placed at x 1200 grows the page to its right edge,
            // 1328.
            Assert.Equal(1200 + 128, Ui.Diagram.Bounds.Width);
            proxy.AutoSize = false;
        }

        [Fact]
        public void NotesGridSetsTheDefaultsOfTheNextNote()
        {
            MainWindow window = Ui.Start();
            ProxyNotes proxy = (ProxyNotes)window.gridNotes.SelectedObject;
            TypeConverter shapes = TypeDescriptor.GetProperties(proxy)["Shape"].Converter;

            // The shape list is exclusive, and every id it offers must round-trip through
            // Shape.FromId, so each name the grid shows resolves to a shape with that same id.
            Assert.True(shapes.GetStandardValuesExclusive());
            foreach (string id in shapes.GetStandardValues())
                Assert.Equal(id, Shape.FromId(id).Id);
            proxy.Shape = "Decision";
            proxy.DefaultWidth = 64;
            proxy.DefaultFillColor = Color.LightYellow;
            proxy.TextAlignmentHorizontal = StringAlignment.Near;
            proxy.Text = "New";
            ShapeNode note = Ui.Note(16, 16);

            Assert.Equal("Decision", note.Shape.Id);
            Assert.Equal(64, note.Bounds.Width);
            Assert.Equal(Color.LightYellow, UtilNotes.GetNoteFillColor(note));
            Assert.Equal(StringAlignment.Near, note.TextFormat.Alignment);
            Assert.Equal("New", note.Text);
        }

        [Fact]
        public void LinksGridSetsTheDefaultsOfTheNextLink()
        {
            MainWindow window = Ui.Start();
            ProxyLinks proxy = (ProxyLinks)window.gridLinks.SelectedObject;

            proxy.ArrowHead = ArrowHead.Circle;
            proxy.ArrowHeadSize = 10;
            proxy.Thickness = 3;
            proxy.Style = LinkStyle.Bezier;
            proxy.Color = Color.Green;
            // The link is drawn after the proxy edits, so it is created with those values as its
            // defaults.
            Ui.TwoLinkedNotes();

            DiagramLink link = Ui.Diagram.Items.OfType<DiagramLink>().Single();
            Assert.Equal(ArrowHead.Circle, link.HeadShape);
            Assert.Equal(10, link.HeadShapeSize);
            Assert.Equal(3, link.Pen.Width);
            Assert.Equal(Color.Green, link.Pen.Color);
            Assert.Equal(LinkStyle.Bezier, link.Style);
        }
    }
}
