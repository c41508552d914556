/*
 * Static event handlers for the diagram and its view: keyboard shortcuts, clicks, double-clicks,
 * mouse wheel, resizing, node edits, container changes and file drag-and-drop. No handler keeps
 * state of its own. Each one fetches the current diagram or view from UtilDatagram and hands the
 * real work to UtilClipboard, UtilMenu, UtilNotes or UtilGrid. Only one of the two wheel handlers
 * is in use at a time; UtilSettings installs the one for the chosen mode. Several handlers turn
 * view pixels into diagram coordinates by dividing by ZoomFactor/100 and adding the scroll offset.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;

namespace InfoGraphX
{
    class EventsDatagram
    {
        /// <summary>
        /// Ctrl+X, C, V, Z, Y and A each run their action and return at once, so they never reach
        /// the selection handling below. Ctrl+G has no return and falls through, but none of the
        /// later checks match G. The later branches test KeyCode only, so S, W or D held with a
        /// modifier also nudges the selection.
        /// </summary>
        public static void KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.X && e.Modifiers == Keys.Control)
            {
                UtilClipboard.Cut();
                return;
            }
            else if (e.KeyCode == Keys.C && e.Modifiers == Keys.Control)
            {
                UtilClipboard.Copy();
                return;
            }
            else if (e.KeyCode == Keys.V && e.Modifiers == Keys.Control)
            {
                UtilClipboard.Paste();
                return;
            }
            else if (e.KeyCode == Keys.Z && e.Modifiers == Keys.Control)
            {
                UtilMenu.menuUndo();
                return;
            }
            else if (e.KeyCode == Keys.Y && e.Modifiers == Keys.Control)
            {
                UtilMenu.menuRedo();
                return;
            }
            else if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                UtilMenu.menuSelectAll();
                return;
            }
			else if (e.KeyCode == Keys.G && e.Modifiers == Keys.Control) {
				UtilDatagram.SelectedGroup ();
			}
			// When nothing is selected, items is empty: the Return branch fails its count check
			// and the nudge loops do nothing.
			Diagram datagram = UtilDatagram.GetDatagram();
			DiagramItemCollection items = datagram.Selection.Items;
			if (e.KeyCode == Keys.Return) {
				// Return acts only when exactly one item is selected and that item is a ShapeNode;
				// with several items selected, or a link, it does nothing.
				if (items.Count == 1 && items [0] is ShapeNode) {
					ShapeNode selectedNote = (ShapeNode)items [0];
					// Note is iconmode
					if (selectedNote.MasterGroup != null) {
						// A note with a MasterGroup is attached to another node, as the icon and
						// caption pairs built in DragDrop are, so it takes the icon launch path;
						// an unattached note takes the plain URL path.
						UtilNotes.LaunchIconURL (selectedNote);
					} else {
						UtilNotes.LaunchURL (selectedNote);
					}
				}
			} else if (e.KeyCode == Keys.S) {
				// S moves every selected ShapeNode 8 units down, because diagram Y grows downward;
				// links in the selection are skipped. For example, a node at (100, 40) moves to
				// (100, 48).
				foreach (var item in items) {
					if (item is ShapeNode) {
						ShapeNode selectedNote = (ShapeNode)item;
						float X = selectedNote.Bounds.X;
						float Y = selectedNote.Bounds.Y + 8;
						selectedNote.Move (X, Y);
					}
				}
			} else if (e.KeyCode == Keys.W) {
				// W is the reverse of S: Y drops by 8, so (100, 40) moves to (100, 32).
				foreach (var item in items) {
					if (item is ShapeNode) {
						ShapeNode selectedNote = (ShapeNode)item;
						float X = selectedNote.Bounds.X;
						float Y = selectedNote.Bounds.Y - 8;
						selectedNote.Move (X, Y);
					}
				}
			} else if (e.KeyCode == Keys.A) {
				// A moves each selected note 8 units left, so (100, 40) moves to (92, 40). Ctrl+A
				// returned earlier, so it does not reach this branch.
				foreach (var item in items) {
					if (item is ShapeNode) {
						ShapeNode selectedNote = (ShapeNode)item;
						float X = selectedNote.Bounds.X - 8;
						float Y = selectedNote.Bounds.Y;
						selectedNote.Move (X, Y);
					}
				}
			} else if (e.KeyCode == Keys.D) {
				// D moves each selected note 8 units right, so (100, 40) moves to (108, 40).
				foreach (var item in items) {
					if (item is ShapeNode) {
						ShapeNode selectedNote = (ShapeNode)item;
						float X = selectedNote.Bounds.X + 8;
						float Y = selectedNote.Bounds.Y;
						selectedNote.Move (X, Y);
					}
				}
			}
        }
        /// <summary>
        /// A single left click on an item that is already selected starts in-place editing.
        /// ZoomFactor is a percentage, so it is turned into a fraction first. For example, at zoom
        /// 200 with ScrollX 50, pixel X 300 maps to 300 / 2 + 50 = 200 in diagram units.
        /// </summary>
        public static void MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Clicks == 1 && e.Button == MouseButtons.Left)
            {
                Diagram datagram = UtilDatagram.GetDatagram();
                DiagramView view = UtilDatagram.GetDatagramView();
                float zoom = view.ZoomFactor / 100;
                PointF mousePosition = new PointF(e.Location.X / zoom + view.ScrollX, e.Location.Y / zoom + view.ScrollY);
                DiagramItem item = datagram.GetItemAt(mousePosition, true);
                if (item != null && item.Selected)
                {
                    view.BeginEdit(item);
                }
            }
        }
        /// <summary>
        /// The new note is placed up and to the left of the click: 20 units plus the remainder of
        /// the coordinate modulo 8. For example, a click at X 105 gives 105 % 8 = 1, so X = 105 -
        /// 21 = 84.
        /// </summary>
        public static void DoubleClick(object sender, DiagramEventArgs e)
        {
            if (sender is Diagram)
            {
                Diagram datagram = (Diagram)sender;
                float gridDistance = 20;
                float X = e.MousePosition.X - (gridDistance + e.MousePosition.X % 8);
                float Y = e.MousePosition.Y - (gridDistance + e.MousePosition.Y % 8);
                UtilNotes.NewNote(X, Y, datagram);
            }
        }
        public static void SizeChanged(object sender, EventArgs e)
        {
            UtilGrid.ReloadDatagramGrid();
        }
        /// <summary>
        /// Zoom mode. The wheel delta is integer-divided by 16, so a standard notch of 120 changes
        /// zoom by 7 percentage points. The result is applied only when it lies above 1 and at most
        /// 100; a step outside that range is dropped, not clamped. For example, at 98 a step up
        /// gives 105, which is rejected, and zoom stays at 98.
        /// </summary>
        public static void MouseWheel(object sender, MouseEventArgs args)
        {
            DiagramView diagramView = sender as DiagramView;
            float zoom = diagramView.ZoomFactor + (args.Delta / 16);
            if (zoom > 1 && zoom <= 100)
            {
                diagramView.ZoomFactor = zoom;
            }
        }
        /// <summary>
        /// Scroll mode. A positive delta (wheel up) reduces ScrollY and is clamped at 0 for the top
        /// edge. For example, ScrollY 50 with delta 120 gives -70, so ScrollY becomes 0. This
        /// handler sets no lower limit.
        /// </summary>
        public static void MouseWheelScroll(object sender, MouseEventArgs args)
        {
            DiagramView diagramView = sender as DiagramView;
            if (diagramView.ScrollY - args.Delta < 0)
            {
                diagramView.ScrollY = 0;
            }
            else
            {
                diagramView.ScrollY -= args.Delta;
            }
        }
        /// <summary>
        /// After a node changes, any in-place edit on the view is ended before the grid for the
        /// selection is reloaded.
        /// </summary>
        public static void NodeModified(object sender, NodeEventArgs e)
        {
            DiagramView view = UtilDatagram.GetDatagramView();
            view.EndEdit(false);
            UtilGrid.ReloadSelectedGrid();
        }
        /// <summary>
        /// Whenever a child is added, the container's minimum size is set to its current width and
        /// a fixed height of 64.
        /// </summary>
        public static void ContainerChildAdded(object sender, ContainerChildEventArgs e)
        {
            ContainerNode container = e.Container;
            float containerWidth = container.Bounds.Width;
            container.MinimumSize = new SizeF(containerWidth, 64);
        }
        /// <summary>
        /// Only file-list data sets an effect; any other dragged data leaves Effect unchanged.
        /// </summary>
        public static void DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                e.Effect = DragDropEffects.All;
            }
        }
        /// <summary>
        /// Each dropped file becomes a 32×32 icon note with a caption note under it. offsetY builds
        /// up across files, so several files form a vertical column. If one file throws, its
        /// message is shown and the loop goes on to the next file; offsetY keeps whatever that file
        /// had already added.
        /// </summary>
        public static void DragDrop(object sender, DragEventArgs e)
        {
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
			// Calculation of Y for each Drop.
			float offsetY = 0;
			foreach (string file in files) {
                try
                {
					#region Settings
					// Default icon sizes
					float containerWidth = 32;
					float containerHeight = 32;
					// Make sure the icon is completely visible.
					float offsetX = 0;
					// offsetX is half the gap between the default note width and the 32-unit icon,
					// which centres the icon over the caption. For example, a default width of 96
					// gives 96 / 2 - 16 = 32. The caption itself uses X without this offset.
					if (UtilNotes.GetDefaultWidth() > containerWidth) {
						offsetX = UtilNotes.GetDefaultWidth() / 2 - containerWidth / 2;
					} else if (UtilNotes.GetDefaultWidth() < containerWidth) {
						offsetX = containerWidth / 2 - UtilNotes.GetDefaultWidth() / 2;
					}
					// General
					Diagram datagram = UtilDatagram.GetDatagram();
					DiagramView datagramView = UtilDatagram.GetDatagramView();
					float zoom = datagramView.ZoomFactor / 100;
					// Calculate the position of the datagram - position of the mainwindow in absolute x and y (apparantly, it is estimating zero instead of the true position, that is why the extra correcting calculations)
					float X = e.X / zoom - Project.GetMainWindow ().Bounds.X / zoom + datagramView.ScrollX - 80;
					float Y = e.Y / zoom - Project.GetMainWindow ().Bounds.Y / zoom + datagramView.ScrollY - 64 / zoom;
					#endregion
					#region Container
					// Create icon container
					ShapeNode iconContainer = UtilNotes.NewNote (X + offsetX, Y + offsetY, datagram);
					// Sizing happens before offsetY grows, so the caption is placed right under
					// the icon's final 32-unit height.
					iconContainer.Resize (containerWidth, containerHeight);
					offsetY += iconContainer.Bounds.Height;
					// Make it invisible and ready to hide the content
					UtilNotes.SetNoteFrameColor (iconContainer, Color.Transparent);
					#endregion
					#region Icon
					// Create icon
					Icon fileIcon = UtilIO.GetIcon (file);
					// The icon goes to a bitmap, is encoded as PNG in memory and decoded again, so
					// the note's image does not depend on the Icon and bitmap disposed just below.
					// Position is reset so decoding starts at the beginning of the stream.
					// IconData is left open because Image.FromStream needs its stream for the
					// image's lifetime.
					Image icon = fileIcon.ToBitmap ();
					MemoryStream IconData = new MemoryStream ();
					icon.Save (IconData, System.Drawing.Imaging.ImageFormat.Png);
					IconData.Position = 0;
					Image iconPng = Image.FromStream (IconData);
					icon.Dispose ();
					fileIcon.Dispose ();
					iconContainer.Image = iconPng;
					iconContainer.HyperLink = file;
					#endregion
					#region Name
					// Extra - add the name underneath the icon.
					float heightTextContainer = 24;
					// Create name container
					ShapeNode nameContainer = UtilNotes.NewNote (X, Y + offsetY, datagram);
					// The caption keeps the default note width at a height of 24, then
					// ResizeToFitText with Grow enlarges it to fit the file name.
					nameContainer.Resize (nameContainer.Bounds.Width, heightTextContainer);
					offsetY += nameContainer.Bounds.Height;
					// Give it a text (and shrink the container to text width) and make standard font size
					nameContainer.Text = UtilIO.SplitFileName(file);
					nameContainer.Font = new Font ("Tahoma", 10);
					nameContainer.ResizeToFitText (FitSize.Grow);
					nameContainer.HyperLink = file;
					// Make it invisble, so that it is hidden from the display adornment too
					UtilNotes.SetNoteFrameColor (nameContainer, Color.Transparent);
					#endregion
					#region Link
					// Attach both icon and text together to be a solid container
					iconContainer.AttachTo (nameContainer, AttachToNode.Bottom);
					nameContainer.AttachTo (iconContainer, AttachToNode.Top);
					// Final deselect, to make sure the drop is not selected and able to edit directly.
					UtilDatagram.GetDatagram ().Selection.Clear ();
					#endregion
                }
                catch (Exception error)
                {
                    // Catches only errors from the current file, so one bad file does not stop the
                    // rest of the drop.
                    MessageBox.Show(error.Message);
                }
            }
        }
    }
}
