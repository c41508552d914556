/*
 * Checks how mouse and key input on the view creates, links, selects and edits notes, and how
 * UtilDatagram copies note sizes. Each test starts a fresh MainWindow through Ui.Start and sends
 * events to the view's protected handlers, where a screen point is a page point. It then reads the
 * result from the diagram, the selection, the selected grid or the open forms.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MindFusion.Diagramming;
using Xunit;

namespace InfoGraphX.Tests
{
    public class NoteAndLinkTests
    {
        [Fact]
        public void DoubleClickOnEmptyPageMakesASelectedDefaultNoteNearTheClick()
        {
            Ui.Start();

            // The double-click at (45, 61) is expected to give a note whose top-left sits 25 units
            // up and 25 units left of the click, at the 128 by 40 default size.
            Ui.Send(Ui.View, "OnMouseDoubleClick", Ui.Mouse(45, 61, 2));

            ShapeNode note = (ShapeNode)Assert.Single(Ui.Diagram.Items);
            Assert.Equal(new RectangleF(20, 36, 128, 40), note.Bounds);
            Assert.Equal(Color.Navy, note.Pen.Color);
            Assert.Equal(2, note.Pen.Width);
            Assert.Equal(Color.Transparent, ((MindFusion.Drawing.SolidBrush)note.Brush).Color);
            Assert.True(note.Selected);
        }

        [Fact]
        public void DragFromNoteToNoteDrawsALinkWithTheDefaultsButNotToItself()
        {
            Ui.Start();

            Ui.TwoLinkedNotes();
            // This drag starts and ends inside the first note, which spans 16 to 144 across and 16
            // to 56 down, so it must not add a second link.
            Ui.Drag(80, 36, 100, 40);

            DiagramLink link = Assert.Single(Ui.Diagram.Items.OfType<DiagramLink>());
            Assert.Equal(Ui.Diagram.LinkPen.Color, link.Pen.Color);
            // Head and line share one Pen object, so recoloring the line also recolors the head.
            Assert.Same(link.Pen, link.HeadPen);
            Assert.Equal(ArrowHead.Triangle, link.HeadShape);
            Assert.Equal(16, link.HeadShapeSize);
        }

        [Fact]
        public void SelectingFillsTheSelectedGridWithTheRightProxy()
        {
            Ui.Start();
            Ui.TwoLinkedNotes();

            Ui.Click(80, 36);
            Assert.IsType<ProxySelectedNotesAndLinks>(Ui.SelectedGrid);
            Ui.Click(222, 128);
            Assert.IsType<DiagramLink>(Assert.Single(Ui.Diagram.Selection.Items));
            Assert.IsType<ProxySelectedLink>(Ui.SelectedGrid);
            Ui.Key(Keys.Control | Keys.A);
            Assert.Equal(3, Ui.Diagram.Selection.Items.Count);
            Assert.IsType<ProxySelectedNotesAndLinks>(Ui.SelectedGrid);
            // (700, 900) is empty page, so the click clears the selection and leaves the grid with
            // no object.
            Ui.Click(700, 900);
            Assert.Empty(Ui.Diagram.Selection.Items);
            Assert.Null(Ui.SelectedGrid);
        }

        [Fact]
        public void ClickOnASelectedNoteEditsItsTextInPlaceEnterKeepsEscDrops()
        {
            Ui.Start();
            ShapeNode note = Ui.Note(16, 16);

            Ui.Click(80, 36);
            // Clicking the note's centre opens a TextBox as the view's only child control; Enter
            // commits its text and Escape discards it.
            TextBox box = (TextBox)Assert.Single(Ui.View.Controls.Cast<Control>());
            box.Text = "kept";
            Ui.Send(box, "OnKeyDown", new KeyEventArgs(Keys.Enter));
            Ui.Click(80, 36);
            box = (TextBox)Assert.Single(Ui.View.Controls.Cast<Control>());
            box.Text = "dropped";
            Ui.Send(box, "OnKeyDown", new KeyEventArgs(Keys.Escape));

            Assert.Equal("kept", note.Text);
            Assert.Empty(Ui.View.Controls);
        }

        [Fact]
        public void NoteEditorOkAppliesAndCancelLeavesTheNote()
        {
            Ui.Start();
            ShapeNode note = Ui.Note(16, 16);

            // OK runs first and Cancel runs on a second opening, so the final text and link show
            // that Cancel left the OK values in place.
            foreach (string button in new[] { "butOK", "butCancel" })
            {
                Ui.Send(Ui.View, "OnMouseDoubleClick", Ui.Mouse(80, 36, 2));
                UINoteEditor editor = Application.OpenForms.OfType<UINoteEditor>().Single();
                editor.Controls["textBox"].Text = button;
                editor.Controls["linkBox"].Text = "http://example.org/" + button;
                ((Button)editor.Controls[button]).PerformClick();
            }

            Assert.Equal("butOK", note.Text);
            Assert.Equal("http://example.org/butOK", note.HyperLink);
            Assert.Empty(Application.OpenForms.OfType<UINoteEditor>());
        }

        [Fact]
        public void SizeAsDefaultTakesTheOneSelectedNoteAndSizeToDefaultGivesIt()
        {
            Ui.Start();
            ShapeNode model = Ui.Note(16, 16);
            model.Resize(200, 80);
            ShapeNode other = Ui.Note(16, 200);
            other.Resize(50, 50);

            // This call comes before model is the sole selection and is expected to leave the
            // default width at 128.
            UtilDatagram.SetSizeAsDefault();
            Assert.Equal(128, UtilNotes.GetDefaultWidth());
            Ui.Diagram.Selection.Clear();
            model.Selected = true;
            UtilDatagram.SetSizeAsDefault();
            Ui.Diagram.Selection.Clear();
            other.Selected = true;
            UtilDatagram.SetSizeToDefault();

            Assert.Equal(new SizeF(200, 80), other.Bounds.Size);
        }
    }
}
