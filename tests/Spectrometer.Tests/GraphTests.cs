/*
 * Tests the spectrum graph control through the calls ChildForm makes, with fixed sizes so that
 * pixels map to whole data units. TestGraph opens up the protected mouse handlers so a drag can be
 * replayed directly. Scale packs GetScale's results as [min, max], each holding {X, Y}. Add builds
 * a series whose X values run from 1 to n.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using u_ApsSpecEvaluation;
using Xunit;

namespace Spectrometer.Tests
{
    /// <summary>
    /// The spectrum window's graph control, driven through the members ChildForm uses.
    /// </summary>
    public class GraphTests
    {
        /// <summary>
        /// A graph whose plot area is (10,10)-(190,140); it passes the mouse on as a user's drag
        /// would reach the control.
        /// </summary>
        private class TestGraph : CGraph
        {
            public TestGraph()
            {
                Size = new Size(200, 150);
                // 200 x 150 minus 10 px on every side leaves a plot 180 px wide and 130 px tall,
                // with x running from 10 to 190 and y from 10 to 140. X 0..180 and Y 0..130
                // therefore map one unit to each pixel.
                SetBlankSpace(10, 10, 10, 10);
            }

            public void Drag(int nX1, int nY1, int nX2, int nY2)
            {
                // The handlers run in the order press, move, release, as a left-button drag would
                // call them.
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, nX1, nY1, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, nX2, nY2, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, nX2, nY2, 0));
            }
        }

        private static double[][] Scale(CGraph graph)
        {
            double[] adblMin = new double[2];
            double[] adblMax = new double[2];
            graph.GetScale(ref adblMin, ref adblMax);
            return new[] { adblMin, adblMax };
        }

        private static int Add(CGraph graph, params double[] adblY)
        {
            ArrayList aryX = new ArrayList();
            ArrayList aryY = new ArrayList();
            for (int i = 0; i < adblY.Length; i++)
            {
                // The explicit double cast puts doubles, not ints, into the ArrayList.
                aryX.Add((double)(i + 1));
                aryY.Add(adblY[i]);
            }
            // The returned index identifies the series for ShowGraph.
            return graph.AddData(ref aryX, ref aryY);
        }

        [Fact]
        public void FixReportsItsRangeAndAutoTakesTheShownFiniteData()
        {
            TestGraph graph = new TestGraph();
            // X runs from 1 to 5. Auto scaling ignores NaN and infinity, which leaves Y from 5 to
            // 20.
            Add(graph, 5, double.NaN, 20, double.PositiveInfinity, 8);
            // This series (Y -100 and 1000) is hidden below, so at first it does not count toward
            // auto scaling.
            int nHidden = Add(graph, -100, 1000);
            graph.ShowGraph(nHidden, false);

            graph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Fix, 300, 900);
            graph.SetScale(CGraph.AxisType.Y, CGraph.ScaleType.Fix, 0, 65535);
            Assert.Equal(new[] { new double[] { 300, 0 }, new double[] { 900, 65535 } }, Scale(graph));

            graph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Auto, 0, 0);
            graph.SetScale(CGraph.AxisType.Y, CGraph.ScaleType.Auto, 0, 0);
            Assert.Equal(new[] { new double[] { 1, 5 }, new double[] { 5, 20 } }, Scale(graph));

            // Auto follows later data, as DrawGraph sets it before replacing the series.
            graph.ShowGraph(nHidden, true);
            // With the series shown, Y grows to -100..1000. Its X values 1..2 stay inside 1..5.
            Assert.Equal(new[] { new double[] { 1, -100 }, new double[] { 5, 1000 } }, Scale(graph));
        }

        [Fact]
        public void LogScaleSkipsNonPositiveValuesAndStillDraws()
        {
            TestGraph graph = new TestGraph();
            Add(graph, -5, 0, 10, 1000);
            graph.SetScale(CGraph.AxisType.Y, CGraph.ScaleType.Auto, 0, 0);

            graph.SetLogScale(true);
            // On a log axis -5 and 0 are skipped, giving 10..1000. Switching back to linear brings
            // -5 back.
            Assert.Equal(new double[] { 10, 1000 }, new[] { Scale(graph)[0][1], Scale(graph)[1][1] });
            using (Bitmap bmp = new Bitmap(200, 150))
            {
                // Painting with the log axis must complete without throwing.
                graph.DrawToBitmap(bmp, new Rectangle(0, 0, 200, 150));
            }

            graph.SetLogScale(false);
            Assert.Equal(new double[] { -5, 1000 }, new[] { Scale(graph)[0][1], Scale(graph)[1][1] });
        }

        [Fact]
        public void CursorKeepsDataUnitsAndIsDraggedBeforeMouseMoveIsRaised()
        {
            TestGraph graph = new TestGraph();
            double dblSeen = 0;
            graph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Fix, 0, 180);
            int nCursor = graph.AddCursor(CCursor.CursorType.Vertical, Color.Black, 1, DashStyle.Solid);
            graph.SetCursorData(nCursor, 40, CCursor.VecType.Vertical);

            // Two data units per pixel: the cursor at 40 is now at pixel 10 + 20.
            graph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Fix, 0, 360);
            Assert.Equal(40, graph.GetCursorData(nCursor, CCursor.VecType.Vertical));

            // A press below the plot, in line with the cursor but away from it, does not grab it.
            graph.Drag(33, 147, 100, 70);
            Assert.Equal(40, graph.GetCursorData(nCursor, CCursor.VecType.Vertical));

            graph.MouseMove += (s, e) => dblSeen = graph.GetCursorData(nCursor, CCursor.VecType.Vertical);
            // Grabbing at x = 31 and releasing at x = 100 gives (100 - 10) * 2 = 180. The handler
            // only sees 180 if the cursor moved before MouseMove was raised.
            graph.Drag(31, 70, 100, 70);
            Assert.Equal(180, dblSeen, 6);
        }

        [Fact]
        public void DraggingARectangleZoomsBothAxes()
        {
            TestGraph graph = new TestGraph();
            graph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Fix, 0, 180);
            graph.SetScale(CGraph.AxisType.Y, CGraph.ScaleType.Fix, 0, 130);

            // From the lower right to the upper left: the control's pixels (30,20)-(110,100).
            graph.Drag(110, 100, 30, 20);

            double[][] adblScale = Scale(graph);
            Assert.Equal(20, adblScale[0][0], 6);
            Assert.Equal(100, adblScale[1][0], 6);
            Assert.Equal(40, adblScale[0][1], 6);
            Assert.Equal(120, adblScale[1][1], 6);
        }

        [Fact]
        public void ARectangleDraggedToTheCornerAtTheOriginIsShown()
        {
            CRoi roi = new CRoi();
            Rectangle rc = new Rectangle(0, 0, 100, 100);

            Assert.True(roi.SetFirstPosition(new Point(50, 40), rc));
            // The second point lies outside rc, is clamped to (0,0), and the call still returns
            // true, which gives the 50 x 40 rectangle at the origin.
            Assert.True(roi.SetSecondPosition(new Point(-5, -5), rc));
            Assert.True(roi.IsShow());
            Assert.Equal(new Rectangle(0, 0, 50, 40), roi.GetRoiRect());
        }
    }
}
