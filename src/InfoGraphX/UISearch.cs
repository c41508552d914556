/*
 * Find dialog; its Cancel button and window layout come from InitializeComponent.
 */
using System.Windows.Forms;

namespace InfoGraphX
{
  public partial class UISearch : Form
  {
    public UISearch()
    {
      InitializeComponent();
    }
  }
}
