/*
 * Wraps the native EDSDK camera library in one process-wide singleton. It starts and shuts down
 * the SDK, lists attached cameras, connects and disconnects them, and applies global options.
 * initialize must run before the other instance operations: it loads or creates a persisted
 * initiator GUID, reads the saved connection history, registers the SDK's camera-added and
 * camera-removed callbacks, and starts the command processor and live view manager. Connect,
 * disconnect and fixed-IP requests become commands run by EOSCommandProcessor. Their completions
 * update the current camera and the history file and fire events through EOSEventBroadcaster. Most
 * public operations turn EOSException and other exceptions into an EOSError return value instead
 * of throwing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;

namespace com.selnevel.eos
{
    /// <summary>
    /// Only one instance exists. It is created when the type is first used and reached through
    /// getInstance, so all callers share its state.
    /// </summary>
    public class EOSCore
    {
        #region SDK Infomation
        private const string SDK_VERSION = "3.2.1.4";
        private const string PREF_FILE_NAME = "AESDKSettings";
        #endregion

        #region Define SDK Setting Item

        /// <summary>
        /// Passing this to setOption only calls EOSCamera.enablePrivateKey; the value argument is
        /// ignored.
        /// </summary>
        public const int EOS_OPTION_PRIVATE_EVENT = 0x10008929;

        /// <summary>
        /// setOption expects a Dictionary&lt;string, int&gt; keyed by the LOG_OUTPUT_* names below.
        /// LOG_OUTPUT_ON_OFF is required, and only its value 1 configures logging.
        /// </summary>
        public const int EOS_OPTION_LOG = 0x10000000;

        public const string LOG_OUTPUT_ON_OFF = "LOG_OUTPUT_ON_OFF";

        public const string LOG_OUTPUT_FORMAT = "LOG_OUTPUT_FORMAT";

        /// <summary>
        /// A value of 1 sends the log to aesdklog.txt in the cache directory.
        /// </summary>
        public const string LOG_OUTPUT_DIRECTION = "LOG_OUTPUT_DIRECTION";

        public const string LOG_OUTPUT_INIT = "LOG_OUTPUT_INIT";

        public const string LOG_OUTPUT_LIVE_VIEW = "LOG_OUTPUT_LIVE_VIEW";

        /// <summary>
        /// Deletes aesdklog.txt from the cache directory and fails with EOS_ERR_FILE_NOT_FOUND when
        /// the file is absent.
        /// </summary>
        public const int EOS_OPTION_DELETE_LOG = 0x10000001;

        /// <summary>
        /// The value is the destination path as a string; the log file is copied there.
        /// </summary>
        public const int EOS_OPTION_COPY_LOG = 0x10000002;

        /// <summary>
        /// Takes an int that is passed to SDK option 0. On success it is stored and copied into
        /// each later connect command as IgnoreSupportCamera.
        /// </summary>
        public const int EOS_OPTION_CONNECT_ALL_CAMERA = 0x10000003;

        /// <summary>
        /// Takes an int handed to EdsWirelessAdapterConnect. On success it is kept and passed to
        /// later connect commands as WirelessConnects.
        /// </summary>
        public const int EOS_WIRELESS_ADAPTER_CONNECT = 0x10000004;

        /// <summary>
        /// Takes a bool that is stored without any SDK call. It turns off history saving on connect
        /// and is required by addCameraList.
        /// </summary>
        public const int EOS_DIRECT_CONNECT_CAMERA = 0x10000005;

        /// <summary>
        /// Takes an int that is passed to SDK option 1; nothing is stored.
        /// </summary>
        public const int EOS_SUPPORT_DC_CAMERA = 0x10000006;

        /// <summary>
        /// Priorities for outputLog, passed to the SDK as their int values, 0 to 8 in declaration
        /// order.
        /// </summary>
        public enum EOSLogPriority
        {
            /** Unknown */
            EOS_LOG_UNKNOWN = 0,
            /** Default */
            EOS_LOG_DEFAULT,
            /** Verbose */
            EOS_LOG_VERBOSE,
            /** Debug */
            EOS_LOG_DEBUG,
            /** Info */
            EOS_LOG_INFO,
            /** Warn */
            EOS_LOG_WARN,
            /** Error */
            EOS_LOG_ERROR,
            /** Assert Fatal */
            EOS_LOG_FATAL,
            /** Silent */
            EOS_LOG_SILENT
        }


        #endregion Define SDK Setting Item

        #region Define detect and connect camera parameter
        /** Camera Characteristic (product name)*/
        public const string EOS_DETECT_CAMERA_NAME = "EOS_DETECT_CAMERA_NAME";

        /** Camera mac address*/
        public const string EOS_DETECT_CAMERA_MAC_ADDRESS = "EOS_DETECT_CAMERA_MAC_ADDRESS";

        /** Camera ip address*/
        public const string EOS_DETECT_CAMERA_IP_ADDRESS = "EOS_DETECT_CAMERA_IP_ADDRESS";

        /** Camera already paired*/
        public const string EOS_DETECT_CAMERA_PAREING = "EOS_DETECT_CAMERA_PAREING";

        /** Camera Nick name(user name)*/
        public const string EOS_DETECT_CAMERA_NICK_NAME = "EOS_DETECT_CAMERA_NICK_NAME";

        /// <summary>
        /// Detection dictionaries carry this key only for devices whose DeviceSubType is 1.
        /// </summary>
        public const string EOS_DETECT_CAMERA_USB_ID = "EOS_DETECT_CAMERA_USB_ID";

        /// <summary>
        /// Holds the uint that getDetectCameraList derives from the device's reserved field.
        /// </summary>
        public const string EOS_DETECT_CAMERA_MODEL_ID = "EOS_DETECT_CAMERA_MODEL_ID";

        /// <summary>
        /// Holds the SDK port name, or the hex text of the camera reference for devices with a
        /// nonzero reserved field. getUSBDeviceInfo matches on this value.
        /// </summary>
        public const string EOS_DETECT_CAMERA_PORT_NAME = "EOS_DETECT_CAMERA_PORT_NAME";

        /// <summary>
        /// The three EOS_CONNECTED_* names are the keys of each connection history dictionary, both
        /// when it is built after a connect and when it is loaded from the history file.
        /// </summary>
        public const string EOS_CONNECTED_CAMERA_NAME = "EOS_CONNECTED_CAMERA_NAME";

        public const string EOS_CONNECTED_CAMERA_MAC_ADDRESS = "EOS_CONNECTED_CAMERA_MAC_ADDRESS";

        public const string EOS_CONNECTED_CAMERA_NICKNAME = "EOS_CONNECTED_CAMERA_NICKNAME";
        #endregion

        #region Define Event data
        /** private event data id*/
        private const int EVENT_PTP_REQUEST_GETEVENT = 0x0000C101;
        #endregion Define Event data

        /// <summary>
        /// disconnectCamera accepts only these two values; anything outside 0 to 1 gives
        /// PARAMERROR.
        /// </summary>
        public const int EOS_DISCONNECT_OPTION_NORMAL = 0;

        /// <summary>
        /// With this option, a successful disconnect also fires EOS_EVENT_CAMERA_DISCONNECTED and
        /// forgets the current camera, but only when that camera's reference has become OBJ_NULL.
        /// </summary>
        public const int EOS_DISCONNECT_OPTION_CAMERA_WIRELESS_OFF = 1;

        public static string getSdkVersion()
        {
            return SDK_VERSION;
        }

        /// <summary>
        /// Created eagerly by the static initializer, so the private constructor runs once, before
        /// the first use of the type.
        /// </summary>
        private static EOSCore sInstance = new EOSCore();

        public static EOSCore getInstance()
        {
            return sInstance;
        }

        /// <summary>
        /// Null until initialize, and null again after terminate or a failed listing.
        /// getDetectCameraList clears and refills this same object, so a list handed out earlier,
        /// including one carried by an event, changes with the next call.
        /// </summary>
        List<Dictionary<string, object>> mDetectCameraList;

        /// <summary>
        /// Gains an entry on each successful connect and loses one only on the wireless-off
        /// disconnect path.
        /// </summary>
        List<EOSCamera> mConnectedCameraList = new List<EOSCamera>();

        /// <summary>
        /// Text form of the GUID that identifies this host to cameras. initialize loads or creates
        /// it and terminate clears it.
        /// </summary>
        string mInitiatorGUID = null;

        /// <summary>
        /// The camera from the last successful connect; null before that, after a failed connect
        /// and after terminate.
        /// </summary>
        EOSCamera mConnectedCamera;

        /// <summary>
        /// Captured from the thread that calls initialize. It may be null when that thread has no
        /// synchronization context.
        /// </summary>
        SynchronizationContext mUiSyncContext = null;

        bool mInitialized = false;

        bool mIsSearchCamera = false;

        bool mFindCamera = false;

        /// <summary>
        /// Newest first, at most 20 entries, each a dictionary with the three EOS_CONNECTED_* keys.
        /// initialize replaces the list with the loaded copy.
        /// </summary>
        List<Dictionary<string, string>> mCameraHistoryList = new List<Dictionary<string, string>>();

        /// <summary>
        /// Defaults to the machine name and is passed to every connect command created afterwards.
        /// </summary>
        String mMobileDevName;

        /// <summary>
        /// Held in fields so the delegates given to the native SDK stay reachable. Otherwise the
        /// garbage collector could collect them while the SDK can still call them.
        /// </summary>
        private EDSDK.EdsCameraAddedHandler cameraAddedHandler;

        private EDSDK.EdsCameraRemovedHandler cameraRemovedHandler;

        #region Wifi Adapter Connect
        private const int CONNECT_REQUEST_STATE_OFF = 0;

        private const int CONNECT_REQUEST_STATE_ON = 1;

        /// <summary>
        /// Static, like the two option fields below, so values set through setOption apply to every
        /// later connect. Each is copied into a connect command when the command is created.
        /// </summary>
        private static int sWirelessConnect = 0;

        /// <summary>
        /// Guarded by lock(this). It is ON from the start of a connect request until its completion
        /// runs, which rejects a second concurrent connect.
        /// </summary>
        private int mConnectRequestState = CONNECT_REQUEST_STATE_OFF;
        #endregion Wifi Adapter Connect

        #region Don't Ignore Support Camera
        private static int sIgnoreSupportCamera = 0;
        #endregion

        #region Direct Connect
        private static bool sIsDirectConnect = false;
        #endregion

        #region USB Connect
        /// <summary>
        /// When null, the USB methods use the detected camera list and direct connect instead of an
        /// adapter.
        /// </summary>
        private EOSUSBAdapter mUsbAdapter = null;
        #endregion

        /// <summary>
        /// The per-user temp directory; the SDK log file aesdklog.txt is placed here.
        /// </summary>
        string mCacheDir = Path.GetTempPath();

        private EOSCore()
        {
            mMobileDevName = System.Environment.MachineName;
        }

        public string getCacheDir()
        {
            return mCacheDir;
        }

        public SynchronizationContext getUiSyncContext()
        {
            return mUiSyncContext;
        }

        /// <summary>
        /// Rebuilds the detected list from the SDK camera list, releasing each child reference and
        /// then the list itself. A failing SDK call stops the loop, but devices read before it are
        /// still listed. Any exception, including the one raised when initialize has not yet
        /// created the list, sets the field to null, and null is returned.
        /// </summary>
        public List<Dictionary<string, object>> getDetectCameraList()
        {
            int err = 0;

            try
            {
                mDetectCameraList.Clear();

                List<EDSDK.EdsDeviceInfo> edsDeviceList = new List<EDSDK.EdsDeviceInfo>();
                IntPtr cameraListRef = IntPtr.Zero;
                IntPtr cameraRef = IntPtr.Zero;
                int count = 0;
                err = EDSDK.EdsGetCameraList(out cameraListRef);
                if (err == EDSDK.EDS_ERR_OK)
                {
                    err = EDSDK.EdsGetChildCount(cameraListRef, out count);
                }

                // The loop condition stops at the first SDK error. count stays 0 when the list or
                // its child count could not be read, so no device is listed.
                for (int index = 0; index < count && err == EDSDK.EDS_ERR_OK; index++)
                {
                    EDSDK.EdsDeviceInfo lEdsDeviceInfo = new EDSDK.EdsDeviceInfo();

                    if (err == EDSDK.EDS_ERR_OK)
                    {
                        err = EDSDK.EdsGetChildAtIndex(cameraListRef, index, out cameraRef);
                    }
                    if (err == EDSDK.EDS_ERR_OK)
                    {
                        err = EDSDK.EdsGetDeviceInfo(cameraRef, out lEdsDeviceInfo);
                    }

                    if (err == EDSDK.EDS_ERR_OK)
                    {
                        // For these devices the port name is replaced by the camera reference
                        // printed in hex, so a reference of 0x1A2B gives "1A2B". This becomes the
                        // value getUSBDeviceInfo looks up.
                        if (lEdsDeviceInfo.reserved != 0)
                        {
                            lEdsDeviceInfo.szPortName = cameraRef.ToString("X");
                        }
                        edsDeviceList.Add(lEdsDeviceInfo);
                    }
                    // Released on every pass, whether or not its device info could be read.
                    if (cameraRef != System.IntPtr.Zero)
                    {
                        EDSDK.EdsRelease(cameraRef);
                    }
                }

                // The list reference is released only after all children have been visited.
                if (cameraListRef != System.IntPtr.Zero)
                {
                    EDSDK.EdsRelease(cameraListRef);
                }

                if (edsDeviceList.Count > 0)
                {
                    foreach (EDSDK.EdsDeviceInfo dev in edsDeviceList)
                    {
                        Dictionary<string, object> lDetectCameraInfo = new Dictionary<string, object>();
                        // The model id is the device's reserved field XORed with a fixed mask; the
                        // result is what the USB product id lookup and the future-camera check
                        // use.
                        uint modelId = 0x31247E3B ^ dev.reserved;
                        // ModelID
                        lDetectCameraInfo[EOS_DETECT_CAMERA_MODEL_ID] = modelId;

                        // Only sub type 1 gets a USB product id. The future-camera model id is
                        // forced to product id 0xFFFE, whatever the SDK lookup returned.
                        if (dev.DeviceSubType == 1)
                        {
                            uint productId;
                            EDSDK.EdsGetDeviceUsbProductID(modelId, out productId);
                            if (modelId == EOS_MODELID_FUTURE_CAMERA)
                            {
                                productId = 0xFFFE;
                            }
                            // USB ProductId
                            lDetectCameraInfo[EOS_DETECT_CAMERA_USB_ID] = productId;
                        }

                        // PortName 
                        lDetectCameraInfo[EOS_DETECT_CAMERA_PORT_NAME] = dev.szPortName;
                        // DeviceName
                        lDetectCameraInfo[EOS_DETECT_CAMERA_NAME] = dev.szDeviceDescription;
                        mDetectCameraList.Add(lDetectCameraInfo);
                    }
                }
            }
            catch (Exception)
            {
                mDetectCameraList = null;
            }

            return mDetectCameraList;
        }

        public EOSCamera getConnectedCamera()
        {
            return mConnectedCamera;
        }

        public List<EOSCamera> getConnectedCameraList()
        {
            return mConnectedCameraList;
        }

        public bool isInitialized()
        {
            return mInitialized;
        }

        public bool isSearchCamera()
        {
            return mIsSearchCamera;
        }

        private static int sMainThreadId
        {
            get;
            set;
        }

        /// <summary>
        /// Compares the current thread with the id stored by initialize; before initialize the
        /// stored id is the default 0.
        /// </summary>
        public static bool isMainthread()
        {

            return Thread.CurrentThread.ManagedThreadId == sMainThreadId;
        }

        /// <summary>
        /// Rejects a second call with SEQUENCEERROR while already initialized. Otherwise the steps
        /// run in order, and any failure leaves mInitialized false, with earlier steps such as the
        /// GUID file write already done.
        /// </summary>
        public EOSError initialize()
        {
            EOSError result = EOSError.NOERR;
            // The thread id and UI context are taken before the initialized check. isMainthread
            // and getUiSyncContext therefore refer to whichever thread called initialize last,
            // even if that call was rejected.
            sMainThreadId = Thread.CurrentThread.ManagedThreadId;
            //Set UI Context.
            mUiSyncContext = SynchronizationContext.Current;

            try
            {
                EOSException.throwIf_(mInitialized, EOSError.SEQUENCEERROR);

                // Created before the callbacks are registered, because they call
                // getDetectCameraList, which needs a non-null list.
                mDetectCameraList = new List<Dictionary<string, object>>();

                // Leftover cache files are removed; a failure here is ignored so start-up
                // continues.
                try
                {
                    EOSCamera.deleteAllCacheFiles();
                }
                catch (Exception)
                {
                }

                // Discovery and connect send this GUID, so it must exist first; a null result
                // aborts with UNKNOWNERROR.
                mInitiatorGUID = privateInitiatorGUID();
                EOSException.throwIfNull_(mInitiatorGUID, EOSError.UNKNOWNERROR);

                mCameraHistoryList.Clear();
                // Replaces the list with the file's contents; an unreadable file gives an empty
                // history.
                mCameraHistoryList = loadCameraHistoryList();
                // Initialize EDSDK
                int lErr = EDSDK.EdsInitializeSDK();
                EOSException.throwIfSDKError_(lErr);

                // Set CameraAdd event handler
                cameraAddedHandler = new EDSDK.EdsCameraAddedHandler(cameraAddedEventHandler);
                // The callbacks are registered only after the SDK is initialised; each error
                // aborts initialization through throwIfSDKError_.
                lErr = EDSDK.EdsSetCameraAddedHandler(cameraAddedHandler, IntPtr.Zero);
                EOSException.throwIfSDKError_(lErr);

                cameraRemovedHandler = new EDSDK.EdsCameraRemovedHandler(cameraRemovedEventHandler);
                lErr = EDSDK.EdsSetCameraRemovedHandler(cameraRemovedHandler, IntPtr.Zero);
                EOSException.throwIfSDKError_(lErr);

                // Starting the command processor is what lets connect, disconnect and fixed-IP
                // commands run later.
                EOSCommandProcessor.getInstance().execute();
                EOSLiveViewManager.getInstance().execute();

                // Set last, so a failure anywhere above leaves the core uninitialised and
                // initialize can be called again.
                mInitialized = true;
            }
            // EOS SDK Exception Error
            catch (EOSException e)
            {
                result = e.Error;
            }
            // Unexpected Error
            catch (Exception)
            {
                result = EOSError.UNKNOWNERROR;
            }
            return result;
        }

        /// <summary>
        /// Tears down roughly in reverse. It disconnects and announces the current camera,
        /// announces an emptied detected list, clears the GUID and UI context, and then shuts down
        /// the SDK and the two managers. The events fire before EdsTerminateSDK. If that call
        /// fails, the managers are not terminated and mInitialized stays true.
        /// </summary>
        public EOSError terminate()
        {
            EOSError result = EOSError.NOERR;

            try
            {
                EOSException.throwIf_(!mInitialized, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_NO_INITIALIZED_SDK));

                // The camera is disconnected directly, not through a command. The disconnected
                // event fires only if it was still connected, but the reference is dropped either
                // way.
                if (mConnectedCamera != null)
                {
                    if (mConnectedCamera.isConnected())
                    {
                        mConnectedCamera.disconnect();
                        /** event occurs after the camera is disconnected. */
                        EOSEvent event_ = new EOSEvent(EOSEvent.EventID.EOS_EVENT_CAMERA_DISCONNECTED, mConnectedCamera);
                        EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CORE_EVENT, getInstance(), event_);
                    }
                    mConnectedCamera = null;
                }

                // The emptied list is sent with EOS_EVENT_CAMERA_DETECTED before the field is
                // nulled, so listeners see zero cameras.
                if (mDetectCameraList != null && mDetectCameraList.Count != 0)
                {
                    mDetectCameraList.Clear();
                    /** event occurs after the cameras is changed. */
                    EOSEvent event_ = new EOSEvent(EOSEvent.EventID.EOS_EVENT_CAMERA_DETECTED, mDetectCameraList);
                    EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CORE_EVENT, getInstance(), event_);
                    mDetectCameraList = null;
                }

                mInitiatorGUID = null;

                mUiSyncContext = null;

                int lErr = EDSDK.EdsTerminateSDK();
                EOSException.throwIfSDKError_(lErr);
                try
                {
                    EOSCamera.deleteAllCacheFiles();
                }
                catch (Exception)
                {
                }
                EOSCommandProcessor.getInstance().terminate();
                EOSLiveViewManager.getInstance().terminate();

                mInitialized = false;
            }
            // EOS SDK Exception Error
            catch (EOSException e)
            {
                result = e.Error;
            }
            // Unexpected Error
            catch (Exception)
            {
                result = EOSError.UNKNOWNERROR;
            }
            return result;
        }

        public virtual void addEventListener(EOSEvent.EventType inEventType, EOSEventListener inEventListener)
        {
            // Listeners are held by the shared EOSEventBroadcaster, not by this core, and the
            // three listener methods only forward to it.
            EOSEventBroadcaster.getInstance().addEventListener(inEventType, inEventListener);
        }

        public virtual void removeEventListener(EOSEventListener inEventListener)
        {
            EOSEventBroadcaster.getInstance().removeEventListener(inEventListener);
        }

        public virtual void removeAllEventListener()
        {
            EOSEventBroadcaster.getInstance().removeAllEventListener();
        }

        /// <summary>
        /// With inExecSync, the command runs through sendCommand and its result is returned.
        /// Otherwise postCommand queues it and NOERR is returned at once, leaving the outcome to
        /// inOperation. Either way, inOperation receives the command's error and the current
        /// camera, which is null on failure.
        /// </summary>
        public EOSError connectCamera(string inCameraIdentifier, bool inExecSync, Action<EOSError, EOSCamera> inOperation)
        {
            EOSError result = EOSError.NOERR;
            string cameraIdentifier = inCameraIdentifier;
            Action<EOSError, EOSCamera> userOperation = inOperation;
            try
            {
                EOSException.throwIf_(!mInitialized, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_NO_INITIALIZED_SDK));
                EOSException.throwIfNull_(inCameraIdentifier, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_CAMERA_PARAMETER));

                // A camera that is still connected must be disconnected first; this is checked
                // before the request flag.
                EOSException.throwIf_((mConnectedCamera != null) && (mConnectedCamera.isConnected()), EOSError.SEQUENCEERROR);

                // The check and the set happen under one lock, so two threads cannot both start a
                // connect. The completion clears the flag.
                lock (this)
                {
                    EOSException.throwIf_(mConnectRequestState == CONNECT_REQUEST_STATE_ON, EOSError.SEQUENCEERROR);

                    mConnectRequestState = CONNECT_REQUEST_STATE_ON;
                }

                // The command carries the host name and initiator GUID, so the camera sees the
                // same identity on every connect.
                EOSConnectCameraCommand lCommand = new EOSConnectCameraCommand(cameraIdentifier, mMobileDevName, mInitiatorGUID);

                /** Additional wireless connection */
                lCommand.WirelessConnects = getWirelessConnect();
                /** Connect unsupport camera */
                lCommand.IgnoreSupportCamera = getIgnoreSupportCamera();
                /** Direct Connect */
                lCommand.DirectConnect = getDirectConnect();


                lCommand.setLevel((int)EOSCommand.EOS_CommandLevel.Important);
                lCommand.setCompletion((EOSCommand inCommand) =>
                {

                    // On success the camera from the command becomes current and is appended to
                    // the connected list.
                    if (inCommand.getError().ErrorID == EOSError.EOS_ERR_OK)
                    {
                        mConnectedCamera = ((EOSConnectCameraCommand)inCommand).EosCamera;
                        mConnectedCameraList.Add(mConnectedCamera);

                        // History is kept only for non-direct connects. The direct flag is read
                        // when the completion runs, not when the request was made.
                        if (getDirectConnect() == false)//Direct Connectの場合は済しなくてよい
                        {
                            Dictionary<string, string> lCameraInfo = new Dictionary<string, string>();
                            lCameraInfo[EOS_CONNECTED_CAMERA_NAME] = mConnectedCamera.getCameraName();
                            lCameraInfo[EOS_CONNECTED_CAMERA_MAC_ADDRESS] = mConnectedCamera.getMacAddress();
                            lCameraInfo[EOS_CONNECTED_CAMERA_NICKNAME] = mConnectedCamera.getCameraNickName();

                            // An earlier entry with the same values is this camera's.
                            mCameraHistoryList.RemoveAll(h => h.Count == lCameraInfo.Count && !h.Except(lCameraInfo).Any());//接続履歴があれば削除
                            // Inserting at the front keeps the list newest first. Entries equal in
                            // every key and value were removed just above, so a reconnect moves
                            // the camera to the top without a duplicate.
                            mCameraHistoryList.Insert(0, lCameraInfo);//最先頭に追加

                            // Delete old cache(>size 20)
                            if (20 < mCameraHistoryList.Count)
                            {
                                // Each connect adds at most one entry, so removing index 20 is
                                // enough to keep 20. With 20 stored and a new camera inserted, the
                                // count is 21 and the oldest entry goes.
                                mCameraHistoryList.RemoveAt(20);
                            }
                            // The whole history is written after every successful non-direct
                            // connect.
                            saveCameraHistoryList(mCameraHistoryList);
                        }

                        /** event occurs after the camera is connected. */
                        EOSEvent event_ = new EOSEvent(EOSEvent.EventID.EOS_EVENT_CAMERA_CONNECTED, mConnectedCamera);
                        EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CORE_EVENT, this, event_);

                    }
                    else
                    {
                        // A failed connect clears any previous camera reference, so the callback
                        // below receives null.
                        mConnectedCamera = null;
                    }
                    // The flag is cleared before the user callback runs, so that callback may
                    // start another connect.
                    lock (this)
                    {
                        mConnectRequestState = CONNECT_REQUEST_STATE_OFF;
                    }
                    if (null != userOperation) userOperation(inCommand.getError(), mConnectedCamera);
                }
                );
                if (inExecSync) result = EOSCommandProcessor.getInstance().sendCommand(lCommand);
                else EOSCommandProcessor.getInstance().postCommand(lCommand);

            }
            // EOS SDK Exception Error
            catch (EOSException e)
            {
                result = e.Error;
            }
            // Unexpected Error
            catch (Exception)
            {
                result = EOSError.UNKNOWNERROR;
            }
            return result;
        }


        /// <summary>
        /// Validates the arguments and then, only if the camera reports connected, sends a
        /// disconnect command synchronously and returns its result. An already disconnected camera
        /// gives NOERR and nothing is sent.
        /// </summary>
        public EOSError disconnectCamera(EOSCamera inCamera, int inOption)
        {
            EOSError result = EOSError.NOERR;
            try
            {
                EOSException.throwIf_(!mInitialized, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_NO_INITIALIZED_SDK));
                EOSException.throwIfNull_(inCamera, EOSError.PARAMERROR);
                EOSException.throwIf_((inOption < EOS_DISCONNECT_OPTION_NORMAL) || (EOS_DISCONNECT_OPTION_CAMERA_WIRELESS_OFF < inOption), EOSError.PARAMERROR);


                if (result.ErrorID == EOSError.EOS_ERR_OK || result.ErrorID == EOSError.EOS_ERR_DEVICE_NOT_FOUND)
                {
                    if (inCamera.isConnected())
                    {

                        EOSDisConnectCameraCommand lCommand = new EOSDisConnectCameraCommand(inCamera);
                        lCommand.setLevel((int)EOSCommand.EOS_CommandLevel.Normal);

                        result = EOSCommandProcessor.getInstance().sendCommand(lCommand);

                        if ((inOption == EOS_DISCONNECT_OPTION_CAMERA_WIRELESS_OFF)
                             && (result.ErrorID == EOSError.EOS_ERR_OK))
                        {
                            // This tests the current camera, not inCamera. The event fires only
                            // once its reference has been reset to OBJ_NULL.
                            if ((mConnectedCamera != null) && (mConnectedCamera.getCameraRef() == EDSDK.OBJ_NULL))
                            {
                                /** event occurs after the camera is disconnected. */
                                EOSEvent event_ = new EOSEvent(EOSEvent.EventID.EOS_EVENT_CAMERA_DISCONNECTED, mConnectedCamera);
                                EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CORE_EVENT, getInstance(), event_);
                                // Removal from the connected list and clearing of the current
                                // camera happen only on this wireless-off path.
                                mConnectedCameraList.Remove(mConnectedCamera);
                                mConnectedCamera = null;
                            }
                        }

                    }
                }
            }
            // EOS SDK Exception Error
            catch (EOSException e)
            {
                result = e.Error;
            }
            // Unexpected Error
            catch (Exception)
            {
                result = EOSError.UNKNOWNERROR;
            }
            return result;
        }

        /// <summary>
        /// Stores the flag that isSearchCamera reads back. Both checks report
        /// EOS_ERR_NO_INITIALIZED_SDK.
        /// </summary>
        public EOSError searchCamera(bool inOnoff)
        {

            EOSError result = EOSError.NOERR;

            try
            {
                EOSException.throwIf_(!mInitialized, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_NO_INITIALIZED_SDK));
                EOSException.throwIf_(mInitiatorGUID == null, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_NO_INITIALIZED_SDK));

                mIsSearchCamera = inOnoff;

                wifiStatusChnaged();
            }
            // EOS SDK Exception Error
            catch (EOSException e)
            {
                result = e.Error;
            }
            // Unexpected Error
            catch (Exception)
            {
                result = EOSError.UNKNOWNERROR;
            }
            return result;
        }

        /// <summary>
        /// Treats the context as the core and fires EOS_EVENT_CAMERA_DETECTED with a freshly built
        /// list. It then releases the passed camera reference, so a caller hands over its
        /// reference.
        /// </summary>
        protected static void handleCameraDetect(IntPtr inCamera, bool inIsAdded, object inContext)
        {
            EOSCore eosCore = (EOSCore)inContext;

            /** event occurs after the cameras is changed. */
            EOSEvent event_ = new EOSEvent(EOSEvent.EventID.EOS_EVENT_CAMERA_DETECTED, eosCore.getDetectCameraList());
            EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CORE_EVENT, inContext, event_);

            EDSDK.EdsRelease(inCamera);
        }

        /// <summary>
        /// Reads the UPnP device info. On any SDK error the dictionary comes back empty, without
        /// even the pairing key.
        /// </summary>
        private Dictionary<string, object> getUPnPConnectionInfoFromCamera(IntPtr inUPnPCameraRef)
        {
            int lErr;
            Dictionary<string, object> info = new Dictionary<string, object>();

            EDSDK.UPnPDeviceInfo deviceInfo = new EDSDK.UPnPDeviceInfo();
            lErr = EDSDK.EdsGetUPnPDeviceInfo(inUPnPCameraRef, out deviceInfo);

            if (0 == lErr)
            {
                info[EOS_DETECT_CAMERA_NAME] = deviceInfo.mFriendlyName;
                info[EOS_DETECT_CAMERA_MAC_ADDRESS] = deviceInfo.mMacAddress;
                info[EOS_DETECT_CAMERA_IP_ADDRESS] = deviceInfo.mIPAddress;
                info[EOS_DETECT_CAMERA_NICK_NAME] = deviceInfo.mNickName;
                //ペアリング判定
                bool isPaired = true;
                // isPaired starts true, so when isSupportOldInitiatorGUID reports a match the loop
                // is skipped. Otherwise all 16 bytes must be equal, and the loop stops at the
                // first difference.
                if (!isSupportOldInitiatorGUID(deviceInfo.mInitiatorUUID, mInitiatorGUID))
                {
                    // The bytes come from Guid.ToByteArray, whose first three groups are
                    // little-endian. For example, 00112233-4455-6677-8899-aabbccddeeff gives 33 22
                    // 11 00 55 44 77 66 88 99 AA BB CC DD EE FF, and the camera's UUID must match
                    // in that order.
                    byte[] initiatorGuidBytes = getGUIDStringToByteArray(mInitiatorGUID);
                    for (int i = 0; isPaired && i < 16; i++)
                        isPaired = initiatorGuidBytes[i] == deviceInfo.mInitiatorUUID[i];
                }
                // The flag is the match, so it is true when the camera's initiator UUID is this
                // client's GUID.
                info[EOS_DETECT_CAMERA_PAREING] = isPaired;
            }

            return info;

        }

        /// <summary>
        /// Registered as the SDK's camera-added callback. It rebuilds the detected list, fires it
        /// as EOS_EVENT_CAMERA_DETECTED with the native context as sender, which is IntPtr.Zero as
        /// registered, and always reports success to the SDK.
        /// </summary>
        int cameraAddedEventHandler(IntPtr inContext)
        {

            /** event occurs after the cameras is changed. */
            EOSEvent event_ = new EOSEvent(EOSEvent.EventID.EOS_EVENT_CAMERA_DETECTED, getInstance().getDetectCameraList());
            EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CORE_EVENT, inContext, event_);

            return EOSError.EOS_ERR_OK;
        }

        /// <summary>
        /// Mirrors cameraAddedEventHandler: a removal also fires EOS_EVENT_CAMERA_DETECTED with the
        /// rebuilt list rather than a separate removal event.
        /// </summary>
        int cameraRemovedEventHandler(IntPtr inContext)
        {
            /** event occurs after the cameras is changed. */
            EOSEvent event_ = new EOSEvent(EOSEvent.EventID.EOS_EVENT_CAMERA_DETECTED, getInstance().getDetectCameraList());
            EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CORE_EVENT, inContext, event_);

            return EOSError.EOS_ERR_OK;
        }

        /// <summary>
        /// Reuses the stored GUID or makes a new one, and writes it back every time, so a newly
        /// made GUID persists for the next start.
        /// </summary>
        private string privateInitiatorGUID()
        {
            string initiatorGUID = loadInitiatorGUID();
            if (initiatorGUID == null)
            {
                initiatorGUID = Guid.NewGuid().ToString(); //起動直後のみの処理の為、毎回新規生成で問題なし
            }
            saveInitiatorGUID(initiatorGUID);
            return initiatorGUID;
        }

        /// <summary>
        /// Parses the stored text. Before initialize or after terminate the string is null, and the
        /// Guid constructor throws.
        /// </summary>
        public Guid getInitiatorGUID()
        {
            return new Guid(mInitiatorGUID);
        }

        /// <summary>
        /// XML shape of the settings file. XmlSerializer writes only the instance field
        /// InitiatorGUID, because static members such as FilePath are not serialized.
        /// </summary>
        public class SDKSetting
        {
            /// <summary>
            /// A relative path, so it is resolved against the process's current directory.
            /// </summary>
            public static string FilePath = "SDKSetting.xml";

            public string InitiatorGUID = "";
        }

        private string loadInitiatorGUID()
        {
            string lInitiatorGUID = null;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SDKSetting));
                // A missing, unreadable or malformed file ends in the empty catch and yields null,
                // which triggers a new GUID; the file is closed either way.
                using (StreamReader sr = new StreamReader(SDKSetting.FilePath, System.Text.Encoding.UTF8))
                {
                    SDKSetting info = (SDKSetting)serializer.Deserialize(sr);
                    lInitiatorGUID = info.InitiatorGUID;
                }
            }
            catch (Exception)
            {
            }
            return lInitiatorGUID;
        }

        /// <summary>
        /// Overwrites the settings file. Write errors are ignored and are not reported to
        /// initialize.
        /// </summary>
        private void saveInitiatorGUID(string inInitiatorGUID)
        {
            SDKSetting info = new SDKSetting();
            info.InitiatorGUID = inInitiatorGUID;

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SDKSetting));
                StreamWriter sw = new StreamWriter(SDKSetting.FilePath, false, System.Text.Encoding.UTF8);
                serializer.Serialize(sw, info);
                sw.Close();
            }
            catch (Exception)
            {
            }
        }

        private void requestShutDown(IntPtr inCamera)
        {
            if ((mConnectedCamera != null) && (mConnectedCamera.getCameraRef() == inCamera))
                mConnectedCamera.disconnect();
        }

        private void requestEvent(IntPtr inCamera)
        {
            bool isSend = false;
            if ((mConnectedCamera != null)
                && (mConnectedCamera.getCameraRef() == inCamera))
            {
                int err = EDSDK.EdsGetPtpCameraEvent(inCamera, 0);
                isSend = (err == 0xFFFFFFFF);
            }
            if (isSend)
            {

            }
        }

        #region IsSupportCamera
        /// <summary>
        /// IsSupportCamera returns this for unsupported ids, and getDetectCameraList gives it USB
        /// product id 0xFFFE.
        /// </summary>
        public const uint EOS_MODELID_FUTURE_CAMERA = 0xfffffffe;

        /// <summary>
        /// Returns 1 only when the SDK succeeds and echoes the same id, for example 0x1234 in and
        /// 0x1234 out. A different id or any error gives EOS_MODELID_FUTURE_CAMERA.
        /// </summary>
        public static uint IsSupportCamera(int inUsbID)
        {
            int supportedUsbID;
            int err = EDSDK.EdsIsSupportCamera(inUsbID, out supportedUsbID);
            if ((err == EDSDK.EDS_ERR_OK) && (supportedUsbID == inUsbID))
                return 1;//サポート
            return EOS_MODELID_FUTURE_CAMERA;//未サポート
        }
        #endregion

        #region Option
        /// <summary>
        /// Applies one process-wide option chosen by inType, and the expected type of inValue
        /// depends on the option. A wrong type or a missing dictionary key surfaces as UNKNOWNERROR
        /// through the general catch, and an unknown inType gives PARAMERROR.
        /// </summary>
        public static EOSError setOption(int inType, Object inValue)
        {
            EOSError result = EOSError.NOERR;
            try
            {
                switch(inType)
                {
                case EOS_OPTION_PRIVATE_EVENT:
                    EOSCamera.enablePrivateKey();
                    break;
                case EOS_OPTION_LOG:
                    EOSException.throwIf_(inValue == null, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_PARAMETER));

                    /** add LogSetting */
                    int lLogSwitch = ((Dictionary<string, int>)inValue)[LOG_OUTPUT_ON_OFF];

                    // Only 1 turns logging on. Any other value leaves the SDK log settings
                    // untouched and returns NOERR.
                    if (lLogSwitch == 1)
                    {
                        EDSDK.LogOutput logOutput = new EDSDK.LogOutput();

                        // Keys left out keep the LogOutput defaults.
                        if (((Dictionary<string, int>)inValue).ContainsKey(LOG_OUTPUT_FORMAT))
                        {
                            logOutput.mFormat = ((Dictionary<string, int>)inValue)[LOG_OUTPUT_FORMAT];
                        }

                        if (((Dictionary<string, int>)inValue).ContainsKey(LOG_OUTPUT_DIRECTION))
                        {
                            logOutput.mDirection = ((Dictionary<string, int>)inValue)[LOG_OUTPUT_DIRECTION];
                        }

                        if (((Dictionary<string, int>)inValue).ContainsKey(LOG_OUTPUT_INIT))
                        {
                            logOutput.mInit = ((Dictionary<string, int>)inValue)[LOG_OUTPUT_INIT];
                        }

                        if (((Dictionary<string, int>)inValue).ContainsKey(LOG_OUTPUT_LIVE_VIEW))
                        {
                            logOutput.mLiveView = ((Dictionary<string, int>)inValue)[LOG_OUTPUT_LIVE_VIEW];
                        }

                        // Direction 1 writes to a file in the cache directory. The directory is
                        // created only when the log file does not yet exist.
                        if (logOutput.mDirection == 1)
                        {
                            logOutput.mLogFilePath = getInstance().getCacheDir() + "/aesdklog.txt";
                            if (!File.Exists(logOutput.mLogFilePath)) Directory.CreateDirectory(Path.GetDirectoryName(logOutput.mLogFilePath));
                        }

                        // The collected settings reach the SDK in this single call, after all keys
                        // have been read.
                        int err = EDSDK.SetLogDestination(logOutput);
                        EOSException.throwIfSDKError_(err);
                    }

                    break;
                case EOS_OPTION_DELETE_LOG:
                    {
                        // inValue is ignored here; only the fixed log path in the cache directory
                        // is used.
                        string lAESdkLog = getInstance().getCacheDir() + "/aesdklog.txt";
                        // A missing log file is reported as EOS_ERR_FILE_NOT_FOUND.
                        EOSException.throwIf_(!File.Exists(lAESdkLog), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_FILE_NOT_FOUND));
                        int err = EDSDK.DeleteLogFile(lAESdkLog);
                        EOSException.throwIfSDKError_(err);
                    }
                    break;
                case EOS_OPTION_COPY_LOG:
                    {
                        // The destination is inValue cast to string; a non-string value ends as
                        // UNKNOWNERROR.
                        EOSException.throwIf_(inValue == null, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_PARAMETER));
                        string lAESdkLog = getInstance().getCacheDir() + "/aesdklog.txt";
                        EOSException.throwIf_(!File.Exists(lAESdkLog), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_FILE_NOT_FOUND));
                        try
                        {
                            // File.Copy does not overwrite, so an existing destination raises
                            // IOException and EOS_ERR_FILE_IO_ERROR.
                            File.Copy(lAESdkLog, (string)inValue);
                        }
                        catch (System.IO.FileNotFoundException)
                        {
                            // FileNotFoundException derives from IOException, so it is caught
                            // first to be reported as EOS_ERR_FILE_NOT_FOUND instead of as a
                            // general I/O error. Both results use the internal error type.
                            result = new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_INTERNAL, EOSError.EOS_ERR_FILE_NOT_FOUND);
                        }
                        catch (System.IO.IOException)
                        {
                            result = new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_INTERNAL, EOSError.EOS_ERR_FILE_IO_ERROR);
                        }
                    }
                    break;
                case EOS_WIRELESS_ADAPTER_CONNECT:
                    // A null value is a no-op that returns NOERR. The value is stored only after
                    // the SDK accepts it, so a rejected call keeps the previous setting; the same
                    // holds for the next option.
                    if (inValue != null)
                    {
                        int err = EDSDK.EdsWirelessAdapterConnect((int)inValue);
                        EOSException.throwIfSDKError_(err);
                        sWirelessConnect = (int)inValue;
                    }
                    break;
                case EOS_OPTION_CONNECT_ALL_CAMERA:
                    if (inValue != null)
                    {
                        int err = EDSDK.EdsSetOption(0, (int)inValue, null);
                        EOSException.throwIfSDKError_(err);
                        sIgnoreSupportCamera = (int)inValue;
                    }
                    break;
                case EOS_DIRECT_CONNECT_CAMERA:
                    if (inValue != null)
                    {
                        // The bool is kept for later connects, openUsbDevice and addCameraList;
                        // the SDK is not called.
                        sIsDirectConnect = (bool)inValue;
                    }
                    break;
                case EOS_SUPPORT_DC_CAMERA:
                    if (inValue != null)
                    {
                        // The int goes straight to SDK option 1 and is not remembered.
                        int err = EDSDK.EdsSetOption(1, (int)inValue, null);
                        EOSException.throwIfSDKError_(err);
                    }
                    break;
                default:
                    result = EOSError.PARAMERROR;
                    break;
                }
            }
            // EOS SDK Exception Error
            catch (EOSException e)
            {
                result = e.Error;
            }
            // Unexpected Error
            catch (Exception)
            {
                result = EOSError.UNKNOWNERROR;
            }
            return result;
        }
        #endregion

        #region Connect History

        /// <summary>
        /// Returns the live list, so a caller's changes show up in the next save after a connect.
        /// </summary>
        public List<Dictionary<string, string>> getConnectedCameraHistory()
        {
            return mCameraHistoryList;
        }

        /// <summary>
        /// The connection history as it is saved, newest first, in a file beside SDKSetting.xml.
        /// </summary>
        public class CameraHistorySetting
        {
            public const string FileName = "CameraHistory.xml";

            public List<CameraHistoryEntry> Cameras = new List<CameraHistoryEntry>();
        }

        /// <summary>
        /// One serialized history row; its three fields map one-to-one to the EOS_CONNECTED_* keys.
        /// </summary>
        public class CameraHistoryEntry
        {
            public string Name;
            public string MacAddress;
            public string NickName;
        }

        private static string getCameraHistoryPath()
        {
            // Places the history file in the same directory as SDKSetting.FilePath, so both
            // resolve against the current directory.
            return Path.Combine(Path.GetDirectoryName(SDKSetting.FilePath), CameraHistorySetting.FileName);
        }

        /// <summary>
        /// A missing, unreadable or malformed file ends in the empty catch and gives an empty
        /// history, as for the GUID.
        /// </summary>
        private List<Dictionary<string, string>> loadCameraHistoryList()
        {
            // Each entry becomes a dictionary with exactly the three EOS_CONNECTED_* keys, the
            // same shape connectCamera builds, so its duplicate check can match loaded entries.
            List<Dictionary<String, String>> lHistoryList = new List<Dictionary<String, String>>();
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(CameraHistorySetting));
                using (StreamReader sr = new StreamReader(getCameraHistoryPath(), System.Text.Encoding.UTF8))
                {
                    CameraHistorySetting history = (CameraHistorySetting)serializer.Deserialize(sr);
                    foreach (CameraHistoryEntry entry in history.Cameras)
                    {
                        Dictionary<string, string> lCameraInfo = new Dictionary<string, string>();
                        lCameraInfo[EOS_CONNECTED_CAMERA_NAME] = entry.Name;
                        lCameraInfo[EOS_CONNECTED_CAMERA_MAC_ADDRESS] = entry.MacAddress;
                        lCameraInfo[EOS_CONNECTED_CAMERA_NICKNAME] = entry.NickName;
                        lHistoryList.Add(lCameraInfo);
                    }
                }
            }
            catch (Exception)
            {
            }
            return lHistoryList;
        }

        /// <summary>
        /// The file is overwritten; write errors are ignored, so the history then lasts only for
        /// this run.
        /// </summary>
        private void saveCameraHistoryList(List<Dictionary<string, string>> inHistoryList)
        {
            // The dictionary lookups run before the try, so an entry lacking one of the three keys
            // throws to the caller instead of being skipped.
            CameraHistorySetting history = new CameraHistorySetting();
            foreach (Dictionary<string, string> lCameraInfo in inHistoryList)
            {
                history.Cameras.Add(new CameraHistoryEntry
                {
                    Name = lCameraInfo[EOS_CONNECTED_CAMERA_NAME],
                    MacAddress = lCameraInfo[EOS_CONNECTED_CAMERA_MAC_ADDRESS],
                    NickName = lCameraInfo[EOS_CONNECTED_CAMERA_NICKNAME],
                });
            }
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(CameraHistorySetting));
                using (StreamWriter sw = new StreamWriter(getCameraHistoryPath(), false, System.Text.Encoding.UTF8))
                {
                    serializer.Serialize(sw, history);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region LogSetting
        /// <summary>
        /// Passes a user line to the SDK log; a null string gives EOS_ERR_INVALID_PARAMETER.
        /// </summary>
        public static EOSError outputLog(string inString)
        {
            EOSError result = EOSError.NOERR;
            try
            {
                EOSException.throwIf_(inString == null, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_PARAMETER));

                EDSDK.OutputUserLog(inString);

            }
            catch (EOSException e)
            {
                result = e.Error;
            }
            catch (Exception)
            {
                result = EOSError.UNKNOWNERROR;
            }

            return result;
        }

        /// <summary>
        /// Null tag or text is rejected first. The priority then goes to the SDK as its enum
        /// integer, so EOS_LOG_WARN is sent as 5.
        /// </summary>
        public static EOSError outputLog(EOSLogPriority inPriority, string inTAG, string inString)
        {
            EOSError result = EOSError.NOERR;
            try
            {
                EOSException.throwIf_(inTAG == null, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_PARAMETER));
                EOSException.throwIf_(inString == null, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_PARAMETER));

                EDSDK.OutputUserLogEx((int)inPriority, inTAG, inString);

            }
            catch (EOSException e)
            {
                result = e.Error;
            }
            catch (Exception)
            {
                result = EOSError.UNKNOWNERROR;
            }

            return result;
        }
        #endregion

        #region EOSCore getter

        /// <summary>
        /// These getters return the static options set by setOption, which are 0 and false until
        /// set.
        /// </summary>
        private static int getWirelessConnect()
        {
            return sWirelessConnect;
        }

        private static int getIgnoreSupportCamera()
        {
            return sIgnoreSupportCamera;
        }

        public static bool getDirectConnect()
        {
            return sIsDirectConnect;
        }
        #endregion EOSCore getter



        /// <summary>
        /// Starts UPnP discovery identified by the initiator GUID, which is null until initialize
        /// has run.
        /// </summary>
        public  void discoverCamera()
        {
            EDSDK.EdsDiscoverUPnPCamera(mInitiatorGUID);
        }

        public  void wifiStatusChnaged()
        {
        }

        /// <summary>
        /// Returns false when no USB adapter is present.
        /// </summary>
        public bool detectUSBCamera()
        {
            bool ret = false;
            if (mUsbAdapter != null)
                ret = mUsbAdapter.detectUSBCamera();
            return ret;
        }

        /// <summary>
        /// Without an adapter, inProductId is not used: direct connect is switched on through
        /// setOption and success is returned.
        /// </summary>
        public int openUsbDevice(string inProductId)
        {
            int err = EOSError.EOS_ERR_DEVICE_NOT_FOUND;

            if (mUsbAdapter != null)
            {
                err = mUsbAdapter.openUsbDevice(inProductId);
            }
            else
            {
                // Android、iOSでは反応しない
                setOption(EOS_DIRECT_CONNECT_CAMERA, true);
                err = EDSDK.EDS_ERR_OK;
            }
            return err;
        }

        /// <summary>
        /// Only without an adapter, finds the first detected entry whose port name equals
        /// inProductId and copies its USB id and name. Returns null when nothing matches or an
        /// adapter exists. It reads mDetectCameraList directly, so getDetectCameraList must have
        /// filled it; a null list throws to the caller.
        /// </summary>
        public EDSDK.USBDeviceInfo getUSBDeviceInfo(string inProductId)
        {
            EDSDK.USBDeviceInfo info = null;

            if (mUsbAdapter == null)
            {
                foreach(Dictionary<string, object> item in mDetectCameraList)
                {
                    if ((string)item[EOS_DETECT_CAMERA_PORT_NAME] == inProductId)
                    {
                        info = new EDSDK.USBDeviceInfo();

                        if (item.ContainsKey(EOS_DETECT_CAMERA_USB_ID))
                        {
                            // Stored as uint and converted to int, so 0xFFFE becomes 65534. A
                            // value above int.MaxValue would throw OverflowException.
                            info.mProductId = Convert.ToInt32((uint)item[EOS_DETECT_CAMERA_USB_ID]);
                        }
                        info.mDeviceName = (string)item[EOS_DETECT_CAMERA_NAME];
                        break;
                    }
                }

            }

            return info;
        }
        #region MobileDevName
        public string getMobileDevName()
        {
            return mMobileDevName;
        }

        public void setMobileDevName(String inMobileDevName)
        {
            // Applies to connect commands created after the change.
            mMobileDevName = inMobileDevName;
        }
        #endregion MobileDevName
        #region FixedIP
        /// <summary>
        /// Requires direct connect and a non-null IP, MAC and name; the nickname may be null. The
        /// work is queued with postCommand and done in the completion, so NOERR only means the
        /// request was queued, and SDK errors inside are not returned.
        /// </summary>
        public EOSError addCameraList(
                string inNickName,
                string inIPAddress,
                string inMacAddress,
                string inCameraName)
        {
            EOSError result = EOSError.NOERR;
            try
            {
                // EDSDK.SetOption()にてDirectConnectモードが設定されていない場合は固定IP機能を使用できない 
                EOSException.throwIf_(sIsDirectConnect == false, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_NOT_SUPPORTED));
                EOSException.throwIf_(inIPAddress == null, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_PARAMETER));
                EOSException.throwIf_(inMacAddress == null, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_PARAMETER));
                EOSException.throwIf_(inCameraName == null, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_PARAMETER));

                EOSCommand lCommand = new EOSCommand(EOSCommand.EOS_CommandID.Command);

                // In the completion, every UPnP camera whose IP text equals inIPAddress exactly
                // (ordinal, case-sensitive) gets the given MAC, name and nickname written back
                // through EdsSetUPnPDeviceInfo.
                lCommand.setCompletion((EOSCommand inCommand) =>
                {
                    IntPtr cameraList = EDSDK.OBJ_NULL;
                    IntPtr camera = EDSDK.OBJ_NULL;
                    int count;

                    int lErr = EDSDK.EdsGetUPnPCameraList(out cameraList);
                    if (lErr == EDSDK.EDS_ERR_OK)
                    {
                        lErr = EDSDK.EdsGetChildCount(cameraList, out count);
                        if (lErr == EDSDK.EDS_ERR_OK)
                        {
                            for (int i = 0; i < count; i++)
                            {
                                // A failed child lookup skips that index, and the loop still tries
                                // the rest.
                                lErr = EDSDK.EdsGetChildAtIndex(cameraList, i, out camera);
                                if (lErr == EDSDK.EDS_ERR_OK)
                                {
                                    EDSDK.UPnPDeviceInfo lUPnPDeviceInfo = null;
                                    lErr = EDSDK.EdsGetUPnPDeviceInfo(camera, out lUPnPDeviceInfo);
                                    if (lErr == EDSDK.EDS_ERR_OK)
                                    {
                                        // Entries without an IP address are skipped.
                                        if (lUPnPDeviceInfo.mIPAddress != null)
                                        {
                                            if (lUPnPDeviceInfo.mIPAddress.Equals(inIPAddress))
                                            {
                                                lUPnPDeviceInfo.mIPAddress = inIPAddress;
                                                lUPnPDeviceInfo.mMacAddress = inMacAddress;
                                                lUPnPDeviceInfo.mFriendlyName = inCameraName;
                                                lUPnPDeviceInfo.mNickName = inNickName;
                                                lErr = EDSDK.EdsSetUPnPDeviceInfo(camera, lUPnPDeviceInfo);
                                            }
                                        }
                                    }
                                    EDSDK.EdsRelease(camera);
                                }
                            }
                        }
                        /** event occurs after the cameras is changed. */
                        EOSEvent event_ = new EOSEvent(EOSEvent.EventID.EOS_EVENT_CAMERA_DETECTED, EOSCore.getInstance().getDetectCameraList());
                        // The detected-cameras event fires only when the UPnP list could be read,
                        // even if no IP matched, with the core as sender; the list is released
                        // afterwards.
                        EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CORE_EVENT, this, event_);
                        EDSDK.EdsRelease(cameraList);
                    }
                });
                if (lCommand != null) EOSCommandProcessor.getInstance().postCommand(lCommand);
            }
            // EOS SDK Exception Error
            catch (EOSException e)
            {
                result = e.Error;
            }
            // Unexpected Error
            catch (Exception)
            {
                result = EOSError.UNKNOWNERROR;
            }

            return result;
        }
        #endregion
        public static bool isSupportOldInitiatorGUID(byte[] inUPnPInitiatorUUID, string initiatorGUID)
        {
            bool result = false;
            string uuidText = Convert.ToString(inUPnPInitiatorUUID);
            if (uuidText.IndexOf("-") == 8)
            {
                bool isSame = true;
                byte[] initiatorGuidBytes = getGUIDStringToByteArray(initiatorGUID);
                for (int i = 0; isSame && i < 16; i++)
                    isSame = initiatorGuidBytes[i] == inUPnPInitiatorUUID[i];
                result = isSame;
            }
            return result;
        }

        /// <summary>
        /// Parses a GUID string into its 16 bytes in Guid.ToByteArray order. A null or malformed
        /// string throws.
        /// </summary>
        public static byte[] getGUIDStringToByteArray(string initiatorGUID)
        {
            return new Guid(initiatorGUID).ToByteArray();
        }
    }
}
