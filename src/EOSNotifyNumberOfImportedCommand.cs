/*
 * Reports a count of imported items to EDSDK.EdsNotifyNumberOfImported for the command's camera,
 * passing the stored number unchanged. Errors are caught and kept in mError instead of being
 * thrown.
 */
using System;

namespace com.selnevel.eos
{

	//Inner class NotifyNumberOfImportedCommand
	internal class EOSNotifyNumberOfImportedCommand : EOSCameraCommand
	{
		private int mImportedNum;

		public EOSNotifyNumberOfImportedCommand(EOSCamera inCamera, int inImportedNum) : base(inCamera)
		{
			mImportedNum = inImportedNum;
		}

		public override void executeCommand()
		{
			try
			{
				int err = EDSDK.EdsNotifyNumberOfImported(mCamera.getCameraRef(), mImportedNum);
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
