// Stand-in for the camera and its native SDK layer, which these machines lack. It is not the
// vendor's library: it simulates one camera, written from the library's own calls, whose memory
// card is the folder named by the environment variable EOS_STUB_CARD. Every value it answers was
// stored by an earlier call, found on that folder, or computed from it.
using System;
using System.Collections.Generic;
using System.IO;

namespace com.selnevel.eos
{
	public partial class EDSDK
	{
		public static readonly IntPtr OBJ_NULL = IntPtr.Zero;

		public const int EDS_ERR_OK = 0x0;
		public const int EDS_ERR_INTERNAL_ERROR = 0x2;
		public const int EDS_ERR_OBJECT_NOTREADY = 0xA102;

		// Other results this stand-in gives.
		private const int ERR_NOT_SUPPORTED = 0x7;
		private const int ERR_DEVICE_NOT_FOUND = 0x80;
		private const int ERR_DEVICE_BUSY = 0x81;
		private const int ERR_FILE_IO = 0x20;
		private const int ERR_FILE_FORMAT_UNRECOGNIZED = 0x2C;
		private const int ERR_PROPERTIES_UNAVAILABLE = 0x50;
		private const int ERR_INVALID_PARAMETER = 0x60;
		private const int ERR_INVALID_HANDLE = 0x61;
		private const int ERR_NOT_INITIALIZED = 0x10000101;

		public const int EdsCameraCommand_PressShutterButton = 0x4;

		public const int PropID_Unknown = 0xFFFF;
		public const int PropID_Tv = 0x406;
		public const int PropID_Av = 0x405;
		public const int PropID_ISOSpeed = 0x402;
		public const int PropID_MeteringMode = 0x403;
		public const int PropID_ImageQuality = 0x100;
		public const int PropID_AFMode = 0x404;
		public const int PropID_DriveMode = 0x401;
		public const int PropID_ExposureCompensation = 0x407;
		public const int PropID_Evf_OutputDevice = 0x500;
		public const int PropID_Record = 0x510;
		public const int PropID_Evf_Mode = 0x501;
		public const int PropID_CFn = 0x9;

		public delegate int EdsPropertyEventHandler(int inEvent, int inPropertyID, int inParam, IntPtr inContext);
		public delegate int EdsObjectEventHandler(int inEvent, IntPtr inRef, IntPtr inContext);
		public delegate int EdsStateEventHandler(int inEvent, int inParam, IntPtr inContext);
		public delegate int EdsCameraAddedHandler(IntPtr inContext);
		public delegate int EdsCameraRemovedHandler(IntPtr inContext);

		public enum EdsDataType
		{
			Unknown = 0,
			String = 2,
			Int32 = 8,
			UInt32 = 9,
			ByteBlock = 14,
			Point = 21,
			Time = 23,
			UInt32_Array = 36,
		}

		public enum EdsFileAttribute
		{
			Normal = 0x0,
			ReadOnly = 0x1,
			Hidden = 0x2,
		}

		/// <summary>
		/// The box through which a call hands a value back; ObjectRef carries a new object's handle.
		/// </summary>
		public class ObjectContainer : MyUtilLibSDK.ObjectContainer
		{
			public IntPtr ObjectRef { get; internal set; }

			public ObjectContainer()
			{
			}

			public ObjectContainer(object inObject) : base(inObject)
			{
			}
		}

		public struct EdsDeviceInfo
		{
			public string szPortName;
			public string szDeviceDescription;
			public int DeviceSubType;
			public uint reserved;
		}

		public struct EdsVolumeInfo
		{
			public string szVolumeLabel;
			public int Access;
			public int StorageID;
		}

		public class VolumeInfo
		{
			public string mVolumeLabel;
			public int mAccess;
			public int mStorageID;

			public VolumeInfo(EdsVolumeInfo inInfo)
			{
				mVolumeLabel = inInfo.szVolumeLabel;
				mAccess = inInfo.Access;
				mStorageID = inInfo.StorageID;
			}
		}

