namespace com.selnevel.eos {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	public class EOSData {
public EOSData() {
}
	/// <summary>
	/// Point structure
	/// <br>Note: The Character value is unique to Eos Utility.</summary>

	public class EOSPoint {

		private int mX;

		private int mY;

		/// <summary>
		/// Start of X coordinates </summary>

		public virtual int X {
			get {
				return mX;
			}
		}

		/// <summary>
		/// Start of Y coordinates </summary>
		/// <returns> 
		/// Start of Y coordinates </returns>

		public virtual int Y {
			get {
				return mY;
			}
		}


		internal EOSPoint(int inX, int inY) {
			mX = inX;
			mY = inY;
		}


		/// <summary>
		/// Create a new instance. </summary>
		/// <param name="inX"> 
		/// Start of X coordinates. </param>
		/// <param name="inY"> 
		/// Start of Y coordinates. </param>
		/// <returns> 
		/// Instance of EOSPoint class. </returns>

		public static EOSPoint newInstancePoint(int inX, int inY) {
			return new EOSPoint(inX, inY);
		}
	}

	/// <summary>
	/// Size structure </summary>

	public class EOSSize {

		private int mWidth;

		private int mHeight;

		/// <summary>
		/// Width </summary>

		public virtual int Width {
			get {
				return mWidth;
			}
		}

		/// <summary>
		/// Height </summary>

		public virtual int Height {
			get {
				return mHeight;
			}
		}

		internal EOSSize(int width, int height) {
			mWidth = width;
			mHeight = height;
		}

		/// <summary>
		/// Create a new instance. </summary>
		/// <param name="width"> 
		/// Width. </param>
		/// <param name="height"> 
		/// Height. </param>
		/// <returns> 
		/// Instance of EOSSize class. </returns>

		public static EOSSize newInstanceSize(int width, int height) {
			return new EOSSize(width, height);
		}
	}

	/// <summary>
	/// Rectangle structure
	/// <br> </summary>

	public class EOSRect {

		private EOSPoint mPoint;

		private EOSSize mSize;

		/// <summary>
		/// Start coordinates of rectangle is Point structure. </summary>

		public virtual EOSPoint Point {
			get {
				return mPoint;
			}
		}

		/// <summary>
		/// Size of rectangle is Size structure. </summary>

		public virtual EOSSize Size {
			get {
				return mSize;
			}
		}

		/// <summary>
		/// The point and size are built as separate objects, so EOSRect holds no raw coordinates of
		/// its own.
		/// </summary>
		internal EOSRect(int x, int y, int width, int height) {
			mPoint = EOSPoint.newInstancePoint(x, y);
			mSize = EOSSize.newInstanceSize(width, height);
		}


		/// <summary>
		/// Create a new instance. </summary>
		/// <param name="x"> 
		/// Start of X coordinates. </param>
		/// <param name="y"> 
		/// Start of Y coordinates. </param>
		/// <param name="width"> 
		/// Width. </param>
		/// <param name="height"> 
		/// Height. </param>
		/// <returns> 
		/// Instance of EOSRect class. </returns>

		public static EOSRect newInstanceRect(int x, int y, int width, int height) {
			return new EOSRect(x, y, width, height);
		}
	}


	/// <summary>
	/// LiveView state.
	/// <br>Note: The Character value is unique to Eos Utility. </summary>

	public const int EOS_LIVEVIEW_REMOTE_STATE_OFF = 0;
	public const int EOS_LIVEVIEW_REMOTE_STATE_FULLSIZE_ON = 2;
	public const int EOS_LIVEVIEW_REMOTE_STATE_THUMSIZE_ON = 4;
	public const int EOS_LIVEVIEW_REMOTE_STATE_THUMSIZE2_ON = 8;


	public const int EOS_LIVEVIEW_CAMERA_STATE_OFF = 0;
	public const int EOS_LIVEVIEW_CAMERA_STATE_ON = 1;


	public const int EOS_LIVEVIEW_MODE_NORMAL = 0;
	public const int EOS_LIVEVIEW_MODE_ECO = 1;
	public const int EOS_LIVEVIEW_MODE_SUSPEND = 2;


	public class EOSLiveViewState {

		/// <summary>
		/// Run states of EOSLiveViewManager's worker: it waits while stopped, fetches frames while
		/// running, and ends on termination.
		/// </summary>
		internal const int EOS_LVRUN_STOPPED = 0;
		internal const int EOS_LVRUN_RUNNING = 1;
		internal const int EOS_LVRUN_TERMINATION = 2;

		private int mDeviceValue;

		private int mRemoteState;

		private int mCameraState;

		private Boolean mIsLiveView;

		private int mLiveViewMode;

		/// <summary>
		/// Live View Remote Shutter button state. Return Range:<br> </summary>
		///   <li>LV_REMOTE_STATE_OFF </li>
		///   <li>LV_REMOTE_STATE_FULLSIZE_ON </li>
		///   <li>LV_REMOTE_STATE_THUMSIZE_ON </li>
		///   <li>LV_REMOTE_STATE_THUMSIZE2_ON </li>

		public virtual int RemoteState {
			get {
				return mRemoteState;
			}
		}

		/// <summary>
		/// Live View DM state. Return Range:
		/// <li>0:OFF </li>
		///   <li>1:ON</li> </summary>

		public virtual int CameraState {
			get {
				return mCameraState;
			}
		}

		/// <summary>
		/// Are the DM or Remote state ON?<br>
		///      * 0:Off <br>
		///      * 1:On </summary>

		public virtual Boolean IsLiveView {
			get {
				return mIsLiveView;
			}
		}

		/// <summary>
		/// Get the value from device. </summary>

		internal virtual int DeviceValue {
			get {
				return mDeviceValue;
			}
		}


