/*
 * Downloads a preview JPEG for a camera item into the shared download directory and records its
 * path in mImagePath on success. SDK errors are stored in mError, with file-not-found reported as
 * a storage-full error.
 */
using System;
using System.Drawing.Imaging;

namespace com.selnevel.eos {
    internal class EOSDownloadPreviewCommand : EOSDownloadImageCommand
    {
        public EOSDownloadPreviewCommand(EOSCamera inCamera, EOSItem inItem, Action<int> inProgress)
            : base(inCamera, inItem, null, inProgress, EOSCommand.EOS_CommandID.DownloadPreviewCommand) { }

        public EOSDownloadPreviewCommand(EOSCamera inCamera, EOSItem inItem)
            : base(inCamera, inItem, null) { }

        public override void executeCommand()
        {
            int err = 0;
            string imagePath = sDirPath + "/" + mItem.getParentDirectoryItemRef() + mItem.getItemName();
            // Only an exact, case-sensitive .CR2 is swapped: IMG_0001.CR2 becomes IMG_0001.jpg,
            // while other names, including .cr2, keep their extension, so the preview is written
            // under the item's own name.
            string jpgpath = imagePath.Replace(".CR2", ".jpg");
            int itemSupport = 0;
            try
            {
                mItem.setDownloadStateImage(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DOWNLOADING);

                // mIsCancel is passed by reference, so the call works on the command's own field
                // rather than a copy of its value.
                err = EOSDownload.DownloadPreview(mCamera.getCameraRef(), mItem.getDirectoryItemRef(), jpgpath, out itemSupport, ref mIsCancel);

                EOSException.throwIfSDKError_(err);

                mImagePath = jpgpath;
            }
            catch (EOSException e)
            {
                // Any SDK failure marks the item as not supported, whatever support value the
                // download returned.
                mItem.setItemSupport(EOSItem.EOS_ITEM_SUPPORT_NG);
                mError = e.Error;
                if (mError.ErrorID == EOSError.EOS_ERR_FILE_NOT_FOUND || mError.ErrorID == 40)
                    mError = new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_DOWNLOAD_FAILED_AT_MOBILE_STRAGE_FULL);
                else if (mError.ErrorID == EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED)
                    mError = new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED);
            }
            catch (System.Exception)
            {
                mError = EOSError.UNKNOWNERROR;
            }
        }
    }
}
