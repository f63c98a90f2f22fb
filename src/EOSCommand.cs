using System;
using System.Linq;

namespace com.selnevel.eos
{
	/// <summary>
	/// Process command class
	/// </summary>
	public class EOSCommand
	{
		/// <summary>Command priority</summary>
		protected internal int mLevel;

		/// <summary>Command return code. </summary>
		protected internal EOSError mError;

		/// <summary>Command completion Event Handler. </summary>
		protected internal System.Action<EOSCommand> mCompletion;

		/// <summary>Command can be run simultaneously or not</summary>
		protected internal bool mIsConcurrent;

		/// <summary>Whether command will be fully executed. </summary>
		protected internal bool mWaitUntilDone;

		/// <summary>Command execution end </summary>
		protected internal bool mIsDone;

		/// <summary>Command ID</summary>
		protected internal EOS_CommandID mCommandID;

		private IThreadRunnable mRunnable;

		/// <summary>Set priority of the commands.</summary>
		/// <param name="inLevel">priority</param>
		public virtual void  setLevel(int inLevel)
		{
			mLevel = inLevel;
		}

		/// <summary>Obtain command priority. </summary>
		/// <returns>Priority</returns>	
		public virtual int  getLevel()
		{
			return mLevel;
		}

		/// <summary>Get command execution error code</summary>
		/// <returns>Error</returns>
		public virtual EOSError  getError()
		{
			return mError;
		}

		/// <summary>Set command completion Event Handler</summary>
		/// <param name="inCommandCompletion">EOSCommand completion callback</param>
		public virtual void setCompletion(System.Action<EOSCommand> inCommandCompletion)
		{
			mCompletion = inCommandCompletion;
		}

		/// <summary>Get command completion Event Handler</summary>
		/// <returns>EOSCommand Completion Callback</returns>
		public virtual System.Action<EOSCommand> getCompletion()
		{
			return mCompletion;
		}

		/// <summary>Set whether command commands can be run simultaneously or not </summary>
		/// <param name="value"> true: Simultaneously, false: not</param>
		public virtual bool IsConcurrent
		{
			set
			{

				mIsConcurrent = value;
			}

		}

		/// <summary>Acquire whether command commands can be run simultaneously or not </summary>
		/// <returns> true: Simultaneously, false: not</returns>
		public virtual bool Concurrent
		{
			get
			{

				return mIsConcurrent;
			}

		}

		/// <summary>Get or set whether command will be fully executed or not. </summary>
		/// <param name="value">true: Executes until the command completes</param>
		public virtual bool WaitUntilDone
		{
			get
			{
				lock (this)
				{
					return mWaitUntilDone;
				}
			}
			set
			{
				lock (this)
				{

					mWaitUntilDone = value;
				}
			}

		}

		/// <summary>Get command ID. </summary>
		/// <returns>EOS_CommandID</returns>
		public EOS_CommandID CommandID
		{
			get
			{
				return mCommandID;
			}

		}


		/// <summary>Generating the process command instance</summary>	
		/// <param name="inCommandSet">Command ID</param>	
		public EOSCommand(EOS_CommandID inCommandSet)
		{

			mCommandID = inCommandSet;
			// A level of -1 means no priority, so the queue appends the command at the end instead
			// of inserting it by level.
			mLevel = -1;
			mError = EOSError.NOERR;
			mCompletion = null;
			// Commands start as concurrent; sendCommand clears this flag so that completion is
			// delivered synchronously.
			mIsConcurrent = true;
			mWaitUntilDone = false;
			mIsDone = false;
			mRunnable = null;
		}

		/// <summary>Generating the process command instance</summary>	
		/// <param name="inRunnable">Interface Process </param>	
		public EOSCommand(IThreadRunnable inRunnable) : this(EOS_CommandID.Command)
		{

			// Commands wrapping a runnable get level 2, so when posted they go ahead of any queued
			// command with a higher level.
			mLevel = (int)EOS_CommandLevel.Normal;
			mRunnable = inRunnable;
		}

