/*
 * Passes an expected import count for the command's camera to
 * EDSDK.EdsNotifyEstimateNumberOfImport when the command runs. An EOSException sets mError to its
 * error, and any other exception sets it to UNKNOWNERROR.
 */
using System;

namespace com.selnevel.eos
{
	//Inner class NotifyEstimateNumberOfImportCommand
	internal class EOSNotifyEstimateNumberOfImportCommand : EOSCameraCommand
	{
		private int mImportNum;

		public EOSNotifyEstimateNumberOfImportCommand(EOSCamera inCamera, int inImportNum) : base(inCamera)
		{
			mImportNum = inImportNum;
		}

		public override void executeCommand()
		{
			try
			{
				int err = EDSDK.EdsNotifyEstimateNumberOfImport(mCamera.getCameraRef(), mImportNum);
				EOSException.throwIfSDKError_(err);
			}
			catch (EOSException e)
			{
				mError = e.Error;
			}
			catch (Exception)
			{
				mError = EOSError.UNKNOWNERROR;
			}
		}
	}
}
