/*
 * Points the main window's property grids at proxy objects and redraws them. AttachProxies gives
 * the Diagram, Notes and Links grids fresh proxies together, while the Selected grid here holds
 * either a proxy for one link or nothing.
 */
using MindFusion.Diagramming;

namespace InfoGraphX
{
    /// <summary>
    /// Connects the side bar's property grids to their proxies.
    /// </summary>
    public static class UtilGrid
    {
        public static void AttachProxies()
        {
            MainWindow window = Project.GetMainWindow();
            window.gridDiagram.SelectedObject = new ProxyDatagram();
            window.gridNotes.SelectedObject = new ProxyNotes();
            window.gridLinks.SelectedObject = new ProxyLinks();
            // A fresh set of proxies starts with an empty Selected grid, so it does not keep
            // showing an object from before the reattach.
            DetachSelectedLink();
        }

        public static void ReloadDatagramGrid()
        {
            // Refresh keeps the same proxy and only rereads its values, so changes made outside
            // the grid show up.
            Project.GetMainWindow().gridDiagram.Refresh();
        }

        public static void ReloadNoteGrid()
        {
            Project.GetMainWindow().gridNotes.Refresh();
        }

        public static void ReloadSelectedGrid()
        {
            Project.GetMainWindow().gridSelected.Refresh();
        }

        public static void AttachSelectedLink(DiagramLink link)
        {
            Project.GetMainWindow().gridSelected.SelectedObject = new ProxySelectedLink(link);
        }

        /// <summary>
        /// Empties the Selected grid.
        /// </summary>
        public static void DetachSelectedLink()
        {
            Project.GetMainWindow().gridSelected.SelectedObject = null;
        }
    }
}
