using System;

namespace com.selnevel.eos
{
	//Inner class NotifySizeOfPartialDataTransferCommand
	internal class EOSNotifySizeOfPartialDataTransferCommand : EOSCameraCommand
	{
		private long mImportSize;
		private long mDownloadedSize;

		public EOSNotifySizeOfPartialDataTransferCommand(EOSCamera inCamera, long inImportSize, long inDownloadedSize) : base(inCamera)
		{
			// The task must exist before execute() can be called, so it is created first.
			InitBlock();

			mImportSize = inImportSize;
			mDownloadedSize = inDownloadedSize;
		}

		public override void executeCommand()
		{
			try
			{
				int err = EDSDK.EdsNotifySizeOfPartialDataTransfer(mCamera.getCameraRef(), mImportSize, mDownloadedSize);
				EOSException.throwIfSDKError_(err);
			}
			catch (EOSException e)
			{
				mError = e.Error;
			}
			catch (Exception e)
			{
				mError = EOSError.UNKNOWNERROR;
			}
		}

		/// <summary>
		/// The non-concurrent path runs the task synchronously on the calling thread; a concurrent
		/// one runs it on a pool thread.
		/// </summary>
		override public void execute()
		{
			if (Concurrent)
			{
				System.Threading.Tasks.Task.Run(() => mTask.Run());
			}
			else
			{
				mTask.Run();
			}
		}
		protected internal IThreadRunnable mTask;
		private void InitBlock()
		{
			mTask = new AnonymousClassRunnable1(this);
		}
		internal class AnonymousClassRunnable1 : IThreadRunnable
		{
			private void InitBlock(EOSNotifySizeOfPartialDataTransferCommand enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private EOSNotifySizeOfPartialDataTransferCommand enclosingInstance;
			public EOSNotifySizeOfPartialDataTransferCommand Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
			}
			public AnonymousClassRunnable1(EOSNotifySizeOfPartialDataTransferCommand enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			/// <summary>
			/// The error is cleared before each run, so a stale error never outlives a retry.
			/// Completion is reported as synchronous exactly when the command is not concurrent.
			/// </summary>
			public virtual void Run()
			{
				Enclosing_Instance.mError = EOSError.NOERR;
				Enclosing_Instance.executeCommand();
				Enclosing_Instance.notifyCompletion(!Enclosing_Instance.Concurrent);
			}
		}
	}
}
