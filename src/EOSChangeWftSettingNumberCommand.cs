/*
 * Switches the camera to the wireless configuration numbered mNumber through
 * EdsChangeWftSettingNumber; an SDK error code becomes an EOSException whose error is kept in
 * mError, and any other exception is recorded as EOSError.UNKNOWNERROR.
 */
using System;

namespace com.selnevel.eos
{
	/// <summary>Sets a property for transfer.</summary>
	internal class EOSChangeWftSettingNumberCommand : EOSCameraCommand {

		private int mNumber;

		/// <summary>Constructor</summary>
		/// <param name="inCamera">EOSCamera instance</param>
		/// <param name="inNum">WiFi configuration's number</param>
		public EOSChangeWftSettingNumberCommand (EOSCamera inCamera, int inNum) : base (inCamera){

			mNumber = inNum;
		}

		/// <summary>Run command.</summary>
		public override void executeCommand()
		{
			try
			{
				int err = EDSDK.EdsChangeWftSettingNumber (mCamera.getCameraRef (), mNumber);
				EOSException.throwIfSDKError_ (err);
			}
			catch (EOSException eose) {
				mError = eose.Error;
			}
			catch (Exception) {
				mError = EOSError.UNKNOWNERROR;
			}
			return;
		}
	}
}