		internal EOSLiveViewState(Object inData) {

			// The cast unboxes, so inData must be a boxed int. Null or any other boxed type throws
			// here, before any field is set.
			mDeviceValue = (int)inData;
			// Remote state is decoded by priority, not as a set. FULLSIZE is tested first, then
			// THUMSIZE, then THUMSIZE2. A device value of 6 (bits 2 and 4) therefore reports
			// FULLSIZE_ON (2) and the thumbnail bit is dropped. Reordering these tests changes the
			// result whenever more than one remote bit is set.
			mRemoteState = (checkBit(mDeviceValue, EOS_LIVEVIEW_REMOTE_STATE_FULLSIZE_ON)) ? EOS_LIVEVIEW_REMOTE_STATE_FULLSIZE_ON : ((checkBit(mDeviceValue, EOS_LIVEVIEW_REMOTE_STATE_THUMSIZE_ON)) ? EOS_LIVEVIEW_REMOTE_STATE_THUMSIZE_ON : ((checkBit(mDeviceValue, EOS_LIVEVIEW_REMOTE_STATE_THUMSIZE2_ON)) ? EOS_LIVEVIEW_REMOTE_STATE_THUMSIZE2_ON : EOS_LIVEVIEW_REMOTE_STATE_OFF));
			// Bit 0x1 is the only camera bit read. It does not overlap the remote bits 0x2, 0x4
			// and 0x8, so a value of 3 gives camera ON and remote FULLSIZE_ON at once.
			mCameraState = (checkBit(mDeviceValue, EOS_LIVEVIEW_CAMERA_STATE_ON)) ? EOS_LIVEVIEW_CAMERA_STATE_ON : EOS_LIVEVIEW_CAMERA_STATE_OFF;
			// IsLiveView is true for any nonzero device value, including values whose set bits
			// match none of the remote or camera constants. It is not derived from RemoteState or
			// CameraState. A value of 16 gives RemoteState OFF and CameraState OFF, yet IsLiveView
			// true.
			this.mIsLiveView = mDeviceValue != EOS_LIVEVIEW_REMOTE_STATE_OFF;
			// The mode always starts as normal whatever the device value was; only setLiveViewMode
			// changes it afterwards.
			mLiveViewMode = EOS_LIVEVIEW_MODE_NORMAL;
		}


		/// <summary>
		/// Get the live view mode set. </summary>
		/// <returns> 
		/// Live View mode.<br>
		///   * 0: normal<br>
		///   * 1: Processing preferred to eco mode (To conserve ages camera)<br>
		///   * 2: The temporary camera saving mode
		/// @since 2.13.0 </returns>

		public virtual int getLiveViewMode() {
			return mLiveViewMode;
		}

		/// <summary>
		/// Set the live view mode. </summary>
		/// <param name="inLiveViewMode"> 
		/// Live View mode.<br>
		///          * 0: normal<br>
		///          * 1: Processing preferred to eco mode (To conserve ages camera)<br>
		///          * 2: The temporary camera saving mode
		/// @since 2.13.0 </param>

		internal virtual void setLiveViewMode(int inLiveViewMode) {
			mLiveViewMode = inLiveViewMode;
		}
	}

	public class EOSLiveViewData : System.IDisposable {

		private byte[] mByteJpeg;

		private EOSRect mZoomRect;

		private EOSRect mClipRect;

		private EOSSize mCoordinateSystem;

		private int mZoom;

		private EOSFocusInfoData mFocusInfoData;

		private int mPzMaxPos;
		private int mPzMinPos;
		private int mPzCurPos;


		/// <summary>
		/// LiveView Image data. (Jpeg format) </summary>
		/// <returns> 
		/// LiveView Image data. (Jpeg format) </returns>

		public virtual byte[] LiveViewImage {
			get {
				return mByteJpeg;
			}
		}

		/// <summary>
		/// Scaling rectangle </summary>
		/// <returns> 
		/// <li>EOSRect instance. </li> </returns>

		public virtual EOSRect ZoomRect {
			get {
				return mZoomRect;
			}
		}

		/// <summary>
		/// Clip rectangle for jpeg </summary>
		/// <returns> 
		/// <li>EOSRect instance<br>
		/// * Return value can be effective in "LVAF mode Face + Tracking" only. It is something (0, 0) in the other mode. </li> </returns>

		public virtual EOSRect ClipRect {
			get {
				return mClipRect;
			}
		}

		/// <summary>
		/// Live View coordinate frame </summary>
		/// <returns> 
		/// <li>EOSSize instance<br>
		/// * Return value can be effective in "LVAF mode Face + Tracking" only. It is something (0, 0) in the other mode. </li> </returns>

		public virtual EOSSize CoordinateSystem {
			get {
				return mCoordinateSystem;
			}
		}

		/// <summary>
		/// Magnification Return values Range:<br> </summary>
		///   <li>0:L_VIEW_MEXPLICITY_DISABLED </li>
		///   <li>1:L_VIEW_MEXPLICITY_ENABLED_EXECUTEVELY </li>
		///   <li>2:L_VIEW_MEXPLICITY_ENABLED </li>
		///   <li>3:L_VIEW_MEXPLICITY_IS_SCALING_UP </li>
		///   <li>4:L_VIEW_MEXPLICITY_CHANGED </li>

		public virtual int Zoom {
			get {
				return mZoom;
			}
		}

		/// <summary>
		/// Face Tracking / AF point and frame information data </summary>
		/// <returns> 
		/// <li>EOSFocusInfoData instance<br>
		/// * Return value can be effective in "LVAF mode Face + Tracking", "1-point AF LVAF mode", "9-point AF LVAF mode" only. It is something (0, 0) in the other mode. </li> </returns>

		public virtual EOSFocusInfoData FocusInfo {
			get {
				return mFocusInfoData;
			}
		}

		/// <summary>
		/// Power Zoom Max Position. </summary>
		/// <returns> 
		/// Power Zoom Max Position. </returns>

		public virtual int PzMaxPos {
			get {
				return mPzMaxPos;
			}
		}
		/// <summary>
		/// Power Zoom Min Position. </summary>
		/// <returns> 
		/// Power Zoom Min Position. </returns>

		public virtual int PzMinPos {
			get {
				return mPzMinPos;
			}
		}
		/// <summary>
		/// Power Zoom Current Position. </summary>
		/// <returns> 
		/// Power Zoom Current Position. </returns>

		public virtual int PzCurPos {
			get {
				return mPzCurPos;
			}
		}

