/*
 * Stops an item's transcode on the camera and records any SDK failure in mError instead of
 * throwing.
 */
using System;

namespace com.selnevel.eos
{

	internal class EOSStopTranscodeCommand : EOSCameraCommand
	{
		private EOSItem mItem;

		public EOSStopTranscodeCommand(EOSCamera inCamera, EOSItem inItem) : base(inCamera)
		{
			mItem = inItem;
		}

		public override void executeCommand()
		{
			try
			{
				int err = EDSDK.EdsStopTranscode(mCamera.getCameraRef(), mItem.getDirectoryItemRef());
				EOSException.throwIfSDKError_(err);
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
