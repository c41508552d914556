using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using MindFusion.Drawing; // ArrowHeadExtended
using Pen = MindFusion.Drawing.Pen;
using SolidBrush = MindFusion.Drawing.SolidBrush;

namespace InfoGraphX
{
  /// <summary>
  /// New Link navigators
  /// </summary>
  public static class UtilLinks
  {
    // Get core Diagram object
    static Diagram GetDatagram()
    {
      // Every call fetches the current view, so settings follow whichever diagram is open.
      DiagramView view = Project.GetView();
      Diagram datagram = view.Diagram;

      return datagram;
    }

    /// <summary>
    /// For creating new links 
    /// </summary>
    public static ArrowHead GetArrowHead()
    {
      Diagram datagram = GetDatagram();
      ArrowHead style = datagram.LinkHeadShape;

      return style;
    }

    /// <summary>
    /// For creating new links 
    /// </summary>
    public static void SetArrowHead(ArrowHead arrowHead)
    {
      Diagram datagram = GetDatagram();
      datagram.LinkHeadShape = arrowHead;
    }

    /// <summary>
    /// For creating new links 
    /// </summary>
    public static int GetArrowHeadSize()
    {
      Diagram datagram = GetDatagram();
      // Head size is truncated to int, e.g. 5.5 reads back as 5.
      return (int)datagram.LinkHeadShapeSize;
    }

    /// <summary>
    /// For creating new links 
    /// </summary>
    public static void SetArrowHeadSize(int size)
    {
      Diagram datagram = GetDatagram();
      datagram.LinkHeadShapeSize = size;
    }

    /// <summary>
    /// For creating new links 
    /// </summary>
    public static int GetArrowThickness()
    {
      Diagram datagram = GetDatagram();
      Pen pen = datagram.LinkPen;

      return (int)pen.Width;
    }

    /// <summary>
    /// For creating new links 
    /// </summary>
    public static void SetArrowThickness(int thickness)
    {
      Diagram datagram = GetDatagram();
      Color color = datagram.LinkPen.Color;
      // A new pen keeps the colour but drops any other pen settings, such as dash style.
      Pen pen = new Pen(color, thickness);

      datagram.LinkPen = pen;
    }

    /// <summary>
    /// Dynamic or fixed end points
    /// </summary>
    public static bool GetArrowDynamic()
    {
      Diagram datagram = GetDatagram();
      return datagram.DynamicLinks;
    }

    /// <summary>
    /// Dynamic or fixed end points
    /// </summary>
    public static void SetArrowDynamic(bool toggle)
    {
      Diagram datagram = GetDatagram();
      datagram.DynamicLinks = toggle;
    }

    /// <summary>
    /// Link style
    /// </summary>
    public static LinkStyle GetLinkStyle()
    {
      Diagram datagram = GetDatagram();
      return datagram.LinkStyle;
    }

    /// <summary>
    /// Link style
    /// </summary>
    public static void SetLinkStyle(LinkStyle linkStyle)
    {
      Diagram datagram = GetDatagram();
      datagram.LinkStyle = linkStyle;
    }

    /// <summary>
    /// Link width
    /// </summary>
    public static int GetLinkWidth(DiagramLink link)
    {
      return (int)link.Pen.Width;
    }

    /// <summary>
    /// Link width
    /// </summary>
    public static void SetLinkWidth(DiagramLink link, int width)
    {
      Color color = link.Pen.Color;
      var pen = new Pen(color, width);
      // Line and arrowhead share the same pen so they match in width and colour.
      link.Pen = pen;
      link.HeadPen = pen;
    }

    /// <summary>
    /// Link color
    /// </summary>
    public static Color GetLinkColor(DiagramLink link)
    {
      return link.Pen.Color;
    }

    /// <summary>
    /// Link color
    /// </summary>
    public static void SetLinkColor(DiagramLink link, Color color)
    {
      float width = link.Pen.Width;
      // Width is carried over as a float, so fractional widths survive a colour change.
      var pen = new Pen(color, width);
      link.Pen = pen;
      link.HeadPen = pen;
    }

    /// <summary>
    /// Link color
    /// </summary>
    public static Color GetLinkHeadColor(DiagramLink link)
    {
      // Cast assumes the link brush is a SolidBrush; other brush types throw here.
      var brush = (SolidBrush)link.Brush;

      return brush.Color;
    }

    /// <summary>
    /// Link color
    /// </summary>
    public static void SetLinkHeadColor(DiagramLink link, Color color)
    {
      var brush = new SolidBrush(color);

      link.Brush = brush;
    }

    /// <summary>
    /// Number of link segments
    /// </summary>
    public static int GetLinkSections()
    {
      Diagram datagram = GetDatagram();
      return datagram.LinkSegments;
    }

    /// <summary>
    /// Number of segments for the radial and orthogonal link
    /// </summary>
    public static void SetLinkSections(int number)
    {
      Diagram datagram = GetDatagram();
      // Values outside the short range wrap when cast.
      datagram.LinkSegments = (short)number;
    }

    /// <summary>
    /// Link color
    /// </summary>
    public static Color GetLinkColor()
    {
      Diagram datagram = GetDatagram();

      Pen pen = datagram.LinkPen;
      return pen.Color;
    }

    /// <summary>
    /// Link color
    /// </summary>
    public static void SetLinkColor(Color color)
    {
      Diagram datagram = GetDatagram();

      Pen oldPen = datagram.LinkPen;

      var pen = new Pen(color, oldPen.Width);
      datagram.LinkPen = pen;
    }

    /// <summary>
    /// Line style
    /// </summary>
    public static bool GetLinkDash(DiagramLink link)
    {
      Pen pen = link.Pen;

      // Only Dash counts as dashed; dot or dash-dot styles read as false.
      if (pen.DashStyle == System.Drawing.Drawing2D.DashStyle.Dash)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Line style
    /// </summary>
    public static void SetLinkDash(DiagramLink link, bool dash)
    {
      if (dash)
      {
        // Changes the existing pen in place, so any link sharing that pen changes with it.
        link.Pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
      }
      else
      {
        link.Pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
      }
    }
  }
}
