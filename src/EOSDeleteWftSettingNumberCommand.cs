/*
 * Deletes the camera's WFT setting with the given type and number through the SDK, and stores any
 * failure in mError rather than throwing it out of executeCommand.
 */
namespace com.selnevel.eos {
	/// <summary>
	/// Command class. </summary>
	/// <seealso cref=" com.selnevel.eos.EOSCameraCommand "/>
	/// <seealso cref=" com.selnevel.eos.EOSCamera "/>

	internal class EOSDeleteWftSettingNumberCommand : EOSCameraCommand {
		private int mType;
		private int mNumber;

		public EOSDeleteWftSettingNumberCommand(EOSCamera inCamera, int inType, int inNum): base(inCamera) {
			mType = inType;
			mNumber = inNum;
		}

		public override void  executeCommand() {
			try {
				int err = EDSDK.EdsDeleteWftSettingNumber(mCamera.getCameraRef(), this.mType, this.mNumber);
                EOSException.throwIfSDKError_(err);
			} catch (EOSException e) {
				mError = e.Error;
			} catch (System.Exception) {
				mError = EOSError.UNKNOWNERROR;
			}
		}
	}
}
