/*
 * Sends one numbered block of raw bytes to the camera through EdsSetWftData. The array's own
 * length is passed as the size.
 */
using System;

namespace com.selnevel.eos
{
	class EOSSetWftDataCommand : EOSCameraCommand
	{
		private byte[] mWftData;
		private int mNumber;

		public EOSSetWftDataCommand(EOSCamera inCamera, int inNum, byte[] inWftData) : base(inCamera){
			mNumber = inNum;
			mWftData = inWftData;
		}

		/// <summary>
		/// Returns the array held by the command, not a copy.
		/// </summary>
		public byte[] WftData
		{
			get { return mWftData; }
		}


		public override void executeCommand()
		{

			try
			{
				// A null mWftData makes .Length throw, which is recorded as UNKNOWNERROR.
				int err = EDSDK.EdsSetWftData(mCamera.getCameraRef(), mNumber, mWftData.Length, mWftData);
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
