/*
 * Exposes the defaults for new notes as grid-editable properties. Like the diagram proxy, it keeps
 * no state and forwards every getter and setter to a static UtilNotes method, so all instances
 * share the same defaults. Properties are grouped by Category, with the text settings under "Note
 * text".
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using MindFusion.Diagramming;
using MindFusion.Drawing;

namespace InfoGraphX
{
  /// <summary>
  /// Proxy properties for Notes (Box)
  /// </summary>
  class ProxyNotes
  {
    public ProxyNotes()
    {
    }

    [Category("Size")]
    public int DefaultWidth
    {
      // If the default width is stored as a fractional number, the int cast drops the fraction,
      // e.g. 256.5 reads as 256; DefaultHeight behaves the same.
      get { return (int)UtilNotes.GetDefaultWidth(); }
      set { UtilNotes.SetDefaultWidth(value); }
    }

    [Category("Size")]
    public int DefaultHeight
    {
      get { return (int)UtilNotes.GetDefaultHeight(); }
      set { UtilNotes.SetDefaultHeight(value); }
    }

    [Category("+")]
    [TypeConverter(typeof(StringListConverter))]
    public string Shape
    {
      get { return UtilNotes.GetDefaultShape(); }
      set { UtilNotes.SetDefaultShape(value); }
    }

    /// <summary>
    /// The category is not called Text: Mono's PropertyGrid hides a category that has the name
    /// of a property, and the Text property below has it.
    /// </summary>
    [Category("Note text")]
    public StringAlignment TextAlignmentVertical
    {
      get { return UtilNotes.GetDefaultTextAlignmentVertical(); }
      set { UtilNotes.SetDefaultTextAlignmentVertical(value); }
    }

    [Category("Note text")]
    public StringAlignment TextAlignmentHorizontal
    {
      get { return UtilNotes.GetDefaultTextAlignmentHorizontal(); }
      set { UtilNotes.SetDefaultTextAlignmentHorizontal(value); }
    }
    [Category("Appearance")]
    public ImageAlign DefaultImageAlignment
    {
      get { return UtilNotes.GetDefaultImageAlignment(); }
      set { UtilNotes.SetDefaultImageAlignment(value); }
    }

    [Category("Appearance")]
    public Color DefaultFillColor
    {
      get { return UtilNotes.GetDefaultFillColor(); }
      set { UtilNotes.SetDefaultFillColor(value); }
    }

    [Category("Appearance")]
    public Color DefaultFrameColor
    {
      get { return UtilNotes.GetDefaultFrameColor(); }
      set { UtilNotes.SetDefaultFrameColor(value); }
    }

    [Category("Appearance")]
    public int DefaultFrameThickness
    {
      get { return UtilNotes.GetDefaultFrameThickness(); }
      set { UtilNotes.SetDefaultFrameThickness(value); }
    }

    [Category("Note text")]
    public string Text
    {
      get { return UtilNotes.GetDefaultText(); }
      // Stores the starting text for new notes in UtilNotes, alongside the other note defaults.
      set { UtilNotes.SetDefaultText(value); }
    }
  }
}
