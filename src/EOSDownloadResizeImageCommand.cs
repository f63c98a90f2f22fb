/*
 * Downloads a resized copy of a camera item, using the camera's resize type, and stores the final
 * path in mImagePath. When a file already exists at the target path, the download goes to a
 * temporary _dummy_ path first, so the existing file is replaced only after the SDK reports
 * success.
 */
using System;
using System.IO;

namespace com.selnevel.eos {
internal class EOSDownloadResizeImageCommand : EOSDownloadImageCommand {
	public EOSDownloadResizeImageCommand( EOSCamera inCamera, EOSItem inItem, Action<int> inProgress) : base(inCamera, inItem, null, inProgress, EOSCommand.EOS_CommandID.DownloadResizeImageCommand) { }
	public EOSDownloadResizeImageCommand( EOSCamera inCamera, EOSItem inItem ) : base(inCamera, inItem, null) { }
	public override void executeCommand() {
		int err = 0;
		string imagePath = sDirPath + "/" + mItem.getParentDirectoryItemRef() + mItem.getItemName();

		string tempImagePath = null;
		string tempExistImagePath = null;
		try {
            mItem.setDownloadStateImage(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DOWNLOADING);

            //Get the resize type of the camera
            int typeOfResizeType = mCamera.getTypeOfResizeType();

			//If there is a file with the same name
			if( File.Exists(imagePath) ) {
                tempExistImagePath = imagePath;
                // E.g. for parent ref 5 and IMG_0001.JPG the target is dir/5IMG_0001.JPG and the
                // temporary file is dir/5_dummy_IMG_0001.JPG.
                tempImagePath = imagePath = sDirPath + "/" + mItem.getParentDirectoryItemRef() + "_dummy_" + mItem.getItemName();
            }
            //Downloads image
            err = EOSDownload.DownloadResizeImage(mCamera.getCameraRef(), mItem.getDirectoryItemRef(), imagePath, ref mIsCancel, typeOfResizeType);
			//Location of the error processing
			EOSException.throwIfSDKError_( err );

            if (tempExistImagePath != null && tempImagePath != null)
            {
                // Runs only after a successful download; an IO failure here lands in the general
                // catch as the unknown error and leaves mImagePath unset.
                File.Delete(tempExistImagePath);
                File.Move(tempImagePath, tempExistImagePath);
                imagePath = tempExistImagePath;
            }

            if (err == 0) mImagePath = imagePath;
		} catch( EOSException e ) {
			// Unlike the other download commands, a suspended-resize error is also rebuilt here as
			// an SDK-type error.
			mError = e.Error;
			if(mError.ErrorID == EOSError.EOS_ERR_FILE_NOT_FOUND || mError.ErrorID == 40)
				mError = new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_DOWNLOAD_FAILED_AT_MOBILE_STRAGE_FULL );
			else if( mError.ErrorID == EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED )
				mError = new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED );
			else if (mError.ErrorID == EOSError.EOS_ERR_RESIZE_REQUEST_SUSPENDED)
				mError = new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_RESIZE_REQUEST_SUSPENDED);

		} catch( System.Exception) {
			mError = EOSError.UNKNOWNERROR;
		}
	}
}

}
