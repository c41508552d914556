/*
 * Covers view navigation and boxes: the middle button pans, and the wheel zooms or scrolls as
 * UtilSettings selects. A note dropped into a ContainerNode moves with the box and can be grouped
 * under it.
 */
using System.Drawing;
using System.Windows.Forms;
using MindFusion.Diagramming;
using Xunit;

namespace InfoGraphX.Tests
{
    public class ViewTests
    {
        [Fact]
        public void WheelZoomsWithinItsBoundsOrScrollsAsSettingsSayAndTheMiddleButtonDrags()
        {
            Ui.Start();
            MouseEventArgs up = new MouseEventArgs(MouseButtons.None, 0, 10, 10, 120);
            MouseEventArgs down = new MouseEventArgs(MouseButtons.None, 0, 10, 10, -120);

            Ui.Send(Ui.View, "OnMouseDown", new MouseEventArgs(MouseButtons.Middle, 1, 100, 100, 0));
            Ui.Send(Ui.View, "OnMouseMove", new MouseEventArgs(MouseButtons.Middle, 0, 60, 70, 0));
            Ui.Send(Ui.View, "OnMouseUp", new MouseEventArgs(MouseButtons.Middle, 1, 60, 70, 0));
            // Dragging the middle button from (100, 100) to (60, 70) scrolls by the opposite
            // amount, 40 and 30.
            Assert.Equal(new PointF(40, 30), new PointF(Ui.View.ScrollX, Ui.View.ScrollY));
            Ui.Send(Ui.View, "OnMouseWheel", up);
            // Zoom already sits at its upper bound of 100, so a wheel-up notch leaves it there.
            Assert.Equal(100, Ui.View.ZoomFactor);
            Ui.Send(Ui.View, "OnMouseWheel", down);
            Assert.Equal(93, Ui.View.ZoomFactor);
            for (int i = 0; i < 20; i++)
                Ui.Send(Ui.View, "OnMouseWheel", down);
            // One notch down gives 93, and twenty more stop at the lower bound of 2.
            Assert.Equal(2, Ui.View.ZoomFactor);
            UtilSettings.SetMouseWheelBehavior(UtilSettings.MouseWheelToggle.Scroll);
            Ui.Send(Ui.View, "OnMouseWheel", down);
            // In scroll mode one notch down moves 150 units; the two notches up below bring it
            // back to 0 and no lower.
            Assert.Equal(150, Ui.View.ScrollY);
            Ui.Send(Ui.View, "OnMouseWheel", up);
            Ui.Send(Ui.View, "OnMouseWheel", up);
            UtilSettings.SetMouseWheelBehavior(UtilSettings.MouseWheelToggle.Zoom);

            Assert.Equal(0, Ui.View.ScrollY);
            Assert.Equal(2, Ui.View.ZoomFactor);
        }

        [Fact]
        public void ANoteDraggedIntoABoxBecomesItsChildAndTheBoxKeepsItsMinimumSize()
        {
            Ui.Start();
            ContainerNode box = UtilContainer.NewBox(200, 200, Ui.Diagram);
            ShapeNode note = Ui.Note(16, 16);
            Ui.Click(80, 36);

            Ui.Drag(80, 36, 260, 240);
            Assert.True(box.Bounds.Contains(note.Bounds));
            Assert.Equal(new SizeF(128, 64), box.MinimumSize);
            // The first drag moved the note from 16 to 196 across; moving the box 40 across
            // carries its child to 236.
            box.Move(box.Bounds.X + 40, box.Bounds.Y);
            Assert.Equal(236, note.Bounds.X);
            Ui.Drag(300, 240, 700, 700);

            Assert.Equal(new SizeF(128, 64), box.Bounds.Size);
            // The second drag moves 400 across, so the note ends at 196 + 40 + 400 = 636.
            Assert.Equal(196 + 40 + 400, note.Bounds.X);
            note.Selected = box.Selected = true;
            // After Ctrl+G on both items, and Return with only the note selected, the note's group
            // has the box as its main item.
            Ui.Key(Keys.Control | Keys.G);
            box.Selected = false;
            Ui.Key(Keys.Return);
            Assert.Same(box, note.MasterGroup.MainItem);
        }
    }
}
