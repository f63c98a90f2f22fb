/*
 * Sends a BLE request to the camera as a queued command. SDK errors and other exceptions are
 * recorded in mError instead of being thrown.
 */
using System;

namespace com.selnevel.eos
{

	internal class EOSRequestBLECommand : EOSCameraCommand
	{
		private int mRequest;

		public EOSRequestBLECommand(EOSCamera inCamera, int inRequest) : base(inCamera)
		{
			mRequest = inRequest;
		}

		public override void executeCommand()
		{
			try
			{
				// Only the pairing request reaches the SDK. Any other request value leaves err at
				// OK, so the command succeeds without doing anything.
				int err = EDSDK.EDS_ERR_OK;
				// BLE Pairing
				if(mRequest == EOSCamera.EOS_REQUEST_BLE_PAIRING)
				{
					err = EDSDK.EdsRequestBLE(mCamera.getCameraRef(),mRequest,0,null);
				}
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
