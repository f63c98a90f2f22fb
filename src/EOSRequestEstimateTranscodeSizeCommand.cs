/*
 * Asks the camera how large a transcoded copy of an item would be and keeps the answer in
 * EstimateSize. Failures are stored in mError rather than thrown.
 */
using System;

namespace com.selnevel.eos
{

	internal class EOSRequestEstimateTranscodeSizeCommand : EOSCameraCommand
	{
		private EOSItem mItem;
		private long mEstimateSize;

		public virtual long EstimateSize
		{
			get { return mEstimateSize; }
		}

		public EOSRequestEstimateTranscodeSizeCommand(EOSCamera inCamera, EOSItem inItem) : base(inCamera)
		{
			mItem = inItem;
			// EstimateSize stays 0 if the command fails.
			mEstimateSize = 0;
		}

		public override void executeCommand()
		{
			EDSDK.ObjectContainer objectContainer = new EDSDK.ObjectContainer();
			try
			{
				int err = EDSDK.EdsGetEstimateTranscodeSize(mCamera.getCameraRef(), (int)mItem.getDirectoryItemRef(), objectContainer);
				EOSException.throwIfSDKError_(err);

				// The unboxing cast succeeds only if the container holds a boxed long; anything
				// else throws and is recorded as UNKNOWNERROR.
				mEstimateSize = (long) objectContainer.Object;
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
	}
}