		public struct EdsDirectoryItemInfo
		{
			public string szFileName;
			public int ObjectID;
			public uint GroupID;
			public bool isFolder;
			public int Format;
			public long Size;
			public long DateTime;
		}

		public class DirectoryItemInfo
		{
			public string mFileName;
			public int mObjectID;
			public uint mGroupID;
			public bool mIsFolder;
			public int mFormat;
			public long mSize;
			public long mDateTime;

			public DirectoryItemInfo(EdsDirectoryItemInfo inInfo)
			{
				mFileName = inInfo.szFileName;
				mObjectID = inInfo.ObjectID;
				mGroupID = inInfo.GroupID;
				mIsFolder = inInfo.isFolder;
				mFormat = inInfo.Format;
				mSize = inInfo.Size;
				mDateTime = inInfo.DateTime;
			}
		}

		public class USBDeviceInfo
		{
			public int mProductId;
			public string mDeviceName;
		}

		public class UPnPDeviceInfo
		{
			public string mFriendlyName;
			public string mMacAddress;
			public string mIPAddress;
			public string mNickName;
			public byte[] mInitiatorUUID;
			public int mUsbId;
		}

		public struct EdsPropertyDesc
		{
			public int NumElements;
			public int[] PropDesc;
		}

		public struct EdsTime
		{
			public int Year;
			public int Month;
			public int Day;
			public int Hour;
			public int Minute;
			public int Second;
			public int Milliseconds;
		}

		public struct EdsPoint
		{
			public int x;
			public int y;
		}

		public struct EdsRect
		{
			public int x;
			public int y;
			public int width;
			public int height;
		}

		public struct EdsFocusPoint
		{
			public int valid;
			public int selected;
			public int justFocus;
			public EdsRect rect;
		}

		public struct EdsFocusInfo
		{
			public EdsRect imageRect;
			public int pointNumber;
			public EdsFocusPoint[] focusPoint;
			public int executeMode;
		}

		public class DispInfo
		{
			public int mType;
			public int mState;
			public int mKind;
			public int mValue;
		}

		public class ImportInfo
		{
			public int mImportItemNum;
			public int mResizeSize;
			public int mResizeQuality;
		}

		public class TranscodeProgress
		{
			public int mPercent;
			public int mStatus;
			public IntPtr mObjectRef;
		}

		public class GpsTagObject
		{
			public int mObjectHandle;
			public DateTime mUTCTime;
		}

		public class LogOutput
		{
			public int mFormat;
			public int mDirection;
			public int mInit;
			public int mLiveView;
			public string mLogFilePath;
		}

		public class ThumbnailImagePropertyEx
		{
			public int mAvNumerator;
			public int mAvDenominator;
			public int mISO;
			public int mTvNumerator;
			public int mTvDenominator;
			public int mExpCompNumerator;
			public int mExpCompDenominator;
			public int mMovieDuration;
			public int mOrientation;
			public int mImageQuality;
			public bool mIsOtherCamera;
			public bool mIsTrimming;
			public DateTime mShootingTime;
			public object mGps;
		}

		public class GpsInfo
		{
			public string mGPSStatus;
			public double mGPSAltitude = -1;
			public int mGPSAltitudeRef = -1;
			public double mGPSLatitude;
			public string mGPSLatitudeRef;
			public double mGPSLongitude;
			public string mGPSLongitudeRef;
			public string mGPSDateStamp;
			public string mGPSTimeStamp;
		}

		public struct EdsNetworkSetInfoArray { }

		public struct EdsNetActInfoArray { }

		/// <summary>
		/// One live view frame: the JPEG and what the camera reports with it.
		/// </summary>
		public class EvfImageData
		{
			public byte[] mJpeg;
			public int mZoom;
			public EdsRect mZoomRect;
			public int mWidth;
			public int mHeight;
			public EdsFocusInfo mFocusInfo;
			public int mPzMaxPos;
			public int mPzMinPos;
			public int mPzCurPos;
		}

