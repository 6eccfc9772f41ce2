/*
 * A WinForms user control that plots line series against an X and a Y axis, with grid, tick
 * labels, title, axis names, cursors and zoom. Every setter stores its state and then calls
 * Changed, which recomputes the range of each Auto axis from the shown, drawable points and asks
 * for a repaint. OnPaint reads that shared state to draw the plot. The mouse handlers use the same
 * plot rectangle and min/max arrays: a press grabs a cursor or starts the zoom rectangle, a move
 * drags it, and a release zooms both axes to Fix. Series and cursors are addressed by the list
 * index returned when they are added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace u_ApsSpecEvaluation
{
    /// <summary>
    /// グラフコントロール: line series, axes with grid and labels, cursors, and zoom by dragging a
    /// rectangle on the plot area.
    /// </summary>
    public class CGraph : UserControl
    {
        /// <summary>
        /// 軸
        /// </summary>
        public enum AxisType
        {
            /// <summary>
            /// The enum values are used as indexes into the two-element per-axis arrays, with 0 for
            /// X and 1 for Y.
            /// </summary>
            X = 0,
            Y = 1,
        }

        /// <summary>
        /// スケールの種類
        /// </summary>
        public enum ScaleType
        {
            Fix,    // 指定範囲
            Auto,   // 表示データの範囲
        }

        // 目盛りの分割数(X, Y)
        private static readonly int[] m_anDivision = { 5, 5 };

        // 線データ(インデックスがID)
        private List<CGraphData> m_lstData = new List<CGraphData>();

        // カーソル(インデックスがID)
        private List<CCursor> m_lstCursor = new List<CCursor>();

        // ドラッグ中のカーソル(なければnull)
        private CCursor m_DragCursor;

        // 拡大用のROI
        private CRoi m_Roi = new CRoi();

        // 軸ごとのスケール種別と表示範囲(X, Y)
        private ScaleType[] m_aScaleType = { ScaleType.Fix, ScaleType.Fix };
        /// <summary>
        /// Index 0 is X and 1 is Y. The range starts at 0 to 1 and keeps its last value whenever an
        /// Auto axis finds no drawable point.
        /// </summary>
        private double[] m_adblMin = { 0, 0 };
        private double[] m_adblMax = { 1, 1 };

        // Y軸の対数表示
        private bool m_bLogScale;

        // 描画領域の背景色
        private Color m_colPlot = Color.White;

        // 枠と目盛り線
        private Pen m_penFrame = new Pen(Color.Black, 1);
        private Pen m_penGrid = new Pen(Color.Gray, 1);
        /// <summary>
        /// Index [0] draws vertical grid lines at the X ticks; [1] draws horizontal grid lines at
        /// the Y ticks.
        /// </summary>
        private bool[] m_abGrid = { false, false };

        // 描画領域の周りの余白
        private Padding m_padBlank;

        // タイトルと軸名(X, Y)
        private string m_strTitle = "";
        private string[] m_astrUnit = { "", "" };

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CGraph()
        {
            // The graph is repainted for every frame of a measurement.
            DoubleBuffered = true;
        }

        /// <summary>
        /// 線データを追加する
        /// </summary>
        /// <returns>データID</returns>
        public int AddData(ref ArrayList aryX, ref ArrayList aryY)
        {
            CGraphData data = new CGraphData();

            // The ID is the list index, so IDs run 0, 1, 2 in order of addition. No method here
            // removes a series, so an ID stays valid.
            data.m_nID = m_lstData.Count;
            m_lstData.Add(data);
            // The series joins the list before UpdateGraphData looks it up by ID, so Changed
            // already counts it when recomputing Auto ranges.
            UpdateGraphData(data.m_nID, aryX, aryY);

            return data.m_nID;
        }

        /// <summary>
        /// 線データを置き換える(値はコピーする)
        /// </summary>
        public void UpdateGraphData(int nID, ArrayList aryX, ArrayList aryY)
        {
            CGraphData data = m_lstData[nID];

            // The copies mean later changes to the caller's lists do not reach the plot until
            // UpdateGraphData is called again.
            data.m_pAryDataX = new ArrayList(aryX);
            data.m_pAryDataY = new ArrayList(aryY);
            data.m_nStartIndex = 0;
            // Only the common length is drawn: 300 X values and 288 Y values give indexes 0 to
            // 287. Empty input gives an end index of -1, so every loop over the series does
            // nothing.
            data.m_nEndIndex = Math.Min(aryX.Count, aryY.Count) - 1;

            Changed();
        }

        /// <summary>
        /// 線の表示・非表示
        /// </summary>
        public void ShowGraph(int nID, bool bShow)
        {
            m_lstData[nID].m_bShow = bShow;
            Changed();
        }

        /// <summary>
        /// 線の色・太さ・形を設定する
        /// </summary>
        public void SetDataStyle(int nID, Color col, int nWidth, DashStyle style)
        {
            CGraphData data = m_lstData[nID];

            data.m_colLine = col;
            data.m_nWidthLine = nWidth;
            data.m_LineDashStyle = style;
            Changed();
        }

        /// <summary>
        /// 軸のスケールを設定する(Autoでは範囲を表示データから求め、min, maxは使わない)
        /// </summary>
        public void SetScale(AxisType axis, ScaleType type, double dblMin, double dblMax)
        {
            m_aScaleType[(int)axis] = type;
            // Under Auto, the given min and max are ignored and the stored range stays until
            // Changed finds drawable points.
            if (type == ScaleType.Fix)
            {
                m_adblMin[(int)axis] = dblMin;
                m_adblMax[(int)axis] = dblMax;
            }
            Changed();
        }

        /// <summary>
        /// 表示中の範囲を取得する([0] = X, [1] = Y)
        /// </summary>
        public void GetScale(ref double[] adblMin, ref double[] adblMax)
        {
            // The caller's arrays need at least two elements. They receive copies of the current
            // range, which may come from Auto or from a zoom.
            for (int nAxis = 0; nAxis < 2; nAxis++)
            {
                adblMin[nAxis] = m_adblMin[nAxis];
                adblMax[nAxis] = m_adblMax[nAxis];
            }
        }

        /// <summary>
        /// Y軸を対数表示にする
        /// </summary>
        public void SetLogScale(bool bLog)
        {
            m_bLogScale = bLog;
            Changed();
        }

        /// <summary>
        /// グラフタイトルを設定する
        /// </summary>
        public void SetTitleStr(string strTitle)
        {
            m_strTitle = strTitle;
            Changed();
        }

        /// <summary>
        /// 軸名を設定する
        /// </summary>
        public void SetUnitStr(string strX, string strY)
        {
            m_astrUnit[0] = strX;
            m_astrUnit[1] = strY;
            Changed();
        }

        /// <summary>
        /// 背景色を設定する(外側はコントロールの背景色)
        /// </summary>
        public void SetBackColor(Color colOuter, Color colPlot)
        {
            BackColor = colOuter;
            m_colPlot = colPlot;
            Changed();
        }

        /// <summary>
        /// 描画領域の枠を設定する
        /// </summary>
        public void SetFrameStyle(Color col, int nWidth)
        {
            m_penFrame = new Pen(col, nWidth);
            Changed();
        }

        /// <summary>
        /// 目盛り線を設定する
        /// </summary>
        public void SetGridStyle(Color col, int nWidth, bool bXGrid, bool bYGrid)
        {
            m_penGrid = new Pen(col, nWidth);
            m_abGrid = new bool[] { bXGrid, bYGrid };
            Changed();
        }

        /// <summary>
        /// 描画領域の周りの余白(目盛り値, 軸名, タイトル用)を設定する
        /// </summary>
        public void SetBlankSpace(int nLeft, int nTop, int nRight, int nBottom)
        {
            m_padBlank = new Padding(nLeft, nTop, nRight, nBottom);
            Changed();
        }

        /// <summary>
        /// 拡大用ROIの線を設定する
        /// </summary>
        public void SetRoiStyle(Color col, int nWidth, DashStyle style)
        {
            // No repaint is requested here; the new style shows at the next repaint.
            m_Roi.SetLineStyle(col, nWidth, style);
        }

        /// <summary>
        /// カーソルを追加する
        /// </summary>
        /// <returns>カーソルID</returns>
        public int AddCursor(CCursor.CursorType type, Color col, int nWidth, DashStyle style)
        {
            m_lstCursor.Add(new CCursor(type, col, nWidth, style));
            Changed();

            // The new cursor is last in the list, so its ID is the count minus one.
            return m_lstCursor.Count - 1;
        }

        /// <summary>
        /// カーソル位置を設定する(データ単位)
        /// </summary>
        public void SetCursorData(int nID, double dblData, CCursor.VecType vec)
        {
            m_lstCursor[nID].SetData(dblData, vec);
            Changed();
        }

        /// <summary>
        /// カーソル位置を取得する(データ単位)
        /// </summary>
        public double GetCursorData(int nID, CCursor.VecType vec)
        {
            return m_lstCursor[nID].GetData(vec);
        }

        /// <summary>
        /// 再描画する
        /// </summary>
        public void UpdateGraph()
        {
            // Only invalidates; Auto ranges are recomputed by the setters through Changed, not
            // here.
            Invalidate();
        }

        /// <summary>
        /// Takes the range of each Auto axis from the shown data and asks for a repaint.
        /// </summary>
        private void Changed()
        {
            for (int nAxis = 0; nAxis < 2; nAxis++)
            {
                if (m_aScaleType[nAxis] != ScaleType.Auto)
                {
                    continue;
                }

                // Starting min at MaxValue and max at MinValue lets the first drawable point set
                // both. If no point is found, min stays above max.
                double dblMin = double.MaxValue;
                double dblMax = double.MinValue;
                foreach (CGraphData data in m_lstData)
                {
                    // Putting m_bShow in the loop condition skips hidden series entirely, so they
                    // never affect an Auto range.
                    for (int i = data.m_nStartIndex; data.m_bShow && i <= data.m_nEndIndex; i++)
                    {
                        // The elements are unboxed as double, so an ArrayList holding any other
                        // boxed type throws InvalidCastException here and in DrawData.
                        double dblX = (double)data.m_pAryDataX[i];
                        double dblY = (double)data.m_pAryDataY[i];
                        // X and Y must both be drawable for a point to count, so on a log axis a
                        // point with Y at or below 0 does not widen the X range either.
                        if (IsValid(dblX, dblY))
                        {
                            dblMin = Math.Min(dblMin, (nAxis == 0) ? dblX : dblY);
                            dblMax = Math.Max(dblMax, (nAxis == 0) ? dblX : dblY);
                        }
                    }
                }

                // Without a drawable point the range stays as it is.
                if (dblMin > dblMax)
                {
                    continue;
                }

                // A flat line gets a range around it.
                if (dblMin == dblMax)
                {
                    // A flat log axis with all Y equal to 5 gets 0.5 to 50, one decade each side,
                    // which stays above zero. A flat linear axis with value 5 gets 4 to 6.
                    if (nAxis == 1 && m_bLogScale)
                    {
                        dblMin /= 10;
                        dblMax *= 10;
                    }
                    else
                    {
                        dblMin -= 1;
                        dblMax += 1;
                    }
                }
                m_adblMin[nAxis] = dblMin;
                m_adblMax[nAxis] = dblMax;
            }

            // Invalidate is called even when no axis is Auto, so every setter that calls Changed
            // repaints.
            Invalidate();
        }

        /// <summary>
        /// Whether a point can be drawn: NaN, infinity and, on a log Y axis, Y of 0 or less cannot.
        /// </summary>
        private bool IsValid(double dblX, double dblY)
        {
            return !double.IsNaN(dblX) && !double.IsInfinity(dblX)
                && !double.IsNaN(dblY) && !double.IsInfinity(dblY)
                && (!m_bLogScale || dblY > 0);
        }

        /// <summary>
        /// 描画領域
        /// </summary>
        private Rectangle GetPlotRect()
        {
            // The plot area is the client area minus the padding. Its width or height can be 0 or
            // negative when the padding is larger, which OnPaint checks.
            return new Rectangle(m_padBlank.Left, m_padBlank.Top
                , ClientSize.Width - m_padBlank.Horizontal, ClientSize.Height - m_padBlank.Vertical);
        }

        /// <summary>
        /// Converts a value to a pixel coordinate on an axis (X grows right, Y grows up).
        /// </summary>
        private float ToPixel(int nAxis, double dblData)
        {
            Rectangle rc = GetPlotRect();
            double dblMin = m_adblMin[nAxis];
            double dblMax = m_adblMax[nAxis];

            if (nAxis == 1 && m_bLogScale)
            {
                // The log case applies to Y only; X is always linear.
                dblData = Math.Log10(dblData);
                dblMin = Math.Log10(dblMin);
                dblMax = Math.Log10(dblMax);
            }

            // On a linear X axis from 0 to 10, the value 2.5 gives rate 0.25 and pixel Left + 0.25
            // × Width. On a log Y axis from 1 to 100, the value 10 gives logs 0, 2 and 1, so the
            // rate is 0.5 and the point sits at mid-height.
            double dblRate = (dblData - dblMin) / (dblMax - dblMin);

            // Y is flipped: rate 0 maps to rc.Bottom and rate 1 maps to rc.Top.
            return (float)((nAxis == 0) ? rc.Left + rc.Width * dblRate : rc.Bottom - rc.Height * dblRate);
        }

        /// <summary>
        /// Converts a position on an axis, 0 at the minimum and 1 at the maximum, to a value.
        /// </summary>
        private double RateToData(int nAxis, double dblRate)
        {
            double dblMin = m_adblMin[nAxis];
            double dblMax = m_adblMax[nAxis];

            if (nAxis == 1 && m_bLogScale)
            {
                // Interpolating in log space spaces ticks evenly by decades: with min 1, max 1000
                // and rate 1/3, the result is 10.
                return Math.Pow(10, Math.Log10(dblMin) + (Math.Log10(dblMax) - Math.Log10(dblMin)) * dblRate);
            }

            return dblMin + (dblMax - dblMin) * dblRate;
        }

        /// <summary>
        /// Converts a point on the control to data units.
        /// </summary>
        private DPOINT ToData(Point pt)
        {
            Rectangle rc = GetPlotRect();

            // This is the inverse of ToPixel. X is measured from the left edge and Y upward from
            // the bottom edge. Points outside the plot give rates below 0 or above 1, and so
            // values outside the range.
            return new DPOINT(RateToData(0, (double)(pt.X - rc.Left) / rc.Width)
                , RateToData(1, (double)(rc.Bottom - pt.Y) / rc.Height));
        }

        /// <summary>
        /// The ends of a cursor's line; false when the cursor lies outside the shown range.
        /// </summary>
        private bool GetCursorLine(CCursor cur, ref Point pt1, ref Point pt2)
        {
            Rectangle rc = GetPlotRect();

            if (cur.m_Type == CCursor.CursorType.Vertical)
            {
                float fX = ToPixel(0, cur.m_dptData.x);
                pt1 = new Point((int)Math.Round(fX), rc.Top);
                pt2 = new Point((int)Math.Round(fX), rc.Bottom);
                // pt1 and pt2 are set even when this returns false. Callers draw or hit-test only
                // when it returns true.
                return fX >= rc.Left && fX <= rc.Right;
            }

            // Any cursor type other than Vertical is treated as a horizontal line.
            float fY = ToPixel(1, cur.m_dptData.y);
            pt1 = new Point(rc.Left, (int)Math.Round(fY));
            pt2 = new Point(rc.Right, (int)Math.Round(fY));
            return fY >= rc.Top && fY <= rc.Bottom;
        }

        /// <summary>
        /// 描画する
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rc = GetPlotRect();
            Point pt1 = Point.Empty;
            Point pt2 = Point.Empty;

            base.OnPaint(e);
            // When the padding leaves no plot area, only the base paint is done.
            if (rc.Width <= 0 || rc.Height <= 0)
            {
                return;
            }

            using (SolidBrush brPlot = new SolidBrush(m_colPlot))
            using (SolidBrush brText = new SolidBrush(ForeColor))
            using (StringFormat sf = new StringFormat())
            {
                g.FillRectangle(brPlot, rc);

                // 目盛り線と目盛り値
                for (int nAxis = 0; nAxis < 2; nAxis++)
                {
                    // X labels are centred under their tick, below the plot. Y labels are
                    // right-aligned at the left of the plot and centred on the tick's height.
                    sf.Alignment = (nAxis == 0) ? StringAlignment.Center : StringAlignment.Far;
                    sf.LineAlignment = (nAxis == 0) ? StringAlignment.Near : StringAlignment.Center;
                    // The loop is inclusive, so it draws one more tick than there are divisions.
                    // With 5 divisions the rates are 0, 0.2, …, 1, and the end ticks sit on the
                    // plot edges.
                    for (int i = 0; i <= m_anDivision[nAxis]; i++)
                    {
                        double dblRate = (double)i / m_anDivision[nAxis];
                        // Labels come from RateToData, so a log axis shows values spaced by
                        // decades. G6 keeps at most six significant digits.
                        string str = RateToData(nAxis, dblRate).ToString("G6");
                        if (nAxis == 0)
                        {
                            float fX = (float)(rc.Left + rc.Width * dblRate);
                            if (m_abGrid[0]) g.DrawLine(m_penGrid, fX, rc.Top, fX, rc.Bottom);
                            g.DrawString(str, Font, brText, fX, rc.Bottom + 4, sf);
                        }
                        else
                        {
                            float fY = (float)(rc.Bottom - rc.Height * dblRate);
                            if (m_abGrid[1]) g.DrawLine(m_penGrid, rc.Left, fY, rc.Right, fY);
                            g.DrawString(str, Font, brText, rc.Left - 4, fY, sf);
                        }
                    }
                }

                // タイトルと軸名
                sf.Alignment = StringAlignment.Center;
                // The title is centred in the top margin. The X axis name sits two thirds of the
                // way down the bottom margin.
                g.DrawString(m_strTitle, Font, brText, rc.Left + rc.Width / 2f, rc.Top / 2f, sf);
                g.DrawString(m_astrUnit[0], Font, brText, rc.Left + rc.Width / 2f, rc.Bottom + m_padBlank.Bottom * 2 / 3f, sf);
                // The Y axis name is drawn rotated by -90 degrees around a point one fifth of the
                // left margin in from the edge, at mid-height. ResetTransform undoes this before
                // the series are drawn.
                g.TranslateTransform(rc.Left / 5f, rc.Top + rc.Height / 2f);
                g.RotateTransform(-90);
                g.DrawString(m_astrUnit[1], Font, brText, 0, 0, sf);
                g.ResetTransform();
            }

            // 線データとカーソル
            g.SetClip(rc);
            // The clip to the plot rectangle, set just above, keeps series and cursors outside the
            // shown range, for example after a zoom, out of the margins.
            foreach (CGraphData data in m_lstData)
            {
                if (data.m_bShow)
                {
                    DrawData(g, data);
                }
            }
            // Cursors are drawn after the series, so they stay on top; later cursors are drawn
            // over earlier ones.
            foreach (CCursor cur in m_lstCursor)
            {
                if (GetCursorLine(cur, ref pt1, ref pt2))
                {
                    g.DrawLine(cur.m_pen, pt1, pt2);
                }
            }
            g.ResetClip();

            // The frame is drawn after ResetClip and after the series, so its full pen width lies
            // over their edges. The zoom rectangle comes last.
            g.DrawRectangle(m_penFrame, rc);
            m_Roi.Draw(g);
        }

        /// <summary>
        /// Draws one series; a point that cannot be drawn breaks the line.
        /// </summary>
        private void DrawData(Graphics g, CGraphData data)
        {
            List<PointF> lstPt = new List<PointF>();

            using (Pen pen = new Pen(data.m_colLine, data.m_nWidthLine))
            {
                pen.DashStyle = data.m_LineDashStyle;
                // One extra pass at m_nEndIndex + 1 flushes the last run, and an undrawable point
                // also flushes. For values 1, NaN, 2, 3, only the 2–3 segment is drawn, because a
                // run of one point has nothing to connect.
                for (int i = data.m_nStartIndex; i <= data.m_nEndIndex + 1; i++)
                {
                    if (i <= data.m_nEndIndex)
                    {
                        double dblX = (double)data.m_pAryDataX[i];
                        double dblY = (double)data.m_pAryDataY[i];
                        if (IsValid(dblX, dblY))
                        {
                            lstPt.Add(new PointF(ToPixel(0, dblX), ToPixel(1, dblY)));
                            continue;
                        }
                    }

                    if (lstPt.Count > 1)
                    {
                        g.DrawLines(pen, lstPt.ToArray());
                    }
                    lstPt.Clear();
                }
            }
        }

        /// <summary>
        /// Left button: grabs a cursor within 3 pixels, else starts a zoom rectangle.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // This 6 by 6 square centred on the mouse gives the 3-pixel grab tolerance.
            Rectangle rcHit = new Rectangle(e.X - 3, e.Y - 3, 6, 6);
            Point pt1 = Point.Empty;
            Point pt2 = Point.Empty;

            if (e.Button == MouseButtons.Left)
            {
                // GetCursorLine excludes cursors outside the shown range. FindLast picks the most
                // recently added cursor whose line CUtility.ContainLine matches against the
                // square, which is the one drawn on top.
                m_DragCursor = m_lstCursor.FindLast(cur => GetCursorLine(cur, ref pt1, ref pt2)
                    && CUtility.ContainLine(rcHit, pt1, pt2));
                if (m_DragCursor == null)
                {
                    m_Roi.SetFirstPosition(e.Location, GetPlotRect());
                }
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Moves the grabbed cursor or the zoom rectangle before MouseMove is raised, so its
        /// handlers read the new cursor position.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Rectangle rc = GetPlotRect();

            if (m_DragCursor != null)
            {
                // The mouse position is clamped to the plot rectangle before conversion, so a
                // dragged cursor stays within the shown range.
                m_DragCursor.SetPosition(ToData(new Point(Math.Min(Math.Max(e.X, rc.Left), rc.Right)
                    , Math.Min(Math.Max(e.Y, rc.Top), rc.Bottom))));
                Invalidate();
            }
            else if (m_Roi.SetSecondPosition(e.Location, rc))
            {
                // A repaint is requested only when the zoom rectangle reports a change.
                Invalidate();
            }

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Releases the cursor, or zooms both axes to the dragged rectangle (they become Fix).
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The rectangle is read before m_Roi.Clear, which follows.
            Rectangle rcRoi = m_Roi.GetRoiRect();

            m_DragCursor = null;
            m_Roi.Clear();
            // A rectangle with zero width or height leaves the scale unchanged.
            if (rcRoi.Width > 0 && rcRoi.Height > 0)
            {
                // The bottom-left pixel maps to the minima and the top-right pixel to the maxima,
                // because Y grows upward in data units.
                DPOINT dptMin = ToData(new Point(rcRoi.Left, rcRoi.Bottom));
                DPOINT dptMax = ToData(new Point(rcRoi.Right, rcRoi.Top));
                // Each SetScale call runs Changed. Once both axes are Fix, no range is recomputed
                // from the data until an axis is set back to Auto.
                SetScale(AxisType.X, ScaleType.Fix, dptMin.x, dptMax.x);
                SetScale(AxisType.Y, ScaleType.Fix, dptMin.y, dptMax.y);
            }
            // The repaint removes the cleared zoom rectangle from the screen even when no zoom
            // happened.
            Invalidate();

            base.OnMouseUp(e);
        }
    }
}
