using System.Drawing;
using System.Drawing.Drawing2D;

namespace u_ApsSpecEvaluation
{
    /// <summary>
    /// グラフのカーソル: a line across the plot area whose position is kept in data units, so it
    /// stays on the same value when the scale changes.
    /// </summary>
    public class CCursor
    {
        /// <summary>
        /// カーソルの形
        /// </summary>
        public enum CursorType
        {
            Vertical,   // 垂直線(X位置)
            Horizon,    // 水平線(Y位置)
        }

        /// <summary>
        /// 設定・取得する座標
        /// </summary>
        public enum VecType
        {
            Vertical,   // X座標
            Horizon,    // Y座標
        }

        // カーソルの形
        internal CursorType m_Type;

        // カーソルの位置(データ単位)
        internal DPOINT m_dptData;

        // ペン
        internal Pen m_pen;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal CCursor(CursorType type, Color col, int nWidth, DashStyle style)
        {
            m_Type = type;
            m_pen = new Pen(col, nWidth);
            m_pen.DashStyle = style;
        }

        /// <summary>
        /// 座標を取得する
        /// </summary>
        internal double GetData(VecType vec)
        {
            return (vec == VecType.Vertical) ? m_dptData.x : m_dptData.y;
        }

        /// <summary>
        /// 座標を設定する
        /// </summary>
        internal void SetData(double dblData, VecType vec)
        {
            if (vec == VecType.Vertical)
            {
                m_dptData.x = dblData;
            }
            else
            {
                m_dptData.y = dblData;
            }
        }

        /// <summary>
        /// Moves the cursor to a point in data units; only the coordinate its line shows changes.
        /// </summary>
        internal void SetPosition(DPOINT dpt)
        {
            if (m_Type == CursorType.Vertical)
            {
                m_dptData.x = dpt.x;
            }
            else
            {
                m_dptData.y = dpt.y;
            }
        }
    }
}
