using System;
using System.IO;

namespace com.selnevel.eos {

/// <summary>
/// Downloads the original file of an item, and is the base of the commands that download another
/// picture of it.
/// </summary>
internal class EOSDownloadImageCommand : EOSCameraCommand {
	/// <summary>
	/// Like the thumbnail folder, the cache folder is checked again on each construction, so one
	/// deleted at disconnect is made anew.
	/// </summary>
	protected static string sDirPath = null;
	protected EOSItem mItem;
	protected string mImagePath = null;
	protected bool mIsCancel = false;
	private string mPath;
	private Action<int> mProgress;

	public virtual EOSItem Item {
		get { return mItem; }
	}

	public virtual string ImagePath {
		get { return mImagePath; }
	}

	public EOSDownloadImageCommand(EOSCamera inCamera, EOSItem inItem, string inPath)
		: this(inCamera, inItem, inPath, null) {
	}

	public EOSDownloadImageCommand(EOSCamera inCamera, EOSItem inItem, string inPath, Action<int> inProgress)
		: this(inCamera, inItem, inPath, inProgress, EOSCommand.EOS_CommandID.DownloadImageCommand) {
	}

	/// <param name="inPath"> The file to write; null writes into the download cache. </param>
	public EOSDownloadImageCommand(EOSCamera inCamera, EOSItem inItem, string inPath, Action<int> inProgress, EOS_CommandID inCommandID)
		: base(inCamera, inCommandID) {
		mItem = inItem;
		mPath = inPath;
		mProgress = inProgress;
		sDirPath = cacheDirectory(EOSCamera.sCacheDir[1]);
	}

	protected static string cacheDirectory(string inName) {
		string dirPath = EOSCore.getInstance().getCacheDir() + inName;
		if (!Directory.Exists(dirPath))
			dirPath = Directory.CreateDirectory(dirPath).FullName;
		return dirPath;
	}

	internal void reportProgress(int inPercent) {
		if (mProgress != null) mProgress(inPercent);
	}

#region Cancel processing

	/// <summary>
	/// A null parameter cancels unconditionally; otherwise only the command for that item.
	/// </summary>
	public override bool tryCancel(object inParam) {
		EOSItem item = (EOSItem)inParam;
		if (item == null || this.Item.Equals(item)) {
			cancel();
			return true;
		}
		return false;
	}

	/// <summary>
	/// A queued command that is cancelled never completes, so the item's state is restored here.
	/// </summary>
	public override void cancel() {
		lock (this) {
			mIsCancel = true;
			mItem.setDownloadStateImage(mItem.getImagePath() != null ? EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE : EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE);
		}
	}

	public override bool isCancel() {
		lock (this) {
			return mIsCancel;
		}
	}
#endregion

	public override void executeCommand() {
		string filePath = mPath != null ? mPath : sDirPath + "/" + mItem.getParentDirectoryItemRef() + mItem.getItemName();
		try {
			mItem.setDownloadStateImage(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DOWNLOADING);
			int err = EOSDownload.DownloadImage(mItem.getDirectoryItemRef(), filePath, EOSDownloadPartialMovieCommand.BYTE_1MEGA_SIZE, this);
			EOSException.throwIfSDKError_(err);
			mImagePath = filePath;
		} catch (EOSException e) {
			mError = downloadError(e.Error);
		} catch (System.Exception) {
			mError = EOSError.UNKNOWNERROR;
		}
	}

	/// <summary>
	/// As in the other download commands, a missing file and SDK code 40 are reported as the
	/// storage-full error, and a cancel as the user-cancel error.
	/// </summary>
	protected static EOSError downloadError(EOSError inError) {
		if (inError.ErrorID == EOSError.EOS_ERR_FILE_NOT_FOUND || inError.ErrorID == 40)
			return new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_DOWNLOAD_FAILED_AT_MOBILE_STRAGE_FULL);
		if (inError.ErrorID == EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED)
			return new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED);
		return inError;
	}
}

}
