/*
 * Holds one set of measurement settings as public, writable fields that callers read and set
 * directly. The constructor starts both counts at 1 and every other value at zero, and nothing
 * checks ranges or combinations.
 */
using System;

namespace u_ApsSpecEvaluation
{
	/// <summary>
	/// 測定パラメータ
	/// </summary>
	public class ParameterData
	{
		#region フィールド

		//試行回数
		public UInt32				m_unScanCount;
		//平均回数
		public UInt32				m_unAverageCount;
		//露光時間
		public Double				m_dblExposureTime;
		//露光周期
		public Double				m_dblExposureCycle;
		//取込モード
		public Int64				m_lCaputureMode;
		//トリガー極性
		public Int64				m_lTriggerPolarity;
		//トリガーパルス
		public Int64				m_lTriggerOutput;
		//A/Dモード
		public Int64				m_lADMode;

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ParameterData()
		{
			m_unScanCount = 1;
			m_unAverageCount = 1;
			m_dblExposureTime = 0;
			m_dblExposureCycle = 0;
			m_lCaputureMode = 0;
			m_lTriggerPolarity = 0;
			m_lTriggerOutput = 0;
			m_lADMode = 0;
		}
    
		/// <summary>
		/// Runs only when the garbage collector finalizes the object after no reference to it
		/// remains, so no caller can see these resets.
		/// </summary>
		~ParameterData()
		{
			m_unScanCount = 0;
			m_unAverageCount = 0;
			m_dblExposureTime = 0;
			m_dblExposureCycle = 0;
			m_lCaputureMode = 0;
			m_lTriggerPolarity = 0;
			m_lTriggerOutput = 0;
			m_lADMode = 0;
		}
	}
}
