/*
 * Sends the press-shutter-button command to the camera with the caller's parameter passed through
 * unchecked. The error of any EOSException, or UNKNOWNERROR for other exceptions, is left in
 * mError.
 */
using System;

namespace com.selnevel.eos
{
	//Inner class PressingShutterButtonCommand
	internal class EOSPressingShutterButtonCommand : EOSCameraCommand
	{
		private int mParameter;

		public EOSPressingShutterButtonCommand(EOSCamera inCamera, int inParameter) : base(inCamera)
		{
			mParameter = inParameter;
		}

		public override void executeCommand()
		{
			try
			{
				int err = EDSDK.EdsSendCommand(mCamera.getCameraRef(), EDSDK.EdsCameraCommand_PressShutterButton, mParameter);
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
