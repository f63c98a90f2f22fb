/*
 * Writes one camera property by converting the caller's boxed value into the SDK data type chosen
 * by mDataType, then calling EdsSetPropertyData. Integers are unboxed, dates are copied field by
 * field into an EdsTime, and points are copied into an EdsPoint. Types that map to Unknown never
 * reach the SDK.
 */
namespace com.selnevel.eos
{

	internal class EOSSetPropertyCommand : EOSCameraCommand
	{
		protected internal int mPropertyID;
		protected internal int mParam;
		protected internal EOSProperty.EOSDataType mDataType;
		protected internal object mData;

		public virtual int PropertyID
		{
			get { return mPropertyID; }
		}


		public EOSSetPropertyCommand(EOSCamera inCamera, int inPropertyID, EOSProperty.EOSDataType inDataType, object inData) : base(inCamera,EOSCommand.EOS_CommandID.SetPropertyCommand)
		{
			mPropertyID = inPropertyID;
			mDataType = inDataType;
			mData = inData;
			// The param argument of EdsSetPropertyData is always 0 for this command.
			mParam = 0;
		}

		public override void executeCommand()
		{
			try
			{
				int err = EDSDK.EDS_ERR_OK;
				EDSDK.EdsDataType dataType = EDSDK.EdsDataType.Unknown;
				object propertyData = null;
				switch (mDataType)
				{

					case EOSProperty.EOSDataType.EOS_DATA_TYPE_UINT32:
						dataType = EDSDK.EdsDataType.UInt32;
						// mData must be a boxed int. A boxed uint or long throws
						// InvalidCastException, which is caught as UNKNOWNERROR.
						propertyData = (int)mData;
						break;

					case EOSProperty.EOSDataType.EOS_DATA_TYPE_DATE:
						dataType = EDSDK.EdsDataType.Time;
						// Only whole milliseconds are copied, and the DateTimeKind is not passed
						// on.
						System.DateTime dt = (System.DateTime)mData;
						EDSDK.EdsTime time = new EDSDK.EdsTime();
						time.Year = dt.Year;
						time.Month = dt.Month;
						time.Day = dt.Day;
						time.Hour = dt.Hour;
						time.Minute = dt.Minute;
						time.Second = dt.Second;
						time.Milliseconds = dt.Millisecond;
						propertyData = time;
						break;

					case EOSProperty.EOSDataType.EOS_DATA_TYPE_POINT:
						dataType = EDSDK.EdsDataType.Point;
						// mData must be a boxed EOSData.EOSPoint; only X and Y are copied.
						EOSData.EOSPoint pt = (EOSData.EOSPoint)mData;
						EDSDK.EdsPoint point;
						point.x = pt.X;
						point.y = pt.Y;
						propertyData = point;
						break;

					case EOSProperty.EOSDataType.EOS_DATA_TYPE_CUSTOM_FUNCTION:
						dataType = EDSDK.EdsDataType.UInt32_Array;
						// propertyData stays null for this type, so the native call gets the array
						// type with no data.
						break;

					case EOSProperty.EOSDataType.EOS_DATA_TYPE_NFC_APPLIINFO:
						dataType = EDSDK.EdsDataType.Unknown;
						break;

					default:
						dataType = EDSDK.EdsDataType.Unknown;
						propertyData = mData;
						break;
				}

				// Any type mapped to Unknown, including the default case, skips the native call
				// and ends without recording an error.
				if (dataType != EDSDK.EdsDataType.Unknown)
				{
					err = EDSDK.EdsSetPropertyData(mCamera.getCameraRef(), mPropertyID, dataType, mParam, propertyData);
					EOSException.throwIfSDKError_(err);
				}
			}
			catch (EOSException eex)
			{
				mError = eex.Error;
			}
			catch (System.Exception)
			{
				mError = EOSError.UNKNOWNERROR;
			}
		}
	}
}
