using System;

namespace com.selnevel.eos {

	internal class EOSEvfAFCommand : EOSCameraCommand {

		/// <summary>
		/// AF operation mode
		/// </summary>
		private int mParameter;

		/// <param name="inParameter"> AF method </param>
		public EOSEvfAFCommand( EOSCamera inCamera , int inParameter ) : base(inCamera) {
            mParameter = inParameter;
		}

		/// <summary>
		/// In command processing dispatching
		/// </summary>
		public override void executeCommand() {
			try{
				// 258 is sent as the SDK command id with the AF parameter unchanged.
				int err = EDSDK.EdsSendCommand(mCamera.getCameraRef(), 258, mParameter);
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
