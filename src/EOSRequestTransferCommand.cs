/*
 * Turns a native directory-item reference into an EOSItem. It reads the item's info from the SDK
 * and attaches the same reference to the new item.
 */
namespace com.selnevel.eos
{
	internal class EOSRequestTransferCommand : EOSCameraCommand
	{
		private System.IntPtr mRef;
		private EOSItem mItem;

		public virtual EOSItem Item
		{
			get { return mItem; }
		}
			

		public virtual System.IntPtr Ref
		{
			get { return mRef; }
		}

		public EOSRequestTransferCommand(EOSCamera inCamera, System.IntPtr inRef) : base(inCamera)
		{
			mRef = inRef;
			// Item stays null when reading the directory info fails, so callers must check it or
			// mError before use.
			mItem = null;
		}

		public override void executeCommand()
		{
			try
			{
				EDSDK.EdsDirectoryItemInfo dirItemInfo;
				int err = EDSDK.EdsGetDirectoryItemInfo(mRef, out dirItemInfo);
				EOSException.throwIfSDKError_(err);

				mItem = new EOSItem(new EDSDK.DirectoryItemInfo(dirItemInfo));
				mItem.setDirectoryItemRef(mRef);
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
