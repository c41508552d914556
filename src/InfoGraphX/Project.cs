using System.IO;

using MindFusion.Diagramming.WinForms;

namespace InfoGraphX
{
    /// <summary>
    /// The open document: its view, the main window that shows it, and its file name.
    /// </summary>
    public static class Project
    {
        static DiagramView view;
        static MainWindow mainWindow;
        static string fileName = "";

        /// <summary>
        /// Starts a new, unnamed document in the view.
        /// </summary>
        public static void Init(DiagramView _view, MainWindow _mainWindow)
        {
            view = _view;
            mainWindow = _mainWindow;
            SetFileName("");
        }

        public static DiagramView GetView()
        {
            return view;
        }

        public static MainWindow GetMainWindow()
        {
            return mainWindow;
        }

        public static void SetFileName(string _fileName)
        {
            fileName = _fileName;
            mainWindow.Text = IsKnown() ? Path.GetFileName(fileName) + " - InfoGraphX" : "InfoGraphX";
        }

        public static string ReadFileName()
        {
            return fileName;
        }

        public static bool IsKnown()
        {
            return fileName != "";
        }

        /// <summary>
        /// True once an item was created, deleted or changed since the last New, Open or Save.
        /// </summary>
        public static bool NeedsSaving()
        {
            return view.Diagram.Modified;
        }

        /// <summary>
        /// The folder of the program's exe, where Settings.xml and theme.xml live.
        /// </summary>
        public static string Folder()
        {
            return Path.GetDirectoryName(typeof(Project).Assembly.Location);
        }

        public static void ShowMiniMap()
        {
            mainWindow.ShowPart(mainWindow.miniMap, true);
        }

        public static void HideMiniMap()
        {
            mainWindow.ShowPart(mainWindow.miniMap, false);
        }

        public static void ShowSideBar()
        {
            mainWindow.ShowPart(mainWindow.sideBar, true);
        }

        public static void HideSideBar()
        {
            mainWindow.ShowPart(mainWindow.sideBar, false);
        }
    }
}
