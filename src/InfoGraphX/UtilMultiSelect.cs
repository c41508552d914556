using MindFusion.Diagramming;

namespace InfoGraphX
{
    public static class UtilMultiSelect
    {
        /// <summary>
        /// The Selected grid edits every selected note and link; the proxy keeps the live
        /// selection, so it follows later changes to it.
        /// </summary>
        public static void MultiSelect()
        {
            Diagram datagram = UtilDatagram.GetDatagram();
            Project.GetMainWindow().gridSelected.SelectedObject = new ProxySelectedNotesAndLinks(datagram.Selection.Items);
        }
    }
}
