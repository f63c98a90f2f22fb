/*
 * Starts a transcode of an item on the camera. When the SDK returns a new directory item, it is
 * wrapped as an EOSItem with its own and its parent's references attached. Native references
 * obtained along the way are released after they are handed to the item.
 */
using System;

namespace com.selnevel.eos
{

	internal class EOSStartTranscodeCommand : EOSCameraCommand
	{
		private EOSItem mItem;
		private EOSItem mTransCodeItem;

		public virtual EOSItem EOSItem
		{
			get { return mTransCodeItem; }
		}


		public EOSStartTranscodeCommand(EOSCamera inCamera, EOSItem inItem) : base(inCamera)
		{
			mItem = inItem;
			mTransCodeItem = null;
		}

		public override void executeCommand()
		{
			EDSDK.ObjectContainer objectContainer = new EDSDK.ObjectContainer();
			try
			{
				int err = EDSDK.EdsStartTranscode(mCamera.getCameraRef(), mItem.getDirectoryItemRef(), objectContainer);
				EOSException.throwIfSDKError_(err);

				IntPtr dirItemRef = objectContainer.ObjectRef;
				// A zero reference leaves EOSItem null, while the command still reports success.
				if (dirItemRef != IntPtr.Zero)
				{
					EDSDK.EdsDirectoryItemInfo dirItemInfo;
					err = EDSDK.EdsGetDirectoryItemInfo(dirItemRef, out dirItemInfo);
					// The new reference is released before throwing, so a failed info read does
					// not leave it held.
					if (err != EDSDK.EDS_ERR_OK) EDSDK.EdsRelease(dirItemRef);
					EOSException.throwIfSDKError_(err);

					mTransCodeItem = new EOSItem(new EDSDK.DirectoryItemInfo(dirItemInfo));

					EOSException.throwIfNull_(mTransCodeItem);
					mTransCodeItem.setDirectoryItemRef(dirItemRef);
					EDSDK.EdsRelease(dirItemRef);

					IntPtr parentDirItem;
					err = EDSDK.EdsGetParent(dirItemRef, out parentDirItem);
					EOSException.throwIfSDKError_(err);

					// Without a parent, only the item's own reference is set.
					if (parentDirItem != IntPtr.Zero)
					{
						mTransCodeItem.setParentDirectoryItemRef(parentDirItem);
						EDSDK.EdsRelease(parentDirItem);
					}
				}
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
