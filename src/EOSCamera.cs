/*
 * Wraps one EDSDK camera for the rest of the library. It opens and closes the session, keeps
 * camera property values in cached EOSProperty objects, and turns each request into an
 * EOSCameraCommand. The shared EOSCommandProcessor either runs that command at once (sendCommand)
 * or queues it (postCommand). The native property, object and state callbacks installed by
 * connect() write into the same caches, the item database and EOSEventBroadcaster, mostly by
 * posting further commands whose completions do the work. Per-model behaviour comes from switch
 * tables over the model ID and a DC-IML flag, both read in connect(), so those tables return their
 * defaults until a camera is connected.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace com.selnevel.eos {
    /// <summary>
    /// Each instance holds one camera's state. sOpenPrivateKey and sCacheDir are static and shared
    /// by every instance, as are the EOSCore, EOSCommandProcessor, EOSLiveViewManager and
    /// EOSEventBroadcaster singletons it calls.
    /// </summary>
    public class EOSCamera {
        //通知するレコード状態
        public const int EOS_RECORD_TYPE_OFF                 = 0;   //動画記録停止中
        /// <summary>
        /// getRecord() falls back to EOS_RECORD_TYPE_OFF when no record value has arrived, and
        /// record() sends one of these two values.
        /// </summary>
        public const int EOS_RECORD_TYPE_RECORDING           = 4;   //動画記録中

        //ShowImageConfigで通知される記録可能枚数の意味
        public const int EOS_SHOW_LIMITED_MODE_ALL           = 0;   //総枚数
        /// <summary>
        /// getShowLimitedMode() reads one of these from element 0 of the ShowImageConfig array. Any
        /// value other than ALL makes initCameraItemDatabase() demand a storage that already has a
        /// catalog.
        /// </summary>
        public const int EOS_SHOW_LIMITED_MODE_DAY           = 1;   //その日に記録可能枚数
        public const int EOS_SHOW_LIMITED_MODE_RATING        = 2;   //★以上記録可能枚数
        public const int EOS_SHOW_LIMITED_MODE_NUMBER        = 3;   //同日全て記録枚数

        //ShowImageConfigその他
        public const int EOS_SHOW_LIMITED_STATE_NORMAL       = 0;   //記録可能枚数は通常状態
        public const int EOS_SHOW_LIMITED_STATE_ERROR        = 1;   //記録可能枚数はエラー状態

        //カスタム機能露出補正機能設定値
        public const int EOS_EXP_COMP_2_SETTING              = 0;   //±2EV
        /// <summary>
        /// typeOfExpCompCfn() chooses between these two, and only MODELID_K269 gets the ±3EV value.
        /// </summary>
        public const int EOS_EXP_COMP_3_SETTING              = 1;   //±3EV

        //TempStatus
        public const int EOS_TEMPSTATUS_NORMAL               = 0;   //温度状態正常
        public const int EOS_TEMPSTATUS_WARNING              = 1;   //温度状態警告
        public const int EOS_TEMPSTATUS_DISABLE_LV           = 3;   //温度状態LVできない
        public const int EOS_TEMPSTATUS_STILL_WARNING        = 5;   //温度状態実質警告状態

        //AfRequest
        public const int EOS_AFREQUEST_STATE_OFF             = 0;   //AF状態 OFF
        /// <summary>
        /// autofocus() rejects a new non-zero request while the state is ON. Its completion moves
        /// between these two values only when the command succeeds.
        /// </summary>
        public const int EOS_AFREQUEST_STATE_ON              = 1;   //AF状態 ON

        public const int EOS_REQUEST_BLE_AVAILABLE           = 1;   //使用可否
        /// <summary>
        /// Passed unchanged by requestBLE() to EOSRequestBLECommand.
        /// </summary>
        public const int EOS_REQUEST_BLE_PAIRING             = 2;   //ペアリング

        public const int EOS_CtgFileState_UnInitDataBase     = 0;   // 未初期化
        public const int EOS_CtgFileState_Building           = 1;   // 作成中
        /// <summary>
        /// getCtgFileState() returns one of these three. The choice depends on whether an
        /// initialized item database exists and whether its target storage has a catalog.
        /// </summary>
        public const int EOS_CtgFileState_Complete           = 2;   // 作成完了

        public const int EOS_LENS_STATUS_NONE                = 0;   // レンズなし
        /// <summary>
        /// getLensStatus() returns NONE when nothing has been received. setProperty() resets the
        /// power zoom status to 0 whenever the lens status becomes NONE.
        /// </summary>
        public const int EOS_LENS_STATUS_EXIST               = 1;   // レンズあり

        public const int USER_HANDLING_LV_ONOFF_UNABLE       = 0;   // リモートコントロールビューライブオン/オフ操作ができない
        /// <summary>
        /// getTypeOfUserHadlingLvOnOff() returns ENABLE except for the EC-prefixed models and
        /// MODELID_K355.
        /// </summary>
        public const int USER_HANDLING_LV_ONOFF_ENABLE       = 1;   // リモートコントロールビューライブオン/オフ操作ができる

        public const int EOS_BUTTERY_SEGMENT_3SEG            = 0;   // バッテリー残量が3区画表示
        /// <summary>
        /// getTypeOfButterySegment() defaults to 4SEG and returns 3SEG for the EC-prefixed models
        /// and K347, K355, K393 and K404.
        /// </summary>
        public const int EOS_BUTTERY_SEGMENT_4SEG            = 1;   // バッテリー残量が4区画表示
        
        public const int EOS_MIRROR_LOCKUP_DISABLE           = 0;
        public const int EOS_MIRROR_LOCKUP_ENABLE            = 1;
        public const int EOS_MIRROR_LOCKUP_SET_DOWN          = 2;
        public const int EOS_MIRROR_LOCKUP_ENABLE_1_8S       = 3;
        public const int EOS_MIRROR_LOCKUP_ENABLE_1_4S       = 4;
        public const int EOS_MIRROR_LOCKUP_ENABLE_1_2S       = 5;
        public const int EOS_MIRROR_LOCKUP_ENABLE_1S         = 6;
        public const int EOS_MIRROR_LOCKUP_ENABLE_2S         = 7;

        /// <summary>
        /// mModelID, read from the camera in connect(), is compared with these values. Each K
        /// constant equals 80000000 plus the digits in its name, e.g. MODELID_K169 = 80000169.
        /// </summary>
        public const int MODELID_K169           = 80000169;
        public const int MODELID_K190           = 80000190;
        public const int MODELID_K215           = 80000215;
        public const int MODELID_K176           = 80000176;
        public const int MODELID_K254           = 80000254;
        public const int MODELID_K261           = 80000261;
        public const int MODELID_K218           = 80000218;
        public const int MODELID_K252           = 80000252;
        public const int MODELID_K292           = 80000292;
        public const int MODELID_K281           = 80000281;
        public const int MODELID_K250           = 80000250;
        public const int MODELID_K270           = 80000270;
        public const int MODELID_K287           = 80000287;
        public const int MODELID_K286           = 80000286;
        public const int MODELID_K288           = 80000288;
        public const int MODELID_K329           = 80000329;
        public const int MODELID_K269           = 80000269;
        public const int MODELID_K285           = 80000285;
        public const int MODELID_K301           = 80000301;
        public const int MODELID_K331           = 80000331;
        public const int MODELID_K324           = 80000324;
        public const int MODELID_K325           = 80000325;

        public const int MODELID_K384           = 80000384;
        public const int MODELID_K302           = 80000302;
        public const int MODELID_K346           = 80000346;
        public const int MODELID_K326           = 80000326;
        public const int MODELID_K355           = 80000355;
        public const int MODELID_K289           = 80000289;
        public const int MODELID_K347           = 80000347;
        /// <summary>
        /// EC constants use a different scheme from the K ones: the digits in the name times 10000,
        /// e.g. MODELID_EC374 = 3740000.
        /// </summary>
        public const int MODELID_EC374          = 3740000;
        public const int MODELID_K393           = 80000393;
        public const int MODELID_EC384          = 3840000;
        public const int MODELID_K328           = 80000328;
        public const int MODELID_K350           = 80000350;
        public const int MODELID_K349           = 80000349;
        public const int MODELID_K404           = 80000404;
        public const int MODELID_EC397          = 3970000;
        public const int MODELID_EC401          = 4010000;
        public const int MODELID_EC402          = 4020000;
        public const int MODELID_EC405          = 4050000;
        public const int MODELID_EC406          = 4060000;
        public const int MODELID_EC399          = 3990000;
        public const int MODELID_EC403          = 4030000;
        public const int MODELID_EC394          = 3940000;
        public const int MODELID_EC410          = 4100000;
        public const int MODELID_EC407          = 4070000;
        
        /// <summary>
        /// Native camera handle chosen in connect(). disconnect() and a failed connect() set it
        /// back to EDSDK.OBJ_NULL, and handleCtgInfoCheckCompleted() treats OBJ_NULL as the camera
        /// being gone.
        /// </summary>
        private IntPtr mCameraRef;
        /// <summary>
        /// Catalog handle stored by setCatalogRef(), which retains it. disconnect() releases it and
        /// resets the field.
        /// </summary>
        private IntPtr mCtgRef;
        
        /// <summary>
        /// Seeded from the detection dictionary in the constructor. connect() overwrites it with
        /// the model name read from the camera, but only when that read succeeds.
        /// </summary>
        private string mCameraName = null;
        private string mSerialNumber = null;

        /// <summary>
        /// Volatile because SDK callbacks and command completions on other threads read it.
        /// connect() sets it true only after the session is open and the storage list is built.
        /// </summary>
        private volatile bool mIsConnected;
        
        /// <summary>
        /// Guarded by lock(this) in its accessors and in initCameraItemDatabase(). It may hold a
        /// database that is not yet initialized, which the public getter hides.
        /// </summary>
        private EOSItemDatabase mCameraItemDatabase;
        /// <summary>
        /// Built by updateStorageInfo() during connect() and set back to null by disconnect().
        /// handleCtgInfoCheckCompleted() keeps retrying while it is null.
        /// </summary>
        private List<EOSStorageInfo> mStorageInfoList;
        /// <summary>
        /// Last match found by getCurrentStorageInfo(). It is kept between calls, so it is returned
        /// again when no label matches.
        /// </summary>
        private EOSStorageInfo mCurrentStorageInfo;
        
        /// <summary>
        /// Starts with the value from the detection dictionary, which connect() uses to pick the
        /// camera by its UPnP info. After a successful session it is replaced by the first six
        /// bytes of the camera's MAC property, if at least six are returned.
        /// </summary>
        private string mMacAddress = null;
        /// <summary>
        /// Created empty in the constructor. setMacAddressData() replaces it, and connect() fills
        /// it in place with the full byte array read from the camera.
        /// </summary>
        private EOSData.EOSMacAddressData mMacAddressData = null;//GetMacAddress専用
        private string mCameraNickName = null;
        
        /// <summary>
        /// Keyed by EOSCustomFunction.Id. setProperty() stores every custom-function value received
        /// for property 0x9 here, so the map keeps the latest value for each Id.
        /// </summary>
        private Dictionary<int, EOSData.EOSCustomFunction> mCustomFunction;
        

        /// <summary>
        /// Nesting depth of UILock() calls. Only a lock taken at depth 0 sends the lock command,
        /// and only the unlock that takes the last level off (or ALL_CLEAR) sends the unlock
        /// command.
        /// </summary>
        private int mLockCount;
        
        /// <summary>
        /// Last display-info state from state event 0x31B. It starts at -1, so the first real state
        /// always counts as a change and raises EOS_EVENT_DISPSTATE_CHANGED.
        /// </summary>
        private int mDispInfoState;

        /// <summary>
        /// -1 until connect() reads it, so every model switch below falls to its default before
        /// then.
        /// </summary>
        private int mModelID;
        /// <summary>
        /// Changed only by a successful autofocus() completion.
        /// </summary>
        private int mAfRequestState;

        /// <summary>
        /// Each counter is raised while a cancel of the matching kind is in flight and lowered when
        /// it completes. While a counter is above 0, the matching download methods fail at once
        /// with EOS_ERR_COMMAND_CANCELED. The Rsz counter covers full, preview, resize and
        /// partial-movie downloads; Thm covers thumbnails and Mpf covers MPF images.
        /// </summary>
        private int mRszComdLockCount;
        private int mThmComdLockCount;
        private int mMpfComdLockCount;
        
        /// <summary>
        /// Created on first use by setDispInfo() and then updated in place. A reference handed out
        /// by a getter therefore keeps seeing later values; each is null until the first matching
        /// 0x31B event.
        /// </summary>
        private EOSDispInfo mAvDisp;
        private EOSDispInfo mTvDisp;
        private EOSDispInfo mISODisp;
        private EOSDispInfo mMesComp;
        private EOSDispInfo mCountDown;

        /// <summary>
        /// USB product ID from the detection dictionary. When it is set, connect() opens the USB
        /// device first and also matches the camera by it, parsing it with int.Parse, so it must be
        /// a decimal string.
        /// </summary>
        private string mProductId = null;
        /// <summary>
        /// Used only when EOSCore.getDirectConnect() is true. connect() compares it with the camera
        /// handle formatted as uppercase hex.
        /// </summary>
        private string mPortName = null;

        /// <summary>
        /// Last import request built from object event 0x211. Each request that contains at least
        /// one item replaces it.
        /// </summary>
        private EOSData.EOSImportData mImportData;
        
        /// <summary>
        /// Set true by state event 0x31E. It goes back to false only when a caller uses
        /// setTouchTranceState().
        /// </summary>
        private bool mTouchTranceState;

        /// <summary>
        /// True when the flag property read in connect() is non-zero. It overrides the model tables
        /// in several capability queries and changes the shutter command level.
        /// </summary>
        private bool mIsDCIMLCamera;

        /// <summary>
        /// The delegates are kept in fields so the garbage collector cannot collect them while
        /// native code holds the callback pointers. connect() installs them and disconnect()
        /// detaches them.
        /// </summary>
        private EDSDK.EdsPropertyEventHandler propertyEventHandler;
        private EDSDK.EdsObjectEventHandler objectEventHandler;
        private EDSDK.EdsStateEventHandler stateEventHandler;

        #region Properties
        
        // USB 接続確認
        public bool isUsbConnected() {
            // Both null and an empty string count as no USB connection.
            return (this.mProductId != null) && (this.mProductId != "");
        }

        /// <summary>
        /// The property getters return the cached object itself, which is assigned only in the
        /// constructor. Its Data changes in place as camera events arrive.
        /// </summary>
        public EOSProperty getAEMode() {//UI

            return this.mAEMode;
        }

        /**
         * 動画撮影モード取得
         * 
         * @return AEモードをカメラより通知された結果のプロパティとして保持するEOSProperty。 
         */
        public EOSProperty getAEModeMovie() {//UI

            return this.mAEModeMovie;
        }

        public EOSProperty getDriveMode() {//UI

            return this.mDriveMode;
        }

        public EOSProperty getMeteringMode() {//UI

            return this.mMeteringMode;
        }

        public EOSProperty getAFMode() {//UI

            return this.mAFMode;
        }

        public EOSProperty getAv() {//UI

            return this.mAv;
        }

        public EOSDispInfo getAvDisp() {//UI

            return this.mAvDisp;
        }

        public EOSProperty getTv() {//UI

            return this.mTv;
        }

        public EOSDispInfo getTvDisp() {//UI

            return this.mTvDisp;
        }

        public EOSProperty getISO() {//UI

            return this.mISO;
        }
        
        public EOSDispInfo getISODisp() {//UI

            return this.mISODisp;
        }

        public EOSProperty getExpComp() {//UI

            return this.mExpComp;
        }

        public EOSProperty getImageQuality() {//UI

            return this.mImageQuality;
        }

        public EOSProperty getWB() {//UI

            return this.mWB;
        }

        public EOSProperty getEvfMode() {//UI

            return this.mEvfMode;
        }

        /**
         * Live View AF モード取得
         * 
         * @return Live View AF モードをカメラより通知された結果のプロパティとして保持するEOSProperty。
         */
        public EOSProperty getEvfAfMode() {//UI
            return this.mEvfAfMode;
        }

        public EOSProperty getPowerZoomSpeed() {//UI
            return this.mPowerZoomSpeed;
        }

        public int getPowerZoomStatus() {//UI
            return this.mPowerZoomStatus;
        }
        /// <summary>
        /// Raw status from state event 0x311. It is reset to 0 when setProperty() sees the lens
        /// status become NONE.
        /// </summary>
        private int mPowerZoomStatus;

        /**
         * パワーズームステータス設定
         * パワーズームステータスをメンバー変数として保持するためのメソッド。
         * カメラからのイベント通知で受信した情報を反映させるために使用する。
         * 
         * @param status　パワーズームステータス
         */
        private void setPowerZoomStatus(int status) {//UI
            mPowerZoomStatus = status;
        }

        public EOSDispInfo getMesComp() {
            return this.mMesComp;
        }

        public EOSDispInfo getCountDown() {
            return this.mCountDown;
        }

        /// <summary>
        /// Each EOSProperty below is created in the constructor with a fixed ID. That ID must match
        /// the case that returns it in getProperty(), or camera events and setProperty() cannot
        /// reach it.
        /// </summary>
        private EOSProperty mAEMode;

        /**
         * 動画撮影モード
         */
        private EOSProperty mAEModeMovie;
        private EOSProperty mCurrentStorage;
        private EOSProperty mDriveMode;
        private EOSProperty mMeteringMode;
        private EOSProperty mAFMode;
        private EOSProperty mAv;
        private EOSProperty mTv;
        private EOSProperty mISO;
        private EOSProperty mImageQuality;
        private EOSProperty mWB;
        private EOSProperty mExpComp;
        private EOSProperty mRecord;
        private EOSProperty mEvfMode;

        private EOSProperty mEvfAfMode;
        private EOSProperty mAvailableShots;
        private EOSProperty mBatteryLevel;
        private EOSProperty mLiveViewState;
        
        private EOSProperty mUtcDate;
        private EOSProperty mSummerTime;
        private EOSProperty mTimeZone;
        private EOSProperty mAspect;
        private EOSProperty mShowImageConfig;
        private EOSProperty mCFn;
        private EOSProperty mTempStatus;
        
        
        private EOSProperty mCreativeFilter;
        
        private EOSProperty mLensStatus;
        private EOSProperty mMovieSetting;
        private EOSProperty mContinuousAf;
        private EOSProperty mMovieServoAf;
        
        private EOSProperty mNfc;
        private EOSProperty mMirrorUp;

        private EOSProperty mSelnevelLogGamma;

        private EOSProperty mFixedMovie;
        private EOSProperty mPushMode;
        private EOSProperty mPowerZoomSpeed;

        private EOSProperty mAvailableImageSize;

        // WFTサポート
        private EOSProperty mWftNetworkSetInfo;
        private EOSProperty mWftNetInfo;
        private EOSProperty mWftActInfo;

        private EOSProperty mDCZoom;
        private EOSProperty mDCStrobe;
        private EOSProperty mDCConnectTrigger;
        private EOSProperty mDCChangeCameraMode;

        #endregion

        /**
         * コンストラクタ
         * 
         * @param inCameraInfo カメラ情報
         */
        public EOSCamera(Dictionary<string, object> inCameraInfo) {
            // The name, MAC address and nick-name keys are read with the dictionary indexer, which
            // throws KeyNotFoundException when a key is absent. The USB ID and port name are
            // optional and fall back to null. A null dictionary leaves all five unset.
            if (inCameraInfo != null) mCameraName = (string)inCameraInfo[EOSCore.EOS_DETECT_CAMERA_NAME];
            if (inCameraInfo != null) mMacAddress = (string)inCameraInfo[EOSCore.EOS_DETECT_CAMERA_MAC_ADDRESS];
            if (inCameraInfo != null) mCameraNickName = (string)inCameraInfo[EOSCore.EOS_DETECT_CAMERA_NICK_NAME];
            if (inCameraInfo != null) mProductId = inCameraInfo.ContainsKey(EOSCore.EOS_DETECT_CAMERA_USB_ID) ? (string)inCameraInfo[EOSCore.EOS_DETECT_CAMERA_USB_ID] : null;
            if (inCameraInfo != null) mPortName = inCameraInfo.ContainsKey(EOSCore.EOS_DETECT_CAMERA_PORT_NAME) ? (string)inCameraInfo[EOSCore.EOS_DETECT_CAMERA_PORT_NAME] : null;
            mIsConnected = false;
            mStorageInfoList = null;
            mCurrentStorageInfo = null;
            mCustomFunction = new Dictionary<int, EOSData.EOSCustomFunction>();
            mLockCount = 0;
            // -1 so the first display state reported by the camera always differs from the stored
            // one.
            mDispInfoState = -1;
            mModelID = -1;
            mAfRequestState = EOS_AFREQUEST_STATE_OFF;
            this.mPowerZoomStatus = 0;

            // These IDs are the same values getProperty() switches on; events and setProperty()
            // find a cache entry only through that switch.
            mAEMode = new EOSProperty(0x400, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mAEModeMovie = new EOSProperty(0x01000425, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mDriveMode = new EOSProperty(0x401, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mMeteringMode = new EOSProperty(0x403, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mAFMode = new EOSProperty(0x404, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mAv = new EOSProperty(0x405, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mTv = new EOSProperty(0x406, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mISO = new EOSProperty(0x402, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mImageQuality = new EOSProperty(0x100, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mWB = new EOSProperty(0x106, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mExpComp = new EOSProperty(0x407, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);

            mAvailableShots = new EOSProperty(0x40A, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mBatteryLevel = new EOSProperty(0x8, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            // The data type given here travels with the property; setPropertyData() passes it to
            // EOSSetPropertyCommand together with the ID and value.
            mLiveViewState = new EOSProperty(0x500, EOSProperty.EOSDataType.EOS_DATA_TYPE_LIVEVIEW_STATE);
            mUtcDate = new EOSProperty(0x01000016, EOSProperty.EOSDataType.EOS_DATA_TYPE_DATE);
            mSummerTime = new EOSProperty(0x01000018, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mTimeZone = new EOSProperty(0x01000017, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mAspect = new EOSProperty(0x01000431, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mRecord = new EOSProperty(0x510, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mEvfMode = new EOSProperty(0x501, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mEvfAfMode = new EOSProperty(0x50E, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mShowImageConfig = new EOSProperty(0x01000042, EOSProperty.EOSDataType.EOS_DATA_TYPE_ARRAY);
            mCFn = new EOSProperty(0x9, EOSProperty.EOSDataType.EOS_DATA_TYPE_ARRAY);
            mTempStatus = new EOSProperty(0x01000415, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mCreativeFilter = new EOSProperty(0x0100050F, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mLensStatus = new EOSProperty(0x416, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            // Stored with type UNKNOWN; setProperty() and setPropertyDesc() wrap its raw int
            // values in EOSData.EOSMovieParam.
            mMovieSetting = new EOSProperty(0x01000423, EOSProperty.EOSDataType.EOS_DATA_TYPE_UNKNOWN);
            mContinuousAf = new EOSProperty(0x01000433, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mMovieServoAf = new EOSProperty(0x0100043E, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mNfc = new EOSProperty(0x01000E83, EOSProperty.EOSDataType.EOS_DATA_TYPE_NFC_APPLIINFO);
            mMirrorUp = new EOSProperty(0x01000438, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mFixedMovie = new EOSProperty(0x01000422, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mPushMode = new EOSProperty(0x01000447, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mCurrentStorage = new EOSProperty(0xC, EOSProperty.EOSDataType.EOS_DATA_TYPE_STRING);
            mPowerZoomSpeed = new EOSProperty(0x444, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mAvailableImageSize = new EOSProperty(0x0100044D, EOSProperty.EOSDataType.EOS_DATA_TYPE_ARRAY);
            mSelnevelLogGamma = new EOSProperty(0x01000019, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            
            mWftNetworkSetInfo = new EOSProperty(0x0100005A, EOSProperty.EOSDataType.EOS_DATA_TYPE_UNKNOWN);
            mWftNetInfo = new EOSProperty(0x0100005B, EOSProperty.EOSDataType.EOS_DATA_TYPE_UNKNOWN);
            mWftActInfo = new EOSProperty(0x0100005C, EOSProperty.EOSDataType.EOS_DATA_TYPE_UNKNOWN);
            
            // The display-info objects stay null until setDispInfo() creates them.
            mAvDisp = null;
            mTvDisp = null;
            mISODisp = null;
            mMesComp = null;
            mCountDown = null;

            // Non-null from the start, so getMacAddressData() returns an empty object rather than
            // null before connect().
            mMacAddressData      = new EOSData.EOSMacAddressData();

            this.mRszComdLockCount = 0;
            this.mThmComdLockCount = 0;
            this.mMpfComdLockCount = 0;

            mImportData = null;

            // Treated as non-DC-IML until connect() reads the flag from the camera.
            mIsDCIMLCamera          = false;
            mDCZoom                 = new EOSProperty(0x01000600, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mDCStrobe               = new EOSProperty(0x01000601, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mDCConnectTrigger       = new EOSProperty(0x01000603, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32);
            mDCChangeCameraMode     = new EOSProperty(0x01000604, EOSProperty.EOSDataType.EOS_DATA_TYPE_CHANGE_CMAMERA_MODE);
        }

        /**
         * EDSDK内でカメラを特定するための参照を取得する
         * 
         * @return カメラ参照
         */
        public IntPtr getCameraRef() {
            return mCameraRef;
        }

        /**
         * カタログ参照を取得する
         * 
         * @return カタログ参照
         */
        public IntPtr getCatalogRef() {
            return mCtgRef;
        }

        // ブラウザからカタログ参照を設定する場合に使用してください。
        // 接続前に設定するようにしてください。
        public void setCatalogRef(System.IntPtr inCtgRef) {
            // The reference is retained here; disconnect() releases it and resets the field to
            // OBJ_NULL.
            EDSDK.EdsRetain(inCtgRef);
            mCtgRef = inCtgRef;
        }

        /**
         * カメラ名を取得する
         * 
         * @return カメラ名を返す
         */
        public string getCameraName() {
            return mCameraName;
        }

        public void setCameraName(string name) {
            this.mCameraName = name;
        }

        /**
         * "シリアルナンバー(serialNumber)"を取得するメソッド。
         * 
         * @return
         */
        public string getSerialNaumber() {
            return mSerialNumber;
        }

        /**
         * ネットワークに繋がった端末のMACアドレスを取得する
         * @return
         */
        public string getMacAddress() {
            return mMacAddress;
        }

        /**
         * ネットワークに繋がった端末のMACアドレスをセットする
         * @param inMacAddress
         */
        public void setMacAddress(string inMacAddress) {
            this.mMacAddress = inMacAddress;
        }

        /**
         * getMacAddress取得用データの取得
         *
         */
        public EOSData.EOSMacAddressData getMacAddressData() {
            return mMacAddressData;
        }

        /**
         * SDKが認識したターゲットホストのMacAddressをセット
         * @param inMacAddress
         */
        public void setMacAddressData (byte[] inMacAddress) {
            // Replaces the object instead of filling the old one, so a reference obtained earlier
            // from getMacAddressData() still points to the previous object.
            mMacAddressData = new EOSData.EOSMacAddressData(inMacAddress);
        }

        /**
         * ネットワークに繋がった端末のニックネームを取得する
         * @return
         */
        public string getCameraNickName() {
            return mCameraNickName;
        }

        /**
         * カメラへの接続状態の取得
         * 
         * @return　true=接続済み/false=未接続
         */
        public bool isConnected() {
            return mIsConnected;
        }

        /**
         * 初期化済みのアイテムデータベースを取得する
         * 
         * @return アイテムデータベース
         */
        public EOSItemDatabase getCameraItemDatabase() {
            lock (this) {
                // Returns null while a database exists but is not initialized. Internal code that
                // must see it anyway uses getCameraItemDatabasePrivate(). Both lock on this, the
                // same monitor initCameraItemDatabase() holds while it swaps the database.
                return (mCameraItemDatabase != null && !mCameraItemDatabase.getIsInitialized()) ? null : mCameraItemDatabase;
            }
        }

        /// <summary>
        /// Returns the database whether or not it is initialized. The object-event handlers use it
        /// to add, remove and update items before initialization completes.
        /// </summary>
        private EOSItemDatabase getCameraItemDatabasePrivate() {
            lock (this) {
                return mCameraItemDatabase;
            }
        }

        /// <summary>
        /// Used by the item-added handler to install an empty database when none exists yet.
        /// </summary>
        private void setCameraItemDatabasePrivate(EOSItemDatabase inItemDatabase) {
            lock (this) {
                mCameraItemDatabase = inItemDatabase;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy. It is null before connect() and after disconnect().
        /// </summary>
        public List<EOSStorageInfo> getStorageInfoList() {
            return mStorageInfoList;
        }

        /**
         * 残撮影可能枚数取得
         * 
         * @return 残撮影可能枚数をカメラより通知された結果の int
         */
        public int getAvailableShots() {
            // Locks on the EOSProperty object itself. The cast needs Data to be a boxed int, and 0
            // is returned when nothing has arrived, the same as a real count of 0.
            lock (mAvailableShots) {
                if (mAvailableShots.Data != null) {
                    return (int)mAvailableShots.Data;
                }
            }
            return 0;
        }

        /**
         * バッテリーレベル取得
         * 
         * @return バッテリー残量をカメラより通知された結果の int
         */
        public int getBatteryLevel() {
            // Same pattern as getAvailableShots(): 0 both when nothing has arrived and when the
            // camera reports 0.
            lock (mBatteryLevel) {
                if (mBatteryLevel.Data != null) {
                    return (int)mBatteryLevel.Data;
                }
            }
            return 0;
        }

        /**
         * ロック状態カウント取得
         * 
         * @return ロック状態カウント
         */
        public int getLockCount() {
            return this.mLockCount;
        }

        /**
         * LiveViewState取得
         * 
         * @return LiveViewState
         */
        public EOSData.EOSLiveViewState getLiveViewState() {
            // Returns null until a live view state is stored. setProperty() and setLiveViewMode()
            // are the writers, and both store EOSData.EOSLiveViewState.
            return (EOSData.EOSLiveViewState)mLiveViewState.Data;
        }

        /**
         * 記録状態を取得
         * 
         * @return 記録状態 
         */
        public int getRecord() {
            // Locked read with EOS_RECORD_TYPE_OFF as the fallback.
            lock (mRecord) {
                if (mRecord.Data != null) {
                    return (int)mRecord.Data;
                }
            }
            return EOS_RECORD_TYPE_OFF;
        }

        /**
         * ShowImageConfig情報からRemainShotsInfo情報を取得
         * 
         * @return 記録可能枚数エラー状態 
         */
        public int getShowLimitedState() {
            return EOS_SHOW_LIMITED_STATE_NORMAL;
        }

        /**
         * ShowImageConfig情報からRemainShotsInfo情報を取得
         * 
         * @return 記録可能枚数違い 
         */
        public int getShowLimitedMode() {
            // Returns element 0 of the ShowImageConfig array. An empty array throws
            // IndexOutOfRangeException, and no data gives EOS_SHOW_LIMITED_MODE_ALL.
            lock (mShowImageConfig) {
                if (mShowImageConfig.Data != null) {
                    return ((int[])mShowImageConfig.Data)[0];
                }
            }
            return EOS_SHOW_LIMITED_MODE_ALL;
        }
        
        /// <summary>
        /// Returns the live dictionary that setProperty() fills, not a copy.
        /// </summary>
        public Dictionary<int, EOSData.EOSCustomFunction> getCustomFunction() {
            return mCustomFunction;
        }

        /**
         * レンズ装着状態
         * 
         * @return レンズ状態
         */
        public int getLensStatus() {
            lock (mLensStatus) {
                if (mLensStatus.Data != null) {
                    return (int)mLensStatus.Data;
                }
            }
            return EOS_LENS_STATUS_NONE;
        }

        /**
         * プロパティ値の取得有無を確認する。
         * 
         * @return プロパティ値が取得済みならば true.
         */
        public bool getIsPropertiesAvailable(int inPropertyID)
        {
            // Stays false for an ID that getProperty() does not know, which includes the private
            // IDs before enablePrivateKey(). It also stays false for a known property whose value
            // has not arrived.
            bool isPropertiesAvailable = false; // 未取得。

            // プロパティ取得
            EOSProperty property = this.getProperty(inPropertyID);

            // 取得済み
            if (property != null)
            {
                // ロック
                lock (property)
                {
                    // プロパティをチェック
                    if (property.Data != null)
                    {
                        isPropertiesAvailable = true; // 値が取得出来ている
                    }
                }
            }

            return isPropertiesAvailable;
        }

        /**
         * モデルIDを返す
         * 
         * @return モデルID
         */
        public int getModelId() {
            return mModelID;
        }
        
        public DateTime getUtcDate() {
            // Unboxes mUtcDate.Data directly, so it throws NullReferenceException when no date is
            // stored. setProperty() can fill this field only after enablePrivateKey().
            return (DateTime)mUtcDate.Data;
        }

        /**
         * タイムゾーン
         * @return
         */
        public EOSProperty getTimeZone() {
            return this.mTimeZone;
        }

        /// <summary>
        /// initCameraItemDatabase() adds one hour to the camera's offset only when this returns
        /// exactly 1. No data gives 0.
        /// </summary>
        public int getSummerTime() {
            lock (mSummerTime) {
                if (mSummerTime.Data != null) {
                    return (int)mSummerTime.Data;
                }
            }
            return 0;
        }

        /**
         * アスペクト比
         * 
         * @return アスペクト比
         */
        public EOSProperty getAspect() {
            return mAspect;
        }

        /**
         * NFCタグ情報
         * 
         * @return NFCタグ情報
         */
        public EOSProperty getNfc() {
            return this.mNfc;
        }
        
        /**
         * 動画固定サイズ取得
         * @return
         */
        public EOSProperty getFixedMovie() {
            return this.mFixedMovie;
        }

        /**
         * 転送モード
         */
        public EOSProperty getPushMode() {
            return this.mPushMode;
        }

        public EOSProperty getCurrentStorage() {
            return mCurrentStorage;
        }
        
        /// <summary>
        /// Matches storages by VolumeLabel against the string held in the current-storage property.
        /// If none matches, the field keeps its previous match or null and that is returned. A null
        /// storage list returns null without touching the field.
        /// </summary>
        public EOSStorageInfo getCurrentStorageInfo() {
            if (mStorageInfoList == null) {
                return null;
            }
            foreach (EOSStorageInfo info in mStorageInfoList) {
                // String == compares contents; a null Data equals only a null label.
                if (info.VolumeLabel == (string)mCurrentStorage.Data) {
                    mCurrentStorageInfo = info;
                    break;
                }
            }
            return mCurrentStorageInfo;
        }

        /**
         * 温度状態
         */
        public int getTempStatus() {
            // Returns the camera's EOS_TEMPSTATUS value, or 0 (NORMAL) when nothing has arrived.
            lock (mTempStatus) {
                if (mTempStatus.Data != null) {
                    return (int)mTempStatus.Data;
                }
            }
            return 0;
        }

        public EOSProperty getWftNetworkSetInfo() {
            return this.mWftNetworkSetInfo;
        }

        public EOSProperty getWftNetInfo() {
            return this.mWftNetInfo;
        }

        public EOSProperty getWftActInfo() {
            return this.mWftActInfo;
        }

        /// <summary>
        /// Defaults to true; DC-IML cameras and the nine listed K models return false. The other
        /// capability queries share this shape: a default, an mModelID switch that overrides it,
        /// and in some cases the DC-IML flag checked first.
        /// </summary>
        public bool getIsSupportResizeDownload() {
            bool isSupported = true;

            if (this.mIsDCIMLCamera)
            {
                // DCIMLはresizeなし。
                return false;
            }

            switch (this.mModelID) {
                
            case MODELID_K169:
            case MODELID_K190:
            case MODELID_K218:
            case MODELID_K250:
            case MODELID_K261:
            case MODELID_K269:
            case MODELID_K281:
            case MODELID_K285:
            case MODELID_K324:
                isSupported = false;
                break;
            }
            return isSupported;
        }

        /// <summary>
        /// Unlike getIsSupportResizeDownload(), this does not check the DC-IML flag. The eight
        /// listed EC models and the same nine K models return false.
        /// </summary>
        public bool getIsSupportSetRating() {
            bool isSupported = true;
            switch (this.mModelID)
            {
            // The cases fall through to one shared assignment, so the EC and K entries are treated
            // alike.
            case MODELID_EC397:
            case MODELID_EC399:
            case MODELID_EC401:
            case MODELID_EC402:
            case MODELID_EC403:
            case MODELID_EC405:
            case MODELID_EC406:
            case MODELID_EC410:
                
            case MODELID_K169:
            case MODELID_K190:
            case MODELID_K218:
            case MODELID_K250:
            case MODELID_K261:
            case MODELID_K269:
            case MODELID_K281:
            case MODELID_K285:
            case MODELID_K324:
                isSupported = false;
                break;
            }
            return isSupported;
        }

        /// <summary>
        /// Defaults to false; six EC models and seven K models return true.
        /// </summary>
        public bool getIsSupportTouchAFPosition() {
            bool isSupported = false;
            switch (mModelID)
            {
            case MODELID_EC374:
            case MODELID_EC384:
            case MODELID_EC394:
            case MODELID_EC397:
            case MODELID_EC407:
            case MODELID_EC410:
                
            case MODELID_K325:
            case MODELID_K328:
            case MODELID_K347:
            case MODELID_K349:
            case MODELID_K350:
            case MODELID_K355:
            case MODELID_K393:

                isSupported = true; // LiveView中にタッチによるAF合焦が有効
                break;
            }
            return isSupported;
        }

        /// <summary>
        /// DC-IML cameras return true before the switch. Otherwise only the twelve EC models listed
        /// return true.
        /// </summary>
        public bool getIsSupportMPF() {
            bool isSupported = false;
            if (mIsDCIMLCamera)
            {
                return true;
            }
            switch (this.mModelID)
            {
            case MODELID_EC374:
            case MODELID_EC384:
            case MODELID_EC394:
            case MODELID_EC397:
            case MODELID_EC399:
            case MODELID_EC401:
            case MODELID_EC402:
            case MODELID_EC403:
            case MODELID_EC405:
            case MODELID_EC406:
            case MODELID_EC407:
            case MODELID_EC410:

                isSupported = true; // MPF結合機能が使用可能
                break;
            }
            return isSupported;
        }

        /// <summary>
        /// Only MODELID_K350 reports support.
        /// </summary>
        public bool getIsSupportPZA() {
            bool isSupported = false;
            switch (this.mModelID) {
            case MODELID_K350:
                isSupported = true;
                break;
            }
            return isSupported;
        }

        /// <summary>
        /// K328, K349 and K350 only. getIsSupportWifiMovie(), getIsSupportShootAutoTransfer() and
        /// getIsSupportRAWDispImageDownload() use the same three models.
        /// </summary>
        public bool getIsSupportMovieSwOnOff() {
            bool isSupported = false;
            switch (this.mModelID) {
                case MODELID_K328:
                case MODELID_K349:
                case MODELID_K350:
                
                // 動画切替
                isSupported = true;
                break;
            }
            return isSupported;
        }

        public bool getIsSupportWifiMovie() {
            bool isSupported = false;
            switch (this.mModelID) {
                case MODELID_K328:
                case MODELID_K349:
                case MODELID_K350:

                //Wi-fi動画
                isSupported = true;
                break;
            }
            return isSupported;
        }

        /// <summary>
        /// True for the eight EC models that getIsSupportSetRating() excludes, plus K349 and K350.
        /// </summary>
        public bool getIsSupportPushTransfer() {
            bool isSupported = false;
            switch (this.mModelID) {
            case MODELID_EC397:
            case MODELID_EC399:
            case MODELID_EC401:
            case MODELID_EC402:
            case MODELID_EC403:
            case MODELID_EC405:
            case MODELID_EC406:
            case MODELID_EC410:

            case MODELID_K349:
            case MODELID_K350:
                isSupported = true;
                break;
            }
            return isSupported;
        }

        /// <summary>
        /// Only MODELID_K349.
        /// </summary>
        public bool getIsSupportBLE() {
            bool isSupported = false;
            switch (this.mModelID) {
            case MODELID_K349:

                // BLE
                isSupported = true;
                break;
            }
            return isSupported;
        }

        public bool getIsSupportShootAutoTransfer() {
            bool isSupported = false;
            switch (this.mModelID) {
                case MODELID_K328:
                case MODELID_K349:
                case MODELID_K350:

                // 撮影自動転送
                isSupported = true;
                break;
            }
            return isSupported;
        }

        /// <summary>
        /// Four EC models: EC397, EC401, EC405 and EC410.
        /// </summary>
        public bool getIsSupportTranscodeTransfer() {
            bool isSupported = false;
            switch (this.mModelID) {
            case MODELID_EC397:
            case MODELID_EC401:
            case MODELID_EC405:
            case MODELID_EC410:

                // トランスコード転送
                isSupported = true;
                break;
            }
            return isSupported;
        }

        /// <summary>
        /// True for the eight EC models that getIsSupportSetRating() excludes, with no K models.
        /// </summary>
        public bool getIsSupportGpsMobileLink() {
            bool isSupported = false;
            switch (this.mModelID) {
            case MODELID_EC397:
            case MODELID_EC399:
            case MODELID_EC401:
            case MODELID_EC402:
            case MODELID_EC403:
            case MODELID_EC405:
            case MODELID_EC406:
            case MODELID_EC410:
                // GPSモバイルリンク
                isSupported = true;
                break;
            }
            return isSupported;
        }

        /// <summary>
        /// True for five EC models; the assignment after the last case label is reached by all
        /// five.
        /// </summary>
        public bool getIsSupportCreativeShot() {
            bool isSupported = false;
            switch (this.mModelID) {
            case MODELID_EC399:
            case MODELID_EC401:
            case MODELID_EC405:
            case MODELID_EC406:
            case MODELID_EC410:
            
            // クリエイティブショット
            isSupported = true;
            break;
            }
            return isSupported;
        }

        /// <summary>
        /// Defaults to true; six EC models return false.
        /// </summary>
        public bool getIsSupportRawSave() {
            bool isSupported = true;
            switch (this.mModelID) {
            case MODELID_EC399:
            case MODELID_EC401:
            case MODELID_EC402:
            case MODELID_EC403:
            case MODELID_EC405:
            case MODELID_EC406:
                
                // RAWチェック
                isSupported = false;
                break;
            }
            return isSupported;
        }

        /// <summary>
        /// Defaults to true; EC399, EC402, EC403 and EC406 return false.
        /// </summary>
        public bool getIsSupportAutoFocus() {
            bool isSupported = true;
            switch (this.mModelID) {
            case MODELID_EC399:
            case MODELID_EC402:
            case MODELID_EC403:
            case MODELID_EC406:

                // オートフォーカス接続
                isSupported = false;
                break;
            }
            return isSupported;
        }
        
        public int typeOfExpCompCfn() {
            int type = EOS_EXP_COMP_2_SETTING;
            switch (mModelID) {
                
            case MODELID_K269:
            type = EOS_EXP_COMP_3_SETTING;
            break;
            }
            return type;
        }

        public bool getIsBulbMode() {
            // 0xffffffff marks a value that has not been received, so a missing AE mode or Tv
            // never satisfies the comparisons below.
            uint aeMode = 0xffffffffu;
            uint tv = 0xffffffffu;
            

            // aemode の確認
            lock (mAEMode) {
                if (mAEMode.Data != null) {
                    // Data holds a boxed int, so it is unboxed to int and then converted to uint.
                    // Unboxing straight to uint would throw InvalidCastException.
                    aeMode = (uint)(int)mAEMode.Data;
                }
            }

            // Tv の確認
            lock (mTv) {
                
                if (mTv.Data != null) {
                    tv = (uint)(int)mTv.Data; // Tv 値
                }
            }

            // Bulb is reported when the AE mode is 4, or when the AE mode is 3 and Tv is 0x0c. For
            // example, aeMode 3 with tv 0x10 gives false.
            if (aeMode == 4u || (aeMode == 3u && tv == 0x0cu)) {
                return true;
            }

            return false;
        }

        /**
         * ISO拡張文字列取得。
         * 
         * 隠しISOを設定した場合の表示文字列を返却する。（H1やH2と表現される）
         * 
         * @return 拡張ISO文字列
         */
        public string getISOExtentionStr(int inISOVal) {
            // Returns null for any value or model that has no hidden-ISO label.
            string rtnStr = null;
            
            switch (mModelID) {
                
            // MODELID_K302 has two labels: 144 gives H1 and 152 gives H2. For example, inISOVal
            // 136 on this model returns null.
            case MODELID_K302:
                switch (inISOVal) {
                case 144:
                    rtnStr = "H1"; // 隠しISOはH1と表記される
                    break;
                case 152:
                    rtnStr = "H2"; // 隠しISOはH2と表記される
                    break;
                }
                break;

            case MODELID_EC374:
            case MODELID_EC384:
            case MODELID_EC394:
            case MODELID_EC407:
            
            case MODELID_K325:
            case MODELID_K347:
            case MODELID_K355:
            case MODELID_K393:
            case MODELID_K404:
            
                // The other listed models have a single label, for value 136 only.
                if (inISOVal == 136)
                    rtnStr = "H"; // 隠しISOはHと表記される
                break;
            }
            return rtnStr;
        }

        /**
         * カメラの製造開始年を返す
         * 
         * @return 製造開始年
         */
        public int getInitializeYear() {
            // The default also covers unknown models and the -1 before connect(). The K302 case
            // assigns the same value as the default.
            int year = 2012;
            switch (mModelID) {
                
            case MODELID_K302:
                year = 2012;
                break;
                
            case MODELID_K325:
            case MODELID_K355:
                year = 2013;
                break;
                
            case MODELID_K289:
                year = 2014;
                break;
                
            case MODELID_EC374:
            case MODELID_EC384:
            case MODELID_K347:
            case MODELID_K393:
                year = 2015;
                break;

            case MODELID_EC394:
            case MODELID_EC397:
            case MODELID_EC399:
            case MODELID_EC401:
            case MODELID_EC402:
            case MODELID_EC403:
            case MODELID_EC405:
            case MODELID_EC406:
            case MODELID_EC407:
            case MODELID_EC410:
            
            case MODELID_K328:
            case MODELID_K349:
            case MODELID_K350:
            case MODELID_K404:
                year = 2016;
                break;
            }
            return year;
        }

        /**
         * 現在の露出モードで撮像を取得可能か判定
         * 
         * @return true=撮像を取得可能/false=撮像を取得できないモード
         */
        public bool getIsImageAEMode() {
            // -1 stands for no AE mode received. It is not in the list, so the result is false
            // then.
            int aeMode = -1;
            bool isImageAEMode = false;

            // AE モードを取得
            lock (mAEMode) {
                if (mAEMode.Data != null) {
                    aeMode = (int)mAEMode.Data;
                }
            }

            // AE モードが特定のモードかどうかを調べる。
            switch (aeMode) {
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 19:
            case 22:
            case 23:
            case 24:
                isImageAEMode = true; // AE モードが一致
                break;
            }

            return isImageAEMode;
        }

        public bool getIsSupportRAWDispImageDownload() {
            bool isSupported = false;
            switch (this.mModelID) {
                case MODELID_K328:
                case MODELID_K349:
                case MODELID_K350:

                isSupported = true;
                break;
            }
            return isSupported;
        }

        public EOSCameraAppSyncUseType getTypeOfCameraAppSyncUse() {
            // DC-IML cameras are exclusive before the switch. The listed EC and K models are
            // exclusive and all others are concurrent.
            EOSCameraAppSyncUseType syncUseType = EOSCameraAppSyncUseType.EOS_CAMERA_APP_CONCURRENT_USE;
            if (mIsDCIMLCamera) {
                return EOSCameraAppSyncUseType.EOS_CAMERA_APP_EXCLUSIVE_USE;
            }
            switch (this.mModelID)
            {

            case MODELID_EC374:
            case MODELID_EC384:
            case MODELID_EC394:
            case MODELID_EC397:
            case MODELID_EC399:
            case MODELID_EC401:
            case MODELID_EC402:
            case MODELID_EC403:
            case MODELID_EC405:
            case MODELID_EC406:
            case MODELID_EC407:
            case MODELID_EC410:
            
            case MODELID_K347:
            case MODELID_K355:
            case MODELID_K393:
            case MODELID_K404:
                syncUseType = EOSCameraAppSyncUseType.EOS_CAMERA_APP_EXCLUSIVE_USE;
                break;
            }
            return syncUseType;
        }

        public int getTypeOfUserHadlingLvOnOff() {

            int typeOfUserHandlingLvOnOff = USER_HANDLING_LV_ONOFF_ENABLE;
            switch (this.mModelID) {

            case MODELID_EC374:
            case MODELID_EC384:
            case MODELID_EC394:
            case MODELID_EC397:
            case MODELID_EC399:
            case MODELID_EC401:
            case MODELID_EC402:
            case MODELID_EC403:
            case MODELID_EC405:
            case MODELID_EC406:
            case MODELID_EC407:
            case MODELID_EC410:
                
            case MODELID_K355:
                typeOfUserHandlingLvOnOff = USER_HANDLING_LV_ONOFF_UNABLE;
                break;
            }
            return typeOfUserHandlingLvOnOff;
        }

        public int getTypeOfButterySegment() {
            int typeOfButterySegment = EOS_BUTTERY_SEGMENT_4SEG;
            switch (this.mModelID) {

            case MODELID_EC374:
            case MODELID_EC384:
            case MODELID_EC394:
            case MODELID_EC397:
            case MODELID_EC399:
            case MODELID_EC401:
            case MODELID_EC402:
            case MODELID_EC403:
            case MODELID_EC405:
            case MODELID_EC406:
            case MODELID_EC407:
            case MODELID_EC410:

            case MODELID_K347:
            case MODELID_K355:
            case MODELID_K393:
            case MODELID_K404:
                typeOfButterySegment = EOS_BUTTERY_SEGMENT_3SEG;
                break;
            }
            return typeOfButterySegment;
        }

        public int getTypeOfTimesetting() {
            // 1 for the EC-prefixed models and 0 otherwise.
            int tzType = 0;
            switch (this.mModelID) {

            case MODELID_EC374:
            case MODELID_EC384:
            case MODELID_EC394:
            case MODELID_EC397:
            case MODELID_EC399:
            case MODELID_EC401:
            case MODELID_EC402:
            case MODELID_EC403:
            case MODELID_EC405:
            case MODELID_EC406:
            case MODELID_EC407:
            case MODELID_EC410:
                tzType = 1;
                break;
            }
            return tzType;
        }

        public int getTypeOfResizeSize() {
            // 1920 by default; K328 gives 2736, and EC374 and EC384 give 2304.
            int size = 1920;
            switch (this.mModelID) {
            case MODELID_K328:
                size = 2736;
                break;
                
            case MODELID_EC374:
            case MODELID_EC384:
                size = 2304;
                break;
            }
            return size;
        }

        public EOSCameraType getTypeOfCamera() {
            // The DC-IML flag takes precedence over the model. EC374, EC384, EC394 and EC407 map
            // to NEW_LEO and the other listed EC models to DC. Everything else, including a model
            // ID not yet read, maps to DSLR.
            EOSCameraType cameraType = EOSCameraType.EOS_CAMERA_DSLR;
            if (mIsDCIMLCamera)
            {
                return EOSCameraType.EOS_CAMERA_DC_IML;
            }
            switch (this.mModelID) {
                
            case MODELID_EC374:
            case MODELID_EC384:
            case MODELID_EC394:
            case MODELID_EC407:
                cameraType = EOSCameraType.EOS_CAMERA_NEW_LEO;
                break;
                
            case MODELID_EC397:
            case MODELID_EC399:
            case MODELID_EC401:
            case MODELID_EC402:
            case MODELID_EC403:
            case MODELID_EC405:
            case MODELID_EC406:
            case MODELID_EC410:
                cameraType = EOSCameraType.EOS_CAMERA_DC;
                break;
            }
            return cameraType;
        }

        public int getTypeOfResizeType() {
            // Returns the enum's numeric value: 15 by default, 2 for K328 and 6 for the six listed
            // EC models.
            int type = (int)EOSResizeType.EOS_RESIZE_TYPE_S2;

            switch (this.mModelID) {
                
            case MODELID_K328:
                type = (int)EOSResizeType.EOS_RESIZE_TYPE_S;
                break;

            case MODELID_EC399:
            case MODELID_EC401:
            case MODELID_EC402:
            case MODELID_EC403:
            case MODELID_EC405:
            case MODELID_EC406:
                type = (int)EOSResizeType.EOS_RESIZE_TYPE_M2;
                break;
            }

            return type;
        }

        public EOSProperty getCreativeFilter() {
            return this.mCreativeFilter;
        }

        /**
         * cataloguデータ取得状況を取得します。<br>
         * @return EOS_CtgFileState_UnInitDataBase 未初期化(DBが無い)<br>
         *         EOS_CtgFileState_Building       作成中 <br>
         *         EOS_CtgFileState_Complete       作成完了済み <br>
         */
        public int getCtgFileState() {

            // Only an initialized database counts; with none, or one still being built, the state
            // is UnInitDataBase. Otherwise the result follows whether the database's target
            // storage has a catalog.
            if(getCameraItemDatabase() != null) {
                return getCameraItemDatabase().getTargetStorage().hasCatalog() ? EOS_CtgFileState_Complete : EOS_CtgFileState_Building;
            }

            return EOS_CtgFileState_UnInitDataBase;
        }

        /**
         * ムービー設定値
         * @return
         */
        public EOSProperty getMovieSetting() {
            return this.mMovieSetting;
        }

        /**
         * コンティニュアスAF
         * @return
         */
        public EOSProperty getContinuousAf() {
            return this.mContinuousAf;
        }

        /**
         * ムービーサーボAF
         * @return
         */
        public EOSProperty getMmovieServoAf() {
            return this.mMovieServoAf;
        }

        /**
         * ミラーアップ設定
         * @return
         */
        public EOSProperty getMirrorUp() {
            return this.mMirrorUp;
        }
        
        /**
         * 取得可能な画像サイズ
         * @return
         */
        public EOSProperty getAvailableImageSize() {
            return this.mAvailableImageSize;
        }

        /**
         * 取込み情報データ取得
         * 
         * @return 取込み情報
         */
        public EOSData.EOSImportData getImportData() {
            return mImportData;
        }

        /**
         * 取込み情報データ保持
         * 
         * @return なし
         */
        private void setImportData(EOSData.EOSImportData importData) {
            // Called from the import-request completion for each request with at least one item.
            mImportData = importData;
        }

        public bool getTouchTranceState() {
            return this.mTouchTranceState;
        }

        public void setTouchTranceState(bool bState) {
            this.mTouchTranceState = bState;
        }

        private bool getIsDCCamera() {
            return this.mIsDCIMLCamera;
        }
        ///DC Zoom
        public  EOSProperty getDCZoom() {
            return this.mDCZoom;
        }
        ///DC Flash
        public  EOSProperty getDCStrobe() {
            return this.mDCStrobe;
        }
        ///DC Trigger
        public  EOSProperty getDCConnectTrigger() {
            return this.mDCConnectTrigger;
        }
        ///DC CameraMoode
        public  EOSProperty getDCChangeCameraMode() {
            return this.mDCChangeCameraMode;
        }

        #region Command

        /**
         * カメラアプリで画像を取り込みするモードで、取込み対象数を通知する
         *
         * @param inImportNum 取り込み対象数
         * @param execSync 同期指定
         * @param inOperation 通知完了時コールバック
         * @return EOSError
         */
        public EOSError notifyEstimateNumberOfImport(int inImportNum, bool execSync, Action<EOSError> inOperation) {
            // The command methods below share one pattern. They check the connection, build the
            // command, set its level and wrap the user callback in a completion. With execSync
            // true they run it through sendCommand(); otherwise they queue it with postCommand().
            // A thrown EOSException becomes the returned error and any other exception becomes
            // UNKNOWNERROR. For a queued command the returned error covers only setup, and the
            // command's own result reaches the callback.
            EOSError error = EOSError.NOERR;

            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);

                Action<EOSError> userOperation = inOperation;
                EOSNotifyEstimateNumberOfImportCommand cmd = new EOSNotifyEstimateNumberOfImportCommand(this, inImportNum);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    if(userOperation != null) userOperation(inCommand.getError());
                });

                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }

            return error;
        }

        /**
         * カメラアプリで取り込みが終わった際に、取り込み状況を相手に通知する
         *
         * @param inReason 通知種別
         * @param execSync 同期指定
         * @param inOperation 通知完了時コールバック
         * @return EOSError
         */
        public EOSError notifyFinish(EOSNotifyFinishType inReason, bool execSync, Action<EOSError> inOperation) {
            EOSError error = EOSError.NOERR;
            
            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                
                Action<EOSError> userOperation = inOperation;
                // The enum is cast to int, and values above int.MaxValue wrap, so
                // EOS_NOTIFY_FINISH_OTHER (0x80000001) is passed as -2147483647.
                EOSNotifyFinishCommand cmd = new EOSNotifyFinishCommand(this, (int)inReason);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    if(userOperation != null) userOperation(inCommand.getError());
                });
                
                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            return error;
        }

        /**
         * カメラアプリで取り込みが終わった際に、取り込み実績数を相手に通知する
         *
         * @param inImportedNum 取り込み実績数
         * @return EOSError
         */
        public EOSError notifyNumberOfImported(int inImportedNum, bool execSync, Action<EOSError> inOperation) {
            EOSError error = EOSError.NOERR;
            
            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                
                Action<EOSError> userOperation = inOperation;
                EOSNotifyNumberOfImportedCommand cmd = new EOSNotifyNumberOfImportedCommand(this, inImportedNum);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    if(userOperation != null) userOperation(inCommand.getError());
                });
                
                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            return error;
        }

        /**
         * 大きなムービーの転送中に、総容量と受信済データ量を相手に通知する
         *
         * @param inOperation
         * @return EOSError
         */
        public EOSError notifySizeOfPartialDataTransfer(long inImportSize, long inDownloadedSize, bool execSync, Action<EOSError> inOperation) {
            EOSError error = EOSError.NOERR;
            
            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                
                Action<EOSError> userOperation = inOperation;
                EOSNotifySizeOfPartialDataTransferCommand cmd = new EOSNotifySizeOfPartialDataTransferCommand(this, inImportSize, inDownloadedSize);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    if(userOperation != null) userOperation(inCommand.getError());
                });
                
                if (cmd != null) {
                    // This command does not go through EOSCommandProcessor; it runs itself, and
                    // IsConcurrent is set when the caller did not ask for a synchronous call. The
                    // returned error therefore reflects only thrown exceptions, never the
                    // command's own result.
                    cmd.IsConcurrent = !execSync;
                    cmd.execute();
                }
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            return error;
        }
        #endregion
        #region API

        /**
         * カメラにプロパティデータを設定する。
         *
         * @param inProperty プロパティデータ
         */
        public EOSError setPropertyData(EOSProperty inProperty, bool execSync, Action<EOSError> inOperation) {
            EOSError error = EOSError.NOERR;
            EOSProperty property = inProperty;

            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                EOSException.throwIfNull_(property, EOSError.PARAMERROR);
                // Both the property and its Data must be non-null. The ID, type and value object
                // are handed to the command here, so assigning a new Data to the property
                // afterwards does not affect it.
                EOSException.throwIfNull_(property.Data, EOSError.PARAMERROR);

                Action<EOSError> userOperation = inOperation;
                EOSSetPropertyCommand cmd = new EOSSetPropertyCommand(this, property.PropertyID, property.DataType, property.Data);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    EOSSetPropertyCommand cmdWrk = (EOSSetPropertyCommand)inCommand;

                    // Listeners are notified only when the set fails; a successful set raises no
                    // property event from this method.
                    if (cmdWrk.getError().ErrorID != 0) {
                        notifyPropertyChanged(cmdWrk.PropertyID);
                    }

                    if(userOperation != null) userOperation(cmdWrk.getError());
                });

                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            return error;
        }

        /**
         * カメラからプロパティデータを取得する。
         *
         * @param inPropertyID 取得対象プロパティ種別
         */
        public EOSError getPropertyData(int inPropertyID, bool execSync, Action<EOSError> inOperation) {
            // Uses sub-parameter 0 when the caller gives none.
            return getPropertyData(inPropertyID, 0, execSync, inOperation);
        }

        /**
         * カメラからプロパティデータを取得する。
         *
         * @param inPropertyID 取得対象プロパティ種別
         */
        public EOSError getPropertyData(int inPropertyID, int inParam, bool execSync, Action<EOSError> inOperation) {
            EOSError error = EOSError.NOERR;

            try
            {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);

                Action<EOSError> userOperation = inOperation;
                EOSGetPropertyCommand cmd = new EOSGetPropertyCommand(this, inPropertyID, inParam);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    EOSGetPropertyCommand cmdWrk = (EOSGetPropertyCommand)inCommand;
                    // The property-changed event fires whether or not the read succeeded, and
                    // before the user callback. notifyPropertyChanged() does nothing for IDs that
                    // getProperty() does not know.
                    notifyPropertyChanged(cmdWrk.PropertyID);

                    if(userOperation != null) userOperation(cmdWrk.getError());
                });
                
                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);

            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            return error;
        }

        /**
         * 指定ストレージのアイテムデータベースを初期化する
         * @param inStorageInfo
         */
        public EOSError initCameraItemDatabase(EOSStorageInfo inStorageInfo) {
            EOSError error = EOSError.NOERR;

            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                // A call made after the database is initialized is a SEQUENCEERROR.
                EOSException.throwIf_((mCameraItemDatabase != null && mCameraItemDatabase.getIsInitialized()), EOSError.SEQUENCEERROR);
                EOSException.throwIfNull_(inStorageInfo, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INIT_DATABASE_NOT_EXSIST_TARGET));

                EOSStorageInfo targetStorageInfo = inStorageInfo;
                // hasCatalog is captured before the listing so the completion can tell whether the
                // catalog appeared while the tree was being read.
                bool hasCatalog = inStorageInfo.hasCatalog();
                // A show-limited mode other than ALL needs a storage that already has a catalog.
                // Otherwise the call fails with the missing-target error and nothing is posted.
                EOSException.throwIf_(((getShowLimitedMode() != EOS_SHOW_LIMITED_MODE_ALL) && (! hasCatalog)), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INIT_DATABASE_NOT_EXSIST_TARGET));

                // Lists the storage starting from its volume reference.
                EOSDirectoryTreeCommand cmd = new EOSDirectoryTreeCommand(this, inStorageInfo.VolumeRef, EDSDK.OBJ_NULL);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    EOSDirectoryTreeCommand cmdWrk = (EOSDirectoryTreeCommand)inCommand;
                    // Nothing changes if the camera disconnected in the meantime or the listing
                    // failed; the existing database stays in place.
                    if (cmdWrk.Camera.isConnected() && cmdWrk.getError().ErrorID == 0) {
                        EOSItemDatabase.EOSShowLimitedInfo info = null;
                        // The show-limited info is built only when the camera has sent
                        // ShowImageConfig, and it then needs the camera's local time.
                        if (mShowImageConfig.Data != null) {
                            int timeZone = 0;
                            if (getTimeZone().Data != null) {
                                timeZone = (int)getTimeZone().Data;
                            }
                            // The low 16 bits of the time-zone value are taken as minutes, and
                            // summer time adds one hour. For example, a value of 540 gives 540 ×
                            // 60 = 32400 s, or 36000 s with summer time. The camera time is then
                            // the UTC ticks plus 36000 × 10,000,000 ticks.
                            long timeZoneOffsetSeconds = (timeZone & 0x0000ffff) * 60L;
                            if (getSummerTime() == 1) {
                                timeZoneOffsetSeconds += 3600;
                            }
                            DateTime localTimeOfCamera = new DateTime(getUtcDate().Ticks + (timeZoneOffsetSeconds * TimeSpan.TicksPerSecond));
                            info = new EOSItemDatabase.EOSShowLimitedInfo((int[])mShowImageConfig.Data, localTimeOfCamera);
                        }

                        // The swap and the item merge run under lock(this), the monitor the
                        // database getters also take, so they never see the new database before
                        // its items are set.
                        lock(this) {
                            EOSItemDatabase oldDB = mCameraItemDatabase;
                            
                            mCameraItemDatabase = new EOSItemDatabase(targetStorageInfo, info);
                            // When a database already existed, the new list holds the listed
                            // items, each one whose hash code matches an item already held being
                            // replaced by that held item.
                            if (oldDB != null) {
                                //ハッシュコード一致時に、アイテムを引き継ぐ
                                Dictionary<int, EOSItem> heldItemsByHash = new Dictionary<int, EOSItem>();
                                List<EOSItem> targetList = new List<EOSItem>();
                                foreach (EOSItem item in oldDB.getItemList()) {
                                    // If two old items share a hash code, the later one in the
                                    // list wins.
                                    heldItemsByHash[item.hashCode()] = item;
                                }
                                foreach (EOSItem listedItem in cmdWrk.getItemList()) {
                                    EOSItem heldItem;
                                    targetList.Add(heldItemsByHash.TryGetValue(listedItem.hashCode(), out heldItem) ? heldItem : listedItem);
                                }
                                mCameraItemDatabase.setItems(targetList);
                            } else {
                                mCameraItemDatabase.setItems(cmdWrk.getItemList());
                            }
                        }
                        
                        // Fired after the lock is released, with the new database instance as the
                        // payload.
                        EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_DATABASE_INIT_COMPLETE, mCameraItemDatabase);
                        EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, ((EOSCameraCommand)inCommand).Camera, evt);
                        // If the storage gained its catalog during the listing, the catalog
                        // handler is called directly. The retain balances the release that handler
                        // always performs.
                        if (!hasCatalog && targetStorageInfo.hasCatalog()) {
                            EDSDK.EdsRetain(targetStorageInfo.VolumeRef);
                            handleCtgInfoCheckCompleted(targetStorageInfo.VolumeRef);
                        }
                    }
                });
                // Always queued, never run synchronously, so the returned error covers only the
                // precondition checks.
                EOSCommandProcessor.getInstance().postCommand(cmd);
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }

            return error;
        }

        /**
         * 静止画または動画の撮影を行う
         * 
         * 静止画撮影の開始、停止を行う
         * 
         * @param inType シャッターの操作タイプ
         * @return EOSError
         */
        public EOSError shooting(EOSShootType inType, bool autofocus, bool execSync, Action<EOSError> inOperation) {
            EOSError error = EOSError.NOERR;
            int param = 0;

            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);

                // A half press sends 1 and a full press sends 3. Without autofocus, bit 16 is
                // added, giving 65537 and 65539. EOS_SHOOT_TYPE_OFF leaves param at 0.
                if(inType == EOSShootType.EOS_SHOOT_TYPE_HALFWAY)
                    param = autofocus ? 1 : (1 << 16)+1;
                else if(inType == EOSShootType.EOS_SHOOT_TYPE_COMPLETELY)
                    param = autofocus ? 3 : (1 << 16)+3;

                Action<EOSError> userOperation = inOperation;
                EOSPressingShutterButtonCommand cmd = new EOSPressingShutterButtonCommand(this, param);
                // DC-IML cameras use level 2 like most commands; other cameras send the shutter at
                // level 1.
                cmd.setLevel(mIsDCIMLCamera ? 2 : 1);
                cmd.setCompletion((EOSCommand inCommand) => {
                    if(userOperation != null) userOperation(inCommand.getError());
                });

                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            return error;
        }

        /**
         * 被写界深度プレビューの有効無効を設定する
         * 
         * @param inOnOff 
         * @param inOperation 
         * @return EOSError
         */
        public EOSError preview(int inOnOff, bool execSync, Action<EOSError> inOperation) {
            // Sent through setPropertyData() as property 0x504, which has no cache entry here, so
            // the failure notification in that method finds nothing to report.
            EOSProperty prop = EOSProperty.newInstanceProperty(
                0x504,
                EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32,
                inOnOff);
            return setPropertyData(prop, execSync, inOperation);
        }

        /**
         * AF駆動指示
         * 
         * @param inOnof
         * @param execSync 同期指定
         * @param inOperation
         * @return
         */
        public EOSError autofocus(int inOnof, bool execSync, Action<EOSError> inOperation) {

            EOSError error = EOSError.NOERR;
            int onoff = inOnof;
            
            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                // A new AF start while the state is ON is rejected with an SDK error before any
                // command is built. A stop (0) is always allowed through.
                EOSException.throwIf_(((mAfRequestState == EOS_AFREQUEST_STATE_ON) && (onoff != 0)), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, 0x10000202));
                
                Action<EOSError> userOperation = inOperation;
                EOSEvfAFCommand cmd = new EOSEvfAFCommand(this, inOnof);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    // The state changes only on success. A failed stop therefore leaves it ON, and
                    // start requests stay rejected until a stop succeeds.
                    if(inCommand.getError().ErrorID == 0) {
                        if (onoff == 0) {
                            mAfRequestState = EOS_AFREQUEST_STATE_OFF;
                        } else {
                            mAfRequestState = EOS_AFREQUEST_STATE_ON;
                        }
                    }
                    
                    if(userOperation != null) userOperation(inCommand.getError());
                });
                
                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            return error;
        }

        /**
         * LiveViewの開始/停止を設定する
         * 
         * 成功時にはEOSLiveViewManagerのLiveView開始/停止を行う。
         * 
         * @param inOnoff
         * @param inType
         * @param sync
         * @param execSync
         * @param inOperation
         * @return EOSError
         */
        public EOSError liveView(bool inOnoff, int inType, bool sync, bool execSync, Action<EOSError> inOperation) {
            EOSError error = EOSError.NOERR;
            bool onoff = inOnoff;
            int type = inType;

            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);

                // 撮影指示スレッドとの同期
                if (sync) {
                    // Bit 0 of the type carries the sync flag and the other bits pass through. For
                    // example, type 6 with sync becomes 7, and type 7 without sync becomes 6.
                    type = type | 0x00000001;
                } else {
                    type = type & ~0x00000001;
                }

                Action<EOSError> userOperation = inOperation;
                EOSEvfCommand cmd = new EOSEvfCommand(this, onoff, type);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    // Only a successful command starts or stops the shared live view manager, and
                    // conditionUpdate() follows in either case.
                    if(inCommand.getError().ErrorID == 0) {
                        if (onoff) {
                            EOSLiveViewManager.getInstance().startLiveView();
                        } else {
                            EOSLiveViewManager.getInstance().stopLiveView();
                        }
                        EOSLiveViewManager.getInstance().conditionUpdate();
                    }
                    
                    if(userOperation != null) userOperation(inCommand.getError());
                });
                
                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            return error;
        }
        /**
         * LiveViewの出力モードを設定する。
         *
         * @param inMode 出力モード
         * @return Commandの実行結果。
         */
        public EOSError setLiveViewMode(int inMode) {
            EOSError error = EOSError.NOERR;

            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                // Changes only the live view state held here, creating it with mode 0 first when
                // none exists; nothing is sent to the camera.
                EOSException.throwIfNull_(mLiveViewState, EOSError.MEMORYERROR);
                if (mLiveViewState.Data == null) {
                    mLiveViewState.Data = new EOSData.EOSLiveViewState(0);
                }
                ((EOSData.EOSLiveViewState)mLiveViewState.Data).setLiveViewMode(inMode);
                EOSLiveViewManager.getInstance().conditionUpdate();
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            return error;
        }

        /**
         * 動画記録を開始する
         * 
         * @param inOnoff EOS_RECORD_TYPE_OFF=動画記録停止/EOS_RECORD_TYPE_RECORDING=動画記録開始
         * @param execSync 同期処理かどうかを指定する
         * @param inOperation 
         * @return EOSError
         */
        public EOSError record(int inOnoff, bool execSync, Action<EOSError> inOperation) {
            // Property 0x510 is the one cached as mRecord, so a failed set notifies listeners with
            // the cached record state.
            EOSProperty prop = EOSProperty.newInstanceProperty(
                0x510, EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32, 
                inOnoff);
            return setPropertyData(prop, execSync, inOperation);
        }

        /**
         * フォーカスレンズ駆動制御
         * 
         * @param inDev
         * @param inStep
         * @param execSync 
         * @param inOperation 
         * @return EOSError
         */
        public EOSError driveLens(int inDev, int inStep, bool execSync, Action<EOSError> inOperation) {
            EOSError error = EOSError.NOERR;

            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                
                Action<EOSError> userOperation = inOperation;
                // Direction and step are added into one parameter, so the caller's two values must
                // combine correctly by addition.
                EOSDriveLensCommand cmd = new EOSDriveLensCommand(this, (inDev + inStep));
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    if(userOperation != null) userOperation(inCommand.getError());
                });
                
                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            return error;
        }

        /**
         * パワーズーム移動
         * @param inDir
         * @param execSync
         * @param inOperation
         * @return
         */
        public EOSError drivePowerZoom(int inDir, bool execSync, Action<EOSError> inOperation) {
            EOSError error = EOSError.NOERR;

            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                
                Action<EOSError> userOperation = inOperation;
                EOSDrivePowerZoomCommand cmd = new EOSDrivePowerZoomCommand(this, inDir);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    if(userOperation != null) userOperation(inCommand.getError());
                });
                
                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);

            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            return error;
        }

        /**
         * 画像ダウンロード
         * 
         * @param inItem
         * @param execSync
         * @param inPath
         * @param inOperation
         * @param inProgress
         * @return EOSError
         */
        public EOSError downloadImage(EOSItem inItem, bool execSync, string inPath, Action<EOSError> inOperation, Action<int> inProgress) {
            // The item's image download state goes from NONE or DONE to WAIT here. The completion,
            // or the reset at the end, moves it back to DONE or NONE.
            EOSError error = EOSError.NOERR;
            EOSItem item = inItem;
            EOSItem.DownloadState state;

            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                EOSException.throwIfNull_(item, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_ITEM_PARAMETER));
                state = item.getDownloadStateImage();
                // Only NONE or DONE may start a download; WAIT or any running state is refused as
                // a duplicate. That error is excluded from the reset at the end, so the running
                // download keeps its state.
                EOSException.throwIf_(((state != EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE) && (state != EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE)), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_DOWNLOADING_SAME_ITEM));
                EOSException.throwIfNull_(item.getParentDirectoryItemRef(), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_ITEM_PARAMETER));

                // WAIT is set before the cancel-counter check, so a refused call relies on the
                // reset below to undo it.
                item.setDownloadStateImage(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_WAIT);

                // A pending image cancel makes new full-size downloads fail at once.
                if (0 < mRszComdLockCount) EOSException.throwIfSDKError_(EOSError.EOS_ERR_COMMAND_CANCELED);

                EOSDownloadImageCommand cmd = new EOSDownloadImageCommand(this, item, inPath, inProgress);
                cmd.setLevel(3);
                Action<EOSError> userOperation = inOperation;
                string path = inPath;
                cmd.setCompletion((EOSCommand inCommand) => {
                    if (cmd.getError().ErrorID == 0) {
                        // With a caller-supplied path, the item's cached image path is cleared,
                        // since the file is not in the cache. Without one, the command's own path
                        // is recorded.
                        if (path != null) cmd.Item.setImagePath(null);
                        else cmd.Item.setImagePath(cmd.ImagePath);
                        cmd.Item.setDownloadStateImage(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE);
                        cmd.Item.setDownloadedType(EOSItem.DownloadedType.EOS_DOWNLOADED_TYPE_ORIGINAL);
                        EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_DOWNLOAD_IMAGE, cmd.Item);
                        EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, ((EOSCameraCommand)inCommand).Camera, evt);
                    } else if (cmd.getError().ErrorID == EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED) {
                        // A user cancel drops any earlier image path along with the state.
                        cmd.Item.setDownloadStateImage(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE);
                        cmd.Item.setImagePath(null);
                    } else {
                        // Other failures keep DONE when an earlier file path is still set, and go
                        // back to NONE otherwise.
                        cmd.Item.setDownloadStateImage((cmd.Item.getImagePath() != null) ? EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE : EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE);
                    }
                    
                    if(userOperation != null) userOperation(inCommand.getError());
                });
                
                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            // Covers setup errors and, for synchronous calls, command failures: the item returns
            // to DONE or NONE depending on whether it has an image path. A duplicate-download
            // error skips this, so the running download is untouched.
            if ((error.ErrorID != 0) && (error.ErrorID != EOSError.EOS_ERR_DOWNLOADING_SAME_ITEM) && (item != null)) {
                item.setDownloadStateImage((item.getImagePath() != null) ? EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE : EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE);
            }
            return error;
        }

        /// <summary>
        /// Overload without a destination path; the command chooses where the file goes, and that
        /// path is recorded on the item.
        /// </summary>
        public EOSError downloadImage(EOSItem inItem, bool execSync, Action<EOSError> inOperation, Action<int> inProgress) {
            return downloadImage(inItem, execSync, null, inOperation, inProgress);
        }

        /**
         * サムネイル画像ダウンロード
         * 
         * @param inItem
         * @param execSync 
         * @param inOperation 
         * @return EOSError
         */
        public EOSError downloadThumbnail(EOSItem inItem, bool execSync, Action<EOSError> inOperation) {
            // Public entry point: a first attempt, neither a retry nor cancelled.
            return this.downloadThumbnail(inItem, execSync, false, false, inOperation);
        }

        /// <summary>
        /// Shared by the public overload and the retry path. inRetry lowers the command level, and
        /// inCancel carries a cancel request into the retry.
        /// </summary>
        private EOSError downloadThumbnail(EOSItem inItem, bool execSync, bool inRetry, bool inCancel, Action<EOSError> inOperation)
        {
            EOSError error = EOSError.NOERR;
            EOSItem item = inItem;
            EOSItem.DownloadState state;

            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                EOSException.throwIfNull_(item, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_ITEM_PARAMETER));
                state = item.getDownloadStateThumbnail();
                EOSException.throwIf_(((state != EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE) && (state != EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE)), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_DOWNLOADING_SAME_ITEM));
                // A cancel carried over from a retried command stops the retry here with the
                // user-cancel error.
                EOSException.throwIf_(inCancel, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED));
                item.setDownloadStateThumbnail(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_WAIT);

                if (0 < mThmComdLockCount) EOSException.throwIfSDKError_(EOSError.EOS_ERR_COMMAND_CANCELED);

                Action<EOSError> userOperation = inOperation;
                bool isSync = execSync;
                EOSDownloadThumbCommand cmd = new EOSDownloadThumbCommand(this, item);
                // A retry runs at level 1 instead of the usual 2.
                cmd.setLevel(inRetry ? 1 : 2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    EOSDownloadThumbCommand cmdWrk = (EOSDownloadThumbCommand)inCommand;
                    EOSError result = cmdWrk.getError();
                    if (result.ErrorID == 0) {
                        //成功の結果を返してきた場合
                        cmdWrk.Item.setThumbnailPath(cmdWrk.ThumbnailPath);
                        cmdWrk.Item.setDownloadStateThumbnail(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE);
                        cmdWrk.Item.setDownloadedType(EOSItem.DownloadedType.EOS_DOWNLOADED_TYPE_THUMBNAIL);
                        cmdWrk.Item.setItemSupport(EOSItem.EOS_ITEM_SUPPORT_OK);
        
                        EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_DOWNLOAD_THUMBNAIL, new EOSData.EOSDownloadThumbnail(cmdWrk.Item, cmdWrk.Image));
                        EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, cmdWrk.Camera, evt);
                    } else if (result.ErrorID == EOSError.EOS_ERR_MEMORYSTATUS_NOTREADY) {
                        //REPLY_MALFORMED が帰っていた場合リトライを実施する
                        cmdWrk.Item.setDownloadStateThumbnail(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE);
                        // The state is reset to NONE first so the recursive call passes its
                        // duplicate check. The retry keeps the same callback and carries over the
                        // finished command's cancel flag.
                        result = this.downloadThumbnail(cmdWrk.Item, isSync, true, cmdWrk.isCancel(), userOperation);
                    } else {
                        //失敗結果を返してきた場合
                        cmdWrk.Item.setDownloadStateThumbnail(
                            (cmdWrk.Item.getThumbnailPath() != null) ? 
                            EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE : 
                            EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE
                        );
                    }
                    // The not-ready error itself never reaches the callback; instead it receives
                    // whatever the retry call returned. notifyCommandError() also suppresses this
                    // error for thumbnail commands.
                    if (userOperation != null && result.ErrorID != EOSError.EOS_ERR_MEMORYSTATUS_NOTREADY) userOperation(result);
                });

                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }

            if ((error.ErrorID != 0) && (error.ErrorID != EOSError.EOS_ERR_DOWNLOADING_SAME_ITEM) && (item != null)) {
                item.setDownloadStateThumbnail(
                    (item.getThumbnailPath() != null) ?
                    EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE :
                    EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE
                );
            }
            return error;
        }

        /// <summary>
        /// Accepts only items whose suffix is CR2 in any letter case. It shares the image download
        /// state and the image cancel counter with full-size downloads.
        /// </summary>
        public EOSError downloadPreview(EOSItem inItem, bool execSync, Action<EOSError> inOperation) {
            EOSError error = EOSError.NOERR;
            EOSItem item = inItem;
            EOSItem.DownloadState state;
            EOSDownloadImageCommand cmd = null;

            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                EOSException.throwIfNull_(item, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_ITEM_PARAMETER));
                string suffix = EOSItem.getSuffix(item.getItemName());
                EOSException.throwIf_(suffix.ToUpper() != "CR2", new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_REQEST_DOWNLOAD_NOT_CR2_ITEM));
                state = item.getDownloadStateImage();
                EOSException.throwIf_(((state != EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE) && (state != EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE)), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_DOWNLOADING_SAME_ITEM));

                item.setDownloadStateImage(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_WAIT);

                if (0 < mRszComdLockCount) EOSException.throwIfSDKError_(EOSError.EOS_ERR_COMMAND_CANCELED);

                // K328, K349 and K350 fetch the RAW display image, and other models use the
                // preview command. Both are EOSDownloadImageCommand types, so one completion
                // serves both.
                if (getIsSupportRAWDispImageDownload()) {
                    // RAW表示用画像差し替えの場合
                    cmd = new EOSDownloadRawDispImageCommand(this, item);
                } else {
                    // 内包JPEGプレビューを利用する場合はこちら
                    cmd = new EOSDownloadPreviewCommand(this, item);
                }

                cmd.setLevel(3);
                Action<EOSError> userOperation = inOperation;
                cmd.setCompletion((EOSCommand inCommand) => {
                    if (cmd.getError().ErrorID == 0) {
                        cmd.Item.setImagePath(cmd.ImagePath);
                        cmd.Item.setDownloadStateImage(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE);
                        // Recorded as a PREVIEW download, although it uses the same image path and
                        // state as a full download.
                        cmd.Item.setDownloadedType(EOSItem.DownloadedType.EOS_DOWNLOADED_TYPE_PREVIEW);
                        EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_DOWNLOAD_IMAGE, cmd.Item);
                        EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, ((EOSCameraCommand)inCommand).Camera, evt);
                    } else if (cmd.getError().ErrorID == EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED) {
                        cmd.Item.setDownloadStateImage(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE);
                        cmd.Item.setImagePath(null);
                    } else {
                        cmd.Item.setDownloadStateImage((cmd.Item.getImagePath() != null) ? EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE : EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE );
                    }
                    
                    if(userOperation != null) userOperation(inCommand.getError());
                });

                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }

            if ((error.ErrorID != 0) && (error.ErrorID != EOSError.EOS_ERR_DOWNLOADING_SAME_ITEM) && (item != null)) {
                item.setDownloadStateImage((item.getImagePath() != null) ? EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE : EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE);
            }
            return error;
        }

        /**
         * リサイズ画像ダウンロード
         * @param inItem
         * @param inOperation 
         * @return 
         */
        public EOSError downloadResizeImage(EOSItem inItem, Action<EOSError> inOperation) {
            // Items flagged as coming from another camera are refused. There is no execSync
            // parameter, so the command is always queued.
            EOSError error = EOSError.NOERR;
            EOSItem item = inItem;
            EOSItem.DownloadState state;

            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                EOSException.throwIfNull_(item, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_ITEM_PARAMETER));
                EOSException.throwIf_(item.getIsOtherCamera(), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_RESIZE_OTHER_CAMERA_ITEM));
                state = item.getDownloadStateImage();
                EOSException.throwIf_(((state != EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE) && (state != EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE)), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_DOWNLOADING_SAME_ITEM));
            
                item.setDownloadStateImage(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_WAIT);

                if (0 < mRszComdLockCount) EOSException.throwIfSDKError_(EOSError.EOS_ERR_COMMAND_CANCELED);

                EOSDownloadResizeImageCommand cmd = new EOSDownloadResizeImageCommand(this, item);
                cmd.setLevel(3);
                Action<EOSError> userOperation = inOperation;
                cmd.setCompletion((EOSCommand inCommand) => {
                    if (cmd.getError().ErrorID == 0) {
                        cmd.Item.setImagePath(cmd.ImagePath);
                        cmd.Item.setDownloadStateImage(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE);
                        cmd.Item.setDownloadedType(EOSItem.DownloadedType.EOS_DOWNLOADED_TYPE_RESIZE);
                        EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_DOWNLOAD_IMAGE, cmd.Item);
                        EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, ((EOSCameraCommand)inCommand).Camera, evt);
                    } else if (cmd.getError().ErrorID == EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED) {
                        cmd.Item.setDownloadStateImage(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE);
                        cmd.Item.setImagePath(null);
                    } else {
                        cmd.Item.setDownloadStateImage((cmd.Item.getImagePath() != null) ? EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE : EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE);
                    }
                    
                    if(userOperation != null) userOperation(inCommand.getError());
                });

                EOSCommandProcessor.getInstance().postCommand(cmd);
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }

            if ((error.ErrorID != 0) && (error.ErrorID != EOSError.EOS_ERR_DOWNLOADING_SAME_ITEM) && (item != null)) {
                item.setDownloadStateImage((item.getImagePath() != null) ? EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE : EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE);
            }
            return error;
        }

        /// <summary>
        /// Uses the MPF download state, the MPF path and mMpfComdLockCount, not the image state and
        /// counter used by the other downloads.
        /// </summary>
        public EOSError downloadMPF(EOSItem inItem, bool execSync, Action<EOSError> inOperation, Action<int> inProgress) {
            EOSError error = EOSError.NOERR;
            EOSItem item = inItem;
            EOSItem.DownloadState state;
            
            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                EOSException.throwIfNull_(item, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_ITEM_PARAMETER));
                state = item.getDownloadStateMpf();
                EOSException.throwIf_(((state != EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE) && (state != EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE)), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_DOWNLOADING_SAME_ITEM));
                
                item.setDownloadStateMpf(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_WAIT);

                if (0 < mMpfComdLockCount) EOSException.throwIfSDKError_(EOSError.EOS_ERR_COMMAND_CANCELED);

                EOSDownloadMpfImageCommand cmd = new EOSDownloadMpfImageCommand(this, item, inProgress);
                cmd.setLevel(3);
                Action<EOSError> userOperation = inOperation;
                cmd.setCompletion((EOSCommand inCommand) => {
                    if (cmd.getError().ErrorID == 0) {
                        cmd.Item.setMpfPath(cmd.ImagePath);
                        cmd.Item.setDownloadStateMpf(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE);
                        cmd.Item.setDownloadedType(EOSItem.DownloadedType.EOS_DOWNLOADED_TYPE_MPF);
                        EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_DOWNLOAD_MPF, cmd.Item);
                        EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, ((EOSCameraCommand)inCommand).Camera, evt);
                    } else if (cmd.getError().ErrorID == EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED) {
                        cmd.Item.setDownloadStateMpf(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE);
                        cmd.Item.setMpfPath(null);
                    } else {
                        cmd.Item.setDownloadStateMpf((cmd.Item.getMpfPath() != null) ? EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE : EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE);
                    }
                    
                    if(userOperation != null) userOperation(inCommand.getError());
                });
                
                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }

            if ((error.ErrorID != 0) && (error.ErrorID != EOSError.EOS_ERR_DOWNLOADING_SAME_ITEM) && (item != null)) {
                item.setDownloadStateMpf((item.getMpfPath() != null) ? EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE : EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE);
            }
            return error;
        }

        /**
         * ムービーデータ（部分）ダウンロード
         * @param inItem
         * @param inOperation 
         * @return EOSError
         */
        public EOSError downloadPartialMovie(EOSItem inItem, bool execSync, Action<EOSError> inOperation, Action<int> inProgress) {
            // Downloads part of a movie to a temporary file. It checks the image download state
            // and the image cancel counter.
            EOSError error = EOSError.NOERR;
            EOSItem item = inItem;

            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                EOSException.throwIfNull_(item, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_ITEM_PARAMETER));
                // Only movie items are accepted.
                EOSException.throwIf_((item.getItemType() != EOSItem.ItemType.EOS_ITEM_TYPE_MOVIE), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_ITEM_PARAMETER));
                // The state read here is restored by the completion whatever the outcome, so a
                // finished partial download leaves the item's state as it found it; the result
                // goes to the temp path.
                EOSItem.DownloadState state = item.getDownloadStateImage();
                EOSException.throwIf_(((state != EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE) && (state != EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE)), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_DOWNLOADING_SAME_ITEM));
                item.setDownloadStateImage(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_WAIT);

                if (0 < mRszComdLockCount) EOSException.throwIfSDKError_(EOSError.EOS_ERR_COMMAND_CANCELED);

                EOSDownloadPartialMovieCommand cmd = new EOSDownloadPartialMovieCommand(this, item, inProgress);
                cmd.setLevel(3);
                Action<EOSError> userOperation = inOperation;
                cmd.setCompletion((EOSCommand inCommand) => {
                    if (cmd.getError().ErrorID == 0) {
                        // A successful partial download is recorded in the temp path, not the
                        // image path.
                        cmd.Item.setTempPath(cmd.ImagePath);
                        cmd.Item.setDownloadedType(EOSItem.DownloadedType.EOS_DOWNLOADED_TYPE_PARTIAL_MOVIE);
                        EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_DOWNLOAD_PARTIAL_MOVIE, cmd.Item);
                        EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, ((EOSCameraCommand)inCommand).Camera, evt);
                    } else if (cmd.getError().ErrorID == EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED) {
                        // A user cancel clears the image path; the temp path is left as it was.
                        cmd.Item.setImagePath(null);
                    }
                    cmd.Item.setDownloadStateImage(state);
                    
                    if(userOperation != null) userOperation(inCommand.getError());
                });
                
                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            if ((error.ErrorID != 0) && (error.ErrorID != EOSError.EOS_ERR_DOWNLOADING_SAME_ITEM) && (item != null)) {
                item.setDownloadStateImage((item.getImagePath() != null) ? EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE : EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE);
            }
            return error;
        }

        /**
         * アイテム削除
         * @param inItem
         * @param inOperation 
         * @return EOSError
         */
        public EOSError deleteItem(EOSItem inItem, bool execSync, Action<EOSError> inOperation) {
            // The item's delete-request flag keeps a second delete of the same item from starting
            // while one is pending.
            EOSError error = EOSError.NOERR;
            
            try {
                // デバイスに対する設定
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                EOSException.throwIfNull_(inItem, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_ITEM_PARAMETER));
                // A second request while the flag is set fails with the already-requested error.
                EOSException.throwIf_((inItem.getDleteRequest()), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_DELETE_REQEST_DELETED_ITEM));
                inItem.setDleteRequest(true);
                
                Action<EOSError> userOperation = inOperation;
                EOSDeleteItemCommand cmd = new EOSDeleteItemCommand(this, inItem);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    // Success also removes every cached file of the item. Failure clears the flag
                    // so a later delete can try again.
                    if (inCommand.getError().ErrorID == 0)
                        deleteCacheItem(((EOSDeleteItemCommand)inCommand).Item, EOSDeleteTarget.EOS_DELETE_TARGET_ALL);
                    else
                        ((EOSDeleteItemCommand)inCommand).Item.setDleteRequest(false);
                    
                    if(userOperation != null) userOperation(inCommand.getError());
                });

                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            } finally {
                // The flag is cleared in finally whenever the error is not 0x1000020C, except for a
                // posted delete, whose completion clears it on failure. A rejected duplicate call
                // therefore leaves the first call's flag alone.
                if (error.ErrorID != EOSError.EOS_ERR_DELETE_REQEST_DELETED_ITEM && inItem != null && (execSync || error.ErrorID != 0)) inItem.setDleteRequest(false);
            }
            
            return error;
        }

        /**
         * インスタンス内部の画像キャッシュデータ削除
         *
         * @param inItem
         * @param inTarget
         * @return
         */
        public EOSError deleteCacheItem(EOSItem inItem, EOSDeleteTarget inTarget) {
            // Deletes an item's local cache files and clears their paths and states. A camera
            // connection is still required.
            EOSError error = EOSError.NOERR;
            
            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                
                EOSException.throwIfNull_(inItem, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_ITEM_PARAMETER));
                // Items with an image size of 0 are refused.
                EOSException.throwIf_((inItem.getImageSize() == 0), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_ITEM_PARAMETER));
                
                // サムネイルキャッシュの削除
                if ((EOSDeleteTarget.EOS_DELETE_TARGET_THUMB_IMAGE == inTarget) ||  (EOSDeleteTarget.EOS_DELETE_TARGET_ALL == inTarget)) {
                    // Each target touches only files whose path is set. FileInfo.Delete() does not
                    // throw for a missing file, but other IO errors end the method with
                    // UNKNOWNERROR and the later targets are not processed.
                    if (inItem.getThumbnailPath() != null) {
                        FileInfo delFile = new FileInfo(inItem.getThumbnailPath());
                        delFile.Delete();
                        inItem.setThumbnailPath(null);
                        inItem.setDownloadStateThumbnail(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE);
                    }
                }

                // 画像キャッシュの削除
                if ((EOSDeleteTarget.EOS_DELETE_TARGET_IMAGE == inTarget) ||  (EOSDeleteTarget.EOS_DELETE_TARGET_ALL == inTarget)) {
                    if (inItem.getImagePath() != null) {
                        FileInfo delFile = new FileInfo(inItem.getImagePath());
                        delFile.Delete();
                        inItem.setImagePath(null);
                        inItem.setDownloadStateImage(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE);
                    }
                }

                // MPF-IMAGEキャッシュの削除
                if ((EOSDeleteTarget.EOS_DELETE_TARGET_MPF_IMAGE == inTarget) ||  (EOSDeleteTarget.EOS_DELETE_TARGET_ALL == inTarget)) {
                    if (inItem.getMpfPath() != null) {
                        FileInfo delFile = new FileInfo(inItem.getMpfPath());
                        delFile.Delete();
                        inItem.setMpfPath(null);
                        inItem.setDownloadStateMpf(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE);
                    }
                }

                // TEMP ダウンロード画像キャッシュの削除
                if ((EOSDeleteTarget.EOS_DELETE_TARGET_TEMP_IMAGE == inTarget) ||  (EOSDeleteTarget.EOS_DELETE_TARGET_ALL == inTarget)) {
                    // Clearing the temp file does not change any download state.
                    if (inItem.getTempPath() != null) {
                        FileInfo delFile = new FileInfo(inItem.getTempPath());
                        delFile.Delete();
                        inItem.setTempPath(null);
                    }
                }
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            return error;
        }

        /**
         * アイテムダウンロードキャンセル
         * @param inItem
         * @param inTarget 
         * @param inExecSync 
         * @param inOperation 
         * @return EOSError
         */
        public EOSError downloadCancel(EOSItem inItem, EOSCancelTarget inTarget, bool inExecSync, Action<EOSError> inOperation) {
            EOSError error = EOSError.NOERR;
            
            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                EOSException.throwIfNull_(inItem, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_ITEM_PARAMETER));
                // Cancels downloads for one item; downloadCancelAll() passes null instead of an
                // item.
                error = downloadCancelOfItem(inItem, inTarget, inExecSync, inOperation);
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            return error;
        }
        
        /**
         * アイテムダウンロードキャンセル
         * @param inTarget 
         * @param inExecSync 
         * @param inOperation 
         * @return EOSError
         */
        public EOSError downloadCancelAll(EOSCancelTarget inTarget, bool inExecSync, Action<EOSError> inOperation) {
            EOSError error = EOSError.NOERR;
            
            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                // Passes no item, so the cancel command is built without a single target item.
                error = downloadCancelOfItem(null, inTarget, inExecSync, inOperation);
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            return error;
        }
        
        /**
         * アイテムダウンロードキャンセル
         * @param inTarget 
         * @param inExecSync 
         */
        private EOSError downloadCancelOfItem(EOSItem inItem, EOSCancelTarget inTarget, bool inExecSync, Action<EOSError> inOperation) {
            // Raises the cancel counters for the target and sends one EOSTryCancelCommand naming
            // the matching download commands. The counters are lowered when that command
            // completes.
            EOSError error = EOSError.NOERR;
            List<EOSCommand.EOS_CommandID> commandList = new List<EOSCommand.EOS_CommandID>();
            EOSCancelTarget target = inTarget;
            
            try
            {
                // ALL names the five download command kinds and raises all three counters under
                // lock. IMAGE covers the full, resize and preview commands with the resize
                // counter, and THUMB and MPF raise only their own counter.
                if (target == EOSCancelTarget.EOS_CANCEL_TARGET_ALL) {
                    commandList.Add(EOSCommand.EOS_CommandID.DownloadImageCommand);
                    commandList.Add(EOSCommand.EOS_CommandID.DownloadThumbCommand);
                    commandList.Add(EOSCommand.EOS_CommandID.DownloadResizeImageCommand);
                    commandList.Add(EOSCommand.EOS_CommandID.DownloadPreviewCommand);
                    commandList.Add(EOSCommand.EOS_CommandID.DownloadMpfImageCommand);
                    lock (this) {
                        mRszComdLockCount = mRszComdLockCount + 1;
                        mThmComdLockCount = mThmComdLockCount + 1;
                        mMpfComdLockCount = mMpfComdLockCount + 1;
                    }
                } else if (target == EOSCancelTarget.EOS_CANCEL_TARGET_IMAGE) {
                    commandList.Add(EOSCommand.EOS_CommandID.DownloadImageCommand);
                    commandList.Add(EOSCommand.EOS_CommandID.DownloadResizeImageCommand);
                    commandList.Add(EOSCommand.EOS_CommandID.DownloadPreviewCommand);
                    mRszComdLockCount = mRszComdLockCount + 1;
                } else if (target == EOSCancelTarget.EOS_CANCEL_TARGET_THUMB_IMAGE) {
                    commandList.Add(EOSCommand.EOS_CommandID.DownloadThumbCommand);
                    mThmComdLockCount = mThmComdLockCount + 1;
                } else if (target == EOSCancelTarget.EOS_CANCEL_TARGET_MPF_IMAGE) {
                    commandList.Add(EOSCommand.EOS_CommandID.DownloadMpfImageCommand);
                    mMpfComdLockCount = mMpfComdLockCount + 1;
                }

                EOSTryCancelCommand cmd = new EOSTryCancelCommand.Builder(this).setCommandList(commandList).setItem(inItem).setExecSync(inExecSync).build();
                Action<EOSError> userOperation = inOperation;
                cmd.setCompletion((EOSCommand inCommand) => {
                    // Lowers exactly the counters that were raised for the same target.
                    if (target == EOSCancelTarget.EOS_CANCEL_TARGET_ALL) {
                        lock (this) {
                            mRszComdLockCount = mRszComdLockCount - 1;
                            mThmComdLockCount = mThmComdLockCount - 1;
                            mMpfComdLockCount = mMpfComdLockCount - 1;
                        }
                    } else if (target == EOSCancelTarget.EOS_CANCEL_TARGET_IMAGE) {
                        mRszComdLockCount = mRszComdLockCount - 1;
                    } else if (target == EOSCancelTarget.EOS_CANCEL_TARGET_THUMB_IMAGE) {
                        mThmComdLockCount = mThmComdLockCount - 1;
                    } else if (target == EOSCancelTarget.EOS_CANCEL_TARGET_MPF_IMAGE) {
                        mMpfComdLockCount = mMpfComdLockCount - 1;
                    }
                    
                    if(userOperation != null) userOperation(inCommand.getError());
                });
                
                // Cancels go through sendCancelCommand(). The execSync choice is given to the
                // command's builder instead of choosing between sendCommand() and postCommand().
                EOSCommandProcessor.getInstance().sendCancelCommand(cmd);
            } catch (EOSException e) {
                // When building or sending fails with an EOSException, the counters are lowered
                // here so they do not stay raised.
                error = e.Error;
                
                if (target == EOSCancelTarget.EOS_CANCEL_TARGET_ALL) {
                    lock (this) {
                        mRszComdLockCount = mRszComdLockCount - 1;
                        mThmComdLockCount = mThmComdLockCount - 1;
                        mMpfComdLockCount = mMpfComdLockCount - 1;
                    }
                } else if (target == EOSCancelTarget.EOS_CANCEL_TARGET_IMAGE) {
                    mRszComdLockCount = mRszComdLockCount - 1;
                } else if (target == EOSCancelTarget.EOS_CANCEL_TARGET_THUMB_IMAGE)
                    mThmComdLockCount = mThmComdLockCount - 1;
                else if (target == EOSCancelTarget.EOS_CANCEL_TARGET_MPF_IMAGE)
                    mMpfComdLockCount = mMpfComdLockCount - 1;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }

            return error;
        }

        /**
         * アイテムrating情報更新
         * @param inItem
         * @param inRating 
         * @param execSync 
         * @param inOperation 
         * @return EOSError
         */
        public EOSError setRating(EOSItem inItem, int inRating, bool execSync, Action<EOSError> inOperation) {
            EOSError error = EOSError.NOERR;
            
            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                // A null item fails on this call and is returned as UNKNOWNERROR through the
                // general catch. Items from another camera are refused.
                EOSException.throwIf_(inItem.getIsOtherCamera(), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_RATING_OTHER_CAMERA_ITEM));
                
                Action<EOSError> userOperation = inOperation;
                EOSSetRatingCommand cmd = new EOSSetRatingCommand(this, inItem, inRating);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    if(userOperation != null) userOperation(inCommand.getError());
                });
                
                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
                
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            return error;
        }

        public EOSError cameraObjectExistInStorage(EOSStorageInfo inStorageInfo, bool execSync, Action<EOSError, bool> inOperation)
        {

            EOSError error = EOSError.NOERR;

            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                EOSException.throwIfNull_(inStorageInfo, EOSError.PARAMERROR);

                Action<EOSError, bool> userOperation = inOperation;
                EOSGetCameraObjectExistCommand cmd = new EOSGetCameraObjectExistCommand(this, inStorageInfo);
                cmd.setLevel(2);

                cmd.setCompletion((EOSCommand inCommand) => {
                    // The callback receives the error together with the command's IsFileExist
                    // result.
                    if (userOperation != null) userOperation(inCommand.getError(), ((EOSGetCameraObjectExistCommand) inCommand).IsFileExist);
                    });

                if (execSync) {
                    error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                } else {
                    EOSCommandProcessor.getInstance().postCommand(cmd);
                }
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }

            return error;
        }

        /**
         * MovieSW操作
         * @param inOnOff - 設定値
         *                  false:オフ（動画UIから静止画UIへ切り替え）
         *                  true :オン（静止画UIから動画UIへ切り替え）
         * @param execSync - 同期
         * @param inOperation
         * @return EOSError
         */
        public EOSError movieSw(bool inOnOff, bool execSync, Action<EOSError> inOperation) {

            EOSError error = EOSError.NOERR;
            
            try {
                // デバイスに対する設定
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                
                Action<EOSError> userOperation = inOperation;
                // true becomes 1 and false becomes 0 for the command.
                EOSMovieSelectSwCommand cmd = new EOSMovieSelectSwCommand(this, inOnOff ? 1 : 0);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    if(userOperation != null) userOperation(inCommand.getError());
                });

                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            return error;
        }
        #endregion

        /**
         * カメラ操作禁止 
         * 
         * @return EOSError
         */
        public EOSError UILock() {
            // Locks without switching live view off.
            return this.UILock(false);
        }

        /**
         * カメラ操作禁止
         * 
         * @param isLvOff LV無効を指定する場合はtrue。
         * @return EOSError
         */
        public EOSError UILock(bool isLvOff) {

            EOSError error = EOSError.NOERR;

            // 1 asks for live view to be switched off along with the lock.
            int lvOffParam = isLvOff ? 1 : 0;
            
            try
            {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);

                EOSSendStatusCommand cmd = new EOSSendStatusCommand(this, 0, lvOffParam);
                // The completion counts the first lock only when the command succeeds. Nested
                // calls are counted directly below without sending a command.
                cmd.setCompletion((EOSCommand inCommand) => {
                    EOSSendStatusCommand cmdWrk = (EOSSendStatusCommand) inCommand;
                   
                    if (cmdWrk.getError().ErrorID == 0) {
                        this.mLockCount = this.mLockCount + 1;
                    }
                });
                
                lock (this)
                {
                    // Checked and sent under lock(this), so two threads cannot both send the first
                    // lock. Example: at depth 0 the command is sent and the depth becomes 1 on
                    // success; a second call raises it to 2 without contacting the camera.
                    if (this.mLockCount == 0) 
                    {
                        error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                    }
                    else 
                    {
                        this.mLockCount = this.mLockCount + 1;
                    }
                }
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            return error;
        }

        /**
         * カメラ操作禁止解除
         * 
         * @return EOSError
         */
        public EOSError UIUnlock(EOSLockType type) {

            EOSError error = EOSError.NOERR;
            EOSLockType lockType = type;
            
            try
            {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                
                // Parameter 1 requests the unlock, with live view flag 0.
                EOSSendStatusCommand cmd = new EOSSendStatusCommand(this, 1, 0);
                cmd.setCompletion((EOSCommand inCommand) => {
                    EOSSendStatusCommand cmdWrk = (EOSSendStatusCommand) inCommand;
                    
                    if (cmdWrk.getError().ErrorID == 0) {
                        // ALL_CLEAR resets the depth to 0, while a normal unlock takes off one
                        // level.
                        if (lockType == EOSLockType.EOS_LOCK_TYPE_ALL_CLEAR) {
                            this.mLockCount = 0;
                        } else  {
                            this.mLockCount = this.mLockCount - 1;
                        }
                    }
                });
                
                lock (this)
                {
                    // The command is sent for the last level, or for ALL_CLEAR at any depth above
                    // 0. Deeper normal unlocks only decrement, and at depth 0 nothing happens.
                    // Example: depth 3 with a normal unlock gives 2 and sends nothing; depth 3
                    // with ALL_CLEAR sends and gives 0 on success.
                    if (mLockCount == 1 || 
                        (0 < mLockCount && type == EOSLockType.EOS_LOCK_TYPE_ALL_CLEAR)) 
                    {
                        error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                    } 
                    else if (0 < mLockCount) 
                    {
                        mLockCount = mLockCount - 1;
                    }
                }

            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }

            return error;
        }

        /// <summary>
        /// Refreshes the storage list from the camera's child volumes. Known volumes, matched by
        /// handle, get fresh volume info, and unknown ones are appended as new entries. Entries are
        /// never removed here, failed child lookups are skipped silently, and the method always
        /// returns NOERR.
        /// </summary>
        private EOSError updateStorageInfo() {
            EOSError error = EOSError.NOERR;
            int err = 0;
            int i;
            int count;
            IntPtr volume;
            List<EOSStorageInfo> newVolumeInfoList = null;
            if (mStorageInfoList == null) newVolumeInfoList = new List<EOSStorageInfo>();
            else newVolumeInfoList = mStorageInfoList;
            err = EDSDK.EdsGetChildCount(mCameraRef, out count);

            if (err == 0) {
                for (i = 0; i < count; i++) {
                    err = EDSDK.EdsGetChildAtIndex(mCameraRef, i, out volume);
                    if (err == 0) {
                        EDSDK.EdsVolumeInfo edsVolumeInfo;
                        err = EDSDK.EdsGetVolumeInfo(volume, out edsVolumeInfo);
                        if (err == 0) {
                            bool isKnownVolume = false;
                            foreach (EOSStorageInfo info in newVolumeInfoList) {
                                if (info.VolumeRef == volume) {
                                    info.VolumeInfo = new EDSDK.VolumeInfo(edsVolumeInfo);
                                    isKnownVolume = true;
                                    break;
                                }
                            }
                            if (!isKnownVolume) {
                                EOSStorageInfo newStorageInfo = new EOSStorageInfo(volume, 0);
                                newStorageInfo.VolumeInfo = new EDSDK.VolumeInfo(edsVolumeInfo);
                                newVolumeInfoList.Add(newStorageInfo);
                            }
                            EDSDK.EdsRelease(volume);
                        }
                    }
                }
            }
            mStorageInfoList = newVolumeInfoList;
            
            return error;
        }

        /**
         * カメラとの接続
         * 
         * @return EOSError
         */
        public EOSError connect() {
            // Finds the camera for this instance, installs the handlers, opens the session and
            // reads identity properties. On any failure it calls disconnect() and returns the
            // error with mCameraRef cleared.
            EOSError error = EOSError.NOERR;
            int err = 0;
            IntPtr camera = EDSDK.OBJ_NULL;
            IntPtr devlist = EDSDK.OBJ_NULL;

            try {
                // Connecting a second time while connected is a SEQUENCEERROR.
                EOSException.throwIf_(mIsConnected, EOSError.SEQUENCEERROR);

                mIsConnected = false;

                // USB接続の場合はデバイスを開く
                if  (mProductId != null) {
                    // For USB cameras the device is opened first, and a failure there aborts the
                    // connect.
                    err = EOSCore.getInstance().openUsbDevice(mProductId);
                    EOSException.throwIfSDKError_(err);
                }

                // デバイスリストを取得し、検出してよいカメラを探す
                err = EDSDK.EdsGetCameraList(out devlist);
                EOSException.throwIfSDKError_(err);
                int i, count;
                err = EDSDK.EdsGetChildCount(devlist, out count);
                EOSException.throwIfSDKError_(err);
                for (i = 0; i < count; i++) {
                    err = EDSDK.EdsGetChildAtIndex(devlist, i, out camera);
                    EOSException.throwIfSDKError_(err);

                    // In normal mode a camera matches by its UPnP MAC address first, then by USB
                    // product ID. Non-matching cameras are released and camera is reset, so the
                    // loop ends at OBJ_NULL when nothing matched. In direct-connect mode the
                    // handle, in uppercase hex, is compared with the port name.
                    if (!EOSCore.getDirectConnect()) {
                        // 検索時のMACアドレス指定による接続
                        EDSDK.UPnPDeviceInfo upnpinfo = null;
                        err = EDSDK.EdsGetUPnPDeviceInfo(camera, out upnpinfo);

                        if (err == 0) {
                            if (upnpinfo.mMacAddress == mMacAddress) {
                                break;
                            }
                        }
                        EDSDK.USBDeviceInfo usbinfo = null;
                        err = EDSDK.EdsGetUSBDeviceInfo(camera, out usbinfo);

                        if (err == 0 && mProductId != null) {
                            // mProductId is parsed as a decimal int; a non-numeric value throws
                            // and ends the connect with UNKNOWNERROR.
                            if (usbinfo.mProductId == int.Parse(mProductId)) {
                                break;
                            }
                        }
                        EDSDK.EdsRelease(camera);
                        camera = EDSDK.OBJ_NULL;
                    } else {
                        // ポート名による特定
                        if (mPortName == camera.ToString("X")) {
                            break;
                        }
                    }
                }
                // If no camera matched, the connect fails here.
                EOSException.throwIf_(camera == EDSDK.OBJ_NULL);

                // Stored before the handlers and the session are set up, so a later failure lets
                // disconnect() release the camera.
                mCameraRef     = camera;

                err = EDSDK.EdsSetPropertyData(camera, 0x01000000, 
                                EDSDK.EdsDataType.UInt32, 8929, 3155);
                EOSException.throwIfSDKError_(err);

                // Property Event Handler
                propertyEventHandler = handlePropertyEvent;
                // The handlers are registered before the session opens, while mIsConnected is
                // still false. The property handler therefore runs its commands inline during this
                // window.
                err = EDSDK.EdsSetPropertyEventHandler(camera, 0x100, propertyEventHandler, IntPtr.Zero);
                EOSException.throwIfSDKError_(err);

                // Object Event Handler
                objectEventHandler = handleObjectEvent;

                err = EDSDK.EdsSetObjectEventHandler(camera, 0x200u, 
                                objectEventHandler, 
                                IntPtr.Zero);
                
                EOSException.throwIfSDKError_(err);
                
                // State Event Handler
                stateEventHandler = handleCameraStateEvent;

                err = EDSDK.EdsSetCameraStateEventHandler(camera, 
                                0x300u, 
                                stateEventHandler,
                                IntPtr.Zero);
                EOSException.throwIfSDKError_(err);
                
                int param = 0;
                // The call's return code is not checked, so a failed read leaves param at 0.
                EDSDK.EdsGetPropertyData(camera, 0x0F000008, 0, out param);
                mIsDCIMLCamera = ( param != 0 ); // パラメータが0の場合は非IMLカメラ
                
                err = EDSDK.EdsOpenSession(camera);
                EOSException.throwIfSDKError_(err);
                // The storage list exists only from this point on; handleCtgInfoCheckCompleted()
                // keeps retrying until it does.
                updateStorageInfo();
                
                // Establish a Session with the Camera
                mIsConnected = true;

                // With at least six bytes, the first six are formatted as two uppercase hex digits
                // each, joined by colons. The full array goes into mMacAddressData whatever its
                // length.
                if (EDSDK.EdsGetPropertyData(camera, 0x60, 0, out byte[] macAddress) == 0) {
                    if (macAddress.Length >= 6) { // 6バイト以上の場合
                        mMacAddress = String.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", macAddress[0] & 0xFF, macAddress[1] & 0xFF, macAddress[2] & 0xFF, macAddress[3] & 0xFF, macAddress[4] & 0xFF, macAddress[5] & 0xFF);
                    }

                    mMacAddressData.setMacAddress(macAddress);
                }

                // モデル名取得
                if (EDSDK.EdsGetPropertyData(camera, 0x2, 0, out string model) == 0) {
                    mCameraName = model;
                }

                // モデルIDの取得
                EDSDK.EdsGetPropertyData(camera, 0x01000001, 0, out mModelID);

                // Creates the first two folders named in sCacheDir under the core cache directory.
                // Folder errors are ignored and do not fail the connect; deleteAllCacheFiles()
                // removes all three folders.
                for (i = 0; i < 2; i++) {
                    try
                    {
                        string cacheDir = EOSCore.getInstance().getCacheDir() + "/" + EOSCamera.sCacheDir[i];
                        if (!Directory.Exists(cacheDir))
                            Directory.CreateDirectory(cacheDir);
                    }
                    catch (Exception)
                    {
                    }
                }
            } catch (EOSException e) {
                error = e.Error;
                // disconnect() undoes whatever was already set up. It runs because mCameraRef is
                // already set once a camera was found.
                disconnect();
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
                disconnect();
            } finally {
                // The device list is released on every path.
                if (devlist != EDSDK.OBJ_NULL) EDSDK.EdsRelease(devlist);
            }

            if(!mIsConnected) mCameraRef = EDSDK.OBJ_NULL; // 接続できなかった場合は、何も残さない。

            return error;
        }

        /**
         * カメラ接続解除
         */
        public void disconnect() {

            // Does nothing when not connected and no camera is held; a connect that failed after
            // finding its camera holds it. The handlers are detached before the session closes,
            // so no callback runs against a released camera.
            if (!mIsConnected && mCameraRef == EDSDK.OBJ_NULL) return;

            try 
            {
                // The live view manager and the command processor are singletons, so stopping live
                // view and removing every queued command affects them globally.
                EOSLiveViewManager.getInstance().stopLiveView();

                EOSCommandProcessor.getInstance().removeCommandAll();

                // Release Camera
                if(mStorageInfoList != null)
                {
                    mStorageInfoList.Clear();
                    mStorageInfoList = null;
                }

                if (mCameraRef != EDSDK.OBJ_NULL)
                {
                    EDSDK.EdsSetPropertyEventHandler(mCameraRef, 0x100, null, 
                        IntPtr.Zero);
                    EDSDK.EdsSetObjectEventHandler(mCameraRef, 0x200u, null, 
                        IntPtr.Zero);
                    EDSDK.EdsSetCameraStateEventHandler(mCameraRef, 0x300u, null, 
                        IntPtr.Zero);
                    EDSDK.EdsCloseSession(mCameraRef);
                    EDSDK.EdsRelease(mCameraRef);
                    mCameraRef  = EDSDK.OBJ_NULL;
                }
                
                mIsConnected = false;

                if (mCtgRef != EDSDK.OBJ_NULL)
                {
                    EDSDK.EdsRelease(mCtgRef);
                    mCtgRef = EDSDK.OBJ_NULL;
                }

                // The cache folders come from the static sCacheDir under EOSCore's cache
                // directory, so disconnecting any instance clears them for all.
                deleteAllCacheFiles();
                mCameraItemDatabase = null;

            } catch (Exception) 
            {
            } 
            finally 
            {
                // The flag ends false on every path; exceptions during cleanup are swallowed.
                mIsConnected = false;
            }
        }

        /**
         * カメラ毎のキャッシュを削除
         */
        public static void deleteAllCacheFiles() {
            int i;

            // Each folder is deleted recursively, and an error on one folder does not stop the
            // others.
            for (i = 0; i < EOSCamera.sCacheDir.Length; i++) {
                try
                {
                    string cacheDir = EOSCore.getInstance().getCacheDir() + "/" + EOSCamera.sCacheDir[i];
                    if (Directory.Exists(cacheDir))
                        Directory.Delete(cacheDir, true);
                }
                catch(Exception)
                {
                }
            }
        }

        /**
         * 指定したIDのプロパティの更新を通知する。
         * 
         * @param inPropertyID プロパティのID値。
         */
        private void notifyPropertyChanged(int inPropertyID) {
            // Does nothing for IDs that getProperty() cannot return.
            EOSProperty property = getProperty(inPropertyID);
            if (property != null) {
                EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_PROPERTY_CHANGED, property);
                EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, this, evt);
            }
        }

        /**
         * 格納されているpropertyから、対象のものを返却する。
         */
        public EOSProperty getProperty(int inPropertyID) {
            // IDs in this first switch are always reachable. The inner switch is consulted only
            // after enablePrivateKey(), and any other ID returns null, which makes setProperty(),
            // setPropertyDesc() and notifyPropertyChanged() ignore it.
            switch (inPropertyID) {
            case 0x400:
                return this.mAEMode;
            case 0x406:
                return this.mTv;
            case 0x405:
                return this.mAv;
            case 0x402:
                return this.mISO;
            case 0x403:
                return this.mMeteringMode;
            case 0x100:
                return this.mImageQuality;
            case 0x404:
                return this.mAFMode;
            case 0x401:
                return this.mDriveMode;
            case 0x106:
                return this.mWB;
            case 0x407:
                return this.mExpComp;
            case 0x510:
                return this.mRecord;
            case 0x501:
                return this.mEvfMode;
            case 0x50E:
                return this.mEvfAfMode;
            case 0x40A:
                return this.mAvailableShots;
            case 0x8:
                return this.mBatteryLevel;
            case 0x500:
                return this.mLiveViewState;
            case 0x01000042:
                return this.mShowImageConfig;
            case 0x9:
                return this.mCFn;
            case 0x01000415:
                return this.mTempStatus;
            case 0x416:
                return this.mLensStatus;
            case 0x01000422:
                return this.mFixedMovie;
            case 0x444:
                return this.mPowerZoomSpeed;
            case 0xC:
                return this.mCurrentStorage;

            case 0x01000600:
                return this.mDCZoom;

            case 0x01000601:
                return this.mDCStrobe;

            case 0x01000603:
                return this.mDCConnectTrigger;

            case 0x01000604:
                return this.mDCChangeCameraMode;

            default:
                if (sOpenPrivateKey)
                {
                    switch (inPropertyID) {
                    case 0x01000016:
                        return this.mUtcDate;
                    case 0x01000018:
                        return this.mSummerTime;
                    case 0x01000017:
                        return this.mTimeZone;
                    
                    case 0x01000431:
                        return this.mAspect;
                    case 0x0100050F:
                        return this.mCreativeFilter;
                    case 0x01000423:
                        return this.mMovieSetting;
                    case 0x01000433:
                        return this.mContinuousAf;
                    case 0x0100043E:
                        return this.mMovieServoAf;
                    
                    case 0x01000E83:
                        return this.mNfc;
                    case 0x01000438:
                        return this.mMirrorUp;
                    case 0x01000447:
                        return this.mPushMode;
                    
                    case 0x0100044D:
                        return this.mAvailableImageSize;
                    
                    case 0x01000425:
                        return this.mAEModeMovie;

                    case 0x01000019:
                        return this.mSelnevelLogGamma;
                    // WFTサポート
                    case 0x0100005A:
                        return this.mWftNetworkSetInfo;
                    case 0x0100005B:
                        return this.mWftNetInfo;
                    case 0x0100005C:
                        return this.mWftActInfo;        
                    }
                }
                return null;
            }
        }

        /**
         * 格納されているpropertyを書き換える。
         */
        public void setProperty(int inPropertyID, object inData) {
            // Unknown IDs are dropped silently.
            EOSProperty property = getProperty(inPropertyID);
            if (property != null) {
                
                if (inPropertyID == 0x500) {
                    // The live view state and movie setting arrive as raw data and are wrapped
                    // here; all other values are stored as given.
                    property.Data = new EOSData.EOSLiveViewState(inData);
                } else if (inPropertyID == 0x01000423) {
                    int param = (int)inData;
                    property.Data = new EOSData.EOSMovieParam(param);
                } else {
                    property.Data = inData;
                    if (inPropertyID == 0x9) {
                        // Custom-function data must be an EOSData.EOSCustomFunction. It is also
                        // stored by its Id in mCustomFunction.
                        EOSData.EOSCustomFunction customFunction = (EOSData.EOSCustomFunction)inData;
                        mCustomFunction[customFunction.Id] = customFunction;
                    } else if (inPropertyID == 0x416) {
                        // Lens status must be a boxed int. When it becomes NONE, the power zoom
                        // status is reset to 0.
                        if ((int)inData == EOS_LENS_STATUS_NONE) {
                            setPowerZoomStatus(0);
                        }
                    }
                }
            }
        }

        /**
         * UI表示用情報格納メソッド。
         */
        private EOSDispInfo setDispInfo(int inDispInfoID, int inKind, int inValue) {
            // Unknown display-info IDs return null, and the 0x31B handler then raises no event.
            EOSDispInfo dispInfo = null;
            
            switch (inDispInfoID) {
            case EOSDispInfo.EOS_DispInfoId_Av:
                if (mAvDisp == null)
                    mAvDisp = EOSDispInfo.createIntData(EOSDispInfo.EOS_DispInfoId_Av, inKind, inValue);
                else {
                    mAvDisp.setKind(inKind);
                    mAvDisp.setValue(inValue);
                }
                dispInfo = mAvDisp;
                break;
            case EOSDispInfo.EOS_DispInfoId_Tv:
                if (mTvDisp == null)
                    mTvDisp = EOSDispInfo.createIntData(EOSDispInfo.EOS_DispInfoId_Tv, inKind, inValue);
                else {
                    mTvDisp.setKind(inKind);
                    mTvDisp.setValue(inValue);
                }
                dispInfo = mTvDisp;
                break;
            case EOSDispInfo.EOS_DispInfoId_Iso:
                if (mISODisp == null)
                    mISODisp = EOSDispInfo.createIntData(EOSDispInfo.EOS_DispInfoId_Iso, inKind, inValue);
                else {
                    mISODisp.setKind(inKind);
                    mISODisp.setValue(inValue);
                }
                dispInfo = mISODisp;
                break;
            case EOSDispInfo.EOS_DispInfoId_MesComp:
                if (mMesComp == null)
                    mMesComp = EOSDispInfo.createIntData(EOSDispInfo.EOS_DispInfoId_MesComp, inKind, inValue);
                else {
                    mMesComp.setKind(inKind);
                    mMesComp.setValue(inValue);
                }
                dispInfo = mMesComp;
                break;
            case EOSDispInfo.EOS_DispInfoId_CountDown:
                if (mCountDown == null)
                    mCountDown = EOSDispInfo.createIntData(EOSDispInfo.EOS_DispInfoId_CountDown, inKind, inValue);
                else {
                    mCountDown.setKind(inKind);
                    mCountDown.setValue(inValue);
                }
                dispInfo = mCountDown;
                break;
            }
            
            return dispInfo;
        }

        public int getDispInfoState() {
            return mDispInfoState;
        }

        /// <summary>
        /// Called only from the 0x31B completion, and only when the state changed.
        /// </summary>
        private void setDispInfoState(int inDispInfoState) {
            this.mDispInfoState = inDispInfoState;
        }

        public  static void enablePrivateKey()
        {
            // Static and one-way: once set, every instance exposes the private property IDs, and
            // no call clears it.
            sOpenPrivateKey = true;
        }

        /// <summary>
        /// Copies at most NumElements values from PropDesc into the property's available list and
        /// passes NumElements to setPropAccess(). Example: NumElements 3 keeps only the first three
        /// entries, whatever PropDesc holds.
        /// </summary>
        public  void setPropertyDesc(int inPropertyID, EDSDK.EdsPropertyDesc inPropertyDesc)
        {
            EOSProperty property = getProperty(inPropertyID);
            if (property != null)
            {
                if (inPropertyID == 0x01000423)
                {
                    List<Object> availList = new List<Object>();
                    foreach (int data in inPropertyDesc.PropDesc)
                    {
                        // The bound is checked before each add, so NumElements 0 gives an empty
                        // list.
                        if (inPropertyDesc.NumElements <= availList.Count)
                        {
                            break;
                        }
                        availList.Add(new EOSData.EOSMovieParam(data));
                    }

                    property.setAvailList(availList);
                }
                else
                {
                    List<Object> availList = new List<Object>();
                    // Here the bound is checked after each add, so a count of 0 or less is
                    // excluded up front.
                    if (inPropertyDesc.NumElements > 0)
                    {
                        foreach (int data in inPropertyDesc.PropDesc)
                        {
                            availList.Add(data);
                            if (inPropertyDesc.NumElements <= availList.Count)
                            {
                                break;
                            }
                        }
                    }
                    property.setAvailList(availList);
                }
                property.setPropAccess(inPropertyDesc.NumElements);
            }
        }

        /// <summary>
        /// Native property callback. A value change reads the property with EOSGetPropertyCommand,
        /// a description change reads it with EOSGetPropertyDescCommand, and other events are
        /// ignored. It returns 0 to the SDK in every case.
        /// </summary>
        private int handlePropertyEvent(int inEvent, int inPropertyID, int inParam, IntPtr inContext)
        {
            EOSCameraCommand cmd = null;
            EOSCamera connectedCamera = EOSCore.getInstance().getConnectedCamera();

            switch (inEvent)
            {
                case 0x101: // PropertyChanged
                    cmd = new EOSGetPropertyCommand(this, inPropertyID, inParam);
                    cmd.setLevel(2);
                    cmd.setCompletion((EOSCommand inCommand) =>
                    {
                        int propertyID = (((EOSGetPropertyCommand)inCommand).PropertyID);
                        (((EOSCameraCommand)inCommand).Camera).notifyPropertyChanged(propertyID);

                        // A change of the live view state (0x500) also starts or stops the shared
                        // live view manager according to the remote state.
                        if (propertyID == 0x500)
                        {
                            EOSProperty property = (((EOSCameraCommand )inCommand).Camera).getProperty(propertyID);
                            if (property != null)
                            {
                                if (((EOSData.EOSLiveViewState) property.Data).RemoteState != EOSData.EOS_LIVEVIEW_REMOTE_STATE_OFF)
                                {
                                    EOSLiveViewManager.getInstance().startLiveView();
                                }
                                else
                                {
                                    EOSLiveViewManager.getInstance().stopLiveView();
                                }
                                EOSLiveViewManager.getInstance().conditionUpdate();
                            }
                        }
                    });
                    break;
                
                case 0x102: // PropertyDescChanged
                    cmd = new EOSGetPropertyDescCommand(this, inPropertyID);
                    cmd.setLevel(2);
                    cmd.setCompletion((EOSCommand inCommand) =>
                        {
                            EOSProperty property = (((EOSCameraCommand) inCommand).Camera).getProperty(
                                    ((EOSGetPropertyDescCommand)inCommand).PropertyID);
                            // The available-list event fires even when getProperty() returns null
                            // for the ID.
                            EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_PROPERTY_AVAILLIST_CHANGED, property);
                            EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, 
                                    ((EOSCameraCommand)inCommand).Camera, evt);
                        });
                    break;
            }
            if (cmd != null) {
                // While not connected, including the window in connect() before mIsConnected turns
                // true, the command runs on the callback thread and its completion is raised
                // directly instead of being queued.
                if (!isConnected()) {
                    cmd.executeCommand();
                    cmd.notifyCompletion(true);
                } else {
                    EOSCommandProcessor.getInstance().postCommand(cmd);
                }
            }

            return 0;
        }

        /// <summary>
        /// Native object callback. Most cases build a command, queue it and then release inRef, and
        /// the completions update the item database and fire events. It returns 0 to the SDK in
        /// every case.
        /// </summary>
        private int handleObjectEvent(int inEvent, IntPtr inRef, IntPtr inContext)
        {
            EOSCameraCommand cmd = null;
            
            // イベント単位で処理を分岐
            switch (inEvent)
            {
                case 0x208: // 転送要求
                    cmd = new EOSRequestTransferCommand(this, inRef);
                    cmd.setCompletion((EOSCommand inCommand) =>
                    {
                        EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_ITEM_REQUEST_TRANSFER, 
                            ((EOSRequestTransferCommand)inCommand).Item);
                        EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, 
                            ((EOSCameraCommand)inCommand).Camera, evt);
                        EDSDK.EdsRelease(((EOSRequestTransferCommand)inCommand).Ref);
                    });
                    if (cmd != null) EOSCommandProcessor.getInstance().postCommand(cmd);
                    EDSDK.EdsRelease(inRef);
                    break;
                case 0x204: // アイテム追加
                    // Lists only the added item, passing false to the tree command as given.
                    cmd = new EOSDirectoryTreeCommand(this, EDSDK.OBJ_NULL, inRef, false);
                    cmd.setCompletion((EOSCommand inCommand) =>
                    {
                        List<EOSItem> list = ((EOSDirectoryTreeCommand)inCommand).getItemList();
                        if (list.Count > 0) {
                            EOSCamera camera = ((EOSDirectoryTreeCommand)inCommand).Camera;
                            EOSItem item = list[0];
                            // An item can arrive before initCameraItemDatabase() has run, so an
                            // empty database is created to hold it.
                            if (camera.getCameraItemDatabasePrivate() == null) {
                                camera.setCameraItemDatabasePrivate(EOSItemDatabase.NewInstanceWithEmpty());
                            }
                            if (camera.getCameraItemDatabasePrivate() != null) {
                                camera.getCameraItemDatabasePrivate().addItem(item);
                            }
                            // Items of type UNKNOWN or NONE are stored but raise no ITEM_ADDED
                            // event.
                            if (item.getItemType() != EOSItem.ItemType.EOS_ITEM_TYPE_UNKNOWN 
                                && item.getItemType() != EOSItem.ItemType.EOS_ITEM_TYPE_NONE) {
                                EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_ITEM_ADDED, 
                                    item);
                                EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, 
                                    ((EOSCameraCommand)inCommand).Camera, evt);
                            }
                            if (camera.getCameraItemDatabase() != null) {
                                // Any non-zero filter enables this added notice, while the removal
                                // and format paths test their own bits.
                                if (camera.getCameraItemDatabase().getFilterNotifyChangeInfo() != 0) {
                                    Dictionary<string, Object> info = new Dictionary<string, Object>();
                                    info[EOSItemDatabase.EOS_ITEM_DATABASE] = camera.getCameraItemDatabase();
                                    info[EOSItemDatabase.EOS_CHANGE_INFO] = EOSEvent.EOS_ITEM_DATABASE_ITEM_ADDED;
                                    EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_DATABASE_INFO_CHANGED, info);
                                    EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, 
                                        camera, evt);
                                }
                            }
                        }
                    });
                    if (cmd != null) EOSCommandProcessor.getInstance().postCommand(cmd);
                    EDSDK.EdsRelease(inRef);
                    break;
                case 0x205: // アイテム削除
                    cmd = new EOSCameraCommand(this);
                    cmd.setCompletion((EOSCommand inCommand) =>
                    {
                        EOSItem item = null;
                        EOSCamera camera = ((EOSCameraCommand)inCommand).Camera;
                        if (camera.getCameraItemDatabasePrivate() != null) {
                            // The item is looked up by its native reference.
                            item = camera.getCameraItemDatabasePrivate().findItemWithItemRef(inRef);
                            camera.getCameraItemDatabasePrivate().removeItem(item);
                        }
                        Action<EOSItem> dirItemRemoved = (EOSItem inItem) => {
                            if (inItem.getItemType() != EOSItem.ItemType.EOS_ITEM_TYPE_UNKNOWN
                                && inItem.getItemType() != EOSItem.ItemType.EOS_ITEM_TYPE_NONE) {
                                EOSEvent evt = new EOSEvent(
                                        EOSEvent.EventID.EOS_EVENT_ITEM_REMOVED,
                                        inItem);
                                EOSEventBroadcaster.getInstance()
                                        .fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, inContext, evt);
                            }
                            if (camera.getCameraItemDatabase() != null) {
                                if ((camera.getCameraItemDatabase().getFilterNotifyChangeInfo() & EOSEvent.EOS_ITEM_DATABASE_ITEM_REMOVED) != 0) {
                                    Dictionary<string, Object> info = new Dictionary<string, Object>();
                                    info[EOSItemDatabase.EOS_ITEM_DATABASE] = camera.getCameraItemDatabase();
                                    info[EOSItemDatabase.EOS_CHANGE_INFO] = EOSEvent.EOS_ITEM_DATABASE_ITEM_REMOVED;
                                    EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_DATABASE_INFO_CHANGED, 
                                        info);
                                    EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, 
                                        inContext, evt);
                                }
                            }
                        };
                        // If the database does not know the item, the reference is listed again to
                        // build an item for the removal events.
                        if (item == null) {
                            EOSDirectoryTreeCommand treeCmd = new EOSDirectoryTreeCommand(camera, EDSDK.OBJ_NULL, 
                                inRef, false);
                            treeCmd.setCompletion((EOSCommand inCompCommand) =>
                                {
                                    if (inCompCommand.getError().ErrorID == 0) {
                                        List<EOSItem> listedItems = ((EOSDirectoryTreeCommand)inCompCommand).getItemList();
                                        if (listedItems.Count > 0) {
                                            dirItemRemoved(listedItems[0]);
                                        }
                                    }
                                });
                            if (treeCmd != null) EOSCommandProcessor.getInstance().postCommand(treeCmd);
                        } else {
                            dirItemRemoved(item);
                        }
                    });
                    if (cmd != null) EOSCommandProcessor.getInstance().postCommand(cmd);
                    EDSDK.EdsRelease(inRef);
                    break;
                case 0x203: // フォルダ内アイテム更新
                    // Lists the folder again to refresh its contents.
                    cmd = new EOSDirectoryTreeCommand(this, EDSDK.OBJ_NULL, inRef);
                    cmd.setCompletion((EOSCommand inCommand) =>
                    {
                        if (inCommand.getError().ErrorID == 0) 
                        {
                            EOSCamera camera = ((EOSDirectoryTreeCommand)inCommand).Camera;
                            if (camera.getCameraItemDatabasePrivate() != null)
                            {
                                // The database cache is cleared first, then the folder's new
                                // contents replace the old. updateDirectoryItemRef() returns the
                                // items whose info was cleared, and each of them gets an
                                // ITEM_REMOVED event.
                                camera.getCameraItemDatabasePrivate().clearCache();

                                // ItemDBが保持しているInfoの書き換え
                                List<EOSItem> itemList = ((EOSDirectoryTreeCommand)inCommand).getItemList();

                                List<EOSItem> updateList = camera.getCameraItemDatabasePrivate().updateDirectoryItemRef(inRef, itemList);

                                // ItemInfoがクリアされた後にremoveのイベント通知する
                                foreach (EOSItem clearedItem in updateList)
                                {
                                    EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_ITEM_REMOVED, clearedItem);
                                    EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, inContext, evt);
                                }

                                // Infoをクリアしたアイテムがあった場合に通知する。
                                if (updateList.Count > 0)
                                {
                                    if (camera.getCameraItemDatabase() != null)
                                    {
                                        if ((camera.getCameraItemDatabase().getFilterNotifyChangeInfo() & EOSEvent.EOS_ITEM_DATABASE_ITEM_REMOVED) != 0)
                                        {
                                            Dictionary<string, Object> info = new Dictionary<string, Object>();
                                            info[EOSItemDatabase.EOS_ITEM_DATABASE] = camera.getCameraItemDatabase();
                                            info[EOSItemDatabase.EOS_CHANGE_INFO] = EOSEvent.EOS_ITEM_DATABASE_ITEM_REMOVED;
                                            EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_DATABASE_INFO_CHANGED, info);
                                            EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, inContext, evt);
                                        }
                                    }
                                }
                            }
                        }
                    });
                    if (cmd != null) EOSCommandProcessor.getInstance().postCommand(cmd);
                    EDSDK.EdsRelease(inRef);
                    break;
                case 0x207:
                    cmd = new EOSCameraCommand(this);
                    break;
                case 0x202: // ストレージ情報更新
                {
                    EOSCamera camera = this;
                    int storageId = 0;
                    // Volume info is read from inRef once per storage entry. An entry matches when
                    // the storage IDs agree with bit 0 ignored, e.g. 0x00010001 and 0x00010000.
                    foreach (EOSStorageInfo info in camera.getStorageInfoList()) {
                        EDSDK.EdsVolumeInfo edsVolumeInfo;
                        if (EDSDK.EdsGetVolumeInfo(inRef, out edsVolumeInfo) == 0) {
                            EDSDK.VolumeInfo volume = new EDSDK.VolumeInfo(edsVolumeInfo);
                            storageId = volume.mStorageID;
                            if ((info.StorageId & 0xfffffffeL) == (storageId & 0xfffffffeL)) {
                                // The matching entry takes the new volume handle and volume info.
                                info.VolumeRef = inRef;
                                info.VolumeInfo = volume;
                                if (camera.getCameraItemDatabasePrivate() != null) {
                                    // A database tied to this storage, or to storage ID 0, is
                                    // emptied and refilled by listing the volume again. A failed
                                    // or empty listing leaves it empty.
                                    if (camera.getCameraItemDatabasePrivate().getTargetStorage().StorageId == 0
                                        || camera.getCameraItemDatabasePrivate().getTargetStorage().StorageId == storageId) {
                                        camera.getCameraItemDatabasePrivate().setItems(null);
                                        cmd = new EOSDirectoryTreeCommand(camera, inRef, EDSDK.OBJ_NULL);
                                        cmd.setCompletion((EOSCommand inCommand) =>
                                            {
                                                if (inCommand.getError().ErrorID == 0) {
                                                    List<EOSItem> list = ((EOSDirectoryTreeCommand)inCommand).getItemList();
                                                    if (list.Count > 0) {
                                                        ((EOSCameraCommand)inCommand).Camera.getCameraItemDatabasePrivate().setItems(list);
                                                    }
                                                }
                                            });
                                        if (cmd != null) EOSCommandProcessor.getInstance().postCommand(cmd);
                                    }
                                }
                                // STORAGE_FORMATED fires once for each matching storage entry.
                                EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_STORAGE_FORMATED, info);
                                EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT,
                                        inContext, evt);
                            }   
                        }
                    }
                    // Uses storageId from the last volume-info read, which stays 0 when the list
                    // was empty or every read failed.
                    if (camera.getCameraItemDatabase() != null 
                        && camera.getCameraItemDatabase().getTargetStorage().StorageId == storageId) {
                        if ((camera.getCameraItemDatabase().getFilterNotifyChangeInfo() & EOSEvent.EOS_ITEM_DATABASE_STORAGE_FORMATED) != 0) {
                            Dictionary<string, Object> info = new Dictionary<string, Object>();
                            info[EOSItemDatabase.EOS_ITEM_DATABASE] = camera.getCameraItemDatabase();
                            info[EOSItemDatabase.EOS_CHANGE_INFO] = EOSEvent.EOS_ITEM_DATABASE_STORAGE_FORMATED;
                            EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_DATABASE_INFO_CHANGED, info);
                            EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, inContext, evt);
                        }
                    }
                    EDSDK.EdsRelease(inRef);
                    break;
                }
                case 0x20E: // カタログ情報確認完了
                {
                    EOSCamera camera = this;
                    IntPtr volumeRef = inRef;
                    // The extra retain keeps the volume alive for the delayed task, and
                    // handleCtgInfoCheckCompleted() releases it. The callback's own reference is
                    // released at once.
                    EDSDK.EdsRetain(volumeRef);
                    EDSDK.EdsRelease(inRef);
                    // The 10 ms delay runs on a thread-pool task, so the callback returns
                    // immediately.
                    Task.Run(() => {
                        Task.Delay(10).Wait();
                        camera.handleCtgInfoCheckCompleted(volumeRef);
                    });
                    break;
                }
                case 0x206: // アイテム属性変更
                    cmd = new EOSCameraCommand(this);
                    cmd.setCompletion((EOSCommand inCommand) =>
                    {
                        EOSItem item = null;
                        EOSCamera camera = ((EOSCameraCommand)inCommand).Camera;
                        if (camera.getCameraItemDatabasePrivate() != null)
                            item = camera.getCameraItemDatabasePrivate().findItemWithItemRef(inRef);
                        if (item != null) {
                            EDSDK.EdsFileAttribute fileAttribute;
                            // The attribute is refreshed only when the read succeeds, but the
                            // event fires either way for a known item.
                            if (EDSDK.EdsGetAttribute(inRef, out fileAttribute) == 0) {
                                item.setAttribute((int)fileAttribute);
                            }
                            EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_ITEM_ATTRIBUTE_CHANGED, item);
                            EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, inContext, evt);
                        }
                    });
                    if (cmd != null) EOSCommandProcessor.getInstance().postCommand(cmd);
                    EDSDK.EdsRelease(inRef);
                    break;
                case 0x211: // 取り込み要求
                    cmd = new EOSCameraCommand(this);
                    cmd.setCompletion((EOSCommand inCommand) =>
                    {
                        EOSData.EOSImportData importData = null;
                        EOSCamera camera = ((EOSCameraCommand)inCommand).Camera;
                        EDSDK.ObjectContainer importInfoContainer = new EDSDK.ObjectContainer();
                        // Reads the pending import set. Each item gets its directory and parent
                        // references and its attribute, and items whose info cannot be read are
                        // skipped.
                        if (EDSDK.EdsGetImportInfo(camera.mCameraRef, importInfoContainer) == 0) {
                            EDSDK.ImportInfo importInfo = (EDSDK.ImportInfo)importInfoContainer.Object;
                            List<EOSItem> importItems = new List<EOSItem>();
                            for (int i = 0; i < importInfo.mImportItemNum; i++) {
                                IntPtr directoryItemRef;
                                if (EDSDK.EdsGetImportItemRef(camera.getCameraRef(), i, out directoryItemRef) == 0) {
                                    EDSDK.EdsDirectoryItemInfo dirItemInfo;
                                    if (EDSDK.EdsGetDirectoryItemInfo(directoryItemRef, out dirItemInfo) == 0) {
                                        EDSDK.DirectoryItemInfo itemInfo = new EDSDK.DirectoryItemInfo(dirItemInfo);

                                        EOSItem newItem = new EOSItem(itemInfo);
                                        
                                        newItem.setDirectoryItemRef(directoryItemRef);
                                        EDSDK.EdsRelease(directoryItemRef);
                                        IntPtr parentRef;
                                        if (EDSDK.EdsGetParent(directoryItemRef, out parentRef) == 0) {
                                            newItem.setParentDirectoryItemRef(parentRef);
                                            EDSDK.EdsRelease(parentRef);
                                        }
                                        EDSDK.EdsFileAttribute fileAttr;
                                        if (EDSDK.EdsGetAttribute(directoryItemRef, out fileAttr) == 0) {
                                            newItem.setAttribute((int)fileAttr);
                                        }
                                        importItems.Add(newItem);
                                    }
                                }
                            }
                            // An empty import set leaves mImportData unchanged and fires nothing.
                            if (0 < importItems.Count)
                            {
                                importData = new EOSData.EOSImportData(importInfo.mResizeSize, importInfo.mResizeQuality, importItems);
                                camera.setImportData(importData);
                                EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_ITEM_REQUEST_IMPORT, importData);
                                EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, inContext, evt);
                            }
                        }
                    });
                    if (cmd != null) EOSCommandProcessor.getInstance().postCommand(cmd);
                    EDSDK.EdsRelease(inRef);
                    break;
                default:
                    // Unhandled events still release a non-null reference.
                    if (inRef != EDSDK.OBJ_NULL) EDSDK.EdsRelease(inRef);
                    break;
            }
            
            return 0;
        }
        
        /// <summary>
        /// Takes one reference to inVolRef and releases it on every path that ends the check. When
        /// the volume is in the storage list it is marked as having a catalog, and a database
        /// targeting that volume refreshes its catalog info.
        /// </summary>
        private void handleCtgInfoCheckCompleted(IntPtr inVolRef) {
            
            // The storage list may not exist yet. The check is retried every 10 ms until it does,
            // and only then is the reference released. A camera that is gone will have none, so
            // the check ends there.
            if (mCameraRef == EDSDK.OBJ_NULL) {
                EDSDK.EdsRelease(inVolRef);
            } else if (mStorageInfoList == null) {
                Task.Run(() => {
                    Task.Delay(10).Wait();
                    handleCtgInfoCheckCompleted(inVolRef);
                });
            } else if (mStorageInfoList != null) {
                foreach (EOSStorageInfo storageInfo in mStorageInfoList)
                {
                    // Matching is by native handle, so a volume replaced by the 0x202 handler is
                    // found under its new handle.
                    if (storageInfo.VolumeRef == inVolRef) {
                            storageInfo.HasCatalog = true;
                            if (mCameraItemDatabase != null && mCameraItemDatabase.getTargetStorage().VolumeRef == inVolRef) {
                                mCameraItemDatabase.updateCatalogInfo();
                            }
                            break;
                    }
                }
                EDSDK.EdsRelease(inVolRef);
            }
        }

        /// <summary>
        /// Native state callback that returns 0 in every case. Most events are forwarded as
        /// EOSEvents with inParam as the payload, and a few run commands.
        /// </summary>
        private int handleCameraStateEvent(int inEvent, int inParam, IntPtr inContext)
        {
            switch (inEvent)
            {
                case 0x303: // まもなく電源オフ
                    // Posts EOSSendCameraCommand with parameter 1 at level 2, and nothing waits
                    // for it.
                    EOSCameraCommand cmd = new EOSSendCameraCommand(this, 1);
                
                    cmd.setLevel(2);

                    EOSCommandProcessor.getInstance().postCommand(cmd);
                    break;
                
                case 0x301: // 電源オフ
                    // The disconnect goes through EOSCore with the wireless-off option, not
                    // straight to disconnect().
                    EOSCore.getInstance().disconnectCamera(this, EOSCore.EOS_DISCONNECT_OPTION_CAMERA_WIRELESS_OFF);
                    break;
                
                case 0x302:
                    EOSEvent jobStateChangedEvent = new EOSEvent(EOSEvent.EventID.EOS_EVENT_JOBSTATE_CHANGED, inParam);
                    EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, this, jobStateChangedEvent);
                    break;
                
                case 0x305:
                    EOSEvent shootingErrorEvent = new EOSEvent(EOSEvent.EventID.EOS_EVENT_SHOOTING_ERROR, inParam);
                    EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, this, shootingErrorEvent);
                    break;
                
                case 0x309:
                    EOSEvent afResultEvent = new EOSEvent(EOSEvent.EventID.EOS_EVENT_AF_RESULT, inParam);
                    EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, this, afResultEvent);
                    break;
                
                case 0x31B: // 表示情報通知
                    EOSCameraCommand dispInfoCommand = new EOSGetDispInfoCommand(this, inParam);
                    
                    dispInfoCommand.setLevel(2);
                    dispInfoCommand.setCompletion((EOSCommand inCommand) => {
                        // The display state is tracked only after enablePrivateKey(). A state of
                        // -1 means none, and an unchanged state raises nothing.
                        if (sOpenPrivateKey) {
                            int dispInfoState = ((EOSGetDispInfoCommand)inCommand).State;
                            
                            if (dispInfoState != -1
                                && ((EOSCameraCommand)inCommand).Camera.getDispInfoState() != dispInfoState)
                            {
                                ((EOSCameraCommand)inCommand).Camera.setDispInfoState(dispInfoState);
                                
                                EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_DISPSTATE_CHANGED, dispInfoState);
                                
                                EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, ((EOSCameraCommand)inCommand).Camera, evt);
                            }
                        }
                        // A kind or value of -1 means there is no display-info payload, so
                        // setDispInfo() is skipped.
                        if (((EOSGetDispInfoCommand)inCommand).Kind != -1 &&
                            ((EOSGetDispInfoCommand)inCommand).Value != -1) {
                            EOSDispInfo dispInfo = ((EOSCameraCommand)inCommand).Camera.setDispInfo(((EOSGetDispInfoCommand)inCommand).DispInfoID, ((EOSGetDispInfoCommand)inCommand).Kind, ((EOSGetDispInfoCommand)inCommand).Value);
                            if (dispInfo != null) {
                                EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_DISP_INFO_CHANGED, dispInfo);
                                EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, 
                                    ((EOSCameraCommand)inCommand).Camera, evt);
                            }
                        }
                    } );
                    
                    if (dispInfoCommand != null) {
                        // Runs concurrently through execute() instead of the command queue.
                        dispInfoCommand.IsConcurrent = true;
                        dispInfoCommand.execute();
                    }
                    break;

                case 0x31E: // タッチ通信
                    EOSEvent touchTransEvent = new EOSEvent(EOSEvent.EventID.EOS_EVENT_TOUCH_TRANS, inParam);
                    setTouchTranceState(true); // タッチ通信が発生したことを、UIレイヤーが把握できるように、フラグを設定する。

                    EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, this, touchTransEvent);
                    break;
                
                case 0x31F:
                    EOSEvent importErrorEvent = new EOSEvent(EOSEvent.EventID.EOS_EVENT_IMPORT_ERROR, inParam);

                    EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, this, importErrorEvent);
                    break;
                
                //ペアリング要求通知
                case 0x321:

                    int connectReason = inParam;

                    EDSDK.ObjectContainer bleAddress = new EDSDK.ObjectContainer();

                    EDSDK.EdsGetBleAddress(getCameraRef(), bleAddress);

                    // The container's object is unboxed as a long, so it must hold a boxed long.
                    long pairingRequestAddress = (long)bleAddress.Object;
                    
                    EOSData.EOSBlePairingRequest pairingRequest = new EOSData.EOSBlePairingRequest(connectReason, pairingRequestAddress);

                    EOSEvent blePairingEvent = new EOSEvent(EOSEvent.EventID.EOS_EVENT_REQUEST_BLEPAIRING, pairingRequest);
                    EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, this, blePairingEvent);
                    break;
                
                //プッシュ許可リクエスト要求通知
                case 0x322:
                    int pushMode = inParam; // プッシュ型通知情報取得

                    EOSEvent pushModeEvent = new EOSEvent(EOSEvent.EventID.EOS_EVENT_REQUEST_PUSH_MODE, pushMode);
                    EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, this, pushModeEvent);
                    
                    break;
                
                // パワーズームステータス取得
                case 0x311:
                    // The status is stored before the event, so listeners that call
                    // getPowerZoomStatus() see the new value.
                    setPowerZoomStatus(inParam);

                    // パワーズームステータス属性変更通知イベント発生
                    EOSEvent powerZoomEvent = new EOSEvent(EOSEvent.EventID.EOS_EVENT_POWERZOOM_INFO_CHANGED, inParam);
                    EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, this, powerZoomEvent);
                    break;
                
                case 0x323: // トランスコード進捗通知

                    EOSCameraCommand transcodeProgressCommand = new EOSGetTranscodeProgressCommand(this);
                    transcodeProgressCommand.setCompletion((EOSCommand inCommand) =>
                        {
                            EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_TRANSCODE_PROGRESS, ((EOSGetTranscodeProgressCommand)inCommand).TrascodeProgress);
                            EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, this, evt);
                        });
                    // Runs directly through execute() instead of the queue; its completion sends
                    // the progress value as the event payload.
                    if (transcodeProgressCommand != null) transcodeProgressCommand.execute();
                    break;

                case 0x304:
                case 0x306:
                case 0x307:
                case 0x308:
                case 0x31C:
                case 0x31D:
                case 0x320:
                    // 何もしない
                    break;
            }
            
            return 0;
        }

        //インタフェイスで使用
        public void notifyCommandError(EOSError inError, EOSCameraCommand inCommand) {
            // Raises EOS_EVENT_CAMERA_ERROR for any failed command except a memory-not-ready error
            // from a thumbnail download, which downloadThumbnail() retries itself.
            bool sendError = true;
            if (inError.ErrorID == EOSError.EOS_ERR_MEMORYSTATUS_NOTREADY) {
                if (inCommand is EOSDownloadThumbCommand) {
                    sendError = false;
                }
            }
            if (sendError) {
                EOSEvent evt = new EOSEvent(EOSEvent.EventID.EOS_EVENT_CAMERA_ERROR, inError);
                EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, 
                    inCommand.Camera, evt);
            }
        }

        /**
         * タッチAF合焦位置設定
         * @param inPosX - 合焦位置X座標
         * @param inPosY - 合焦位置Y座標
         * @param execSync - 同期設定
         * @param inOperation - 
         * @return EOSError
         */
        public EOSError setTouchAFPosition(int inPosX, int inPosY, bool execSync, Action<EOSError> inOperation) {
            
            EOSError error = EOSError.NOERR;
            
            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                // Negative coordinates are a PARAMERROR; no upper bound is checked here.
                EOSException.throwIf_(inPosX < 0 || inPosY < 0, EOSError.PARAMERROR);
                
                Action<EOSError> userOperation = inOperation;
                EOSTouchAFPositionCommand cmd = new EOSTouchAFPositionCommand(this, inPosX, inPosY);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    if(userOperation != null) userOperation(inCommand.getError());
                });
                
                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
                
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            return error;
        }
        
        /**
         * パススルーコマンド実行
         * @param inOperation
         * @return EOSError
         */
        public EOSError passThrough(EOSData.EOSPassThrough inOutValue, bool execSync, Action<EOSError> inOperation) {
            EOSError error = EOSError.NOERR;
            
            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                // The command receives the caller's own instance, which serves as both input and
                // output.
                EOSException.throwIfNull_(inOutValue, EOSError.PARAMERROR);

                Action<EOSError> userOperation = inOperation;
                EOSPassThroughCommand cmd = new EOSPassThroughCommand(this, inOutValue);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    if(userOperation != null) userOperation(inCommand.getError());
                });
                
                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);

            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            return error;
        }

        /**
         * BLE可否、ペアリングリクエスト送受
         * @param inRequest
         * @param execSync
         * @param inOperation
         * @return EOSError
         */
        public EOSError requestBLE(int inRequest, bool execSync, Action<EOSError> inOperation) {
            
            EOSError error = EOSError.NOERR;
            
            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                
                Action<EOSError> userOperation = inOperation;
                EOSRequestBLECommand cmd = new EOSRequestBLECommand(this, inRequest);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    if(userOperation != null) userOperation(inCommand.getError());
                });

                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
                
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            return error;
        }

        public EOSError requestGpsTagObjectList(DateTime inStartDate, DateTime inEndDate, bool execSync, Action<EOSError, List<EOSData.EOSGpsTagObject>> inOperation) {
            
            EOSError error = EOSError.NOERR;

            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                EOSException.throwIfNull_(inStartDate, EOSError.PARAMERROR);
                EOSException.throwIfNull_(inEndDate, EOSError.PARAMERROR);

                Action<EOSError, List<EOSData.EOSGpsTagObject>> userOperation = inOperation;
                EOSRequestGpsTagObjectListCommand cmd = new EOSRequestGpsTagObjectListCommand(this, inStartDate, inEndDate);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    // The callback receives the list returned by the command's getArray().
                    if(userOperation != null) userOperation(inCommand.getError(), ((EOSRequestGpsTagObjectListCommand)inCommand).getArray());
                });

                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            return error;
        }

        public EOSError attachGpsTagInfo(EOSData.EOSGpsTagObject inGpsTagObject, bool execSync, Action<EOSError> inOperation) {
            EOSError error = EOSError.NOERR;
            
            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                EOSException.throwIfNull_(inGpsTagObject, EOSError.PARAMERROR); // NULLはだめ

                Action<EOSError> userOperation = inOperation;
                EOSAattachGpsTagInfoCommand cmd = new EOSAattachGpsTagInfoCommand(this, inGpsTagObject);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    if(userOperation != null) userOperation(inCommand.getError());
                });
                
                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            return error;
        }

        /**
         * トランスコード用の動画サイズを取得するメソッド
         * @param inTranscodeItem
         * @param execSync
         * @param inOperation
         * @return EOSError
         */
        public EOSError requestEstimateTranscodeSize(EOSItem inTranscodeItem, bool execSync, Action<EOSError, long> inOperation) {
            
            EOSError error = EOSError.NOERR;
            
            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                EOSException.throwIfNull_(inTranscodeItem, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_ITEM_PARAMETER));
                // Both the item and its directory reference must be set.
                EOSException.throwIfNull_(inTranscodeItem.getDirectoryItemRef(), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_ITEM_PARAMETER));

                Action<EOSError, long> userOperation = inOperation;
                EOSRequestEstimateTranscodeSizeCommand cmd = new EOSRequestEstimateTranscodeSizeCommand(this, inTranscodeItem);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    if(userOperation != null) userOperation(inCommand.getError(), ((EOSRequestEstimateTranscodeSizeCommand)inCommand).EstimateSize);
                });
                
                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);

            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            return error;
        }

        /**
         * 指定した動画ファイルのトランスコードを開始する。
         * @param inTranscodeItem
         * @param execSync
         * @param inOperation
         * @return EOSError
         */
        public EOSError startTranscode(EOSItem inTranscodeItem, bool execSync, Action<EOSError, EOSItem> inOperation) {

            EOSError error = EOSError.NOERR;
            
            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                EOSException.throwIfNull_(inTranscodeItem, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_ITEM_PARAMETER));
                EOSException.throwIfNull_(inTranscodeItem.getDirectoryItemRef(), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_ITEM_PARAMETER));

                Action<EOSError, EOSItem> userOperation = inOperation;
                EOSStartTranscodeCommand cmd = new EOSStartTranscodeCommand(this, inTranscodeItem);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    // The callback receives the item reported by the command.
                    if(userOperation != null) userOperation(inCommand.getError(), ((EOSStartTranscodeCommand)inCommand).EOSItem);
                });

                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            return error;
        }

        /**
         * 指定した動画ファイルのトランスコード処理を中止。
         * @param inTranscodeItem
         * @param execSync
         * @param inOperation
         * @return EOSError
         */
        public EOSError stopTranscode(EOSItem inTranscodeItem, bool execSync, Action<EOSError> inOperation) {
            
            EOSError error = EOSError.NOERR;

            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                EOSException.throwIfNull_(inTranscodeItem, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_ITEM_PARAMETER));
                EOSException.throwIfNull_(inTranscodeItem.getDirectoryItemRef(), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_ITEM_PARAMETER));

                Action<EOSError> userOperation = inOperation;
                EOSStopTranscodeCommand cmd = new EOSStopTranscodeCommand(this, inTranscodeItem);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    if(userOperation != null) userOperation(inCommand.getError());
                });
                
                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);

            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            return error;
        }

        /**
         * 保存先設定をカメラへ送る。
         *
         * @return コマンド実行結果
         */
        public EOSError saveTo(int inSaveTo, bool execSync, Action<EOSError> inOperation) {
            EOSError error = EOSError.NOERR;

            Action<EOSError> userOperation = inOperation;
            EOSSaveSettingCommand cmd = new EOSSaveSettingCommand(this, inSaveTo);
            cmd.setLevel(2);
            cmd.setCompletion((EOSCommand inCommand) => {
                if(userOperation != null) userOperation(inCommand.getError());
            });
            
            if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
            else EOSCommandProcessor.getInstance().postCommand(cmd);
            
            return error;
        }

        public EOSError getWftData(int inNumber, bool execSync, Action<EOSError, byte[]> inOperation) {

            EOSError error = EOSError.NOERR;
            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                
                Action<EOSError, byte[]> userOperation = inOperation;
                EOSGetWftDataCommand cmd = new EOSGetWftDataCommand(this, inNumber);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    if(userOperation != null) userOperation(inCommand.getError(), ((EOSGetWftDataCommand)inCommand).WftData);
                });
                
                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
                
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            return error;
        }

        public EOSError setWftData(int inNumber, bool execSync, byte[] wftData, Action<EOSError> inOperation) {

            EOSError error = EOSError.NOERR;
            
            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                
                Action<EOSError> userOperation = inOperation;
                EOSSetWftDataCommand cmd = new EOSSetWftDataCommand(this , inNumber, wftData);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    if(userOperation != null) userOperation(inCommand.getError());
                });

                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(
                    cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);
                
            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            return error;
        }

        public EOSError changeWftSettingNumber(int inNumber, bool execSync, Action<EOSError> inOperation) {

            EOSError error = EOSError.NOERR;

            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                
                Action<EOSError> userOperation = inOperation;
                EOSChangeWftSettingNumberCommand cmd = new EOSChangeWftSettingNumberCommand(this, inNumber);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    if(userOperation != null) userOperation(inCommand.getError());
                });
                
                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);

            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            return error;
        }

        public EOSError deleteWftSettingNumber(int inType, int inNumber, bool execSync, Action<EOSError> inOperation) {

            EOSError error = EOSError.NOERR;
            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);

                Action<EOSError> userOperation = inOperation;
                EOSDeleteWftSettingNumberCommand cmd = new EOSDeleteWftSettingNumberCommand(this, 
                inType, inNumber);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    if(userOperation != null) userOperation(inCommand.getError());
                });
                
                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);

            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            }
            
            return error;
        }

        public EOSError requestMacAddress(int inRequestType, bool execSync, Action<EOSError> inOperation)  {
            
            EOSError error = EOSError.NOERR;
            
            try {
                EOSException.throwIf_(!mIsConnected, EOSError.NOTCONNECTEDERROR);
                EOSException.throwIfNull_(inOperation, EOSError.PARAMERROR);
                
                Action<EOSError> userOperation = inOperation;
                // Reads property 0x60 with the request type as its sub-parameter; the callback is
                // mandatory here.
                EOSGetPropertyCommand cmd = new EOSGetPropertyCommand(this, 0x60, inRequestType);
                cmd.setLevel(2);
                cmd.setCompletion((EOSCommand inCommand) => {
                    EOSGetPropertyCommand cmdWrk = (EOSGetPropertyCommand)inCommand;

                    notifyPropertyChanged(cmdWrk.PropertyID);

                    if(userOperation != null) userOperation(cmdWrk.getError());
                });
                
                if (execSync) error = EOSCommandProcessor.getInstance().sendCommand(cmd);
                else EOSCommandProcessor.getInstance().postCommand(cmd);

            } catch (EOSException e) {
                error = e.Error;
            } catch (Exception) {
                error = EOSError.UNKNOWNERROR;
            } 
            
            return error;
        }

        /// <summary>
        /// Process-wide switch for the private property IDs, set by enablePrivateKey().
        /// </summary>
        private static bool sOpenPrivateKey = false;
        /// <summary>
        /// Folder names under EOSCore's cache directory. connect() creates the first two and
        /// deleteAllCacheFiles() removes all three.
        /// </summary>
        internal static readonly string[] sCacheDir = new string[] { "EOSThunbImage", "EOSImage", "EOSMpfImage" };

        /// <summary>
        /// Calls EDSDK.SaveTo with the stored value on the camera's handle and keeps any failure in
        /// mError.
        /// </summary>
        private class EOSSaveSettingCommand : EOSCameraCommand {
            private int mSaveTo;

            public EOSSaveSettingCommand(EOSCamera inCamera, int inSaveTo) : base(inCamera){
                mSaveTo = inSaveTo;
            }

            public override void executeCommand() {
                try {
                    int err = EDSDK.SaveTo(mCamera.getCameraRef(), mSaveTo);
                    EOSException.throwIfSDKError_(err);
                } catch (EOSException e) {
                    mError = e.Error;
                } catch (Exception) {
                    mError = EOSError.UNKNOWNERROR;
                }
            }
        }

        internal interface DirItemContentChangedCallbackInterface {
            void dirItemContentChanged(EOSItem inItem);
        }

        internal interface DirItemRemovedCallbackInterface {
            void dirItemRemoved(EOSItem inItem);
        }

        /// <summary>
        /// Returned by getTypeOfCameraAppSyncUse().
        /// </summary>
        public enum EOSCameraAppSyncUseType : int {
            EOS_CAMERA_APP_CONCURRENT_USE               = 0,
            EOS_CAMERA_APP_EXCLUSIVE_USE                = 1,
        }

        /// <summary>
        /// Returned by getTypeOfCamera().
        /// </summary>
        public enum EOSCameraType : int {
            EOS_CAMERA_DSLR                             = 0,
            EOS_CAMERA_NEW_LEO                          = 1,
            EOS_CAMERA_DC_IML                           = 2,
            EOS_CAMERA_DC                               = 3,
        }

        /// <summary>
        /// Selects which download commands and cancel counters downloadCancelOfItem() covers.
        /// </summary>
        public enum EOSCancelTarget : int {
            EOS_CANCEL_TARGET_ALL                       = 0,
            EOS_CANCEL_TARGET_THUMB_IMAGE               = 1,
            EOS_CANCEL_TARGET_MPF_IMAGE                 = 2,
            EOS_CANCEL_TARGET_IMAGE                     = 3,
        }

        /// <summary>
        /// Selects which cached files deleteCacheItem() removes; ALL removes the thumbnail, image,
        /// MPF and temp files.
        /// </summary>
        public enum EOSDeleteTarget : int {
            EOS_DELETE_TARGET_ALL                       = 0,
            EOS_DELETE_TARGET_THUMB_IMAGE               = 1,
            EOS_DELETE_TARGET_MPF_IMAGE                 = 2,
            EOS_DELETE_TARGET_IMAGE                     = 3,
            EOS_DELETE_TARGET_TEMP_IMAGE                = 4,
        }

        /// <summary>
        /// UIUnlock() takes one level off for NOMAL and clears every level for ALL_CLEAR.
        /// </summary>
        public enum EOSLockType : int {
            EOS_LOCK_TYPE_NOMAL                         = 0,
            EOS_LOCK_TYPE_ALL_CLEAR                     = 1,
        }

        /// <summary>
        /// notifyFinish() passes these to EOSNotifyFinishCommand as an int.
        /// </summary>
        public enum EOSNotifyFinishType : uint {
            EOS_NOTIFY_FINISH_OK                        = 0x10000001u,
            EOS_NOTIFY_FINISH_STRAGE_EMPTY              = 0x10000002u,
            EOS_NOTIFY_FINISH_CANCEL                    = 0x10000003u,
            EOS_NOTIFY_FINISH_CANCEL_CAMERA             = 0x20000002u,
            EOS_NOTIFY_FINISH_OTHER                     = 0x80000001u,
        }
    
        /// <summary>
        /// getTypeOfResizeType() returns these numeric values, which do not follow the declaration
        /// order.
        /// </summary>
        public enum EOSResizeType : int {
            EOS_RESIZE_TYPE_S                           = 2,
            EOS_RESIZE_TYPE_S2                          = 15,
            EOS_RESIZE_TYPE_M2                          = 6,
        }

        /// <summary>
        /// shooting() maps HALFWAY and COMPLETELY to shutter parameters, and OFF sends 0.
        /// </summary>
        public enum EOSShootType : int {
            EOS_SHOOT_TYPE_OFF                          = 0,
            EOS_SHOOT_TYPE_HALFWAY                      = 1,
            EOS_SHOOT_TYPE_COMPLETELY                   = 2
        }
    }
}
