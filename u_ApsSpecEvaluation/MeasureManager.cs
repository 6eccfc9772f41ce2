/*
 * Runs capture on a background thread and reports each averaged line to a ChildForm. Initialize
 * must come first: it takes the USB link from the caller and the parameter data, image store,
 * index and pixel count from the DataManager, and it creates two reset events. StartMeasure then
 * starts either the open-ended MonitorThread or the scan-limited MeasureThread. Each thread starts
 * a capture, polls its status, sums frames until the average count is reached, stores the averaged
 * line in ImageData and notifies the form. StopMeasure only sets a flag that the loops check
 * between steps, and IsMeasure reports whether a thread is still working.
 */
using System;

namespace u_ApsSpecEvaluation
{
    public class MeasureManager
    {
        // COM通信クラス
        private CommUSB m_pCommUSB;

        // 測定用スレッドクラス
        private System.Threading.Thread m_hMeasThread;

        // データマネージャークラス
        private DataManager m_pDataManager;

        // パラメータ情報
        private ParameterData m_pParamData;

        // 測定停止
        private bool m_bStop;

        // 測定状態
        private bool m_bMeasure;

        // インデックス
        private int m_nIndex;

        // 測定タイプ
        private DataType m_objDataType;

        // 撮像素子サイズ
        // (DataManagerのm_pEEPROMData.m_usPixelSizeと同じ)
        private UInt16 m_usPixelSize;

        // 親フォーム
        private ChildForm m_pChildForm;

        // 撮像データ
        private ImageData m_pImageData;

        // 測定スレッド停止用シグナル
        private System.Threading.ManualResetEvent m_hEventStopThread;

        // 測定スレッド停止完了シグナル
        private System.Threading.ManualResetEvent m_hEventThreadStopped;
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MeasureManager()
        {
            // Every reference stays null until Initialize, so Initialize must run before
            // StartMeasure.
            m_pCommUSB          = null;
            m_hMeasThread       = null;
            m_pDataManager      = null;
            m_pParamData        = null;
            m_pImageData        = null;
            // Holds -1 until Initialize copies the DataManager's index.
            m_nIndex            = -1;
            m_usPixelSize       = 0;
            // Placeholder only; StartMeasure overwrites it with the requested type.
            m_objDataType       = DataType.MONITOR ;
            m_pChildForm        = null ;
        }