		internal EOSLiveViewData(byte[] lvImageData, int lvImageSize, EOSRect zoomRect, EOSRect clipRect, EOSSize coordinateSystem, int zoom, EOSFocusInfoData focusInfoData, int pzMaxPos, int pzMinPos, int pzCurPos) {

			this.mZoomRect = zoomRect;
			this.mClipRect = clipRect;
			this.mCoordinateSystem = coordinateSystem;
			this.mZoom = zoom;
			this.mFocusInfoData = focusInfoData;
			mPzMaxPos = pzMaxPos;
			mPzMinPos = pzMinPos;
			mPzCurPos = pzCurPos;


			// When the source buffer is null, no copy is made and LiveViewImage stays null.
			// Callers must check for that.
			if (lvImageData != null) {
					// The lock is taken on the caller's buffer object, so it only excludes writers
					// that lock the same array. While the lock is held, the bytes are copied into
					// a private array. This means the JPEG kept here does not change if that
					// buffer is later reused for the next frame.
					lock (lvImageData) {
					// Only lvImageSize bytes are kept, not the whole buffer, so a larger reusable
					// buffer yields an exact-length JPEG. A negative size throws on allocation,
					// and a size larger than the source throws in the copy.
					mByteJpeg = new byte[lvImageSize];
					System.Array.Copy(lvImageData, 0, mByteJpeg, 0, lvImageSize);
				}
			}
		}

		public void Dispose() {

		}
	}


	/// <summary>
	/// LiveView Focus Information <br>
	/// Note: Return value can be effective in "LVAF mode Face + Tracking", "1-point AF LVAF mode", "9-point AF LVAF mode" only. It is something (0, 0) in the other mode.
	/// @since 2.13.0 </summary>

	public class EOSFocusInfoData {

		private EOSRect mImageRect = null;

		private List<EOSFocusPointData> mFocusPoint = null;

		private int mExecuteMode = 0;


		/// <summary>
		/// Instantiates a new EOS focus info data. </summary>
		/// <param name="ImageRect"> 
		/// Point structure. </param>
		/// <param name="ExecuteMode"> 
		/// value. </param>
		/// <param name="FocusPoint"> 
		/// EOSFocusInfoData.EOSFocusPointData . List. </param>

		public EOSFocusInfoData(EOSRect ImageRect, int ExecuteMode, List<EOSFocusPointData> FocusPoint) {

			// The list passed to this constructor is stored by reference, not copied. Changes the
			// caller makes afterwards show through getFocusPoint, and a null list is kept as null.
			mImageRect = ImageRect;
			mExecuteMode = ExecuteMode;
			mFocusPoint = FocusPoint;
		}

		/// <summary>
		/// Builds the rectangle and points from SDK structs by value, so the result does not depend
		/// on the struct after construction.
		/// </summary>
		public EOSFocusInfoData(EDSDK.EdsFocusInfo edsFocusInfo) {

			mImageRect = EOSRect.newInstanceRect(edsFocusInfo.imageRect.x, 
			                                     edsFocusInfo.imageRect.y, 
			                                     edsFocusInfo.imageRect.width, 
			                                     edsFocusInfo.imageRect.height);
			mExecuteMode = edsFocusInfo.executeMode;
			mFocusPoint = new List<EOSFocusPointData>();
			// pointNumber, not the length of the focusPoint array, decides how many entries are
			// read. A count of zero leaves an empty list rather than null. A count above the array
			// length throws partway through, with some points already added.
			for (int i = 0; i < edsFocusInfo.pointNumber; i++) {
				mFocusPoint.Add(new EOSFocusPointData(edsFocusInfo.focusPoint[i]));
			}
		}

		/// <summary>
		/// Gets the image rect. </summary>
		/// <returns> 
		/// EOS rect instance. </returns>

		public virtual EOSRect ImageRect {
			get {
				return mImageRect;
			}
		}

		/// <summary>
		/// Gets the execute mode.
		/// <br>
		/// Note: The Character value is unique to Eos Utility. </summary>
		/// <returns> 
		/// execute mode. </returns>

		public virtual int ExecuteMode {
			get {
				return mExecuteMode;
			}
		}

		/// <summary>
		/// EOSFocusInfoData.EOSFocusPointData. </summary>
		/// <returns> 
		/// EOSFocusInfoData.EOSFocusPointData List
		/// <li>rc - (EOSRect)Focus area<br>
		/// * Coordinates for the resolution which is noted in "coordinateSystem".<br>
		/// * Note: On a camera in which rotary calculation is performed around the center of micro adjustment posture image presentation after, a different coordinate system is used. Run the calculation considering the micro adjustment volume in normal use.</li> <li>selected - (int)Is AF point under selection?</li> <li>justFocus - (int)Is there AF confidence?</li> <li>valid - (int)State of each point</li> </returns>

		public List<EOSFocusPointData> getFocusPoint() {
			return mFocusPoint;
		}

		public class EOSFocusPointData {

			public EOSRect mRect;

			public int mValid = 0;

			public int mSelected = 0;

			public int mJustFocus = 0;


			/// <summary>
			/// Each flag is copied with no range check, so whatever the SDK reports for valid,
			/// selected and justFocus is kept as is.
			/// </summary>
			public EOSFocusPointData(EDSDK.EdsFocusPoint focusPoint) {
				mJustFocus = focusPoint.justFocus;
				mRect = EOSRect.newInstanceRect(focusPoint.rect.x, 
				                                focusPoint.rect.y, 
				                                focusPoint.rect.width, 
				                                focusPoint.rect.height);
				mSelected = focusPoint.selected;
				mValid = focusPoint.valid;
			}
		}
	}

	/// <summary>
	/// Download data for the thumbnail. </summary>

	public class EOSDownloadThumbnail {

		private EOSItem mItem;

		private Bitmap mImage;

		/// <summary>
		/// Get EOSItem instance. </summary>
		/// <returns> 
		/// EOSItem instance. </returns>

		public virtual EOSItem Item {
			get {
				return mItem;
			}
		}

		/// <summary>
		/// Get display image as an image instance.. </summary>
		/// <returns> 
		/// Image instance. </returns>

		public virtual Bitmap Image {
			get {
				return mImage;
			}
		}

		internal EOSDownloadThumbnail(EOSItem inItem, Bitmap inBitmap) {
			mItem = inItem;
			mImage = inBitmap;
		}
	}


	/// <summary>
	/// The camera Custom Functions settings
	/// <br>
	/// Note: The Character value is unique to Eos Utility. </summary>

	public class EOSCustomFunction {


		private int mId;



		private List<int> mValue;


