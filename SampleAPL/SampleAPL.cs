/*
 * Runs one measurement session with a spectrometer over USB and prints its spectra to the console.
 * Main hands a new USB wrapper to StartMeasure, which initializes the library, takes the first
 * listed module, reads its information, opens it, sets the capture mode and exposure, then polls
 * until five frames are read. Each failing step goes through ReportError, which ends the sequence
 * with the device's error code. The chosen device id is kept in a shared field used by every later
 * call.
 */
#define TRACE

using System;
using System.Diagnostics;
using System.Threading;
using MICRO_USB2_CLR_DLL;

internal enum E_CAPTUREMODE
{
	D_CAPTUREMODE_TRIGGER = 2,
	D_CAPTUREMODE_COUNT = 0,
}

internal partial class Module1
{
	internal static int Main(string[] args)
	{
		Console.WriteLine("Caltetix Minispectrometer Sample Application");
		// Any nonzero result from StartMeasure, whatever the device error code, becomes exit code
		// 1.
		if (0 == StartMeasure(new MICRO_USB2_CLR()))
		{
			return 0;
		}
		return 1;
	}

	private static int ReportError(int lReturn, string message)
	{
		// The {0:x04} format pads the code to four lowercase hex digits, so 26 prints as 001a.
		Console.Write("Error code 0x{0:x04}: " + message, lReturn);
		Console.ReadKey();
		return lReturn;
	}

	internal static int StartMeasure(MICRO_USB2_CLR hobjUSB)
	{
		int lReturn;
		short[] deviceIds;
		ushort deviceCount = 0;
		Usb2Struct.SpectroInformation spectroInfo;
		ushort[] imageData;
		ulong[] imageTime;
		int captureCount = 0;

		Console.Write("Opening Device............\n");
		if (hobjUSB == null)
		{
			return 1;
		}

		lReturn = (int)hobjUSB.MICRO_USB2_initialize();
		if (lReturn != 0)
		{
			return ReportError(lReturn, "Dll Can not be Initialized.");
		}

		// The list is written into this eight-slot buffer, and deviceCount receives how many
		// modules were found.
		deviceIds = new short[8];
		lReturn = (int)hobjUSB.MICRO_USB2_getModuleConnectionList(deviceIds, ref deviceCount);
		if (lReturn != 0)
		{
			return ReportError(lReturn, "Module Connection list failed.");
		}

		g_nDeviceId = deviceIds[0];

		spectroInfo = new Usb2Struct.SpectroInformation();
		lReturn = (int)hobjUSB.MICRO_USB2_getSpectroInformation(g_nDeviceId, ref spectroInfo);
		if (lReturn != 0)
		{
			return ReportError(lReturn, "MICRO_USB2_getSpectroInformation failed.");
		}

		lReturn = (int)hobjUSB.MICRO_USB2_open(g_nDeviceId);
		if (lReturn != 0)
		{
			return ReportError(lReturn, "Device can not be open.");
		}

		lReturn = (int)hobjUSB.MICRO_USB2_setCaptureMode(g_nDeviceId, (long)E_CAPTUREMODE.D_CAPTUREMODE_COUNT);
		if (lReturn != 0)
		{
			return ReportError(lReturn, "MICRO_USB2_setCaptureMode failed.");
		}

		lReturn = (int)hobjUSB.MICRO_USB2_setExposureTime(g_nDeviceId, 20000d);
		if (lReturn != 0)
		{
			return ReportError(lReturn, "MICRO_USB2_setExposureTime failed.");
		}

		Console.Write("Start Capture.............\n");
		lReturn = (int)hobjUSB.MICRO_USB2_captureStart(g_nDeviceId);
		if (lReturn != 0)
		{
			return ReportError(lReturn, "Data capture can not be start.");
		}

		Console.WriteLine("");
		Console.WriteLine("Image Data");

		// A status of 0 means a frame is ready; any other status only sleeps and polls again, so
		// the loop runs until five frames have been read.
		while (captureCount < 5)
		{
			lReturn = (int)hobjUSB.MICRO_USB2_getCaptureStatus(g_nDeviceId);
			Trace.WriteLine("APLLOGC++:CaptureStatus lReturn = " + lReturn.ToString());
			if (lReturn == 0)
			{
				// A fresh 288-sample buffer and a single timestamp slot are allocated for each
				// frame.
				imageData = new ushort[288];
				imageTime = new ulong[1];
				lReturn = (int)hobjUSB.MICRO_USB2_getImageData(g_nDeviceId, ref imageData, ref imageTime);
				Trace.WriteLine("APLLOGC++:getImageHeaderData lReturn = " + lReturn.ToString());
				if (lReturn != 0)
				{
					return ReportError(lReturn, "MICRO_USB2_getImageData failed.");
				}

				DisplayData(imageData);

				Console.Write("Stop Capture.........\n");
				// Capture is stopped after each frame and restarted only while fewer than five
				// frames are done, so none is running when the loop exits.
				lReturn = (int)hobjUSB.MICRO_USB2_captureStop(g_nDeviceId);
				if (lReturn != 0)
				{
					return ReportError(lReturn, "MICRO_USB2_captureStop failed.");
				}

				captureCount++;
				if (captureCount < 5)
				{
					Console.Write("Start Capture.............\n");
					lReturn = (int)hobjUSB.MICRO_USB2_captureStart(g_nDeviceId);
					if (lReturn != 0)
					{
						return ReportError(lReturn, "Data capture can not be start.");
					}
				}
			}
			Thread.Sleep(500);
		}

		lReturn = (int)hobjUSB.MICRO_USB2_close(g_nDeviceId);
		if (lReturn != 0)
		{
			return ReportError(lReturn, "Device can not be closed.");
		}

		lReturn = (int)hobjUSB.MICRO_USB2_uninitialize();
		if (lReturn != 0)
		{
			// A failure here is reported, but the method still returns 0.
			ReportError(lReturn, "MICRO_USB2_uninitialize failed.");
		}
		return 0;
	}

	internal static bool DisplayData(ushort[] aryusImageData)
	{
		for (int i = 0; i < aryusImageData.Length; i++)
		{
			// Each sample prints as four uppercase hex digits, so 4660 shows as 1234.
			Console.Write(string.Format("{0:X04} ", aryusImageData[i]));
		}
		Console.WriteLine("");
		return true;
	}
}
