using System;
using System.Drawing;
using System.Windows.Forms;

using MindFusion.Diagramming.WinForms;

namespace InfoGraphX
{
    /// <summary>
    /// The main window: the menu bar, the page in a DiagramView, and a side bar with the property
    /// grids above the mini map. The view's own KeyDown handles the Ctrl keys, so the menu items
    /// only show them.
    /// </summary>
    public class MainWindow : System.Windows.Forms.Form
    {
        private DiagramView datagramView;
        private System.Windows.Forms.MenuStrip menuBar;
        private System.Windows.Forms.Panel rightPanel;
        internal System.Windows.Forms.TabControl sideBar;
        internal System.Windows.Forms.PropertyGrid gridDiagram;
        internal System.Windows.Forms.PropertyGrid gridNotes;
        internal System.Windows.Forms.PropertyGrid gridLinks;
        internal System.Windows.Forms.PropertyGrid gridSelected;
        internal Overview miniMap;

        private void InitializeComponent()
        {
            this.datagramView = new DiagramView();
            this.menuBar = new System.Windows.Forms.MenuStrip();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.sideBar = new System.Windows.Forms.TabControl();
            this.gridDiagram = AddGrid("Diagram");
            this.gridNotes = AddGrid("Notes");
            this.gridLinks = AddGrid("Links");
            this.gridSelected = AddGrid("Selected");
            this.miniMap = new Overview();
            this.SuspendLayout();
            // 
            // datagramView
            // 
            this.datagramView.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // menuBar
            // 
            ToolStripMenuItem fileMenu = AddMenu("File");
            AddItem(fileMenu, "New", "", delegate { UtilDatagram.New(); });
            AddItem(fileMenu, "Open...", "", delegate { UtilIO.Load(); });
            AddItem(fileMenu, "Save", "", delegate { UtilIO.Save(); });
            AddItem(fileMenu, "Save As...", "", delegate { UtilIO.SaveAs(); });
            AddItem(fileMenu, "Export Picture...", "", delegate { UtilIO.SavePic(); });
            AddItem(fileMenu, "Exit", "", delegate { Close(); });
            ToolStripMenuItem editMenu = AddMenu("Edit");
            AddItem(editMenu, "Undo", "Ctrl+Z", delegate { UtilMenu.menuUndo(); });
            AddItem(editMenu, "Redo", "Ctrl+Y", delegate { UtilMenu.menuRedo(); });
            AddItem(editMenu, "Cut", "Ctrl+X", delegate { UtilMenu.menuCut(); });
            AddItem(editMenu, "Copy", "Ctrl+C", delegate { UtilMenu.menuCopy(); });
            AddItem(editMenu, "Paste", "Ctrl+V", delegate { UtilMenu.menuPaste(); });
            AddItem(editMenu, "Select All", "Ctrl+A", delegate { UtilMenu.menuSelectAll(); });
            AddItem(editMenu, "Find...", "", delegate { new UISearch().ShowDialog(this); });
            ToolStripMenuItem notesMenu = AddMenu("Notes");
            AddItem(notesMenu, "New Box", "", delegate { NewBox(); });
            AddItem(notesMenu, "Group", "Ctrl+G", delegate { UtilDatagram.SelectedGroup(); });
            AddItem(notesMenu, "Ungroup", "", delegate { UtilDatagram.SelectedUngroup(); });
            AddItem(notesMenu, "Size as Default", "", delegate { UtilDatagram.SetSizeAsDefault(); });
            AddItem(notesMenu, "Size to Default", "", delegate { UtilDatagram.SetSizeToDefault(); });
            ToolStripMenuItem toolsMenu = AddMenu("Tools");
            AddItem(toolsMenu, "Settings...", "", delegate { UtilMenu.menuSettings(); });
            // 
            // sideBar
            // 
            this.sideBar.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // miniMap
            // 
            this.miniMap.DiagramView = this.datagramView;
            this.miniMap.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.miniMap.Height = 220;
            // 
            // rightPanel
            // 
            this.rightPanel.Controls.Add(this.sideBar);
            this.rightPanel.Controls.Add(this.miniMap);
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightPanel.Width = 280;
            // 
            // MainWindow
            // 
            this.ClientSize = new System.Drawing.Size(1100, 760);
            this.Controls.Add(this.datagramView);
            this.Controls.Add(this.rightPanel);
            this.Controls.Add(this.menuBar);
            this.MainMenuStrip = this.menuBar;
            this.Name = "MainWindow";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Joins the program in the order its parts need: the project, the diagram, the file
        /// dialogs, the grids, then the saved settings.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            Project.Init(datagramView, this);
            UtilDatagram.Init(datagramView);
            UtilIO.InitIO(
                new OpenFileDialog { Filter = "InfoGraphX project (*.igx)|*.igx" },
                new SaveFileDialog { Filter = "InfoGraphX project (*.igx)|*.igx", DefaultExt = "igx" },
                new SaveFileDialog { Filter = "PNG picture (*.png)|*.png", DefaultExt = "png" });
            UtilGrid.AttachProxies();
            UtilSettings.Load();
        }

        private ToolStripMenuItem AddMenu(string text)
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(text);
            this.menuBar.Items.Add(menu);
            return menu;
        }

        private void AddItem(ToolStripMenuItem menu, string text, string keys, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text, null, click);
            item.ShortcutKeyDisplayString = keys;
            menu.DropDownItems.Add(item);
        }

        /// <summary>
        /// A tab of the side bar holding a property grid; edits show on the page at once.
        /// </summary>
        private PropertyGrid AddGrid(string text)
        {
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            grid.ToolbarVisible = false;
            grid.PropertyValueChanged += delegate { Project.GetView().Invalidate(); };
            TabPage page = new TabPage(text);
            page.Controls.Add(grid);
            this.sideBar.TabPages.Add(page);
            return grid;
        }

        /// <summary>
        /// A new box near the top left of the visible part of the page.
        /// </summary>
        private void NewBox()
        {
            DiagramView view = Project.GetView();
            UtilContainer.NewBox(view.ScrollX + 16, view.ScrollY + 16, view.Diagram);
        }

        /// <summary>
        /// Shows or hides the side bar or the mini map; the right panel shows while either does.
        /// </summary>
        internal void ShowPart(Control part, bool visible)
        {
            part.Visible = visible;
            this.rightPanel.Visible = UtilSettings.GetSideBarToggle() || UtilSettings.GetMiniMapToggle();
        }

        /// <summary>
        /// Puts a new view where the old one was, with the mini map, the grids and the mouse wheel
        /// setting following it.
        /// </summary>
        public void AttachDatagramView(DiagramView view)
        {
            this.Controls.Remove(this.datagramView);
            this.datagramView = view;
            this.Controls.Add(view);
            view.BringToFront();
            this.miniMap.DiagramView = view;
            UtilGrid.AttachProxies();
            UtilSettings.SetMouseWheelBehavior(UtilSettings.GetMouseWheelBehavior());
        }

        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            UtilDialog.AskToSaveData(e);
        }
    }
}
