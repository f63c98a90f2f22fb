/*
 * Downloads an item's MPF picture, scaled by EOSDownload to at most 1920 pixels on its longer
 * side, into the cache folder named by sCacheDir[2], tracking the item's MPF download state rather
 * than its image state. mIsCancel is passed by ref, so a cancel set during the download stops it.
 */
using System;

namespace com.selnevel.eos {

/// <summary>
/// Downloads the MPF picture of an item into its own cache folder.
/// </summary>
internal class EOSDownloadMpfImageCommand : EOSDownloadImageCommand {
	public EOSDownloadMpfImageCommand(EOSCamera inCamera, EOSItem inItem, Action<int> inProgress)
		: base(inCamera, inItem, null, inProgress, EOSCommand.EOS_CommandID.DownloadMpfImageCommand) {
	}

	public override void cancel() {
		lock (this) {
			mIsCancel = true;
			mItem.setDownloadStateMpf(mItem.getMpfPath() != null ? EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DONE : EOSItem.DownloadState.EOS_DOWNLOAD_STATE_NONE);
		}
	}

	public override void executeCommand() {
		string imagePath = cacheDirectory(EOSCamera.sCacheDir[2]) + "/" + mItem.getParentDirectoryItemRef() + mItem.getItemName();
		int itemSupport = 0;
		try {
			mItem.setDownloadStateMpf(EOSItem.DownloadState.EOS_DOWNLOAD_STATE_DOWNLOADING);
			int err = EOSDownload.DownloadMpfImage(mCamera.getCameraRef(), mItem.getDirectoryItemRef(), imagePath, out itemSupport, ref mIsCancel);
			EOSException.throwIfSDKError_(err);
			mImagePath = imagePath;
			reportProgress(100);
		} catch (EOSException e) {
			// The support value is recorded only on an SDK error.
			mItem.setItemSupport(itemSupport);
			mError = downloadError(e.Error);
		} catch (System.Exception) {
			mError = EOSError.UNKNOWNERROR;
		}
	}
}

}
