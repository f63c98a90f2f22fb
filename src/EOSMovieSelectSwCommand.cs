/*
 * Sends one of two fixed camera commands through EDSDK.EdsSendCommand, picked by the stored
 * parameter, and keeps any failure in mError so that nothing escapes executeCommand.
 */
using System;

namespace com.selnevel.eos
{
	//Inner class MovieSelectSwCommand
	internal class EOSMovieSelectSwCommand : EOSCameraCommand
	{
		private int mParameter;

		public EOSMovieSelectSwCommand(EOSCamera inCamera, int inParameter) : base(inCamera)
		{
			mParameter = inParameter;
		}

		public override void executeCommand()
		{
			try
			{
				int err = EDSDK.EDS_ERR_OK;

				// Zero selects code 264, and every other value, negative ones included, selects
				// 263.
				if (mParameter == 0)
				{
					err = EDSDK.EdsSendCommand(mCamera.getCameraRef(), 264, 0);
				}
				else
				{
					err = EDSDK.EdsSendCommand(mCamera.getCameraRef(), 263, 0);
				}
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
