/*
 * Sets the rating of one item through the SDK, using the item's directory reference rather than
 * the camera reference.
 */
using System;

namespace com.selnevel.eos
{
	internal class EOSSetRatingCommand : EOSCameraCommand
	{
		private EOSItem mItem;
		private int mValue;

		public EOSSetRatingCommand(EOSCamera inCamera, EOSItem inItem, int inValue) : base(inCamera)
		{
			mItem = inItem;
			mValue = inValue;
		
		}

		public override void executeCommand()
		{
			try
			{
				// mValue goes straight to the SDK with no range check here.
				int err = EDSDK.EdsSetRating(mItem.getDirectoryItemRef(),mValue);
				EOSException.throwIfSDKError_(err);
				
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