		/// <summary>
		/// Get the Custom Functions Number.
		/// <br>
		/// <li>EOSDefine.PropertyCFn.CLEAR : 0: clear all CFn(default)</li>
		/// <li>EOSDefine.PropertyCFn.CFN1 : 1: CF1</li>
		/// <li>EOSDefine.PropertyCFn.CFNB : 2000: CFn BULB</li></summary>
		/// <returns> 
		/// <li>EOSDefine.PropertyCFn.CLEAR : 0: clear all CFn(default)</li>
		/// <li>EOSDefine.PropertyCFn.CFN1 : 1: CF1</li>
		///  <li>EOSDefine.PropertyCFn.CFNB : 2000: CFn BULB </li> </returns>

		public virtual int Id {
			get {
				return mId;
			}
		}


		/// <summary>
		/// Create a new instance. </summary>
		/// <param name="inId"> 
		/// Id
		/// <li>EOSDefine.PropertyCFn.CLEAR : 0: Clear all CFn(default)</li>
		/// <li>EOSDefine.PropertyCFn.CFN1 : 1: CF1</li>
		/// <li>EOSDefine.PropertyCFn.CFNB : 2000: CFn BULB</li></param>
		/// <param name="inValue"> 
		/// EOSCustomFunction.getValue() has the following meaning by the setting contents.
		/// <li>-// EOSCustomFunction.getValue().get(0) [Number of Custom Functions] :
		/// * If specified setting ID = "EOSDefine.PropertyCFn.CLEAR the sets the Number is meaningless.<br>
		/// * When specifying ID = "EOSDefine.PropertyCFn.CFN1", it sets the number selection function.<br>
		/// * When specifying ID = "EOSDefine.PropertyCFn.CFNB", a setting value is Meaningless. </li>
		/// <li>-// EOSCustomFunction.getValue().get(1) [Value selection function number of Custom Functions] :
		/// * If the specified ID = "EOSDefine.PropertyCFn.CLEAR" sets meaningless.<br>
		/// * If specified ID = "EOSDefine.PropertyCFn.CFN1", it sets the value selection function.<br>
		/// * When specifying ID = "EOSDefine.PropertyCFn.CFNB", specifies a value from list below.
		/// <li>	PropertyCFn.CFNB.f1SEC  : 0x00<br></li>
		/// <li>	PropertyCFn.CFNB.f2SEC  : 0x01<br></li>
		/// <li>	PropertyCFn.CFNB.f4SEC  : 0x02<br></li>
		/// <li>	PropertyCFn.CFNB.f8SEC  : 0x03<br></li>
		/// <li>	PropertyCFn.CFNB.f16SEC : 0x04<br></li>
		/// <li>	PropertyCFn.CFNB.f32SEC : 0x05<br></li>
		/// <li>	PropertyCFn.CFNB.f64SEC : 0x06<br></li>
		/// <li>	PropertyCFn.CFNB.f150SEC: 0x07<br></li>
		/// <br>

		public EOSCustomFunction() {
		}

		public static EOSCustomFunction newInstanceCFn(int inId, List<int> inValue) {
		  return new EOSCustomFunction(inId, inValue);
		}

		/// <summary>
		/// The value list is kept by reference and not copied or validated. Its meaning by index
		/// depends on the Id, as described above newInstanceCFn.
		/// </summary>
		internal EOSCustomFunction(int inId, List<int> inValue) {
			mId = inId;
			mValue = inValue;
		}


		/// <summary>
		/// Get the List of settings.
		/// </summary>
		/// <returns> 
		/// List of settings</returns> 

		public List<int> getValue() {
			return mValue;
		}
	}

	public const int EOS_TIME_ZONE_NONE = 0;


	public const int EOS_TIME_ZONE_CHATHAM = 1;
	public const int EOS_TIME_ZONE_WELLONGTON = 2;
	public const int EOS_TIME_ZONE_SOLOMON = 3;
	public const int EOS_TIME_ZONE_SYDNEY = 4;
	public const int EOS_TIME_ZONE_ADELAIDE = 5;
	public const int EOS_TIME_ZONE_TOKYO = 6;
	public const int EOS_TIME_ZONE_HONGKONG = 7;
	public const int EOS_TIME_ZONE_BANGKOK = 8;
	public const int EOS_TIME_ZONE_YANGON = 9;
	public const int EOS_TIME_ZONE_DHAKA = 10;
	public const int EOS_TIME_ZONE_KATHMANDU = 11;
	public const int EOS_TIME_ZONE_DELHI = 12;
	public const int EOS_TIME_ZONE_KARACHI = 13;
	public const int EOS_TIME_ZONE_KABUL = 14;
	public const int EOS_TIME_ZONE_DUBAI = 15;
	public const int EOS_TIME_ZONE_TEHRAN = 16;
	public const int EOS_TIME_ZONE_MOSCOW = 17;
	public const int EOS_TIME_ZONE_CAIRO = 18;
	public const int EOS_TIME_ZONE_PARIS = 19;
	public const int EOS_TIME_ZONE_LONDON = 20;
	public const int EOS_TIME_ZONE_AZORES = 21;
	public const int EOS_TIME_ZONE_FERNANDO = 22;
	public const int EOS_TIME_ZONE_SANPAOLO = 23;
	public const int EOS_TIME_ZONE_NEWFOUNDLAND = 24;
	public const int EOS_TIME_ZONE_SANTIAGO = 25;
	public const int EOS_TIME_ZONE_CARACAS = 26;
	public const int EOS_TIME_ZONE_NEWYORK = 27;
	public const int EOS_TIME_ZONE_CHICAGO = 28;
	public const int EOS_TIME_ZONE_DENVER = 29;
	public const int EOS_TIME_ZONE_LOSANGELES = 30;
	public const int EOS_TIME_ZONE_ANCHORAGE = 31;
	public const int EOS_TIME_ZONE_HONOLULU = 32;
	public const int EOS_TIME_ZONE_SAMOA = 33;
	public const int EOS_TIME_ZONE_RIYADH = 34;

	public const int EOS_MOVIE_MODE_NORMAL = 0;
	public const int EOS_MOVIE_MODE_CROP = 8;
	public const int EOS_MOVIE_MODE_ZOOM = 12;


	public const int EOS_MOVIE_ZOOM_OFF = 0;
	public const int EOS_MOVIE_ZOOM_1_3 = 1;
	public const int EOS_MOVIE_ZOOM_3_10 = 2;
	public const int EOS_MOVIE_ZOOM_1_10 = 3;


