/*
 * Keeps captured frames of UInt16 samples in four separate stores chosen by DataType (monitor,
 * measure, dark, reference), each with a parallel list of trigger-flag bytes and one timestamp.
 * Callers append with AddData, stamp the time with SetDataNowDate or SetDataDate, and read back
 * the newest frame, the whole lists, or an element-wise average. Every switch ignores a DataType
 * outside the four cases. Separately, the class holds caller-supplied X-axis and display lists
 * with plain setters and getters, which stay null until set.
 */
using System;
using System.Collections;

namespace u_ApsSpecEvaluation
{
    public class ImageData
    {
        #region Member Variable
        /// <summary>
        /// Each data list holds UInt16[] frames; the flag list with the matching prefix holds one
        /// byte per frame at the same index, and AddData and ClearData change both lists together
        /// to keep them in step.
        /// </summary>
        ArrayList   m_arylstMonitorData;
        ArrayList   m_arylstMeasureData;
        ArrayList   m_arylstDarkData;
        ArrayList   m_arylstRefData;

        ArrayList   m_arylstMonitorTriggerFlag;
        ArrayList   m_arylstMeasureTriggerFlag;
        ArrayList   m_arylstDarkTriggerFlag;
        ArrayList   m_arylstRefTriggerFlag;

        /// <summary>
        /// One timestamp per store; zero ticks (DateTime.MinValue) is both the starting value and
        /// the value ClearData restores, so it reads as "never stamped or cleared".
        /// </summary>
        DateTime    m_dateMonitor;
        DateTime    m_dateMeasure;
        DateTime    m_dateDark;
        DateTime    m_dateRef;

        /// <summary>
        /// These four lists are stored by reference from the setters below, never copied or created
        /// by this class.
        /// </summary>
        ArrayList   m_aryDispData;
        ArrayList   m_aryDispRefData;
        ArrayList   m_aryXDataPixel;
        ArrayList   m_aryXDataWaveLength;
        #endregion

