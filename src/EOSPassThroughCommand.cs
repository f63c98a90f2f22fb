/*
 * Sends a caller-supplied EOSPassThrough value to the camera through EDSDK.EdsSendCommandEx under
 * the fixed command code 4096. Errors land in mError rather than propagating out of
 * executeCommand.
 */
using System;

namespace com.selnevel.eos
{
	//Inner class PassThroughCommand
	internal class EOSPassThroughCommand : EOSCameraCommand
	{
		private EOSData.EOSPassThrough mPassThrough;

		public EOSPassThroughCommand(EOSCamera inCamera, EOSData.EOSPassThrough inOutValue) : base(inCamera)
		{
			mPassThrough = inOutValue;
		}

		public override void executeCommand()
		{
			try
			{
				int err = EDSDK.EdsSendCommandEx(mCamera.getCameraRef(), 4096, mPassThrough);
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
