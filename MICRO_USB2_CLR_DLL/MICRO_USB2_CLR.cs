using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;

namespace MICRO_USB2_CLR_DLL
{
    /// <summary>
    /// USB接続モジュールの制御クラス
    /// </summary>
    public class MICRO_USB2_CLR
    {
        /// <summary>
        /// デバイスの検出の最大回数
        /// Maximum number of times for device detection
        /// </summary>
        const int MAX_CAMERA_DEVICE = 8;
        /// <summary>
        /// ユーザエリアの領域
        /// User area area
        /// </summary>
        const uint USER_AREA_TOP = 384;
        /// <summary>
        /// ファイルの領域
        /// File area
        /// </summary>
        const uint MAX_PATH = 260;
        /// <summary>
        /// ファームアップ用のファイル名
        /// File name for firmware up
        /// </summary>
        const string STR_INIFILE_NAME = "\\HUSBDCAM.ini";
        /// <summary>
        /// 許認可番号
        /// Authorization number
        /// </summary>
        private const string D_FENRAREL_CHECK = "AUTH_CHECK_PLACEHOLDER";

        /// <summary>
        /// 戻り値
        /// Return codes
        /// </summary>
        private const long NOERROR = 0;
        /// <summary>
        /// DONE_CAPTURING has the same value as NOERROR. MICRO_USB2_getCaptureStatus returns it
        /// once a frame has arrived, and returns NOW_CAPTURING while the frame count is still zero.
        /// </summary>
        private const long DONE_CAPTURING = 0;
        private const long NOW_CAPTURING = 1;
        /// <summary>
        /// ERR_UNOPENED is returned only by MICRO_USB2_getModuleConnectionList, when the
        /// connected-device count is zero.
        /// </summary>
        private const long ERR_UNOPENED = 2;
        private const long ERR_OTHER = 3;
        private const long ERR_NOT_CAPTURING = 4;
        private const long ERR_IMAGE_GET = 6;
        private const long ERR_EEPROM = 8;
        /// <summary>
        /// ERR_DEVICE_GET covers three cases: a serial number that matches no slot, an open attempt
        /// while the slot's named mutex already exists, and a close on a slot that is not open.
        /// </summary>
        private const long ERR_DEVICE_GET = 10;
        private const long ERR_PARAM = 11;
        /// <summary>
        /// ERR_INVALID_HPKCHECK and ERR_INVALID_PARAM share the value 12. The first is returned
        /// when the check string does not match, and the second by MICRO_USB2_setExposureCycle when
        /// the cycle is shorter than the cached exposure time, so the code alone does not say which
        /// test failed.
        /// </summary>
        private const long ERR_INVALID_HPKCHECK = 12;
        private const long ERR_INVALID_PARAM = 12;
        private const long ERR_TRG_POLARITY = 14;
        private const long ERR_TRG_OUTPUT = 15;
        private const long ERR_OUTOFRANGE = 20;
        private const long ERR_NOTIFY_EVENT = 23;
        private const long ERR_RANGE_COEFFICIENT = 26;
        /// <summary>
        /// The exposure and cycle limit errors share 30 (above the upper limit) and 31 (below the
        /// lower limit). MICRO_USB2_setExposureTime returns the exposure pair and
        /// MICRO_USB2_setExposureCycle returns the cycle pair.
        /// </summary>
        private const long ERR_EXPOSURE_HIGH = 30;
        private const long ERR_EXPOSURE_LOW = 31;
        private const long ERR_CYCLE_HIGH = 30;
        private const long ERR_CYCLE_LOW = 31;
        /// <summary>
        /// ERR_CAPTURE is returned while the slot's capture flag is set. MICRO_USB2_captureStart
        /// raises that flag before it sends the start command.
        /// </summary>
        private const long ERR_CAPTURE = 35;
        /// <summary>
        /// ERR_FIRMUPDATE_ON is returned by nearly every device call whenever g_bFirmUpdate is
        /// true.
        /// </summary>
        private const long ERR_FIRMUPDATE_ON = 36;
        /// <summary>
        /// These three codes guard the lifecycle. Initialize refuses while the device count is
        /// nonzero, open refuses a slot that is already open, and uninitialize refuses while any
        /// slot is still open.
        /// </summary>
        private const long ERR_INITIALIZED = 37;
        private const long ERR_UNCLOSED = 38;
        private const long ERR_OPENED = 39;
        /// <summary>
        /// ERR_FIRM_CURRPUTED is returned when the slot's m_bFirmUsable is false. The reads of
        /// spectro information, module, exposure, AD offset and wavelength properties, image size
        /// and boot version do not apply that test.
        /// </summary>
        private const long ERR_FIRM_CURRPUTED = 40;
        /// <summary>
        /// ERR_CAPTURE_ABORT is returned by MICRO_USB2_getCaptureStatus when the device object's
        /// error flag is set, before the frame count is consulted.
        /// </summary>
        private const long ERR_CAPTURE_ABORT = 41;
        /// <summary>
        /// ERR_CLOSE_DEVICE is returned by MICRO_USB2_initialize when any found device reports
        /// firmware version 0.0.
        /// </summary>
        private const long ERR_CLOSE_DEVICE = 42;

        /// <summary>
        /// 未使用のシリアル番号
        /// Unused serial number
        /// </summary>
        private const long MAXULONG = -1;
        /// <summary>
        /// 1回のキャプチャーで取得するフレーム数
        /// Frames per capture
        /// </summary>
        private const long CAPTURE_SHOT = 1;

        /// <summary>
        /// キャプチャーモード
        /// Capture modes
        /// </summary>
        private const long MODE_NORMAL = 0;
        /// <summary>
        /// These three modes are the cases accepted by the local fallback switch in
        /// MICRO_USB2_setCaptureMode; the device path accepts any value from 0 to 3.
        /// </summary>
        private const long MODE_TRIGGER = 2;
        private const long MODE_SINGLE = 3;

        /// <summary>
        /// 通知イベント
        /// Notification events
        /// </summary>
        private const long EVENT_NOTIFY_CAPTURE_BEGIN = 0;
        /// <summary>
        /// These are the event ids accepted by MICRO_USB2_setEventHandle, which passes the handle
        /// to the device object under the same number. Any other id gives ERR_NOTIFY_EVENT.
        /// </summary>
        private const long EVENT_NOTIFY_CAPTURE_END = 1;
        private const long EVENT_NOTIFY_ABORT_CAPTURE = 2;

        /// <summary>
        /// ブート部のサイズ
        /// Boot part sizes
        /// </summary>
        private const int MAX_BOOT_SIZE = 20000;
        /// <summary>
        /// GetBootSize picks one of these two sizes from the boot version string, or from a yes/no
        /// prompt when the string decides neither.
        /// </summary>
        private const int MAX_BOOT_SIZE_1 = 30000;

        /// <summary>
        /// 共通ヘッダーのサイズ
        /// Common header size
        /// </summary>
        private const int COMMON_HEADER_SIZE = 64;

        /// <summary>
        /// デバイスコマンド
        /// Device commands
        /// </summary>
        private const uint MICRO_USB2_GET_MODULE_INFORMATION = 1;
        /// <summary>
        /// These command codes are passed as the first argument of SentCommand. Each getter pairs
        /// its code with a fixed reply length, for example 4 bytes for capture mode, 8 for exposure
        /// time and 48 for the six calibration coefficients.
        /// </summary>
        private const uint MICRO_USB2_GET_SPECTRO_INFORMATION = 2;
        private const uint MICRO_USB2_GET_MODULE_PROPERTY = 3;
        private const uint MICRO_USB2_GET_EXPOSURE_PROPERTY = 8;
        private const uint MICRO_USB2_GET_ADOFFSET_PROPERTY = 10;
        private const uint MICRO_USB2_GET_WAVELENGTH_PROPERTY = 12;
        private const uint MICRO_USB2_GET_IMAGE_SIZE = 13;
        private const uint MICRO_USB2_GET_CAPTURE_MODE = 15;
        private const uint MICRO_USB2_SET_CAPTURE_MODE = 16;
        private const uint MICRO_USB2_GET_EXPOSURE_TIME = 25;
        private const uint MICRO_USB2_SET_EXPOSURE_TIME = 26;
        private const uint MICRO_USB2_GET_EXPOSURE_CYCLE = 27;
        private const uint MICRO_USB2_SET_EXPOSURE_CYCLE = 28;
        private const uint MICRO_USB2_GET_TRIGGER_POLARITY = 31;
        private const uint MICRO_USB2_SET_TRIGGER_POLARITY = 32;
        private const uint MICRO_USB2_GET_TRIGGER_OUTPUT = 33;
        private const uint MICRO_USB2_SET_TRIGGER_OUTPUT = 34;
        private const uint MICRO_USB2_GET_AD_OFFSET = 39;
        private const uint MICRO_USB2_SET_AD_OFFSET = 40;
        private const uint MICRO_USB2_GET_CALIBRATION_COEFFICIENT = 41;
        private const uint MICRO_USB2_CAPTURE_START = 47;
        private const uint MICRO_USB2_READ_EEPROM = 51;
        private const uint MICRO_USB2_WRITE_EEPROM = 52;
        private const uint MICRO_USB2_SET_CALIBRATION_COEFFICIENT = 59;
        private const uint MICRO_USB2_GET_AD_MODE = 65;
        private const uint MICRO_USB2_SET_AD_MODE = 66;
        /// <summary>
        /// Code 8192 is sent only by MICRO_USB2_GetBootVersion.
        /// </summary>
        private const uint MICRO_USB2_FIRM_GET_BOOT_VERSION = 8192;
        /// <summary>
        /// The codes from 4096 to 4100 are used only by the internal firmware helpers.
        /// SentRomRWSoft sends 4096, then 4097 once per chunk, then 4098. SentRomData sends 4099
        /// and then 4100 once per file line.
        /// </summary>
        private const uint CAMERA_REQUEST_FW_RW_MODE = 4096;
        private const uint CAMERA_REQUEST_FW_RW_SOFT = 4097;
        private const uint CAMERA_REQUEST_FW_ROMWRITE_START = 4098;
        private const uint CAMERA_REQUEST_ROM_WRITE_START = 4099;
        private const uint CAMERA_REQUEST_ROM_WRITE = 4100;


        //UsBデバイスの検索クラス
        private UsbDevice usbDevices;

        /// <summary>
        /// デバイスクラス配列
        /// Device class array
        /// </summary>
        private CamDevice[] g_paCamDevice;

        /// <summary>
        /// シリアル番号
        /// Serial No.
        /// </summary>
        private long[] g_alSerialNo;
        /// <summary>
        /// デバイス番号
        /// device number
        /// </summary>
        private long[] g_alDeviceNo;
        /// <summary>
        /// デバイスのオープン状况
        /// Device open status
        /// </summary>
        private bool[] g_bOpen;
        /// <summary>
        /// 接続されているデバイスの数
        /// Number of connected devices
        /// </summary>
        private int g_nConnectCamCount;
        /// <summary>
        /// 画像キャプチャー用スレッドのイベント
        /// Event for thread for image capture
        /// </summary>
        private ManualResetEvent g_hThreadStart;
        /// <summary>
        /// ファームアップ中かどうか
        /// Whether the firm is up or not
        /// </summary>
        private bool g_bFirmUpdate;
        /// <summary>
        /// 画像キャプチャー用スレッド
        /// Thread for image capture
        /// </summary>
        private Thread[] g_hCapThread;
        /// <summary>
        /// デバイスのセリアル番号
        /// Serial number of the device
        /// </summary>
        private long m_nSerialNo;
        /// <summary>
        /// 各種ファームアップ用クラスのインスタンス
        /// Instance of various firm up class
        /// </summary>
        FirmVerUp g_paFirmVerUp;
        /// <summary>
        /// スレッド間リソースを保護するためのオブジェクト
        /// Objects to protect inter-thread resources
        /// </summary>
        private System.Object m_syncObject;

        /// <summary>
        /// This Win32 INI-file reader is used only by GetModelNo. The char arrays are passed as the
        /// section, key, default, output buffer and file path.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(char[] lpAppName, char[] lpKeyName, char[] lpDefault, char[] lpReturnedString, ulong nSize, char[] lpFileName);

