/*
 * Exposes diagram-wide settings as properties for property-grid editing. The class holds no state:
 * each getter and setter forwards straight to a static UtilDatagram method, except AutoSize, which
 * goes to UtilSettings. Because of that, every instance reads and writes the same shared values,
 * and a change made elsewhere through UtilDatagram shows up here on the next read. The Category
 * attributes only decide which group each property appears under.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using MindFusion.Diagramming;
using MindFusion.Drawing;

namespace InfoGraphX
{
  /// <summary>
  /// Properties for Diagram widget
  /// </summary>
  class ProxyDatagram
  {
    public ProxyDatagram()
    {
    }

    [Category("Size")]
    public int Width
    {
      // If the width is stored as a fractional number, the int cast drops the fraction, e.g. 800.6
      // reads as 800, so writing the read value back can change it slightly; Height behaves the
      // same.
      get { return (int)UtilDatagram.GetDatagramWidth(); }
      set { UtilDatagram.SetDatagramWidth(value); }
    }

    [Category("Size")]
    public int Height
    {
      get { return (int)UtilDatagram.GetDatagramHeight(); }
      set { UtilDatagram.SetDatagramHeight(value); }
    }

    [Category("Appearance")]
    public Color BackColor
    {
      get { return UtilDatagram.GetBackColor(); }
      set { UtilDatagram.SetBackColor(value); }
    }

    [Category("Appearance")]
    public Image BackImage
    {
      get { return UtilDatagram.GetBackImage(); }
      set { UtilDatagram.SetBackImage(value); }
    }

    [Category("Appearance")]
    public ImageAlign BackImageAlignment
    {
      get { return UtilDatagram.GetBackImageAlign(); }
      set { UtilDatagram.SetBackImageAlign(value); }
    }

    [Category("Appearance")]
    public int HandleSize
    {
      get { return UtilDatagram.GetHandleSize(); }
      set { UtilDatagram.SetHandleSize(value); }
    }

    [Category("Behavior")]
    public bool AutoSize
    {
      // AutoSize is kept by UtilSettings rather than by the diagram helpers used by every other
      // property here.
      get { return UtilSettings.GetAutoSize(); }
      set { UtilSettings.SetAutoSize(value); }
    }

    [Category("Grid")]
    public Color GridColor
    {
      get { return UtilDatagram.GetGridColor(); }
      set { UtilDatagram.SetGridColor(value); }
    }

    [Category("Grid")]
    public GridStyle GridStyle
    {
      get { return UtilDatagram.GetGridStyle(); }
      set { UtilDatagram.SetGridStyle(value); }
    }

    [Category("Grid")]
    public bool GridVisible
    {
      get { return UtilDatagram.GetGridVisible(); }
      set { UtilDatagram.SetGridVisible(value); }
    }

    [Category("Behavior")]
    public bool NotesExpand
    {
      get { return UtilDatagram.GetNotesExpandable(); }
      set { UtilDatagram.SetNotesExpandable(value); }
    }

    [Category("Appearance")]
    public System.Drawing.Drawing2D.SmoothingMode SmoothingMode
    {
      get { return UtilDatagram.GetSmoothing(); }
      set { UtilDatagram.SetSmoothing(value); }
    }

    /// <summary>
    /// Font and FontColor share the "+" category, so the grid lists them together.
    /// </summary>
    [Category("+")]
    public System.Drawing.Font Font
    {
      get { return UtilDatagram.GetDefaultFont(); }
      set { UtilDatagram.SetDefaultFont(value); }
    }
    
    [Category("+")]
    public Color FontColor
    {
      get { return UtilDatagram.GetDefaultFontColor(); }
      set { UtilDatagram.SetDefaultFontColor(value); }
    }
  }
}