		// ---------------------------------------------------------------------------------------
		// Objects and their handles

		private class Handle
		{
			public int mRefs = 1;
			// Objects of the device itself (camera, volume, items) keep their handle while the SDK
			// runs, so the same file is always the same handle; the others go at their last release.
			public bool mPersistent;
		}

		private class ListObject : Handle
		{
			public List<IntPtr> mChildren = new List<IntPtr>();
		}

		private class CameraObject : Handle
		{
			public bool mSessionOpen;
			public EdsPropertyEventHandler mPropertyHandler;
			public EdsObjectEventHandler mObjectHandler;
			public EdsStateEventHandler mStateHandler;
			public IntPtr mPropertyContext, mObjectContext, mStateContext;
			public UPnPDeviceInfo mUPnP = new UPnPDeviceInfo();
			public string mMobileDevName;
		}

		private class VolumeObject : Handle
		{
			public string mRoot;
		}

		private class ItemObject : Handle
		{
			public string mPath;
			public int mObjectID;
		}

		private class CatalogObject : Handle
		{
			public Dictionary<string, int> mRatings = new Dictionary<string, int>();
		}

		private static readonly object sLock = new object();
		private static Dictionary<IntPtr, Handle> sHandles = new Dictionary<IntPtr, Handle>();
		private static Dictionary<string, IntPtr> sItemHandles = new Dictionary<string, IntPtr>();
		private static int sNextHandle = 0x1000;
		private static int sNextObjectID = 1;
		private static bool sInitialized;
		private static string sCard;
		private static IntPtr sCamera = IntPtr.Zero;
		private static IntPtr sVolume = IntPtr.Zero;
		private static EdsCameraAddedHandler sAddedHandler;
		private static EdsCameraRemovedHandler sRemovedHandler;

		private static IntPtr add(Handle inObject)
		{
			lock (sLock)
			{
				IntPtr handle = new IntPtr(sNextHandle++);
				sHandles[handle] = inObject;
				return handle;
			}
		}

		private static T get<T>(IntPtr inRef) where T : Handle
		{
			lock (sLock)
			{
				Handle obj;
				return sHandles.TryGetValue(inRef, out obj) ? obj as T : null;
			}
		}

		private static CameraObject camera(IntPtr inRef)
		{
			return (sInitialized && inRef == sCamera) ? get<CameraObject>(inRef) : null;
		}

		private static IntPtr retained(IntPtr inRef)
		{
			EdsRetain(inRef);
			return inRef;
		}

		/// <summary>
		/// The handle of a file or folder of the card; the same path always gives the same handle,
		/// and a new one gets the next object id.
		/// </summary>
		private static IntPtr itemHandle(string inPath)
		{
			lock (sLock)
			{
				IntPtr handle;
				if (!sItemHandles.TryGetValue(inPath, out handle))
				{
					handle = add(new ItemObject { mPath = inPath, mObjectID = sNextObjectID++, mPersistent = true, mRefs = 0 });
					sItemHandles[inPath] = handle;
				}
				return handle;
			}
		}

		public static int EdsInitializeSDK()
		{
			lock (sLock)
			{
				if (sInitialized) return EDS_ERR_OK;
				sCard = Environment.GetEnvironmentVariable("EOS_STUB_CARD");
				sInitialized = true;
				if (sCard != null && Directory.Exists(sCard))
				{
					sCard = Path.GetFullPath(sCard).TrimEnd(Path.DirectorySeparatorChar);
					sCamera = add(new CameraObject { mPersistent = true });
					sVolume = add(new VolumeObject { mRoot = sCard, mPersistent = true });
					initProperties();
				}
				else
				{
					sCard = null;
				}
			}
			return EDS_ERR_OK;
		}

