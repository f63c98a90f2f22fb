/*
 * Sends one drive-lens request with the caller's parameter to the camera through EdsSendCommand.
 */
using System;

namespace com.selnevel.eos {

	internal class EOSDriveLensCommand : EOSCameraCommand {

		private int mParameter;

		public EOSDriveLensCommand( EOSCamera inCamera , int inParameter ) : base(inCamera) {
            mParameter = inParameter;
		}
		
		/// <summary>
		/// In command processing dispatching
		/// </summary>
		public override void executeCommand() {
			try{
				// A non-zero SDK result ends up in mError; any other exception becomes the unknown
				// error.
				int err = EDSDK.EdsSendCommand(mCamera.getCameraRef(), 259, mParameter);
				//Error checking
				EOSException.throwIfSDKError_(err);
			}catch( EOSException e ){
				mError = e.Error;
			}catch( System.Exception) {
				mError = EOSError.UNKNOWNERROR;
			}
		}
	}

}
