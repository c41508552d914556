// Stand-in for the diagram library's enumerations, event arguments and handlers, written from
// this program's calls alone. Enumerations the property grids edit hold the values the stand-in
// draws; the others hold the values the program sets.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace MindFusion.Diagramming
{
    public enum ArrowHead { None, Triangle, Arrow, Circle }
    public enum LinkStyle { Straight, Bezier, Cascading }
    public enum LinkTextStyle { Center, Rotate }
    public enum GridStyle { Lines, Points }
    public enum AutoResize { None, RightAndDown }
    public enum ShadowsStyle { OneLevel }
    public enum ShowAnchors { Selected }
    public enum HandlesStyle { EasyMove, HatchHandles }
    public enum Behavior { Design }
    public enum ControlMouseAction { Select }
    public enum DelKeyAction { DeleteSelection }
    public enum MouseButtonActions { Drag, Modify }
    public enum ModificationStart { SelectedOnly }
    public enum AdjustmentHandles { All }
    public enum AttachToNode { Top, Bottom, Subordinate }
    public enum FitSize { Grow }

    public class DiagramItemCollection : List<DiagramItem> { }
    public class DiagramNodeCollection : List<DiagramNode> { }

    public class NodeEventArgs : EventArgs
    {
        internal NodeEventArgs(DiagramNode node) { Node = node; }
        public DiagramNode Node { get; private set; }
    }

    public class LinkEventArgs : EventArgs
    {
        internal LinkEventArgs(DiagramLink link) { Link = link; }
        public DiagramLink Link { get; private set; }
    }

    public class DiagramEventArgs : EventArgs
    {
        internal DiagramEventArgs(PointF mousePosition) { MousePosition = mousePosition; }
        /// <summary>
        /// In page units.
        /// </summary>
        public PointF MousePosition { get; private set; }
    }

    public class ContainerChildEventArgs : EventArgs
    {
        internal ContainerChildEventArgs(ContainerNode container) { Container = container; }
        public ContainerNode Container { get; private set; }
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public delegate void LinkEventHandler(object sender, LinkEventArgs e);
    public delegate void DiagramEventHandler(object sender, DiagramEventArgs e);
    public delegate void ContainerChildEventHandler(object sender, ContainerChildEventArgs e);
}