		public static int EdsTerminateSDK()
		{
			lock (sLock)
			{
				if (!sInitialized) return ERR_NOT_INITIALIZED;
				sInitialized = false;
				sHandles.Clear();
				sItemHandles.Clear();
				sCamera = IntPtr.Zero;
				sVolume = IntPtr.Zero;
				sAddedHandler = null;
				sRemovedHandler = null;
				sLiveViewFrame = 0;
			}
			return EDS_ERR_OK;
		}

		public static int EdsRetain(IntPtr inRef)
		{
			lock (sLock)
			{
				Handle obj = get<Handle>(inRef);
				if (obj == null) return ERR_INVALID_HANDLE;
				obj.mRefs++;
				return EDS_ERR_OK;
			}
		}

		public static int EdsRelease(IntPtr inRef)
		{
			lock (sLock)
			{
				Handle obj = get<Handle>(inRef);
				if (obj == null) return ERR_INVALID_HANDLE;
				if (obj.mRefs > 0) obj.mRefs--;
				if (obj.mRefs == 0 && !obj.mPersistent) sHandles.Remove(inRef);
				return EDS_ERR_OK;
			}
		}

		public static int EdsGetChildCount(IntPtr inRef, out int outCount)
		{
			outCount = 0;
			Handle obj = get<Handle>(inRef);
			if (obj is ListObject) outCount = ((ListObject)obj).mChildren.Count;
			else if (obj is CameraObject) outCount = 1;
			else if (obj is VolumeObject || obj is ItemObject)
			{
				string[] entries = children(obj);
				if (entries == null) return ERR_INVALID_HANDLE;
				outCount = entries.Length;
			}
			else return ERR_INVALID_HANDLE;
			return EDS_ERR_OK;
		}

		public static int EdsGetChildAtIndex(IntPtr inRef, int inIndex, out IntPtr outRef)
		{
			outRef = OBJ_NULL;
			Handle obj = get<Handle>(inRef);
			if (obj is ListObject)
			{
				List<IntPtr> list = ((ListObject)obj).mChildren;
				if (inIndex < 0 || inIndex >= list.Count) return ERR_INVALID_PARAMETER;
				outRef = retained(list[inIndex]);
			}
			else if (obj is CameraObject)
			{
				if (inIndex != 0) return ERR_INVALID_PARAMETER;
				outRef = retained(sVolume);
			}
			else if (obj is VolumeObject || obj is ItemObject)
			{
				string[] entries = children(obj);
				if (entries == null) return ERR_INVALID_HANDLE;
				if (inIndex < 0 || inIndex >= entries.Length) return ERR_INVALID_PARAMETER;
				outRef = retained(itemHandle(entries[inIndex]));
			}
			else return ERR_INVALID_HANDLE;
			return EDS_ERR_OK;
		}

		public static int EdsGetParent(IntPtr inRef, out IntPtr outParentRef)
		{
			outParentRef = OBJ_NULL;
			Handle obj = get<Handle>(inRef);
			if (obj is VolumeObject)
			{
				outParentRef = retained(sCamera);
			}
			else if (obj is ItemObject)
			{
				string parent = Path.GetDirectoryName(((ItemObject)obj).mPath);
				outParentRef = retained(parent == sCard ? sVolume : itemHandle(parent));
			}
			else if (obj == null) return ERR_INVALID_HANDLE;
			return EDS_ERR_OK;
		}

		/// <summary>
		/// The entries of a folder of the card, folders and files alike, in name order.
		/// </summary>
		private static string[] children(Handle inFolder)
		{
			string path = inFolder is VolumeObject ? ((VolumeObject)inFolder).mRoot : ((ItemObject)inFolder).mPath;
			if (!Directory.Exists(path)) return null;
			string[] entries = Directory.GetFileSystemEntries(path);
			Array.Sort(entries, StringComparer.Ordinal);
			return entries;
		}

		// ---------------------------------------------------------------------------------------
		// Discovery, pairing and the session

		private const int USB_PRODUCT_ID = 0x32E1;
		private const uint MODEL_ID = 80000349;

