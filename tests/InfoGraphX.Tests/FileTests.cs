/*
 * Checks file handling through the Ui helpers and the static Util classes: saving and reopening a
 * diagram, rejecting files that are not diagrams, PNG export, the settings and theme files read
 * from Project.Folder() at start, and notes made from dropped files. Each test deletes the files
 * it writes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MindFusion.Diagramming;
using Xunit;

namespace InfoGraphX.Tests
{
    public class FileTests
    {
        [Fact]
        public void SaveThenOpenKeepsNotesLinksGroupsAndThePage()
        {
            string file = Path.GetTempFileName();
            Ui.Start();
            // A fresh start has nothing to save. The edits below turn NeedsSaving on, and Save
            // turns it off again.
            Assert.False(Project.NeedsSaving());
            ShapeNode a = Ui.Note(16, 16), b = Ui.Note(16, 80);
            Ui.Key(Keys.Control | Keys.G);
            Ui.Note(300, 200);
            Ui.Diagram.Selection.Clear();
            // The drag starts inside the first note (16 to 144 across, 16 to 56 down) and ends
            // inside the third (300 to 428, 200 to 240), which draws a link between them.
            Ui.Drag(80, 36, 360, 220);
            a.Text = "A";
            a.HyperLink = "http://example.org/";
            UtilDatagram.SetDatagramWidth(900);
            UtilDatagram.SetBackColor(Color.Beige);
            Assert.True(Project.NeedsSaving());
            Project.SetFileName(file);
            UtilIO.Save();
            Assert.False(Project.NeedsSaving());

            Ui.Start();
            // After the restart, the file name, page, colour, notes, link and group asserted below
            // must all come back through LoadXML, leaving nothing to save.
            UtilIO.LoadXML(file);

            Assert.Equal(file, Project.ReadFileName());
            Assert.False(Project.NeedsSaving());
            Assert.Equal(900, Ui.Diagram.Bounds.Width);
            Assert.Equal(Color.Beige, UtilDatagram.GetBackColor());
            ShapeNode[] notes = Ui.Diagram.Items.OfType<ShapeNode>().ToArray();
            Assert.Equal(3, notes.Length);
            Assert.Equal("A", notes[0].Text);
            Assert.Equal("http://example.org/", notes[0].HyperLink);
            Assert.Equal(Color.Navy, notes[0].Pen.Color);
            // (222, 128) is halfway between the centres of the first note, (80, 36), and the
            // third, (364, 220).
            Assert.IsType<DiagramLink>(Ui.Diagram.GetItemAt(new PointF(222, 128), false));
            // The second note follows the first, so the Ctrl+G group survived the round trip.
            notes[0].Move(24, 16);
            Assert.Equal(24, notes[1].Bounds.X);
            File.Delete(file);
        }

        [Fact]
        public void AFileThatIsNotADiagramFailsBothLoaders()
        {
            string file = Path.GetTempFileName();
            Ui.Start();
            // Each loader must reject both plain text and well-formed XML with a different root.
            foreach (string text in new[] { "not a diagram", "<Theme/>" })
            {
                File.WriteAllText(file, text);
                Assert.ThrowsAny<Exception>(() => Ui.Diagram.LoadFromXml(file));
                Assert.ThrowsAny<Exception>(() => Ui.Diagram.LoadFromFile(file));
            }
            File.Delete(file);
        }

        [Fact]
        public void ExportPictureWritesThePageAsPng()
        {
            string file = Path.GetTempFileName();
            Ui.Start();
            Ui.Note(16, 16);

            // SavePNG is not public, so it is reached by reflection as a static method whose only
            // argument is the target path.
            typeof(UtilIO).GetMethod("SavePNG", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { file });

            using (Bitmap picture = new Bitmap(file))
            {
                Assert.Equal(new Size(816, 1056), picture.Size);
                // (60, 16) lies on the top edge of the note at (16, 16), so it must show the Navy
                // outline. (601, 603) is far from the note and must be white page.
                Assert.Equal(Color.Navy.ToArgb(), picture.GetPixel(60, 16).ToArgb());
                Assert.Equal(Color.White.ToArgb(), picture.GetPixel(601, 603).ToArgb());
            }
            File.Delete(file);
        }

        [Fact]
        public void SettingsSavedByTheSettingsWindowAreReadAtTheNextStart()
        {
            string file = Path.Combine(Project.Folder(), "Settings.xml");
            Ui.Start();
            ProxySettings proxy = new ProxySettings();
            proxy.ShowMiniMap = false;
            proxy.AutoSize = true;
            proxy.MouseWheelBehavior = UtilSettings.MouseWheelToggle.Scroll;
            // The window's Save button writes Settings.xml. The proxy is changed afterwards
            // without saving, so the next start can show the saved values only by reading the
            // file.
            UtilMenu.menuSettings();
            UISettings settings = Application.OpenForms.OfType<UISettings>().Single();
            ((Button)settings.Controls["butSave"]).PerformClick();
            proxy.ShowMiniMap = true;
            proxy.MouseWheelBehavior = UtilSettings.MouseWheelToggle.Zoom;

            MainWindow window = Ui.Start();
            File.Delete(file);

            Assert.False(window.miniMap.Visible);
            Assert.True(UtilSettings.GetAutoSize());
            Assert.Equal(UtilSettings.MouseWheelToggle.Scroll, UtilSettings.GetMouseWheelBehavior());
            // The saved values still hold in UtilSettings after the file is deleted, so these
            // calls put them back for later tests.
            UtilSettings.SetMiniMapToggle(true);
            UtilSettings.SetAutoSize(false);
            UtilSettings.SetMouseWheelBehavior(UtilSettings.MouseWheelToggle.Zoom);
        }

        [Fact]
        public void ThemeBesideTheExeOverridesTheBuiltInDefaults()
        {
            string file = Path.Combine(Project.Folder(), "theme.xml");
            // The theme sets only a few values and includes an element no reader knows. Start-up
            // must apply the known values and skip the unknown one.
            File.WriteAllText(file, "<Theme><Diagram><GridColor>LightGray</GridColor><Unknown>1</Unknown></Diagram>"
                + "<Notes><DefaultFillColor>LightYellow</DefaultFillColor><Shape>Ellipse</Shape></Notes>"
                + "<Links><ArrowHead>Circle</ArrowHead></Links></Theme>");

            Ui.Start();
            File.Delete(file);

            Assert.Equal(Color.LightGray, Ui.Diagram.GridColor);
            Assert.Equal(Color.LightYellow, UtilNotes.GetDefaultFillColor());
            Assert.Equal("Ellipse", Ui.Diagram.DefaultShape.Id);
            Assert.Equal(ArrowHead.Circle, Ui.Diagram.LinkHeadShape);
            // GridSizeX is missing from the theme, so it keeps its built-in value of 8.
            Assert.Equal(8, Ui.Diagram.GridSizeX);
        }

        [Fact]
        public void DroppedFilesBecomeIconAndNameNotesLinkingToTheFile()
        {
            string[] files = { Path.GetTempFileName(), Path.GetTempFileName() };
            Ui.Start();

            EventsDatagram.DragDrop(Ui.View, new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 300, 300,
                DragDropEffects.All, DragDropEffects.All));

            // Each dropped file gives an icon note followed by a name note, so file i's pair sits
            // at indexes 2i and 2i + 1.
            ShapeNode[] notes = Ui.Diagram.Items.OfType<ShapeNode>().ToArray();
            Assert.Equal(4, notes.Length);
            for (int i = 0; i < 2; i++)
            {
                ShapeNode icon = notes[2 * i], name = notes[2 * i + 1];
                Assert.Equal(new SizeF(32, 32), icon.Bounds.Size);
                Assert.NotNull(icon.Image);
                Assert.Equal(UtilIO.SplitFileName(files[i]), name.Text);
                Assert.Equal(files[i], icon.HyperLink);
                Assert.Equal(files[i], name.HyperLink);
                // Each note of a pair is the main item of the other's master group.
                Assert.Same(name, icon.MasterGroup.MainItem);
                Assert.Same(icon, name.MasterGroup.MainItem);
            }
            // The second pair starts no higher than the bottom of the first pair's name note, so
            // the pairs are stacked.
            Assert.True(notes[2].Bounds.Top >= notes[1].Bounds.Bottom);
            Assert.Empty(Ui.Diagram.Selection.Items);
            // A missing file still yields an icon, and GetFolderName keeps the trailing backslash.
            Assert.NotNull(UtilIO.GetIcon(@"C:\docs\missing.txt"));
            Assert.Equal(@"C:\docs\", UtilIO.GetFolderName(@"C:\docs\first.txt"));
            Array.ForEach(files, File.Delete);
        }
    }
}
