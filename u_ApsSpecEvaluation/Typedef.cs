using System;

namespace u_ApsSpecEvaluation
{
	/// <summary>
	/// データ種別列挙体
	/// </summary>
	public enum DataType
	{
		/// <summary> モニタ </summary>
		MONITOR,
		/// <summary> 測定 </summary>
		MEASURE,
		/// <summary> ダーク </summary>
		DARK,
		/// <summary> 基準点 </summary>
		REFERENCE,
		/// <summary> なし </summary>
		NONE
	};

	#region 定数
	/// <summary>プロダクトID</summary>
	public enum SpecProductID:int
	{
		/// <summary>プロトタイプ</summary>
		PROTOTYPE   = 0x2900,
		/// <summary>TG-UV</summary>
		TG_UV       = 0x2905,
		/// <summary>TG-COOLED</summary>
		TG_COOLED   = 0x2907,
		/// <summary>TM-UV</summary>
		TM_UV       = 0x2908,
		/// <summary>TM-CCD</summary>
		TM_CCD		= 0x2909,
		/// <summary>TG-CCD</summary>
		TG_CCD		= 0x290D
	}
	#endregion

	#region デリゲート
	/// <summary>
	/// エラー通知デリゲート
	/// </summary>
	/// <param name="lErrorCode">エラーコード</param>
	public delegate void InformError(Int64 lErrorCode);

	/// <summary>
	/// 測定終了通知デリゲート
	/// </summary>
	public delegate void InformMeasureEnd();

	/// <summary>
	/// 測定データ通知デリゲート
	/// </summary>
	/// <param name="unScanCount">スキャン回数</param>
	public delegate void InformMeasureData(UInt32 unScanCount);
	#endregion
}