		private static IntPtr newList(bool inWithCamera)
		{
			ListObject list = new ListObject();
			if (inWithCamera && sCamera != IntPtr.Zero) list.mChildren.Add(sCamera);
			return add(list);
		}

		/// <summary>
		/// Only the simulated camera is listed, and only when EOS_STUB_CARD named an existing
		/// folder at EdsInitializeSDK; otherwise the list is empty. The SDK instead lists the
		/// cameras that are actually connected.
		/// </summary>
		public static int EdsGetCameraList(out IntPtr outCameraListRef)
		{
			outCameraListRef = OBJ_NULL;
			if (!sInitialized) return ERR_NOT_INITIALIZED;
			outCameraListRef = newList(true);
			return EDS_ERR_OK;
		}

		public static int EdsGetUPnPCameraList(out IntPtr outCameraListRef)
		{
			return EdsGetCameraList(out outCameraListRef);
		}

		public static int EdsGetDeviceInfo(IntPtr inCameraRef, out EdsDeviceInfo outDeviceInfo)
		{
			outDeviceInfo = new EdsDeviceInfo();
			if (camera(inCameraRef) == null) return ERR_INVALID_HANDLE;
			outDeviceInfo.szPortName = "usb:" + sCard;
			outDeviceInfo.szDeviceDescription = (string)sProperties[0x2];
			outDeviceInfo.DeviceSubType = 1;
			outDeviceInfo.reserved = 0x31247E3B ^ (uint)(int)sProperties[0x01000001];
			return EDS_ERR_OK;
		}

		public static int EdsGetDeviceUsbProductID(uint inModelID, out uint outProductID)
		{
			outProductID = 0;
			if (inModelID != MODEL_ID) return ERR_NOT_SUPPORTED;
			outProductID = USB_PRODUCT_ID;
			return EDS_ERR_OK;
		}

		public static int EdsIsSupportCamera(int inUsbID, out int outSupportUsbID)
		{
			outSupportUsbID = inUsbID == USB_PRODUCT_ID ? inUsbID : 0;
			return EDS_ERR_OK;
		}

		public static int EdsGetUSBDeviceInfo(IntPtr inCameraRef, out USBDeviceInfo outInfo)
		{
			outInfo = null;
			if (camera(inCameraRef) == null) return ERR_INVALID_HANDLE;
			outInfo = new USBDeviceInfo { mProductId = USB_PRODUCT_ID, mDeviceName = (string)sProperties[0x2] };
			return EDS_ERR_OK;
		}

		public static int EdsGetUPnPDeviceInfo(IntPtr inCameraRef, out UPnPDeviceInfo outInfo)
		{
			outInfo = null;
			CameraObject cam = camera(inCameraRef);
			if (cam == null) return ERR_INVALID_HANDLE;
			UPnPDeviceInfo upnp = cam.mUPnP;
			outInfo = new UPnPDeviceInfo
			{
				mFriendlyName = upnp.mFriendlyName ?? (string)sProperties[0x2],
				mMacAddress = upnp.mMacAddress ?? BitConverter.ToString((byte[])sProperties[0x60]).Replace('-', ':'),
				mIPAddress = upnp.mIPAddress ?? "127.0.0.1",
				mNickName = upnp.mNickName ?? Path.GetFileName(sCard),
				mInitiatorUUID = upnp.mInitiatorUUID ?? new byte[16],
				mUsbId = USB_PRODUCT_ID,
			};
			return EDS_ERR_OK;
		}

		public static int EdsSetUPnPDeviceInfo(IntPtr inCameraRef, UPnPDeviceInfo inInfo)
		{
			CameraObject cam = camera(inCameraRef);
			if (cam == null) return ERR_INVALID_HANDLE;
			if (inInfo == null) return ERR_INVALID_PARAMETER;
			cam.mUPnP.mIPAddress = inInfo.mIPAddress;
			cam.mUPnP.mMacAddress = inInfo.mMacAddress;
			cam.mUPnP.mFriendlyName = inInfo.mFriendlyName;
			cam.mUPnP.mNickName = inInfo.mNickName;
			return EDS_ERR_OK;
		}

