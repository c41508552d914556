/*
 * Drives the editor through the Ui helpers, key shortcuts and menu handlers, then checks the
 * diagram: key moves, delete with undo and redo, where copies and a cut land, where pasted text
 * goes, and how groups move. Each test begins with Ui.Start, and a note from Ui.Note is 128 by 40
 * at the given corner, as the redo check shows.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MindFusion.Diagramming;
using Xunit;

namespace InfoGraphX.Tests
{
    public class EditTests
    {
        [Fact]
        public void KeysMoveTheSelectedNotesDeleteThemAndUndoRedo()
        {
            Ui.Start();
            ShapeNode note = Ui.Note(80, 80);

            // D and S each step the note 8 units right and down, from (80, 80) to (88, 88); A and
            // W step it back.
            Ui.Key(Keys.D);
            Ui.Key(Keys.S);
            Assert.Equal(new PointF(88, 88), note.Bounds.Location);
            Ui.Key(Keys.A);
            Ui.Key(Keys.W);
            Assert.Equal(new PointF(80, 80), note.Bounds.Location);
            Ui.Key(Keys.Delete);
            Assert.Empty(Ui.Diagram.Items);
            // The first undo restores the deleted note, and the second removes it rather than
            // reversing a key move. The two redos then replay its creation at 128 by 40 and the
            // delete.
            Ui.Key(Keys.Control | Keys.Z);
            Assert.Single(Ui.Diagram.Items);
            Ui.Key(Keys.Control | Keys.Z);
            Assert.Empty(Ui.Diagram.Items);
            Ui.Key(Keys.Control | Keys.Y);
            Assert.Equal(new RectangleF(80, 80, 128, 40), ((DiagramNode)Assert.Single(Ui.Diagram.Items)).Bounds);
            Ui.Key(Keys.Control | Keys.Y);
            Assert.Empty(Ui.Diagram.Items);
        }

        [Fact]
        public void CopiesLandBelowTheOriginalsAndEachOtherAndACutPastesInPlace()
        {
            Ui.Start();
            Ui.Note(16, 16).Text = "copied";

            Ui.Key(Keys.Control | Keys.C);
            // Each paste lands one note height below the last: the first at (16, 56), 40 under the
            // original, and the second at (16, 96).
            Ui.Key(Keys.Control | Keys.V);
            ShapeNode first = (ShapeNode)Assert.Single(Ui.Diagram.Selection.Nodes);
            Ui.Key(Keys.Control | Keys.V);
            ShapeNode second = (ShapeNode)Assert.Single(Ui.Diagram.Selection.Nodes);
            // Pasting the cut copy puts it back at (16, 96), where it was, with no shift down.
            Ui.Key(Keys.Control | Keys.X);
            Assert.Equal(2, Ui.Diagram.Items.Count);
            UtilMenu.menuPaste();

            Assert.Equal(new PointF(16, 56), first.Bounds.Location);
            Assert.Equal(new PointF(16, 96), second.Bounds.Location);
            ShapeNode pasted = (ShapeNode)Assert.Single(Ui.Diagram.Selection.Nodes);
            Assert.Equal(new PointF(16, 96), pasted.Bounds.Location);
            Assert.Equal("copied", pasted.Text);
            Assert.Equal(3, Ui.Diagram.Items.Count);
            // The copy of this box lands at (400, 120), 104 below the box.
            UtilContainer.NewBox(400, 16, Ui.Diagram);
            Ui.Key(Keys.Control | Keys.C);
            Ui.Key(Keys.Control | Keys.V);
            Assert.Equal(new PointF(400, 120), Ui.Diagram.Selection.Nodes.OfType<ContainerNode>().Single().Bounds.Location);
        }

        [Fact]
        public void PastedTextGoesIntoTheOneSelectedNoteOnly()
        {
            Ui.Start();
            ShapeNode first = Ui.Note(16, 16);
            Clipboard.Clear();
            UtilMenu.menuPaste();

            Clipboard.SetText("pasted");
            UtilMenu.menuPaste();
            ShapeNode second = Ui.Note(16, 80);
            Clipboard.SetText("both");
            // Going by the test's name, this paste meets more than one selected note. The asserts
            // show that the text then goes into neither note and adds no note.
            UtilMenu.menuPaste();

            Assert.Equal("pasted", first.Text);
            Assert.Equal("", second.Text);
            Assert.Equal(2, Ui.Diagram.Items.Count);
        }

        [Fact]
        public void GroupedNotesMoveTogetherOnceEachAndUngroupedAlone()
        {
            Ui.Start();
            ShapeNode a = Ui.Note(16, 16), b = Ui.Note(16, 80), c = Ui.Note(16, 144);
            ShapeNode outside = Ui.Note(300, 16);
            // Ctrl+G groups the selection, so this note is deselected to keep it out of the group;
            // its x stays 300 throughout.
            outside.Selected = false;

            Ui.Key(Keys.Control | Keys.G);
            b.Move(24, 80);
            Assert.Equal(new[] { 24f, 24, 24, 300 }, new[] { a, b, c, outside }.Select(n => n.Bounds.X));
            Ui.Click(60, 36);
            // The point (60, 36) lies inside a, which spans 16 to 144 across and 16 to 56 down.
            // Dragging it 8 to the right moves each member once, from 24 to 32.
            Ui.Drag(60, 36, 68, 36);
            Assert.Equal(new[] { 32f, 32, 32, 300 }, new[] { a, b, c, outside }.Select(n => n.Bounds.X));
            UtilMenu.menuSelectAll();
            UtilDatagram.SelectedUngroup();
            // After ungrouping, moving a leaves b and c at 32, and no note keeps a MasterGroup.
            a.Move(40, 16);

            Assert.Equal(new[] { 40f, 32, 32 }, new[] { a, b, c }.Select(n => n.Bounds.X));
            Assert.All(new[] { a, b, c }, n => Assert.Null(n.MasterGroup));
        }
    }
}
