/*
 * Runs the camera's disconnect as a command, storing an EOSException's error, or UNKNOWNERROR for
 * any other exception, in mError.
 */
using System;

namespace com.selnevel.eos
{
	internal class EOSDisConnectCameraCommand : EOSCameraCommand {
		public EOSDisConnectCameraCommand(EOSCamera inCamera)  : base(inCamera) {}

		public override void executeCommand()  {
			try {
				mCamera.disconnect();
			} catch (EOSException e) {
				mError = e.Error;
			} catch(Exception) {
				mError = EOSError.UNKNOWNERROR;
			}
		}
	}
}
