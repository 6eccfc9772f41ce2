/*
 * Gathers stateless helpers that a Windows Forms program calls directly on the class: path
 * splitting, file and directory checks and transfers, string-to-colour conversion, random numbers,
 * range clamping, 2D hit tests, file dialogs, a single-instance check, a busy-wait sleep, and two
 * Win32 calls for the clock and power status. Most methods report success as a bool and return
 * their results through ref parameters, which they usually clear first. The helpers build on each
 * other: IsExistFile and IsExistDir guard most file operations, and GetDirPath and GetFileName
 * feed GetModulePath and GetFileExt. GetModulePath in turn sets the boundary that DeleteDirAll may
 * not leave. The directory copy, move, size and delete routines recurse depth-first and stop at
 * the first failure. No data is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Every member except the empty constructor is static, and no instance fields exist, so an
/// instance holds nothing.
/// </summary>
class CUtility
{

    //============================================================================================
    //
    //  型定義群
    //
    //============================================================================================

    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// システム時刻設定で使用する構造体
    /// </summary>
    //--------------------------------------------------------------------------------------------
    struct SYSTEMTIME
    {
        /// <summary>
        /// The eight 16-bit fields are passed by reference to SetSystemTime, so their order and
        /// types must match the native SYSTEMTIME layout exactly.
        /// </summary>
        public ushort wYear;            //  受信する年を指定. 
        public ushort wMonth;           //  受信する月を指定. 
        /// <summary>
        /// SetNowDateTime never assigns this field, so it stays at 0.
        /// </summary>
        public ushort wDayOfWeek;       //  受信する曜日を指定(今は使われていない). 
        public ushort wDay;             //  受信する日を指定. 
        public ushort wHour;            //  受信する時刻を指定. 
        public ushort wMinute;          //  受信する分を指定. 
        public ushort wSecond;          //  受信する秒を指定. 
        /// <summary>
        /// SetNowDateTime always writes 0 here, so the clock is set to a whole second.
        /// </summary>
        public ushort wMilliseconds;    //  受信するミリ秒を指定. 
    }

    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// 電源状態取得で使用する構造体
    /// </summary>
    //--------------------------------------------------------------------------------------------
    struct SYSTEM_POWER_STATUS
    {
        /// <summary>
        /// The field order and sizes must match the native power status structure, because
        /// GetSystemPowerStatus fills it by reference.
        /// </summary>
        public byte ACLineStatus;
        /// <summary>
        /// IsSystemPowerStatus compares this value as a number rather than testing single bits.
        /// </summary>
        public byte BatteryFlag;
        public byte BatteryLifePercent;
        public byte Reserved1;
        public uint BatteryLifeTime;
        public uint BatteryFullLifeTime;
    }

    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// 電源状態
    /// </summary>
    //--------------------------------------------------------------------------------------------
    public enum POWER_TYPE
    {
        /// <summary>
        /// This is the result type of IsSystemPowerStatus, which is the only method here that
        /// returns a value other than bool.
        /// </summary>
        POWER,              //  電源
        BATTERY,            //  バッテリー
        /// <summary>
        /// This is returned when the native call fails, or when the AC line is not online and the
        /// battery flag is outside 0x01 to 0x08.
        /// </summary>
        NOT_DETECT          //  未検出
    };


    //============================================================================================
    //
    //  定数群
    //
    //============================================================================================

    //--------------------------------------------------------------------------------------------
    //  電源状態取得で使用する定数群
    //--------------------------------------------------------------------------------------------
    private const byte AC_LINE_OFFLINE = 0x00;           //  AC電源はオフライン
    /// <summary>
    /// This is the only line status that IsSystemPowerStatus tests. Offline, backup and unknown all
    /// fall through to the battery-flag test.
    /// </summary>
    private const byte AC_LINE_ONLINE = 0x01;            //  ライン状態はオンライン
    private const byte AC_LINE_BACKUP_POWER = 0x02;      //  ライン状態はバックアップ電源
    private const byte AC_LINE_UNKNOWN = 0xFF;           //  ライン状態は不明
    /// <summary>
    /// These battery values are bit flags that can appear combined. The power check treats 0x01 to
    /// 0x08 as a numeric range, so 0x80 and 0xFF land outside it.
    /// </summary>
    private const byte BATTERY_FLAG_HIGH = 0x01;         //  電力が高い状態
    private const byte BATTERY_FLAG_LOW = 0x02;          //  電力が低い状態
    private const byte BATTERY_FLAG_CRITICAL = 0x04;     //  電力が危険な状態
    private const byte BATTERY_FLAG_CHARGING = 0x08;     //  充電中
    private const byte BATTERY_FLAG_NO_BATTERY = 0x80;   //  電源がない
    private const byte BATTERY_FLAG_UNKNOWN = 0xFF;      //  状態が不明


    //--------------------------------------------------------------------------------------------
    //  システム時刻設定の外部DLLインポート
    //--------------------------------------------------------------------------------------------
    [DllImport("Kernel32.dll", SetLastError = false)]
    private static extern uint SetSystemTime(ref SYSTEMTIME lpSystemTime);


    //--------------------------------------------------------------------------------------------
    //  電源状態取得の外部DLLインポート
    //--------------------------------------------------------------------------------------------
    [DllImport("Kernel32.dll", SetLastError = false)]
    private static extern bool GetSystemPowerStatus(ref SYSTEM_POWER_STATUS sps);



    //============================================================================================
    //
    //  コンストラクタ
    //
    //============================================================================================

    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// 初期化処理
    /// </summary>
    //--------------------------------------------------------------------------------------------
    public CUtility()
    {
    }


    //============================================================================================
    //
    //  メソッド
    //
    //============================================================================================


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// モジュールパスを取得する
    /// </summary>
    /// <param name="strModulePathOut"> モジュールパス取得用変数(終端に\は付かない) </param>
    /// <param name="bAddFileNameIn">   モジュールパスにファイル名を含めるか </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool GetModulePath(ref string strModulePathOut, bool bAddFileNameIn)
    {
        // Every false return below leaves the output empty: either it is cleared directly, or
        // GetDirPath clears it on its own failure.
        strModulePathOut = String.Empty;

        //  モジュールパス取得
        if ((strModulePathOut = Environment.GetCommandLineArgs()[0]) == String.Empty)
            return false;

        //  ファイル名が欲しいか
        if (bAddFileNameIn)
        {
            //  ファイル存在チェック
            if (!IsExistFile(strModulePathOut))
            {
                strModulePathOut = String.Empty;
                return false;
            }
        }
        else
        {
            //  ディレクトリパス取得
            if (!GetDirPath(ref strModulePathOut, strModulePathOut))
                return false;

            //  ディレクトリ存在チェック
            if (!IsExistDir(strModulePathOut))
            {
                strModulePathOut = String.Empty;
                return false;
            }
        }

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// モジュールパスを取得する(デフォルトでファイル名を含まない)
    /// </summary>
    /// <param name="strModulePathOut"> モジュールパス取得用変数(終端に\は付かない) </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool GetModulePath(ref string strModulePathOut)
    {
        // Passes false, so callers of this overload get the directory only.
        return GetModulePath(ref strModulePathOut, false);
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ディレクトリパスを取得する
    /// </summary>
    /// <param name="strDirPathOut">    ディレクトリパス取得用変数(終端に\は付かない) </param>
    /// <param name="strPathIn">        取得元のパス</param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool GetDirPath(ref string strDirPathOut, string strPathIn)
    {
        int nIndex = 0;

        // The output is cleared first, so it is empty on every false return except one: the last
        // check, which fails only when the output is already empty.
        strDirPathOut = String.Empty;

        //  引数チェック
        if (strPathIn == String.Empty)
            return false;

        //  バックスラッシュが最後に付いていたら消しておく
        if (strPathIn.EndsWith(@"\"))
            strPathIn = strPathIn.TrimEnd(new char[] { '\\' });

        //  "\"位置取得
        if ((nIndex = strPathIn.LastIndexOf('\\')) < 0)
            return false;

        //  ディレクトリパス取得
        strDirPathOut = strPathIn.Substring(0, nIndex);

        //  チェック
        if (strDirPathOut == String.Empty)
            return false;

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ファイル名を取得する     
    /// </summary>
    /// <param name="strFileNameOut">   ファイル名取得用変数 </param>
    /// <param name="strFilePathIn">    ファイルのフルパス </param>
    /// <param name="bRemoveExtIn">     拡張子を取り除くか </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool GetFileName(ref string strFileNameOut, string strFilePathIn, bool bRemoveExtIn)
    {
        // GetFileName takes everything after the last backslash, then optionally cuts the
        // extension.
        int nStart = 0;
        int nLength = 0;

        strFileNameOut = String.Empty;

        //  引数チェック
        if (strFilePathIn == String.Empty)
            return false;

        //  "\"位置取得
        if ((nStart = strFilePathIn.LastIndexOf('\\')) < 0)
            return false;

        //  再始点の取得
        nStart++;

        //  長さを取得
        nLength = strFilePathIn.Length - nStart;

        //  ファイル名の取得
        strFileNameOut = strFilePathIn.Substring(nStart, nLength);

        //  拡張子除去が必要か
        if (bRemoveExtIn)
        {
            //  "."位置取得
            if ((nStart = strFileNameOut.LastIndexOf('.')) >= 0)
            {
                //  拡張子除去
                strFileNameOut = strFileNameOut.Substring(0, nStart);
            }
        }

        //  チェック
        if (strFileNameOut == String.Empty)
            return false;

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ファイル名を取得する(拡張子を含む)
    /// </summary>
    /// <param name="strFileNameOut">   ファイル名取得用変数 </param>
    /// <param name="strFilePathIn">    ファイルのフルパス </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool GetFileName(ref string strFileNameOut, string strFilePathIn)
    {
        // Passes false, so the extension is kept.
        return GetFileName(ref strFileNameOut, strFilePathIn, false);
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ファイルの拡張子を取得する
    /// </summary>
    /// <param name="strExtOut">    ファイル拡張子取得用変数 </param>
    /// <param name="strFileNameIn">ファイル名 </param>
    /// <param name="bAddPeriodIn"> ピリオドを含めるか </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool GetFileExt(ref string strExtOut, string strFileNameIn, bool bAddPeriodIn)
    {
        int nStart = 0;
        int nLength = 0;

        // GetFileExt reduces the input to a bare file name before looking for the last dot.
        strExtOut = String.Empty;

        //  引数チェック
        if (strFileNameIn == String.Empty)
            return false;

        //  ファイル名にディレクトリパスが付いていたら取る
        if ((strFileNameIn.Contains(@"\")))
            if (!GetFileName(ref strFileNameIn, strFileNameIn, false))
                return false;

        //  "."位置取得
        if ((nStart = strFileNameIn.LastIndexOf('.')) < 0)
            return false;

        //  ピリオド除去が必要か
        if (!bAddPeriodIn)
            nStart++;


        //  長さを取得
        nLength = strFileNameIn.Length - nStart;

        //  ファイル名の取得
        strExtOut = strFileNameIn.Substring(nStart, nLength);

        //  チェック
        if (strExtOut == String.Empty)
            return false;

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ファイルの拡張子を取得する(拡張子を含む)
    /// </summary>
    /// <param name="strExtOut">    ファイル拡張子取得用変数 </param>
    /// <param name="strFileNameIn">ファイル名 </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool GetFileExt(ref string strExtOut, string strFileNameIn)
    {
        // Passes false, so this overload returns the extension without its leading period.
        return GetFileExt(ref strExtOut, strFileNameIn, false);
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ドライブ文字列チェックを行う
    /// </summary>
    /// <param name="strDriveIn"> ドライブ文字列 </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool IsDrive(string strDriveIn)
    {
        // IsDrive accepts C: or C:\ but nothing longer, and compares them with the machine's
        // current logical drives.
        string[]    astrLogicalDrives;
        string      strDrive;
        bool        bMatch = false;


        //  引数チェック
        if (strDriveIn == String.Empty)
            return false;

        //  バックスラッシュが最後に付いていたら消しておく
        if (strDriveIn.EndsWith(@"\"))
            strDriveIn = strDriveIn.TrimEnd(new char[] { '\\' });

        //  ディレイブに\は含まれないはず
        if (strDriveIn.Contains(@"\"))
            return false;

        //  ドライブ列挙
        if ((astrLogicalDrives = Directory.GetLogicalDrives()).Length <= 0)
            return false;

        //  string配列検索
        foreach (string tmp in astrLogicalDrives)
        {
            strDrive = tmp;

            //  バックスラッシュが最後に付いていたら消しておく
            if (strDrive.EndsWith(@"\"))
                strDrive = strDrive.TrimEnd(new char[] { '\\' });

            //  比較
            if (String.Compare(strDrive, strDriveIn, true) == 0)
            {
                bMatch = true;
                break;
            }
        }

        // This is false when no logical drive matches.
        return bMatch;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ディレクトリが存在するかどうか
    /// </summary>
    /// <param name="strDirPathIn"> チェックするディレクトリパス </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool IsExistDir(string strDirPathIn)
    {
        //引数チェック
        if (strDirPathIn == String.Empty)
            return false;

        // Directory.Exists is false for a path that names a file, so this cannot confirm a file.
        if (!Directory.Exists(strDirPathIn))
            return false;

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ファイルが存在するかどうか
    /// </summary>
    /// <param name="strFilePathIn"> チェックするディレクトリパスを含んだファイル名 </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool IsExistFile(string strFilePathIn)
    {
        //引数チェック
        if (strFilePathIn == String.Empty)
            return false;

        // File.Exists is false for a path that names a directory.
        if (!File.Exists(strFilePathIn))
            return false;

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ファイルのサイズを取得する(UInt型:常用関数です)
    /// </summary>
    /// <param name="unFileSizeByteOut">    byte単位 </param>
    /// <param name="strFilePathIn">        ファイルのフルパス </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool GetFileSize(ref uint unFileSizeByteOut, string strFilePathIn)
    {
        long lFileSizeByte = 0;

        // The output is 0 on every false return.
        unFileSizeByteOut = 0;

        //  ファイルサイズ取得
        if (!GetFileSize(ref lFileSizeByte, strFilePathIn))
            return false;

        //  範囲チェック
        if (lFileSizeByte > UInt32.MaxValue)
            return false;

        //  キャスト
        unFileSizeByteOut = (uint)lFileSizeByte;

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ファイルのサイズを取得する(オーバーロード:メソッドを使用するユーザーが選択すること)
    /// </summary>
    /// <param name="lFileSizeByteOut"> byte単位 </param>
    /// <param name="strFilePathIn">    ファイルのフルパス </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool GetFileSize(ref long lFileSizeByteOut, string strFilePathIn)
    {
        // The size is set only when the file exists, and it stays 0 otherwise.
        lFileSizeByteOut = 0;

        //  ファイル存在チェック
        if (!IsExistFile(strFilePathIn))
            return false;

        //  FileInfoのインスタンスを生成
        FileInfo pFileInfo;
        if ((pFileInfo = new FileInfo(strFilePathIn)) == null)
            return false;

        //  Lengthプロパティにファイルサイズが格納される
        lFileSizeByteOut = pFileInfo.Length;

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// 指定ディレクトリのサイズを取得する(サブディレクトリのサイズも含む)
    /// </summary>
    /// <param name="lDirSizeByteOut">  byte単位 </param>
    /// <param name="strDirPathIn">     ディレクトリのフルパス </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool GetDirSize(ref long lDirSizeByteOut, string strDirPathIn)
    {
        // lDirSizeTemp collects this directory's total. lDirSizeSub receives each subdirectory's
        // total in turn.
        long lDirSizeTemp = 0;
        long lDirSizeSub = 0;

        // The output is zeroed at every entry, so the shared lDirSizeSub variable carries nothing
        // over between subdirectories.
        lDirSizeByteOut = 0;

        //  ディレクトリ存在チェック
        if (!IsExistDir(strDirPathIn))
            return false;

        // Any exception, such as an unreadable subfolder at any depth, discards the whole sum. The
        // method then returns false with the output left at 0.
        try
        {
            //DirectoryInfoのインスタンスを生成
            DirectoryInfo pDirInfoTop;
            if ((pDirInfoTop = new DirectoryInfo(strDirPathIn)) == null)
                return false;

            //  ディレクトリトップ以下のファイルのファイルサイズをすべて足す
            foreach (FileInfo file in pDirInfoTop.GetFiles())
                lDirSizeTemp += file.Length;

            //  ディレクトリトップ以下のサブディレクトリのファイルサイズをすべて足す
            foreach (DirectoryInfo dir in pDirInfoTop.GetDirectories())
            {
                //  再帰的に自分を呼び出す
                if (!GetDirSize(ref lDirSizeSub, dir.FullName))
                    return false;

                // For example, 100 bytes of files here plus subfolders of 40 and 60 bytes gives
                // 200.
                lDirSizeTemp += lDirSizeSub;
            }
        }
        catch (Exception)
        {
            return false;
        }

        //  代入
        lDirSizeByteOut = lDirSizeTemp;

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ファイルのバージョン情報を取得する
    /// </summary>
    /// <param name="pFileInfoOut"> バージョン情報オブジェクト </param>
    /// <param name="strFilePathIn">ファイルのフルパス </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool GetFileVersion(ref FileVersionInfo pFileInfoOut, string strFilePathIn)
    {
        // If the file is missing, the ref output is left as the caller passed it.
        if (!IsExistFile(strFilePathIn))
            return false;

        //  FileVersionInfoのインスタンスを生成
        if ((pFileInfoOut = FileVersionInfo.GetVersionInfo(strFilePathIn)).FileName == String.Empty)
            return false;

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ファイルが読み取り専用かどうかを取得する
    /// </summary>
    /// <param name="bReadOnly">    読み取り専用かどうかのフラグ用変数 </param>
    /// <param name="strFilePathIn">ファイルのフルパス </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool IsReadOnly(ref bool bReadOnly, string strFilePathIn)
    {
        //  ファイル存在チェック
        if (!IsExistFile(strFilePathIn))
            return false;

        //  FileInfoのインスタンスを生成
        FileInfo pFileInfo;
        // On any false return the bReadOnly flag is left as the caller passed it.
        if ((pFileInfo = new FileInfo(strFilePathIn)) == null)
            return false;

        // This reflects the read-only attribute only, not the current user's access rights.
        bReadOnly = pFileInfo.IsReadOnly;

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ディレクトリを作成する
    /// </summary>
    /// <param name="strDirPathIn"> 作成するディレクトリフルパス </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool CreateDir(string strDirPathIn)
    {
        //  引数チェック
        if (strDirPathIn == String.Empty)
            return false;

        //  ディレクトリ存在チェック
        if (IsExistDir(strDirPathIn))
            return true;

        //  ディレクトリ作成
        try
        {
            // CreateDirectory also creates missing parents. For example, C:\a\b\c is built even
            // when only C:\a exists.
            if (Directory.CreateDirectory(strDirPathIn).Name == String.Empty)
                return false;
        }
        catch (Exception)
        {
            // Errors such as invalid characters or denied access become a false return.
            return false;
        }

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// 指定したディレクトリ以下のすべてを削除する
    /// </summary>
    /// <param name="strDirPathIn">     ディレクトリ名 </param>
    /// <param name="bDelOnlyFileIn">   ディレクトリは残してファイルだけ削除する </param>
    /// <param name="bLeaveTopDirIn">   再帰時に最上位のディレクトリを残す(呼び出し元には含まれない) </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool DeleteDirAll(string strDirPathIn, Boolean bDelOnlyFileIn, Boolean bLeaveTopDirIn)
    {
        // This receives the program directory, which becomes the boundary that deletion may not
        // cross.
        string strModulePath = "";

        //  存在チェック
        if (!IsExistDir(strDirPathIn))
            return false;

        //モジュールパス取得
        if (!GetModulePath(ref strModulePath, false))
            return false;

        //小文字に変換して大丈夫かチェックする
        strDirPathIn = Path.GetFullPath(strDirPathIn).ToLower();
        // Both full paths are lower-cased so the test below ignores case. Deletion is refused
        // unless the target lies inside the program's directory. Example: with the program in
        // c:\app, c:\app\tmp passes, and c:\app, c:\app2 and d:\tmp are refused.
        strModulePath = Path.GetFullPath(strModulePath).TrimEnd(Path.DirectorySeparatorChar).ToLower() + Path.DirectorySeparatorChar;

        //  モジュールパスの中かチェック
        if (!strDirPathIn.StartsWith(strModulePath))
            return false;
        
        //  ディレクトリを丸削除する
        try
        {
            //DirectoryInfoのインスタンスを生成
            DirectoryInfo pDirInfoTop;
            if ((pDirInfoTop = new DirectoryInfo(strDirPathIn)) == null)
                return false;

            //  ディレクトリトップ以下のファイルをすべて削除
            foreach (FileInfo file in pDirInfoTop.GetFiles())
            {
                //  Read-Only属性を持っていたら削除できないので Return
                if (file.IsReadOnly)
                    return false;

                // Files are removed one at a time. A read-only file found later stops the run, and
                // the files already deleted stay deleted.
                file.Delete();
            }
                
            //  ディレクトリトップ以下のサブディレクトリのファイルをすべて削除
            foreach (DirectoryInfo dir in pDirInfoTop.GetDirectories())
            {
                //  再帰的に自分を呼び出す
                if (!DeleteDirAll(dir.FullName, bDelOnlyFileIn, false))
                    return false;
            }

            //  引数チェック
            if (!bLeaveTopDirIn && !bDelOnlyFileIn)
                pDirInfoTop.Delete();       //  このディレクトリ自身を削除
        }
        catch (Exception)
        {
            // Any exception stops the deletion partway, and whatever was already removed stays
            // removed.
            return false;
        }

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// 指定したディレクトリ以下のすべてを削除する(トップディレクトリ削除型)
    /// </summary>
    /// <param name="strDirPathIn">     ディレクトリ名 </param>
    /// <param name="bDelOnlyFileIn">   ディレクトリは残してファイルだけ削除する </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool DeleteDirAll(string strDirPathIn, Boolean bDelOnlyFileIn)
    {
        // Removes the whole tree, including the top directory, unless files-only mode is asked
        // for.
        return DeleteDirAll(strDirPathIn, bDelOnlyFileIn, false);
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// 指定したディレクトリ以下のすべてを削除する(トップディレクトリ削除型、ファイル削除)
    /// </summary>
    /// <param name="strDirPathIn">     ディレクトリ名 </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool DeleteDirAll(string strDirPathIn)
    {
        // Removes the whole tree, including the top directory.
        return DeleteDirAll(strDirPathIn, false, false);
    }
    

    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ファイルを削除する
    /// </summary>
    /// <param name="strFilePathIn">  削除するファイルのフルパス </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------            
    public static bool DeleteFileAt(string strFilePathIn)
    {
        //  存在チェック
        if (!IsExistFile(strFilePathIn))
            return false;

        try
        {
            //FileInfoのインスタンスを生成
            FileInfo pFileInfo;
            if ((pFileInfo = new FileInfo(strFilePathIn)) == null)
                return false;

            //  Read-Only属性を持っていたら削除できないので Return
            if (pFileInfo.IsReadOnly)
                return false;

            //  ファイル削除
            pFileInfo.Delete();
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ファイルコピー
    /// </summary>
    /// <param name="strFilePathOrgIn"> コピー元のファイルパス </param>
    /// <param name="strFilePathNewIn"> コピー先のファイルパス </param>
    /// <param name="bOverWriteIn">     コピー先ファイルが存在した場合上書きするか </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool CopyFile(string strFilePathOrgIn, string strFilePathNewIn, bool bOverWriteIn)
    {
        //  存在チェック
        if (!IsExistFile(strFilePathOrgIn))
            return false;

        //  存在チェック
        if (!bOverWriteIn)
            if (IsExistFile(strFilePathNewIn))
                return false;

        //  ファイルコピー
        try
        {
            // The overwrite flag is passed on as well, so an existing destination is replaced only
            // when it is true.
            File.Copy(strFilePathOrgIn, strFilePathNewIn, bOverWriteIn);
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ファイル移動
    /// </summary>
    /// <param name="strFilePathOrgIn"> 移動元のファイルパス </param>
    /// <param name="strFilePathNewIn"> 移動先のファイルパス </param>
    /// <param name="bOverWriteIn">     移動先ファイルが存在した場合上書きするか </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool MoveFile(string strFilePathOrgIn, string strFilePathNewIn, bool bOverWriteIn)
    {
        //  存在チェック
        if (!IsExistFile(strFilePathOrgIn))
            return false;

        //  存在チェック
        if (!bOverWriteIn)
        {
            // Without overwrite, an existing destination is left alone and the move is refused.
            if (IsExistFile(strFilePathNewIn))
                return false;
        }
        else
        {
            //  存在していたらファイル削除
            if (IsExistFile(strFilePathNewIn))
                if (!DeleteFileAt(strFilePathNewIn))
                    return false;
        }

        //  ファイル移動
        try
        {
            // If the move fails after that deletion, the old destination file is already gone and
            // the source remains in place.
            File.Move(strFilePathOrgIn, strFilePathNewIn);
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ファイル移動(上書きオプションなし)
    /// </summary>
    /// <param name="strFilePathOrgIn"> 移動元のファイルパス </param>
    /// <param name="strFilePathNewIn"> 移動先のファイルパス </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool MoveFile(string strFilePathOrgIn, string strFilePathNewIn)
    {
        // Passes false, so an existing destination stops the move.
        return MoveFile(strFilePathOrgIn, strFilePathNewIn, false);
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ディレクトリとその子孫をコピーする
    /// </summary>
    /// <param name="strDirPathOrgIn">  コピー元のディレクトリのフルパス </param>
    /// <param name="strDirPathNewIn">  コピー先のディレクトリのフルパス </param>
    /// <param name="bOverWriteIn">     コピー先ファイルが存在した場合上書きするか </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool CopyDir(string strDirPathOrgIn, string strDirPathNewIn, bool bOverWriteIn)
    {
        // CopyDir creates the destination, copies the files, then recurses into each subdirectory.
        string      strFileDstPath = "";    //  コピー先のファイルパス
        string      strDirDstPath = "";     //  コピー先のディレクトリパス

        //  存在チェック
        if (!IsExistDir(strDirPathOrgIn))
            return false;

        //  ディレクトリ作成
        if (!CreateDir(strDirPathNewIn))
            return false;

        //  ディレクトリパスが\で終わってなかったら付加する
        if (!strDirPathNewIn.EndsWith(@"\"))
            strDirPathNewIn += @"\";

        try
        {
            //DirectoryInfoのインスタンスを生成
            DirectoryInfo pDirInfoTop;
            if ((pDirInfoTop = new DirectoryInfo(strDirPathOrgIn)) == null)
                return false;

            //  ディレクトリトップ以下のファイルをコピー
            foreach (FileInfo file in pDirInfoTop.GetFiles())
            {
                // Only the file name is carried over, so the relative layout is kept at every
                // level.
                strFileDstPath = strDirPathNewIn + file.Name;

                // A failing file stops the copy, and files already copied stay at the destination.
                if (!CopyFile(file.FullName, strFileDstPath, bOverWriteIn))
                    return false;
            }

            //  ディレクトリトップ以下のサブディレクトリをすべてコピー
            foreach (DirectoryInfo dir in pDirInfoTop.GetDirectories())
            {
                // The recursive call creates this subdirectory before filling it.
                strDirDstPath = strDirPathNewIn + dir.Name;

                //  再帰的に自分を呼び出す
                if (!CopyDir(dir.FullName, strDirDstPath, bOverWriteIn))
                    return false;
            }
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ディレクトリとその子孫をコピーする(上書きコピー: No)
    /// </summary>
    /// <param name="strDirPathOrgIn">  コピー元のディレクトリのフルパス </param>
    /// <param name="strDirPathNewIn">  コピー先のディレクトリのフルパス </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool CopyDir(string strDirPathOrgIn, string strDirPathNewIn)
    {
        // Passes false, so any file that already exists at the destination stops the copy.
        return CopyDir(strDirPathOrgIn, strDirPathNewIn, false);
    }
    

    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ディレクトリとその子孫を移動する
    /// </summary>
    /// <param name="strDirPathOrgIn">  移動元のディレクトリのフルパス </param>
    /// <param name="strDirPathNewIn">  移動先のディレクトリのフルパス </param>
    /// <param name="bOverWriteIn">     移動先ファイルが存在した場合上書きするか </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool MoveDir(string strDirPathOrgIn, string strDirPathNewIn, bool bOverWriteIn)
    {
        // MoveDir moves the files and subdirectories one by one, then removes the emptied source
        // directory.
        string      strFileDstPath = "";    //  移動先のファイルパス
        string      strDirDstPath = "";     //  移動先のディレクトリパス
        
        //  存在チェック
        if (!IsExistDir(strDirPathOrgIn))
            return false;

        //  ディレクトリ作成
        if (!CreateDir(strDirPathNewIn))
            return false;

        //  ディレクトリパスが\で終わってなかったら付加する
        if (!strDirPathNewIn.EndsWith(@"\"))
            strDirPathNewIn += @"\";
        
        try
        {
            //DirectoryInfoのインスタンスを生成
            DirectoryInfo pDirInfoTop;
            if ((pDirInfoTop = new DirectoryInfo(strDirPathOrgIn)) == null)
                return false;

            //  ディレクトリトップ以下のファイルを移動
            foreach (FileInfo file in pDirInfoTop.GetFiles())
            {
                strFileDstPath = strDirPathNewIn + file.Name;
                
                // Each file goes through MoveFile, which deletes an existing destination first
                // when overwriting is on.
                if (!MoveFile(file.FullName, strFileDstPath, bOverWriteIn))
                    return false;
            }

            //  ディレクトリトップ以下のサブディレクトリをすべて移動
            foreach (DirectoryInfo dir in pDirInfoTop.GetDirectories())
            {
                // Each subdirectory is moved by recursion, which also removes that subdirectory
                // once it is empty, so the source is empty before its own delete.
                strDirDstPath = strDirPathNewIn + dir.Name;

                //  再帰的に自分を呼び出す
                if (!MoveDir(dir.FullName, strDirDstPath, bOverWriteIn))
                    return false;
            }

            //  ディレクトリ削除
            Directory.Delete(strDirPathOrgIn);  
        }
        catch (Exception)
        {
            // This is also reached if the final non-recursive delete of the source throws. By then
            // every file may already have been moved.
            return false;
        }

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// ディレクトリとその子孫を移動する(上書き移動: No)
    /// </summary>
    /// <param name="strDirPathOrgIn">  移動元のディレクトリのフルパス </param>
    /// <param name="strDirPathNewIn">  移動先のディレクトリのフルパス </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool MoveDir(string strDirPathOrgIn, string strDirPathNewIn)
    {
        // Passes false, so a file that already exists at the destination stops the move.
        return MoveDir(strDirPathOrgIn, strDirPathNewIn, false);
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// 文字列を指定する区切りで区切り、配列に格納する
    /// </summary>
    /// <param name="pAryStrDstOut">    格納先 </param>
    /// <param name="strSrcIn">         格納前の文字列 </param>
    /// <param name="strDelimIn">       区切る文字列 </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool ExtractString(ref string[] pAryStrDstOut, string strSrcIn, string strDelimIn)
    {
        // lstStr gathers the non-empty pieces before they are copied into the caller's array.
        List<string>    lstStr = new List<string>();
        string          strTmp = "";
        int             nIndex = 0;         //  一時変数

        // Both the source and the delimiter must be non-empty; otherwise the output array is not
        // touched.
        if (strSrcIn == String.Empty || strDelimIn == String.Empty)
            return false;

        // A null array passed in is replaced so that the resizes below have something to work on.
        if (pAryStrDstOut == null)
            pAryStrDstOut = new string[] { };

        // Any previous contents are discarded, so the array ends up holding only this call's
        // pieces.
        if (pAryStrDstOut.Length > 0)
            Array.Resize(ref pAryStrDstOut, 0);

        //  区切り文字を探す
        if ((nIndex = strSrcIn.IndexOf(strDelimIn)) >= 0)
        {
            // Trace with a,,b, and the delimiter ",". The loop adds a, skips the empty piece
            // between the two commas, then adds b. The empty text after the last comma is not
            // added, so the result is {a, b}.
            do
            {
                // This is the piece before the delimiter, which may be empty when delimiters are
                // adjacent.
                strTmp = strSrcIn.Substring(0, nIndex);

                // This keeps the delimiter and what follows it, so the next step can cut the
                // delimiter off the front.
                strSrcIn = strSrcIn.Substring(nIndex);

                //  区切り文字は要らない
                if (strSrcIn.Length >= strDelimIn.Length)
                    strSrcIn = strSrcIn.Substring(strDelimIn.Length);

                //  格納
                if (strTmp != String.Empty)
                    lstStr.Add(strTmp);
            }
            while ((nIndex = strSrcIn.IndexOf(strDelimIn)) >= 0);

            // Text after the last delimiter is kept if it is non-empty; for example, a,b gives {a,
            // b}.
            if (strSrcIn != String.Empty)
                lstStr.Add(strSrcIn);
        }
        else
            lstStr.Add(strSrcIn);

        //  返します
        Array.Resize(ref pAryStrDstOut, lstStr.Count);
        // The array has already been sized to the piece count, so CopyTo fills it exactly.
        lstStr.CopyTo(pAryStrDstOut);

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// RGB形式の文字列をColor型に変換する
    /// </summary>
    /// <param name="colorOut">     取得する色(Color型) </param>
    /// <param name="strRGBIn">     それを表す文字列 </param>
    /// <param name="strDelimIn">   区切る文字(分かり辛いかも)</param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool ConvStrToRGB(ref Color colorOut, string strRGBIn, string strDelimIn)
    {
        // aTmp receives the split pieces. On every false return the output colour stays at the
        // opaque black set below.
        string[]    aTmp= new string[] { };
        int         R = 0;      //  一時変数
        int         G = 0;
        int         B = 0;

        //  黒を初期カラーにする
        colorOut = Color.FromArgb(0xFF, 0x00, 0x00, 0x00);

        //  区切る
        if (!ExtractString(ref aTmp, strRGBIn, strDelimIn))
            return false;

        //  要素数が3じゃないとおかしい
        if (aTmp.Length != 3)
            return false;

        //  一時変数にint型に変換して代入
        if (!int.TryParse(aTmp[0], out R) || !int.TryParse(aTmp[1], out G) || !int.TryParse(aTmp[2], out B))
            return false;

        //  0～255の範囲内か
        if (R > 0xFF || R < 0x00 || G > 0xFF || G < 0x00 || B > 0xFF || B < 0x00)
            return false;

        //  Color型に代入
        colorOut = Color.FromArgb(R, G, B);

        // For example, 255,128,0 becomes an opaque colour with those channels, because the
        // three-argument FromArgb sets alpha to 255.
        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// Color型変数をそれを表す文字列に変換する
    /// </summary>
    /// <param name="strRGBOut">    取得する文字列 </param>
    /// <param name="colorIn">      それを表すColor型 </param>
    /// <param name="strDelimIn">   区切る文字(分かり辛いかも)</param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool ConvRGBToStr(ref string strRGBOut, Color colorIn, string strDelimIn)
    {
        // The output is empty when the delimiter is empty.
        strRGBOut = string.Empty;

        //  引数チェック
        if (strDelimIn == String.Empty)
            return false;

        //  R,G,Bの値を文字列化して代入する
        strRGBOut = colorIn.R.ToString() + strDelimIn + colorIn.G.ToString() + strDelimIn + colorIn.B.ToString();

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// 指定した範囲内のRandom Numを取り出す(double指定:意味不明)
    /// </summary>
    /// <param name="dblDataOut">   取得データ </param>
    /// <param name="dblMinIn">     取得下限値 </param>
    /// <param name="dblMaxIn">     取得上限値 </param>
    /// <param name="nSeedIn">      シード値 </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool GetRandomData(ref double dblDataOut, double dblMinIn, double dblMaxIn, int nSeedIn)
    {
        // A new generator is seeded on every call, so the same seed and range always give the same
        // number.
        Random  cRand = new Random(nSeedIn);

        //  値チェック
        if (dblMinIn >= dblMaxIn)
            return false;

        // NextDouble is in [0,1), so the result runs from the minimum up to, not including, the
        // maximum. Example: min 0, max 10 gives a result in [0,10), and the int overload 0..9.
        dblDataOut = dblMinIn + (dblMaxIn - dblMinIn) * cRand.NextDouble();

        // Returns true with the scaled value in the output.
        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// 指定した範囲内のRandom Numを取り出す(int指定:常用関数です)
    /// </summary>
    /// <param name="nDataOut">     取得データ </param>
    /// <param name="nMinIn">       取得下限値 </param>
    /// <param name="nMaxIn">       取得上限値 </param>
    /// <param name="nSeedIn">      シード値 </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool GetRandomData(ref int nDataOut, int nMinIn, int nMaxIn, int nSeedIn)
    {
        // The double overload supplies a value in [min, max), and the cast keeps the integer part.
        // For example, min 1 and max 7 give 1 to 6, like a die.
        double  dblTmp = 0.0;

        //  デクリメント後のRandom Numを取得
        if (!GetRandomData(ref dblTmp, nMinIn, nMaxIn, nSeedIn))
            return false;

        //  int型にキャスト
        nDataOut = (int)dblTmp;

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// 指定した範囲内の値かをチェックする
    /// </summary>
    /// <param name="dblCheckDataInOut">    チェックデータ </param>
    /// <param name="dblMinIn">             チェック下限値 </param>
    /// <param name="dblMaxIn">             チェック上限値 </param>
    /// <param name="bAutoCrrectIn">        範囲外だった場合自動で修正するか</param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool CheckNumValue(ref double dblCheckDataInOut, double dblMinIn, double dblMaxIn, bool bAutoCrrectIn)
    {
        // Equal bounds are refused, as is a minimum above the maximum.
        if (dblMinIn >= dblMaxIn)
            return false;

        //  下限値以下だったら
        if (dblCheckDataInOut < dblMinIn)
            if (bAutoCrrectIn)
                dblCheckDataInOut = dblMinIn;
            else
                return false;
        else if (dblCheckDataInOut > dblMaxIn)      //  上限値以上だったら
            if (bAutoCrrectIn)
                dblCheckDataInOut = dblMaxIn;
            else
                return false;
        
        // The bounds count as in range. For example, with 0 to 10, 10 passes, while 12 becomes 10
        // with correction or returns false without it.
        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// 指定した範囲内の値かをチェックする(オーバーロード:メソッドを使用するユーザーが選択すること)
    /// </summary>
    /// <param name="nCheckDataInOut">  チェックデータ </param>
    /// <param name="nMinIn">           チェック下限値 </param>
    /// <param name="nMaxIn">           チェック上限値 </param>
    /// <param name="bAutoCorrectIn">   範囲外だった場合自動で修正するか</param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool CheckNumValue(ref int nCheckDataInOut, int nMinIn, int nMaxIn, bool bAutoCorrectIn)
    {
        // The int is widened to double and back, which is exact for every int, so only the
        // clamping changes the value.
        double dblTmp = 0.0;

        dblTmp = nCheckDataInOut;

        if (!CheckNumValue(ref dblTmp, nMinIn, nMaxIn, bAutoCorrectIn))
            return false;

        // The converted value is written back only when the check succeeds.
        nCheckDataInOut = (int)dblTmp;


        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// 2点間の距離を求める
    /// </summary>
    /// <param name="dblDistanceOut">   求める距離 </param>
    /// <param name="pt1In">            2点の一方 </param>
    /// <param name="pt2In">            2点の一方 </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool CalcDistance(ref double dblDistanceOut, D3POINT pt1In, D3POINT pt2In)
    {
        // This is the straight-line distance over x, y and z. For example, (0,0,0) and (1,2,2) are
        // 3 apart.
        dblDistanceOut = Math.Sqrt(Math.Pow(pt1In.x - pt2In.x, 2) +
                                   Math.Pow(pt1In.y - pt2In.y, 2) +
                                   Math.Pow(pt1In.z - pt2In.z, 2));

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// 2点間の距離を求める(オーバーロード:メソッドを使用するユーザーが選択すること)
    /// </summary>
    /// <param name="dblDistanceOut">   求める距離 </param>
    /// <param name="pt1In">            2点の一方 </param>
    /// <param name="pt2In">            2点の一方 </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool CalcDistance(ref double dblDistanceOut, DPOINT pt1In, DPOINT pt2In)
    {
        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// 指定した座標が四角形の内部かを調査する(境界線を含む)
    /// </summary>
    /// <param name="rc">   四角形 </param>
    /// <param name="pt">   調べたい座標 </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool ContainPt(Rectangle rc, Point pt)
    {
        // Rectangle.Contains leaves out the right and bottom edges, and widening by 1 takes them
        // in. For example, rc (0,0,10,10) then holds (10,10). rc is a struct copy, so the caller's
        // rectangle is unchanged.
        rc.Width += 1;
        rc.Height += 1;

        // 四角を含んでいたらture
        return rc.Contains(pt);
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// 指定した座標の線が四角形に含まれるかを調査する(境界線を含む)
    /// </summary>
    /// <param name="rc">   四角形 </param>
    /// <param name="pt1">  始点 </param>
    /// <param name="pt2">  終点 </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool ContainLine(Rectangle rc, Point pt1, Point pt2)
    {
        // 四角を含んでいたらture
        if (rc.Contains(pt1) | rc.Contains(pt2))
            return true;

        // ドラッグしている四角が直線に交差しているかどうか
        if (IsCross(pt1, pt2, new Point(rc.Left, rc.Top), new Point(rc.Right, rc.Top))) return true;
        // The line is tested against each of the four edges in turn, so a segment that passes
        // straight through the rectangle with both ends outside is still found.
        if (IsCross(pt1, pt2, new Point(rc.Right, rc.Top), new Point(rc.Right, rc.Bottom))) return true;
        if (IsCross(pt1, pt2, new Point(rc.Right, rc.Bottom), new Point(rc.Left, rc.Bottom))) return true;
        // This left edge closes the loop of four edges.
        if (IsCross(pt1, pt2, new Point(rc.Left, rc.Bottom), new Point(rc.Left, rc.Top))) return true;

        // This is reached only when neither end is inside and no edge is crossed.
        return false;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// 指定した2線分が交差しているかを調査する
    /// </summary>
    /// <param name="ptA1"> 線Aの始点 </param>
    /// <param name="ptA2"> 線Aの終点 </param>
    /// <param name="ptB1"> 線Bの始点 </param>
    /// <param name="ptB2"> 線Bの終点 </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool IsCross(Point ptA1, Point ptA2, Point ptB1, Point ptB2)
    {
        // Each value is a cross product giving the side on which one end of a segment lies
        // relative to the other segment's line. The long arithmetic keeps these products from
        // overflowing int. For A (0,0)-(10,10) and B (0,10)-(10,0), S0 is 100, S1 is -100, S2 is
        // -100 and S3 is 100.
        long S0 = ((long)ptA1.Y - ptA2.Y) * ((long)ptB1.X - ptA1.X) - ((long)ptA1.X - ptA2.X) * ((long)ptB1.Y - ptA1.Y);
        long S1 = ((long)ptA1.Y - ptA2.Y) * ((long)ptB2.X - ptA1.X) - ((long)ptA1.X - ptA2.X) * ((long)ptB2.Y - ptA1.Y);
        long S2 = ((long)ptB1.Y - ptB2.Y) * ((long)ptA1.X - ptB1.X) - ((long)ptB1.X - ptB2.X) * ((long)ptA1.Y - ptB1.Y);
        long S3 = ((long)ptB1.Y - ptB2.Y) * ((long)ptA2.X - ptB1.X) - ((long)ptB1.X - ptB2.X) * ((long)ptA2.Y - ptB1.Y);

        // On one line the segments cross only where their extents overlap.
        if (S0 == 0 && S1 == 0 && S2 == 0 && S3 == 0)
            return Math.Max(Math.Min(ptA1.X, ptA2.X), Math.Min(ptB1.X, ptB2.X)) <= Math.Min(Math.Max(ptA1.X, ptA2.X), Math.Max(ptB1.X, ptB2.X))
                && Math.Max(Math.Min(ptA1.Y, ptA2.Y), Math.Min(ptB1.Y, ptB2.Y)) <= Math.Min(Math.Max(ptA1.Y, ptA2.Y), Math.Max(ptB1.Y, ptB2.Y));

        // 互いの線分が相手の直線をまたいでいれば交差
        if (S0 * S1 <= 0 && S2 * S3 <= 0)
            return true;
        else
            return false;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// OpenFile Dialogの表示処理
    /// </summary>
    /// <param name="DlgRetOut">    Dialogで押されたボタン </param>
    /// <param name="strPathOut">   選択したファイルのパス </param>
    /// <param name="strFilterIn">  ファイルフィルター </param>
    /// <param name="strIniDirIn">  ダイアログ初期表示時のディレクトリフルパス </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool FileOpenDialog(ref DialogResult DlgRetOut, ref string strPathOut, string strFilterIn, string strIniDirIn)
    {
        // This is a Windows Forms dialog, so the call must come from a thread that can show modal
        // dialogs.
        OpenFileDialog dlg = new OpenFileDialog();

        //  引数チェック
        DlgRetOut = DialogResult.Cancel;
        // The outputs are preset, so a cancelled dialog leaves Cancel and an empty path.
        strPathOut = String.Empty;

        //  引数
        if (strFilterIn == String.Empty)
            strFilterIn = @"All File|*.*";

        // An empty or missing start directory falls back to the user's desktop.
        if (strIniDirIn == String.Empty || !IsExistDir(strIniDirIn))
            strIniDirIn = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

        //　ダイアログの情報設定
        dlg.Filter = strFilterIn;
        // The filter uses the Windows Forms form "label|pattern", for example All File|*.*.
        dlg.InitialDirectory = strIniDirIn;

        //  ダイアログ表示
        if ((DlgRetOut = dlg.ShowDialog()) == DialogResult.OK)
            strPathOut = dlg.FileName;

        dlg.Dispose();
        // Returns true even when the user cancels; callers must check DlgRetOut to learn the
        // outcome.
        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// OpenFile Dialogの表示処理(オーバーロード:メソッドを使用するユーザーが選択すること)
    /// </summary>
    /// <param name="DlgRetOut">    Dialogで押されたボタン </param>
    /// <param name="strPathOut">   選択したファイルのパス </param>
    /// <param name="strFilterIn">  ファイルフィルター </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool FileOpenDialog(ref DialogResult DlgRetOut, ref string strPathOut, string strFilterIn)
    {
        // An empty start directory selects the desktop.
        return FileOpenDialog(ref DlgRetOut, ref strPathOut, strFilterIn, String.Empty);
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// OpenFile Dialogの表示処理(オーバーロード:メソッドを使用するユーザーが選択すること)
    /// </summary>
    /// <param name="DlgRetOut">    Dialogで押されたボタン </param>
    /// <param name="strPathOut">   選択したファイルのパス </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool FileOpenDialog(ref DialogResult DlgRetOut, ref string strPathOut)
    {
        // Both defaults apply: all files, starting from the desktop.
        return FileOpenDialog(ref DlgRetOut, ref strPathOut, String.Empty, String.Empty);
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// SaveAs Fileの表示処理
    /// </summary>
    /// <param name="DlgRetOut">    Dialogで押されたボタン </param>
    /// <param name="strPathOut">   選択したファイルのパス </param>
    /// <param name="strFilterIn">  ファイルフィルター </param>
    /// <param name="strIniDirIn">  ダイアログ初期表示時のディレクトリフルパス </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool SaveAsDialog(ref DialogResult DlgRetOut, ref string strPathOut, string strFilterIn, string strIniDirIn)
    {
        // This behaves like FileOpenDialog, but with a save dialog, and must likewise be called on
        // a thread that can show modal dialogs.
        SaveFileDialog dlg = new SaveFileDialog();

        //  引数チェック
        DlgRetOut = DialogResult.Cancel;
        // On cancel the path stays empty and DlgRetOut stays Cancel.
        strPathOut = String.Empty;

        //  引数
        if (strFilterIn == String.Empty)
            strFilterIn = @"All File|*.*";

        // An empty or missing start directory falls back to the desktop, as in FileOpenDialog.
        if (strIniDirIn == String.Empty || !IsExistDir(strIniDirIn))
            strIniDirIn = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

        //　ダイアログの情報設定
        dlg.Filter = strFilterIn;
        dlg.InitialDirectory = strIniDirIn;

        //  ダイアログ表示
        if ((DlgRetOut = dlg.ShowDialog()) == DialogResult.OK)
            strPathOut = dlg.FileName;

        dlg.Dispose();
        // Returns true whatever button was pressed; the result is in DlgRetOut.
        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// SaveAs Fileの表示処理(オーバーロード:メソッドを使用するユーザーが選択すること)
    /// </summary>
    /// <param name="DlgRetOut">    Dialogで押されたボタン </param>
    /// <param name="strPathOut">   選択したファイルのパス </param>
    /// <param name="strFilterIn">  ファイルフィルター </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool SaveAsDialog(ref DialogResult DlgRetOut, ref string strPathOut, string strFilterIn)
    {
        // An empty start directory selects the desktop.
        return SaveAsDialog(ref DlgRetOut, ref strPathOut, strFilterIn, String.Empty);
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// SaveAs Fileの表示処理(オーバーロード:メソッドを使用するユーザーが選択すること)
    /// </summary>
    /// <param name="DlgRetOut">    Dialogで押されたボタン </param>
    /// <param name="strPathOut">   選択したファイルのパス </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool SaveAsDialog(ref DialogResult DlgRetOut, ref string strPathOut)
    {
        // Both defaults apply: all files, starting from the desktop.
        return SaveAsDialog(ref DlgRetOut, ref strPathOut, String.Empty, String.Empty);
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// アプリが起動済かを調べる
    /// </summary>
    /// <param name="bExistOut">    起動済のアプリがあるか </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool IsAppExists(ref bool bExistOut)
    {
        // The mutex name is the product name, so only processes with the same product name share
        // it.
        Mutex   m = null;

        //  ミューテックス作成
        if ((m = new Mutex(false, Application.ProductName)) == null)
            return false;

        // A zero wait takes the mutex only if no other process holds it. Success means this is the
        // first instance; failure means another instance holds it.
        if (m.WaitOne(0, false))
        {
            bExistOut = false;
        }
        else
        {   //起動済み
            bExistOut = true;
        }
        // KeepAlive keeps the mutex reachable at least until this point.
        GC.KeepAlive(m);

        //  確認結果がtrue=起動済ならミューテックスを解放する
        if (bExistOut)
            m.Close();

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// 現在の設定が日本語かどうかを取得する
    /// </summary>
    /// <param name="bIsJapanOut">  日本語かどうかのフラグ </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool IsLocalJapan(ref bool bIsJapanOut)
    {
        //  インスタンス生成
        System.Globalization.CultureInfo ci = null;

        // The check reads the culture of the calling thread, which can differ from the culture on
        // other threads.
        if ((ci = Thread.CurrentThread.CurrentCulture) == null)
            return false;

        // Both the specific Japanese culture and the neutral one count; for example, en-US gives
        // false.
        if ((ci.Name == "ja-JP") || (ci.Name == "ja"))
            bIsJapanOut = true;
        else
            bIsJapanOut = false;
        
        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// Windowsを終了する/Windowsを再起動する(未対応のため常にfalseを返す)
    /// </summary>
    /// <param name="bReStartIn">   再起動か終了するか </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool DoExitWindows(bool bReStartIn)
    {
        return false;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// 指定した時間Sleepする
    /// </summary>
    /// <param name="nTimeMs">  sleepするミリ秒時間 </param>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static bool Sleep(int nTimeMs)
    {
        // The Stopwatch measures elapsed real time, while the loop yields the thread on each pass.
        Stopwatch   sw = new Stopwatch();

        //  ストップウォッチ開始
        sw.Start();

        //  指定時間待つ
        while (nTimeMs > sw.ElapsedMilliseconds)
            Thread.Sleep(0);

        return true;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// システム時刻を設定する
    /// </summary>
    /// <param name="dt">   設定する時刻 </param>
    //--------------------------------------------------------------------------------------------
    public static bool SetNowDateTime(DateTime dt)
    {
        // The date is copied field by field into the native structure that SetSystemTime reads.
        SYSTEMTIME sysTime = new SYSTEMTIME();

        // A local or unspecified time is converted to UTC, which SetSystemTime expects.
        dt = dt.ToUniversalTime();

        // Each DateTime field fits in a ushort, so these casts lose nothing.
        sysTime.wYear           = (ushort)dt.Year;
        sysTime.wMonth          = (ushort)dt.Month;
        sysTime.wDay            = (ushort)dt.Day;
        sysTime.wHour           = (ushort)dt.Hour;
        sysTime.wMinute         = (ushort)dt.Minute;
        sysTime.wSecond         = (ushort)dt.Second;
        sysTime.wMilliseconds   = 0;

        // SetSystemTime returns zero on failure.
        return SetSystemTime(ref sysTime) != 0;
    }


    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// 電源状態(AC電源かバッテリーか)を返す
    /// </summary>
    /// <returns></returns>
    //--------------------------------------------------------------------------------------------
    public static POWER_TYPE IsSystemPowerStatus()
    {
        // The native call fills this structure in place.
        SYSTEM_POWER_STATUS sps = new SYSTEM_POWER_STATUS();

        // A failed native call gives NOT_DETECT rather than a guess.
        if (!GetSystemPowerStatus(ref sps))
            return POWER_TYPE.NOT_DETECT;

        // AC power is tested first, so a machine charging on mains reports POWER.
        if (sps.ACLineStatus == AC_LINE_ONLINE)
            return POWER_TYPE.POWER;

        // For example, a flag of 0x02 gives BATTERY, while 0x80 or 0xFF gives NOT_DETECT.
        if ((sps.BatteryFlag >= BATTERY_FLAG_HIGH) && (sps.BatteryFlag <= BATTERY_FLAG_CHARGING))
            return POWER_TYPE.BATTERY;

        // Reached when the line is not online and the battery flag lies outside 0x01 to 0x08.
        return POWER_TYPE.NOT_DETECT;
    }

}
