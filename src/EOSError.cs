using System;

namespace com.selnevel.eos {

// Error definition
public class EOSError {
	//No error
	public const int EOS_ERR_OK							= 0x00000000;

	// Common error
	public const int EOS_ERR_INVALID_PARAMETER			= 0x10000001;//Invalid parameters
	/// <summary>
	/// Codes of the form 0x1000xxxx are defined by this library; the small codes further down are
	/// values returned by the camera SDK.
	/// </summary>
	public const int EOS_ERR_MEM_ALLOC_FAILED			= 0x10000010;//Memory secured
	public const int EOS_ERR_BADSEQUENCE				= 0x10000011;//Sequence ordering error
	public const int EOS_ERR_UNKNOWN					= 0x100000FF;//Unknown error

	// SDK command shooting behavior error
	public const int EOS_ERR_NO_INITIALIZED_SDK			= 0x10000101;//SDK initialization for no
	public const int EOS_ERR_CAMERA_CONNECTION			= 0x10000102;//Camera connection ends without
	public const int EOS_ERR_INVALID_CAMERA_PARAMETER	= 0x10000103;//Camera is not correct parameter
	public const int EOS_ERR_NOTSUPPORT_CAMERA_CONNECTION	= 0x10000104;//Camera is not supported connection

    public const int EOS_ERR_OPERATED_DISCONNECT_CAMERA = 0x10000201; // Operates in disconnected camera

	// Original error
	public const int EOS_ERR_INIT_DATABASE_NOT_EXSIST_TARGET	= 0x10000202;//You specify the camera or file is not present
	public const int EOS_ERR_INVALID_ITEM_PARAMETER				= 0x10000203;//Not the right parameters
	public const int EOS_ERR_DOWNLOADING_SAME_ITEM				= 0x10000204;//Downloading
	/// <summary>
	/// Download commands also map file-not-found and raw code 40 onto this value.
	/// </summary>
	public const int EOS_ERR_DOWNLOAD_FAILED_AT_MOBILE_STRAGE_FULL		= 0x10000205;//Download of the media vacuum
	public const int EOS_ERR_DOWNLOAD_USER_CANCELED				= 0x10000206;//Stop the device download
	public const int EOS_ERR_COMMAND_CANCELED					= 0x10000207;//Cancellation of the interrupt process in a multi-command
    public const int EOS_ERR_RESIZE_OTHER_CAMERA_ITEM           = 0x10000208; //Finished acquiring another camera sized item
    public const int EOS_ERR_RESIZE_TO_SMALL_ITEM               = 0x10000209;//Did not request a thumbnail to the small resizing item
    public const int EOS_ERR_RATING_OTHER_CAMERA_ITEM           = 0x1000020A; //Item to be changed to rating is another camera
	public const int EOS_ERR_REQEST_DOWNLOAD_NOT_CR2_ITEM		= 0x1000020B; //Issued a download request of items other than CR2
    public const int EOS_ERR_DELETE_REQEST_DELETED_ITEM         = 0x1000020C; //Issue a request for removal of a deleted item
    public const int EOS_ERR_DOWNLOAD_REQEST_NOTSUPPORT_ITEM    = 0x1000020D; //Requests a getter event of attribute of non-image download target items
    public const int EOS_ERR_REQEST_ALREADY_AF_ON               = 0x1000020E; //Issue a request for AF ON 2 times in a row
    public const int EOS_ERR_RESIZE_REQUEST_SUSPENDED           = 0x1000020F; //Downloading of resizing had recommended suspended

	// Error database
	public const int EOS_ERR_OPERATED_NOT_EXIST_TARGET		= 0x10000301;//You specify the camera is not registered to the DB

