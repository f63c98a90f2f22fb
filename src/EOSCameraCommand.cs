using System.Threading.Tasks;

namespace com.selnevel.eos
{
	/// <summary>Processing command class which performs the camera. 
	/// <para>It has an EOSCamera instance.
	/// </para></summary>
	public class EOSCameraCommand : EOSCommand
	{
		/// <summary>Camera instance</summary>
		protected internal EOSCamera mCamera;

		/// <summary>Get camera instance(EOSCamera).</summary>
		public virtual EOSCamera Camera
		{
			get
			{
				return mCamera;
			}

		}

		/// <summary>Acquired if command can be run simultaneously with other commands. </summary>
		/// <returns>true if it can be executed simultaneously.</returns>	
		public override bool Concurrent
		{
			get
			{
				return mIsConcurrent;
			}

		}

		/// <summary>Generating the camera processing instance</summary>
		/// <param name="inCamera">EOSCamera Instance</param>
		public EOSCameraCommand(EOSCamera inCamera) : base(EOS_CommandID.CameraCommand)
		{

			mCamera = inCamera;
		}

		/// <summary>Generating the camera processing instance</summary>
		/// <param name="inCamera">EOSCamera Instance</param>
		/// <param name="inCommandSet">Command ID</param>
		public EOSCameraCommand(EOSCamera inCamera, EOS_CommandID inCommandSet) : base(inCommandSet)
		{

			mCamera = inCamera;
		}

		/// <summary>Notification of the command completion. 
		/// Notifies the command completion to the EOSCamera, 
		/// and calls the command completion Event Handler. </summary> 
		/// <param name="inWaitUntilDone">true if performing the completion handler synchronously, false if asynchronously	</param>
		public override void  notifyCompletion(bool inWaitUntilDone)
		{
			base.notifyCompletion(inWaitUntilDone);
			if (inWaitUntilDone)
			{
                // On the synchronous path the camera is told of a failed command on the calling
                // thread, after the completion handler has already run in the base call.
                if (0 != mError.ErrorID)
                {
                    if (mCamera != null)
                        mCamera.notifyCommandError(mError, this);
                }
			}
			else
			{
                if (0 != mError.ErrorID)
                {
                    if (mCamera != null)
                    {
                        // On the asynchronous path the camera's error notification goes to a pool
                        // thread, so it may run after this method returns and in any order
                        // relative to other commands.
                        Task.Run
                            (() =>
                            {
                                mCamera.notifyCommandError(mError, this);
                            }
                            );
                    }
                }
			}
		}
	}
}
