/*
 * Checks a freshly built MainWindow: a letter page of 816 by 1056 (8.5 by 11 inches at 96 units
 * each) with an 8 by 8 light blue line grid, the three settings grids each holding its proxy, an
 * empty selected grid, and the mini map bound to the same view as Ui.View.
 */
using System.Drawing;
using MindFusion.Diagramming;
using Xunit;

namespace InfoGraphX.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheLetterPageWithItsGridAndTheFourGrids()
        {
            MainWindow window = Ui.Start();

            Assert.Equal(new RectangleF(0, 0, 816, 1056), Ui.Diagram.Bounds);
            Assert.True(Ui.Diagram.ShowGrid);
            Assert.Equal(8, Ui.Diagram.GridSizeX);
            Assert.Equal(8, Ui.Diagram.GridSizeY);
            Assert.Equal(Color.LightBlue, Ui.Diagram.GridColor);
            Assert.Equal(GridStyle.Lines, Ui.Diagram.GridStyle);
            Assert.IsType<ProxyDatagram>(window.gridDiagram.SelectedObject);
            Assert.IsType<ProxyNotes>(window.gridNotes.SelectedObject);
            Assert.IsType<ProxyLinks>(window.gridLinks.SelectedObject);
            Assert.Null(window.gridSelected.SelectedObject);
            Assert.Same(Ui.View, window.miniMap.DiagramView);
        }
    }
}
