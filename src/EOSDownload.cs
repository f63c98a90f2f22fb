using System;
using System.IO;

namespace com.selnevel.eos {

/// <summary>
/// Moves what the camera serves into files: an item's bytes in chunks, or a picture of it at the
/// size each download asks for. Every method returns the SDK result, and
/// EOS_ERR_DOWNLOAD_USER_CANCELED once the cancel flag it was given is set.
/// </summary>
internal static class EOSDownload {

	private const int THUMBNAIL_LONG_SIDE = 160;
	private const int MPF_LONG_SIDE = 1920;
	private const int CHUNK_SIZE = 1048576;

	/// <summary>
	/// Writes the item's file to inPath in chunks of inChunkSize bytes, reporting the share done
	/// through the command and stopping, with the partial file removed, once it is cancelled.
	/// </summary>
	internal static int DownloadImage(IntPtr inItemRef, string inPath, int inChunkSize, EOSDownloadImageCommand inCommand) {
		EDSDK.EdsDirectoryItemInfo info;
		int err = EDSDK.EdsGetDirectoryItemInfo(inItemRef, out info);
		if (err != EDSDK.EDS_ERR_OK) return err;
		int chunkSize = inChunkSize > 0 ? inChunkSize : CHUNK_SIZE;
		long done = 0;
		using (FileStream file = File.Create(inPath)) {
			while (done < info.Size) {
				if (inCommand.isCancel()) break;
				byte[] data;
				err = EDSDK.EdsDownload(inItemRef, done, chunkSize, out data);
				if (err != EDSDK.EDS_ERR_OK) break;
				if (data.Length == 0) break;
				file.Write(data, 0, data.Length);
				done += data.Length;
				inCommand.reportProgress((int)(done * 100 / info.Size));
			}
		}
		if (err == EDSDK.EDS_ERR_OK && inCommand.isCancel()) err = EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED;
		if (err != EDSDK.EDS_ERR_OK) File.Delete(inPath);
		return err;
	}

	internal static int DownloadPartialMovie(IntPtr inItemRef, string inPath, int inChunkSize, EOSDownloadImageCommand inCommand) {
		return DownloadImage(inItemRef, inPath, inChunkSize, inCommand);
	}

	/// <summary>
	/// Writes the item's picture, scaled so its longer side is at most inLongSide (0 keeps the
	/// size), as a JPEG to inPath.
	/// </summary>
	private static int downloadPicture(IntPtr inItemRef, int inLongSide, string inPath, out int outItemSupport, ref bool ioCancel) {
		outItemSupport = 0;
		if (ioCancel) return EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED;
		byte[] jpeg;
		int err = EDSDK.EdsDownloadImage(inItemRef, inLongSide, out jpeg);
		if (err != EDSDK.EDS_ERR_OK) {
			outItemSupport = EOSItem.EOS_ITEM_SUPPORT_NG;
			return err;
		}
		if (ioCancel) return EOSError.EOS_ERR_DOWNLOAD_USER_CANCELED;
		File.WriteAllBytes(inPath, jpeg);
		outItemSupport = EOSItem.EOS_ITEM_SUPPORT_OK;
		return EDSDK.EDS_ERR_OK;
	}

	/// <summary>
	/// The thumbnail goes to inFilePath and the item's shooting information into outInfo;
	/// inCancel holds the cancel flag as a boxed bool.
	/// </summary>
	internal static int DownloadThumbnail(string inFilePath, IntPtr inItemRef, IntPtr inCameraRef, out int outItemSupport, out EDSDK.ThumbnailImagePropertyEx outInfo, EDSDK.ObjectContainer inCancel) {
		outInfo = null;
		bool cancel = (bool)inCancel.Object;
		int err = downloadPicture(inItemRef, THUMBNAIL_LONG_SIDE, inFilePath, out outItemSupport, ref cancel);
		if (err != EDSDK.EDS_ERR_OK) return err;
		EDSDK.ThumbnailImagePropertyEx info = new EDSDK.ThumbnailImagePropertyEx();
		err = EDSDK.EdsGetImageInfo(inItemRef, info);
		if (err == EDSDK.EDS_ERR_OK) outInfo = info;
		return err;
	}

	internal static int DownloadPreview(IntPtr inCameraRef, IntPtr inItemRef, string inPath, out int outItemSupport, ref bool ioCancel) {
		return downloadPicture(inItemRef, 0, inPath, out outItemSupport, ref ioCancel);
	}

	internal static int DownloadRawDispImage(IntPtr inCameraRef, IntPtr inItemRef, string inPath, out int outItemSupport, ref bool ioCancel) {
		return downloadPicture(inItemRef, 0, inPath, out outItemSupport, ref ioCancel);
	}

	internal static int DownloadMpfImage(IntPtr inCameraRef, IntPtr inItemRef, string inPath, out int outItemSupport, ref bool ioCancel) {
		return downloadPicture(inItemRef, MPF_LONG_SIDE, inPath, out outItemSupport, ref ioCancel);
	}

	/// <summary>
	/// The resize types S, M2 and S2 give pictures of 2736, 1920 and 1920 pixels on the longer
	/// side.
	/// </summary>
	internal static int DownloadResizeImage(IntPtr inCameraRef, IntPtr inItemRef, string inPath, ref bool ioCancel, int inResizeType) {
		int longSide = inResizeType == (int)EOSCamera.EOSResizeType.EOS_RESIZE_TYPE_S ? 2736 : 1920;
		int itemSupport;
		return downloadPicture(inItemRef, longSide, inPath, out itemSupport, ref ioCancel);
	}

	internal static int DownloadLiveViewData(IntPtr inCameraRef, out EOSData.EOSLiveViewData outData) {
		outData = null;
		EDSDK.EvfImageData frame = new EDSDK.EvfImageData();
		int err = EDSDK.EdsDownloadEvfImage(inCameraRef, frame);
		if (err != EDSDK.EDS_ERR_OK) return err;
		EOSData.EOSRect zoomRect = EOSData.EOSRect.newInstanceRect(frame.mZoomRect.x, frame.mZoomRect.y, frame.mZoomRect.width, frame.mZoomRect.height);
		outData = new EOSData.EOSLiveViewData(frame.mJpeg, frame.mJpeg.Length, zoomRect, EOSData.EOSRect.newInstanceRect(0, 0, 0, 0),
			EOSData.EOSSize.newInstanceSize(frame.mWidth, frame.mHeight), frame.mZoom, new EOSData.EOSFocusInfoData(frame.mFocusInfo),
			frame.mPzMaxPos, frame.mPzMinPos, frame.mPzCurPos);
		return EDSDK.EDS_ERR_OK;
	}
}

}