	public const int EOS_MOVIE_SIZE_1920x1080 = 0;
	public const int EOS_MOVIE_SIZE_1280x720 = 1;
	public const int EOS_MOVIE_SIZE_640x480 = 2;
	public const int EOS_MOVIE_SIZE_4096x2160 = 3;



	public const int EOS_MOVIE_FRAMERATE_2000 = 0;
	public const int EOS_MOVIE_FRAMERATE_2200 = 1;
	public const int EOS_MOVIE_FRAMERATE_2398 = 2;
	public const int EOS_MOVIE_FRAMERATE_2400 = 3;
	public const int EOS_MOVIE_FRAMERATE_2500 = 4;
	public const int EOS_MOVIE_FRAMERATE_2997 = 5;
	public const int EOS_MOVIE_FRAMERATE_5000 = 6;
	public const int EOS_MOVIE_FRAMERATE_5994 = 7;
	public const int EOS_MOVIE_FRAMERATE_10000 = 8;
	public const int EOS_MOVIE_FRAMERATE_11988 = 9;


	public const int EOS_MOVIE_TYPE_FASTSTILL = 1;
	public const int EOS_MOVIE_TYPE_NORMAL_10 = 10;
	public const int EOS_MOVIE_TYPE_NORMAL_12 = 12;
	public const int EOS_MOVIE_TYPE_NORMAL_15 = 15;


	public const int EOS_MOVIE_STRUCTURE_ALLI = 1;
	public const int EOS_MOVIE_STRUCTURE_IPP = 2;
	public const int EOS_MOVIE_STRUCTURE_IPB = 3;


	public const int EOS_MOVIE_CONTAINER_MOV = 0;
	public const int EOS_MOVIE_CONTAINER_MP4 = 1;



	/// <summary>
	/// The list of recording parameters. </summary>

	public class EOSMovieParam {


		private int mMode;
		private int mSize;
		private int mFramerate;
		private int mZoom;

		private int mStructure;
		private int mContainer;
		private int mQuality;


		/// <summary>
		/// Get Movie Parameter Mode.
		/// <li>EOS_MOVIE_MODE_NORMAL (0)</li>
		/// <li>EOS_MOVIE_MODE_CROP (8)</li>
		/// <li>EOS_MOVIE_MODE_ZOOM (12)</li> </summary>
		/// <returns> 
		/// Return the mode value. </returns>


		public virtual int Mode {
			get {
				return mMode;
			}
		}


		/// <summary>
		/// Return Movie Parameter Zoom Value.
		/// <li>EOS_MOVIE_ZOOM_OFF(0)</li>
		/// <li>EOS_MOVIE_ZOOM_1_3(1)</li>
		/// <li>EOS_MOVIE_ZOOM_3_10(2)</li>
		/// <li>EOS_MOVIE_ZOOM_1_10(3)</li> </summary>
		/// <returns> 
		/// Return the zoom value. </returns>

		public virtual int Zoom {
			get {
				return mZoom;
			}
		}


		/// <summary>
		/// Return Movie Parameter Size Value.
		/// <li>EOS_MOVIE_SIZE_1920x1080(0)</li>
		/// <li>EOS_MOVIE_SIZE_1280x720(1)</li>
		/// <li>EOS_MOVIE_SIZE_640x480(2)</li>
		/// <li>EOS_MOVIE_SIZE_4096x2160(3)<br><br>
		/// *Default size is 1920x1080</li> </summary>
		/// <returns> 
		/// The size value. </returns>

		public virtual int Size {
			get {
				return mSize;
			}
		}


		/// <summary>
		/// Return Movie Parameter Framerate Value.
		/// <li>EOS_MOVIE_FRAMERATE_2000(0)</li>
		/// <li>EOS_MOVIE_FRAMERATE_2200(1)</li>
		/// <li>EOS_MOVIE_FRAMERATE_2398(2)</li>
		/// <li>EOS_MOVIE_FRAMERATE_2400(3)</li>
		/// <li>EOS_MOVIE_FRAMERATE_2500(4)</li>
		/// <li>EOS_MOVIE_FRAMERATE_2997(5)</li>
		/// <li>EOS_MOVIE_FRAMERATE_5000(6)</li>
		/// <li>EOS_MOVIE_FRAMERATE_5994(7)</li>
		/// <li>EOS_MOVIE_FRAMERATE_10000(8)</li>
		/// <li>EOS_MOVIE_FRAMERATE_11988(9)<br><br>*Default framerate is 2997</li> </summary>
		/// <returns> 
		/// Return the framerate value. </returns>

		public virtual int Framerate {
			get {
				return mFramerate;
			}
		}

		/// <summary>
		/// Recording structure setting acquisition.
		/// * @since 2.13.100 </summary>
		/// <returns> 
		/// Return recording structure setting value. </returns>

		public virtual int Structure {
			get {
				return mStructure;
			}
		}

		/// <summary>
		/// Acquire the container format setting. 
		/// * @since 2.13.100 </summary>
		/// <returns> 
		/// Return the container format setting value. </returns>

		public virtual int Container {
			get {
				return mContainer;
			}
		}

		/// <summary>
		/// Acquire the recording quality setup. 
		/// * @since 2.13.100 </summary>
		/// <returns> 
		/// Return the recording quality setup value. </returns>

		public virtual int Quality {
			get {
				return mQuality;
			}
		}


		/// <summary>
		/// The order of fields in the packed value differs from the order of the properties.
		/// Container sits between size and framerate, so the masks must be kept paired with the
		/// right fields.
		/// </summary>
		internal EOSMovieParam(int intValue) {

			// Each field is one nibble, except mode, which takes the whole top byte. For example,
			// 0x0C123456 gives mode 12 (ZOOM), zoom 1, size 2, container 3, framerate 4, structure
			// 5 and quality 6. The shift is arithmetic, so a top byte of 0x80 or more comes out
			// negative.
			mMode = (intValue & unchecked((int)0xFF000000)) >> 24;
			mZoom = (intValue & 0x00F00000) >> 20;
			mSize = (intValue & 0x000F0000) >> 16;
			mContainer = (intValue & 0x0000F000) >> 12;
			mFramerate = (intValue & 0x00000F00) >> 8;
			mStructure = (intValue & 0x000000F0) >> 4;
			mQuality = (intValue & 0x0000000F);
		}
	}



