/*
 * Sends a touch autofocus position to the camera as X and Y values, recording any SDK failure in
 * mError.
 */
using System;

namespace com.selnevel.eos
{

	internal class EOSTouchAFPositionCommand : EOSCameraCommand
	{
		private int mPosX;
		private int mPosY;

		public EOSTouchAFPositionCommand(EOSCamera inCamera, int inPosX, int inPosY) : base(inCamera)
		{
			mPosX = inPosX;
			mPosY = inPosY;
		}

		public override void executeCommand()
		{
			try
			{
				int err = EDSDK.EdsSetFramePoint(mCamera.getCameraRef(), mPosX, mPosY);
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