		public static int EdsPairingUPnPCamera(IntPtr inCameraRef, string inMobileDevName, byte[] inInitiatorGUID)
		{
			CameraObject cam = camera(inCameraRef);
			if (cam == null) return ERR_INVALID_HANDLE;
			if (inInitiatorGUID == null || inInitiatorGUID.Length != 16) return ERR_INVALID_PARAMETER;
			cam.mMobileDevName = inMobileDevName;
			cam.mUPnP.mInitiatorUUID = (byte[])inInitiatorGUID.Clone();
			return EDS_ERR_OK;
		}

		private static IntPtr sAddedContext;

		/// <summary>
		/// The camera answers a discovery as it answers being attached: through the added handler.
		/// </summary>
		public static int EdsDiscoverUPnPCamera(string inInitiatorGUID)
		{
			if (!sInitialized) return ERR_NOT_INITIALIZED;
			if (sAddedHandler != null && sCamera != IntPtr.Zero) sAddedHandler(sAddedContext);
			return EDS_ERR_OK;
		}

		/// <summary>
		/// The camera is attached from the start, so the handler hears of it as soon as it is set.
		/// </summary>
		public static int EdsSetCameraAddedHandler(EdsCameraAddedHandler inHandler, IntPtr inContext)
		{
			if (!sInitialized) return ERR_NOT_INITIALIZED;
			sAddedHandler = inHandler;
			sAddedContext = inContext;
			if (inHandler != null && sCamera != IntPtr.Zero) inHandler(inContext);
			return EDS_ERR_OK;
		}

		public static int EdsSetCameraRemovedHandler(EdsCameraRemovedHandler inHandler, IntPtr inContext)
		{
			if (!sInitialized) return ERR_NOT_INITIALIZED;
			sRemovedHandler = inHandler;
			return EDS_ERR_OK;
		}

		/// <summary>
		/// inEvent is ignored in this stub. The SDK registers the handler for the event kind named
		/// by inEvent. Here the handler receives every property event of the camera and replaces
		/// whatever handler was set before, whichever kind each call names.
		/// </summary>
		public static int EdsSetPropertyEventHandler(IntPtr inCameraRef, uint inEvent, EdsPropertyEventHandler inHandler, IntPtr inContext)
		{
			CameraObject cam = camera(inCameraRef);
			if (cam == null) return ERR_INVALID_HANDLE;
			cam.mPropertyHandler = inHandler;
			cam.mPropertyContext = inContext;
			return EDS_ERR_OK;
		}

		/// <summary>
		/// As with property events, inEvent is ignored here. The one object handler receives every
		/// object event and replaces the previous handler. The SDK registers the handler only for
		/// the object event kind that inEvent names.
		/// </summary>
		public static int EdsSetObjectEventHandler(IntPtr inCameraRef, uint inEvent, EdsObjectEventHandler inHandler, IntPtr inContext)
		{
			CameraObject cam = camera(inCameraRef);
			if (cam == null) return ERR_INVALID_HANDLE;
			cam.mObjectHandler = inHandler;
			cam.mObjectContext = inContext;
			return EDS_ERR_OK;
		}

		/// <summary>
		/// inEvent is ignored here too, unlike the SDK, which registers for the named state event
		/// kind. One state handler per camera receives all state events, and a later call
		/// overwrites it.
		/// </summary>
		public static int EdsSetCameraStateEventHandler(IntPtr inCameraRef, uint inEvent, EdsStateEventHandler inHandler, IntPtr inContext)
		{
			CameraObject cam = camera(inCameraRef);
			if (cam == null) return ERR_INVALID_HANDLE;
			cam.mStateHandler = inHandler;
			cam.mStateContext = inContext;
			return EDS_ERR_OK;
		}