	// Camera error
	public const int EOS_ERR_INTERBAL_ERROR = 0x00000002;
	public const int EOS_ERR_OPERATION_CANCELLED = 0x00000005;
	public const int EOS_ERR_NOT_SUPPORTED = 0x00000007;
	public const int EOS_ERR_DEVICE_NOT_FOUND = 0x00000080;
	public const int EOS_ERR_DEVICE_BUSY = 0x00000081;
	public const int EOS_ERR_DEVICE_EMERGENCY = 0x00000083;
	public const int EOS_ERR_DEVICE_DISK_ERROR = 0x00000088;
	public const int EOS_ERR_DEVICE_NOT_RELEASED = 0x0000008D;
	public const int EOS_ERR_TAKE_PICTURE_AF_NG = 0x00008D01;
	public const int EOS_ERR_TAKE_PICTURE_RESERVED = 0x00008D02;
	public const int EOS_ERR_TAKE_PICTURE_MIRROR_UP_NG = 0x00008D03;
	public const int EOS_ERR_TAKE_PICTURE_SENSOR_CLEANING_NG = 0x00008D04;
	public const int EOS_ERR_TAKE_PICTURE_SILENCE_NG = 0x00008D05;
	public const int EOS_ERR_TAKE_PICTURE_NO_CARD_NG = 0x00008D06;
	public const int EOS_ERR_TAKE_PICTURE_CARD_NG = 0x00008D07;
	public const int EOS_ERR_TAKE_PICTURE_CARD_PROTECT_NG = 0x00008D08;
	public const int EOS_ERR_TAKE_PICTURE_MOVIE_CROP_NG = 0x00008D09;
	public const int EOS_ERR_TAKE_PICTURE_STOROBO_CHARGE_NG = 0x00008D0A;
	public const int EOS_ERR_FILE_PERMISSION_ERROR = 0x00000029;
	public const int EOS_ERR_PROPERTIES_UNAVAILABLE = 0x00000050;
	public const int EOS_ERR_PROPERTIES_MISMATCH = 0x00000051;
	public const int EOS_ERR_INVALID_LENGTH = 0x00000064;
	public const int EOS_ERR_FILE_IO_ERROR = 0x00000020;
	public const int EOS_ERR_FILE_NOT_FOUND = 0x00000022;
	public const int EOS_ERR_FILE_DISK_FULL_ERROR = 0x0000002A;
	public const int EOS_ERR_FILE_FORMAT_UNRECOGNIZED = 0x0000002C;
	public const int EOS_ERR_LOW_BATTERY = 0x0000A101;
	public const int EOS_ERR_OBJECT_NOTREADY = 0x0000A102;
	public const int EOS_ERR_CANNOT_MAKE_OBJECT = 0x0000A104;
	/// <summary>
	/// The thumbnail command treats this code as retryable rather than a final failure.
	/// </summary>
	public const int EOS_ERR_MEMORYSTATUS_NOTREADY = 0x0000A106;
	public const int EOS_ERR_INVALID_POINTER = 0x00000062;
	public const int EOS_ERR_INVALID_FN_POINTER = 0x00000065;

	public enum ErrorType {
		EOS_ERR_TYPE_SDK,
		EOS_ERR_TYPE_CAMERA,
		EOS_ERR_TYPE_INTERNAL,
	}

	/// <summary>
	/// Shared instances: callers compare or return them, so they must never be changed.
	/// </summary>
	internal static readonly EOSError NOERR  = new EOSError();

	internal static readonly EOSError PARAMERROR   = new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_PARAMETER);

	internal static readonly EOSError MEMORYERROR	 = new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_MEM_ALLOC_FAILED);

	internal static readonly EOSError SEQUENCEERROR= new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_BADSEQUENCE);
	
	internal static readonly EOSError NOTCONNECTEDERROR= new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_OPERATED_DISCONNECT_CAMERA);

	internal static readonly EOSError UNKNOWNERROR = new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_UNKNOWN);
	/// <summary>
	/// This pairs the SDK type with the camera-range code 0x7 rather than a 0x1000xxxx code.
	/// </summary>
	internal static readonly EOSError NOTSUPPORTED = new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_NOT_SUPPORTED);

	private ErrorType mErrorType;
	private int mErrorID;

	/// <returns>  Any error code </returns>
	public virtual int ErrorID {
		get {
			return mErrorID;
		}
	}

	/// <summary>
	/// Set as successful without error
	/// </summary>
	internal EOSError() {
		mErrorType = EOSError.ErrorType.EOS_ERR_TYPE_SDK;
        mErrorID   = EOSError.EOS_ERR_OK;
	}
	
	/// <summary>
	/// Error type as an argument, initializes a class to the error number
	/// </summary>
	/// <param name="inErrorType"> Error type </param>
	/// <param name="inErrorID"> Error Code </param>
	internal EOSError( ErrorType inErrorType, int inErrorID ) {
		mErrorType = inErrorType;
		mErrorID = inErrorID;
	}
	
	/// <summary>
	/// It returns the type of error.
	/// </summary>
	/// <returns> Type of error </returns>
	public virtual ErrorType getErrorType() {
		return mErrorType;
	}
}

}
