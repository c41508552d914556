using MindFusion.Diagramming;

namespace InfoGraphX
{
    class EventsLink
    {
        /// <summary>
        /// If anything else is also selected, this hands over to the multi-select grid and does not
        /// attach the single-link proxy.
        /// </summary>
        public static void LinkSelected(object sender, LinkEventArgs e)
        {
			Diagram datagram = UtilDatagram.GetDatagram();
			if (datagram.Selection.Items.Count > 1) {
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