		private static void firePropertyEvent(CameraObject inCamera, int inEvent, int inPropertyID, int inParam)
		{
			if (inCamera.mPropertyHandler != null) inCamera.mPropertyHandler(inEvent, inPropertyID, inParam, inCamera.mPropertyContext);
		}

		/// <summary>
		/// The handler owns the reference it is given, so one is added for it.
		/// </summary>
		private static void fireObjectEvent(CameraObject inCamera, int inEvent, IntPtr inRef)
		{
			if (inCamera.mObjectHandler != null) inCamera.mObjectHandler(inEvent, retained(inRef), inCamera.mObjectContext);
		}

		private static void fireStateEvent(CameraObject inCamera, int inEvent, int inParam)
		{
			if (inCamera.mStateHandler != null) inCamera.mStateHandler(inEvent, inParam, inCamera.mStateContext);
		}

		/// <summary>
		/// On opening, the camera reports its properties and their allowed values, and that the
		/// catalog of its card is checked, as a real one does.
		/// </summary>
		public static int EdsOpenSession(IntPtr inCameraRef)
		{
			CameraObject cam = camera(inCameraRef);
			if (cam == null) return ERR_INVALID_HANDLE;
			cam.mSessionOpen = true;
			List<int> ids = new List<int>(sProperties.Keys) { PropID_AvailableShots, PropID_UTCTime };
			foreach (int id in ids)
			{
				if (id != PropID_CFn) firePropertyEvent(cam, 0x101, id, 0);
				if (sPropertyDescs.ContainsKey(id)) firePropertyEvent(cam, 0x102, id, 0);
			}
			fireObjectEvent(cam, 0x20E, sVolume);
			return EDS_ERR_OK;
		}

		public static int EdsCloseSession(IntPtr inCameraRef)
		{
			CameraObject cam = camera(inCameraRef);
			if (cam == null || !cam.mSessionOpen) return ERR_INVALID_HANDLE;
			cam.mSessionOpen = false;
			sProperties[PropID_Evf_OutputDevice] = 0;
			return EDS_ERR_OK;
		}

		private static int sPtpEventPolls;

		public static int EdsGetPtpCameraEvent(IntPtr inCameraRef, int inEventCode)
		{
			if (camera(inCameraRef) == null) return ERR_INVALID_HANDLE;
			sPtpEventPolls++;
			return EDS_ERR_OK;
		}

		private static int sWirelessAdapter;
		private static Dictionary<int, int> sOptions = new Dictionary<int, int>();

		public static int EdsWirelessAdapterConnect(int inValue)
		{
			sWirelessAdapter = inValue;
			return EDS_ERR_OK;
		}

		public static int EdsSetOption(int inOption, int inValue, object inParam)
		{
			if (inOption != 0 && inOption != 1) return ERR_INVALID_PARAMETER;
			sOptions[inOption] = inValue;
			return EDS_ERR_OK;
		}

		private static int sUsbDetached;

		public static int EdsDetachedCameraUSB()
		{
			sUsbDetached++;
			return EDS_ERR_OK;
		}

		// ---------------------------------------------------------------------------------------
		// Log

		private static string sLogFile;

		public static int SetLogDestination(LogOutput inLogOutput)
		{
			if (inLogOutput == null) return ERR_INVALID_PARAMETER;
			sLogFile = inLogOutput.mDirection == 1 ? inLogOutput.mLogFilePath : null;
			if (sLogFile != null && inLogOutput.mInit == 1) File.WriteAllText(sLogFile, "");
			return EDS_ERR_OK;
		}

		public static int DeleteLogFile(string inPath)
		{
			if (inPath == null || !File.Exists(inPath)) return 0x22;
			File.Delete(inPath);
			return EDS_ERR_OK;
		}

		public static void OutputUserLog(string inString)
		{
			string path = sLogFile;
			if (path != null) File.AppendAllText(path, inString + Environment.NewLine);
		}

		public static void OutputUserLogEx(int inPriority, string inTag, string inString)
		{
			OutputUserLog(inPriority + " " + inTag + ": " + inString);
		}
	}
}
