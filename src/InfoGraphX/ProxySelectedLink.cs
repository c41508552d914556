/*
 * Wraps one DiagramLink so its settings can be edited as plain properties. The Category attributes
 * group them the way a property grid shows them. Every getter reads the link live and every setter
 * writes straight back, so the proxy holds no copy of any value. Some properties rename the link's
 * own members: Sections is SegmentCount, AutoCenter is Dynamic and ArrowHead is HeadShape.
 * Thickness, Color, HeadColor and Dashed go through UtilLinks.
 */
using System.ComponentModel;
using System.Drawing;
using MindFusion.Diagramming;

namespace InfoGraphX
{
    class ProxySelectedLink
    {
        /// <summary>
        /// Set once by the constructor; every property reads and writes this one link.
        /// </summary>
        private DiagramLink selectedLink;
        public ProxySelectedLink(DiagramLink link)
        {
            selectedLink = link;
        }
        [Category("Text")]
        public Color TextColor
        {
            get
            {
                return selectedLink.TextColor;
            }
            set
            {
                selectedLink.TextColor = value;
            }
        }
        [Category("Text")]
        public Font Font
        {
            get
            {
                return selectedLink.Font;
            }
            set
            {
                selectedLink.Font = value;
            }
        }
        [Category("+")]
        public short Sections
        {
            // Exposed as a short to match SegmentCount, so values are limited to that type's
            // range.
            get { return selectedLink.SegmentCount; }
            set { selectedLink.SegmentCount = value; }
        }
        [Category("Behavior")]
        public bool AutoCenter
        {
            // AutoCenter shows and sets the link's Dynamic flag under a different name.
            get { return selectedLink.Dynamic; }
            set { selectedLink.Dynamic = value; }
        }
        [Category("Behavior")]
        public LinkStyle Style
        {
            get { return selectedLink.Style; }
            set { selectedLink.Style = value; }
        }
        [Category("Appearance")]
        public ArrowHead ArrowHead
        {
            get { return selectedLink.HeadShape; }
            set { selectedLink.HeadShape = value; }
        }
        [Category("Appearance")]
        public int ArrowHeadSize
        {
            // HeadShapeSize is cast to int when read, so a fractional size appears truncated; for
            // example, 7.6 reads as 7. The setter passes the int back unchanged.
            get { return (int)selectedLink.HeadShapeSize; }
            set { selectedLink.HeadShapeSize = value; }
        }
        [Category("Behavior")]
        public LinkTextStyle TextStyle
        {
            get { return selectedLink.TextStyle; }
            set { selectedLink.TextStyle = value; }
        }
        [Category("Appearance")]
        public int Thickness
        {
            get { return UtilLinks.GetLinkWidth(selectedLink); }
            set { UtilLinks.SetLinkWidth(selectedLink, value); }
        }
        [Category("Appearance")]
        public System.Drawing.Color Color
        {
            get { return UtilLinks.GetLinkColor(selectedLink); }
            set { UtilLinks.SetLinkColor(selectedLink, value); }
        }
        [Category("Appearance")]
        public System.Drawing.Color HeadColor
        {
            get { return UtilLinks.GetLinkHeadColor(selectedLink); }
            set { UtilLinks.SetLinkHeadColor(selectedLink, value); }
        }
        [Category("+")]
        public bool Dashed
        {
            get { return UtilLinks.GetLinkDash(selectedLink); }
            set { UtilLinks.SetLinkDash(selectedLink, value); }
        }
    }
}