        /// <summary>
        ///デストラクタ
        /// </summary>
        ~MeasureManager()
        {
            // 終了処理
            Uninitialize();
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        private bool Uninitialize()
        {
            // 測定停止
            StopMeasure();

            // 停止用シグナル初期化
            if (m_hEventStopThread != null)
            {
                // Does not wait for the thread: StopMeasure only sets the flag, and a running loop
                // leaves at its next check.
                m_hEventStopThread.Reset();
            }
            if (m_hEventThreadStopped != null)
            {
                m_hEventThreadStopped.Reset();
            }

            return true;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="pCommUSB">USB通信クラス</param>
        /// <param name="pDataManager">データマネージャ</param>
        /// <param name="pChildForm">親フォーム</param>
        /// <returns>true:成功、false:失敗</returns>
        public bool Initialize(  ref CommUSB pCommUSB
                               , ref DataManager pDataManager
                               , ChildForm pChildForm)
        {
            // COMクラス取得
            m_pCommUSB = pCommUSB;
            // データマネージャー取得
            m_pDataManager = pDataManager;
            // パラメータ情報取得
            m_pParamData = pDataManager.GetParameterData();
            // 画像データ取得
            m_pImageData = pDataManager.GetImageData();
            // インデックス取得
            m_nIndex = pDataManager.GetIndex();
            // 撮像素子サイズ取得
            m_usPixelSize   = pDataManager.GetEEPROMData().m_usPixelSize;
            // 親フォーム取得
            m_pChildForm    = pChildForm;
            // 測定スレッド停止用シグナル生成
            m_hEventStopThread = new System.Threading.ManualResetEvent(false);
            if (m_hEventStopThread == null)
            {
                return false;
            }
            // 測定スレッド停止完了シグナル生成
            m_hEventThreadStopped = new System.Threading.ManualResetEvent(false);
            if (m_hEventThreadStopped == null)
            {
                return false;
            }

            // The captured pixel count is a UInt16 value copy, so a later change in the
            // DataManager's EEPROM data is not seen until Initialize runs again.
            return true;
        }

        /// <summary>
        /// 測定開始
        /// </summary>
        /// <param name="objDataType">測定データ種別</param>
        /// <returns>true:成功、false:失敗</returns>
        public bool StartMeasure(DataType objDataType)
        {
            // 引数の種別を判断
            if (objDataType == DataType.MONITOR)
            {
                // MONITOR runs with no scan limit until a stop request; any other type goes to
                // MeasureThread, which ends after m_unScanCount stored lines.
                m_hMeasThread = new System.Threading.Thread(new System.Threading.ThreadStart(MonitorThread));
            }
            else {
                m_hMeasThread = new System.Threading.Thread(new System.Threading.ThreadStart(MeasureThread));
            }
            // メンバに保持
            m_objDataType = objDataType;

            // 測定スレッド停止要求をOFFにする
            m_bStop = false;
            // 測定状態を開始状態に変更
            m_bMeasure = true;
            // 測定用スレッドの開始
            m_hMeasThread.Start();

            // Both events are cleared for the new run; only MonitorThread checks the stop event,
            // once after each stored line.
            m_hEventStopThread.Reset();
            m_hEventThreadStopped.Reset();

            return true;
        }

        /// <summary>
        /// 測定終了
        /// </summary>
        public void StopMeasure()
        {
            // Only sets the flag. The caller sees the thread finish when IsMeasure returns false,
            // after the in-progress capture poll or average has been abandoned.
            m_bStop = true;
        }

        /// <summary>
        /// 測定終了
        /// </summary>
        public void AbortMeasure()
        {
            // 測定スレッドを強制終了する
            m_hMeasThread.Abort();
        }

        /// <summary>
        /// 測定状態かを返す
        /// true:測定中
        /// false:測定終了
        /// </summary>
        public bool IsMeasure()
        {
            // Set to true by StartMeasure before the thread starts; the thread clears it on every
            // exit path, including exceptions, through its finally block.
            return m_bMeasure;
        }

        /// <summary>
        ///
        /// モニタスレッド
        ///
        /// </summary>
        public void MonitorThread()
        {
            //----- 変数定義 -----
            // HEAD初期化ルーチンの戻り値
            Int64           lRetVal = (Int64)UsbErr.STATE_RUNNING;
            // 撮像データ
            UInt16[]        arryusCapData   = null;
            // フレーム数
            UInt64[]        arylFrameTime     = null;
            // 撮像系での処理のためusPixelSizeの配列で加算
            double[]        arydblSum = new double[m_usPixelSize];
            // 撮像回数
            UInt32          unCapCount = m_pParamData.m_unAverageCount;    // 撮像回数
            // ラインごとの撮像
            UInt32          unCapEachCount = 0;
            // サンプル回数
            UInt32          unCountSample = 0;
            int             nCount = 0;

            // 測定開始通知データ
            InformMeasureData objInformMeasureData  = null;
            // 測定終了通知データ
            InformMeasureEnd objInformMeasureEnd    = null;
            // エラー通知データ
            InformError objInformError              = null;

            // ライン番号（常に０）
            byte byLine = 0;   // 安全のため

            // Every exception, including an abort, ends here in the empty catch, and finally
            // clears m_bMeasure.
            try
            {
                // ポインタ作成
                objInformMeasureData = new InformMeasureData(m_pChildForm.InformMeasureData);
                // Both delegates target the form's handlers; errors pass the Int64 result code,
                // and data notices pass the 1-based sample count.
                objInformMeasureEnd = new InformMeasureEnd(m_pChildForm.InformMeasureEnd);
                objInformError = new InformError(m_pChildForm.InformError);

                // モニタ測定
                while (true)
                {
                    // 継続処理のため、毎回クリアしていく処理必要
                    arryusCapData = new UInt16[m_usPixelSize];
                    // A new array is made on each pass, so the thread never writes again into an
                    // array it already passed to AddData.
                    arylFrameTime = new UInt64[1];

                    // 安全のためいつも０
                    byLine = 0;

                    // 撮像開始
                    lRetVal = m_pCommUSB.CaptureStart();
                    // A failed start ends the thread with an error notice but no end notice.
                    if (lRetVal != (Int64)UsbErr.SUCCESS)
                    {
                        // 撮像中止
                        m_pCommUSB.CaptureStop();
                        // 撮像状態を停止に変更
                        m_bMeasure = false;
                        // エラーを親フォームに通知する
                        m_pChildForm.Invoke(objInformError, new object[] { lRetVal });
                        // スレッドを終了
                        return;
                    }

                    // 撮像中かを監視
                    do
                    {
                        // スレットが撮像中に停止要求されているかを確認
                        if (m_bStop == true)
                        {
                            // On a stop request, polling is left with lRetVal still holding the
                            // last status, and the checks below skip the partial average.
                            break;
                        }

                        // 状態を取得
                        lRetVal = m_pCommUSB.GetCaptureStatus();
                        // 撮像が終了している場合、撮像データを取得する
                        if (lRetVal == (Int64)UsbErr.SUCCESS)
                        {
                            // The fetch result replaces the status, and the loop is left whatever
                            // it returned, so a failed fetch is caught by the check below.
                            lRetVal = m_pCommUSB.GetImageData(ref arryusCapData, ref arylFrameTime);
                            break;
                        }
                        else {
                            // 実際に撮影する時間（1ms）待つ（撮像終了待ちのチェック間隔）
                            // 子スレットのため親フォームには影響なし
                            System.Threading.Thread.Sleep(1);
                        }
                    } while (lRetVal == (Int64)UsbErr.STATE_RUNNING);    // 撮像中Status無限ループ

                    // 停止要求待ち以後の処理
                    if (m_bStop == false)
                    {
                        // Reached with either a failed status from the device or a failed image
                        // fetch; both stop the capture and report the code.
                        if (lRetVal != (Int64)UsbErr.SUCCESS)
                        {
                            // 撮像中止
                            m_pCommUSB.CaptureStop();
                            // 撮像状態を停止に変更
                            m_bMeasure = false;
                            // エラーを親フォームに通知する
                            m_pChildForm.Invoke(objInformError, new object[] { lRetVal });
                            // スレッドを終了
                            return;
                        }
                        // 取得した撮像データを加算する
                        for (nCount = 0; nCount < m_usPixelSize; nCount++)
                        {
                            // The sums are doubles, so even 1000 frames at the 16-bit maximum,
                            // 65,535,000, cannot overflow.
                            arydblSum[nCount] += arryusCapData[nCount];
                        }
                        ++unCapEachCount;
                        // UCount回撮像を行うこと
                        if (unCapEachCount < unCapCount) continue;
                    }

                    // 停止要求があればループを抜ける
                    if (m_bStop == true) break;

                    // 撮像終了（停止要求以外での終了）
                    // データを保存する
                    for (nCount = 0; nCount < m_usPixelSize; nCount++)
                    {
                        // The cast truncates: with an average count of 4 and pixel sums
                        // 400+404+408+410 = 1622, the stored value is 1622/4 = 405.5, which
                        // becomes 405.
                        arryusCapData[nCount] = (UInt16)(arydblSum[nCount] / unCapCount);
                        // The sums are zeroed here because the sum array lives for the whole
                        // thread and carries over into the next average.
                        arydblSum[nCount] = 0;    //	次回の為に、クリア
                    }
                    ++unCountSample;
                    m_pImageData.AddData(arryusCapData, byLine, m_objDataType);

                    // 親フォームにデータ通知する
                    m_pChildForm.Invoke(objInformMeasureData, new object[] { unCountSample });

                    // 撮像数クリア（次の行の為）
                    unCapEachCount = 0;

                    // 停止要求チェック
                    if (m_hEventStopThread.WaitOne(0, true))
                    {
                        // スレッド停止完了を通知する
                        m_hEventThreadStopped.Set();
                        break;
                    }

                    // 停止要求があればループを抜ける
                    if (m_bStop == true) break;
                }
                // 自然完了以外（手の停止要求）
                if (m_bStop == true) {
                    // The capture is stopped only when a stop request ended the loop.
                    m_pCommUSB.CaptureStop();
                }
                // 測定中止
                m_bMeasure = false;
                // 測定中止通知
                m_pChildForm.BeginInvoke(objInformMeasureEnd);
            }
            catch (Exception e)
            {
                // Interruptの場合と認識する(・Abort、Finallyで強制終了される)
            }
            finally
            {
                // Runs after returns and exceptions too, so IsMeasure cannot stay true once the
                // thread has exited.
                m_bMeasure = false;
            }
        }

        /// <summary>
        ///
        /// 測定スレッド
        ///
        /// </summary>
        public void MeasureThread()
        {
            //----- 変数定義 -----
            // HEAD初期化ルーチンの戻り値
            Int64           lRetVal         = (Int64)UsbErr.STATE_RUNNING;
            // 撮像データ
            UInt16[]        arryusCapData   = null;
            // フレーム数
            UInt64[]        arylFrameTime     =null;
            // 撮像系での処理のためusPixelSizeの配列で加算
            double[] arydblSum = new double[m_usPixelSize];
            // 撮像回数
            UInt32 unCapCount = m_pParamData.m_unAverageCount;     // 撮像回数
            // ラインごとの撮像
            UInt32 unCapEachCount = 0;
            // サンプル回数
            UInt32 unCountSample = 0;
            // スキャン回数
            UInt32 unCountScan = 0;
            // スキャンカウント
            UInt32    unScanCount = m_pParamData.m_unScanCount;    // スキャン回数
            int nCount = 0;
            // サンプルカウントを０に戻す
            unCountSample = 0;
            // スキャンカウントを０に戻す
            unCountScan = 0;
            
            // 測定開始通知データ
            InformMeasureData objInformMeasureData  = null;
            // 測定終了通知データ
            InformMeasureEnd objInformMeasureEnd    = null;
            // エラー通知データ
            InformError objInformError              = null;

            // ライン番号（安全のため）
            byte byLine = 0;

            // Same flow as MonitorThread, but bounded: with a scan count of 3 and an average count
            // of 4, it makes 12 captures, stores 3 lines and sends data notices numbered 1, 2 and
            // 3.
            try{
                // ポインタ作成
                objInformMeasureData    = new InformMeasureData(m_pChildForm.InformMeasureData);
                objInformMeasureEnd     = new InformMeasureEnd(m_pChildForm.InformMeasureEnd);
                objInformError          = new InformError(m_pChildForm.InformError);

                // スキャン回数分測定
                for(unCountScan = 0; unCountScan < unScanCount; )
                {
                    // 継続処理のため、毎回クリアしていく処理必要
                    arryusCapData   = new UInt16[m_usPixelSize];
                    // A fresh buffer on each pass, for the same reason as in MonitorThread.
                    arylFrameTime     = new UInt64[1];

                    // 安全のためいつも０
                    byLine = 0;

                    // 撮像開始
                    lRetVal = m_pCommUSB.CaptureStart();
                    // A start failure returns without an end notice; the finally block still
                    // clears m_bMeasure.
                    if (lRetVal != (Int64)UsbErr.SUCCESS)
                    {
                        // 撮像中止
                        m_pCommUSB.CaptureStop();
                        // 撮像状態を停止に変更
                        m_bMeasure = false;
                        // エラーを親フォームに通知する
                        m_pChildForm.Invoke(objInformError, new object[] { lRetVal });
                        // スレッドを終了
                        return;
                    }

                    // 撮像中かを監視
                    do
                    {
                        // スレットが撮像中に停止要求されているかを確認
                        if (m_bStop == true) break;

                        // 状態を取得
                        lRetVal = m_pCommUSB.GetCaptureStatus();
                        // 撮像が終了している場合、撮像データを取得する
                        if (lRetVal == (Int64)UsbErr.SUCCESS)
                        {
                            // A failed fetch leaves lRetVal as an error, which the check below
                            // turns into an error notice.
                            lRetVal = m_pCommUSB.GetImageData(ref arryusCapData, ref arylFrameTime);
                            break;
                        }
                        else{
                            // 実際に撮影する時間（1ms）待つ（撮像終了待ちのチェック間隔）
                            // 子スレットのため親フォームには影響なし
                            System.Threading.Thread.Sleep(1);
                        }
                    } while (lRetVal == (Int64)UsbErr.STATE_RUNNING);

                    // 停止要求待ち以後の処理
                    if (m_bStop == false)
                    {
                        // Covers both a failed capture status and a failed image fetch.
                        if (lRetVal != (Int64)UsbErr.SUCCESS)
                        {
                            // 撮像中止
                            m_pCommUSB.CaptureStop();
                            // 撮像状態を停止に変更
                            m_bMeasure = false;
                            // エラーを親フォームに通知する
                            m_pChildForm.Invoke(objInformError, new object[] { lRetVal });
                            // スレッドを終了
                            return;
                        }
                        // 取得した撮像データを加算する
                        for (nCount = 0; nCount < m_usPixelSize; nCount++)
                        {
                            // The sums are kept as doubles so that adding many 16-bit frames
                            // cannot overflow.
                            arydblSum[nCount] = arydblSum[nCount] + arryusCapData[nCount];
                        }
                        ++unCapEachCount;
                        // UCount回撮像を行うこと
                        if (unCapEachCount < unCapCount) continue;
                    }

                    // 停止要求があればループを抜ける
                    if (m_bStop == true) break;

                    // 撮像終了（停止要求以外での終了）
                    // データを保存する
                    for (nCount = 0; nCount < m_usPixelSize; nCount++)
                    {
                        // Truncating average, as in MonitorThread: 1622 over 4 frames is stored as
                        // 405.
                        arryusCapData[nCount] = (UInt16)(arydblSum[nCount] / unCapCount);
                        // The sums are zeroed so the next scan's average starts from nothing.
                        arydblSum[nCount] = 0;    //次回の為に、クリア
                    }
                    ++unCountSample;
                    m_pImageData.AddData(arryusCapData, byLine, m_objDataType);

                    // 親フォームにデータ通知する
                    m_pChildForm.Invoke(objInformMeasureData, new object[] { unCountSample } );

                    // 撮像数クリア
                    unCapEachCount = 0;

                    // 次のスキャンへ
                    unCountScan++;
                }
            
                // 停止要求されていた場合
                if (m_bStop == true) {
                    // Only a stop request calls CaptureStop; after the last scan it is not called.
                    m_pCommUSB.CaptureStop();
                }
                // 測定中止
                m_bMeasure = false;
                // 測定中止通知
                m_pChildForm.Invoke(objInformMeasureEnd);
            }
            catch (Exception e)
            {
                // Interruptの場合と認識する(・Abort、Finallyで強制終了される)
            }
            finally
            {
                // 測定状態の解除
                m_bMeasure = false;
            }
        }
    }
}
