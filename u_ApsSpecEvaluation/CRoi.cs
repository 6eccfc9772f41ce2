using System;

/// <summary>
/// A rectangular region from two drag points; the four corners and a center are kept in one array
/// indexed by PosType.
/// </summary>
class CRoi
{
    // 各ROIの座標
    public enum PosType
    {
        Start   = 0,    // 始点
        LT      = 1,    // 左上
        RT      = 2,    // 右上
        RB      = 3,    // 右下
        LB      = 4,    // 左下
        Center  = 5,    // 中心点

        /// <summary>
        /// Not a point; sizes the coordinate array, so new positions go before it.
        /// </summary>
        Count   = 6,    // 値の数を表す
    }

    // 表示しているかどうかを表す
    protected bool  m_bIsShow;

    // ペンタイプ
    protected System.Drawing.Pen        m_pen;

    // ROIの座標
    protected System.Drawing.Point[]    m_aptROI    = new System.Drawing.Point[(int)PosType.Count];

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CRoi()
    {
        // Hidden until a second point completes the rectangle.
        m_bIsShow   = false;
        m_pen       = new System.Drawing.Pen(System.Drawing.Color.Black, 1);
        m_pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
    }


    /// <summary>
    /// 線の形を指定
    /// </summary>
    public bool SetLineStyle(   System.Drawing.Color col
                                 ,int nWidth
                                 ,System.Drawing.Drawing2D.DashStyle style)
    {
        try
        {
            // Replaces the pen; a failure from the pen constructor is reported as false and the
            // old pen stays. The old pen is disposed once replaced.
            System.Drawing.Pen penOld = m_pen;
            m_pen = new System.Drawing.Pen(col, nWidth);
            m_pen.DashStyle = style;
            penOld.Dispose();
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// ROIを表示しているかを返す
    /// </summary>
    public bool IsShow()
    {
        // 座標が指定されていない場合は表示していない
        // Clear resets the flag, so a corner at the origin (0,0), which equals Point.Empty, still
        // counts as shown. Corners can be present while the flag is false only through
        // SetPositionAt.
        return m_bIsShow;
    }

    /// <summary>
    /// ROIをクリアする
    /// </summary>
    public void Clear()
    {
        m_bIsShow = false;
        m_aptROI[(int)PosType.Start]   = System.Drawing.Point.Empty;    // 始点
        m_aptROI[(int)PosType.LT]      = System.Drawing.Point.Empty;    // 左上
        m_aptROI[(int)PosType.RT]      = System.Drawing.Point.Empty;    // 右上
        m_aptROI[(int)PosType.RB]      = System.Drawing.Point.Empty;    // 右下
        m_aptROI[(int)PosType.LB]      = System.Drawing.Point.Empty;    // 左下
        m_aptROI[(int)PosType.Center]  = System.Drawing.Point.Empty;    // 中心
    }

    /// <summary>
    /// 開始点を変更する
    /// </summary>
    public bool SetFirstPosition(System.Drawing.Point pt, System.Drawing.Rectangle rc)
    {
        // 空ならキャンセル
        if (pt == System.Drawing.Point.Empty)
        {
            // (0,0) is treated as "no point" throughout, so it can never start a region.
            return false;
        }

        // クリアする
        Clear();

        // 幅を修正
        rc.Width += 1;
        // Rectangle.Contains excludes the right and bottom edges; widening by one lets a point on
        // those edges start a region.
        rc.Height += 1;

        // 範囲内か調べる
        if (rc.Contains(pt) == false)
        {
            // The region was already cleared above, so an out-of-range click still removes the old
            // one.
            return false;
        }

        m_aptROI[(int)PosType.Start] = pt;

        return true;
    }

    /// <summary>
    /// 終点を変更する
    /// </summary>
    public bool SetSecondPosition(System.Drawing.Point pt, System.Drawing.Rectangle rc)
    {
        // 小さい点
        System.Drawing.Point ptMin = new System.Drawing.Point(0, 0);
        // 大きい点
        System.Drawing.Point ptMax = new System.Drawing.Point(0, 0);
        
        // 空ならキャンセル
        if (pt == System.Drawing.Point.Empty)
        {
            // Needs a start point from SetFirstPosition; otherwise nothing changes.
            return false;
        }

        // 開始点がない場合はキャンセル
        if (m_aptROI[(int)PosType.Start] == System.Drawing.Point.Empty)
        {
            return false;
        }

        // 範囲内か調べる
        if (pt.X < rc.Left)		pt.X = rc.Left;
        // Clamped to the area rather than rejected, so dragging outside still gives a region
        // touching the edge.
        if (pt.X > rc.Right)	pt.X = rc.Right;
        if (pt.Y < rc.Top)		pt.Y = rc.Top;
        if (pt.Y > rc.Bottom)	pt.Y = rc.Bottom;

        // 始点と終点から求める
        ptMin.X = Math.Min(m_aptROI[(int)PosType.Start].X, pt.X);
        // Min and max make the corners independent of drag direction.
        ptMin.Y = Math.Min(m_aptROI[(int)PosType.Start].Y, pt.Y);
        ptMax.X = Math.Max(m_aptROI[(int)PosType.Start].X, pt.X);
        ptMax.Y = Math.Max(m_aptROI[(int)PosType.Start].Y, pt.Y);

        // ROIの座標を代入
        m_aptROI[(int)PosType.LT] = ptMin;
        m_aptROI[(int)PosType.RB] = ptMax;

        // 後の２つを求める
        m_aptROI[(int)PosType.RT].X = m_aptROI[(int)PosType.RB].X;
        // RT and LB come from LT and RB, so all four corners describe one axis-aligned rectangle.
        m_aptROI[(int)PosType.RT].Y = m_aptROI[(int)PosType.LT].Y;
        m_aptROI[(int)PosType.LB].X = m_aptROI[(int)PosType.LT].X;
        m_aptROI[(int)PosType.LB].Y = m_aptROI[(int)PosType.RB].Y;

        // 中心点も求める
        m_aptROI[(int)PosType.Center].X = (ptMax.X + ptMin.X) / 2;
        // The midpoint of LT and RB; e.g. LT (10,10), RB (30,20) gives (20,15).
        m_aptROI[(int)PosType.Center].Y = (ptMax.Y + ptMin.Y) / 2;

        // 表示状態にする
        m_bIsShow   = true;

        return true;
    }

    /// <summary>
    /// ROIの操作対象ポイントの移動
    /// </summary>
    /// <param name="type">操作対象ポイント</param>
    /// <param name="pt">ポイント</param>
    public bool SetPositionAt(PosType type, System.Drawing.Point pt)
    {
        // 空ならキャンセル
        if (pt == System.Drawing.Point.Empty)
        {
            // Moves a single point with no reshaping, so a caller can leave the four corners out
            // of rectangle form.
            return false;
        }

        m_aptROI[(int)type] = pt;

        return true;
    }

    /// <summary>
    /// 描画する
    /// </summary>
    public bool Draw(System.Drawing.Graphics g)
    {
        if (IsShow() == false)
        {
            return false;
        }

        // Draws the four edges instead of a rectangle, so moved corners still draw as a closed
        // shape.
        g.DrawLine(m_pen, m_aptROI[(int)PosType.LT], m_aptROI[(int)PosType.RT]);
        g.DrawLine(m_pen, m_aptROI[(int)PosType.RT], m_aptROI[(int)PosType.RB]);
        g.DrawLine(m_pen, m_aptROI[(int)PosType.RB], m_aptROI[(int)PosType.LB]);
        g.DrawLine(m_pen, m_aptROI[(int)PosType.LB], m_aptROI[(int)PosType.LT]);

        return true;
    }

    /// <summary>
    /// ROIの枠を返す
    /// </summary>
    public System.Drawing.Rectangle GetRoiRect()
    {
        // A zero rectangle means no region is shown.
        System.Drawing.Rectangle rc = new System.Drawing.Rectangle(0, 0, 0, 0);

        if( IsShow() == false )
        {
            return rc;
        }

        rc.X        = m_aptROI[(int)PosType.LT].X;
        rc.Y        = m_aptROI[(int)PosType.LT].Y;
        // Width and height are RB minus LT with no +1, so a clamped region at the far edge
        // excludes the extra column SetFirstPosition allowed.
        rc.Width    = m_aptROI[(int)PosType.RB].X - m_aptROI[(int)PosType.LT].X;
        rc.Height   = m_aptROI[(int)PosType.RB].Y - m_aptROI[(int)PosType.LT].Y;

        return rc;
    }
}