	public const int EOS_POWERZOOM_STATUS_MASK_ENABLE       = 0x1;
	public const int EOS_POWERZOOM_STATUS_MASK_POWERMODE    = 0x2;
	public const int EOS_POWERZOOM_STATUS_MASK_DRIVING      = 0x4;
	/// <summary>
	/// This mask spans two bits (0x08 and 0x10), so it names a small field rather than a flag. It
	/// must be shifted right by 3 to read its value, not tested with checkBit.
	/// </summary>
	public const int EOS_POWERZOOM_STATUS_MASK_CURRENTAREA  = 0x18;
	public const int EOS_POWERZOOM_STATUS_MASK_FIT          = 0x20;
	public const int EOS_POWERZOOM_STATUS_MASK_BATTERY      = 0x40;
	public const int EOS_POWERZOOM_STATUS_MASK_ZOOMUNLOCK   = 0x80;
	public const int EOS_POWERZOOM_STATUS_MASK_SPEEDLIMIT   = 0x100;
	public const int EOS_POWERZOOM_STATUS_MASK_TEMPWARNING  = 0x200;
	public const int EOS_POWERZOOM_STATUS_MASK_TEMPHIGH     = 0x400;
	/// <summary>
	/// The speed occupies bits 16 to 23. Read it as (status &amp; mask) &gt;&gt; 16; for example,
	/// 0x050000 gives a speed of 5.
	/// </summary>
	public const int EOS_POWERZOOM_STATUS_MASK_CURRENTSPEED = 0xFF0000;


	public const int EOS_PASS_THROUGH_NextPhase_NoData = 0;
	public const int EOS_PASS_THROUGH_NextPhase_ReadData = 1;
	public const int EOS_PASS_THROUGH_NextPhase_WriteData = 2;


	public class EOSPassThrough {

		private int mInOperationCode;

		private int mInNumParams;

		private int mInPtpNextPhase;

		private int[] mInParams;

		private int mOutResponseCode;

		private int[] mOutParams;

		private sbyte[] mInOutReadData;

		private sbyte[] mInWriteData;

		/// <summary>
		/// Get or set the read data. </summary>

		public virtual sbyte[] InOutReadData {
			get {
				return mInOutReadData;
			}
			// The read buffer is stored by reference in both directions. The caller and the
			// command share the same array.
			set {
				mInOutReadData = value;
			}
		}


		/// <summary>
		/// Get or set the write data. </summary>

		public virtual sbyte[] InWriteData {
			get {
				return mInWriteData;
			}
			set {
				mInWriteData = value;
			}
		}







		public static EOSPassThrough newInstance() {
			return new EOSPassThrough();
		}

		/// <summary>
		/// Every field starts at zero or null, so a command created without setters goes out as
		/// operation code 0 with no data phase.
		/// </summary>
		internal EOSPassThrough() {
			mInOperationCode = 0;
			mInNumParams = 0;
			mInPtpNextPhase = 0;
			// Input and output parameters are fixed at four slots, matching setInParameter1 to 4
			// and getOutParameter1 to 4. setInNumParams does not resize these arrays and is not
			// checked against them.
			mInParams = new int[4];
			mOutResponseCode = 0;
			mOutParams = new int[4];
			mInOutReadData = null;
			mInWriteData = null;
		}

		/// <summary>
		/// Set the custom command. </summary>
		/// <param name="inOperationCode">
		/// Vendor independence operation code.
		/// <br><br>
		/// * OperationCode = (TypeCategory &lt; &lt; 12) | (DeviceType &lt; &lt; 8) | (VendorIndependencyOperationCode); <br>
		/// - Specify the TypeCategory = 0, DeviceType = 8, VendorIndependencyOperationCode = 0x24 for GET Property.<br>
		/// - Specify the TypeCategory = 1, DeviceType = 8, VendorIndependencyOperationCode = 0x25 for SET Property.<br>
		/// - Specify the TypeCategory = 0, DeviceType = 9, VendorIndependencyOperationCode = 0x32 for Get Function value Get.<br>
		/// - Specify the TypeCategory = 1, DeviceType = 9, VendorIndependencyOperationCode = 0x33 for SET Function value Get.<br><br>
		/// Set according to following examples.<br>
		/// EOSPassThrough passThrough = EOSPassThrough.newInstance();<br>
		/// passThrough.setInOperationCode(0x0824);<br>
		/// passThrough.setInNumParams(1);<br>
		/// passThrough.setInPtpNextPhase(0);<br>
		/// passThrough.setInParameter1(0x0C); </param>

		public virtual void setInOperationCode(int inOperationCode) {
			this.mInOperationCode = inOperationCode;
		}

		/// <summary>
		/// Set the number of arguments passed. </summary>
		/// <param name="inNumParams">
		/// Input parameter count. </param>

		public virtual void setInNumParams(int inNumParams) {
			this.mInNumParams = inNumParams;
		}

		/// <summary>
		/// Set the data transfer phase. </summary>
		/// <param name="inPtpNextPhase">
		/// The following One of value, Set.<br>
		/// EOS_PASS_THROUGH_NextPhase_NoData<br>
		/// EOS_PASS_THROUGH_NextPhase_ReadData<br>
		/// EOS_PASS_THROUGH_NextPhase_WriteData </param>

		public virtual void setInPtpNextPhase(int inPtpNextPhase) {
			this.mInPtpNextPhase = inPtpNextPhase;
		}

		/// <summary>
		/// Set the parameter of index 1. </summary>
		/// <param name="inParameter1">
		/// The parameter of index 1. </param>

		public virtual void setInParameter1(int inParameter1) {
			// Parameter numbers are one-based while the array is zero-based, so parameter 1 goes
			// to slot 0.
			mInParams[0] = inParameter1;
		}

		/// <summary>
		/// Set the parameter of index 2. </summary>
		/// <param name="inParameter2">
		/// The parameter of index 2. </param>

		public virtual void setInParameter2(int inParameter2) {
			mInParams[1] = inParameter2;
		}

		/// <summary>
		/// Set the parameter of index 3. </summary>
		/// <param name="inParameter3">
		/// The parameter of index 3. </param>

