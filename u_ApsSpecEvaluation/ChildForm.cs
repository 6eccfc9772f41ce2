/*
 * Hosts one spectrum view: a CGraph plot with a measured series, a reference series and a
 * Gaussian-fit series, two vertical and two horizontal cursors, and tabs that show parameters,
 * calibration coefficients and graph options. Initialize must run before the form is shown,
 * because the Load handler builds the graph from the DataManager's EEPROM pixel count, application
 * calibration values and graph settings, and stores the pixel and wavelength X arrays in ImageData
 * for every later draw. StartMeasure hands the CommUSB and DataManager to a MeasureManager. Each
 * notified scan goes through DrawGraph, which pulls the newest frame from ImageData, runs CalcData
 * for dark subtraction and reference ratio, refreshes the cursor statistics and the optional
 * Gaussian fit, and redraws. Option controls write into the GraphSetting held by the DataManager
 * and then call UpDateGraph, which reapplies styles, titles and scales from that shared state,
 * while menu state and status bar values are pushed to MainForm.
 */
using System;
using System.Windows.Forms;

using System.Collections;
using System.Threading;

using System.Drawing;

using com.selvatro.USB;

using System.Management;

namespace u_ApsSpecEvaluation
{
    /// <summary>
    /// クラス
    /// </summary>
    public partial class ChildForm : System.Windows.Forms.Form
    {
        
        //---------メンバー変数-----------

        /// <summary>
        ///  オープンフラグ
        /// </summary>
        private bool m_bOpen;

        /// <summary>
        ///  メインフォーム
        /// </summary>
        private MainForm m_pMainForm;

        /// <summary>
        ///  データマネージャ
        /// </summary>
        private DataManager m_pDataManager;

        /// <summary>
        ///  測定マネージャ
        /// </summary>
        private MeasureManager m_objMeasureManager;

        /// <summary>
        ///  色ダイアログ
        /// </summary>
        private ColorDialog m_ColorDlg;

        /// <summary>
        ///  USBコミュニケーション
        /// </summary>
        private CommUSB m_pCommUSB;

        /// <summary>
        ///  メニュー状態
        /// </summary>
        private int m_nMenuStatus;

        /// <summary>
        ///  測定グラフID
        /// </summary>
        private int m_nMeasureGraphID;

        /// <summary>
        ///  リファレンスグラフID
        /// </summary>
        private int m_nRefGraphID;
        
        /// <summary>
        ///  ガウスフィッティンググラフID
        /// </summary>
        private int m_nGaussGraphID;

        /// <summary>
        ///  カーソルID(X座標1)
        /// </summary>
        private int m_nXCusor1;

        /// <summary>
        ///  カーソルID(X座標2)
        /// </summary>
        private int m_nXCusor2;

        /// <summary>
        ///  カーソルID(Y座標1)
        /// </summary>
        private int m_nYCusor1;

        /// <summary>
        ///  カーソルID(Y座標2)
        /// </summary>
        private int m_nYCusor2;

        /// <summary>
        ///  ガウスフィッティングY軸データ
        /// </summary>
        private ArrayList m_paryYGaussData;

        /// <summary>
        /// Counts mouse moves over the graph so that cGraph_MouseMove refreshes cursor statistics
        /// only on every third move; as an int field it starts at 0.
        /// </summary>
        private int m_nUpdateCount;
        //---------メンバー関数-----------

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public ChildForm()
        {
            // Only builds the controls. Initialize must be called before the form is shown,
            // because the Load handler reaches m_pDataManager through GraphInitialize and the tab
            // updates.
            InitializeComponent();
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="pMainForm">メインフォーム</param>
        /// <param name="pCommUSB">USBコミュニケーションクラス</param>
        /// <param name="pDataManager">データマネージャ</param>
        /// <returns>処理結果</returns>
        public Boolean Initialize(MainForm pMainForm ,ref CommUSB pCommUSB
            , ref DataManager pDataManager)
        {
            // Keeps the main form, data manager and USB link for later calls; nothing here touches
            // the device or the graph yet.
            m_pMainForm = pMainForm;
            m_pDataManager = pDataManager;
            m_pCommUSB = pCommUSB;
            // A fresh MeasureManager for each form. StartMeasure re-initializes it before every
            // start, and FormClosing, Activated and IsMeasure query it, so it must exist before
            // the form is shown or closed.
            m_objMeasureManager = new MeasureManager();

            // One ColorDialog is reused by btnColor_Click, which seeds it with the current swatch
            // color each time it opens.
            m_ColorDlg = new ColorDialog();

            // Holds the Y values of the last successful Gaussian fit; DrawGaussGraph replaces the
            // list on each success.
            m_paryYGaussData = new ArrayList();
            // IsOpen reports true from here until a close is confirmed with OK in
            // ChildForm_FormClosing.
            m_bOpen = true;

            // Menu state 1 is what ChildForm_Activated reapplies through ChangeMenu until a
            // measurement changes it; InformMeasureEnd also falls back to 1 when no MEASURE frame
            // exists.
            m_nMenuStatus = 1;

            return true;
        }

        /// <summary>
        /// グラフの初期化処理
        /// </summary>
        public void GraphInitialize()
        {
            GraphSetting objGraphSetting;
            ushort usPixelCount = 0;
            int nCount;
            LineData objGraphLineData;
            double fMinX, fMaxX;
            double fMinY, fMaxY;

            Color clrLineColor = Color.Black;
            int nLineWidth = 0;
            System.Drawing.Drawing2D.DashStyle objDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

            double[] caryUsCalibValue = null;

            ArrayList aryYData;
            ArrayList arySetXData;
            ArrayList aryWaveXData;
            ImageData objImageData = null;

            // The EEPROM pixel count sizes every per-pixel array in this form. It must be at least
            // 1, since the wavelength range below reads index usPixelCount - 1.
            usPixelCount = m_pDataManager.GetEEPROMData().m_usPixelSize;

            // These application calibration coefficients, the same ones shown in the App column of
            // the calibration tab, drive the pixel-to-wavelength conversion.
            caryUsCalibValue = m_pDataManager.GetAPLCalibValue();

            objGraphSetting = m_pDataManager.GetGraphSetting();

            aryYData = new ArrayList();
            arySetXData = new ArrayList();
            aryWaveXData = new ArrayList();

            // Pixel X values are 1-based: for 2048 pixels both X lists run from 1.0 to 2048.0 and
            // Y is all zeros, so the three series exist before any frame arrives.
            for (nCount = 0; nCount < usPixelCount; nCount++)
            {
                arySetXData.Add((double)nCount + 1);
                aryWaveXData.Add((double)nCount + 1);

                aryYData.Add((double)0);
            }

            // Converts the second copy in place and leaves arySetXData as pixel numbers; both
            // lists are saved to ImageData at the end of this method.
            Utility.ConvertPixelToWavelength(ref aryWaveXData, caryUsCalibValue,usPixelCount);

            //グラフデータ作成
            m_nMeasureGraphID = cGraph.AddData(ref arySetXData,ref aryYData);
            // The three series share the same zero data. Their IDs are the handles used by
            // DrawGraph, UpDateGraph and DrawGaussGraph, and their order matches the m_aryLineData
            // indexes 0 (measured), 1 (reference) and 2 (Gaussian).
            m_nRefGraphID = cGraph.AddData(ref arySetXData,ref aryYData);
            m_nGaussGraphID = cGraph.AddData(ref arySetXData,ref aryYData);

            // The X range comes from the converted wavelength list regardless of
            // m_bWaveLengthGraph; the first and last pixels bound the axis.
            fMinX = (double)aryWaveXData[0];
            fMaxX = (double)aryWaveXData[usPixelCount - 1];

            //固定値
            fMinY = 0;
            // 65535 is UInt16.MaxValue, the largest count a raw frame element can hold.
            // DefaultGraphScale uses the same full range.
            fMaxY = 65535;

            //フルスケールスケール・カーソル作成
            cGraph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Fix, fMinX, fMaxX);
            cGraph.SetScale(CGraph.AxisType.Y, CGraph.ScaleType.Fix, fMinY, fMaxY);

            // Cursor IDs are kept in fields because DrawGaussGraph, ChageXaxis, DefaultGraphScale
            // and UpdateCorsorData read or move the cursors by these IDs.
            m_nXCusor1 = cGraph.AddCursor(CCursor.CursorType.Vertical, Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Solid);
            m_nXCusor2 = cGraph.AddCursor(CCursor.CursorType.Vertical, Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Solid);
            m_nYCusor1 = cGraph.AddCursor(CCursor.CursorType.Horizon, Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Solid);
            m_nYCusor2 = cGraph.AddCursor(CCursor.CursorType.Horizon, Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Solid);

            // Cursors start at 33% and 66% of each axis. For an X range of 400..1000 they sit at
            // 598 and 796; for Y 0..65535 they sit at 21626.55 and 43253.1.
            cGraph.SetCursorData(m_nXCusor1, fMinX + (fMaxX - fMinX) * 0.33, CCursor.VecType.Vertical);
            cGraph.SetCursorData(m_nXCusor2,  fMinX + (fMaxX - fMinX) * 0.66, CCursor.VecType.Vertical);

            cGraph.SetCursorData(m_nYCusor1, fMinY + (fMaxY - fMinY) * 0.33, CCursor.VecType.Horizon);
            cGraph.SetCursorData(m_nYCusor2, fMinY + (fMaxY - fMinY) * 0.66, CCursor.VecType.Horizon);
            
            //スペクトルデータ
            objGraphLineData = objGraphSetting.m_aryLineData[0];
            // Each series takes its color, width and dash style from the stored GraphSetting entry
            // with the same index.
            clrLineColor = objGraphLineData.m_coLineColor;
            nLineWidth = objGraphLineData.m_nLineWidth;
            objDashStyle = objGraphLineData.m_dashLineStyle;

            cGraph.SetDataStyle(m_nMeasureGraphID, clrLineColor, nLineWidth, objDashStyle);

            //リファレンスデータ
            objGraphLineData = objGraphSetting.m_aryLineData[1];
            clrLineColor = objGraphLineData.m_coLineColor;
            nLineWidth = objGraphLineData.m_nLineWidth;
            objDashStyle = objGraphLineData.m_dashLineStyle;

            cGraph.SetDataStyle(m_nRefGraphID, clrLineColor, nLineWidth, objDashStyle);

            //ガウスデータ
            objGraphLineData = objGraphSetting.m_aryLineData[2];
            clrLineColor = objGraphLineData.m_coLineColor;
            nLineWidth = objGraphLineData.m_nLineWidth;
            objDashStyle = objGraphLineData.m_dashLineStyle;

            cGraph.SetDataStyle(m_nGaussGraphID, clrLineColor, nLineWidth, objDashStyle);

            //グラフ背景色を設定
            cGraph.SetBackColor(Color.LightGray, Color.WhiteSmoke);

            //グラフ枠色を設定
            cGraph.SetFrameStyle(Color.Gainsboro, 1);

            //グラフの目盛り線を設定
            cGraph.SetGridStyle(Color.White, 1, true, true);

            //グラフの描画領域を設定
            cGraph.SetBlankSpace(80, 60, 80, 60);

            //ROIの描画設定
            cGraph.SetRoiStyle(Color.FromArgb(248,124,2), 1,System.Drawing.Drawing2D.DashStyle.Dot);
            
            //グラフ名を設定
            cGraph.SetTitleStr(objGraphSetting.m_strGraphTitle);

            //軸名を設定
            cGraph.SetUnitStr(objGraphSetting.m_strXAxisTitle, objGraphSetting.m_strYAxisTitle);

            //グラフ表示
            cGraph.ShowGraph(m_nMeasureGraphID, true);
            // Only the measured series is visible at start. DrawGraph or UpDateGraph shows the
            // reference and Gaussian series later, when their settings and data allow it.
            cGraph.ShowGraph(m_nGaussGraphID, false);
            cGraph.ShowGraph(m_nRefGraphID, false);

            //画像データにグラフX軸の情報をセット
            objImageData = m_pDataManager.GetImageData();

            // Later methods never rebuild the X axis; they read both arrays back with
            // GetXaxisData, so this store must happen before any drawing.
            objImageData.SetXaxisData(arySetXData, aryWaveXData);

            m_pDataManager.SetImageData(objImageData);
        }

