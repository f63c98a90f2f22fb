using System;
using System.Threading;
using EOSLiveViewState = com.selnevel.eos.EOSData.EOSLiveViewState;

namespace com.selnevel.eos
{
	/* Implementation of live view management
	 *
	 * usage:
	 * - Use the getInstance() method to get the instance.
	 * - Use the execute() method to start execution. The execute() method must be executed only once.
	 * - Finally, use the terminate() method to terminate execution. After executing the terminate() method,
	 *   the instance is no longer available.
	 * - Use the startLiveView() method to start LiveView. To do so, the LiveView conditions of the camera
	 *   must have been met. (To meet the conditions, use the
	 *   EOSLiveViewState.getLiveViewMode() method and the EOSLiveViewState.DeviceValue property.)
	 * - Use the stopLiveView() method to end LiveView.
	 * - To retrieve LiveView images, you are required to write an EOSEventListener delegate and
	 *   register it with EOSEventBroadcaster.addEventListener(). LiveView images will then be included
	 *   in the EOSEvent argument of the listener and notified with event
	 *   EOSEvent.EventID.EOS_EVENT_LIVE_VIEW_UPDATE.
	 * - If LiveView conditions (or the camera condition) are changed for some reason, the conditionUpdate()
	 *   method must be called. The live view conditions changed could be EOSLiveViewState.getLiveViewMode()
	 *   and EOSLiveViewState.DeviceValue.
	 */
	class EOSLiveViewManager
	{
		private static EOSLiveViewManager sInstance = new EOSLiveViewManager();
		private int mLiveViewRun = 0;
		/// <summary>
		/// Starts signaled, so the worker's first wait returns at once instead of blocking before
		/// any start or stop request.
		/// </summary>
		private AutoResetEvent processorResetEvent = new AutoResetEvent(true);
		private int mTransactionID = 1024 * 256 * 1024;
		private int mLiveViewMode;
		private Thread mProcessor;

		/* Get the EOSLiveViewManager object instance
		* parameter:
		*   None
		*
		* return value:
		*   EOSLiveViewManager object instance
		*/
		public static EOSLiveViewManager getInstance()
		{
			return sInstance;
		}

		private EOSLiveViewManager() // private so it can only happen from the static singleton instance
		{
			mLiveViewMode = EOSData.EOS_LIVEVIEW_MODE_NORMAL;
		}

		/* Start the LiveView thread
		* parameter:
		*   None
		*
		* return value:
		*   None
		*
		* exception:
		*   None
		*/
		public virtual void execute()
		{
			if (mProcessor == null)
			{
				// A terminate before left the state at termination, which would end the new
				// worker at once.
				mLiveViewRun = EOSLiveViewState.EOS_LVRUN_STOPPED;
				mProcessor = new Thread(Run);
				mProcessor.Start();
			}
		}

		/* End the LiveView thread
		* parameter:
		*   None
		*
		* return value:
		*   None
		*
		* exception:
		*   None
		*/
		public virtual void terminate()
		{
			if (mProcessor != null)
			{
				lock (this)
				{
					// Set under the lock and pulsed so the loop condition sees termination on its
					// next check; Abort then breaks any wait that would not return by itself.
					mLiveViewRun = EOSLiveViewState.EOS_LVRUN_TERMINATION;
					System.Threading.Monitor.Pulse(this);
				}
				mProcessor.Abort();
				// Join before clearing the field so a later execute() cannot start a second worker
				// while the old one is still unwinding.
				mProcessor.Join();
				mProcessor = null;
			}
		}

		/* Start LiveView
		* parameter:
		*   None
		*
		* return value:
		*   None
		*
		* exception:
		*   None
		*/
		public virtual void startLiveView()
		{
			lock (this)
			{
				// Setting the event wakes a worker blocked in an untimed wait on the stopped or
				// mode-2 path.
				mLiveViewRun = EOSLiveViewState.EOS_LVRUN_RUNNING;
				processorResetEvent.Set();
			}
		}

		/* Stop LiveView
		* parameter:
		*   None
		*
		* return value:
		*   None
		*
		* exception:
		*   None
		*/
		public virtual void stopLiveView()
		{
			lock (this)
			{
				mLiveViewRun = EOSLiveViewState.EOS_LVRUN_STOPPED;
				// Queued frame downloads are dropped so no preview frame is fetched after stop.
				// The event is reset, so the worker blocks on its next wait.
				EOSCommandProcessor.getInstance().removeCommand(EOSCommand.EOS_CommandID.DownloadEvfCommand);
				processorResetEvent.Reset();
			}
		}

