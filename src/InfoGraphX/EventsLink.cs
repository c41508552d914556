using MindFusion.Diagramming;

namespace InfoGraphX
{
    class EventsLink
    {
        /// <summary>
        /// If any nodes are also selected, this hands over to the multi-select grid and does not
        /// attach the single-link proxy.
        /// </summary>
        public static void LinkSelected(object sender, LinkEventArgs e)
        {
			Diagram datagram = UtilDatagram.GetDatagram();
			if (datagram.Selection.Nodes.Count > 0) {
				UtilMultiSelect.MultiSelect ();
				return;
			}
			UtilGrid.AttachSelectedLink(e.Link);
        }
        public static void LinkDeselected(object sender, LinkEventArgs e)
        {
            UtilGrid.DetachSelectedLink();
        }
    }
}
