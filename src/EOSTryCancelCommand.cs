/*
 * Asks the command processor to cancel queued commands with the listed IDs for an item; instances
 * are built through the nested Builder. The builder's ExceSync flag fixes concurrency at
 * construction, so a synchronous build is not concurrent. execute skips the usual bookkeeping: it
 * runs the cancel and then notifies completion. The empty IsConcurrent setter ignores later
 * changes.
 */
using System.Collections.Generic;

namespace com.selnevel.eos
{

	public class EOSTryCancelCommand : EOSCameraCommand
	{
		private EOSItem mItem;
		private List<EOSCommand.EOS_CommandID> mCommandList;
		protected internal IThreadRunnable mTask;


		/// <summary>
		/// Private, so Builder.build is the only way to create one.
		/// </summary>
		private EOSTryCancelCommand(Builder builder) : base(builder.Camera)
		{
			mItem = builder.Item;
			mCommandList = builder.CommandList;
			// The builder flag defaults to false, so the command runs concurrently unless
			// setExecSync(true) was called.
			mIsConcurrent = !builder.ExceSync;
		}

		public override void executeCommand()
		{
			try
			{
				EOSCommandProcessor.getInstance().tryCancelCommand(mCommandList, mItem);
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

		/// <summary>
		/// Runs the cancel and its completion without the base class's CurrentCommand bookkeeping,
		/// so it does not wait behind, or stand in for, the command it cancels.
		/// </summary>
		public override void execute()
		{
			mError = EOSError.NOERR;
			executeCommand();
			notifyCompletion(!Concurrent);
		}

		public override bool IsConcurrent
		{
			// Empty setter: the concurrency chosen through the builder cannot be changed
			// afterwards.
			set {}
		}

		public class Builder
		{
			private EOSCamera camera;
			private EOSItem item;
			private List<EOSCommand.EOS_CommandID> commandList;
			private bool execSync;

			public Builder(EOSCamera inCamera)
			{
				camera = inCamera;
			}

			public EOSCamera Camera
			{
				get { return camera; }
				set { camera = value; }
			}

			public virtual Builder setItem(EOSItem inItem)
			{
				item = inItem;
				return this;
			}

			public EOSItem Item
			{
				get { return item; }
			}

			public Builder setCommandList(List<EOSCommand.EOS_CommandID> inCommandList)
			{
				// The list is stored, not copied, so later changes by the caller reach the
				// command.
				commandList = inCommandList;
				return this;
			}

			public List<EOSCommand.EOS_CommandID> CommandList
			{
				get { return commandList; }
			}

			public virtual Builder setExecSync(bool inExecSync)
			{
				execSync = inExecSync;
				return this;
			}

			public bool ExceSync
			{
				get { return execSync; }
			}

			public virtual EOSTryCancelCommand build()
			{
				return new EOSTryCancelCommand(this);
			}
		}
	}
}