		public virtual void setInParameter3(int inParameter3) {
			mInParams[2] = inParameter3;
		}

		/// <summary>
		/// Set the parameter of index 4. </summary>
		/// <param name="inParameter4">
		/// The parameter of index 4. </param>

		public virtual void setInParameter4(int inParameter4) {
			mInParams[3] = inParameter4;
		}


		/// <summary>
		/// Get the response Code. </summary>
		/// <returns> 
		/// The response Code. </returns>

		public virtual int getOutResponseCode() {
			return mOutResponseCode;
		}



		public virtual int getOutParameter1() {
			return mOutParams[0];
		}



		public virtual int getOutParameter2() {
			return mOutParams[1];
		}



		public virtual int getOutParameter3() {
			return mOutParams[2];
		}



		public virtual int getOutParameter4() {
			return mOutParams[3];
		}


			/// <summary>
			/// Get the operation Code. </summary>
			/// <returns> 
			/// The operation Code. </returns>


		internal virtual int getInOperationCode() {
			return mInOperationCode;
		}

		/// <summary>
		/// Get the number of arguments. </summary>
		/// <returns> 
		/// The number of arguments. </returns>
		internal virtual int getInNumParams() {
			return mInNumParams;
		}

		/// <summary>
		/// Get the data transfer phase. </summary>
		/// <returns> 
		/// The data transfer phase. </returns>
		internal virtual int getInPtpNextPhase() {
			return mInPtpNextPhase;
		}

		/// <summary>
		/// Get the parameter of index 1. </summary>
		/// <returns> 
		/// The parameter of index 1. </returns>
		internal virtual int getInParameter1() {
			return mInParams[0];
		}

		internal virtual int getInParameter2() {
			return mInParams[1];
		}

		internal virtual int getInParameter3() {
			return mInParams[2];
		}

		internal virtual int getInParameter4() {
			return mInParams[3];
		}


		internal virtual void setOutResponseCode(int outResponseCode) {
			mOutResponseCode = outResponseCode;
		}

		internal virtual void setOutParameter1(int outParameter1) {
			mOutParams[0] = outParameter1;
		}

		internal virtual void setOutParameter2(int outParameter2) {
			mOutParams[1] = outParameter2;
		}

		internal virtual void setOutParameter3(int outParameter3) {
			mOutParams[2] = outParameter3;
		}

		internal virtual void setOutParameter4(int outParameter4) {
			mOutParams[3] = outParameter4;
		}
	}

	/// <summary>
	/// A data class for import processing. </summary>

	public class EOSImportData {

		public EOSImportData() {
		}

		/// <summary>
		/// Acquire re-size size. </summary>
		/// <returns> 
		/// Return the re-size size value. 
		/// * With unresized, 0 is returned.</returns> 


		public virtual int ResizeSize {
			get {
				return mResizeSize;
			}
		}

		/// <summary>
		/// Acquisition re-size quality. </summary>
		/// <returns> 
		/// Return the re-size quality value. 
		/// * With unresized, 0. is returned. </returns>

		public virtual int ResizeQuality {
			get {
				return mResizeQuality;
			}
		}

		private int mResizeSize;
		private int mResizeQuality;

		private List<EOSItem> mItemList;

		/// <summary>
		/// A resize size and quality of 0 stand for an unresized import. The item list is stored as
		/// given, so null stays null.
		/// </summary>
		internal EOSImportData(int resizeSize, int resizeQuality, List<EOSItem> itemList) {
			mResizeSize = resizeSize;
			mResizeQuality = resizeQuality;
			mItemList = itemList;
		}


		/// <summary>
		/// Get the entire list of imported items. </summary>
		/// <returns> 
		/// All lists of imported items. </returns>

		public List<EOSItem> getItemList() {
			return mItemList;
		}
	}

	/// <summary>
	/// A class that handles NFC data. </summary>

	public class EOSNfcData {
		public virtual int Version {
			get {
				return mVersion;
			}
			set {
				mVersion = value;
			}
		}



		public virtual String AAR {
			get {
				return mAAR;
			}
			set {
				mAAR = value;
			}
		}




		public virtual String URI {
			get {
				return mURI;
			}
			set {
				mURI = value;
			}
		}



		private int mVersion;
		private String mAAR;
		private String mURI;

		/// <summary>
		/// All three values are stored as passed, with no checks. Null strings stay null.
		/// </summary>
		internal EOSNfcData(int version, string aar, string uri) {
			mVersion = version;
			mAAR = aar;
			mURI = uri;
		}
	}

	/// <summary>
	/// Mac Address data class. <br>
	/// Note: The Character value is unique to Eos Utility. </summary>

	public class EOSMacAddressData {

		private byte[] mMacAddress = null;

		/// <summary>
		/// The strings start empty rather than null, so a part that was never formatted reads as
		/// "".
		/// </summary>
		private String mStrMacAddress = "";

		private String mStrMacAddressWft = "";

		private String mStrMacAddressEthernet = "";

		/// <summary>
		/// The parameterless form leaves all three strings empty until setMacAddress is called.
		/// </summary>
		internal EOSMacAddressData() {
		}

		internal EOSMacAddressData(byte[] data) {
			setMacAddress(data);
		}

		/// <summary>
		/// Set the mac address data. </summary>
		/// <param name="data"> 
		///           Mac address data. </param>