		/// <summary>Attempt to cancel the command processing. </summary>
		/// <param name="inParam">User-Defined parameters</param>
		/// <returns>Reserved for Possible Future Expansion.</returns>
		public virtual bool tryCancel(System.Object inParam)
		{
			return false;
		}

		/// <summary>Cancellation Processing. </summary>
		/// <remarks>For developers, it is effective if you need cancel processing as its own.</remarks>
		public virtual void  cancel()
		{
		}

		/// <summary>Check the Cancellation Status</summary>
		/// <returns>Reserved for Possible Future Expansion.</returns>
		public virtual bool isCancel()
		{
			return false;
		}


		/// <summary>Notification of the command completion. 
		/// Notifies the command completion to the EOSCamera, 
		/// and calls the command completion Event Handler. </summary> 
		/// <param name="isSync">
		/// true  if the command completion Event Handler execution, and performed notifying synchronously and EOSCamera asynchronous processing.
		/// false if executing the command completion Event Handler, and performed notifying asynchronous and EOSCamera.
		/// </param>
		/// <remarks>You should not normally call from applications.</remarks>
		public virtual void notifyCompletion(bool isSync)
		{
			if (isSync)
			{
				if (mCompletion != null) mCompletion(this);
			}
			else
			{
				if (mCompletion != null)
				{
					enqueuePostMessage();
				}
			}
		}

		/// <summary>Run command </summary>
		/// <remarks>You should not normally call from applications.</remarks>
		public virtual void  execute()
		{
			// The error is reset first so a command that is run again does not report an earlier
			// failure.
			mError = EOSError.NOERR;
			// CurrentCommand is set before the work and cleared afterwards; sendCommand and
			// sendCancelCommand poll it to wait until the processor is idle.
			EOSCommandProcessor.getInstance().CurrentCommand = this;
			if (!isCancel())
				executeCommand();
			EOSCommandProcessor.getInstance().CurrentCommand = null;
			// A concurrent (queued) command notifies asynchronously, while a non-concurrent one
			// sent directly runs its handler on the calling thread.
			notifyCompletion(!Concurrent);
		}

		/// <summary> Provide a method for posting command messages on EOSCamera. 
		/// <para>Call the command completion Event Handler in this method.
		/// </para></summary>
		/// <remarks>You should not normally call from applications.</remarks>
		public virtual void  enqueuePostMessage()
		{
			// When WaitUntilDone is set the handler is not called here at all, so in that case the
			// caller has to deliver completion itself.
			if (!WaitUntilDone)
			{
				mCompletion(this);
			}
		}

		/// <summary>Run command</summary> 
		/// <remarks>You should not normally call from applications.</remarks>
		public virtual void  executeCommand()
		{
			if (mRunnable != null)
				mRunnable.Run();
		}

		/// <summary>Command priority for setLevel: a lower level runs first.</summary>
		public enum EOS_CommandLevel
		{
            /// <summary/>
			Important = 1,
            /// <summary/>
			Normal = 2,
		};

		/// <summary>Command ID
		/// <para>Some IDs are defined as per camera.
		/// </para></summary>
		public enum EOS_CommandID
		{
            /// <summary/>
            Command, 
            /// <summary/>
			CameraCommand, 
            /// <summary/>
			SetPropertyCommand, 
            /// <summary/>
			DownloadEvfCommand, 
            /// <summary/>
			DownloadImageCommand, 
            /// <summary/>
			DownloadThumbCommand, 
            /// <summary/>
			DownloadResizeImageCommand, 
            /// <summary/>
			DownloadPreviewCommand, 
            /// <summary/>
			DownloadMpfImageCommand, 
            /// <summary/>
			DownloadPartialMovieCommand, 
            /// <summary/>
			CommandALL
		};
	}
}
