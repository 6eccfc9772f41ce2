/*
 * Describes one plotted series: parallel X and Y value lists, a start and end index into them, an
 * ID, and how its line is drawn.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Drawing.Drawing2D;

internal class CGraphData
{
    public ArrayList m_pAryDataX;
    public ArrayList m_pAryDataY;
    public int m_nStartIndex;
    public int m_nEndIndex;

    public int m_nID;
    public Color m_colLine;
    public int m_nWidthLine;
    public DashStyle m_LineDashStyle;
    public bool m_bShow;

    public CGraphData()
    {
        m_pAryDataX = new ArrayList();
        m_pAryDataY = new ArrayList();
        m_nStartIndex = 0;
        m_nEndIndex = 0;
        m_nID = -1;
        m_colLine = Color.Black;
        m_nWidthLine = 1;
        // m_LineDashStyle is not assigned here, so it keeps the enum default, DashStyle.Solid.
        m_bShow = true;
    }
}
