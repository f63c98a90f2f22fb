/*
 * Sends one numbered camera command through the SDK and stores any failure as an EOSError instead
 * of throwing.
 */
namespace com.selnevel.eos
{
	internal class EOSSendCameraCommand : EOSCameraCommand
	{
		protected internal int mCameraCommand;

		public EOSSendCameraCommand(EOSCamera inCamera, int inCameraCommand) : base(inCamera)
		{
			mCameraCommand = inCameraCommand;
		}

		public override void executeCommand()
		{
			try
			{
				// The command parameter is always 0.
				int err = EDSDK.EdsSendCommand(mCamera.getCameraRef(), mCameraCommand, 0);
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