        /// <summary>
        /// フォームの表示イベント
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">画面イベント</param>
        private void SpecEvaluationView_Load(object sender, System.EventArgs e)
        {
            // GraphInitialize must come first: the tab updates, ChageXaxis (raised by radio
            // changes) and UpdateGraphWindow all use the series and cursor IDs it creates.
            GraphInitialize();

            UpDateParameterTab();

            UpDateEEPROMTab();

            UpDateCalibValueTab();

            UpDateGraphOptionTabData();

            // Checking a radio button here raises rbtnXWavelength_CheckedChanged when the state
            // changes, which runs ChageXaxis and UpDateGraph.
            UpDateMasureInfoTabData();

            // Runs after the radio sync, so a disabled wavelength display forces pixel mode even
            // when the stored setting says wavelength.
            CheckIsDispWaveLength();

            UpDateFormTitle();

            UpdateGraphWindow();
        }

        /// <summary>
        /// 測定を開始
        /// </summary>
        /// <param name="objDataType">取得データ種別</param>
        public void StartMeasure(DataType objDataType)
        {
            ImageData objImageData = null;
            String str = "";
            CalcSetting objCalcSetting = null;

            // Clears only the buffer for the requested type and stamps its time. The ImageData is
            // then written back before anything else reads it.
            objImageData = m_pDataManager.GetImageData();
            objImageData.ClearData(objDataType);
            objImageData.SetDataNowDate(objDataType);
            m_pDataManager.SetImageData(objImageData);

            objCalcSetting = m_pDataManager.GetCalcSetting();
            // The data type must be set before InitializeProgress and the measurement start,
            // because UpDateProgress, UnInitializeProgress, DrawGraph and SetStatusBarValue read
            // it from the DataManager.
            m_pDataManager.SetDataType(objDataType);

            InitializeProgress(objDataType);

            //メインのEdit
            switch (objDataType)
            {
                case DataType.MONITOR:
                    str = Properties.Resources.STR_MEASUREMODE_MONITOR;
                    break;
                case DataType.MEASURE:
                    str = Properties.Resources.STR_MEASUREMODE_MEASURE;
                    break;
                case DataType.DARK:
                    str = Properties.Resources.STR_MEASUREMODE_DARK;

                    // A dark acquisition must not be dark-subtracted, so m_bDarkSub is cleared on
                    // the settings object returned by GetCalcSetting.
                    objCalcSetting.m_bDarkSub = false;
                    break;
                case DataType.REFERENCE:
                    str = Properties.Resources.STR_MEASUREMODE_REF;

                    // A reference acquisition clears both reference flags, so after it neither the
                    // overlay nor the ratio applies until they are set again.
                    objCalcSetting.m_bDispRefData = false;
                    objCalcSetting.m_bRatioRefData = false;
                    break;
                default:
                    // Any other type leaves the mode box blank.
                    str = "";
                    break;
            }
            edtMeasMode.Text = str;

            // The manager is re-initialized on every start with this form passed in, and is then
            // started. UpDateDate runs afterwards, so the date stamped above is shown for DARK and
            // REFERENCE.
            m_objMeasureManager.Initialize(ref m_pCommUSB, ref m_pDataManager, this);

            m_objMeasureManager.StartMeasure(objDataType);

            UpDateDate(objDataType);

            // Menu state 3 applies while measuring; InformMeasureEnd later switches it to 4 or 1.
            ChangeMenu(3);
            SetStatusBarValue(true);
        }

        /// <summary>
        /// 測定を終了
        /// </summary>
        public void StopMeasure()
        {
            // Only asks the manager to stop; this method changes no menu, progress or status state
            // itself.
            m_objMeasureManager.StopMeasure();
        }

        /// <summary>
        /// 測定データの通知コールバック
        /// </summary>
        /// <param name="unScanCount">スキャンカウント</param>
        public void InformMeasureData(uint unScanCount)
        {
            // Passes the scan count straight to DrawGraph, which also advances the progress bar
            // with it.
            DrawGraph(unScanCount);
        }

        /// <summary>
        /// グラフを描画
        /// </summary>
        /// <param name="unScanCount">スキャンカウント</param>
        public void DrawGraph(uint unScanCount)
        {
            ImageData objImageData = null;
            // This buffer is sized to the EEPROM pixel count, and GetNewData fills it with the
            // newest frame of the current data type.
            UInt16[] ausCalcSumData = new UInt16[m_pDataManager.GetEEPROMData().m_usPixelSize];
            Byte byIndex = 0;

            int nCount;
            UInt16 usPixelSize = m_pDataManager.GetEEPROMData().m_usPixelSize;

            double[] adbYData = new double[usPixelSize];
            double[] adbReferenceData = new double[usPixelSize];
            ArrayList aryYData = new ArrayList();
            ArrayList aryYRefCalcData = null;

            ArrayList aryXData = new ArrayList();
            ArrayList aryWaveXData = new ArrayList();

            ArrayList arySetXData = null;

            CalcSetting objCalcSetting = null;
            DataType objDataType = DataType.NONE;
            GraphSetting objGraphSetting = null;
            
            //グラフの設定取得
            Color clrDataLineColor = Color.Black;
            int nDataLineWidth;
            System.Drawing.Drawing2D.DashStyle objDataLineDashStyle;

            bool bCalcData = false;

            // The type set by StartMeasure decides both which buffer is read and whether CalcData
            // processes it.
            objDataType = m_pDataManager.GetDataType();

            objGraphSetting = m_pDataManager.GetGraphSetting();

            clrDataLineColor = objGraphSetting.m_aryLineData[0].m_coLineColor;
            nDataLineWidth = objGraphSetting.m_aryLineData[0].m_nLineWidth;
            objDataLineDashStyle = objGraphSetting.m_aryLineData[0].m_dashLineStyle;

            //空データを取得
            objImageData = m_pDataManager.GetImageData();
            objImageData.GetNewData(ref ausCalcSumData, ref byIndex,objDataType);

            //グラフ設定を更新
            if (objGraphSetting.m_bAutoScale)
            {
                // With autoscale on, CGraph picks both ranges. Otherwise the current range is read
                // and set back as Fix, which keeps a user's zoom through every redraw.
                cGraph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Auto, 0, 0);
                cGraph.SetScale(CGraph.AxisType.Y, CGraph.ScaleType.Auto, 0, 0);
            }
            else
            {
                double[] aryMinXY;
                double[] aryMaxXY;

                aryMinXY = new double[2];
                aryMaxXY = new double[2];

                cGraph.GetScale(ref aryMinXY, ref aryMaxXY);
                cGraph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Fix, aryMinXY[0], aryMaxXY[0]);
                cGraph.SetScale(CGraph.AxisType.Y, CGraph.ScaleType.Fix, aryMinXY[1], aryMaxXY[1]);
            }
            
            objImageData.GetXaxisData(ref aryXData, ref aryWaveXData);
            // X values follow the unit choice: the wavelength list when m_bWaveLengthGraph is set,
            // and 1-based pixel numbers otherwise.
            if (m_pDataManager.GetGraphSetting().m_bWaveLengthGraph)
            {
                arySetXData = aryWaveXData;
            }
            else
            {
                arySetXData = aryXData;
            }

            objCalcSetting = m_pDataManager.GetCalcSetting();

            m_pDataManager.GetParameterData();

            //ピクセルごとに処理
            if (objDataType == DataType.MONITOR || objDataType == DataType.MEASURE)
            {
                // Only MONITOR and MEASURE frames get dark subtraction and reference ratio; DARK
                // and REFERENCE frames are drawn raw.
                bCalcData = true;
            }
            else
            {
                bCalcData = false;
            }

            // Example with processing on: a raw 1200 with a dark average of 200 becomes 1000
            // before any ratio step.
            CalcData(ref ausCalcSumData, ref adbYData, bCalcData);

            aryYData = new ArrayList();
            for (nCount = 0; nCount < usPixelSize; nCount++)
            {
                aryYData.Add(adbYData[nCount]);
            }

            // The processed Y list is stored as the display data that UpdateCorsorData,
            // UpdateGaussFitData and GetDispData read back.
            objImageData.SetDispData(aryYData);

            if (objDataType == DataType.REFERENCE && !objCalcSetting.m_bRatioRefData)
            {
                // While a reference is acquired without ratio, the raw frame also becomes the
                // displayed reference data.
                objImageData.SetDispRefData(aryYData);
            }
            // Cursor statistics are recomputed from the display data stored just above, so this
            // call must follow SetDispData.
            UpdateCorsorData();

            // The scan count moves the progress bar and its label; in MONITOR mode only the label
            // changes.
            UpDateProgress(unScanCount);

            SetStatusBarValue(true);

            // Keeps the read-only dark-subtraction checkbox in step with the type being drawn.
            UpDataDarkSubCheck(objDataType);

            //グラフを更新
            cGraph.UpdateGraphData(m_nMeasureGraphID, arySetXData, aryYData);

            if (bCalcData)
            {
                // The fit works on the processed measured series between the current X cursors.
                // When the fit is disabled, the Gaussian series is hidden.
                if (objCalcSetting.m_bDispGaussFitData)
                {
                    //ガウスフィッテイング対象波長領域のデータをグラフに描画
                    DrawGaussGraph(arySetXData, aryYData, usPixelSize);
                }
                else
                {
                    cGraph.ShowGraph(m_nGaussGraphID, false);
                }

                // The overlay applies only when the reference is shown without ratio. In ratio
                // mode, CalcData has already folded the reference into the measured curve.
                if (objCalcSetting.m_bDispRefData && !objCalcSetting.m_bRatioRefData)
                {
                    aryYRefCalcData = new ArrayList();

                    //参照を保持している場合は、参照データを更新
                    if (objImageData.GetDataCount(DataType.REFERENCE) > 0)
                    {
                        // The overlay is the averaged reference frames run through CalcData with
                        // processing on, so dark subtraction applies to it when enabled. Ratio
                        // cannot apply here, because this branch requires m_bRatioRefData to be
                        // false.
                        ausCalcSumData = objImageData.GetAverageData(DataType.REFERENCE);

                        CalcData(ref ausCalcSumData, ref adbReferenceData, true);

                        for (nCount = 0; nCount < usPixelSize; nCount++)
                        {
                            aryYRefCalcData.Add(adbReferenceData[nCount]);
                        }

                        cGraph.ShowGraph(m_nRefGraphID, true);
                        //グラフの指定したインデックスのｙ軸データのみ更新する
                        cGraph.UpdateGraphData(m_nRefGraphID, arySetXData, aryYRefCalcData);

                        // The processed reference replaces the stored reference display data on
                        // every frame while the overlay is on.
                        objImageData.SetDispRefData(aryYRefCalcData);
                    }
                    else
                    {
                        cGraph.ShowGraph(m_nRefGraphID, false);
                    }
                }
                else
                {
                    cGraph.ShowGraph(m_nRefGraphID, false);
                }
            }
            else
            {
                // For DARK and REFERENCE acquisitions neither overlay is shown.
                cGraph.ShowGraph(m_nGaussGraphID, false);
                cGraph.ShowGraph(m_nRefGraphID, false);
            }

