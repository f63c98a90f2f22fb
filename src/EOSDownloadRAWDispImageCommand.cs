using System;
using System.IO;
using System.Drawing.Imaging;

namespace com.selnevel.eos {
internal class EOSDownloadRawDispImageCommand : EOSDownloadImageCommand {
	public EOSDownloadRawDispImageCommand( EOSCamera inCamera, EOSItem inItem, Action<int> inProgress) : base(inCamera, inItem,null, inProgress, EOSCommand.EOS_CommandID.DownloadPreviewCommand) { }
	public EOSDownloadRawDispImageCommand( EOSCamera inCamera, EOSItem inItem ) : base(inCamera, inItem, null) { }
	public override void executeCommand() {
		int err = 0;
		string imagePath = sDirPath + "/" + mItem.getParentDirectoryItemRef() + mItem.getItemName();
		//Display device image path
		string jpgpath = imagePath.Replace(".CR2", ".jpg");
		// The item support value the download returns is never read; only the catch block sets
		// the item support, always to NG.
		int itemSupport = 0;
		try {
            mItem.setDownloadStateImage(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DOWNLOADING);
			if (jpgpath != null)
			{
				// An existing display image is reused without contacting the camera, so a stale or
				// partial file from an earlier run is returned as it is.
				if( File.Exists( jpgpath ) == false )
				{
					err = EOSDownload.DownloadRawDispImage(mCamera.getCameraRef(), mItem.getDirectoryItemRef(), jpgpath, out itemSupport, ref mIsCancel);

					//Location of the error processing
					EOSException.throwIfSDKError_( err );
				}
				// The path is set even when no download happened, because the cached file already
				// exists.
				mImagePath = jpgpath;
			}
		} catch( EOSException e ) {
			// Any SDK failure marks the item as not supported.
			mItem.setItemSupport(EOSItem.EOS_ITEM_SUPPORT_NG);
			mError = e.Error;
			if(mError.ErrorID == EOSError.EOS_ERR_FILE_NOT_FOUND || mError.ErrorID == 40 )
				mError = new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_DOWNLOAD_FAILED_AT_MOBILE_STRAGE_FULL );
			else if (mError.ErrorID == EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED)
				mError = new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED);

		} catch( System.Exception) {
			mError = EOSError.UNKNOWNERROR;
		}
	}
}

}
