using System;

namespace com.selnevel.eos {

internal class EOSDrivePowerZoomCommand : EOSCameraCommand{

	/// <summary>
	/// Power zoom parameter
	/// </summary>
	private int mParameter;

	public EOSDrivePowerZoomCommand( EOSCamera inCamera , int inParameter ) : base(inCamera) {
        mParameter = inParameter;
	}

	/// <summary>
	/// In command processing dispatching
	/// </summary>
	public override void executeCommand() {
		try{
			// 269 is sent as the SDK command id with the power zoom parameter unchanged.
			int err = EDSDK.EdsSendCommand(mCamera.getCameraRef(), 269, mParameter);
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
