/*
 * Sends a status command with one integer parameter to the camera. Any SDK failure is stored in
 * mError rather than thrown.
 */
namespace com.selnevel.eos
{
	internal class EOSSendStatusCommand : EOSCameraCommand
	{
		protected internal int mStatusCommand;
		protected internal int mInParam;

		public EOSSendStatusCommand(EOSCamera inCamera, int inStatusCommand, int inParam) : base(inCamera)
		{
			mStatusCommand = inStatusCommand;
			mInParam = inParam;
		}

		public override void executeCommand()
		{
			try
			{
				int err = EDSDK.EdsSendStatusCommand(mCamera.getCameraRef(), mStatusCommand, mInParam);
				EOSException.throwIfSDKError_(err);
			}
			catch (EOSException ex)
			{
				mError = ex.Error;
			}
			catch (System.Exception)
			{
				mError = EOSError.UNKNOWNERROR;
			}
		}
	}
}
