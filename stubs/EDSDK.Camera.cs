// Stand-in for the camera and its native SDK layer (see EDSDK.cs): the simulated camera's
// properties, commands, live view, Wi-Fi settings, BLE and pass-through.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace com.selnevel.eos
{
	public partial class EDSDK
	{
		private static Dictionary<int, object> sProperties;
		private static Dictionary<int, int[]> sPropertyDescs;
		private static Dictionary<int, int[]> sCustomFunctions;
		private static TimeSpan sClockOffset;
		private const int PropID_UTCTime = 0x01000016;
		private const int PropID_AvailableShots = 0x40A;
		private const int PropID_PushMode = 0x01000447;
		private const int PropID_MovieParam = 0x01000423;
		// What the camera does not let a caller change.
		private static readonly int[] sReadOnly = { 0x2, 0x8, 0xC, 0x60, PropID_AvailableShots, 0x416, 0x01000001, 0x0F000008, 0x01000415 };

		private static void initProperties()
		{
			// In this stub every property starts from a fixed value held in memory and changes
			// only through the set calls below; a real camera reports its own name, model and
			// current settings.
			sProperties = new Dictionary<int, object>
			{
				{ 0x2, "Stand-in Camera" }, { 0x8, 100 }, { 0xC, Path.GetFileName(sCard) },
				{ 0x60, new byte[] { 0x02, 0x00, 0x5E, 0x10, 0x00, 0x01 } },
				{ PropID_ImageQuality, 0x0013FF0F }, { 0x106, 0 }, { 0x400, 3 }, { PropID_DriveMode, 0 },
				{ PropID_ISOSpeed, 0x48 }, { PropID_MeteringMode, 3 }, { PropID_AFMode, 0 }, { PropID_Av, 0x30 },
				{ PropID_Tv, 0x60 }, { PropID_ExposureCompensation, 0 }, { 0x416, 1 }, { 0x444, 0 },
				{ PropID_Evf_OutputDevice, 0 }, { PropID_Evf_Mode, 1 }, { 0x504, 0 }, { 0x50E, 2 }, { PropID_Record, 0 },
				{ 0x01000000, 0 }, { 0x01000001, (int)MODEL_ID }, { 0x01000017, 0 }, { 0x01000018, 0 },
				{ 0x01000019, 0 }, { 0x0100005A, new EdsNetworkSetInfoArray() }, { 0x0100005B, new EdsNetActInfoArray() },
				{ 0x0100005C, new EdsNetActInfoArray() }, { 0x01000415, 0 }, { 0x01000422, 0 }, { PropID_MovieParam, 0x00000110 },
				{ 0x01000425, 0 }, { 0x01000431, 0 }, { 0x01000433, 0 }, { 0x0100043E, 0 }, { 0x01000438, 0 },
				{ PropID_PushMode, 0 }, { 0x0100044D, new int[] { 0x0013FF0F, 6000, 4000, 0x0113FF0F, 3984, 2656 } },
				{ 0x0100050F, 0 }, { 0x0F000008, 0 },
			};
			sPropertyDescs = new Dictionary<int, int[]>
			{
				{ 0x400, new int[] { 0, 1, 2, 3, 4, 9, 22 } },
				{ PropID_DriveMode, new int[] { 0x00, 0x01, 0x10, 0x11 } },
				{ PropID_ISOSpeed, new int[] { 0x00, 0x48, 0x50, 0x58, 0x60, 0x68, 0x70 } },
				{ PropID_MeteringMode, new int[] { 1, 3, 4, 5 } },
				{ PropID_AFMode, new int[] { 0, 1, 2 } },
				{ PropID_Av, new int[] { 0x28, 0x2B, 0x2D, 0x30, 0x33, 0x35, 0x38, 0x40, 0x48, 0x50 } },
				{ PropID_Tv, new int[] { 0x0C, 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x68, 0x70, 0x78, 0x80, 0x88, 0x90 } },
				{ PropID_ExposureCompensation, new int[] { 0xF0, 0xF3, 0xF5, 0xF8, 0xFB, 0xFD, 0x00, 0x03, 0x05, 0x08, 0x0B, 0x0D, 0x10 } },
				{ 0x106, new int[] { 0, 1, 2, 3, 4, 5, 8, 9 } },
				{ PropID_ImageQuality, new int[] { 0x0013FF0F, 0x0113FF0F, 0x0064FF0F, 0x00640013 } },
			};
			sCustomFunctions = new Dictionary<int, int[]> { { 1, new int[] { 0 } }, { 2, new int[] { 1, 0 } }, { 3, new int[] { 0, 0, 1 } } };
			sClockOffset = TimeSpan.Zero;
		}

		/// <summary>
		/// A property's value now: the stored one, or for the clock and the shots left one computed
		/// from the time and the card's free space.
		/// </summary>
		private static object propertyValue(int inPropertyID, int inParam)
		{
			lock (sLock)
			{
				if (sProperties == null) return null;
				if (inPropertyID == PropID_CFn)
				{
					int[] cfn;
					return sCustomFunctions.TryGetValue(inParam, out cfn) ? cfn.Clone() : null;
				}
				if (inPropertyID == PropID_AvailableShots)
				{
					// Shots left are the free space of the drive holding the card folder divided
					// by 6,000,000 bytes, e.g. 60,000,000,000 free bytes give 10,000; a real
					// camera counts them itself from its own card.
					return (int)Math.Min(int.MaxValue, new DriveInfo(sCard).AvailableFreeSpace / 6000000L);
				}
				if (inPropertyID == PropID_UTCTime)
				{
					// The clock here is the host's UTC time plus an offset that setting this
					// property stores, not a clock kept by a camera.
					DateTime now = DateTime.UtcNow + sClockOffset;
					return new EdsTime { Year = now.Year, Month = now.Month, Day = now.Day, Hour = now.Hour, Minute = now.Minute, Second = now.Second, Milliseconds = now.Millisecond };
				}
				object value;
				if (!sProperties.TryGetValue(inPropertyID, out value)) return null;
				return value is Array ? ((Array)value).Clone() : value;
			}
		}

		public static int EdsGetPropertySize(IntPtr inRef, int inPropertyID, int inParam, out EdsDataType outDataType, out int outSize)
		{
			outDataType = EdsDataType.Unknown;
			outSize = 0;
			if (camera(inRef) == null) return ERR_INVALID_HANDLE;
			object value = propertyValue(inPropertyID, inParam);
			if (value == null) return ERR_PROPERTIES_UNAVAILABLE;
			if (inPropertyID == PropID_CFn)
			{
				outDataType = EdsDataType.UInt32;
				outSize = 4 * ((int[])value).Length;
			}
			else if (inPropertyID == PropID_MovieParam || value is byte[] || value is EdsNetworkSetInfoArray || value is EdsNetActInfoArray)
			{
				outDataType = EdsDataType.ByteBlock;
				outSize = value is byte[] ? ((byte[])value).Length : Marshal.SizeOf(value);
			}
			else if (value is int) { outDataType = EdsDataType.UInt32; outSize = 4; }
			else if (value is string) { outDataType = EdsDataType.String; outSize = ((string)value).Length + 1; }
			else if (value is int[]) { outDataType = EdsDataType.UInt32_Array; outSize = 4 * ((int[])value).Length; }
			else if (value is EdsTime) { outDataType = EdsDataType.Time; outSize = Marshal.SizeOf(value); }
			return EDS_ERR_OK;
		}

		private static int readProperty<T>(IntPtr inRef, int inPropertyID, int inParam, out T outData)
		{
			outData = default(T);
			if (camera(inRef) == null) return ERR_INVALID_HANDLE;
			object value = propertyValue(inPropertyID, inParam);
			if (value == null) return ERR_PROPERTIES_UNAVAILABLE;
			if (!(value is T)) return ERR_INVALID_PARAMETER;
			outData = (T)value;
			return EDS_ERR_OK;
		}

		public static int EdsGetPropertyData(IntPtr inRef, int inPropertyID, int inParam, out int outData)
		{
			return readProperty(inRef, inPropertyID, inParam, out outData);
		}

		public static int EdsGetPropertyData(IntPtr inRef, int inPropertyID, int inParam, out int[] outData)
		{
			return readProperty(inRef, inPropertyID, inParam, out outData);
		}

		public static int EdsGetPropertyData(IntPtr inRef, int inPropertyID, int inParam, out string outData)
		{
			return readProperty(inRef, inPropertyID, inParam, out outData);
		}

		public static int EdsGetPropertyData(IntPtr inRef, int inPropertyID, int inParam, out byte[] outData)
		{
			return readProperty(inRef, inPropertyID, inParam, out outData);
		}

		public static int EdsGetPropertyData(IntPtr inRef, int inPropertyID, int inParam, out EdsTime outData)
		{
			return readProperty(inRef, inPropertyID, inParam, out outData);
		}

		public static int EdsGetPropertyData(IntPtr inRef, int inPropertyID, int inParam, out EdsNetworkSetInfoArray outData)
		{
			return readProperty(inRef, inPropertyID, inParam, out outData);
		}

		public static int EdsGetPropertyData(IntPtr inRef, int inPropertyID, int inParam, out EdsNetActInfoArray outData)
		{
			return readProperty(inRef, inPropertyID, inParam, out outData);
		}

		public static int EdsGetPropertyDesc(IntPtr inRef, int inPropertyID, out EdsPropertyDesc outDesc)
		{
			outDesc = new EdsPropertyDesc();
			if (camera(inRef) == null) return ERR_INVALID_HANDLE;
			int[] desc;
			if (!sPropertyDescs.TryGetValue(inPropertyID, out desc)) return ERR_PROPERTIES_UNAVAILABLE;
			outDesc.NumElements = desc.Length;
			outDesc.PropDesc = (int[])desc.Clone();
			return EDS_ERR_OK;
		}

		/// <summary>
		/// Stores the value and tells the property handler, as the camera reports every change. A
		/// value of the wrong type or outside the allowed list is refused.
		/// </summary>
		public static int EdsSetPropertyData(IntPtr inRef, int inPropertyID, EdsDataType inDataType, int inParam, object inData)
		{
			CameraObject cam = camera(inRef);
			if (cam == null) return ERR_INVALID_HANDLE;
			int err = storeProperty(inPropertyID, inDataType, inData);
			if (err != EDS_ERR_OK) return err;
			firePropertyEvent(cam, 0x101, inPropertyID, inParam);
			afterPropertyChange(cam, inPropertyID);
			return EDS_ERR_OK;
		}

		private static int storeProperty(int inPropertyID, EdsDataType inDataType, object inData)
		{
			lock (sLock)
			{
				if (Array.IndexOf(sReadOnly, inPropertyID) >= 0) return ERR_PROPERTIES_UNAVAILABLE;
				if (inPropertyID == PropID_UTCTime && inDataType == EdsDataType.Time && inData is EdsTime)
				{
					EdsTime t = (EdsTime)inData;
					sClockOffset = new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second, t.Milliseconds) - DateTime.UtcNow;
					return EDS_ERR_OK;
				}
				object old;
				if (!sProperties.TryGetValue(inPropertyID, out old)) return ERR_PROPERTIES_UNAVAILABLE;
				bool asInt = inDataType == EdsDataType.UInt32 || inDataType == EdsDataType.Int32;
				if (inData == null || old.GetType() != inData.GetType() || (old is int && !asInt)) return ERR_INVALID_PARAMETER;
				int[] desc;
				if (sPropertyDescs.TryGetValue(inPropertyID, out desc) && Array.IndexOf(desc, (int)inData) < 0) return ERR_INVALID_PARAMETER;
				sProperties[inPropertyID] = inData;
				return EDS_ERR_OK;
			}
		}

		/// <summary>The property each display-info id shows, -1 where it shows none.</summary>
		private static readonly int[] sDispInfoProperties = { -1, PropID_Tv, PropID_Av, PropID_ISOSpeed, -1, PropID_ExposureCompensation };

		/// <summary>
		/// What the camera does on its own after a change: its display shows the new exposure
		/// values, and a transfer mode that is switched on asks for the card's still images.
		/// </summary>
		private static void afterPropertyChange(CameraObject inCamera, int inPropertyID)
		{
			int dispInfoID = Array.IndexOf(sDispInfoProperties, inPropertyID);
			if (dispInfoID > 0) fireStateEvent(inCamera, 0x31B, dispInfoID);
			if (inPropertyID == PropID_PushMode && (int)sProperties[PropID_PushMode] != 0) fireObjectEvent(inCamera, 0x211, sVolume);
		}

		// ---------------------------------------------------------------------------------------
		// Commands

		private static bool sFocused;
		private static int sLensDrive;
		private static bool sMovieMode;
		private static int sZoomPosition = 50;
		private static Point sFramePoint = new Point(-1, -1);
		private static int sSaveTo;
		private static bool sUILocked;
		private static bool sBlePairing;

		public static int EdsSendCommand(IntPtr inCameraRef, int inCommand, int inParam)
		{
			CameraObject cam = camera(inCameraRef);
			if (cam == null) return ERR_INVALID_HANDLE;
			switch (inCommand)
			{
				case EdsCameraCommand_PressShutterButton:
					int press = inParam & 0xFFFF;
					bool autofocus = (inParam >> 16) == 0;
					if (press != 0 && press != 1 && press != 3) return ERR_INVALID_PARAMETER;
					if (press != 0 && autofocus) focus(cam, true);
					if (press == 3) return shoot(cam);
					break;
				case 258: // live view AF
					focus(cam, inParam != 0);
					break;
				case 259: // drive the focus lens
					sLensDrive = inParam;
					sFocused = false;
					break;
				case 263: // still/movie switch on
				case 264: // and off, refused while a movie is recorded
					if ((int)sProperties[PropID_Record] != 0) return ERR_DEVICE_BUSY;
					sMovieMode = inCommand == 263;
					break;
				case 269: // power zoom
					sZoomPosition = Math.Max(0, Math.Min(100, sZoomPosition + Math.Sign(inParam) * 10));
					fireStateEvent(cam, 0x311, 0x1 | (inParam != 0 ? 0x4 : 0));
					break;
				case 1: // the host knows the camera will shut down
					break;
				default:
					// Only the commands above are handled, and they change nothing but this stub's
					// own state and events; any other command id gets not-supported here, whereas
					// the SDK accepts more camera commands.
					return ERR_NOT_SUPPORTED;
			}
			return EDS_ERR_OK;
		}

		private static void focus(CameraObject inCamera, bool inOn)
		{
			sFocused = inOn;
			if (inOn) fireStateEvent(inCamera, 0x309, 1);
		}

		public static int EdsSetFramePoint(IntPtr inCameraRef, int inX, int inY)
		{
			if (camera(inCameraRef) == null) return ERR_INVALID_HANDLE;
			if (inX < 0 || inY < 0) return ERR_INVALID_PARAMETER;
			sFramePoint = new Point(inX, inY);
			sFocused = false;
			return EDS_ERR_OK;
		}

		public static int SaveTo(IntPtr inCameraRef, int inSaveTo)
		{
			if (camera(inCameraRef) == null) return ERR_INVALID_HANDLE;
			sSaveTo = inSaveTo;
			return EDS_ERR_OK;
		}

		/// <summary>
		/// Status 0 locks the camera's own controls (param 1 also ends live view), 1 unlocks them;
		/// the display state follows.
		/// </summary>
		public static int EdsSendStatusCommand(IntPtr inCameraRef, int inStatusCommand, int inParam)
		{
			CameraObject cam = camera(inCameraRef);
			if (cam == null) return ERR_INVALID_HANDLE;
			if (inStatusCommand != 0 && inStatusCommand != 1) return ERR_INVALID_PARAMETER;
			sUILocked = inStatusCommand == 0;
			if (sUILocked && inParam == 1) EndEvf(inCameraRef, 0);
			fireStateEvent(cam, 0x31B, 0);
			return EDS_ERR_OK;
		}

		public static int EdsGetDispInfoData(IntPtr inCameraRef, int inDispInfoID, DispInfo outInfo)
		{
			if (camera(inCameraRef) == null) return ERR_INVALID_HANDLE;
			if (outInfo == null) return ERR_INVALID_PARAMETER;
			if (inDispInfoID == 0)
			{
				outInfo.mType = 0;
				outInfo.mState = sUILocked ? 0 : 1;
				return EDS_ERR_OK;
			}
			if (inDispInfoID < 0 || inDispInfoID >= sDispInfoProperties.Length || sDispInfoProperties[inDispInfoID] < 0) return ERR_NOT_SUPPORTED;
			outInfo.mType = 1;
			outInfo.mKind = 1;
			outInfo.mValue = (int)propertyValue(sDispInfoProperties[inDispInfoID], 0);
			return EDS_ERR_OK;
		}

		// ---------------------------------------------------------------------------------------
		// Live view

		private static int sLiveViewFrame;

		public static int StartEvf(IntPtr inCameraRef, int inParam)
		{
			return EdsSetPropertyData(inCameraRef, PropID_Evf_OutputDevice, EdsDataType.UInt32, 0, inParam);
		}

		public static int EndEvf(IntPtr inCameraRef, int inParam)
		{
			return EdsSetPropertyData(inCameraRef, PropID_Evf_OutputDevice, EdsDataType.UInt32, 0, inParam);
		}

		/// <summary>
		/// One frame while an output device is set: the newest image of the card scaled down (or a
		/// drawn one on an empty card), with one focus point at the touch AF position.
		/// </summary>
		public static int EdsDownloadEvfImage(IntPtr inCameraRef, EvfImageData outData)
		{
			CameraObject cam = camera(inCameraRef);
			if (cam == null || outData == null) return ERR_INVALID_HANDLE;
			// Live view here never shows a sensor image: a frame is the newest picture of the card
			// folder scaled to at most 640 pixels on its longer side (6000 by 4000 gives 640 by
			// 427), or, on an empty card, a drawn picture that shifts with the frame count.
			if ((int)propertyValue(PropID_Evf_OutputDevice, 0) == 0) return EDS_ERR_OBJECT_NOTREADY;
			string newest = newestImage();
			Bitmap frame;
			if (newest != null)
			{
				using (Bitmap source = new Bitmap(newest)) frame = scaled(source, 640);
			}
			else
			{
				frame = drawn(640, 427, sLiveViewFrame);
			}
			using (frame)
			{
				sLiveViewFrame++;
				outData.mJpeg = jpeg(frame);
				outData.mWidth = frame.Width;
				outData.mHeight = frame.Height;
				outData.mZoom = 0;
				outData.mZoomRect = new EdsRect { x = 0, y = 0, width = frame.Width, height = frame.Height };
				int x = sFramePoint.X >= 0 ? Math.Min(sFramePoint.X, frame.Width - 1) : frame.Width / 2;
				int y = sFramePoint.Y >= 0 ? Math.Min(sFramePoint.Y, frame.Height - 1) : frame.Height / 2;
				EdsFocusPoint point = new EdsFocusPoint { valid = 1, selected = 1, justFocus = sFocused ? 1 : 0, rect = new EdsRect { x = Math.Max(0, x - 20), y = Math.Max(0, y - 20), width = 40, height = 40 } };
				outData.mFocusInfo = new EdsFocusInfo { imageRect = outData.mZoomRect, pointNumber = 1, focusPoint = new EdsFocusPoint[] { point }, executeMode = 0 };
				outData.mPzMinPos = 0;
				outData.mPzMaxPos = 100;
				outData.mPzCurPos = sZoomPosition;
			}
			return EDS_ERR_OK;
		}

		private static Bitmap drawn(int inWidth, int inHeight, int inSeed)
		{
			Bitmap bitmap = new Bitmap(inWidth, inHeight);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.FromArgb(40 + inSeed * 37 % 180, 90, 140));
				g.FillEllipse(Brushes.Orange, inWidth / 4 + inSeed % 50, inHeight / 4, inWidth / 3, inHeight / 3);
			}
			return bitmap;
		}

		private static Bitmap scaled(Image inSource, int inLongSide)
		{
			double scale = inLongSide <= 0 ? 1.0 : Math.Min(1.0, (double)inLongSide / Math.Max(inSource.Width, inSource.Height));
			Bitmap bitmap = new Bitmap(Math.Max(1, (int)Math.Round(inSource.Width * scale)), Math.Max(1, (int)Math.Round(inSource.Height * scale)));
			using (Graphics g = Graphics.FromImage(bitmap)) g.DrawImage(inSource, 0, 0, bitmap.Width, bitmap.Height);
			return bitmap;
		}

		private static byte[] jpeg(Image inImage)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				inImage.Save(stream, ImageFormat.Jpeg);
				return stream.ToArray();
			}
		}

		// ---------------------------------------------------------------------------------------
		// Wi-Fi settings, BLE and pass-through

		private static Dictionary<int, byte[]> sWftSettings = new Dictionary<int, byte[]>();
		private static int sWftSettingNumber;

		public static int EdsGetWftData(IntPtr inCameraRef, int inNumber, IntPtr outSize, IntPtr outData)
		{
			if (camera(inCameraRef) == null) return ERR_INVALID_HANDLE;
			byte[] data;
			if (!sWftSettings.TryGetValue(inNumber, out data)) return ERR_PROPERTIES_UNAVAILABLE;
			Marshal.WriteInt32(outSize, data.Length);
			Marshal.Copy(data, 0, outData, data.Length);
			return EDS_ERR_OK;
		}

		public static int EdsSetWftData(IntPtr inCameraRef, int inNumber, int inSize, byte[] inData)
		{
			if (camera(inCameraRef) == null) return ERR_INVALID_HANDLE;
			if (inData == null || inSize < 0 || inSize > inData.Length || inSize > 10000) return ERR_INVALID_PARAMETER;
			byte[] data = new byte[inSize];
			Array.Copy(inData, data, inSize);
			sWftSettings[inNumber] = data;
			return EDS_ERR_OK;
		}

		public static int EdsChangeWftSettingNumber(IntPtr inCameraRef, int inNumber)
		{
			if (camera(inCameraRef) == null) return ERR_INVALID_HANDLE;
			if (!sWftSettings.ContainsKey(inNumber)) return ERR_INVALID_PARAMETER;
			sWftSettingNumber = inNumber;
			return EDS_ERR_OK;
		}

		public static int EdsDeleteWftSettingNumber(IntPtr inCameraRef, int inType, int inNumber)
		{
			if (camera(inCameraRef) == null) return ERR_INVALID_HANDLE;
			if (!sWftSettings.Remove(inNumber)) return ERR_INVALID_PARAMETER;
			return EDS_ERR_OK;
		}

		/// <summary>
		/// Request 1 asks whether BLE can be used; request 2 starts pairing, which the camera
		/// answers with its pairing request.
		/// </summary>
		public static int EdsRequestBLE(IntPtr inCameraRef, int inRequest, int inParam, object inData)
		{
			CameraObject cam = camera(inCameraRef);
			if (cam == null) return ERR_INVALID_HANDLE;
			if (inRequest == 1) return EDS_ERR_OK;
			if (inRequest != 2) return ERR_INVALID_PARAMETER;
			sBlePairing = true;
			fireStateEvent(cam, 0x321, 1);
			return EDS_ERR_OK;
		}

		/// <summary>
		/// The BLE address is the camera's MAC address read as a number.
		/// </summary>
		public static int EdsGetBleAddress(IntPtr inCameraRef, ObjectContainer outAddress)
		{
			if (camera(inCameraRef) == null) return ERR_INVALID_HANDLE;
			long address = 0;
			foreach (byte b in (byte[])propertyValue(0x60, 0)) address = (address << 8) | b;
			outAddress.Object = address;
			return EDS_ERR_OK;
		}

		/// <summary>
		/// PTP pass-through: 0x0824 reads and 0x1825 writes a property (parameter 1 is its id, the
		/// data is its four bytes); any other operation is answered "operation not supported".
		/// </summary>
		public static int EdsSendCommandEx(IntPtr inCameraRef, int inCommand, EOSData.EOSPassThrough inOutPassThrough)
		{
			CameraObject cam = camera(inCameraRef);
			if (cam == null) return ERR_INVALID_HANDLE;
			if (inCommand != 4096 || inOutPassThrough == null) return ERR_INVALID_PARAMETER;
			int id = inOutPassThrough.getInParameter1();
			int response = 0x2005;
			object value = propertyValue(id, 0);
			if (inOutPassThrough.getInOperationCode() == 0x0824)
			{
				response = 0x2002;
				if (value is int)
				{
					inOutPassThrough.InOutReadData = (sbyte[])(Array)BitConverter.GetBytes((int)value);
					inOutPassThrough.setOutParameter1(4);
					response = 0x2001;
				}
			}
			else if (inOutPassThrough.getInOperationCode() == 0x1825)
			{
				sbyte[] data = inOutPassThrough.InWriteData;
				response = 0x2002;
				if (data != null && data.Length == 4 && storeProperty(id, EdsDataType.UInt32, BitConverter.ToInt32((byte[])(Array)data, 0)) == EDS_ERR_OK)
				{
					firePropertyEvent(cam, 0x101, id, 0);
					response = 0x2001;
				}
			}
			inOutPassThrough.setOutResponseCode(response);
			return EDS_ERR_OK;
		}
	}
}
