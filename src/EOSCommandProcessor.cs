/*
 * Runs commands either in level order on one background thread or synchronously on the caller's
 * thread. postCommand and postCommandIfAbsent insert into mQueue, lower levels first, and set
 * processorResetEvent when the queue stops being empty; Run, on the thread started by execute,
 * takes the head and waits on the event when it finds none. mQueue's monitor guards the queue and
 * this instance's monitor guards mCurrentCommand, which EOSCommand.execute sets around each run;
 * tryCancelCommand takes them in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
namespace com.selnevel.eos
{
	/// <summary>
	/// Process command processor
	/// </summary>
	internal class EOSCommandProcessor
	{

		/// <summary>Level of live view frame requests, below every other command's.</summary>
		public const int EOS_COMMAND_OBTAIN_LIVEVIEW = 4;

		public static EOSCommandProcessor getInstance()
		{
			return sInstance;
		}

		public virtual EOSCommand CurrentCommand
		{
			get
			{
				lock (this)
				{
					return mCurrentCommand;
				}
			}
			set
			{
				lock (this)
				{
					mCurrentCommand = value;
				}
			}
		}

		private EOSCommand mCurrentCommand;
		private List<EOSCommand> mQueue = new List<EOSCommand>();
		private bool mIsActivate;
		private Thread mProcessor;
        /// <summary>
        /// Starts signalled, so Run's first WaitOne returns at once; a Set with no waiter stays
        /// pending for the next wait.
        /// </summary>
        private AutoResetEvent processorResetEvent = new AutoResetEvent(true);

		private EOSCommandProcessor()
		{
		}

		/// <summary>
		/// Starts a thread only when none exists; after terminate sets mProcessor to null, a new
		/// call starts a fresh one.
		/// </summary>
		public virtual void  execute()
		{
			if (mProcessor == null)
			{
				mIsActivate = true;
				mProcessor = new Thread(new System.Threading.ThreadStart(Run));
				mProcessor.Start();
			}
		}

		/// <summary>
		/// Clears mIsActivate first so Run's loop ends, and pulses the monitor so callers waiting
		/// in sendCommand or sendCancelCommand recheck mCurrentCommand.
		/// </summary>
		public virtual void  terminate()
		{
			mIsActivate = false;
			lock (this)
			{
				Monitor.PulseAll(this);
				mCurrentCommand = null;
			}
			if (mProcessor != null)
			{
				mProcessor.Abort();
				mProcessor.Join();
				mProcessor = null;
			}
			// The abort can end Run before it discards the queue, so it is discarded here, and a
			// later execute does not run an earlier session's commands.
			lock (mQueue)
			{
				mQueue.Clear();
			}
		}

		/// <summary>
		/// A null list empties the queue without asking any command. Otherwise the running command
		/// is asked first if its ID is listed; queued commands with a listed ID are asked when that
		/// failed or inParam is null, and each is removed only when its tryCancel returns true,
		/// which the base EOSCommand never does.
		/// </summary>
		public void tryCancelCommand(List<EOSCommand.EOS_CommandID> inCommandList, System.Object inParam)
		{
			//Camera パラメータが挙げられていたら、コマンド内を探す
			bool isComplete = false;
			Monitor.Enter(mQueue);
			try
			{
				if (inCommandList != null)
				{
					lock (this)
					{
						if (mCurrentCommand != null)
						{
							foreach (EOSCommand.EOS_CommandID id in inCommandList)
							{
								if (mCurrentCommand.mCommandID == id)
								{
									isComplete = mCurrentCommand.tryCancel(inParam);
									break;
								}
							}
						}
					}
					if (!isComplete || (inParam == null))
					{
						//キャンセルが完了しない時、または、Camera パラメータが指定されて無い場合
						//キューイングしているものから探す
						
						foreach(EOSCommand command in mQueue.ToArray())
						{
							foreach(EOSCommand.EOS_CommandID id in inCommandList)
							{
								if (command.mCommandID == id)
								{
									isComplete = command.tryCancel(inParam);
									if (isComplete)
									{
										mQueue.Remove(command);
									}
									break;
								}
							}

						}
					}
				}
				else
				{
					mQueue.Clear();
				}
			}
			finally
			{
				Monitor.Exit(mQueue);
			}
		}

		/// <summary>
		/// Only the first queued SetPropertyCommand is compared: with queued property IDs A then B,
		/// a new command for B returns false, since the loop stops at A.
		/// </summary>
		public virtual bool isSamePropertyID(EOSCommand inCommand)
		{
			bool ret = false;
			if (inCommand.mCommandID == EOSCommand.EOS_CommandID.SetPropertyCommand)
			{
				lock (mQueue)
				{
					foreach (EOSCommand command in mQueue)
					{
						if (command.mCommandID == inCommand.mCommandID)
						{
							if (((EOSSetPropertyCommand)command).PropertyID == ((EOSSetPropertyCommand)inCommand).PropertyID) ret = true;
							break;
						}
					}
				}
			}
			return ret;
		}

		public void  removeCommand(EOSCommand.EOS_CommandID inCommandSet)
		{
			removeCommand(inCommandSet, 0);
		}

		/// <summary>
		/// A positive inMaxQueueSize keeps that many matching commands, earliest first, and removes
		/// the rest; zero or less removes every match, so with a limit of 2 and queue X, X, Y, X
		/// only the last X goes. A busy queue lock returns false at once with nothing removed.
		/// </summary>
		public bool removeCommand(EOSCommand.EOS_CommandID inCommandSet, int inMaxQueueSize)
		{
			if (Monitor.TryEnter(mQueue))
			{
				try
				{
					if (0 < inMaxQueueSize)
					{
						long cnt = 0;
						for (int i = 0; i < mQueue.Count; i++)
						{
							EOSCommand item = mQueue[i];
							if (item.mCommandID == inCommandSet)
							{
								cnt++;
								if (inMaxQueueSize < cnt)
								{
									mQueue.Remove(item);
									i--;
								}
							}
						}
					}
					else
					{
						for (int i = 0; i < mQueue.Count; i++)
						{
							EOSCommand item = mQueue[i];
							if (item.mCommandID == inCommandSet)
							{
								mQueue.Remove(item);
								i--;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(mQueue);
				}
			}
			else
				return false;
			return true;
		}


		public bool removeCommandAll()
		{
			if (Monitor.TryEnter(mQueue))
			{
				try
				{
					mQueue.Clear();
				}
				finally
				{
					Monitor.Exit(mQueue);
				}
			}
			else
				return false;
			return true;
		}


		/// <summary>
		/// Skips the command if any queued one has the same ID; the running one is not checked.
		/// Otherwise it goes before the first command of strictly greater level, so levels 1, 2, 2,
		/// 4 plus a new 2 puts it at index 3; a very-low-priority flag or a level of -1 appends it.
		/// </summary>
		public virtual void  postCommandIfAbsent(EOSCommand inCommand, bool isOperationQueuePriorityVeryLow)
		{
			bool isAbsent = true;
			bool isInserted = false;
			
			Monitor.Enter(mQueue);
			try
			{
				bool isEmpty = (mQueue.Count == 0);
				
				foreach(EOSCommand command in mQueue)
				{
					if (command.mCommandID == inCommand.mCommandID)
					{
						isAbsent = false;
						break;
					}
				}
				if (isAbsent)
				{
					if (isOperationQueuePriorityVeryLow == false)
					{
						int lvl = inCommand.getLevel();
						if (lvl != -1)
						{
							int cnt = mQueue.Count;
							for (int i = 0; i < cnt; i++)
							{
								EOSCommand cmp = mQueue[i];
								if (cmp.getLevel() > lvl)
								{
									inCommand.IsConcurrent = true;
									mQueue.Insert(i, inCommand);
									isInserted = true;
									break;
								}
							}
						}
					}
					if (isInserted == false)
					{
						inCommand.IsConcurrent = true;
						mQueue.Add(inCommand);
					}
				}
				// Signals only on the empty-to-non-empty change, since Run waits only after
				// finding the queue empty.
				if (isEmpty && mQueue.Count != 0)
				{
                    processorResetEvent.Set();
				}
			}
			finally
			{
				Monitor.Exit(mQueue);
			}
		}


		private EOSCommand takeCommand()
		{
			EOSCommand cmd = null;
			Monitor.Enter(mQueue);
			try
			{
				if (mQueue.Count != 0)
				{
					cmd = mQueue[0];
					mQueue.RemoveAt(0);
				}
			}
			finally
			{
				Monitor.Exit(mQueue);
			}
			return cmd;
		}

		/// <summary>
		/// Holds this instance's monitor while waiting and running, so synchronous sends run one at
		/// a time; IsConcurrent false makes execute call the completion handler before the error is
		/// returned.
		/// </summary>
		public virtual EOSError sendCommand(EOSCommand inCommand)
		{
			Monitor.Enter(this);
			try
			{
				// This waits until no command is running, 10 ms (100000 ticks) at a time; the
				// processor lock is released during each wait, since the running command takes
				// it to clear CurrentCommand.
				while (mCurrentCommand != null)
				{
					Monitor.Wait(this, new TimeSpan(100000)); //0.01;
					// On the main thread, each 10 ms wait is followed by EdsGetPtpCameraEvent for
					// the command's camera.
					if (EOSCore.isMainthread())
					{
						if (inCommand is EOSCameraCommand)
						{
							if (((EOSCameraCommand)inCommand).Camera != null)
								EDSDK.EdsGetPtpCameraEvent(((EOSCameraCommand)inCommand).Camera.getCameraRef(), 0xc197);
						}
					}
				}
				inCommand.IsConcurrent = false;
				inCommand.execute();
			}
			finally
			{
				Monitor.Exit(this);
				if (EOSCore.isMainthread())
				{
					Thread.Sleep(new TimeSpan(100000));
				}
			}
			return inCommand.getError();
		}


		/// <summary>
		/// Executes the command without first waiting for the current one. A non-concurrent command
		/// then waits in 10 ms steps until no command is current or the current one has
		/// WaitUntilDone set; off the main thread that wait ends after 2 seconds, and the whole
		/// attempt, including execute, repeats after a 100 ms sleep.
		/// </summary>
		public virtual EOSError sendCancelCommand(EOSCommand inCommand)
		{
			bool isContinue = false;
			bool isWaitUntilDone = false;
			do{
				Monitor.TryEnter(this, ref isContinue);
				if (isContinue)
				{
					try
					{
						inCommand.execute();
						if (!inCommand.Concurrent)
						{
							long start = DateTimeOffset.Now.ToUnixTimeMilliseconds();
							while ((mCurrentCommand != null) && isContinue && !isWaitUntilDone)
							{
								if (mCurrentCommand.WaitUntilDone)
								{
									isWaitUntilDone = true;
									break;
								}
								Monitor.Wait(this, new TimeSpan(100000)); //0.01;
								if (EOSCore.isMainthread())
								{
									if (inCommand.mCommandID == EOSCommand.EOS_CommandID.CameraCommand)
									{
										if (((EOSCameraCommand)inCommand).Camera != null)
											EDSDK.EdsGetPtpCameraEvent(((EOSCameraCommand)inCommand).Camera.getCameraRef(), 0xc197);
									}
								}
								else
								{
									// Whole seconds by integer division, so 1999 ms gives 1 and
									// the timeout starts at 2000 ms.
									long elapsedSeconds = (DateTimeOffset.Now.ToUnixTimeMilliseconds() - start) / 1000;
									if (2 <= elapsedSeconds)
									{
										isContinue = false;
									}
								}
							}
						}
					}
					finally
					{
						Monitor.Exit(this);
						if (!isContinue)
						{
							Thread.Sleep(new TimeSpan(1000000));
						}
					}
				}
				else
				{
					Thread.Sleep(new TimeSpan(100000));
				}
			}
			while (isContinue == false && isWaitUntilDone == false);
			return inCommand.getError();
		}

		/// <summary>
		/// Orders by level as postCommandIfAbsent does, but drops the command only when
		/// isSamePropertyID finds a queued SetPropertyCommand with the same property ID.
		/// </summary>
		public virtual void postCommand(EOSCommand inCommand)
		{
			bool isInserted = false;
			if (isSamePropertyID(inCommand))
			{
				return;
			}
			Monitor.Enter(mQueue);
			try
			{
				bool isEmpty = (mQueue.Count == 0);
				inCommand.IsConcurrent = true;
				int lvl = inCommand.getLevel();
				if (lvl != -1)
				{
					int cnt = mQueue.Count;
					for (int i = 0; i < cnt; i++)
					{
						EOSCommand cmp = mQueue[i];
						if (cmp.getLevel() > lvl)
						{
							mQueue.Insert(i, inCommand);
							isInserted = true;
							break;
						}
					}
				}
				if (isInserted == false)
					mQueue.Add(inCommand);
				if (isEmpty && mQueue.Count != 0)
				{
                    processorResetEvent.Set();
				}
			}
			finally
			{
				Monitor.Exit(mQueue);
			}
		}



		/// <summary>
		/// Posted commands are marked concurrent, so execute here passes false to notifyCompletion
		/// and the handler goes through enqueuePostMessage.
		/// </summary>
		public virtual void  Run()
		{
			while (mIsActivate == true)
			{
				EOSCommand cmd = takeCommand();
				if (cmd != null)
				{
					cmd.execute();
				}
				else
				{
                    processorResetEvent.WaitOne();
				}
			}
			mQueue.Clear();
		}

		private static EOSCommandProcessor sInstance = new EOSCommandProcessor();
	}
}
