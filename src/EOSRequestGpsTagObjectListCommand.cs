/*
 * Fetches the camera's GPS-tagged objects between two times. Each SDK record is converted into an
 * EOSData.EOSGpsTagObject, and the results are read back through getArray.
 */
using System;
using System.Collections.Generic;

namespace com.selnevel.eos
{
	internal class EOSRequestGpsTagObjectListCommand : EOSCameraCommand
	{
		private System.DateTime mStartDate;
		private System.DateTime mEndDate;
		private List<EOSData.EOSGpsTagObject> mGpsTagObjects;
		

		public EOSRequestGpsTagObjectListCommand(EOSCamera inCamera, System.DateTime inStartDate, System.DateTime inEndDate) : base(inCamera)
		{
			mStartDate = inStartDate;
			mEndDate = inEndDate;
			// The list is created once here, so running the command again appends to earlier
			// results rather than replacing them.
			mGpsTagObjects = new List<EOSData.EOSGpsTagObject>();
		}

		public override void executeCommand()
		{
			try
			{
				EDSDK.ObjectContainer objectContainer = new EDSDK.ObjectContainer();
				int err = EDSDK.EdsGetGpsTagObjectList(mCamera.getCameraRef(), mStartDate, mEndDate, objectContainer);
				EOSException.throwIfSDKError_(err);

				List<EDSDK.GpsTagObject> gpsTagObjectList = (List<EDSDK.GpsTagObject>) objectContainer.Object;

				// A null list from the SDK is not an error; the command succeeds with an empty
				// result.
				if (gpsTagObjectList != null)
				{
					foreach (EDSDK.GpsTagObject gpsTag in gpsTagObjectList)
					{
						mGpsTagObjects.Add(new EOSData.EOSGpsTagObject(gpsTag.mObjectHandle, gpsTag.mUTCTime));
					}
				}
			}
			catch (EOSException ex)
			{
				mError = ex.Error;
			}
			catch (Exception)
			{
				mError = EOSError.UNKNOWNERROR;
			}
				
		}

		/// <summary>
		/// Returns the command's own list, not a copy, so callers see and can change the stored
		/// results.
		/// </summary>
		public List<EOSData.EOSGpsTagObject> getArray()
		{
			return mGpsTagObjects;
		}
	}
}