            // One repaint follows all series data and visibility changes.
            cGraph.UpdateGraph();
        }

        /// <summary>
        /// ガウスフィッティングのデータ作成とグラフ描画
        /// </summary>
        /// <param name="pAryXData">ガウスフィッティング対象X軸範囲のデータ</param>
        /// <param name="pAryYData">ガウスフィッティング対象Y軸範囲のデータ</param>
        /// <param name="usPixelCount">ピクセル数</param>
        public unsafe void DrawGaussGraph(ArrayList pAryXData, ArrayList pAryYData, UInt16 usPixelCount)
        {
            double** data = null;
            double[] aryXData = null;
            double[] aryYData = null;
            double dblAPLGaussResult = 0;
            double dblAPLGaussFWHM = 0;
            double dblAPLGaussPeak = 0;
            double dblAPLGaussCenter = 0;

            double dblCursor1X;
            double dblCursor2X;

            double dblNearestValue = 0;
            int nMinIndex;
            int nMaxIndex;
            int nTemp;

            int nIndex;

            // Copies the boxed ArrayList values into plain arrays. Both lists must hold at least
            // usPixelCount doubles, or the cast or index throws.
            aryXData = new double[usPixelCount];
            aryYData = new double[usPixelCount];

            for (nIndex = 0; nIndex < usPixelCount; nIndex++)
            {
                aryXData[nIndex] = (double)pAryXData[nIndex];
                aryYData[nIndex] = (double)pAryYData[nIndex];
            }

            dblCursor1X = cGraph.GetCursorData(m_nXCusor1, CCursor.VecType.Vertical);
            dblCursor2X = cGraph.GetCursorData(m_nXCusor2, CCursor.VecType.Vertical);

            // The two X cursors map to the nearest sample indexes. A result of -1 from either
            // lookup ends the method with the display unchanged.
            nMinIndex = Utility.GetNearestIndexFromValue(ref aryXData, usPixelCount, dblCursor1X, ref dblNearestValue);

            nMaxIndex = Utility.GetNearestIndexFromValue(ref aryXData,usPixelCount, dblCursor2X, ref dblNearestValue);

            if ((nMinIndex == -1) || (nMaxIndex == -1))
            {
                return;
            }
            else
            {
                // Cursors may be in either order: if cursor 1 lands on index 300 and cursor 2 on
                // index 100, the swap gives min 100 and max 300.
                if (nMinIndex > nMaxIndex)
                {

                    nTemp = nMinIndex;
                    nMinIndex = nMaxIndex;
                    nMaxIndex = nTemp;
                }
            }

            // The count is inclusive, so indexes 100..300 give 201 samples.
            nIndex = nMaxIndex - nMinIndex + 1;
            
            // dmatrix allocates a two-row matrix, with row 0 for X and row 1 for Y. free_dmatrix
            // sits after the try/catch, so the matrix is released whether or not the fit threw.
            data = NumericalAnalysis.dmatrix(2, nIndex);

            try
            {
                for (int i = 0; i < nIndex; ++i)
                {
                    data[0][i] = aryXData[i + nMinIndex];
                    data[1][i] = aryYData[i + nMinIndex];
                }

                // fixed pins a 40-element parameter buffer so the fit can write through the
                // pointer; the code below reads aParam[0] to aParam[4].
                fixed (double* aParam = new double[40])
                {
                    // The fit also reports FWHM, peak and center through pointers. A return value
                    // of 0 is treated as success below.
                    dblAPLGaussResult = NumericalAnalysis.Gauss_NL_Regression(data, nIndex, aParam
                        , &dblAPLGaussFWHM, &dblAPLGaussPeak, &dblAPLGaussCenter);

                    for (int i = 0; i < nIndex; ++i)
                    {
                        data[0][i] = aryXData[i + nMinIndex];
                        // Rebuilds row 1 as the fitted curve y = a0 + a1*x + a2*exp(-(x - a3)^2 /
                        // a4^2) over the same X values, overwriting the measured Y. Example:
                        // a0=100, a1=0, a2=1000, a3=500, a4=10 gives 1100 at x=500 and about 467.9
                        // at x=510.
                        data[1][i] = aParam[0] + aParam[1] * data[0][i] + aParam[2] *
                            System.Math.Exp(-System.Math.Pow(data[0][i] - aParam[3], 2.0) / System.Math.Pow(aParam[4], 2.0));
                        // Negative model values are clamped to 0 in the plotted curve.
                        if (aParam[0] + aParam[1] * data[0][i] + aParam[2] *
                                        System.Math.Exp(-System.Math.Pow(data[0][i] - aParam[3], 2.0) / System.Math.Pow(aParam[4], 2.0)) < 0)
                        {
                            data[1][i] = 0;
                        }
                    }
                }

                if (dblAPLGaussResult == 0)
                {
                    //アレイリストに抽出したガウスフィッティンググラフデータを代入
                    var arySetXGaussData = new ArrayList();
                    // Only the fitted range is plotted, so the Gaussian series spans the cursor
                    // interval rather than the whole spectrum.
                    var ayrYGaussData = new ArrayList();
                    for (int i = 0; i < nIndex; ++i)
                    {
                        arySetXGaussData.Add(data[0][i]);
                        ayrYGaussData.Add(data[1][i]);
                    }

                    //ガウスフィッティンググラフを更新
                    cGraph.ShowGraph(m_nGaussGraphID, true);
                    cGraph.UpdateGraphData(m_nGaussGraphID, arySetXGaussData, ayrYGaussData);
                    cGraph.UpdateGraph();

                    // Replaces the stored Gaussian Y list with this fit.
                    m_paryYGaussData = ayrYGaussData;
                }
                else
                {
                    // On a nonzero fit result, FWHM, peak and center are shown as 0.00 and the
                    // Gaussian series is hidden.
                    dblAPLGaussFWHM = 0;
                    dblAPLGaussPeak = 0;
                    dblAPLGaussCenter = 0;
                    cGraph.ShowGraph(m_nGaussGraphID, false);
                }
                UpdateGaussDataInfo(dblAPLGaussFWHM, dblAPLGaussPeak, dblAPLGaussCenter);
            }
            catch (System.Exception)
            {
            }

            NumericalAnalysis.free_dmatrix(data, 2, nIndex);
        }

        /// <summary>
        /// ガウスフィッティングを更新する
        /// </summary>
        public void UpdateGaussFitData()
        {
            ImageData objImageData = null;
            GraphSetting objGraphSetting = null;
            EEPROMData objEEPROMData = null;
            ArrayList aryXData = new ArrayList();
            ArrayList aryWaveXData = new ArrayList();
            ArrayList aryYData = new ArrayList();
            ArrayList arySetXData = null;

            objImageData = m_pDataManager.GetImageData();
            objGraphSetting = m_pDataManager.GetGraphSetting();
            objEEPROMData = m_pDataManager.GetEEPROMData();

            objImageData.GetDispData(ref aryYData);
            // With no display data yet, nothing has been drawn and there is nothing to fit.
            if (aryYData == null) return;

            objImageData.GetXaxisData(ref aryXData, ref aryWaveXData);

            //グラフの横軸単位を変更
            if (objGraphSetting.m_bWaveLengthGraph)
            {
                arySetXData = aryWaveXData;
            }
            else
            {
                arySetXData = aryXData;
            }

            //ガウスフィッティング対象波長領域のデータをグラフに描画
            DrawGaussGraph(arySetXData, aryYData, objEEPROMData.m_usPixelSize);
        }

        /// <summary>
        /// ガウスフィッティング情報を表示更新
        /// </summary>
        /// <param name="dblFWHM">FWHM</param>
        /// <param name="dblPeak">ピーク値</param>
        /// <param name="dblCenter">中心</param>
        public void UpdateGaussDataInfo(double dblFWHM, double dblPeak, double dblCenter)
        {

            // F2 formats with two decimals, so 3.14159 shows as 3.14.
            edtFWHM.Text = dblFWHM.ToString("F2");
            edtPeakCenter.Text = dblCenter.ToString("F2");
            edtPeakVal.Text = dblPeak.ToString("F2");
        }

        /// <summary>
        /// スペクトルデータ演算処理
        /// </summary>
        /// <param name="aryusData">演算対象データ</param>
        /// <param name="arydblCalcData">演算の結果</param>
        /// <param name="bCalcData">演算するかどうか</param>
        public bool CalcData(ref UInt16[] aryusData, ref double[] arydblCalcData,bool bCalcData)
        {
            UInt16[] ausAverageData = null;
            UInt16[] ausDarkData = null;
            ImageData objImageData = null;
            CalcSetting objCalcSetting = null;

            UInt16 usPixelSize = m_pDataManager.GetEEPROMData().m_usPixelSize;
            int nCount;

            // Null arrays return false and leave everything untouched. Otherwise both arrays must
            // hold at least the EEPROM pixel count.
            if ((aryusData == null) || (arydblCalcData == null))
            {
                return false;
            }

            objImageData = m_pDataManager.GetImageData();
            objCalcSetting = m_pDataManager.GetCalcSetting();

            for (nCount = 0; nCount < usPixelSize; nCount++)
            {
                //元データをそのままyデータに
                arydblCalcData[nCount] = aryusData[nCount];
            }

            //演算しない場合
            if (!bCalcData)
            {
                // Unprocessed mode returns the raw copy; DrawGraph and UpDateGraph use it for DARK
                // and REFERENCE frames.
                return true;
            }

            //ダークデータ取得
            if (objCalcSetting.m_bDarkSub && objImageData.GetDataCount(DataType.DARK) > 0)
            {
                // Dark subtraction runs only when it is enabled and at least one dark frame
                // exists, and it uses the dark average.
                ausDarkData = objImageData.GetAverageData(DataType.DARK);

                for (nCount = 0; nCount < usPixelSize; nCount++)
                {
                    // Pixels at or below the dark level become 1, so no processed value drops
                    // below 1. Example: raw 150 with dark 200 gives 1, which with the log scale
                    // (1..100000) sits on the bottom edge.
                    if(aryusData[nCount] <= ausDarkData[nCount])
                    {
                        arydblCalcData[nCount] = 1;
                    }
                    else
                    {
                        // Only reached when the raw value exceeds the dark value, so the UInt16
                        // difference, computed as int, is positive.
                        arydblCalcData[nCount] = (aryusData[nCount] - ausDarkData[nCount]);
                    }
                }
            }

            //リファレンスデータ取得
            if (objCalcSetting.m_bDispRefData && objCalcSetting.m_bRatioRefData &&
                objImageData.GetDataCount(DataType.REFERENCE) > 0)
            {
                // The ratio divides the already processed value, so it applies on top of any dark
                // subtraction above, and the result is a percentage of the reference average.
                ausAverageData = objImageData.GetAverageData(DataType.REFERENCE);

                for (nCount = 0; nCount < usPixelSize; nCount++)
                {
                    // The division is done in double because the stored value is double. For
                    // example, 1000 over a reference of 2000 gives 1000/2000*100 = 50.
                    arydblCalcData[nCount] = (arydblCalcData[nCount]/ausAverageData[nCount] * 100);
                }

            }

            return true;
        }
        
        /// <summary>
        /// エラー通知コールバック関数
        /// </summary>
        /// <param name="lErrorCode">エラーコード</param>
        public void InformError(long lErrorCode)
        {
            // First ends the measurement UI (progress, menu, status bar and the auto-closing end
            // notice), then pauses 100 ms, then shows the error code in a modal box.
            this.InformMeasureEnd();
            System.Threading.Thread.Sleep(100);//100ms
            DispErrorMSG(lErrorCode);
        }

        /// <summary>
        /// エラーメッセージを表示
        /// </summary>
        /// <param name="lErrorCode">エラーコード</param>
        public void DispErrorMSG(long lErrorCode)
        {
            String strCaption = "";
            String strMsg = "";
            EEPROMData objEEPROMData = null;

            string strUnit = "";
            string strSeries = "";

            objEEPROMData = m_pDataManager.GetEEPROMData();

            // The unit ID is the first 8 characters of the EEPROM unit string, and a shorter
            // string makes Substring throw. The caption reads series(unit), like the form title.
            strUnit = objEEPROMData.m_stSpecInfo.unit.Substring(0, 8);
            strSeries = Utility.GetSeriesName(strUnit);

            strCaption = (strSeries + "(" +strUnit + ")") ;

            // The message is the resource text, a newline, then the code, for example "Error code
            // = 5".
            strMsg = String.Format("{0}\nError code = {1}",Properties.Resources.STR_ERR_MEAS, lErrorCode);

            MessageBox.Show(strMsg, strCaption);
        }

        /// <summary>
        /// 測定が終了したことを通知
        /// </summary>
        public void InformMeasureEnd()
        {
            ImageData objImageData = null;
            EEPROMData objEEPROMData = null;
            String strCaption = "";
            String strUnit = "";
            String strSeries = "";

            // Progress cleanup reads the data type, which at this point still holds the type of
            // the finished acquisition.
            UnInitializeProgress();

            objImageData = m_pDataManager.GetImageData();
            objEEPROMData = m_pDataManager.GetEEPROMData();

            // Menu state 4 applies when at least one MEASURE frame exists; otherwise the menu
            // returns to state 1.
            if (objImageData.GetDataCount(DataType.MEASURE) > 0)
            {
                ChangeMenu(4);
            }
            else
            {
                ChangeMenu(1);
            }
            SetStatusBarValue(false);

            strUnit = objEEPROMData.m_stSpecInfo.unit.Substring(0,8);
            strSeries = Utility.GetSeriesName(strUnit);

            strCaption = (strSeries + "(" + strUnit + ")");
            
            // The end notice closes by itself after 1000 ms.
            AutoClosingMessageBox.Show(Properties.Resources.STR_MEASURING_ENDMSG, strCaption, 1000);
        }

        /// <summary>
        /// プログレスバーを初期化
        /// </summary>
        /// <param name="objDataType">測定データ種別</param>
        public void InitializeProgress(DataType objDataType)
        {
            ParameterData objParameterData = null;

            objParameterData = m_pDataManager.GetParameterData();

            lblScanCount.Text = "0";

            // Value is reset before the range changes, so it is never outside the new
            // Minimum..Maximum.
            progressBar1.Value = 0;

            switch (objDataType)
            {
                case DataType.MONITOR:
                    // MONITOR has no fixed scan total, so the bar animates as a marquee and the "/
                    // total" label is hidden.
                    progressBar1.Style = ProgressBarStyle.Marquee;
                    progressBar1.Minimum = 0;
                    progressBar1.Maximum = 10;

                    lblTotalScanCount.Text = "";
                    lblTotalScanCount.Visible = false;
                    break;
                default:
                    progressBar1.Style = ProgressBarStyle.Continuous;
                    progressBar1.Minimum = 0;
                    // Other types count up to the configured scan count: for 100 scans the bar
                    // runs 0..100 and the label reads "/ 100".
                    progressBar1.Maximum = (int)objParameterData.m_unScanCount;

                    lblTotalScanCount.Text ="/ " + objParameterData.m_unScanCount.ToString();
                    lblTotalScanCount.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// プログレスバーを更新
        /// </summary>
        /// <param name="unScanCount">スキャンカウント</param>
        public void UpDateProgress(UInt32 unScanCount)
        {
            DataType objDataType = DataType.NONE;

            objDataType = m_pDataManager.GetDataType();

            lblScanCount.Text = unScanCount.ToString();

            switch (objDataType)
            {
                case DataType.MONITOR:
                    break;
                default:
                    // ProgressBar throws ArgumentOutOfRangeException for a value outside
                    // Minimum..Maximum, so the reported count must stay within the configured scan
                    // total.
                    progressBar1.Value = (int)unScanCount;

                    break;
            }

            // Invalidate queues a repaint so the new count and bar position appear on the next
            // paint.
            this.Invalidate();
        }

        /// <summary>
        /// プログレスバーを解放
        /// </summary>
        public void UnInitializeProgress()
        {
            DataType objDataType = DataType.NONE;

            objDataType = m_pDataManager.GetDataType();

            switch (objDataType)
            {
                case DataType.MONITOR:
                    // Only MONITOR needs cleanup: the marquee switches back to Continuous and is
                    // emptied, while other types leave the final count on the bar.
                    progressBar1.Style = ProgressBarStyle.Continuous;
                    progressBar1.Value = 0;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// パラメータタブを更新
        /// </summary>
        public void UpDateParameterTab()
        {
            ParameterData objParameterData = null;

            objParameterData = m_pDataManager.GetParameterData();

            edtScanCount.Text = objParameterData.m_unScanCount.ToString();

            edtAverageCount.Text = objParameterData.m_unAverageCount.ToString();

            // Exposure time uses default double formatting, without a fixed number of decimals.
            edtIntegrationTime.Text = objParameterData.m_dblExposureTime.ToString();

            //キャプチャモードを設定
            switch (objParameterData.m_lCaputureMode)
            {
                // Capture modes 0 and 2 have resource texts, and any other code leaves the box
                // empty. Trigger polarity (1, 3) and trigger output (1, 3, 0) below follow the
                // same pattern.
                case 0:
                    edtCaptureMode.Text = Properties.Resources.STR_CAPTUREMODE_NUMBER;
                    break;
                case 2:
                    edtCaptureMode.Text = Properties.Resources.STR_CAPTUREMODE_TRIGGER;
                    break;
                default:
                    edtCaptureMode.Text = "";
                    break;
            }

            //トリガ極性を設定
            switch (objParameterData.m_lTriggerPolarity)
            {
                case 1:
                    edtTriggerPolarity.Text = Properties.Resources.STR_TRIGGERPOLARITY_LOW;
                    break;
                case 3:
                    edtTriggerPolarity.Text = Properties.Resources.STR_TRIGGERPOLARITY_HIGH;
                    break;
                default:
                    edtTriggerPolarity.Text = "";
                    break;
            }

            //トリガ出力を設定
            switch (objParameterData.m_lTriggerOutput)
            {
                case 1:
                    edtTriggerOutput.Text = Properties.Resources.STR_TRIGGEROUTPUT_OFF;
                    break;
                case 3:
                    edtTriggerOutput.Text = Properties.Resources.STR_TRIGGEROUTPUT_ON;
                    break;
                case 0:
                    edtTriggerOutput.Text = Properties.Resources.STR_TRIGGEROUTPUT_NOFUNCTION;
                    break;
                default:
                    edtTriggerOutput.Text = "";
                    break;
            }
        }

        /// <summary>
        /// EEPROMタブを更新
        /// </summary>
        public void UpDateEEPROMTab()
        {
            EEPROMData objEEPROMData = null;

            objEEPROMData = m_pDataManager.GetEEPROMData();

            // Uses the same 8-character unit prefix as the form title.
            edtUnitID.Text = objEEPROMData.m_stSpecInfo.unit.Substring(0, 8);
            edtSerialNumber.Text = objEEPROMData.m_stModuleInfo.serial;
            edtFirmVersion.Text = objEEPROMData.m_stModuleInfo.firmware;
            // E9 is scientific notation with nine decimals, so 0.5 shows as 5.000000000E-001. Six
            // coefficients are read, so m_arydblCalibValue needs indexes 0..5.
            edtWavelengthCoeffA0.Text = objEEPROMData.m_arydblCalibValue[0].ToString("E9");
            edtWavelengthCoeffB1.Text = objEEPROMData.m_arydblCalibValue[1].ToString("E9");
            edtWavelengthCoeffB2.Text = objEEPROMData.m_arydblCalibValue[2].ToString("E9");
            edtWavelengthCoeffB3.Text = objEEPROMData.m_arydblCalibValue[3].ToString("E9");
            edtWavelengthCoeffB4.Text = objEEPROMData.m_arydblCalibValue[4].ToString("E9");
            edtWavelengthCoeffB5.Text = objEEPROMData.m_arydblCalibValue[5].ToString("E9");
        }

        /// <summary>
        /// CalibValueタブを更新
        /// </summary>
        public void UpDateCalibValueTab()
        {
            EEPROMData objEEPROMData = null;
            double[] caryUsCalibValue = null;

            objEEPROMData = m_pDataManager.GetEEPROMData();
            caryUsCalibValue =  m_pDataManager.GetAPLCalibValue();

            // EEPROM coefficients and the application ones from GetAPLCalibValue sit side by side
            // in the same E9 format, so the two sets can be compared digit by digit.
            edtEEPROMA0.Text = objEEPROMData.m_arydblCalibValue[0].ToString("E9");
            edtEEPROMB1.Text = objEEPROMData.m_arydblCalibValue[1].ToString("E9");
            edtEEPROMB2.Text = objEEPROMData.m_arydblCalibValue[2].ToString("E9");
            edtEEPROMB3.Text = objEEPROMData.m_arydblCalibValue[3].ToString("E9");
            edtEEPROMB4.Text = objEEPROMData.m_arydblCalibValue[4].ToString("E9");
            edtEEPROMB5.Text = objEEPROMData.m_arydblCalibValue[5].ToString("E9");

            // The application set also needs at least six entries.
            edtAppA0.Text = caryUsCalibValue[0].ToString("E9");
            edtAppB1.Text = caryUsCalibValue[1].ToString("E9");
            edtAppB2.Text = caryUsCalibValue[2].ToString("E9");
            edtAppB3.Text = caryUsCalibValue[3].ToString("E9");
            edtAppB4.Text = caryUsCalibValue[4].ToString("E9");
            edtAppB5.Text = caryUsCalibValue[5].ToString("E9");
        }

        /// <summary>
        /// グラフ設定を更新
        /// </summary>
        public void UpDateGraphOptionTabData()
        {
            GraphSetting objGraphSetting = null;
            LineData objLineData;
            int nLineIndex = 0;
            System.Drawing.Drawing2D.DashStyle objDashStyle;

            int nLineWidth;

            objGraphSetting = m_pDataManager.GetGraphSetting();

            // The selected line index (0 measured, 1 reference, 2 Gaussian) picks which stored
            // style the option controls show.
            nLineIndex = objGraphSetting.m_nSelectLineIndex;

            objLineData = objGraphSetting.m_aryLineData[nLineIndex];
            // Assigning SelectedIndex raises SelectedIndexChanged only when the value changes. A
            // change here, or on the style and width combos below, runs their handlers, which
            // write the mapped value back to the selected line and call UpDateGraph.
            cmbDataPlot.SelectedIndex = nLineIndex;

            //線色の設定
            edtColor.BackColor = objLineData.m_coLineColor;

            //線の種類の設定
            objDashStyle = objLineData.m_dashLineStyle;

            // The five dash styles map to combo positions 0..4, in the same order as the images in
            // imageListLineStyle; any other style shows as Solid (0).
            switch (objDashStyle)
            {
                case System.Drawing.Drawing2D.DashStyle.Solid:
                    cmbLineStyle.SelectedIndex = 0;
                    break;
                case System.Drawing.Drawing2D.DashStyle.Dash:
                    cmbLineStyle.SelectedIndex = 1;
                    break;
                case System.Drawing.Drawing2D.DashStyle.Dot:
                    cmbLineStyle.SelectedIndex = 2;
                    break;
                case System.Drawing.Drawing2D.DashStyle.DashDot:
                    cmbLineStyle.SelectedIndex = 3;
                    break;
                case System.Drawing.Drawing2D.DashStyle.DashDotDot:
                    cmbLineStyle.SelectedIndex = 4;
                    break;
                default:
                    cmbLineStyle.SelectedIndex = 0;
                    break;
            }

            //線の幅を設定
            nLineWidth = objLineData.m_nLineWidth;

            // Widths 1..5 map to positions 0..4. A width such as 7 shows position 0, and if that
            // changes the combo, cmbLineWidth_SelectedIndexChanged stores width 1.
            switch (nLineWidth)
            {
                case 1:
                    cmbLineWidth.SelectedIndex = 0;
                    break;
                case 2:
                    cmbLineWidth.SelectedIndex = 1;
                    break;
                case 3:
                    cmbLineWidth.SelectedIndex = 2;
                    break;
                case 4:
                    cmbLineWidth.SelectedIndex = 3;
                    break;
                case 5:
                    cmbLineWidth.SelectedIndex = 4;
                    break;
                default:
                    cmbLineWidth.SelectedIndex = 0;
                    break;
            }

            //グラフ名の設定
            edtGraphTitle.Text = objGraphSetting.m_strGraphTitle;

            //軸名の設定
            edtXaxisTitle.Text = objGraphSetting.m_strXAxisTitle;
            edtYaxisTitle.Text = objGraphSetting.m_strYAxisTitle;
        }

        /// <summary>
        /// 測定情報を更新
        /// </summary>
        public void UpDateMasureInfoTabData()
        {
            GraphSetting objGraphSetting = null;
            objGraphSetting = m_pDataManager.GetGraphSetting();

            // The two radio buttons in groupBox1 are exclusive, so checking one unchecks the
            // other. rbtnXWavelength_CheckedChanged fires whenever its state changes, and
            // ChageXaxis then reapplies the axis.
            if (objGraphSetting.m_bWaveLengthGraph)
            {
                rbtnXWavelength.Checked = true;
            }
            else
            {
                rbtnXPixel.Checked = true;
            }
        }

        /// <summary>
        /// 画面下側に波長表示が設定されているかをチェック
        /// </summary>
        public void CheckIsDispWaveLength()
        {
            // When wavelength display is not allowed, the wavelength option is disabled and pixel
            // mode is forced. Checking rbtnXPixel unchecks rbtnXWavelength, which runs ChageXaxis.
            if (!m_pDataManager.GetIsDispWaveLength())
            {
                rbtnXWavelength.Enabled = false;
                rbtnXPixel.Checked = true;
            }
        }

        /// <summary>
        /// フォームのタイトル行をセットする
        /// </summary>
        public void UpDateFormTitle()
        {
            EEPROMData objEEPROMData;
            String strSeriesName = "";
            String strUnit = "";

            objEEPROMData = m_pDataManager.GetEEPROMData();

            // The title is the series name followed by the 8-character unit in parentheses; the
            // message-box captions use the same pattern.
            strUnit = objEEPROMData.m_stSpecInfo.unit.Substring(0,8);

            strSeriesName = Utility.GetSeriesName(strUnit);

            this.Text = strSeriesName + "(" + strUnit + ")";
        }

        /// <summary>
        /// デフォルトのグラフスケールにセットする
        /// </summary>
        public void DefaultGraphScale()
        {
            GraphSetting objGraphSetting = null;

            double fMinX;
            double fMaxX;
            double fMinY;
            double fMaxY;

            ArrayList aryXData = new ArrayList();
            ArrayList aryWaveXData = new ArrayList();

            ImageData objImageData = null;
            
            objGraphSetting = m_pDataManager.GetGraphSetting();
            objImageData = m_pDataManager.GetImageData();

            //対数指定を解除
            cGraph.SetLogScale(false);

            objImageData.GetXaxisData(ref aryXData, ref aryWaveXData);

            // Sets the full X range in the current unit from the first and last entries of the
            // pixel or wavelength list, for example 1..2048 in pixel mode.
            if (objGraphSetting.m_bWaveLengthGraph)
            {
                fMinX = (double)aryWaveXData[0];
                fMaxX = (double)aryWaveXData[aryWaveXData.Count - 1];
            }
            else
            {
                fMinX = (double)aryXData[0];
                fMaxX = (double)aryXData[aryXData.Count - 1];
            }
            // Y returns to the raw full range 0..65535 with log scale off, the same as
            // GraphInitialize.
            fMinY = 0;
            fMaxY = 65535;

            //フルスケールスケール・カーソル作成
            cGraph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Fix, fMinX, fMaxX);
            cGraph.SetScale(CGraph.AxisType.Y, CGraph.ScaleType.Fix, fMinY, fMaxY);

            // Cursors go back to 33% and 66% of the new ranges.
            cGraph.SetCursorData(m_nXCusor1, fMinX + (fMaxX - fMinX) * 0.33, CCursor.VecType.Vertical);
            cGraph.SetCursorData(m_nXCusor2, fMinX + (fMaxX - fMinX) * 0.66, CCursor.VecType.Vertical);

            cGraph.SetCursorData(m_nYCusor1, fMinY + (fMaxY - fMinY) * 0.33, CCursor.VecType.Horizon);
            cGraph.SetCursorData(m_nYCusor2, fMinY + (fMaxY - fMinY) * 0.66, CCursor.VecType.Horizon);

            // Both flags are cleared and saved, so the next UpDateGraph or DrawGraph keeps this
            // Fix range instead of auto or log scaling. This method does not redraw by itself.
            objGraphSetting.m_bAutoScale = false;
            objGraphSetting.m_bLogScale = false;

            m_pDataManager.SetGraphSetting(objGraphSetting);
        }

        /// <summary>
        /// 自動スケールを切り替える
        /// </summary>
        public void ChangeAutoScale()
        {
            GraphSetting objGraphSetting = null;

            objGraphSetting = m_pDataManager.GetGraphSetting();

            // Toggles the flag, saves it and redraws. When switching back to manual, the redraw
            // keeps whatever range CGraph currently reports.
            if (!objGraphSetting.m_bAutoScale)
            {
                objGraphSetting.m_bAutoScale = true;
            }
            else
            {
                objGraphSetting.m_bAutoScale = false;
            }

            m_pDataManager.SetGraphSetting(objGraphSetting);

            UpDateGraph();
        }

        /// <summary>
        /// 対数スケールを切り替える
        /// </summary>
        public void ChangeLogScale()
        {
            GraphSetting objGraphSetting = null;
            objGraphSetting = m_pDataManager.GetGraphSetting();

            // Toggles log mode. While log is on, UpDateGraph fixes Y at 1..100000, and the cursor
            // statistics are refreshed afterwards.
            if (!objGraphSetting.m_bLogScale)
            {
                objGraphSetting.m_bLogScale = true;
            }
            else
            {
                objGraphSetting.m_bLogScale = false;
            }

            m_pDataManager.SetGraphSetting(objGraphSetting);

            UpDateGraph();

            //カーソルのデータ表示を更新
            UpdateCorsorData();
        }

        /// <summary>
        ///  データマネージャを取得
        /// </summary>
        /// <returns>データマネージャ</returns>
        public DataManager GetDataManager()
        {
            return m_pDataManager;
        }

        /// <summary>
        ///  データマネージャを設定
        /// </summary>
        /// <param name="pDataManager">データマネージャ</param>
        public void SetDataManager(ref DataManager pDataManager)
        {
            // Replaces the manager used by all later calls. Series, cursors and X arrays built
            // from the previous manager are not rebuilt here.
            m_pDataManager = pDataManager;
        }

        /// <summary>
        /// 測定マネージャーのポインタを取得
        /// </summary>
        public MeasureManager GetMeasureManager()
        {
            return m_objMeasureManager;
        }

        private void ChildForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            EEPROMData objEEPROMData = null;
            String strUnit = "";
            String strSeries = "";
            String strCaption = "";

            CalibCoeffEndDlg form;

            // Closing is refused while a measurement runs, and the user gets the measuring message
            // with a series(unit) caption.
            if (m_objMeasureManager.IsMeasure())
            {

                objEEPROMData = m_pDataManager.GetEEPROMData();

                strUnit = objEEPROMData.m_stSpecInfo.unit.Substring(0, 8);
                strSeries = Utility.GetSeriesName(strUnit);

                strCaption = (strSeries + "(" + strUnit + ")");

                e.Cancel = true;
                MessageBox.Show(Properties.Resources.STR_MEASURING_ERRMSG, strCaption);
                return;
            }

            // Otherwise a calibration-coefficient dialog receives the USB link and the application
            // coefficients before the close can proceed.
            form = new CalibCoeffEndDlg();

            form.Initialize(ref m_pCommUSB, m_pDataManager.GetAPLCalibValue());

            // Cancelling the calibration dialog keeps the form open. m_bOpen is cleared only on
            // OK. The dialog is disposed once answered.
            DialogResult eRet = form.ShowDialog();
            form.Dispose();
            if (eRet != DialogResult.OK)
            {
                //キャンセルの場合
                e.Cancel = true;
                return;
            }
            m_bOpen = false;
        }

        /// <summary>
        ///  オープン状態を取得
        /// </summary>
        /// <returns>オープンフラグ</returns>
        public Boolean IsOpen()
        {
            return m_bOpen;
        }
 
        /// <summary>
        /// 表示データを取得
        /// </summary>
        /// <param name="paryXData">取得した表示X軸データのポインタ</param>
        /// <param name="paryYData">取得した表示Y軸データのポインタ</param>
        /// <param name="strXAxisTitle">X軸のタイトル</param>
        /// <param name="strYAxisTitle">Y軸のタイトル</param>
        public void GetDispData(ref ArrayList paryXData, ref ArrayList paryYData, ref String strXAxisTitle, ref String strYAxisTitle)
        {
            ImageData objImageData = null;
            GraphSetting objGraphSetting = null;
            ArrayList aryXData = new ArrayList();
            ArrayList aryWaveXData = new ArrayList();
            ArrayList aryYData= new ArrayList();

            objImageData = m_pDataManager.GetImageData();
            objGraphSetting = m_pDataManager.GetGraphSetting();

            objImageData.GetXaxisData(ref aryXData, ref aryWaveXData);
            if (objGraphSetting.m_bWaveLengthGraph)
            {
                // The ref parameter is pointed at the X list that matches the unit; whatever list
                // the caller passed in is replaced, not filled.
                paryXData = aryWaveXData;
            }
            else
            {
                paryXData = aryXData;
            }
            
            // Y comes from the display data last stored by DrawGraph or UpDateGraph.
            objImageData.GetDispData(ref paryYData);

            strXAxisTitle = objGraphSetting.m_strXAxisTitle;
            strYAxisTitle = objGraphSetting.m_strYAxisTitle;
        }

        /// <summary>
        /// 波長ラジオボタンが変更された
        /// </summary>
        private void rbtnXWavelength_CheckedChanged(object sender, EventArgs e)
        {
            // Fires on both check and uncheck, so switching to pixels also lands here; ChageXaxis
            // reads the radio state itself.
            ChageXaxis();
        }

        /// <summary>
        /// X軸をラジオボタンの設定値に応じて変更する
        /// </summary>
        public void ChageXaxis()
        {
            GraphSetting objGraphSetting = null;
            CalcSetting objCalcSetting = null;
            ImageData objImageData;
            EEPROMData objEEPROMData;
            ArrayList aryXData = new ArrayList();
            ArrayList aryWaveXData = new ArrayList();

            double dblCursor1X;
            double dblCursor2X;
            double dblNearestValue = 0;

            int nCursor1Index;
            int nCursor2Index;

            ushort usPixelSize;

            objGraphSetting = m_pDataManager.GetGraphSetting();
            objCalcSetting = m_pDataManager.GetCalcSetting();
            objEEPROMData = m_pDataManager.GetEEPROMData();
            usPixelSize = objEEPROMData.m_usPixelSize;

            objImageData = m_pDataManager.GetImageData();
            objImageData.GetXaxisData(ref aryXData, ref aryWaveXData);
 
            // Cursor positions are still in the unit being left, so they are read before the
            // setting flips.
            dblCursor1X = cGraph.GetCursorData(m_nXCusor1, CCursor.VecType.Vertical);
            dblCursor2X = cGraph.GetCursorData(m_nXCusor2, CCursor.VecType.Vertical);

            //ピクセルのチェック
            if (rbtnXWavelength.Checked)
            {
                objGraphSetting.m_bWaveLengthGraph = true;
                objGraphSetting.m_strXAxisTitle = Properties.Resources.STR_WAVELENGTH;
                // The graph title depends on both unit and ratio mode, giving four possible
                // resource titles; the X axis title is reset to the unit name.
                if (objCalcSetting.m_bRatioRefData)
                {
                    objGraphSetting.m_strGraphTitle = Properties.Resources.STR_TITLE_WAVELENGTH_RATIO;
                }
                else
                {
                    objGraphSetting.m_strGraphTitle = Properties.Resources.STR_TITLE_WAVELENGTH;
                }

                //カーソルの設定
                nCursor1Index = Utility.GetNearestIndexFromValue(ref aryXData, usPixelSize , dblCursor1X, ref dblNearestValue);
                // The old cursors are pixel values here, so they are looked up in the pixel list
                // and moved to the wavelength at the same index. For example, a cursor at pixel
                // 700 moves to aryWaveXData[699].
                nCursor2Index = Utility.GetNearestIndexFromValue(ref aryXData, usPixelSize , dblCursor2X, ref dblNearestValue);

                // The X axis is fixed to the full range of the new unit, which discards any zoom.
                cGraph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Fix, (double)aryWaveXData[0], (double)aryWaveXData[aryWaveXData.Count - 1]);
                cGraph.SetCursorData(m_nXCusor1, (double)aryWaveXData[nCursor1Index], CCursor.VecType.Vertical);
                cGraph.SetCursorData(m_nXCusor2, (double)aryWaveXData[nCursor2Index], CCursor.VecType.Vertical);
            }
            else
            {
                objGraphSetting.m_bWaveLengthGraph = false;
                objGraphSetting.m_strXAxisTitle = Properties.Resources.STR_PIXEL;
                if (objCalcSetting.m_bRatioRefData)
                {
                    objGraphSetting.m_strGraphTitle = Properties.Resources.STR_TITLE_PIXEL_RATIO;
                }
                else
                {
                    objGraphSetting.m_strGraphTitle = Properties.Resources.STR_TITLE_PIXEL;
                }
                
                //カーソルの設定
                nCursor1Index = Utility.GetNearestIndexFromValue(ref aryWaveXData, usPixelSize, dblCursor1X, ref dblNearestValue);
                // The reverse case: wavelength cursors are matched in the wavelength list and
                // moved to the pixel number at that index.
                nCursor2Index = Utility.GetNearestIndexFromValue(ref aryWaveXData, usPixelSize, dblCursor2X, ref dblNearestValue);

                cGraph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Fix, (double)aryXData[0], (double)aryXData[aryXData.Count - 1]);
                cGraph.SetCursorData(m_nXCusor1, (double)aryXData[nCursor1Index], CCursor.VecType.Vertical);
                cGraph.SetCursorData(m_nXCusor2, (double)aryXData[nCursor2Index], CCursor.VecType.Vertical);
            }

            // Saved before UpDateGraphOptionTabData and UpDateGraph, because both read the setting
            // back.
            m_pDataManager.SetGraphSetting(objGraphSetting);

            UpDateGraphOptionTabData();

            UpDateGraph();
        }

        /// <summary>
        /// 表示設定に応じてグラフを描画
        /// </summary>
        public void UpDateGraph()
        {
            EEPROMData objEEPROMData = m_pDataManager.GetEEPROMData();
            GraphSetting objGraphSetting = m_pDataManager.GetGraphSetting();
            CalcSetting objCalcSetting = m_pDataManager.GetCalcSetting();
            ImageData objImageData = m_pDataManager.GetImageData();

            int nCount;
            double[] adbYWaveCalcData = null;
            double[] adbReferenceData = null;

            DataType objDataType = DataType.NONE;
            UInt16[] ausCalcSumData = null;

            ArrayList aryXData = new ArrayList();
            ArrayList aryWaveXData = new ArrayList();
            ArrayList arySetXData = null;

            ArrayList aryYData = null;
            ArrayList aryYRefCalcData = null;

            String strXTitle = "";
            String strYTitle = "";
            String strTitle = "";

            LineData objLineData;

            //グラフの設定を取得
            Color clrLineColor = Color.Black;
            int nLineWidth = 0;
            System.Drawing.Drawing2D.DashStyle objDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

            UInt16 usPixelSize = 0;

            double[] aryMinXY;
            double[] aryMaxXY;
            Byte byIndex = 0;
            Boolean bCalcData = false;

            aryMinXY = new double[2];
            aryMaxXY = new double[2];

            //ピクセルサイズ
            usPixelSize = objEEPROMData.m_usPixelSize;
            //X軸軸データを取得
            objImageData.GetXaxisData(ref aryXData, ref aryWaveXData);

            //グラフの横軸単位変更
            if (objGraphSetting.m_bWaveLengthGraph)
            {
                arySetXData = aryWaveXData;
            }
            else
            {
                arySetXData = aryXData;
            }

            //軸の情報を変更する
            strXTitle = objGraphSetting.m_strXAxisTitle;
            // Titles and the styles of all three series are applied before any early return, so
            // edits to style and title show even when no data exists.
            strYTitle = objGraphSetting.m_strYAxisTitle;
            strTitle = objGraphSetting.m_strGraphTitle;

            //タイトルをセット
            cGraph.SetTitleStr(strTitle);

            //グラフの横軸名,縦軸名変更
            cGraph.SetUnitStr(strXTitle, strYTitle);

            //測定データの線色を設定
            objLineData = objGraphSetting.m_aryLineData[0];

            clrLineColor = objLineData.m_coLineColor;
            nLineWidth = objLineData.m_nLineWidth;
            objDashStyle = objLineData.m_dashLineStyle;

            cGraph.SetDataStyle(m_nMeasureGraphID, clrLineColor, nLineWidth, objDashStyle);

            //リファレンスデータの線色を設定
            objLineData = objGraphSetting.m_aryLineData[1];

            clrLineColor = objLineData.m_coLineColor;
            nLineWidth = objLineData.m_nLineWidth;
            objDashStyle = objLineData.m_dashLineStyle;

            cGraph.SetDataStyle(m_nRefGraphID, clrLineColor, nLineWidth, objDashStyle);

            //ガウスデータの線色を設定
            objLineData = objGraphSetting.m_aryLineData[2];

            clrLineColor = objLineData.m_coLineColor;
            nLineWidth = objLineData.m_nLineWidth;
            objDashStyle = objLineData.m_dashLineStyle;

            cGraph.SetDataStyle(m_nGaussGraphID, clrLineColor, nLineWidth, objDashStyle);

            //対数スケールの変更
            if (objGraphSetting.m_bLogScale)
            {
                // Log mode fixes Y at 1..100000; the manual-scale branch below reads this range
                // back and keeps it.
                cGraph.SetLogScale(true);
                cGraph.SetScale(CGraph.AxisType.Y, CGraph.ScaleType.Fix, 1, 100000);
            }
            else
            {
                cGraph.SetLogScale(false);
            }

            ausCalcSumData = new UInt16[usPixelSize];
            adbYWaveCalcData = new double[usPixelSize];
            adbReferenceData = new double[usPixelSize]; //リファレンスデータ

            objDataType = m_pDataManager.GetDataType();

            // Without a data type (nothing measured yet), or without a frame to read, the method
            // stops before touching series data.
            if (objDataType == DataType.NONE)
            {
                return;
            }

            //フレームデータを取得
            if (!objImageData.GetNewData(ref ausCalcSumData, ref byIndex, objDataType))
            {
                return;
            }

            // Uses the same processing rule as DrawGraph: only MONITOR and MEASURE frames go
            // through dark subtraction and ratio.
            if (objDataType == DataType.MONITOR || objDataType == DataType.MEASURE)
            {
                bCalcData = true;
            }
            else
            {
                bCalcData = false;
            }
            //ピクセルごとに処理
            CalcData(ref ausCalcSumData, ref adbYWaveCalcData, bCalcData);

            aryYData = new ArrayList();
            for (nCount = 0; nCount < usPixelSize; nCount++)
            { 
                aryYData.Add(adbYWaveCalcData[nCount]);
            }
            // The stored display data replaces what DrawGraph last stored, so cursor statistics
            // and fits use the redrawn values.
            objImageData.SetDispData(aryYData);

            //グラフ設定を更新
            if (objGraphSetting.m_bAutoScale)
            {
                cGraph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Auto, 0, 0);
                cGraph.SetScale(CGraph.AxisType.Y, CGraph.ScaleType.Auto, 0, 0);
            }
            else
            {
                cGraph.GetScale(ref aryMinXY, ref aryMaxXY);
                cGraph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Fix, aryMinXY[0], aryMaxXY[0]);
                cGraph.SetScale(CGraph.AxisType.Y, CGraph.ScaleType.Fix, aryMinXY[1], aryMaxXY[1]);
            }

            //グラフを更新
            cGraph.UpdateGraphData(m_nMeasureGraphID, arySetXData, aryYData);

            UpDataDarkSubCheck(objDataType);

            if (bCalcData)
            {
                //ガウスフィッティンググラフを更新
                if (objCalcSetting.m_bDispGaussFitData)
                {
                    //ガウスフィッティンググラフを表示
                    cGraph.ShowGraph(m_nGaussGraphID, true);

                    //ガウスフィッティング対象波長領域のデータをグラフに描画
                    DrawGaussGraph(arySetXData, aryYData, objEEPROMData.m_usPixelSize);
                }
                else
                {
                    cGraph.ShowGraph(m_nGaussGraphID, false);
                }

                //リファレンスデータ生成
                if (!objCalcSetting.m_bRatioRefData && objCalcSetting.m_bDispRefData)
                {
                    //参照を保持している場合は、参照データを更新
                    if (objImageData.GetDataCount(DataType.REFERENCE) > 0)
                    {
                        // The reference overlay is rebuilt from the reference average with
                        // processing on, as in DrawGraph.
                        aryYRefCalcData = new ArrayList();

                        ausCalcSumData = objImageData.GetAverageData(DataType.REFERENCE);

                        CalcData(ref ausCalcSumData, ref adbReferenceData, true);

                        for (nCount = 0; nCount < usPixelSize; nCount++)
                        {
                            aryYRefCalcData.Add(adbReferenceData[nCount]);
                        }
                        cGraph.ShowGraph(m_nRefGraphID, true);

                        //グラフの指定したインデックスのｙ軸データのみ更新する
                        cGraph.UpdateGraphData(m_nRefGraphID, arySetXData, aryYRefCalcData);
                    }
                }
                else
                {
                    cGraph.ShowGraph(m_nRefGraphID, false);
                }
            }
            else
            {
                cGraph.ShowGraph(m_nGaussGraphID, false);
                cGraph.ShowGraph(m_nRefGraphID, false);
            }

            // One repaint follows all style, scale and data changes.
            cGraph.UpdateGraph();
        }

        /// <summary>
        /// データ種別欄でデータが変更された
        /// </summary>
        private void cmbDataPlot_SelectedIndexChanged(object sender, EventArgs e)
        {
            GraphSetting objGraphSetting;

            objGraphSetting = m_pDataManager.GetGraphSetting();

            // Only changes which line the option controls edit; the graph is not redrawn here.
            objGraphSetting.m_nSelectLineIndex = cmbDataPlot.SelectedIndex;

            m_pDataManager.SetGraphSetting(objGraphSetting);

            UpDateGraphOptionTabData();
        }

        /// <summary>
        /// 線種類欄でデータが変更された
        /// </summary>
        private void cmbLineStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            GraphSetting objGraphSetting = null;
            int nSelectLineIndex = 0;
            LineData objLineData = null;

            objGraphSetting = m_pDataManager.GetGraphSetting();
            nSelectLineIndex = objGraphSetting.m_nSelectLineIndex;

            // Edits the selected line's entry and writes it back into m_aryLineData before the
            // whole setting is saved.
            objLineData = objGraphSetting.m_aryLineData[nSelectLineIndex];

            switch (cmbLineStyle.SelectedIndex)
            {
                case 0:
                    objLineData.m_dashLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    break;
                case 1:
                    objLineData.m_dashLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    break;
                case 2:
                    objLineData.m_dashLineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    break;
                case 3:
                    objLineData.m_dashLineStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                    break;
                case 4:
                    objLineData.m_dashLineStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                    break;
                default:
                    objLineData.m_dashLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    break;
            }

            objGraphSetting.m_aryLineData[nSelectLineIndex] = objLineData;

            m_pDataManager.SetGraphSetting(objGraphSetting);

            UpDateGraph();
        }

        /// <summary>
        /// 線幅欄でデータが変更された
        /// </summary>
        private void cmbLineWidth_SelectedIndexChanged(object sender, EventArgs e)
        {
            GraphSetting objGraphSetting = null;
            int nSelectLineIndex = 0;
            LineData objLineData = null;

            objGraphSetting = m_pDataManager.GetGraphSetting();
            nSelectLineIndex = objGraphSetting.m_nSelectLineIndex;

            objLineData = objGraphSetting.m_aryLineData[nSelectLineIndex];
            // Position n stores width n + 1, so position 2 gives width 3; any other position
            // stores 1.
            switch (cmbLineWidth.SelectedIndex)
            {
                case 0:
                    objLineData.m_nLineWidth = 1;
                    break;
                case 1:
                    objLineData.m_nLineWidth = 2;
                    break;
                case 2:
                    objLineData.m_nLineWidth = 3;
                    break;
                case 3:
                    objLineData.m_nLineWidth = 4;
                    break;
                case 4:
                    objLineData.m_nLineWidth = 5;
                    break;
                default:
                    objLineData.m_nLineWidth = 1;
                    break;
            }

            objGraphSetting.m_aryLineData[nSelectLineIndex] = objLineData;

            m_pDataManager.SetGraphSetting(objGraphSetting);

            UpDateGraph();
        }

        /// <summary>
        /// 線種類のアイコンを描画
        /// </summary>
        private void cmbLineStyle_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index -1 means there is no item to draw, and nothing is painted then.
            if (e.Index == -1)
            {
                return;
            }

            // The highlight brush marks the selected item; other items get the window brush.
            e.Graphics.FillRectangle((e.State & DrawItemState.Selected) != 0 ?
                SystemBrushes.Highlight : SystemBrushes.Window, e.Bounds);

            // Image i of imageListLineStyle is drawn for item i, so the image list order must
            // match the five items.
            imageListLineStyle.Draw(e.Graphics, e.Bounds.X, e.Bounds.Y, e.Index);
            // The text is offset 16 + 5 = 21 px from the item's left edge and 2 px down, so it
            // starts to the right of the drawn image.
            e.Graphics.DrawString((string)((ComboBox)sender).Items[e.Index],
                    e.Font, SystemBrushes.ControlText, e.Bounds.X + 16 + 5, e.Bounds.Y + 2);
        }

        /// <summary>
        /// 線色を変更
        /// </summary>
        private void btnColor_Click(object sender, EventArgs e)
        {
            GraphSetting objGraphSetting = null;
            int nSelectLineIndex = 0;
            LineData objLineData = null;

            Color coNewColor = Color.Black;

            objGraphSetting = m_pDataManager.GetGraphSetting();
            nSelectLineIndex = objGraphSetting.m_nSelectLineIndex;

            objLineData = objGraphSetting.m_aryLineData[nSelectLineIndex];

            // The dialog opens on the swatch's current color. Cancelling leaves the swatch, the
            // setting and the graph untouched.
            m_ColorDlg.Color = edtColor.BackColor;
            if (m_ColorDlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            coNewColor = m_ColorDlg.Color;

            // The swatch, the stored line color and the graph are updated together.
            edtColor.BackColor = coNewColor;

            objLineData.m_coLineColor = coNewColor;

            objGraphSetting.m_aryLineData[nSelectLineIndex] = objLineData;

            m_pDataManager.SetGraphSetting(objGraphSetting);

            UpDateGraph();
        }

        /// <summary>
        /// グラフタイトル欄でデータが変更された
        /// </summary>
        private void edtGraphTitle_Leave(object sender, EventArgs e)
        {
            GraphSetting objGraphSetting = null;

            objGraphSetting = m_pDataManager.GetGraphSetting();
            // Text is committed when focus leaves the box, not on each keystroke; an empty box
            // gives an empty title.
            objGraphSetting.m_strGraphTitle = edtGraphTitle.Text;
            m_pDataManager.SetGraphSetting(objGraphSetting);

            UpDateGraph();
        }

        /// <summary>
        /// X軸タイトルを変更
        /// </summary>
        private void edtXaxisTitle_Leave(object sender, EventArgs e)
        {
            GraphSetting objGraphSetting = null;

            objGraphSetting = m_pDataManager.GetGraphSetting();
            objGraphSetting.m_strXAxisTitle = edtXaxisTitle.Text;
            m_pDataManager.SetGraphSetting(objGraphSetting);

            UpDateGraph();
        }

        /// <summary>
        /// Y軸タイトルを変更
        /// </summary>
        private void edtYaxisTitle_Leave(object sender, EventArgs e)
        {
            GraphSetting objGraphSetting = null;

            objGraphSetting = m_pDataManager.GetGraphSetting();
            objGraphSetting.m_strYAxisTitle = edtYaxisTitle.Text;
            m_pDataManager.SetGraphSetting(objGraphSetting);

            UpDateGraph();
        }

        /// <summary>
        /// グラフをマウスが移動している
        /// </summary>
        private void cGraph_MouseMove(object sender, MouseEventArgs e)
        {
            CalcSetting objCalcSetting;
            objCalcSetting = m_pDataManager.GetCalcSetting();

            // Throttle: counts 1 and 2 do nothing, and count 3 resets to 0 and refreshes, so
            // statistics and the fit update on every third move.
            m_nUpdateCount++;
            if(m_nUpdateCount > 2)
            {
                m_nUpdateCount = 0;
                UpdateCorsorData();

                if (objCalcSetting.m_bDispGaussFitData)
                {
                    // The fit is redone only when enabled, since moving a cursor changes the
                    // fitted X range.
                    UpdateGaussFitData();
                }
            }
        }

        /// <summary>
        /// カーソル位置のデータを反映
        /// </summary>
        public void UpdateCorsorData()
        {
            double dblCursor1X;
            double dblCursor2X;
            double dblCursor1Y;
            double dblCursor2Y;

            double dblTemp;
            double dblSum = 0;
            double dblAverage;
            double dblYMaxVal;
            double dblYMinVal;
            double dblNearestValue = 0;
            double dblStandDeviation = 0;

            int nMinXIndex;
            int nMaxXIndex;
            int nCount;
            int nGraphCount;
            double[] arydblXValue = null;
            double[] arydblYValue = null;

            GraphSetting objGraphSetting = null;
            EEPROMData objEEPROMData = null;

            ArrayList aryXData = null;

            UInt16 usPixelSize = 0;

            ArrayList aryWavelength = new ArrayList();
            ArrayList aryPixel = new ArrayList();
            ArrayList aryYData = new ArrayList();

            ImageData objImageData = null;

            objGraphSetting = m_pDataManager.GetGraphSetting();
            objEEPROMData = m_pDataManager.GetEEPROMData();
            objImageData = m_pDataManager.GetImageData();

            usPixelSize = objEEPROMData.m_usPixelSize;
            dblCursor1X = cGraph.GetCursorData(m_nXCusor1, CCursor.VecType.Vertical);
            dblCursor2X = cGraph.GetCursorData(m_nXCusor2, CCursor.VecType.Vertical);

            dblCursor1Y = cGraph.GetCursorData(m_nYCusor1, CCursor.VecType.Horizon);
            dblCursor2Y = cGraph.GetCursorData(m_nYCusor2, CCursor.VecType.Horizon);


            //X座標をチェック
            if (dblCursor1X > dblCursor2X)
            {
                // Sorting both pairs makes cursor 1 the lower bound, no matter which cursor the
                // user dragged further.
                dblTemp = dblCursor1X;
                dblCursor1X = dblCursor2X;
                dblCursor2X = dblTemp;
            }

            //Y座標をチェック
            if (dblCursor1Y > dblCursor2Y)
            {
                dblTemp = dblCursor1Y;
                dblCursor1Y = dblCursor2Y;
                dblCursor2Y = dblTemp;
            }

            //カーソル座標を表示
            edtXCursor1X.Text = dblCursor1X.ToString("F2");
            edtXCursor2Y.Text = dblCursor1Y.ToString("F2");
            edtXCursor2X.Text = dblCursor2X.ToString("F2");
            edtXCursor1Y.Text = dblCursor2Y.ToString("F2");

            //表示データを取得
            objImageData.GetDispData(ref aryYData);

            // With no stored display data (nothing drawn yet), only the cursor coordinates are
            // shown.
            if (aryYData == null)
            {
                return;
            }

            objImageData.GetXaxisData(ref aryPixel,ref aryWavelength);
            if (objGraphSetting.m_bWaveLengthGraph)
            {
                aryXData= aryWavelength;
            }
            else
            {
                aryXData = aryPixel;
            }

            objImageData.GetDispData(ref aryYData);

            //描画範囲のデータからカーソル間の最大値, 最小値,平均，標準偏差を算出する
            arydblXValue = new double[usPixelSize];
            // Both source lists must hold at least the pixel count.
            arydblYValue = new double[usPixelSize];
        
            for (nGraphCount = 0; nGraphCount < usPixelSize; nGraphCount++)
            {
                arydblXValue[nGraphCount] = (double)aryXData[nGraphCount];
                arydblYValue[nGraphCount] = (double)aryYData[nGraphCount];
            }

            //カーソル間のピクセル数を取得
            nMinXIndex = Utility.GetNearestIndexFromValue(ref arydblXValue, usPixelSize, dblCursor1X, ref dblNearestValue);
            // The X cursors become inclusive index bounds; for example, indexes 100 and 102 give
            // nCount 3.
            nMaxXIndex = Utility.GetNearestIndexFromValue(ref arydblXValue, usPixelSize, dblCursor2X, ref dblNearestValue);

            Utility.GetNearestIndexFromValue(ref arydblYValue, usPixelSize, dblCursor1Y, ref dblNearestValue);
            Utility.GetNearestIndexFromValue(ref arydblYValue, usPixelSize, dblCursor2Y, ref dblNearestValue);

            nCount = nMaxXIndex - nMinXIndex + 1;

            dblYMaxVal = (double)aryYData[nMinXIndex];
            dblYMinVal = (double)aryYData[nMinXIndex];

            //最大値, 最小値,平均を算出
            for (nGraphCount = nMinXIndex; nGraphCount <= nMaxXIndex; nGraphCount++)
            {
                // Max and min start from the first sample in range and widen over the inclusive
                // index range.
                if (dblYMaxVal < (double)aryYData[nGraphCount])
                {
                    dblYMaxVal = (double)aryYData[nGraphCount];
                }

                if (dblYMinVal > (double)aryYData[nGraphCount])
                {
                    dblYMinVal = (double)aryYData[nGraphCount];
                }

                dblSum += (double)aryYData[nGraphCount];
            }

            dblAverage = dblSum / nCount;

            //標準偏差を算出する
            for (nGraphCount = nMinXIndex; nGraphCount <= nMaxXIndex; nGraphCount++)
            {
                // Population statistics over the range: values 2, 4 and 6 give average 4 and
                // standard deviation sqrt(8/3) ≈ 1.63, dividing by n rather than n - 1.
                dblStandDeviation += System.Math.Pow((double)aryYData[nGraphCount] - dblAverage, 2);
            }

            dblStandDeviation /= nCount; 
            dblStandDeviation = System.Math.Sqrt(dblStandDeviation);

            //算出したデータを表示
            edtYAxisMax.Text = dblYMaxVal.ToString("F2");
            // Results are shown with two decimals, as for the cursor coordinates.
            edtYAxisMin.Text = dblYMinVal.ToString("F2");
            edtAverage.Text = dblAverage.ToString("F2");
            edtStandDeviation.Text = dblStandDeviation.ToString("F2");

            this.Update();
            
        }

        /// <summary>
        /// ダーク測定時はダーク減算のチェックを見えないように
        /// </summary>
        /// <param name="objDataType">測定データ種別</param>
        public void UpDataDarkSubCheck(DataType objDataType)
        {
            // The checkbox has AutoCheck off in the designer, so it only reports state: the
            // dark-subtraction flag for MONITOR and MEASURE, and unchecked for other types.
            if (objDataType == DataType.MONITOR || objDataType == DataType.MEASURE)
            {
                chkDarkSub.Checked = m_pDataManager.GetCalcSetting().m_bDarkSub;
            }
            else
            {
                chkDarkSub.Checked = false;
            }
        }

        /// <summary>
        /// 測定日時を更新
        /// </summary>
        /// <param name="objDataType">測定データ種別</param>
        public void UpDateDate(DataType objDataType)
        {
            ImageData objImageData = null;

            System.DateTime dtDataDate = new DateTime();
            // DateTime(0) equals default(DateTime). A date equal to it means none was recorded for
            // that type, and the box is cleared.
            System.DateTime dtInitialDate = new DateTime(0);

            objImageData = m_pDataManager.GetImageData();

            dtDataDate = objImageData.GetDataDate(objDataType);

            // Only DARK and REFERENCE have date boxes; other types change nothing here.
            if (objDataType == DataType.DARK)
            {
                if (dtInitialDate != dtDataDate)
                {
                    // "/" in a custom format is the culture's date separator, so another separator
                    // may appear; the format leaves a space before the resource suffix.
                    edtDarkData.Text = dtDataDate.ToString("yyyy/MM/dd HH:mm ") + Properties.Resources.STR_MEASUREDATA;
                }
                else
                {
                    edtDarkData.Text = "";
                }
            }
            else if (objDataType == DataType.REFERENCE)
            {
                if (dtInitialDate != dtDataDate)
                {
                    edtReferenceData.Text = dtDataDate.ToString("yyyy/MM/dd HH:mm ") + Properties.Resources.STR_MEASUREDATA;
                }
                else
                {
                    edtReferenceData.Text = "";
                }
            }
        }

        /// <summary>
        /// フォームのアクティベート
        /// </summary>
        private void ChildForm_Activated(object sender, EventArgs e)
        {
            //メニューを状態に合わせてセット
            ChangeMenu(m_nMenuStatus);
            //測定情報を状態に合わせてセット
            SetStatusBarValue(m_objMeasureManager.IsMeasure());
        }

        /// <summary>
        /// グラフの色を変更する
        /// </summary>
        /// <param name="bActive">アクティブかどうか</param>
        public void ChangeGraphColor(bool bActive)
        {
            // Active forms get a darker gray background, and the full UpDateGraph redraw applies
            // it.
            if (bActive)
            {
                cGraph.SetBackColor(Color.DarkGray, Color.WhiteSmoke); 
            }
            else
            {
                cGraph.SetBackColor(Color.LightGray, Color.WhiteSmoke); 
            }

            UpDateGraph();
        }

        /// <summary>
        /// メニュー状態を更新
        /// </summary>
        public void ChangeMenu(int nState)
        {
            // The main form applies the state first. It is then remembered so ChildForm_Activated
            // can restore it when this child regains focus.
            m_pMainForm.ChangeEnableMenu(nState);
            m_nMenuStatus = nState;
        }

        /// <summary>
        /// ステータスバーの測定情報を設定する
        /// </summary>
        /// <param name="bMeasure">測定中かどうか</param>
        public void SetStatusBarValue(Boolean bMeasure)
        {
            ParameterData objParameterData =  null;
            ImageData objImageData = null;
            DataType objDataType = DataType.NONE;

            uint unDataCount = 0;
            uint unTotalScanCount = 0;

            //スキャンカウント
            if (bMeasure)
            {
                // While measuring, the status bar receives the current type, the number of frames
                // stored for it and the configured total; otherwise it gets NONE with zeros.
                objParameterData = m_pDataManager.GetParameterData();
                objImageData = m_pDataManager.GetImageData();

                unTotalScanCount = objParameterData.m_unScanCount;

                objDataType = m_pDataManager.GetDataType();
                unDataCount = (uint)objImageData.GetDataCount(objDataType);
            }
            else
            {
                unTotalScanCount = 0;
                unDataCount = 0;
                objDataType = DataType.NONE;
            }

            m_pMainForm.SetStatusBarValue(objDataType, unDataCount, unTotalScanCount);
        }

        /// <summary>
        /// 測定中かどうか
        /// </summary>
        /// <returns>測定中かどうか</returns>
        public Boolean IsMeasure()
        {
            return m_objMeasureManager.IsMeasure();
        }

        /// <summary>
        /// 画面の表示を更新
        /// </summary>
        private void ChildForm_Resize(object sender, EventArgs e)
        {
            UpdateGraphWindow();
        }

        /// <summary>
        /// 測定情報の表示を切り替える
        /// </summary>
        public void DispGraphInfo()
        {
            // Toggles the info panel. splitContainer1 fixes Panel2, so when Panel2 collapses the
            // graph panel takes the freed space.
            if (splitContainer1.Panel2Collapsed)
            {
                splitContainer1.Panel2Collapsed = false;
            }
            else
            {
                splitContainer1.Panel2Collapsed = true;
            }
            UpdateGraphWindow();
        }

        /// <summary>
        /// 画面全体を更新
        /// </summary>
        public void UpdateGraphWindow()
        {
            // Sizes splitContainer1 to the client area on load, on resize and on panel toggle,
            // then repaints the graph and the form.
            splitContainer1.Width = this.ClientRectangle.Width;
            splitContainer1.Height = this.ClientRectangle.Height;

            cGraph.Invalidate();
            this.Invalidate();
        }

        /// <summary>
        /// メッセージの処理
        /// </summary>
        /// <param name="msg">ウィンドウメッセージ</param>
        protected override void WndProc(ref Message msg)
        {
            // Default handling runs first, and the check below acts afterwards.
            base.WndProc(ref msg);
            const int WM_GETTEXT = 0x000D;
            const int WM_MDIACTIVATE = 0x0222;

            // WM_GETTEXT (0x000D) and WM_MDIACTIVATE (0x0222) are standard Win32 messages. On
            // either one, if the MDI parent's main menu strip holds exactly 10 items, its first
            // item is removed, which brings the count to 9 so later messages leave the strip
            // alone. MdiParent must be set, since it is dereferenced here.
            if (msg.Msg == WM_GETTEXT || msg.Msg == WM_MDIACTIVATE)
            {
                if (MdiParent.MainMenuStrip != null && MdiParent.MainMenuStrip.Items.Count ==10)
                {
                    MdiParent.MainMenuStrip.Items.RemoveAt(0);
                }
            }
        }
    }
}
