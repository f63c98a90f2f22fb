/*
 * Forwards a reason code to EDSDK.EdsNotifyFinish for the command's camera. Failures end up in
 * mError, and exceptions other than EOSException are reported as UNKNOWNERROR.
 */
using System;

namespace com.selnevel.eos
{
	// Inner class NotifyFinishCommand
	internal class EOSNotifyFinishCommand : EOSCameraCommand
	{
		private int mReason;

		public EOSNotifyFinishCommand(EOSCamera inCamera, int inReason) : base(inCamera)
		{
			mReason = inReason;
		}

		public override void executeCommand()
		{
			try
			{
				int err = EDSDK.EdsNotifyFinish(mCamera.getCameraRef(), mReason);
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
