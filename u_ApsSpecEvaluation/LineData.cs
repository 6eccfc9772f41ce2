using System.Drawing;
using System.Drawing.Drawing2D;

namespace u_ApsSpecEvaluation
{
    /// <summary>
    /// 表示ライン設定クラス: colour, width and style of one graph line.
    /// </summary>
    public class LineData
    {
        // 線色
        public Color m_coLineColor = Color.Black;
        // 線幅 (1 to 5)
        public int m_nLineWidth = 1;
        // 線の種類
        public DashStyle m_dashLineStyle = DashStyle.Solid;
    }
}
