/*
 * Static Windows helpers with no shared state between calls. Calibration coefficients are saved to
 * and loaded from .wc files as INI keys A0 and B1–B5 under section Setting, and
 * FormatCoeffDoubleToString produces the written text. The same six coefficients feed
 * CheckWaveLength and ConvertPixelToWavelength, which evaluates a fifth-order polynomial per
 * pixel, and the GetNearestIndexFromValue overloads then search the resulting wavelength axis.
 * Unit-ID parsing, WMI memory queries, OS and display lookup, and Win32 calls for window capture,
 * power state and a synthetic mouse move make up the rest.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace u_ApsSpecEvaluation
{
    /// <summary>
    ///  ユーティリティクラス
    /// </summary>
    public class Utility
    {
        #region "実行状態"
        /// <summary>
        /// Flags allows values to be OR-ed before ChangeSaveMode passes them on, e.g. Continuous |
        /// SystemRequired = 0x80000001.
        /// </summary>
        [Flags]
		public enum ExecutionState : uint
		{
            Null				= 0x00000000,			// (当てはまらないですね)
			SystemRequired      = 0x00000001,			// 休止通知を発生させません。
			DisplayRequired     = 0x00000002,			// ディスプレイの電源喪失通知を発生させません。
			Continuous          = 0x80000000,			// SetThreadExecutionState 関数が解除することがないということ指定
		}
        #endregion

		#region "画面取得"
		/// <summary>
		/// Reached only through Call_PrintWindow, which passes every argument straight through.
		/// </summary>
		[DllImport("User32.dll",EntryPoint="PrintWindow")]
		private static extern bool PrintWindow(
			IntPtr hwnd,					//Window句柄
			IntPtr hDC,						//デバイスコンテキストのハンドル
			uint nFlags						//オプションフラグ
			);
		#endregion

		#region 実行状態の変更

		/// <summary>
		/// Returns the previous state, which ChangeSaveMode discards.
		/// </summary>
		[DllImport("kernel32.dll")]
		private static extern ExecutionState SetThreadExecutionState(
			ExecutionState esFlags					// 実行状態の種類を指定する
			);
		#endregion

		#region "iniファイル書き込み" 
		/// <summary>
		/// iniファイル書き込み
		/// </summary>
		/// <param name="strSection"> セクション</param>
		/// <param name="strKey"> キー名</param>
		/// <param name="strVal"> 設定値</param>
		/// <param name="strIniPath"> iniファイルのパス</param>
		/// <returns></returns>
		[DllImport("kernel32")]
		public static extern int WritePrivateProfileString(string strSection, string strKey, string strVal, string strIniPath);
		#endregion

		#region "iniファイル読み出し"
		/// <summary>
		/// iniファイル読み出し
		/// </summary>
		/// <param name="strSection"> セクション</param>
		/// <param name="strKey"> キー名</param>
		/// <param name="strDef"> キーがない場合のデフォルト値</param>
		/// <param name="strBldRetVal"> 読み出した文字列を代入するStringBuilderオブジェクト</param>
		/// <param name="nSize"> 読み出す文字列のサイズ</param>
		/// <param name="strIniPath"> iniファイルのパス</param>
		/// <returns></returns>
		[DllImport("kernel32")]
		public static extern int GetPrivateProfileString(string strSection, string strKey, string strDef, StringBuilder strBldRetVal, int nSize, string strIniPath);
		#endregion

		#region "マウス入力の送信" 

		#region "ダミーのキーをWindows上で指定"
		/// <summary>
		/// Field order and types follow the Win32 MOUSEINPUT layout, since SendInput reads the
		/// struct as raw memory; PreventScreenSaver is the only code here that fills it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct MOUSEINPUT
		{
            public Int32 dx;
            public Int32 dy;
            public UInt32 mouseData;
            public UInt32 dwFlags;
            public UInt32 time;
            public IntPtr dwExtraInfo;
        }

		/// <summary>
		/// All fields are private, so this member of INPUTUNION can only hold default values from
		/// outside this struct.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct KEYBDINPUT
		{
			private UInt16 wVk;
			private UInt16 wScan;
			private UInt32 dwFlags;
			private UInt32 time;
			private System.IntPtr dwExtraInfo;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct HARDWAREINPUT
		{
			private UInt32 uMsg;
			private UInt16 wParamL;
			private UInt16 wParamH;
		}

		/// <summary>
		/// Explicit layout overlays mi, ki and hi at offset 0 so they share storage like a C union.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		public struct INPUTUNION
		{
			[FieldOffset(0)]
			public MOUSEINPUT mi;
			[FieldOffset(0)]
			public KEYBDINPUT ki;
			[FieldOffset(0)]
			public HARDWAREINPUT hi;
		}

		/// <summary>
		/// type selects which member Windows reads. Sequential layout puts the union after it at
		/// the pointer alignment, offset 4 in a 32-bit and 8 in a 64-bit process, as Win32 does.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct INPUT
		{
			public int type;
			public INPUTUNION u;
		}
		#endregion

		#region "WindowsにDLLの関数にあるキーを送信"

		/// <summary>
		/// Passing a single INPUT by ref hands Windows a pointer to one element, so nInputs must be
		/// 1. cbSize must equal Marshal.SizeOf(INPUT). The return value is the number of events
		/// inserted, and 0 means the input was blocked.
		/// </summary>
		[DllImport("user32.dll", SetLastError = true)]
		private static extern uint SendInput(uint nInputs, ref INPUT pInputs, int cbSize);
		#endregion

		/// <summary>
        /// 入力種別：マウス
        /// </summary>
		public const int INPUT_MOUSE = 0;
		#endregion

		/// <summary>
		/// 補正係数ファイルの書き込み処理
		/// </summary>
		/// <param name="arydblCoeff">補正係数</param>
		/// <returns>処理結果 True：正常 False：エラー</returns>
		public static bool WriteFileCalibCoefficient( double[] arydblCoeff )
		{
			// Cancelling the dialog returns true, so a true result does not mean a file was
			// written; a failed write returns false.
			SaveFileDialog pDlgFile = null;
			string	strFileName = "";
			long	lngResult = 0;
			bool	blnWriteError = false;

			// A null array fails before any dialog opens. An array with fewer than six elements
			// passes this check but throws IndexOutOfRangeException once the file is chosen.
			if( arydblCoeff == null )
			{
				return false;
			}

			pDlgFile = new SaveFileDialog();

			pDlgFile.Title = Properties.Resources.STR_WC_FILE_DLG_TITLE;
			pDlgFile.Filter = "wc files (*.wc)|*.wc";
			if( pDlgFile.ShowDialog() != DialogResult.OK )
			{
				// キャンセル時は正常で抜ける
				return true;
			}
			// All six keys are written even after an earlier key fails. Windows creates the file
			// if it does not exist and replaces any existing values of these keys.
			strFileName = pDlgFile.FileName;

			// 補正係数A0
			lngResult = WritePrivateProfileString("Setting", "A0", FormatCoeffDoubleToString( arydblCoeff[0] ), strFileName);
			// WritePrivateProfileString returns zero on failure, so blnWriteError is set once any
			// key fails and stays set for the remaining keys.
			if( lngResult == 0 )
			{
				blnWriteError = true;
			}

			// 補正係数B1
			lngResult = WritePrivateProfileString("Setting", "B1", FormatCoeffDoubleToString( arydblCoeff[1] ), strFileName);
			if( lngResult == 0 )
			{
				blnWriteError = true;
			}

			// 補正係数B2
			lngResult = WritePrivateProfileString("Setting", "B2", FormatCoeffDoubleToString( arydblCoeff[2] ), strFileName);
			if( lngResult == 0 )
			{
				blnWriteError = true;
			}

			// 補正係数B3
			lngResult = WritePrivateProfileString("Setting", "B3", FormatCoeffDoubleToString( arydblCoeff[3] ), strFileName);
			if( lngResult == 0 )
			{
				blnWriteError = true;
			}

			// 補正係数B4
			lngResult = WritePrivateProfileString("Setting", "B4", FormatCoeffDoubleToString( arydblCoeff[4] ), strFileName);
			if( lngResult == 0 )
			{
				blnWriteError = true;
			}

			// 補正係数B5
			lngResult = WritePrivateProfileString("Setting", "B5", FormatCoeffDoubleToString( arydblCoeff[5] ), strFileName);
			if( lngResult == 0 )
			{
				blnWriteError = true;
			}

			// blnWriteError is set when any key failed, and the method then returns false.
			if( !blnWriteError )
			{
				// A message box appears on both outcomes, so a caller does not need to report the
				// result again.
				MessageBox.Show( Properties.Resources.STR_CALIB_COEFF_FILEWRITE_SUCCESS );
			}
			else
			{
				MessageBox.Show( Properties.Resources.STR_CALIB_COEFF_FILEWRITE_ERROR );
			}

			return !blnWriteError;
		}

		
		/// <summary>
		/// 補正係数ファイルの読み込み処理
		/// </summary>
		/// <param name="arydblCoeff">補正係数</param>
		/// <returns>処理結果 True：正常終了 False：異常終了</returns>
		public static bool ReadFileCalibCoefficient( ref double[] arydblCoeff )
		{
			// The read result is false for a null array, a cancelled dialog, or any key that is
			// missing (its default "Error" does not parse) or not a number.
			OpenFileDialog pFileDlg = null;
			StringBuilder strBld = null;
			string	strFileName = "";
			long	lngResult = 0;
			bool	blnReadError = false;

			// Elements are written in place as each key is read, so the array needs at least six
			// elements. On failure it can be left partly updated, and any entry that did not parse
			// is set to 0 because TryParse assigns 0 on failure.
			if( arydblCoeff == null )
			{
				return false;
			}

			pFileDlg = new OpenFileDialog();

			pFileDlg.Title = Properties.Resources.STR_WC_FILE_DLG_TITLE;
			pFileDlg.Filter = "wc files (*.wc)|*.wc";
			// Cancelling returns false here, but the same action returns true in
			// WriteFileCalibCoefficient, so callers cannot tell a cancel from a read error.
			if( pFileDlg.ShowDialog() != DialogResult.OK )
			{
				// キャンセル時は抜ける
				return false;
			}
			strFileName = pFileDlg.FileName;
			// Both the buffer and the nSize limit are 255 characters, and Windows truncates a
			// longer value before TryParse sees it. The one buffer is reused for all six keys.
			strBld = new System.Text.StringBuilder(255);

			// 補正係数A0
			lngResult = GetPrivateProfileString("Setting", "A0", "Error", strBld, 255, strFileName);
			// A missing key copies the five-character default "Error" and returns 5, so this
			// branch is taken only when a key exists with an empty value. The missing case is
			// caught by the TryParse below.
			if( lngResult == 0 )
			{
				blnReadError = true;
			}
			// TryParse uses the current culture, so a file written under one decimal separator may
			// not parse under another, and the read then fails.
			if( !double.TryParse( strBld.ToString(), out arydblCoeff[0] ) )
			{
				blnReadError = true;
			}

			// 補正係数B1
			lngResult = GetPrivateProfileString("Setting", "B1", "Error", strBld, 255, strFileName);
			if( lngResult == 0 )
			{
				blnReadError = true;
			}
			if( !double.TryParse( strBld.ToString(), out arydblCoeff[1] ) )
			{
				blnReadError = true;
			}

			// 補正係数B2
			lngResult = GetPrivateProfileString("Setting", "B2", "Error", strBld, 255, strFileName);
			if( lngResult == 0 )
			{
				blnReadError = true;
			}
			if( !double.TryParse( strBld.ToString(), out arydblCoeff[2] ) )
			{
				blnReadError = true;
			}

			// 補正係数B3
			lngResult = GetPrivateProfileString("Setting", "B3", "Error", strBld, 255, strFileName);
			if( lngResult == 0 )
			{
				blnReadError = true;
			}
			if( !double.TryParse( strBld.ToString(), out arydblCoeff[3] ) )
			{
				blnReadError = true;
			}

			// 補正係数B4
			lngResult = GetPrivateProfileString("Setting", "B4", "Error", strBld, 255, strFileName);
			if( lngResult == 0 )
			{
				blnReadError = true;
			}
			if( !double.TryParse( strBld.ToString(), out arydblCoeff[4] ) )
			{
				blnReadError = true;
			}

			// 補正係数B5
			lngResult = GetPrivateProfileString("Setting", "B5", "Error", strBld, 255, strFileName);
			if( lngResult == 0 )
			{
				blnReadError = true;
			}
			if( !double.TryParse( strBld.ToString(), out arydblCoeff[5] ) )
			{
				blnReadError = true;
			}

			// Success requires that all six keys were read and parsed.
			if( blnReadError )
			{
				// 読み込み失敗時の処理
				return false;
			}

			return true;
		}

		
		/// <summary>
		/// 補正係数のdouble型から文字列への変換処理
		/// </summary>
		/// <param name="dblCoeffVal">補正係数(数値)</param>
		/// <returns>補正係数(文字)</returns>
		public static string FormatCoeffDoubleToString( double dblCoeffVal )
		{
			string strResult = "";

			// Non-negative values get an explicit "+" so every written value starts with a sign.
			// For example, 1.5 gives "+1.500000000e+000" and -0.001661106625 gives
			// "-1.661106625e-003". NaN fails the test and becomes "+" followed by the NaN symbol.
			if( dblCoeffVal < 0.0 )
			{
				strResult = String.Format("{0:e9}", dblCoeffVal);
			}
			else
			{
				strResult = String.Format("+{0:e9}", dblCoeffVal);
			}
			return strResult;
		}

		
		/// <summary>
		/// ユニットIDから画素数を算出する処理
		/// </summary>
		/// <param name="strUnitID">ユニットID</param>
		/// <returns>画素数</returns>
		public static ushort GetPixelSize( string strUnitID )
		{
			ushort usPixelSize = 0;
			char chrPixel;
			int nPixel = 0;

			// A null ID throws NullReferenceException here, and an ID shorter than eight
			// characters yields 0.
			if( strUnitID.Length < 8 )
			{
				return usPixelSize;
			}

			// Only the second character is used. A digit n from 1 to 4 gives 256·2^(n−1), so an ID
			// whose second character is '3' gives 1024. A non-digit fails TryParse, which leaves
			// nPixel at 0 and falls to the default case.
			chrPixel = strUnitID[1];

			int.TryParse( chrPixel.ToString(), out nPixel );
			switch( nPixel )
			{
				case 1:
					usPixelSize = 256;
					break;
				case 2:
					usPixelSize = 512;
					break;
				case 3:
					usPixelSize = 1024;
					break;
				case 4:
					usPixelSize = 2048;
					break;
				default:
					usPixelSize = 0;
					break;
			}
			return usPixelSize;
		}

		#region "製品シリーズ名取得"
		/// <summary>
		/// ユニットIDから製品シリーズ名を算出する処理
		/// </summary>
		/// <param name="strUnitID">ユニットID</param>
		/// <returns>製品シリーズ名</returns>
		public static string GetSeriesName( string strUnitID )
		{
			string seriesName = "Unknow Device";

			// The content of the ID is never examined: any ID of eight or more characters gives
			// the same name, and a null ID throws NullReferenceException.
			if( strUnitID.Length < 8 )
			{
				return seriesName;
			}

			seriesName = "u-Aps Series";
			return seriesName;
		}

		#endregion

		/// <summary>
		/// 波長補正係数から波長への変換チェック処理<br />
		/// </summary>
		/// <param name="arydblCoeff">補正係数</param>
		/// <returns>処理結果 True:OK False:NG</returns>
		/// <remarks>
		/// 波長補正係数の全係数において、「0.0f」 または "非数(NaN)"が存在した場合、<br />
		/// 波長値へ変換不可能とみなす。
		/// </remarks>
		public static bool CheckWaveLength( double[] arydblCoeff )
		{
			int i = 0;

			if( arydblCoeff == null )
			{
				return false;
			}

			// The check stops at the first of the six coefficients that is exactly 0.0 or NaN.
			// Infinities pass, and an array with fewer than six elements throws
			// IndexOutOfRangeException.
			for( i=0; i<6; ++i )
			{
				if( arydblCoeff[i] == 0.0 || double.IsNaN( arydblCoeff[i] ) )
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// 画素を波長に変換
		/// </summary>
		/// <param name="aryWaveLengthData">変換後波長</param>
		/// <param name="aryCoefficient">補正係数</param>
		/// <param name="usPixelSize">画素数</param>
		/// <returns>処理結果 true:正常 false:異常</returns>
		public static bool ConvertPixelToWavelength( ref ArrayList aryWaveLengthData, double[] aryCoefficient, ushort usPixelSize )
		{
			double dblTempData = 0;
			int i;

			if( ( aryWaveLengthData == null ) || ( aryCoefficient == null ) )
			{
				return false;
			}
			// 計算式から各波長に対する補正を算出
			for( i = 0; i < usPixelSize; i++)
			{
				// With pixel number p = i + 1, the value is A0 + B1·p + B2·p² + B3·p³ + B4·p⁴ +
				// B5·p⁵. The list must already hold at least usPixelSize elements, because the
				// ArrayList indexer replaces items and throws ArgumentOutOfRangeException instead
				// of adding them. Each result is stored boxed as a double, which the ArrayList
				// overload of GetNearestIndexFromValue relies on when it casts items back to
				// double.
				dblTempData = aryCoefficient[0] + 
					( aryCoefficient[1] * (i+1) ) + 
					( aryCoefficient[2] * (i+1) * (i+1) ) + 
					( aryCoefficient[3] * (i+1) * (i+1) * (i+1) ) + 
					( aryCoefficient[4] * (i+1) * (i+1) * (i+1) * (i+1) ) + 
					( aryCoefficient[5] * (i+1) * (i+1) * (i+1) * (i+1) * (i+1) );

				// A negative or NaN result fails this test and takes the fixed-coefficient branch.
				if( dblTempData >= 0 )
				{
					//読み込んだ補正係数を使って算出した時
					aryWaveLengthData[i] = dblTempData;
				}
				else
				{
					// 補正係数の値がおかしい時(補正係数のデフォルト値)
					aryWaveLengthData[i] = i+1;//後の比較計算で検索しやすいようにピクセル値で初期値を入れておく。
					// The fixed polynomial uses the same p. For p = 1 it gives about 481.0432 +
					// 1.5680 − 0.0017 ≈ 482.6095, which replaces the pixel number stored just
					// above.
					dblTempData = 481.0431937 + 
						( 1.567985086 * (i+1) ) + 
						( -0.001661106625 * (i+1) * (i+1) ) + 
						( 5.990528766e-06 * (i+1) * (i+1) * (i+1) ) + 
						( -1.291011237e-08 * (i+1) * (i+1) * (i+1) * (i+1) ) + 
						( 9e-11 * (i+1) * (i+1) * (i+1) * (i+1) * (i+1) );
					aryWaveLengthData[i] = dblTempData;
				}
			}
			return true;
		}

		#region "波長軸のArray配列をもとに最寄のIndexを取得"
		/// <summary>
		/// 波長軸のArray配列をもとに最寄のIndexを取得
		/// </summary>
		/// <param name="pdblData">Arrayの先頭ポインタ</param>
		/// <param name="nDataCnt">Arrayの要素数</param>
		/// <param name="dblValue">探したい値</param>
		/// <returns>該当Index</returns>
		public static int GetNearestIndexFromValue( ref double[] pdblData, int nDataCnt, double dblValue ,ref double dblRealValue)
		{
			int i = -1;
			int iRet = -1;
			double dblDelta = 0;
			double dblResult = 0;

			if( pdblData == null )
			{
				return -1;
			}
			if(nDataCnt < 1)
			{
				return -1;
			}

			// The scan starts with element 0 as the best match. The strict < keeps the first index
			// on ties, so for {400, 410, 420} and a target of 405 the result is index 0 with
			// dblRealValue 400. On a null array or a count below 1 the method returns -1 and
			// leaves dblRealValue unchanged. A count larger than the array length throws
			// IndexOutOfRangeException.
			dblDelta = Math.Abs(dblValue - pdblData[0]);
			iRet=0;
			dblRealValue=pdblData[0];
			for(i = 0; i<nDataCnt; i++)
			{
				dblResult = Math.Abs(dblValue - pdblData[i]);

				if( dblResult < dblDelta )
				{
					dblDelta = dblResult;
					iRet = i;
					dblRealValue=pdblData[i];
				}
			}

			return iRet;
		}

		/// <summary>
		/// 波長軸のArray配列をもとに最寄のIndexを取得
		/// </summary>
		/// <param name="pAryData">Arrayの先頭ポインタ</param>
		/// <param name="nDataCnt">Arrayの要素数</param>
		/// <param name="dblValue">探したい値</param>
		/// <returns>該当Index</returns>
		public static int GetNearestIndexFromValue( ref ArrayList pAryData, int nDataCnt, double dblValue ,ref double dblRealValue)
		{
			int i = 0;
			int iRet = -1;
			double dblDelta = 0;
			double dblResult = 0;
			double[] pdblData = null;

			if( pAryData == null )
			{
				return -1;
			}
			if(nDataCnt < 1)
			{
				return -1;
			}

			// The first nDataCnt items are copied out with an unboxing cast. Any item that is not
			// a boxed double, such as a boxed int, throws InvalidCastException, and a count beyond
			// the list size throws ArgumentOutOfRangeException.
			pdblData = new double[nDataCnt];

			// Array型配列を、double型配列に変換する
			for(i = 0;i<nDataCnt;i++)
			{
				pdblData[i] = (double)pAryData[i];
			}

			// The search and tie rule are the same as in the double[] overload: the first closest
			// element wins.
			dblDelta = Math.Abs(dblValue - pdblData[0]);
			iRet=0;
			dblRealValue=pdblData[0];
			for(i = 0; i<nDataCnt; i++)
			{
				dblResult = Math.Abs(dblValue - pdblData[i]);

				if( dblResult < dblDelta )
				{
					dblDelta = dblResult;
					iRet = i;
					dblRealValue=pdblData[i];
				}
			}

			return iRet;
		}
		#endregion

		#region "PrintWindowをdllに呼ぶ"
		/// <summary>
		/// hDC is passed by ref but only read, and the PrintWindow result is returned unchanged.
		/// </summary>
		public static bool Call_PrintWindow(IntPtr hwnd,ref IntPtr hDC, uint nFlags)
		{
			return PrintWindow(hwnd, hDC, nFlags);
		}

		#endregion

		#region "物理メモリサイズ取得"
		/// <summary>
        /// 物理メモリサイズ取得
        /// </summary>
        /// <returns></returns>
        public static int GetTotalPhysicalMemory() 
		{
			Object objBuf = new object();
			System.Management.ManagementClass mc = new System.Management.ManagementClass("Win32_OperatingSystem");
			System.Management.ManagementObjectCollection moc = mc.GetInstances();

			// The value from the last instance returned is kept, in kilobytes. If no instance is
			// returned, objBuf stays a plain object and Convert.ToInt32 throws
			// InvalidCastException. Values above Int32.MaxValue kilobytes, about 2 TB, throw
			// OverflowException.
			foreach (System.Management.ManagementObject mb in moc)
			{
				objBuf =  mb["TotalVisibleMemorySize"];	// 物理メモリサイズ(Kb)
			}
			moc.Dispose();
			mc.Dispose();
			return Convert.ToInt32(objBuf);
		}

		/// <summary>
        /// 空き物理メモリ取得
        /// </summary>
        /// <returns></returns>
        public static int GetFreePhysicalMemory() 
		{
			Object objBuf = new object();
			System.Management.ManagementClass mc = new System.Management.ManagementClass("Win32_OperatingSystem");
			System.Management.ManagementObjectCollection moc = mc.GetInstances(); 
			// The same pattern as GetTotalPhysicalMemory: the last instance wins and the same
			// conversion exceptions apply.
			foreach (System.Management.ManagementObject mb in moc) 
			{
				objBuf =  mb["FreePhysicalMemory"]; // 利用可能な物理メモリ( Kb ) 
			}
			moc.Dispose();
			mc.Dispose();
			return Convert.ToInt32(objBuf);
		}

		/// <summary>
        /// 使用可能な仮想メモリ
        /// </summary>
        /// <returns></returns>
        public static int GetTotalVirtualMemory() 
		{
			Object objBuf = new object();
			System.Management.ManagementClass mc = new System.Management.ManagementClass("Win32_OperatingSystem");
			System.Management.ManagementObjectCollection moc = mc.GetInstances(); 
			// The same query and conversion as the physical-memory methods, with the same
			// exceptions for a missing instance or a value too large for Int32.
			foreach (System.Management.ManagementObject mb in moc) 
			{
				objBuf =  mb["TotalVirtualMemorySize"]; // 使用可能仮想メモリ( Kb ) 
			}
			return Convert.ToInt32(objBuf);
		}

		/// <summary>
        /// 空き仮想メモリ取得
        /// </summary>
        /// <returns></returns>
        public static int GetFreeVirtualMemory() 
		{
			Object objBuf = new object();
			System.Management.ManagementClass mc = new System.Management.ManagementClass("Win32_OperatingSystem");
			System.Management.ManagementObjectCollection moc = mc.GetInstances(); 
			// Returns the last instance's FreeVirtualMemory in kilobytes, converted as in the
			// methods above.
			foreach (System.Management.ManagementObject mb in moc) 
			{
				objBuf =  mb["FreeVirtualMemory"]; // 空き仮想メモリ( Kb ) 
			}
			return Convert.ToInt32(objBuf);
		}

		/// <summary>
        /// OSの名称と種類(バックグラウンド)
        /// </summary>
        /// <returns></returns>
        public static string  GetOSName()
		{
			string strRetVal = "";
			string strServicePack = "";
			OperatingSystem os = Environment.OSVersion;

			// A platform and version pair with no matching case leaves strRetVal empty. Any
			// platform other than Win32Windows and Win32NT gives "Unknown OS", and NT major
			// version 10 gives the same text for every minor version.
			switch(os.Platform)
			{
					// Windows 98 , Window 95 ,Windows Me
				case PlatformID.Win32Windows:
					if(os.Version.Major >= 4)
					{
						switch(os.Version.Minor)
						{
							case 0:
								strRetVal = "Windows 95";
								break;
							case 10:
								strRetVal = "Windows 98";
								break;
							case 90:
								strRetVal = "Windows Me";
								break;
						}
					}
					break;
					// Windows XP，Window 2000，Windows NT 3.51
				case PlatformID.Win32NT:
					switch(os.Version.Major)
					{
						case 3:
							switch(os.Version.Minor)
							{
								case 0:
									strRetVal = "Windows NT 3";
									break;
								case 1:
									strRetVal = "Windows NT 3.";
									break;
								case 5:
									strRetVal = " Windows NT 3.5";
									break;
								case 51:
									strRetVal = "Windows NT 3.51";
									break;
							}
							break;
						case 4:
							if(os.Version.Minor == 0)
							{strRetVal = "Windows NT 4.0";}
							break;
						case 5:
							switch(os.Version.Minor)
							{
								case 0:
									strRetVal = "Windows 2000";
									break;
								case 1:
									strRetVal = "Windows XP";
									break;
								case 2:
									strRetVal = "Windows Server 2003";
									break;
							}
							break;
						case 6:
							switch(os.Version.Minor)
							{
								case 0:
									strRetVal = "Windows Vista / Windows Server 2008";
									break;
								case 1:
									strRetVal = "Windows 7 / Windows Server 2008 R2";
									break;
								case 2:
									strRetVal = "Windows 8 / Windows Server 2012";
									break;
								case 3:
									strRetVal = "Windows 8.1 / Windows Server 2012 R2";
									break;
							}
							break;
						case 10:
							strRetVal = "Windows 10 / Windows Server 2016";
							break;
					}
					break;
				default: // Windows CE
					strRetVal = "Unknown OS";
					break;
			}
			// The service pack is always appended after a space. For example, 6.1 with "Service
			// Pack 1" gives "Windows 7 / Windows Server 2008 R2 Service Pack 1", and an empty
			// service pack leaves a trailing space.
			strServicePack = os.ServicePack;
			strRetVal = strRetVal  +  " " + strServicePack;

			return strRetVal;
		}
		#endregion

		#region "ディスプレイ解像度取得"
		/// <summary>
        /// ディスプレイ解像度取得
        /// </summary>
        /// <param name="pnHeight">高さ</param>
        /// <param name="pnWidth">幅</param>
        /// <returns></returns>
        public static void GetDisplaySize( ref int pnHeight, ref int pnWidth)
		{
			// Only the primary screen's full bounds are read, in pixels, so other monitors and the
			// taskbar area are ignored. Note the parameter order: height first, then width.
			pnHeight = Screen.PrimaryScreen.Bounds.Height;
			pnWidth = Screen.PrimaryScreen.Bounds.Width;
		}
		#endregion

		#region "接続するプログラムの実行状態の情報を変更する"
		public static void ChangeSaveMode(ExecutionState unFlag)
		{
			// The execution state belongs to the calling thread. Continuous combined with
			// SystemRequired or DisplayRequired keeps the setting until it is changed, and
			// Continuous alone clears it.
			SetThreadExecutionState(unFlag);
		}
		#endregion

		#region "スクリーンセーバー対策"
		public static uint PreventScreenSaver()
		{
			INPUT input;
        input = new INPUT();
        input.type = INPUT_MOUSE;
        input.u.mi = new MOUSEINPUT();
        input.u.mi.dwExtraInfo = IntPtr.Zero;
        input.u.mi.dx = 0;
        input.u.mi.dy = 0;
        input.u.mi.time = 0;
        input.u.mi.mouseData = 0;
        // A dwFlags value of 0x0001 marks a mouse move. With dx and dy both zero the pointer stays
        // where it is, but Windows still counts the event as user input. The return value is the
        // number of events inserted: 1 on success and 0 if the input was blocked.
        input.u.mi.dwFlags = 0x0001;
			return SendInput(1, ref input, Marshal.SizeOf(typeof(INPUT)));
		}
		#endregion
    }
}
