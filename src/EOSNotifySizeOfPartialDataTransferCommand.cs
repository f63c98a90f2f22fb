/*
 * Reports an import total and a downloaded amount, both as longs, to
 * EDSDK.EdsNotifySizeOfPartialDataTransfer. The command replaces the base execute with its own
 * NotifyRunnable, which execute either runs inline or hands to a pool thread. That runnable clears
 * mError, calls executeCommand, then signals completion.
 */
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
			// The runnable is created before the sizes are stored. This is harmless, because it
			// only keeps a reference to this command and reads nothing until Run.
			createTask();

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
			catch (Exception)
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
		private void createTask()
		{
			mTask = new NotifyRunnable(this);
		}
		internal class NotifyRunnable : IThreadRunnable
		{
			private void setCommand(EOSNotifySizeOfPartialDataTransferCommand inCommand)
			{
				this.mCommand = inCommand;
			}
			private EOSNotifySizeOfPartialDataTransferCommand mCommand;
			public EOSNotifySizeOfPartialDataTransferCommand Command
			{
				get
				{
					return mCommand;
				}
			}
			public NotifyRunnable(EOSNotifySizeOfPartialDataTransferCommand inCommand)
			{
				setCommand(inCommand);
			}
			public virtual void Run()
			{
				// Resetting mError to NOERR before each run means only an error raised by this run
				// is reported.
				Command.mError = EOSError.NOERR;
				Command.executeCommand();
				// notifyCompletion gets true on the inline path and false when the task was sent
				// to a pool thread.
				Command.notifyCompletion(!Command.Concurrent);
			}
		}
	}
}