		/* Perform when the LiveView status of the camera changes
		* parameter:
		*   None
		*
		* return value:
		*   None
		*
		* exception:
		*   None
		*/
		public virtual void conditionUpdate()
		{
			lock (this)
			{
				EOSCamera connectedCamera = EOSCore.getInstance().getConnectedCamera();
				if (connectedCamera != null)
				{
					// The mode is cached here and read by the worker under the same lock. Without
					// a connected camera the previous mode is kept.
					mLiveViewMode = connectedCamera.getLiveViewState().getLiveViewMode();
				}
				// Pending downloads were posted under the old condition, so they are discarded
				// before the worker resumes. While running, the event is set so a worker blocked in
				// mode 2 goes on with the new mode; it is never reset here, which could take back
				// the wake-up of a startLiveView just before, before the worker saw it.
				EOSCommandProcessor.getInstance().removeCommand(EOSCommand.EOS_CommandID.DownloadEvfCommand);
				if (mLiveViewRun == EOSLiveViewState.EOS_LVRUN_RUNNING)
				{
					processorResetEvent.Set();
				}
			}
		}

		/* Run the LiveView thread
		* parameter:
		*   None
		*
		* return value:
		*   None
		*
		* exception:
		*	None.
		*/
		public virtual void Run()
		{
			// Each pass copies the run state and mode under the lock and then waits outside it, so
			// callers of start, stop and update are never blocked by a wait.
			do
			{
				int liveViewRun, liveViewMode;
				lock (this)
				{
					liveViewRun = mLiveViewRun;
					liveViewMode = mLiveViewMode;
				}

				if (liveViewRun == EOSLiveViewState.EOS_LVRUN_RUNNING)
				{
					EOSCamera connectedCamera = EOSCore.getInstance().getConnectedCamera();
					if (connectedCamera != null)
					{
						// Mode 1 waits up to 1000 ms between frame requests, other non-2 modes 10
						// ms, and mode 2 requests no frames at all. A signaled event cuts any of
						// these waits short.
						if (liveViewMode != EOSData.EOS_LIVEVIEW_MODE_SUSPEND)
						{
							if (liveViewMode == EOSData.EOS_LIVEVIEW_MODE_ECO)
							{
								processorResetEvent.WaitOne(1000);
							}
							else
							{
								processorResetEvent.WaitOne(10);
							}

							EOSDownloadEvfCommand downloadEvfCommand = new EOSDownloadEvfCommand(connectedCamera, this);
							if (downloadEvfCommand != null)
							{
								downloadEvfCommand.setLevel(EOSCommandProcessor.EOS_COMMAND_OBTAIN_LIVEVIEW);
								// Posted only if no download is already queued, so a slow camera
								// never builds up a backlog of frame requests.
								EOSCommandProcessor.getInstance().postCommandIfAbsent(downloadEvfCommand, downloadEvfCommand.getLevel() == EOSCommandProcessor.EOS_COMMAND_OBTAIN_LIVEVIEW);
							}
						}
						else
						{
							if (mLiveViewMode == EOSData.EOS_LIVEVIEW_MODE_SUSPEND)
							{
								processorResetEvent.WaitOne();
							}
						}
					}
				}
				else
				{
					if (mLiveViewRun == EOSLiveViewState.EOS_LVRUN_STOPPED)
					{
						processorResetEvent.WaitOne();
					}
				}

				// Extra pause on every pass, so a signaled event can never turn the loop into a
				// busy spin.
				processorResetEvent.WaitOne(20);
			} while (LiveViewRun != EOSLiveViewState.EOS_LVRUN_TERMINATION);
		}

		private int LiveViewRun
		{
			get
			{
				lock (this)
				{
					return mLiveViewRun;
				}
			}
		}

		//Inner class DownloadEvfCommand	
		internal class EOSDownloadEvfCommand : EOSCameraCommand
		{
			private EOSLiveViewManager mLvManager;

			public EOSDownloadEvfCommand(EOSCamera inCamera, EOSLiveViewManager inLvManager) : base(inCamera, EOS_CommandID.DownloadEvfCommand)
			{
				mLvManager = inLvManager;
			}

			/// <summary>
			/// Runs on the command processor's thread. A frame that is not ready yet is recorded as
			/// an error rather than retried here. A request that runs once live view is stopped asks
			/// the camera for nothing.
			/// </summary>
			public override void executeCommand()
			{
				int err = 0;
				try
				{
					if (mCamera.getCameraRef() != IntPtr.Zero && mLvManager.LiveViewRun == EOSLiveViewState.EOS_LVRUN_RUNNING)
					{
						EOSData.EOSLiveViewData liveViewData;
						err = EOSDownload.DownloadLiveViewData(mCamera.getCameraRef(), out liveViewData);

						EOSException.throwIf_(err == EDSDK.EDS_ERR_OBJECT_NOTREADY, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_CAMERA, EDSDK.EDS_ERR_OBJECT_NOTREADY));
						if (err == EDSDK.EDS_ERR_OK)
						{
							// The frame is handed to the UI thread, and the listeners run there.
							// It is disposed only after the event has fired, so listeners must
							// copy anything they keep.
							EOSCore.getInstance().getUiSyncContext().Post(delegate (object state)
							{
								EOSEvent e = new EOSEvent(EOSEvent.EventID.EOS_EVENT_LIVE_VIEW_UPDATE, liveViewData);
								EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, EOSCore.getInstance().getConnectedCamera(), e);
								liveViewData.Dispose();
							}, null);
						}
					}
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
		}
	}
}
