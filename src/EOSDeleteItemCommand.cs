namespace com.selnevel.eos {
	/// <summary>
	/// Command class. </summary>
	/// <seealso cref=" com.selnevel.eos.EOSCameraCommand "/>
	/// <seealso cref=" com.selnevel.eos.EOSCamera "/>

	internal class EOSDeleteItemCommand : EOSCameraCommand {
		/// <summary>
		/// The item to delete. </summary>

		internal EOSItem mItem;

		public EOSDeleteItemCommand(EOSCamera inCamera, EOSItem item): base(inCamera) {
			mItem = item;
		}

		public override void  executeCommand() {
			try {
				// A failed SDK call is turned into an EOSException and then caught. The failure is
				// left in mError instead of escaping executeCommand.
				int err = EDSDK.EdsDeleteDirectoryItem(mItem.getDirectoryItemRef());
                EOSException.throwIfSDKError_(err);
			} catch (EOSException e) {
				mError = e.Error;
			} catch (System.Exception)
            {
				mError = EOSError.UNKNOWNERROR;
			}
		}

		public virtual EOSItem Item
		{
			get
			{
				return mItem;
			}
			
		}
	}
}
