using System;
using System.Diagnostics;
using System.IO;
using System.Drawing;

namespace com.selnevel.eos {

internal class EOSDownloadThumbCommand : EOSCameraCommand {

	private  EOSItem mItem;
	/// <summary>
	/// The cache directory is shared by all thumbnail commands and is checked again on each
	/// construction, so a directory deleted at run time is recreated.
	/// </summary>
	private static String sDirPath = null;
	private string mThumbnailPath = null;
    private Bitmap mImage = null;
    private bool mIsImageInfoOnly;

    public EDSDK.ObjectContainer mObjectContainer;

    public virtual EOSItem Item {
		get { return mItem;  }
	}
	public virtual string ThumbnailPath {
		get { return mThumbnailPath; }
	}

    public virtual Bitmap Image
    {
        get { return mImage; }
    }

    public EOSDownloadThumbCommand(EOSCamera inCamera, EOSItem inItem, bool inIsImageInfoOnly)
        : base(inCamera, EOSCommand.EOS_CommandID.DownloadThumbCommand)
    {
        mItem = inItem;
        mIsImageInfoOnly = inIsImageInfoOnly;
        // The container holds the cancel flag shared with the SDK download; it starts false and
        // cancel() sets it true.
        mObjectContainer = new EDSDK.ObjectContainer(false);
        if (sDirPath != null)
        {
            if (System.IO.Directory.Exists(sDirPath) == false)
                sDirPath = null;
        }

        if (sDirPath == null)
        {
            // The folder name is appended directly to the cache directory, so that value must
            // already end with a separator.
            string dirPath = EOSCore.getInstance().getCacheDir() + "EOSThunbImage";
            if (!System.IO.Directory.Exists(dirPath))
                dirPath = System.IO.Directory.CreateDirectory(dirPath).FullName;
            sDirPath = dirPath;
        }
    }
    public EOSDownloadThumbCommand(EOSCamera inCamera, EOSItem inItem)
    : this(inCamera, inItem, false)
    {
    }

#region Cancel processing

    public override bool tryCancel(object inParam)
    {
        EOSItem item = (EOSItem)inParam;
        bool cancelled = false;
        // A null parameter cancels unconditionally; otherwise only the command for an equal item
        // is cancelled.
        if (item == null || this.Item.Equals(item))
        {
            cancel();
            cancelled = true;
        }
        return cancelled;
    }

    /// <summary>
    /// Cancels the command.
    /// </summary>
    public override void cancel() {
        // The flag and state change are made under the same lock that isCancel reads, so a reader
        // never sees the flag without the matching state.
        lock (this)
        {
            mObjectContainer.Object = true;
            // After a cancel the item goes back to downloaded if an earlier thumbnail path exists,
            // otherwise to not downloaded.
            mItem.setDownloadStateThumbnail(mItem.getThumbnailPath() != null ? EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE : EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE);
        }
    }
    /// <summary>
    /// Gets a value indicating whether this <see cref="com.selnevel.eos.EOSCommand"/> is
    /// cancelled.
    /// </summary>
    /// <returns>
    /// <c>true</c> if is cancel; otherwise, <c>false</c>.
    /// </returns>
    public override bool isCancel() {
        bool isCancel;
        lock (this)
        {
            isCancel = (bool)mObjectContainer.Object;
        }
        return isCancel;
    }
#endregion


    public static Bitmap cutBitmap(Bitmap bmp, int x, int y, int w, int h)
    {
        Rectangle cloneRect = new Rectangle(x, y, w, h);
        // Clone throws if the rectangle falls outside the bitmap; the caller owns and must dispose
        // the returned copy.
        return bmp.Clone(cloneRect, bmp.PixelFormat);
    }


    /// <summary>
    /// And performs a thumbnail download 
    /// </summary>
    public override void executeCommand() {
		Debug.WriteLine("EOSDownloadCommand.executeCommand :: " + mItem.getItemName()); 
		int err = 0;
		int itemSupport = 0;
		try {
            EDSDK.ThumbnailImagePropertyEx itemInfo;
            // Start downloading of the image
            string filePath = sDirPath + "/" + mItem.getParentDirectoryItemRef() + mItem.getItemName();
			//Thumbnail acquisition process to the camera
            if (!mIsImageInfoOnly)
            {
                mItem.setDownloadStateThumbnail(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DOWNLOADING);
                err = EOSDownload.DownloadThumbnail(filePath, mItem.getDirectoryItemRef(), mCamera.getCameraRef(), out itemSupport, out itemInfo, mObjectContainer);

                //Thumbnail acquisition error handling
                EOSException.throwIfSDKError_(err);

                //Update thumbnail Information
                mItem.setImageInfo(itemInfo);
                mThumbnailPath = filePath;
                // A copy, so the cached file stays free to be deleted.
                using (Bitmap thumbnail = new Bitmap(filePath)) mImage = new Bitmap(thumbnail);
            }
            else
            {
                // In info-only mode the file is still written to the cache but the thumbnail path
                // and download state are left unchanged.
                err = EOSDownload.DownloadThumbnail(filePath, mItem.getDirectoryItemRef(), mCamera.getCameraRef(), out itemSupport, out itemInfo, mObjectContainer);
                //Thumbnail acquisition error handling
                EOSException.throwIfSDKError_(err);
                //Update thumbnail Information
                mItem.setImageInfo(itemInfo);
            }
		} catch( EOSException e) {
			//Update the item support
			mItem.setItemSupport(itemSupport);
			//Error management
			mError = e.Error;
			if(mError.ErrorID == EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED)
            {
                mError = new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED);
            }
            else if (mError.ErrorID == EOSError.EOS_ERR_FILE_NOT_FOUND || mError.ErrorID == 40)
            {
                mError = new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_DOWNLOAD_FAILED_AT_MOBILE_STRAGE_FULL);
            }
            // Because this command can be issued normally to re-issue,
            // And do not want to put a flag to fail the command. 
            else if (mError.ErrorID == EOSError.EOS_ERR_MEMORYSTATUS_NOTREADY)
            {
                // A not-ready memory status keeps mError as that code but sets WaitUntilDone, so
                // the command can be issued again.
                WaitUntilDone = true;
            }
		} catch( System.Exception) {
			//unknown error
			mError = EOSError.UNKNOWNERROR;
		}
	}
}

}