        /// <summary>
        /// 自身のパス
        /// Own path
        /// </summary>
        private string g_szMyPath = "";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MICRO_USB2_CLR()
        {
            // All eight slots are allocated up front, and a slot is found later only by matching
            // its entry in g_alSerialNo. Any exception here is swallowed, so a failure partway
            // leaves the later fields null.
            try
            {
                //デバイスをとるクラス配列
                g_paCamDevice = new CamDevice[MAX_CAMERA_DEVICE];
                //シリアル番号
                g_alSerialNo = new long[MAX_CAMERA_DEVICE];
                //デバイス番号
                g_alDeviceNo = new long[MAX_CAMERA_DEVICE];
                //デバイスのオープン状態
                g_bOpen = new bool[MAX_CAMERA_DEVICE];
                g_bFirmUpdate = false;
                // One start event is shared by all devices. captureStart resets it and waits on it
                // while holding m_syncObject, so only one capture thread can be starting at a
                // time.
                g_hThreadStart = new ManualResetEvent(false);
                g_hCapThread = new Thread[MAX_CAMERA_DEVICE];
                g_paFirmVerUp = new FirmVerUp();
                m_syncObject = new System.Object();
                // This is the directory of this assembly. GetModelNo appends the INI file name to
                // it.
                g_szMyPath = Path.GetDirectoryName(typeof(MICRO_USB2_CLR).Assembly.Location);
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// デストラクタ
        /// </summary>
        ~MICRO_USB2_CLR()
        {

        }


        /// <summary>
        /// DLL初期化
        /// </summary>
        /// <returns></returns>
        public long MICRO_USB2_initialize()
        {
            // Returns NOERROR only when discovery succeeds and no found device reports firmware
            // version 0.0. Discovery failure gives ERR_OTHER, and a zero version gives
            // ERR_CLOSE_DEVICE.
            long nRtn = ERR_OTHER;
            int i = 0;
            long lMajorVersion = 0;
            long lMinorVersion = 0;
            bool bNone = false;

            //初期化実行済み
            if (g_nConnectCamCount != 0)
            {
                // A nonzero count means an earlier initialize registered devices that uninitialize
                // has not cleared. UpdateDeviceState lowers the count as devices are unplugged, so
                // once all are gone this call can run again.
                return ERR_INITIALIZED;
            }

            // DeleteObject closes leftover WinUSB handles and empties the slots before discovery
            // refills them from index 0.
            try
            {
                //クリア
                DeleteObject();

                //デバイス検出、追加
                if (AddCamDevice(ref g_nConnectCamCount) == true)
                {
                    // Each found device received an object in AddCamDevice, so this loop visits
                    // all of them. A 0.0 firmware version from any one device marks the whole
                    // result as ERR_CLOSE_DEVICE, while the devices and the count stay registered.
                    for (i = 0; i < MAX_CAMERA_DEVICE; i++)
                    {
                        if (g_paCamDevice[i] != null)
                        {
                            g_paCamDevice[i].GetFirmVer(ref lMajorVersion, ref lMinorVersion);
                            if (lMajorVersion == 0 && lMinorVersion == 0)
                            {
                                bNone = true;
                            }
                        }
                        else
                        {
                            // Empty slots get MAXULONG as both serial and device number so that
                            // ChangeSerialToDeviceNo never matches them. The arrays start at zero,
                            // which would otherwise match a serial number of 0.
                            g_alSerialNo[i] = MAXULONG;
                            g_alDeviceNo[i] = MAXULONG;
                        }
                    }
                    if (bNone == false)
                    {
                        nRtn = NOERROR;
                    }
                    else
                    {
                        nRtn = ERR_CLOSE_DEVICE;
                    }
                }
                else
                {
                    // AddCamDevice returns false when no device was found, when the last device
                    // set up failed one of its setup reads, or when it caught an exception.
                    nRtn = ERR_OTHER;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return nRtn;
        }


        /// <summary>
        /// 接続デバイスのシリアル番号リストを取得
        /// </summary>
        /// <param name="list">シリアル番号リスト</param>
        /// <param name="number">シリアル番号リストの件数</param>
        /// <returns></returns>
        public long MICRO_USB2_getModuleConnectionList(short[] list, ref ushort number)
        {
            // Lists the serial numbers of the currently present devices in slot order.
            int i = 0;
            int nDeviceNo = 0;
            int nCnt = 0;
            ushort wNum = 0;

            //未初期化
            if (g_nConnectCamCount == 0)
            {
                // A zero count means initialize has not registered any device, or that every
                // registered device has since been removed.
                return ERR_UNOPENED;
            }
            try
            {
                //状態更新
                for (i = 0; i < MAX_CAMERA_DEVICE; i++)
                {
                    nDeviceNo = 0;
                    // The whole call fails with ERR_CAPTURE as soon as any registered device is
                    // capturing, before any list entry is written.
                    if (ChangeSerialToDeviceNo(g_alSerialNo[i], ref nDeviceNo) == true)
                    {
                        //キャプチャ中
                        if (g_paCamDevice[nDeviceNo].m_bCaptureFlag == true)
                        {
                            //キャプチャ中はハードを参照できないためエラー
                            return ERR_CAPTURE;
                        }
                    }
                }
                // Refreshing once more drops unplugged devices, so the list below contains only
                // devices still present.
                UpdateDeviceState();

                // list must have room for every registered serial, up to MAX_CAMERA_DEVICE
                // entries, and each value is narrowed to short. Example: serials 5 and 7 in slots
                // 0 and 2 give list[0]=5, list[1]=7 and number=2. A list that is too short throws,
                // which returns ERR_OTHER with number unchanged.
                for (i = 0; i < MAX_CAMERA_DEVICE; i++)
                {
                    if (g_alSerialNo[i] != MAXULONG)
                    {
                        list[nCnt] = (short)g_alSerialNo[i];
                        nCnt++;
                        wNum++;
                    }
                }
                number = wNum;
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return NOERROR;
        }


        /// <summary>
        /// デバイスのオープン
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <returns></returns>
        public long MICRO_USB2_open(long id)
        {
            // Marks a device as open for this object and claims its per-slot named mutex, so
            // another holder of the same name sees the device as busy.
            int deviceNo = 0;
            string strMutexName = "";
            bool bMutexExists = true;
            Usb2Struct.ExposureProperty ExposureProperty = null;
            long nsizeX = 0;
            long nsizeY = 0;

            try
            {
                //deviceNo取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }

                // g_bOpen tracks only opens made through this object. The named mutex below also
                // detects an open held elsewhere under the same name.
                if (g_bOpen[deviceNo] == true)
                {
                    return ERR_UNCLOSED;
                }

                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }

                // The name is the fixed prefix, a space and the slot index; for example, slot 0
                // gives "MICRO_USB2_CLR 0". It is keyed by slot rather than by serial, so it
                // follows the discovery order.
                strMutexName = string.Format("{0} {1}", "MICRO_USB2_CLR", deviceNo);

                // If OpenExisting succeeds, the mutex already exists and the device is treated as
                // in use. Only when it does not exist is a new mutex created, owned from the start
                // by the calling thread.
                try
                {
                    //デバイスMutex取得を試みる
                    g_paCamDevice[deviceNo].m_hDevMutex = Mutex.OpenExisting(strMutexName);
                }
                catch (WaitHandleCannotBeOpenedException)
                {
                    //取得できない場合、未Openと判断
                    g_paCamDevice[deviceNo].m_hDevMutex = new Mutex(true, strMutexName);
                    // Ownership stays with this thread until MICRO_USB2_close releases it.
                    // ReleaseMutex called from a different thread throws, and close then reports
                    // ERR_OTHER.
                    bMutexExists = false;
                }
                // Only the handle opened here is closed, which leaves the other holder's mutex in
                // place.
                if (bMutexExists == true)
                {
                    //他で使用中
                    g_paCamDevice[deviceNo].m_hDevMutex.Close();
                    g_paCamDevice[deviceNo].m_hDevMutex = null;
                    return ERR_DEVICE_GET;
                }

                ExposureProperty = new Usb2Struct.ExposureProperty();

                // These two reads fill the device object's exposure limits and image size, which
                // the exposure setters compare against. Their return codes are not checked, and
                // they run before the open flag is set.
                MICRO_USB2_getExposureProperty(id, ref ExposureProperty);
                // getImageSize requires the check string, so the class passes its own constant.
                MICRO_USB2_getImageSize(id, ref nsizeX, ref nsizeY, D_FENRAREL_CHECK);

                g_bOpen[deviceNo] = true;
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return NOERROR;
        }

        /// <summary>
        /// デバイスのクローズ
        /// </summary>
        /// <param name="id">デバイスのシリアル番号</param>
        /// <returns></returns>
        public long MICRO_USB2_close(long id)
        {
            // Releases what MICRO_USB2_open claimed. It must run on the thread that called open,
            // because that thread owns the mutex.
            int deviceNo = 0;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                //未オープン
                if (g_bOpen[deviceNo] == false)
                {
                    // A slot that is not open reports the same ERR_DEVICE_GET as an unknown
                    // serial.
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                // The open flag is cleared before the mutex is released. The capture test above
                // means a device cannot be closed while a capture is running.
                g_bOpen[deviceNo] = false;
                //ミューテックス解放
                g_paCamDevice[deviceNo].m_hDevMutex.ReleaseMutex();
                g_paCamDevice[deviceNo].m_hDevMutex.Close();
                g_paCamDevice[deviceNo].m_hDevMutex = null;
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return NOERROR;
        }


        /// <summary>
        /// DLL終了処理
        /// </summary>
        /// <returns></returns>
        public long MICRO_USB2_uninitialize()
        {
            // Tears down all devices. It succeeds only when no slot is open and no registered
            // device is capturing.
            int i = 0;
            int deviceNo = 0;

            try
            {
                // The first open slot found ends the call with ERR_OPENED, and nothing is
                // released.
                for (i = 0; i < MAX_CAMERA_DEVICE; i++)
                {
                    if (g_bOpen[i] == true)
                    {
                        return ERR_OPENED;
                    }
                }
                //状態更新
                for (i = 0; i < MAX_CAMERA_DEVICE; i++)
                {
                    deviceNo = 0;
                    if (ChangeSerialToDeviceNo(g_alSerialNo[i], ref deviceNo) == true)
                    {
                        //キャプチャ中
                        if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                        {
                            //キャプチャ中はハードはを参照できないためエラー
                            return ERR_CAPTURE;
                        }
                    }
                }
                // After DeleteObject the count is zero, so MICRO_USB2_initialize may run again;
                // until it does, every slot is empty.
                DeleteObject();
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return NOERROR;
        }
        /// <summary>
        /// USBカメラ情報の取得
        /// リビジョン、ドライバーリビジョン、ライブラリーリビジョン、
        /// ユニークNo、ベンダーネーム、プロダクトネーム、シリアルナンバー
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="information">USBカメラ情報</param>
        /// <returns></returns>
        public long MICRO_USB2_getModuleInformation(long id, ref Usb2Struct.ModuleInformation information)
        {
            // Reads the module information block and fills the caller's object, then sets the
            // driver and library fields to fixed strings.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                // m_bFirmUsable must be true for this call to proceed; false returns
                // ERR_FIRM_CURRPUTED.
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                // A removed device gives ERR_OTHER here, whereas an unknown serial gives
                // ERR_DEVICE_GET.
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }

                // The buffer is sized for the whole structure, but the request asks for only
                // GetSize() minus COMMON_HEADER_SIZE bytes, and SetArrayChar receives the full
                // buffer.
                char[] cparameter = new char[Usb2Struct.ModuleInformation.GetSize()];

                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_GET_MODULE_INFORMATION, null, 0, ref cparameter, (uint)(Usb2Struct.ModuleInformation.GetSize() - COMMON_HEADER_SIZE), ref comm_size) != false)
                {
                    // The driver and library fields are not taken from the reply; they are
                    // overwritten with the same fixed revision string after decoding.
                    information.SetArrayChar(cparameter);
                    //ドライバとライブラリのリビジョンをセットする
                    information.driver = "1.00";
                    information.library = "1.00";

                    lRtn = NOERROR;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;
        }


        /// <summary>
        /// USBカメラ情報の取得
        ///リビジョン、ドライバーリビジョン、ライブラリーリビジョン、
        ///ユニークNo、ベンダーネーム、プロダクトネーム、シリアルナンバー
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="vender">ベンダ名格納リスト</param>
        /// <param name="product">プロダクト名格納リスト</param>
        /// <param name="serial">シリアル番号格納リスト</param>
        /// <param name="firmware">ファームウェアバージョン格納リスト</param>
        /// <param name="driver">ドライババージョン格納リスト</param>
        /// <param name="library">ライブラリバージョン格納リスト</param>
        /// <returns></returns>
        public long MICRO_USB2_getModuleInformationForLabVIEW(long id, ref string vender, ref string product, ref string serial, ref string firmware,
                                                                    ref string driver, ref string library)
        {
            // This wrapper unpacks the structure into separate strings. The ref parameters are
            // written only on NOERROR and otherwise keep the caller's values.
            long lResult = ERR_OTHER;
            Usb2Struct.ModuleInformation information = null;
            try
            {
                information = new Usb2Struct.ModuleInformation();

                lResult = MICRO_USB2_getModuleInformation(id, ref information);

                if (lResult == NOERROR)
                {
                    vender = information.vender;
                    product = information.product;
                    serial = information.serial;
                    firmware = information.firmware;
                    driver = information.driver;
                    library = information.library;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lResult;
        }


        /// <summary>
        /// ユニット情報取得
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="information">ユニット情報</param>
        /// <returns></returns>
        public long MICRO_USB2_getSpectroInformation(long id, ref Usb2Struct.SpectroInformation information)
        {
            // Reads the unit and sensor block. AddCamDevice also uses this method during discovery
            // to obtain the unit id.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }

                // Unlike most commands here, this one does not check m_bFirmUsable, so it also
                // runs while that flag is false.
                char[] cparameter = new char[Usb2Struct.SpectroInformation.GetSize()];

                //コマンド送信
                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_GET_SPECTRO_INFORMATION, null, 0, ref cparameter, (uint)Usb2Struct.SpectroInformation.GetSize(), ref comm_size) != false)
                {
                    // The caller's object is decoded directly, with no temporary, so it is changed
                    // only when the send succeeds.
                    information.SetArrayChar(cparameter);

                    lRtn = NOERROR;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;
        }


        /// <summary>
        /// ユニット情報取得
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="unit">unit格納リスト</param>
        /// <param name="sensor">sensor格納リスト</param>
        /// <returns></returns>
        public long MICRO_USB2_getSpectroInformationForLabVIEW(long id, ref string unit, ref string sensor)
        {
            // This is the string-pair form of getSpectroInformation. unit and sensor are assigned
            // only when the inner call returns NOERROR.
            long lResult = ERR_OTHER;
            Usb2Struct.SpectroInformation information = null;
            try
            {
                information = new Usb2Struct.SpectroInformation();

                lResult = MICRO_USB2_getSpectroInformation(id, ref information);

                if (lResult == NOERROR)
                {
                    unit = information.unit;
                    sensor = information.sensor;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lResult;
        }


        /// <summary>
        /// モジュールを取得する。
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="ModuleProperty">モジュールプロパティ</param>
        /// <returns></returns>
        public long MICRO_USB2_getModuleProperty(long id, ref Usb2Struct.ModuleProperty ModuleProperty)
        {
            // Reads capture mode, pixel count and resolution. It needs no check string and skips
            // the firmware-usable test.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;

            Usb2Struct.ModuleProperty _ModuleProperty = null;

            try
            {
                // A temporary receives the decoded reply, and only capturemode, pixel and
                // resolution are copied to the caller's object; any other fields of that object
                // stay as they were.
                _ModuleProperty = new Usb2Struct.ModuleProperty();

                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }

                char[] cparameter = new char[Usb2Struct.ModuleProperty.GetSize()];

                //コマンド送信
                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_GET_MODULE_PROPERTY, null, 0, ref cparameter, (uint)(Usb2Struct.ModuleProperty.GetSize()), ref comm_size) != false)
                {
                    _ModuleProperty.SetArrayChar(cparameter);

                    ModuleProperty.capturemode = _ModuleProperty.capturemode;
                    ModuleProperty.pixel = _ModuleProperty.pixel;
                    ModuleProperty.resolution = _ModuleProperty.resolution;

                    lRtn = NOERROR;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;
        }

        /// <summary>
        /// モジュールを取得する。
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="pixel">画素数</param>
        /// <param name="resolution">分解能</param>
        /// <param name="capturemode">キャプチャーモード</param>
        /// <returns></returns>
        public long MICRO_USB2_getModulePropertyForLabVIEW(long id, ref long pixel, ref long resolution, ref long capturemode)
        {
            // This wrapper copies the three module values into separate ref longs, only on
            // NOERROR.
            long lResult = ERR_OTHER;
            Usb2Struct.ModuleProperty ModuleProperty = null;

            try
            {
                ModuleProperty = new Usb2Struct.ModuleProperty();
                lResult = MICRO_USB2_getModuleProperty(id, ref ModuleProperty);

                if (lResult == NOERROR)
                {
                    pixel = ModuleProperty.pixel;
                    resolution = ModuleProperty.resolution;
                    capturemode = ModuleProperty.capturemode;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lResult;
        }


        /// <summary>
        /// 露光プロパティを取得する。
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="ExposureProperty">露光プロパティ</param>
        /// <returns></returns>
        public long MICRO_USB2_getExposureProperty(long id, ref Usb2Struct.ExposureProperty ExposureProperty)
        {
            // Reads exposure time and cycle ranges with their steps, returns them, and refreshes
            // the limits cached in the device object.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;

            Usb2Struct.ExposureProperty _ExposureProperty = null;

            try
            {
                _ExposureProperty = new Usb2Struct.ExposureProperty();

                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;

                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }

                char[] cparameter = new char[Usb2Struct.ExposureProperty.GetSize()];

                //コマンド送信
                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_GET_EXPOSURE_PROPERTY, null, 0, ref cparameter, (uint)(Usb2Struct.ExposureProperty.GetSize()), ref comm_size) != false)
                {
                    // The reply is decoded into a temporary and copied field by field, so the
                    // caller's object changes only when the send succeeds.
                    _ExposureProperty.SetArrayChar(cparameter);

                    //情報通知
                    ExposureProperty.cyclestep = _ExposureProperty.cyclestep;
                    ExposureProperty.timestep = _ExposureProperty.timestep;
                    ExposureProperty.lowercycle = _ExposureProperty.lowercycle;
                    ExposureProperty.uppercycle = _ExposureProperty.uppercycle;
                    ExposureProperty.lowertime = _ExposureProperty.lowertime;
                    ExposureProperty.uppertime = _ExposureProperty.uppertime;

                    //内部更新
                    g_paCamDevice[deviceNo].m_dUpperExposure = ExposureProperty.uppertime;
                    // These four cached limits are what MICRO_USB2_setExposureTime and
                    // MICRO_USB2_setExposureCycle compare against. The step sizes are not cached,
                    // and neither setter rounds to them.
                    g_paCamDevice[deviceNo].m_dLowerExposure = ExposureProperty.lowertime;
                    g_paCamDevice[deviceNo].m_dUpperCycle = ExposureProperty.uppercycle;
                    g_paCamDevice[deviceNo].m_dLowerCycle = ExposureProperty.lowercycle;

                    lRtn = NOERROR;
                }

            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;
        }

        /// <summary>
        /// 露光プロパティを取得する。
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="lowertime">露光時間（最小値）秒</param>
        /// <param name="uppertime">露光時間（最大値）秒</param>
        /// <param name="timestep">露光時間（ステップ）秒</param>
        /// <param name="lowercycle">露光周期（最小値）秒</param>
        /// <param name="uppercycle">露光周期（最大値）秒</param>
        /// <param name="cyclestep">露光周期（ステップ）秒</param>
        /// <returns></returns>
        public long MICRO_USB2_getExposurePropertyForLabVIEW(long id, ref double lowertime, ref double uppertime,
                                                              ref double timestep, ref double lowercycle, ref double uppercycle,
                                                              ref double cyclestep)
        {
            // This wrapper exposes the six exposure values as separate ref doubles and writes them
            // only when the inner read succeeds.
            long lResult = ERR_OTHER;
            Usb2Struct.ExposureProperty ExposureProperty = null;

            try
            {
                ExposureProperty = new Usb2Struct.ExposureProperty();
                lResult = MICRO_USB2_getExposureProperty(id, ref ExposureProperty);

                if (lResult == NOERROR)
                {
                    lowertime = ExposureProperty.lowertime;
                    uppertime = ExposureProperty.uppertime;
                    timestep = ExposureProperty.timestep;

                    lowercycle = ExposureProperty.lowercycle;
                    uppercycle = ExposureProperty.uppercycle;
                    cyclestep = ExposureProperty.cyclestep;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lResult;
        }


        /// <summary>
        /// AD OFFSET可変範囲を取得する。
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="AdOffsetProperty">AD OFFSET情報</param>
        /// <param name="strCheck">許認可用文字列</param>
        /// <returns></returns>
        public long MICRO_USB2_getAdOffsetProperty(long id, ref Usb2Struct.AdOffsetProperty AdOffsetProperty, string strCheck)
        {
            // Reads the allowed AD offset range. It requires the check string, and
            // MICRO_USB2_setAdOffset calls it on every set.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;

            Usb2Struct.AdOffsetProperty _AdOffsetProperty = null;

            try
            {
                _AdOffsetProperty = new Usb2Struct.AdOffsetProperty();

                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                // string.Compare with ignoreCase false is case-sensitive, and a null strCheck
                // compares as unequal, giving ERR_INVALID_HPKCHECK. This test follows the capture
                // test, so a wrong string during a capture still reports ERR_CAPTURE.
                if (string.Compare(strCheck, D_FENRAREL_CHECK, false) != 0)
                {
                    return ERR_INVALID_HPKCHECK;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }

                char[] cparameter = new char[Usb2Struct.AdOffsetProperty.GetSize()];
                // A null parameter buffer with a length of 0 makes this a plain read request with
                // no payload.
                uint param_size = 0;

                //コマンド送信
                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_GET_ADOFFSET_PROPERTY, null, param_size, ref cparameter, (uint)(Usb2Struct.AdOffsetProperty.GetSize()), ref comm_size) != false)
                {
                    _AdOffsetProperty.SetArrayChar(cparameter);

                    AdOffsetProperty.lower = _AdOffsetProperty.lower;
                    AdOffsetProperty.upper = _AdOffsetProperty.upper;

                    lRtn = NOERROR;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;
        }



        /// <summary>
        /// AD OFFSET可変範囲を取得する。
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="lower">AD OFFSET値（最小値）</param>
        /// <param name="upper">AD OFFSET値（最大値）</param>
        /// <param name="strCheck">許認可用文字列</param>
        /// <returns></returns>
        public long MICRO_USB2_getAdOffsetPropertyForLabVIEW(long id, ref long lower, ref long upper, string strCheck)
        {
            // This wrapper returns the lower and upper AD offset bounds as separate longs, written
            // only on NOERROR.
            long lResult = ERR_OTHER;
            Usb2Struct.AdOffsetProperty AdOffsetProperty = null;

            try
            {
                AdOffsetProperty = new Usb2Struct.AdOffsetProperty();
                lResult = MICRO_USB2_getAdOffsetProperty(id, ref AdOffsetProperty, strCheck);

                if (lResult == NOERROR)
                {
                    lower = AdOffsetProperty.lower;
                    upper = AdOffsetProperty.upper;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lResult;
        }

        /// <summary>
        /// 波長プロパティを取得する。
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="WaveLengthProperty">波長プロパティ</param>
        /// <param name="strCheck">許認可用文字列</param>
        /// <returns></returns>
        public long MICRO_USB2_getWaveLengthProperty(long id, ref Usb2Struct.WaveLengthProperty WaveLengthProperty, string strCheck)
        {
            // Reads the lower and upper wavelength bounds. It requires the check string and skips
            // the firmware-usable test.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;

            Usb2Struct.WaveLengthProperty _WaveLengthProperty = null;

            try
            {
                _WaveLengthProperty = new Usb2Struct.WaveLengthProperty();

                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (string.Compare(strCheck, D_FENRAREL_CHECK, false) != 0)
                {
                    return ERR_INVALID_HPKCHECK;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }

                char[] cparameter = new char[Usb2Struct.WaveLengthProperty.GetSize()];
                uint param_size = 0;

                //コマンド送信
                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_GET_WAVELENGTH_PROPERTY, null, param_size, ref cparameter, (uint)(Usb2Struct.WaveLengthProperty.GetSize()), ref comm_size) != false)
                {
                    // Only the two wavelength bounds are copied from the temporary to the caller's
                    // object.
                    _WaveLengthProperty.SetArrayChar(cparameter);
                    //パブ-プロパティに値をセット
                    WaveLengthProperty.lowerwavelength = _WaveLengthProperty.lowerwavelength;
                    WaveLengthProperty.upperwavelength = _WaveLengthProperty.upperwavelength;

                    lRtn = NOERROR;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }
            return lRtn;
        }


        /// <summary>
        /// 波長プロパティを取得する。
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="lowerwavelength">波長値（最小値）</param>
        /// <param name="upperwavelength">波長値（最大値）</param>
        /// <param name="strCheck">許認可用文字列</param>
        /// <returns></returns>
        public long MICRO_USB2_getWaveLengthPropertyForLabVIEW(long id, ref long lowerwavelength, ref long upperwavelength, string strCheck)
        {
            // This wrapper returns the two wavelength bounds as separate longs and leaves them
            // unchanged on any error.
            long lResult = ERR_OTHER;
            Usb2Struct.WaveLengthProperty WaveLengthProperty = null;

            try
            {
                WaveLengthProperty = new Usb2Struct.WaveLengthProperty();
                lResult = MICRO_USB2_getWaveLengthProperty(id, ref WaveLengthProperty, strCheck);

                if (lResult == NOERROR)
                {
                    lowerwavelength = WaveLengthProperty.lowerwavelength;
                    upperwavelength = WaveLengthProperty.upperwavelength;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }
            return lResult;
        }

        /// <summary>
        /// CCD画素数を取得する。
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="sizeX">X軸</param>
        /// <param name="sizeY">Y軸</param>
        /// <param name="strCheck">許認可用文字列</param>
        /// <returns></returns>
        public long MICRO_USB2_getImageSize(long id, ref long sizeX, ref long sizeY, string strCheck)
        {
            // Reads the sensor's X and Y pixel counts and passes them to the device object.
            // MICRO_USB2_open calls it with the class's own check string.
            long lRtn = ERR_OTHER;
            char[] cparameter = new char[8];
            ulong comm_size = 0;
            int deviceNo = 0;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                // Only the capture, check string and removal tests apply here; the firmware-update
                // and firmware-usable flags are not consulted.
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (string.Compare(strCheck, D_FENRAREL_CHECK, false) != 0)
                {
                    return ERR_INVALID_HPKCHECK;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }

                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_GET_IMAGE_SIZE, null, 0, ref cparameter, 8, ref comm_size) != false)
                {
                    // Only an exact 8-byte reply is accepted. Any other length leaves sizeX, sizeY
                    // and the device object's size untouched, and returns ERR_OTHER.
                    if (comm_size == 8)
                    {
                        // Bytes 0 to 3 decode to X and bytes 4 to 7 decode to Y, both through the
                        // same 4-byte temporary, which the second copy overwrites.
                        char[] ctemp = new char[4];

                        Array.Copy(cparameter, 0, ctemp, 0, 4);
                        sizeX = ChngType.AryCharToLong(ctemp);

                        Array.Copy(cparameter, 4, ctemp, 0, 4);
                        sizeY = ChngType.AryCharToLong(ctemp);

                        // The sizes reach the device object only after both values have decoded.
                        g_paCamDevice[deviceNo].SetImageSize(sizeX, sizeY);

                        lRtn = NOERROR;
                    }
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;
        }



        /// <summary>
        /// キャプチャーモードを取得します。
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="mode">モード設定格納リスト</param>
        /// <returns></returns>
        public long MICRO_USB2_getCaptureMode(long id, ref long mode)
        {
            // Reads the current capture mode from the device as a 4-byte value.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;

            char[] cparameter = null;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }

                // The mode arrives as 4 bytes decoded by AryCharToLong, whereas
                // MICRO_USB2_setCaptureMode sends it as 2 bytes.
                cparameter = new char[4];

                //コマンド送信
                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_GET_CAPTURE_MODE, null, 0, ref cparameter, 4, ref comm_size) != false)
                {
                    mode = ChngType.AryCharToLong(cparameter);
                    lRtn = NOERROR;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }
            return lRtn;
        }



        /// <summary>
        /// キャプチャーモードを設定します。
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="mode">キャプチャーモード</param>
        /// <returns></returns>
        public long MICRO_USB2_setCaptureMode(long id, long mode)
        {
            // Sends a capture mode from 0 to 3 to the device and, depending on the reply, records
            // it in the device object through SetCaptureMode.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;
            ushort wMod = 0;
            ushort wret = 0;

            char[] cparameter;
            char[] cret;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }
                // Only modes 0 to 3 pass this check.
                if (mode < 0 || 3 < mode)
                {
                    return ERR_PARAM;
                }

                // The range check above keeps mode between 0 and 3, so the cast to ushort loses
                // nothing.
                wMod = (ushort)mode;
                cparameter = new char[2];
                cret = new char[2];
                cparameter = ChngType.ShortToAryChar(wMod);

                //コマンド送信
                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_SET_CAPTURE_MODE, cparameter, 2, ref cret, 2, ref comm_size) != false)
                {
                    //キャプチャーモードセット
                    g_paCamDevice[deviceNo].m_nCaptureMode = mode;

                    // m_nCaptureMode is already updated once the send succeeds, but SetCaptureMode
                    // runs only when the 2-byte reply decodes to 1. Any other reply value gives
                    // ERR_PARAM and returns at once.
                    if (2 == comm_size)
                    {
                        wret = ChngType.AryCharToShort(cret);
                        if (1 == wret)
                        {
                            g_paCamDevice[deviceNo].SetCaptureMode(mode);
                            lRtn = NOERROR;
                        }
                        else
                        {
                            lRtn = ERR_PARAM;
                        }
                        return lRtn;
                    }
                }

                // This point is reached only when the send failed or the reply was not 2 bytes
                // long. The mode is then applied locally without a device answer. Modes 0, 2 and 3
                // succeed here, and mode 1 returns ERR_PARAM even though it passed the range check
                // above.
                switch (mode)
                {
                    case MODE_NORMAL:
                    case MODE_TRIGGER:
                    case MODE_SINGLE:
                        g_paCamDevice[deviceNo].SetCaptureMode(mode);
                        lRtn = NOERROR;
                        break;
                    default:
                        lRtn = ERR_PARAM;
                        break;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }
            return lRtn;
        }


        /// <summary>
        /// 露光時間を取得します。
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="sec">露光時間</param>
        /// <returns></returns>
        public long MICRO_USB2_getExposureTime(long id, ref double sec)
        {
            // Reads the exposure time as an 8-byte double.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;

            char[] cparameter = null;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }
                cparameter = new char[8];

                //コマンド送信
                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_GET_EXPOSURE_TIME, null, 0, ref cparameter, 8, ref comm_size) != false)
                {
                    // The value is only returned here; AddCamDevice passes m_dExposureTime by ref,
                    // which is how discovery fills that cache from this method.
                    sec = ChngType.AryCharToDouble(cparameter);

                    lRtn = NOERROR;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;

        }

        /// <summary>
        /// 露光時間を設定します。
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="sec">sec</param>
        /// <returns></returns>
        public long MICRO_USB2_setExposureTime(long id, double sec)
        {
            // Sets the exposure time and then a cycle derived from it, as two separate commands.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;
            double dCycle = 0;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }
                // The limits are the values cached by getExposureProperty. Both bounds are
                // inclusive, so a sec equal to the upper limit passes.
                if (sec > g_paCamDevice[deviceNo].m_dUpperExposure)
                {
                    return ERR_EXPOSURE_HIGH;
                }
                if (sec < (g_paCamDevice[deviceNo].m_dLowerExposure))
                {
                    return ERR_EXPOSURE_LOW;
                }
                else
                {
                    // The cycle is derived as sec + 2000; for example, sec 10 gives a cycle of
                    // 2010. It is sent without comparing it to the cached cycle limits.
                    dCycle = sec + 2000;

                    char[] cparameter = new char[8];
                    char[] crecieve = new char[8];
                    cparameter = ChngType.DoubleToAryChar(sec);


                    // The time is sent first and cached in m_dExposureTime only when the send
                    // succeeds. MICRO_USB2_setExposureCycle later rejects cycles below this cached
                    // value.
                    if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_SET_EXPOSURE_TIME, cparameter, 8, ref crecieve, 8, ref comm_size) != false)
                    {
                        lRtn = NOERROR;
                        g_paCamDevice[deviceNo].m_dExposureTime = sec;
                    }

                    char[] cparameter2 = new char[8];
                    char[] crecieve2 = new char[8];
                    cparameter2 = ChngType.DoubleToAryChar(dCycle);

                    // The cycle command is sent after the time command whatever that command's
                    // outcome was, and m_dExposureCycle is updated only when this send succeeds.
                    if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_SET_EXPOSURE_CYCLE, cparameter2, 8, ref crecieve2, 8, ref comm_size) != false)
                    {
                        g_paCamDevice[deviceNo].m_dExposureCycle = dCycle;
                        lRtn = NOERROR;
                    }
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }
            return lRtn;
        }

        /// <summary>
        /// 露光周期を取得します。
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="sec">露光周期</param>
        /// <param name="strCheck">許認可用文字</param>
        /// <returns></returns>
        public long MICRO_USB2_getExposureCycle(long id, ref double sec, string strCheck)
        {
            // Reads the exposure cycle. It requires the check string and refreshes the cached
            // cycle.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;

            char[] cparameter = null;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (string.Compare(strCheck, D_FENRAREL_CHECK, false) != 0)
                {
                    return ERR_INVALID_HPKCHECK;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }
                cparameter = new char[8];

                //コマンド送信
                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_GET_EXPOSURE_CYCLE, null, 0, ref cparameter, 8, ref comm_size) != false)
                {
                    // The decoded cycle is both returned and cached in m_dExposureCycle.
                    sec = ChngType.AryCharToDouble(cparameter);
                    g_paCamDevice[deviceNo].m_dExposureCycle = sec;
                    lRtn = NOERROR;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;
        }

        /// <summary>
        /// 露光周期を設定します。
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="sec">露光周期</param>
        /// <param name="strCheck">許認可用文字</param>
        /// <returns></returns>
        public long MICRO_USB2_setExposureCycle(long id, double sec, string strCheck)
        {
            // Sets the exposure cycle after checking it against the cached cycle limits and the
            // cached exposure time.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (string.Compare(strCheck, D_FENRAREL_CHECK, false) != 0)
                {
                    return ERR_INVALID_HPKCHECK;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }
                // The tests run in this order. Example with lower 1, upper 100 and exposure time
                // 10: 150 gives ERR_CYCLE_HIGH, 0.5 gives ERR_CYCLE_LOW, 5 gives
                // ERR_INVALID_PARAM, and 20 is sent.
                if (sec > g_paCamDevice[deviceNo].m_dUpperCycle)
                {
                    return ERR_CYCLE_HIGH;
                }
                else if (sec < g_paCamDevice[deviceNo].m_dLowerCycle)
                {
                    return ERR_CYCLE_LOW;
                }
                else if (sec < (g_paCamDevice[deviceNo].m_dExposureTime))
                {
                    return ERR_INVALID_PARAM;
                }
                else
                {
                    // The cycle is cached only when the send succeeds; the 8-byte reply is
                    // received but not inspected.
                    char[] cparameter = new char[8];
                    char[] crecieve = new char[8];
                    cparameter = ChngType.DoubleToAryChar(sec);

                    if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_SET_EXPOSURE_CYCLE, cparameter, 8, ref crecieve, 8, ref comm_size) != false)
                    {
                        g_paCamDevice[deviceNo].m_dExposureCycle = sec;
                        lRtn = NOERROR;
                    }
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;
        }

        /// <summary>
        /// トリガーポラリティを取得します。
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="polarity">トリガーポラリティ</param>
        /// <returns></returns>
        public long MICRO_USB2_getTriggerPolarity(long id, ref long polarity)
        {
            // Reads the trigger polarity as a 4-byte value.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;

            char[] cparameter = null;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }

                cparameter = new char[4];

                //コマンド送信
                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_GET_TRIGGER_POLARITY, null, 0, ref cparameter, 4, ref comm_size) != false)
                {
                    // The reply is decoded without range checking, so any value the device sends
                    // is returned as is.
                    polarity = ChngType.AryCharToLong(cparameter);
                    lRtn = NOERROR;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;
        }


        /// <summary>
        /// トリガーポラリティを設定します。
        /// </summary>
        /// <param name="id"></param>
        /// <param name="polarity"></param>
        /// <returns></returns>
        public long MICRO_USB2_setTriggerPolarity(long id, long polarity)
        {
            // Sets the trigger polarity after limiting it to the two accepted values.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }
                // Only 1 and 3 are accepted. Any other value, including 0 and 2, gives
                // ERR_TRG_POLARITY before any command is sent.
                if (polarity != 1 && polarity != 3)
                {
                    return ERR_TRG_POLARITY;
                }

                char[] crecieve = new char[4];
                char[] cparameter = new char[4];

                // The value goes out as 4 bytes from LongToAryChar. The reply is received but not
                // inspected, so NOERROR reflects only a successful send.
                cparameter = ChngType.LongToAryChar((ulong)polarity);
                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_SET_TRIGGER_POLARITY, cparameter, 4, ref crecieve, 4, ref comm_size) != false)
                {
                    lRtn = NOERROR;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;
        }

        /// <summary>
        /// トリガ出力を取得します。
        /// </summary>
        /// <param name="id"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        public long MICRO_USB2_getTriggerOutput(long id, ref long output)
        {
            // Reads the trigger output setting as a 4-byte value.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;

            char[] cparameter;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }

                cparameter = new char[4];

                //コマンド送信
                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_GET_TRIGGER_OUTPUT, null, 0, ref cparameter, 4, ref comm_size) != false)
                {
                    // The decoded value is returned without range checking and is not cached.
                    output = ChngType.AryCharToLong(cparameter);
                    lRtn = NOERROR;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;
        }

        /// <summary>
        /// トリガ出力を設定します。
        /// </summary>
        /// <param name="id"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        public long MICRO_USB2_setTriggerOutput(long id, long output)
        {
            // Sets the trigger output. It accepts the same two values as the polarity setter and
            // follows the same send pattern.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }
                // Only 1 and 3 pass; anything else returns ERR_TRG_OUTPUT without contacting the
                // device.
                if (output != 1 && output != 3)
                {
                    return ERR_TRG_OUTPUT;
                }

                char[] crecieve = new char[4];
                char[] cparameter = new char[4];

                cparameter = ChngType.LongToAryChar((ulong)output);
                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_SET_TRIGGER_OUTPUT, cparameter, 4, ref crecieve, 4, ref comm_size) != false)
                {
                    lRtn = NOERROR;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;
        }

        /// <summary>
        /// ADOFFSETを取得します。
        /// </summary>
        /// <param name="id"></param>
        /// <param name="offset"></param>
        /// <param name="strCheck"></param>
        /// <returns></returns>
        public long MICRO_USB2_getAdOffset(long id, ref long offset, string strCheck)
        {
            // Reads the current AD offset and caches it in the device object.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (string.Compare(strCheck, D_FENRAREL_CHECK, false) != 0)
                {
                    return ERR_INVALID_HPKCHECK;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }

                char[] cBuffer = new char[4];

                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_GET_AD_OFFSET, null, 0, ref cBuffer, 4, ref comm_size) != false)
                {
                    // AddCamDevice passes m_lADOffset itself by ref, so during discovery the out
                    // parameter and the cache are the same field.
                    offset = ChngType.AryCharToLong(cBuffer);
                    g_paCamDevice[deviceNo].m_lADOffset = offset;

                    lRtn = NOERROR;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;

        }


        /// <summary>
        /// ADOFFSETを設定します。
        /// </summary>
        /// <param name="id"></param>
        /// <param name="offset"></param>
        /// <param name="strCheck"></param>
        /// <returns></returns>
        public long MICRO_USB2_setAdOffset(long id, long offset, string strCheck)
        {
            // Sets the AD offset after checking it against the range the device reports on this
            // call.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;
            Usb2Struct.AdOffsetProperty AdOffsetProperty = null;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (string.Compare(strCheck, D_FENRAREL_CHECK, false) != 0)
                {
                    return ERR_INVALID_HPKCHECK;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }
                AdOffsetProperty = new Usb2Struct.AdOffsetProperty();
                // The range is fetched from the device on every call. Its return code is not
                // checked, so the bounds are whatever the property object holds afterwards.
                MICRO_USB2_getAdOffsetProperty(id, ref AdOffsetProperty, D_FENRAREL_CHECK);
                // Both bounds are inclusive. Example with a range of 0 to 255: 255 is sent, and
                // 256 returns ERR_OUTOFRANGE (20).
                if (offset < AdOffsetProperty.lower || offset > AdOffsetProperty.upper)
                {
                    return ERR_OUTOFRANGE;
                }

                char[] cBuffer = new char[4];
                char[] cBuffer2 = new char[4];

                cBuffer2 = ChngType.LongToAryChar((ulong)offset);

                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_SET_AD_OFFSET, cBuffer2, 4, ref cBuffer, 4, ref comm_size) != false)
                {

                    //設定したOFFSET値
                    lRtn = NOERROR;
                    // The cached offset changes only when the send succeeds; the 4-byte reply is
                    // not inspected.
                    g_paCamDevice[deviceNo].m_lADOffset = offset;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;


        }

        /// <summary>
        /// 校正係数の取得を行います。
        /// </summary>
        /// <param name="id"></param>
        /// <param name="index"></param>
        /// <param name="coefficient"></param>
        /// <returns></returns>
        public long MICRO_USB2_getCalibrationCoefficient(long id, long index, double[] coefficient)
        {
            // Reads one of two six-value calibration coefficient sets into the caller's array.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;

            char[] cBuffer = new char[4];
            char[] cBufferAll = new char[48];
            char[] cBufferOne = new char[8];


            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }
                // Only set 0 or set 1 can be requested; any other index gives
                // ERR_RANGE_COEFFICIENT.
                if (index < 0 || index > 1)
                {
                    return ERR_RANGE_COEFFICIENT;
                }

                // The same request is sent twice. The first reply is discarded, both buffers are
                // cleared, the index is encoded again, and only the second reply is decoded and
                // decides the result.
                cBuffer = ChngType.LongToAryChar((ulong)index);

                //不具合修正
                g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_GET_CALIBRATION_COEFFICIENT, cBuffer, 4, ref cBufferAll, 48, ref comm_size);

                Array.Clear(cBufferAll, 0, 48);
                Array.Clear(cBuffer, 0, 4);

                cBuffer = ChngType.LongToAryChar((ulong)index);

                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_GET_CALIBRATION_COEFFICIENT, cBuffer, 4, ref cBufferAll, 48, ref comm_size) != false)
                {
                    // The 48-byte reply holds six 8-byte doubles, and entry i comes from bytes i*8
                    // to i*8+7; for example, i=2 reads bytes 16 to 23. coefficient needs at least
                    // six elements, otherwise the index exception gives ERR_OTHER after the
                    // earlier entries were written.
                    for (int i = 0; i < 6; i++)
                    {
                        Array.Copy(cBufferAll, i * 8, cBufferOne, 0, 8);
                        coefficient[i] = ChngType.AryCharToDouble(cBufferOne);
                    }
                    lRtn = NOERROR;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;


        }


        /// <summary>
        /// 校正係数の設定を行います。
        /// </summary>
        /// <param name="id"></param>
        /// <param name="index"></param>
        /// <param name="coefficient"></param>
        /// <returns></returns>
        public long MICRO_USB2_setCalibrationCoefficient(long id, long index, double[] coefficient)
        {
            // Writes one of two six-value calibration coefficient sets to the device.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            int nOffset = 0;
            ulong comm_size = 0;

            char[] cBuffer = new char[4];
            char[] cBuffer2 = new char[4];
            char[] cBuffer3 = new char[8];
            char[] cBufferAll = new char[56];

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }
                if (index < 0 || index > 1)
                {
                    return ERR_RANGE_COEFFICIENT;
                }

                // The frame starts with the 4-byte index, followed by the six doubles.
                cBuffer = ChngType.LongToAryChar((ulong)index);

                Array.Copy(cBuffer, 0, cBufferAll, 0, 4);

                nOffset = 4;

                // Each coefficient takes 8 bytes at offsets 4, 12, 20, 28, 36 and 44. coefficient
                // must hold at least six values, otherwise the loop throws and ERR_OTHER is
                // returned.
                for (int i = 0; i < 6; i++)
                {
                    cBuffer3 = ChngType.DoubleToAryChar(coefficient[i]);
                    Array.Copy(cBuffer3, 0, cBufferAll, nOffset, 8);
                    nOffset = nOffset + 8;
                }

                // 52 bytes are sent (4 + 6 x 8) from the 56-byte buffer, whose last four bytes are
                // not sent. The 4-byte reply is not inspected.
                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_SET_CALIBRATION_COEFFICIENT, cBufferAll, 52, ref cBuffer2, 4, ref comm_size) != false)
                {
                    lRtn = NOERROR;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }
            return lRtn;
        }


        /// <summary>
        /// キャプチャ開始
        /// </summary>
        /// <returns></returns>
        public long MICRO_USB2_captureStart(long id)
        {
            // Starts a one-frame capture and launches the worker thread that collects it. Results
            // are then read through getCaptureStatus, getImageData and captureStop.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ushort wMod = 0;
            ulong comm_size = 0;
            ushort wRetMod = 0;

            char[] cMod = null;
            char[] cretmod = null;

            ThreadStart ts = null;
            long lFreq = 0;
            long lStartTm = 0;
            bool bStateRtn = false;
            byte[] origin = null;

            try
            {
                // The lock is held for the whole call, including thread startup, and the finally
                // block releases it on every early return as well.
                Monitor.Enter(m_syncObject);

                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }

                // Buffers for exactly one frame are prepared, and the capture flag is raised
                // before the start command, so other calls on this device see ERR_CAPTURE from
                // this point. Both failure paths below lower the flag again.
                g_paCamDevice[deviceNo].m_nDataCount = CAPTURE_SHOT;
                g_paCamDevice[deviceNo].AlocImageBuffer(CAPTURE_SHOT);

                g_paCamDevice[deviceNo].m_nCaptureFrame = CAPTURE_SHOT;
                g_paCamDevice[deviceNo].SetCaptureFlag(true);

                wMod = (ushort)g_paCamDevice[deviceNo].m_lCaptureMode;

                cMod = new char[2];
                cretmod = new char[2];
                // BitConverter returns the bytes in machine order, and swapping them puts the high
                // byte first on a little-endian machine; for example, mode 2 becomes {0x00, 0x02}.
                origin = BitConverter.GetBytes(wMod);
                cMod[0] = (char)origin[1];
                cMod[1] = (char)origin[0];

                // The timer frequency and start count are taken just before the command and stored
                // in the device object only when the capture thread is launched.
                g_paCamDevice[deviceNo].QueryPerformanceFrequencyWrap(ref lFreq);
                g_paCamDevice[deviceNo].QueryPerformanceCounterWrap(ref lStartTm);
                //キャプチャーコマンド送信
                bStateRtn = g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_CAPTURE_START, cMod, 2, ref cretmod, 2, ref comm_size);

                if (bStateRtn == true)
                {
                    wRetMod = ChngType.AryCharToShort(cretmod);
                    // Only the reply value 0x0100 starts the capture thread. Any other reply, or a
                    // failed send, clears the capture flag again and returns ERR_OTHER.
                    if (wRetMod == 0x0100)
                    {
                        // m_nSerialNo is the only channel to the worker thread, so it is written
                        // before the thread is created and must not change until the start event
                        // is set.
                        m_nSerialNo = id;

                        ts = new ThreadStart(CaptureThread);
                        g_hCapThread[deviceNo] = new Thread(ts);

                        g_paCamDevice[deviceNo].m_lFreq = lFreq;
                        g_paCamDevice[deviceNo].m_lStartTime = lStartTm;

                        // The event is reset before Start so that WaitOne cannot return on a
                        // signal left over from an earlier capture.
                        g_hThreadStart.Reset();
                        g_hCapThread[deviceNo].Start();      //スレッド立ち上げ
                        Thread.Sleep(1);
                        if (g_hCapThread[deviceNo] != null)
                        {
                            // WaitOne has no timeout, so this call does not return, and the lock
                            // stays held, until CaptureThread sets the event.
                            g_hThreadStart.WaitOne();
                            lRtn = NOERROR;
                        }
                    }
                    else
                    {
                        g_paCamDevice[deviceNo].SetCaptureFlag(false);
                        return ERR_OTHER;
                    }
                }
                else
                {
                    g_paCamDevice[deviceNo].SetCaptureFlag(false);
                    return ERR_OTHER;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }
            finally
            {
                Monitor.Exit(m_syncObject);
            }

            return lRtn;
        }


        /// <summary>
        /// イベント設定
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="eventid">eventId</param>
        /// <param name="hEvent">イベント</param>
        /// <param name="strCheck"></param>
        /// <returns></returns>
        public long MICRO_USB2_setEventHandle(long id, long eventid, ManualResetEvent hEvent, string strCheck)
        {
            // Registers a caller-supplied event for capture begin, capture end or abort on one
            // device.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                // Handles can be changed only while no capture is running on this device, so they
                // must be registered before MICRO_USB2_captureStart.
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (string.Compare(strCheck, D_FENRAREL_CHECK, false) != 0)
                {
                    return ERR_INVALID_HPKCHECK;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }

                // Each accepted id is passed through unchanged, so the device object receives the
                // same number the caller used.
                switch (eventid)
                {
                    case EVENT_NOTIFY_CAPTURE_BEGIN:
                        g_paCamDevice[deviceNo].SetEventHandle(EVENT_NOTIFY_CAPTURE_BEGIN, hEvent);
                        lRtn = NOERROR;
                        break;
                    case EVENT_NOTIFY_CAPTURE_END:
                        g_paCamDevice[deviceNo].SetEventHandle(EVENT_NOTIFY_CAPTURE_END, hEvent);
                        lRtn = NOERROR;
                        break;
                    case EVENT_NOTIFY_ABORT_CAPTURE:
                        g_paCamDevice[deviceNo].SetEventHandle(EVENT_NOTIFY_ABORT_CAPTURE, hEvent);
                        lRtn = NOERROR;
                        break;
                    default:
                        lRtn = ERR_NOTIFY_EVENT;
                        break;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;
        }


        /// <summary>
        /// キャプチャ状态を取得
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <returns>DLL内部状态</returns>
        public long MICRO_USB2_getCaptureStatus(long id)
        {
            // Polls capture progress. It has no capture-flag test because it is meant to run
            // during a capture.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            long lCurrentFrameNo = 0;
            long lSpanTime = 0;
            long lStartTime = 0;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }
                // The error flag is checked before the status. An aborted capture reports
                // ERR_CAPTURE_ABORT even if GetCaptureStatus would still answer.
                if (g_paCamDevice[deviceNo].m_bCaptureErrFlag == true)
                {
                    return ERR_CAPTURE_ABORT;
                }
                if (g_paCamDevice[deviceNo].GetCaptureStatus(ref lCurrentFrameNo, ref lSpanTime, ref lStartTime) == false)
                {
                    return ERR_NOT_CAPTURING;
                }
                // Any frame count above zero counts as done, because captureStart asks for one
                // frame. DONE_CAPTURING has the same value as NOERROR.
                if (lCurrentFrameNo > 0)
                {
                    lRtn = DONE_CAPTURING;
                }
                else
                {
                    lRtn = NOW_CAPTURING;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }
            return lRtn;
        }


        /// <summary>
        /// 画像取得
        /// </summary>
        /// <param name="id"></param>
        /// <param name="imageData"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        public long MICRO_USB2_getImageData(long id, ref UInt16[] imageData, ref ulong[] time)
        {
            // Copies the captured frame and its time stamps into the caller's arrays, then
            // releases the device buffer.
            bool bResult = false;
            int deviceNo = 0;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }


                // Frame index 0 and a count of one are used. The buffer is released only after a
                // successful copy, so on ERR_IMAGE_GET the captured data stays in the device
                // object.
                bResult = g_paCamDevice[deviceNo].GetImageData(0, imageData, 1, time);
                if (bResult == false)
                {
                    return ERR_IMAGE_GET;
                }
                g_paCamDevice[deviceNo].ReleaseBuffer();
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return NOERROR;
        }


        /// <summary>
        /// ヘッダー付き画像取得
        /// </summary>
        /// <param name="id"></param>
        /// <param name="headerData"></param>
        /// <param name="imageData"></param>
        /// <param name="time"></param>
        /// <param name="strCheck"></param>
        /// <returns></returns>
        public long MICRO_USB2_getImageHeaderData(long id, ref UInt16[] headerData, ref UInt16[] imageData, ref ulong[] time, string strCheck)
        {
            // Like getImageData, but also copies the frame header and requires the check string.
            bool bResult = false;
            int deviceNo = 0;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (string.Compare(strCheck, D_FENRAREL_CHECK, false) != 0)
                {
                    return ERR_INVALID_HPKCHECK;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }

                // The image is copied first and the header second. The buffer is released only
                // when both copies succeed, so a header failure leaves the frame available.
                bResult = g_paCamDevice[deviceNo].GetImageData(0, imageData, 1, time);
                if (bResult == false)
                {
                    return ERR_IMAGE_GET;
                }

                bResult = g_paCamDevice[deviceNo].GetImageHeader(0, headerData, 1);
                if (bResult == false)
                {
                    return ERR_IMAGE_GET;
                }

                g_paCamDevice[deviceNo].ReleaseBuffer();
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return NOERROR;
        }


        /// <summary>
        /// キャプチャストップ
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public long MICRO_USB2_captureStop(long id)
        {
            // Ends a capture. It has no capture-flag test, so it can also be called when no
            // capture is running.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }

                //取りすぎていた場合のトリガ停止
                //Trriger OutのHIGHを落とす
                g_paCamDevice[deviceNo].AbortCapture();

                // The returned code comes from CaptureStop, and AbortCapture's result is not used.
                // The buffer is released whatever CaptureStop returned.
                lRtn = g_paCamDevice[deviceNo].CaptureStop();
                g_paCamDevice[deviceNo].ReleaseBuffer();
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;
        }

        /// <summary>
        /// EEPROMユーザーエリアからデータ読み出しを行います。
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="address">ユーザーエリア内の読み出し開始アドレス</param>
        /// <param name="data">EEPROMから取得するデータを格納する配列</param>
        /// <param name="length">EEPROMから取得するデータの長さ</param>
        /// <param name="strCheck">許可文字列</param>
        /// <returns></returns>
        public long MICRO_USB2_readEepromUserArea(long id, UInt16 address, ref byte[] data, UInt32 length, string strCheck)
        {
            // Reads from the user area by offsetting the address and delegating to
            // MICRO_USB2_readEeprom.
            int deviceNo = 0;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (string.Compare(strCheck, D_FENRAREL_CHECK, false) != 0)
                {
                    return ERR_INVALID_HPKCHECK;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            // User addresses are relative to USER_AREA_TOP; for example, address 16 reads EEPROM
            // address 400, and the sum is cast back to 16 bits. readEeprom repeats every test
            // above, so the device state is refreshed twice per call.
            return MICRO_USB2_readEeprom(id, (UInt16)(address + USER_AREA_TOP), ref data, length, strCheck);
        }

        /// <summary>
        /// EEPROMユーザーエリアへのデータ書き込みを行います。
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="address">ユーザーエリア内の書き込み開始アドレス</param>
        /// <param name="data">EEPROMに書き込むデータを格納した配列ポインタ</param>
        /// <param name="length">EEPROMに書き込むデータの長さ</param>
        /// <param name="strCheck">許可文字列</param>
        /// <returns></returns>
        public long MICRO_USB2_writeEepromUserArea(long id, UInt16 address, ref byte[] data, UInt32 length, string strCheck)
        {
            // Writes to the user area with the same offset as the read and delegates to
            // MICRO_USB2_writeEeprom.
            int deviceNo = 0;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (string.Compare(strCheck, D_FENRAREL_CHECK, false) != 0)
                {
                    return ERR_INVALID_HPKCHECK;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }


            // Address 0 here is EEPROM address 384. data and length are passed unchanged, and the
            // delegate builds the frame.
            return MICRO_USB2_writeEeprom(id, (UInt16)(address + USER_AREA_TOP), ref data, length, strCheck);
        }


        /// <summary>
        /// ADMODEを取得する
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="ADMode">ADMODE用変数</param>
        /// <param name="strCheck">許可文字列</param>
        /// <returns></returns>
        public long MICRO_USB2_getADMode(long id, ref long ADMode, string strCheck)
        {
            // Reads the AD mode and caches it in the device object.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;

            char[] cparameter = null;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (string.Compare(strCheck, D_FENRAREL_CHECK, false) != 0)
                {
                    return ERR_INVALID_HPKCHECK;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }
                cparameter = new char[4];

                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_GET_AD_MODE, null, 0, ref cparameter, 4, ref comm_size) != false)
                {
                    // The mode is returned and cached as received, without range checking.
                    ADMode = ChngType.AryCharToLong(cparameter);

                    g_paCamDevice[deviceNo].m_lADMode = ADMode;

                    lRtn = NOERROR;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;
        }


        /// <summary>
        /// ADMODEを設定する
        /// </summary>
        /// <param name="id">デバイスID</param>
        /// <param name="ADMode">ADMODE用変数</param>
        /// <param name="strCheck">許可文字列</param>
        /// <returns></returns>
        public long MICRO_USB2_setADMode(long id, long ADMode, string strCheck)
        {
            // Sets the AD mode to 0 or 1.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (string.Compare(strCheck, D_FENRAREL_CHECK, false) != 0)
                {
                    return ERR_INVALID_HPKCHECK;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }
                // Only 0 and 1 are accepted, and any other value returns before the send.
                if (ADMode != 0 && ADMode != 1)
                {
                    return ERR_INVALID_HPKCHECK;
                }

                char[] crecieve = new char[4];
                char[] cparameter = new char[4];

                cparameter = ChngType.LongToAryChar((ulong)ADMode);

                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_SET_AD_MODE, cparameter, 4, ref crecieve, 4, ref comm_size) != false)
                {
                    // The cached mode is decoded from the parameter bytes that were just sent, not
                    // from the reply.
                    ADMode = ChngType.AryCharToLong(cparameter);
                    g_paCamDevice[deviceNo].m_lADMode = ADMode;
                    lRtn = NOERROR;
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;
        }


        /// <summary>
        /// EEPROMからデータ読み出しを行います。
        /// </summary>
        /// <param name="id">デバイスＩＤ</param>
        /// <param name="address">読み出し開始アドレス</param>
        /// <param name="data">読み出しデータ</param>
        /// <param name="length">データ長</param>
        /// <param name="strCheck">許認可用文字</param>
        /// <returns></returns>
        public long MICRO_USB2_readEeprom(long id, UInt16 address, ref byte[] data, UInt32 length, string strCheck)
        {
            // Reads length bytes starting at an EEPROM address into the caller's array.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;
            char[] cBuffer = null;
            UInt16[] wBuffer = null;
            int i = 0;

            try
            {
                // The buffer is sized before any test runs. A length of 0 gives an empty buffer
                // and a request for zero words.
                cBuffer = new char[length];
                wBuffer = new UInt16[2];

                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (string.Compare(strCheck, D_FENRAREL_CHECK, false) != 0)
                {
                    return ERR_INVALID_HPKCHECK;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }

                // The request is two 16-bit words: the start address and the length in 16-bit
                // words. For example, length 10 asks for 5 words, and an odd length rounds the
                // word count down.
                wBuffer[0] = address;
                wBuffer[1] = (UInt16)(length / 2);

                char[] cparameter = new char[4];
                cparameter = ChngType.AryShortToAryChar(wBuffer, 2);

                if (cBuffer != null)
                {
                    if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_READ_EEPROM, cparameter, 4, ref cBuffer, length, ref comm_size) != false)
                    {

                        // data must hold at least length bytes. Convert.ToByte throws for a
                        // character above 255, which the catch turns into ERR_OTHER.
                        for (i = 0; i < length; i++)
                        {
                            data[i] = Convert.ToByte(cBuffer[i]);
                        }

                        lRtn = NOERROR;
                    }
                    else
                    {
                        lRtn = ERR_EEPROM;
                    }
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }

            return lRtn;
        }


        /// <summary>
        /// EEPROMへのデータ書き込みを行います。
        /// </summary>
        /// <param name="id">デバイスＩＤ</param>
        /// <param name="address">書き込み開始アドレス</param>
        /// <param name="data">書き込みデータ</param>
        /// <param name="length">データ長</param>
        /// <param name="strCheck">許認可用文字</param>
        /// <returns></returns>
        public long MICRO_USB2_writeEeprom(long id, ushort address, ref byte[] data, uint length, string strCheck)
        {
            // Writes length bytes from data to an EEPROM address in a single command.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;
            char[] cBuffer = null;
            char[] cBuffer2 = null;
            UInt16[] wBuffer = new UInt16[2];

            try
            {
                cBuffer = new char[2];
                // The frame is 4 header bytes followed by the data: the address in bytes 0 and 1,
                // the word count in bytes 2 and 3, and the data from byte 4 on. For example,
                // length 6 sends 10 bytes with a word count of 3.
                cBuffer2 = new char[length + 4];
                wBuffer[0] = address;
                wBuffer[1] = (UInt16)(length / 2);

                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bFirmUsable == false)
                {
                    return ERR_FIRM_CURRPUTED;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (string.Compare(strCheck, D_FENRAREL_CHECK, false) != 0)
                {
                    return ERR_INVALID_HPKCHECK;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }


                UInt16 wret;
                if (cBuffer2 != null)
                {
                    Array.Copy(ChngType.ShortToAryChar(wBuffer[0]), 0, cBuffer2, 0, 2);
                    Array.Copy(ChngType.ShortToAryChar(wBuffer[1]), 0, cBuffer2, 2, 2);
                    Array.Copy(data, 0, cBuffer2, 4, length);
                    if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_WRITE_EEPROM, cBuffer2, length + 4, ref cBuffer, 2, ref comm_size) != false)
                    {
                        // The 2-byte reply must decode to 0 for success, unlike the capture-mode
                        // and firmware commands, which expect 1. Any other value, or a failed
                        // send, gives ERR_EEPROM.
                        wret = ChngType.AryCharToShort(cBuffer);
                        if (wret == 0)
                        {
                            lRtn = NOERROR;
                        }
                        else
                        {
                            lRtn = ERR_EEPROM;
                        }
                    }
                    else
                    {
                        lRtn = ERR_EEPROM;
                    }
                }
            }
            catch (Exception)
            {
                return ERR_OTHER;
            }
            return lRtn;
        }


        /// <summary>
        /// ファームウェアのブートバージョン取得
        /// </summary>
        /// <param name="id">デバイスＩＤ</param>
        /// <param name="strVersion">ブートバージョンが返される</param>
        /// <param name="strCheck">許認可用文字</param>
        /// <returns></returns>
        public long MICRO_USB2_GetBootVersion(long id, ref string strVersion, string strCheck)
        {
            // Reads the boot version string. GetBootSize depends on it, and it skips the
            // firmware-usable test.
            long lRtn = ERR_OTHER;
            int deviceNo = 0;
            ulong comm_size = 0;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(id, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                if (g_bFirmUpdate == true)
                {
                    return ERR_FIRMUPDATE_ON;
                }
                if (g_paCamDevice[deviceNo].m_bCaptureFlag == true)
                {
                    return ERR_CAPTURE;
                }
                if (string.Compare(strCheck, D_FENRAREL_CHECK, false) != 0)
                {
                    return ERR_INVALID_HPKCHECK;
                }
                if (g_paCamDevice[deviceNo].IsRemoveDevice() == true)
                {
                    return ERR_OTHER;
                }

                // The boot version is read as a fixed 32-byte string. This call also skips the
                // m_bFirmUsable check.
                char[] cparameter = new char[32];

                if (g_paCamDevice[deviceNo].SentCommand(MICRO_USB2_FIRM_GET_BOOT_VERSION, null, 0, ref cparameter, 32, ref comm_size) != false)
                {
                    // AryCharToString receives all 32 characters, and GetBootSize reads the
                    // character at index 4 of the result.
                    strVersion = ChngType.AryCharToString(cparameter, 32);
                    lRtn = NOERROR;
                }
            }
            catch (Exception)
            {
                lRtn = ERR_OTHER;
            }

            return lRtn;
        }


        /// <summary>
        /// デバイスのクラス消去
        /// </summary>
        internal void DeleteObject()
        {
            // Releases every registered device and resets the count to zero.
            int deviceNo = 0;
            try
            {
                // The WinUSB handle of every occupied slot is closed and the slot marked empty;
                // g_bOpen and any named mutex are left as they are. An exception ends the loop and
                // is swallowed, so later slots keep their objects and the count is not reset.
                for (deviceNo = 0; deviceNo < MAX_CAMERA_DEVICE; deviceNo++)
                {
                    if (g_paCamDevice[deviceNo] != null)
                    {
                        g_paCamDevice[deviceNo].winusb.WinUSB_close();
                        g_paCamDevice[deviceNo] = null;
                        g_alSerialNo[deviceNo] = MAXULONG;
                        g_alDeviceNo[deviceNo] = MAXULONG;
                    }
                }
                usbDevices = null;
                // A zero count is what MICRO_USB2_initialize and
                // MICRO_USB2_getModuleConnectionList treat as not initialized.
                g_nConnectCamCount = 0;
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// デバイスの検出、追加
        /// </summary>
        /// <param name="rnCameraCount">見つかったデバイスの数</param>
        /// <returns></returns>
        internal bool AddCamDevice(ref int rnCameraCount)
        {
            // Enumerates USB devices, builds a CamDevice for each, and primes its cached values
            // through the public getters.
            bool bRtn = false;//正常終了フラグ
            bool bFind = true;
            int i, nDeviceCount = 0;
            Usb2Struct.SpectroInformation information = null;
            string strMutexName = "";

            try
            {
                information = new Usb2Struct.SpectroInformation();

                if (information == null)
                {
                    return false;
                }
                //デバイス検索
                //UsbDeviceクラスを生成
                usbDevices = new UsbDevice();
                //検索メソッドを呼ぶ・見つかったデバイスの数はカメラカウントに格納していく
                nDeviceCount = usbDevices.getDeviceList();
                //見つかったデバイスの数が0以上だったら動く
                if (nDeviceCount > 0)
                {
                    // Found devices fill slots 0 to nDeviceCount - 1 in enumeration order. More
                    // than MAX_CAMERA_DEVICE devices make the slot index throw, and the method
                    // then returns false.
                    for (i = 0; i < nDeviceCount; i++)
                    {
                        g_paCamDevice[i] = new CamDevice();
                        bFind = true;
                        // This is the same per-slot mutex name that MICRO_USB2_open uses. If the
                        // mutex already exists, this slot gets a CamDevice holding only the opened
                        // mutex handle, with no WinUSB setup and no serial.
                        strMutexName = string.Format("{0} {1}", "MICRO_USB2_CLR", i);

                        try
                        {
                            g_paCamDevice[i].m_hDevMutex = Mutex.OpenExisting(strMutexName);
                        }
                        catch (WaitHandleCannotBeOpenedException)
                        {
                            bFind = false;
                        }
                        if (bFind == false)
                        {
                            // WinUSB receives the enumeration index. The serial number used by
                            // every public call is the device's nDevnum, while the device number
                            // is the slot index.
                            g_paCamDevice[i].winusb = new WinUSB(i);
                            g_paCamDevice[i].winusb.WinUSB_init();
                            //USB関係の処理
                            g_paCamDevice[i].m_USBRMVCHK = new USBRemovableCheck();
                            g_paCamDevice[i].m_USBRMVCHK.SetDevicePath(g_paCamDevice[i].winusb.m_devicePath);

                            g_alSerialNo[i] = g_paCamDevice[i].winusb.nDevnum;
                            g_alDeviceNo[i] = i;

                            //パイプIDをセット
                            g_paCamDevice[i].eIn1 = g_paCamDevice[i].winusb.WinUSB_getBulkInPipeId(0);
                            // Two bulk-in pipes and one bulk-out pipe are taken from the interface
                            // before OpenDevice runs.
                            g_paCamDevice[i].eIn2 = g_paCamDevice[i].winusb.WinUSB_getBulkInPipeId(1);
                            g_paCamDevice[i].eOut = g_paCamDevice[i].winusb.WinUSB_getBulkOutPipeId(0);

                            //デバイスのオープン
                            bRtn = g_paCamDevice[i].OpenDevice();
                            // The setup reads form a chain: AD offset, unit information, exposure
                            // time, exposure cycle. Each runs only if everything before it
                            // succeeded, and each result lands in the device object. They go
                            // through the public methods, so each one repeats the serial lookup
                            // and the state refresh.
                            if (bRtn == true)
                            {
                                if (MICRO_USB2_getAdOffset(g_alSerialNo[i], ref g_paCamDevice[i].m_lADOffset, D_FENRAREL_CHECK) != NOERROR)
                                {
                                    bRtn = false;
                                }
                            }
                            if (bRtn == true)
                            {
                                //ユニット情報取得
                                if (MICRO_USB2_getSpectroInformation(g_alSerialNo[i], ref information) == NOERROR)
                                {
                                    // The unit string from the spectro information becomes the
                                    // device object's unit id.
                                    g_paCamDevice[i].SetUnitID(information.unit);
                                }
                                else
                                {
                                    bRtn = false;
                                }
                            }
                            if (bRtn == true)
                            {
                                //露光時間の取得
                                if (MICRO_USB2_getExposureTime(g_alSerialNo[i], ref g_paCamDevice[i].m_dExposureTime) != NOERROR)
                                {
                                    bRtn = false;
                                }
                            }

                            if (bRtn == true)
                            {
                                //露光周期の取得
                                if (MICRO_USB2_getExposureCycle(g_alSerialNo[i], ref g_paCamDevice[i].m_dExposureCycle, D_FENRAREL_CHECK) != NOERROR)
                                {
                                    bRtn = false;
                                }
                            }
                        }
                    }
                }
                //USBカメラ連結状態をcoounterにセットする
                rnCameraCount = nDeviceCount;
            }
            catch (Exception)
            {
                return false;
            }

            // The result is the bRtn value left by the last device that went through setup, and it
            // stays false when no device is found. rnCameraCount receives every found device,
            // including those skipped because their mutex already existed.
            return bRtn;
        }


        /// <summary>
        /// シリアルからデバイスナンバーを読む
        /// </summary>
        /// <param name="lSerial"></param>
        /// <param name="riDeviceNo"></param>
        /// <returns></returns>
        internal bool ChangeSerialToDeviceNo(long lSerial, ref int riDeviceNo)
        {
            // Maps a serial number to its slot's device number. Every public device call starts
            // here.
            bool bRtn = false;
            try
            {
                // Every lookup first refreshes device state, so any public call can drop an
                // unplugged device and lower g_nConnectCamCount as a side effect.
                UpdateDeviceState();

                // MAXULONG marks an empty slot and is never looked up.
                if (lSerial == MAXULONG)
                {
                    return bRtn;
                }
                else
                {
                    int i;
                    //デバイス数だけ回してデバイス番号を読みに行く
                    for (i = 0; i < MAX_CAMERA_DEVICE; i++)
                    {
                        // The first matching slot wins. riDeviceNo is left unchanged when nothing
                        // matches, which is why callers act on the return value before indexing.
                        if (g_alSerialNo[i] == lSerial)
                        {
                            riDeviceNo = (int)g_alDeviceNo[i];
                            bRtn = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return bRtn;
        }


        /// <summary>
        /// 状態更新
        /// </summary>
        internal void UpdateDeviceState()
        {
            // 接続USBカメラ数分
            try
            {
                // For each occupied slot whose CheckDevice fails, the WinUSB handle is closed, the
                // object dropped, the serial set to MAXULONG and the count lowered by one. The
                // slot's device number and open flag keep their values, and lookups skip the slot
                // because its serial no longer matches. An exception ends the sweep early.
                for (int i = 0; i < MAX_CAMERA_DEVICE; i++)
                {
                    //デバイス配列が空っぽでなかったら
                    if (g_paCamDevice[i] != null)
                    {
                        if (g_paCamDevice[i].CheckDevice() != true)
                        {
                            //デバイスが外れていたら解放する
                            g_paCamDevice[i].winusb.WinUSB_close();
                            g_paCamDevice[i] = null;
                            g_alSerialNo[i] = MAXULONG;
                            g_nConnectCamCount--;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// スペクトラム取得
        /// </summary>
        /// <param name="lSirialNo"></param>
        /// <returns></returns>
        internal long RecImageData(long lSirialNo)
        {
            // Runs on the capture thread. It returns ERR_DEVICE_GET if the device is gone by the
            // time of this lookup, -1 on an exception, and otherwise the device object's own
            // result, which CaptureThread does not use.
            long nRtn = -1;
            int deviceNo = 0;

            try
            {
                //デバイス番号取得
                if (ChangeSerialToDeviceNo(lSirialNo, ref deviceNo) == false)
                {
                    return ERR_DEVICE_GET;
                }
                nRtn = g_paCamDevice[deviceNo].RecImageData();
            }
            catch (Exception)
            {
                return -1;
            }

            return nRtn;
        }


        /// <summary>
        /// ブートの最大サイズを取得する処理
        /// </summary>
        /// <param name="id"></param>
        /// <param name="nBootSize"></param>
        /// <returns></returns>
        internal long GetBootSize(long id, ref int nBootSize)
        {
            // Chooses the boot part size from the boot version so that firmware writing knows how
            // large the boot part is.
            long lRtn = ERR_OTHER;
            string strVer = null;

            try
            {
                strVer = "";
                lRtn = MICRO_USB2_GetBootVersion(id, ref strVer, D_FENRAREL_CHECK);

                if (lRtn != NOERROR)
                {
                    return lRtn;
                }
                // The character at index 4 of the version selects the size: 0x33 gives
                // MAX_BOOT_SIZE_1 and 0x32 gives MAX_BOOT_SIZE. A version shorter than five
                // characters throws, which returns ERR_OTHER with nBootSize unchanged.
                if (strVer[4] == 0x33)
                {
                    nBootSize = MAX_BOOT_SIZE_1;
                }
                else if (strVer[4] == 0x32)
                {
                    nBootSize = MAX_BOOT_SIZE;
                }
                else if ((MessageBox.Show("Is the size in the boot part 30000?", "FirmUpdate", MessageBoxButtons.YesNo)) == DialogResult.Yes)
                {
                    // Any other character asks the user in a modal yes/no box. Yes selects 30000
                    // and No selects 20000, and the call blocks until the user answers.
                    nBootSize = MAX_BOOT_SIZE_1;
                }
                else
                {
                    nBootSize = MAX_BOOT_SIZE;
                }
            }
            catch (Exception)
            {
                lRtn = ERR_OTHER;
            }

            return lRtn;
        }


        /// <summary>
        /// キャプチャーを行うスレッドの呼び出し先
        /// </summary>
        internal void CaptureThread()
        {
            try
            {
                // The serial number is read before the start event is signalled, so a following
                // captureStart cannot overwrite it first. captureStart can return while
                // RecImageData is still acquiring. Exceptions end the thread silently, so failures
                // show up only through the capture status calls.
                long nSerialNo = m_nSerialNo;
                g_hThreadStart.Set();
                RecImageData(nSerialNo);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// モデル名の取得
        /// </summary>
        /// <param name="iDeviceNo"></param>
        /// <param name="pszFirmModelName"></param>
        /// <param name="dwBufferSize"></param>
        /// <returns></returns>
        internal bool GetModelNo(int iDeviceNo, ref string pszFirmModelName, uint dwBufferSize)
        {
            // Finds the model name in the device id text and looks up its firmware entry in the
            // INI file next to this assembly.
            ModuleComm.CAMERA_DEVICEID_FORMAT stDeviceID = new ModuleComm.CAMERA_DEVICEID_FORMAT();
            char[] cszModelName = new char[10];
            string stModelName = "";
            string stIniPath = "";
            char[] pszDeviceModelName = new char[MAX_PATH];
            char[] szMyPath = new char[MAX_PATH];

            try
            {
                string st2 = "";
                int i2 = -1;

                // m_bBoardType chooses which model prefix is searched for in stDeviceID.stModel,
                // and the name runs from the match to the end of that text.
                if (g_paCamDevice[iDeviceNo].m_bBoardType == true)
                {
                    //基盤が上
                    st2 = Convert.ToString(stDeviceID.stModel);
                    i2 = st2.IndexOf("C9732");

                    if (i2 != -1)
                    {
                        stModelName = st2.Substring(i2);
                    }
                }
                else
                {
                    st2 = Convert.ToString(stDeviceID.stModel);
                    i2 = st2.IndexOf("C9260");

                    if (i2 != -1)
                    {
                        stModelName = st2.Substring(i2);
                    }
                }

                // If the prefix is missing, the method returns false before the INI file is
                // touched.
                if (i2 == -1)
                {
                    return false;
                }
                // The caller's buffer size must cover at least the ten characters of the section
                // name.
                if (dwBufferSize < 10)
                {
                    return false;
                }


                // ToCharArray(0, 10) needs at least ten characters in the name, otherwise it
                // throws and the method returns false. The tenth character is then overwritten
                // with a terminator, leaving a nine-character section name.
                cszModelName = stModelName.ToCharArray(0, 10);
                cszModelName[9] = '\0';

                // The directory is copied through the MAX_PATH buffer, so a directory longer than
                // 260 characters throws here and returns false.
                for (i2 = 0; i2 < g_szMyPath.Length; i2++)
                {
                    szMyPath[i2] = g_szMyPath[i2];
                }
                st2 = new string(szMyPath, 0, g_szMyPath.Length);
                stIniPath = st2;

                // The INI name adds 13 characters, so the directory may be at most 246 characters
                // long: 246 + 13 = 259 passes, while 247 + 13 = 260 fails.
                if (stIniPath.Length + STR_INIFILE_NAME.Length >= MAX_PATH)
                {
                    return false;
                }

                stIniPath += STR_INIFILE_NAME;

                char[] cInst = new char[2];
                cInst = "FW".ToCharArray();

                // Looks up key FW in the section named after the model, using the model name
                // itself as the default. dwBufferSize limits how much the API writes into the
                // 260-character buffer.
                GetPrivateProfileString(cszModelName, cInst, cszModelName, pszDeviceModelName, dwBufferSize, stIniPath.ToCharArray());
                // The result always spans all MAX_PATH characters, so whatever follows the API's
                // terminator stays in the string as null characters.
                pszFirmModelName = new string(pszDeviceModelName, 0, (int)MAX_PATH);

            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// ROMへフラッシュを書き込んだ文字を送る処理
        /// </summary>
        /// <param name="iDeviceNo"></param>
        /// <param name="stPath"></param>
        /// <param name="nDialogFlag"></param>
        /// <returns></returns>
        internal bool SentRomData(int iDeviceNo, string stPath, long nDialogFlag)
        {
            // Sends a text file to the device one line per command after announcing the ROM write.
            // The progress dialog is updated when nDialogFlag is nonzero.
            bool bRtn = false;
            StreamReader Sr = null;
            string str;
            int i = 0;
            ushort uret = 0;
            ulong comm_size = 0;
            uint uirow = 0;

            try
            {
                // A null path or a missing file returns false without contacting the device.
                if (stPath != null)
                {
                    if (File.Exists(stPath) == true)
                    {
                        Sr = new StreamReader(new FileStream(stPath, FileMode.Open));

                        if (Sr != null)
                        {
                            // The file is read once only to count its lines for the progress
                            // value, then rewound after the device accepts the write start.
                            while ((str = Sr.ReadLine()) != null)
                            {
                                uirow++;
                            }
                            char[] cret = new char[2];

                            // ROM_WRITE_START must answer 0x0001; any other answer or a failed
                            // send returns false with nothing written.
                            if (g_paCamDevice[iDeviceNo].SentCommand(CAMERA_REQUEST_ROM_WRITE_START, null, 0, ref cret, 2, ref comm_size) != false)
                            {
                                uret = ChngType.AryCharToShort(cret);

                                if (uret == 0x0001)
                                {
                                    Sr.BaseStream.Seek(0, SeekOrigin.Begin);
                                    char[] cr;

                                    try
                                    {
                                        cr = new char[1024];

                                        // An empty file still sends the start command and then
                                        // returns true, having written no lines.
                                        bRtn = true;
                                        while ((str = Sr.ReadLine()) != null)
                                        {
                                            // Each line becomes one ROM_WRITE command of exactly
                                            // its length. Only the send result is checked, not the
                                            // 2-byte reply, and the first failed send ends the
                                            // loop with false.
                                            Array.Resize<char>(ref cr, str.Length);
                                            cr = ChngType.StringToAryChar(str, str.Length);

                                            if (g_paCamDevice[iDeviceNo].SentCommand(CAMERA_REQUEST_ROM_WRITE, cr, (uint)cr.Length, ref cret, 2, ref comm_size) == false)
                                            {
                                                bRtn = false;
                                                break;
                                            }
                                            // Progress goes up to 90 percent and is computed as
                                            // 90.0 / uirow * i with i incremented after use. For
                                            // example, with 200 lines the first line reports 0 and
                                            // the 101st reports 45.
                                            if (nDialogFlag != 0)
                                            {
                                                g_paFirmVerUp.FirmUpDlg_SetParsent((int)(90.0 / uirow * i++));
                                            }

                                            // Thread.Sleep(0) gives up the rest of the time slice
                                            // between lines.
                                            Thread.Sleep(0);
                                        }
                                    }
                                    catch (OutOfMemoryException)
                                    {
                                        bRtn = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                bRtn = false;
            }

            // The reader is closed on every path, including after a caught exception.
            if (Sr != null)
            {
                Sr.Close();
            }

            return bRtn;
        }


        /// <summary>
        /// フラッシュを書き込み許可を設定する処理
        /// </summary>
        /// <param name="iDeviceNo"></param>
        /// <param name="b30000"></param>
        /// <returns></returns>
        internal bool SentRomRWSoft(int iDeviceNo, bool b30000)
        {
            // Puts the device into firmware write mode, streams an embedded firmware table in
            // chunks, and then starts the ROM write.
            ulong uliCount = 0;
            ulong uliSendata = 0;
            ulong uliTotal = 0;
            bool bret = false;
            ushort uwret = 0;
            ulong comm_size = 0;
            char[] cRwrite = null;
            FWriteR18u FWrite_Ver3 = null;

            try
            {
                //Rフォルダの中にファームがある
                cRwrite = new char[1024];

                FWrite_Ver3 = new FWriteR18u();
                char[] cret = new char[2];

                // Write mode must answer 0x0001; any other answer or a failed send returns false
                // before any data goes out.
                if (g_paCamDevice[iDeviceNo].SentCommand(CAMERA_REQUEST_FW_RW_MODE, null, 0, ref cret, 2, ref comm_size) != false)
                {
                    uwret = ChngType.AryCharToShort(cret);

                    if (uwret != 0x0001)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
                //バージョン3
                uliCount = 0;
                // b30000 selects which of the two tables in FWriteR18u is streamed, and uliTotal
                // is that table's length.
                uliTotal = (ulong)(b30000 == true ? FWrite_Ver3.byFWriteR18u30000.Length : FWrite_Ver3.byFWriteR18u.Length);
                while (uliCount < uliTotal)
                {
                    // Chunks are at most 1015 bytes, so a 2500-byte table goes out as 1015, 1015
                    // and 470. Each chunk's reply must be 0x0001, otherwise the method returns
                    // false immediately.
                    if ((uliTotal - uliCount) > 1015)
                    {
                        uliSendata = 1015;
                    }
                    else
                    {
                        uliSendata = uliTotal - uliCount;
                    }

                    if (b30000 == true)
                    {
                        // cRwrite is reused for every chunk. Only the first uliSendata entries are
                        // sent, so bytes left over from a longer earlier chunk are not included.
                        Array.Copy(FWrite_Ver3.byFWriteR18u30000, (int)uliCount, cRwrite, 0, (int)uliSendata);
                    }
                    else
                    {
                        Array.Copy(FWrite_Ver3.byFWriteR18u, (int)uliCount, cRwrite, 0, (int)uliSendata);
                    }

                    uliCount = uliCount + uliSendata;

                    char[] cret2 = new char[2];

                    if (g_paCamDevice[iDeviceNo].SentCommand(CAMERA_REQUEST_FW_RW_SOFT, cRwrite, (uint)uliSendata, ref cret2, 2, ref comm_size) != false)
                    {
                        uwret = ChngType.AryCharToShort(cret2);

                        if (uwret == 0x0001)
                        {
                            continue;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }

                char[] cret3 = null;

                // The final start command goes out with no reply buffer and a reply length of 0,
                // so only the send result decides success.
                if (g_paCamDevice[iDeviceNo].SentCommand(CAMERA_REQUEST_FW_ROMWRITE_START, null, 0, ref cret3, 0, ref comm_size) == false)
                {
                    return false;
                }
                bret = true;
            }
            catch (Exception)
            {
                return false;
            }

            return bret;
        }
    }
}