		public void setMacAddress(byte[] data) {
			// The array is kept by reference. Later changes to it by the caller are not reflected
			// in the formatted strings, which are built only here.
			mMacAddress = data;
	
			// The first six bytes form the primary address, formatted as upper-case hex pairs; for
			// example, bytes 0x00 0x1A 0x2B 0x3C 0x4D 0x5E give "00:1A:2B:3C:4D:5E". Shorter data
			// leaves the string empty. Null data throws at the Length check.
			if (mMacAddress.Length >= 6) {
				mStrMacAddress = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", 
				                               mMacAddress[0], 
				                               mMacAddress[1],
				                               mMacAddress[2],
				                               mMacAddress[3],
				                               mMacAddress[4],
				                               mMacAddress[5]) ;
			}
			// Any length above six is taken to mean all 18 bytes are present: bytes 6 to 11 for
			// MacAddressWft and 12 to 17 for MacAddressEthernet. A length from 7 to 17 throws
			// after the primary string is already set.
			if (mMacAddress.Length > 6) {
				mStrMacAddressWft = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", 
				                               mMacAddress[6], 
				                               mMacAddress[7],
				                               mMacAddress[8],
				                               mMacAddress[9],
				                               mMacAddress[10],
				                               mMacAddress[11]) ;
				mStrMacAddressEthernet = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", 
				                                  mMacAddress[12], 
				                                  mMacAddress[13],
				                                  mMacAddress[14],
				                                  mMacAddress[15],
				                                  mMacAddress[16],
				                                  mMacAddress[17]) ;
			}
		}

		/// <summary>
		/// An accessor to the Mac address. </summary>
		/// <returns> 
		///           Mac address. </returns>

		public String MacAddress {
			get {
				return mStrMacAddress;
			}
		}

		/// <summary>
		/// An accessor to the Mac address. </summary>
		/// <returns> 
		///           Mac address. </returns>

		public String MacAddressWft {
			get {
				return mStrMacAddressWft;
			}
		}

		/// <summary>
		/// An accessor to the Mac address. </summary>
		/// <returns> 
		///           Mac address. </returns>

		public String MacAddressEthernet {
			get {
				return mStrMacAddressEthernet;
			}
		}
	}



	/// <summary>
	/// DC camera mode change class. </summary>

	public class DCChangeCameraModeData {

		/// <summary>
		/// Returns REC or Play.
		/// <li>0: play mode</li>
		///      *1: rec mode </summary>
		/// <returns> 
		/// 0: play mode<br>
		///      * 1: rec mode </returns>

		public virtual int Mode {
			get {
				return mMode;
			}
		}

		/// <summary>
		/// Returns reason for mode switching.
		/// * 0: user
		/// * 1: other </summary>
		/// <returns> 
		/// 0: user<br>
		///      * 1: other </returns>

		public virtual int Reason {
			get {
				return mReason;
			}
		}

		private int mMode;

		private int mReason;

		/// <summary>
		/// The mode and reason are stored unchecked, so values outside 0 and 1 pass through.
		/// </summary>
		internal DCChangeCameraModeData(int mode, int reason) {
			this.mMode = mode;
			this.mReason = reason;
		}
	}


	/// <summary>
	/// GPS Tag data class. <br>
	/// Note: The Character value is unique to Eos Utility. </summary>

	public class EOSGpsTagObject {

		private int mObjectID;

		private DateTime mUtcCaptureDate;

		private String mNmeaGpsValue = null;

		internal virtual int ObjectID {
			get {
				return mObjectID;
			}
		}

		/// <returns> UTC Capture Date </returns>

		public virtual DateTime UtcCaptureDate {
			get {
				return mUtcCaptureDate;
			}
		}

		public virtual String NmeaGpsStringValue {
			get {
				return mNmeaGpsValue;
			}
			set {
				mNmeaGpsValue = value;
			}
		}



		/// <summary>
		/// The NMEA string is not set here. It stays null until assigned through
		/// NmeaGpsStringValue.
		/// </summary>
		internal EOSGpsTagObject(int inObjectID, DateTime inDate) {
			this.mObjectID = inObjectID;
			this.mUtcCaptureDate = inDate;
		}
	}



	/// <summary>
	/// A class for trans-code processing. </summary>

	public class DCTrascodeProgress {

		private int mPercent;
		private int mStatus;

		public virtual int Percent {
			get {
				return mPercent;
			}
		}
		public virtual int Status {
			get {
				return mStatus;
			}
		}


		/// <summary>
		/// The item may be replaced later through setTranscodeItem, so getTranscodeItem can return
		/// a different item than the one the progress was created with.
		/// </summary>
		internal DCTrascodeProgress(EOSItem inItem, int inPercent, int inStatus) {

			mTranscodeItem = inItem;
			mPercent = inPercent;
			mStatus = inStatus;
		}

		internal virtual void setTranscodeItem(EOSItem inItem) {
			mTranscodeItem = inItem;
		}


		private EOSItem mTranscodeItem;

		public virtual EOSItem getTranscodeItem() {
			return mTranscodeItem;
		}
	}


public const int EOS_TRANSCODE_STATE_NORMAL = 1;
public const int EOS_TRANSCODE_STATE_CANCE = 2;
public const int EOS_TRANSCODE_STATE_ERROR = 3;

	public const int EOS_BLE_PAIRING_REQUEST_NONE = 0;
	public const int EOS_BLE_PAIRING_REQUEST_OK = 1;

	/// <summary>
	/// A class for processing data such as Bluetooth® radio wave pairing request.<br>
	/// * @since 2.13.51 </summary>

	public class EOSBlePairingRequest {

		private int mReason;
		private long mAddress;


			/// <summary>
			/// Get the BLE address. </summary>
			/// <returns> 
			/// BLE address. </returns>


		public virtual long Address {
			get {
				return mAddress;
			}
		}

		/// <summary>
		/// Get the reason. </summary>
		/// <returns> 
		/// reason. </returns>

		public virtual int Reason {
			get {
				return mReason;
			}
		}

		/// <summary>
		/// The address is held as a long and passed through unchanged; no byte order is applied
		/// here.
		/// </summary>
		internal EOSBlePairingRequest(int reason, long address) {
			mReason = reason;
			mAddress = address;
		}
	}

	/// <summary>
	/// Resolution data class. <br>
	/// Note: The Character value is unique to Eos Utility. </summary>

	public class EOSAbailableImageData {


		private int mImageQuality;

		private EOSSize mImageSize;


		public virtual int ImageQuality {
			get {
				return mImageQuality;
			}
		}

		/// <returns> Image Size </returns>

		public virtual EOSSize ImageSize {
			get {
				return mImageSize;
			}
		}


		/// <summary>
		/// The width and height are wrapped in a new EOSSize; the quality value is kept as passed.
		/// </summary>
		internal EOSAbailableImageData(int inImageQuality, int inWidth, int inHeight) {
			mImageQuality = inImageQuality;
			mImageSize = EOSSize.newInstanceSize(inWidth, inHeight);
		}
	}



	/// <summary>
	/// The test is true only when every bit of the mask is set, not when any one of them is. A
	/// multi-bit mask such as 0x18 needs both bits, and a mask of 0 is always true.
	/// </summary>
	internal static Boolean checkBit(int data, int bit) {
		return ((data & bit) == bit);
	}
}
}