        /// <summary>
        /// Creates the four frame and flag lists empty and sets each timestamp to zero ticks;
        /// display and X-axis lists are left null.
        /// </summary>
        public ImageData()
        {
            m_arylstMonitorData         = new ArrayList();
            m_arylstMeasureData         = new ArrayList();
            m_arylstDarkData            = new ArrayList();
            m_arylstRefData             = new ArrayList();

            m_arylstMonitorTriggerFlag  = new ArrayList();
            m_arylstMeasureTriggerFlag  = new ArrayList();
            m_arylstDarkTriggerFlag     = new ArrayList();
            m_arylstRefTriggerFlag      = new ArrayList();

            m_dateMonitor               = new DateTime();
            m_dateMeasure               = new DateTime();
            m_dateDark                  = new DateTime();
            m_dateRef                   = new DateTime();
        }
        #region Public method
        /// <summary>
        /// Stores the array reference itself, so later changes the caller makes to aryusData show
        /// up in the stored frame and in averages.
        /// </summary>
        public void AddData(UInt16[] aryusData, byte byTriggerFlag, DataType stDataType)
        {
            switch (stDataType)
            {
                case DataType.MONITOR:
                    // Only the monitor store is bounded: it grows to 101 frames, and the 102nd add
                    // sees Count 101 > 100, clears both lists and ends with 1 frame. The other
                    // stores grow until ClearData is called.
                    if (m_arylstMonitorData.Count > 100)
                    {
                        m_arylstMonitorData.Clear();
                        m_arylstMonitorTriggerFlag.Clear();
                    }

                    // Frame and flag are appended back to back so a frame and its flag share the
                    // same index.
                    m_arylstMonitorData.Add(aryusData);
                    m_arylstMonitorTriggerFlag.Add(byTriggerFlag);
                    break;

                case DataType.MEASURE:
                    m_arylstMeasureData.Add(aryusData);
                    m_arylstMeasureTriggerFlag.Add(byTriggerFlag);
                    break;

                case DataType.DARK:
                    m_arylstDarkData.Add(aryusData);
                    m_arylstDarkTriggerFlag.Add(byTriggerFlag);
                    break;

                case DataType.REFERENCE:
                    m_arylstRefData.Add(aryusData);
                    m_arylstRefTriggerFlag.Add(byTriggerFlag);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Does not touch any stored frames; the timestamp is independent of AddData and must be
        /// set by the caller.
        /// </summary>
        public void SetDataNowDate(DataType stDataType)
        {
            switch (stDataType)
            {
                case DataType.MONITOR:
                    // DateTime.Now gives local time, so stored timestamps are local rather than
                    // UTC.
                    m_dateMonitor = DateTime.Now;
                    break;

                case DataType.MEASURE:
                    m_dateMeasure = DateTime.Now;
                    break;

                case DataType.DARK:
                    m_dateDark = DateTime.Now;
                    break;

                case DataType.REFERENCE:
                    m_dateRef = DateTime.Now;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Same switch as SetDataNowDate but with a caller-supplied time, so a store can carry a
        /// time other than the moment of the call.
        /// </summary>
        public void SetDataDate(DataType stDataType, DateTime dtDate)
        {
            switch (stDataType)
            {
                case DataType.MONITOR:
                    m_dateMonitor = dtDate;
                    break;

                case DataType.MEASURE:
                    m_dateMeasure = dtDate;
                    break;

                case DataType.DARK:
                    m_dateDark = dtDate;
                    break;

                case DataType.REFERENCE:
                    m_dateRef = dtDate;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Returns the zero-tick DateTime for an unknown type, the same value a cleared or
        /// never-stamped store reports.
        /// </summary>
        public DateTime GetDataDate(DataType stDataType)
        {
            DateTime    dtRetDate = new DateTime();

            switch (stDataType)
            {
                case DataType.MONITOR:
                    dtRetDate = m_dateMonitor;
                    break;

                case DataType.MEASURE:
                    dtRetDate = m_dateMeasure;
                    break;

                case DataType.DARK:
                    dtRetDate = m_dateDark;
                    break;

                case DataType.REFERENCE:
                    dtRetDate = m_dateRef;
                    break;
            }

            return(dtRetDate);
        }

        /// <summary>
        /// Resets a store's frames, flags and timestamp together, so afterwards GetDataCount
        /// returns 0 and GetNewData returns false.
        /// </summary>
        public void ClearData(DataType stDataType)
        {
            switch (stDataType)
            {
                case DataType.MONITOR:
                    m_arylstMonitorData.Clear();
                    m_arylstMonitorTriggerFlag.Clear();
                    m_dateMonitor = new DateTime(0);
                    break;

                case DataType.MEASURE:
                    m_arylstMeasureData.Clear();
                    m_arylstMeasureTriggerFlag.Clear();
                    m_dateMeasure = new DateTime(0);
                    break;

                case DataType.DARK:
                    m_arylstDarkData.Clear();
                    m_arylstDarkTriggerFlag.Clear();
                    m_dateDark = new DateTime(0);
                    break;

                case DataType.REFERENCE:
                    m_arylstRefData.Clear();
                    m_arylstRefTriggerFlag.Clear();
                    m_dateRef = new DateTime(0);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Counts frames only; it matches the flag count as long as callers do not modify the lists
        /// handed out by GetAllData.
        /// </summary>
        public int GetDataCount(DataType stDataType)
        {
            int     nCount = 0;

            switch (stDataType)
            {
                case DataType.MONITOR:
                    nCount = m_arylstMonitorData.Count;
                    break;

                case DataType.MEASURE:
                    nCount = m_arylstMeasureData.Count;
                    break;

                case DataType.DARK:
                    nCount = m_arylstDarkData.Count;
                    break;

                case DataType.REFERENCE:
                    nCount = m_arylstRefData.Count;
                    break;

                default:
                    break;
            }

            return (nCount);
        }

        /// <summary>
        /// Hands out the internal lists themselves, not copies, so anything the caller adds or
        /// removes changes the store. For an unknown type the ref arguments are left as passed.
        /// </summary>
        public void GetAllData(ref ArrayList arylstData, ref ArrayList arylstTrigger, 
                                                                  DataType stDataType)
        {
            switch (stDataType)
            {
                case DataType.MONITOR:
                    arylstData      = m_arylstMonitorData;
                    arylstTrigger   = m_arylstMonitorTriggerFlag;
                    break;

                case DataType.MEASURE:
                    arylstData      = m_arylstMeasureData;
                    arylstTrigger   = m_arylstMeasureTriggerFlag;
                    break;

                case DataType.DARK:
                    arylstData      = m_arylstDarkData;
                    arylstTrigger   = m_arylstDarkTriggerFlag;
                    break;

                case DataType.REFERENCE:
                    arylstData      = m_arylstRefData;
                    arylstTrigger   = m_arylstRefTriggerFlag;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Reads the last-added frame and its flag from the same index. An empty store sets
        /// aryusData to null and byFlag to 0 and returns false; an unknown type returns false
        /// without touching the arguments.
        /// </summary>
        public bool GetNewData(ref UInt16[] aryusData, ref byte byFlag, DataType stDataType)
        {
            int     nDataCount      = 0;
            
            switch (stDataType)
            {
                case DataType.MONITOR:
                    nDataCount  = m_arylstMonitorData.Count;
                    if (nDataCount < 1)
                    {
                        aryusData   = null;
                        byFlag      = 0;
                        return (false);
                    }
                    // Count - 1 indexes the newest entry because AddData appends at the end.
                    aryusData   = (UInt16[])m_arylstMonitorData[nDataCount - 1];
                    byFlag      = (byte)m_arylstMonitorTriggerFlag[nDataCount - 1];
                    break;

                case DataType.MEASURE:
                    nDataCount  = m_arylstMeasureData.Count;
                    if (nDataCount < 1)
                    {
                        aryusData   = null;
                        byFlag      = 0;
                        return (false);
                    }
                    aryusData   = (UInt16[])m_arylstMeasureData[nDataCount - 1];
                    byFlag      = (byte)m_arylstMeasureTriggerFlag[nDataCount - 1];
                    break;

                case DataType.DARK:
                    nDataCount  = m_arylstDarkData.Count;
                    if (nDataCount < 1)
                    {
                        aryusData   = null;
                        byFlag      = 0;
                        return (false);
                    }
                    aryusData   = (UInt16[])m_arylstDarkData[nDataCount - 1];
                    byFlag      = (byte)m_arylstDarkTriggerFlag[nDataCount - 1];
                    break;

                case DataType.REFERENCE:
                    nDataCount  = m_arylstRefData.Count;
                    if (nDataCount < 1)
                    {
                        aryusData   = null;
                        byFlag      = 0;
                        return (false);
                    }
                    aryusData   = (UInt16[])m_arylstRefData[nDataCount - 1];
                    byFlag      = (byte)m_arylstRefTriggerFlag[nDataCount - 1];
                    break;

                default:
                    return (false);
            }
            return (true);
        }

        /// <summary>
        /// Builds a new element-wise mean of all frames in one store. Sums are kept in doubles so
        /// adding many UInt16 values cannot wrap, then each sum is divided by the frame count and
        /// the cast truncates. Example with frames [10,20], [11,21], [12,23]: sums 33 and 64,
        /// divided by 3 give 11 and 21.33, stored as 11 and 21. An empty store or unknown type
        /// returns null.
        /// </summary>
        public UInt16[] GetAverageData(DataType stDataType)
        {
            UInt16[]    aryusData       = null; // avarage data to be calculated
            int         nDataCount      = 0;
            int         i               = 0;
            int         j               = 0;
            double[]    aryfTemp        = null;

            switch (stDataType)
            {
                case DataType.MONITOR:
                    nDataCount = m_arylstMonitorData.Count;
                    if (nDataCount >= 1)
                    {
                        // The first frame seeds the sums and fixes their length; later frames are
                        // added index by index over their own length, so all frames are expected
                        // to share one length.
                        aryusData = (UInt16[])m_arylstMonitorData[0];
                        aryfTemp = new double[aryusData.Length];
                        for (i = 0; i < aryusData.Length; i++)
                        {
                            aryfTemp[i] = aryusData[i];
                        }

                        // Starts at 1 because frame 0 is already in the sums; with a single frame
                        // the loop is skipped and the mean equals that frame.
                        for (i = 1; i < nDataCount; i++)
                        {
                            aryusData = (UInt16[])m_arylstMonitorData[i];
                            for (j = 0; j < aryusData.Length; j++)
                            {
                                aryfTemp[j] += aryusData[j];
                            }
                        }

                        // aryusData now refers to the last frame, so the new result takes that
                        // frame's length; the stored frames themselves are not modified.
                        aryusData = new UInt16[aryusData.Length];
                        for (j = 0; j < aryusData.Length; j++)
                        {
                            aryusData[j] = (UInt16)(aryfTemp[j] / nDataCount);
                        }
                    }
                    break;

                case DataType.MEASURE:
                    nDataCount = m_arylstMeasureData.Count;
                    if (nDataCount >= 1)
                    {
                        aryusData = (UInt16[])m_arylstMeasureData[0];
                        aryfTemp = new double[aryusData.Length];
                        for (i = 0; i < aryusData.Length; i++)
                        {
                            aryfTemp[i] = aryusData[i];
                        }

                        for (i = 1; i < nDataCount; i++)
                        {
                            aryusData = (UInt16[])m_arylstMeasureData[i];
                            for (j = 0; j < aryusData.Length; j++)
                            {
                                aryfTemp[j] += aryusData[j];
                            }
                        }

                        aryusData = new UInt16[aryusData.Length];
                        for (j = 0; j < aryusData.Length; j++)
                        {
                            aryusData[j] = (UInt16)(aryfTemp[j] / nDataCount);
                        }
                    }
                    break;

                case DataType.DARK:
                    nDataCount = m_arylstDarkData.Count;
                    if (nDataCount >= 1)
                    {
                        aryusData = (UInt16[])m_arylstDarkData[0];
                        aryfTemp = new double[aryusData.Length];
                        for (i = 0; i < aryusData.Length; i++)
                        {
                            aryfTemp[i] = aryusData[i];
                        }

                        for (i = 1; i < nDataCount; i++)
                        {
                            aryusData = (UInt16[])m_arylstDarkData[i];
                            for (j = 0; j < aryusData.Length; j++)
                            {
                                aryfTemp[j] += aryusData[j];
                            }
                        }

                        aryusData = new UInt16[aryusData.Length];
                        for (j = 0; j < aryusData.Length; j++)
                        {
                            aryusData[j] = (UInt16)(aryfTemp[j] / nDataCount);
                        }
                    }
                    break;
                   
                case DataType.REFERENCE:
                    nDataCount = m_arylstRefData.Count;
                    if (nDataCount >= 1)
                    {
                        aryusData = (UInt16[])m_arylstRefData[0];
                        aryfTemp = new double[aryusData.Length];
                        for (i = 0; i < aryusData.Length; i++)
                        {
                            aryfTemp[i] = aryusData[i];
                        }

                        for (i = 1; i < nDataCount; i++)
                        {
                            aryusData = (UInt16[])m_arylstRefData[i];
                            for (j = 0; j < aryusData.Length; j++)
                            {
                                aryfTemp[j] += aryusData[j];
                            }
                        }

                        aryusData = new UInt16[aryusData.Length];
                        for (j = 0; j < aryusData.Length; j++)
                        {
                            aryusData[j] = (UInt16)(aryfTemp[j] / nDataCount);
                        }
                    }
                    break;

                default:
                    break;
            }

            return (aryusData);
        }

        /// <summary>
        /// Keeps both lists by reference; GetXaxisData returns these same objects.
        /// </summary>
        public void SetXaxisData(ArrayList pAryXDataPixel, ArrayList pAryXDataWaveLength)
        {
            m_aryXDataPixel = pAryXDataPixel;
            m_aryXDataWaveLength = pAryXDataWaveLength;
        }

        /// <summary>
        /// Before SetXaxisData is called, both ref arguments come back null.
        /// </summary>
        public void GetXaxisData(ref ArrayList pAryXDataPixel, ref ArrayList pAryXDataWaveLength)
        {
            pAryXDataPixel = m_aryXDataPixel;
            pAryXDataWaveLength = m_aryXDataWaveLength;
        }

        /// <summary>
        /// Display lists are only passed through: this class neither reads nor computes them.
        /// </summary>
        public void SetDispData(ArrayList pAryDispData)
        {
            m_aryDispData = pAryDispData;
        }

        /// <summary>
        /// Returns null if SetDispData has not been called; otherwise the same list object that was
        /// set.
        /// </summary>
        public void GetDispData(ref ArrayList pAryDispData)
        {
            pAryDispData = m_aryDispData;
        }

        public void SetDispRefData(ArrayList pAryDispRefData)
        {
            m_aryDispRefData = pAryDispRefData;
        }

        /// <summary>
        /// Returns null until SetDispRefData is called, then the same list object.
        /// </summary>
        public void GetDispRefData(ref ArrayList pAryDispRefData)
        {
            pAryDispRefData = m_aryDispRefData;
        }
        #endregion
    }
}
