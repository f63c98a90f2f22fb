/*
 * Downloads the leading part of a movie item from the camera into a file in the shared download
 * directory, passing a transfer size derived from the item's size. Success leaves the file path in
 * mImagePath; failures are kept in mError rather than thrown.
 */
using System;

namespace com.selnevel.eos {
internal class EOSDownloadPartialMovieCommand : EOSDownloadImageCommand {
	internal const int BYTE_1MEGA_SIZE = 1048576;

	/// <param name="inCamera"> Target camera </param>
	/// <param name="inItem"> The instance of the item that downloads </param>
	public EOSDownloadPartialMovieCommand( EOSCamera inCamera, EOSItem inItem, Action<int> inProgress) : base(inCamera, inItem, null, inProgress, EOSCommand.EOS_CommandID.DownloadPartialMovieCommand) {
	}
	public EOSDownloadPartialMovieCommand( EOSCamera inCamera, EOSItem inItem) : this(inCamera, inItem, null) {
	}

	public override void executeCommand() {
		int err = 0;
		// The kPartialMovie_ prefix keeps this file apart from the paths other download commands
		// build from the same directory, parent ref and item name.
		string filePath = sDirPath + "/kPartialMovie_" + mItem.getParentDirectoryItemRef() + mItem.getItemName();
		try {
            mItem.setDownloadStateImage(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DOWNLOADING);

            // Items over 1 GiB (1073741824 bytes) use 2097152-byte transfers and others 1048576;
            // e.g. a 500000-byte movie is below 1048576, so the next line passes 500000.
            int iTransferByte = mItem.getImageSize() > (1L << 30) ? 2 * BYTE_1MEGA_SIZE : BYTE_1MEGA_SIZE;
            int iOneTransferByte = mItem.getImageSize() > iTransferByte ? iTransferByte : (int)mItem.getImageSize();
            err = EOSDownload.DownloadPartialMovie(mItem.getDirectoryItemRef(), filePath, iOneTransferByte, this);
			//Location of the error processing
			EOSException.throwIfSDKError_(err);

			mImagePath = filePath;
		} catch( EOSException e ) {
			mError = e.Error;
			if(mError.ErrorID == EOSError.EOS_ERR_FILE_NOT_FOUND || mError.ErrorID == 40)
				mError = new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_DOWNLOAD_FAILED_AT_MOBILE_STRAGE_FULL );
			else if( mError.ErrorID == EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED )
				mError = new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED );
		} catch( System.Exception) {
			mError = EOSError.UNKNOWNERROR;
		}
	}
}

}
