using System;
using System.Collections.Generic;

namespace com.selnevel.eos {

/// <summary>
/// Reads the rating of each item of a list from the camera's catalog.
/// </summary>
internal class EOSDownloadCtgInfoCommand : EOSCameraCommand {
	private List<EOSItem> mItemList;
	private bool mPassTheVolume;

	/// <summary>
	/// True loads the catalog once for each volume of the items, false once for each item.
	/// </summary>
	public virtual bool PasstheVolume {
		set { mPassTheVolume = value; }
	}

	/// <param name="inItemList"> The database's own list; it is read under its lock. </param>
	public EOSDownloadCtgInfoCommand(EOSCamera inCamera, List<EOSItem> inItemList) : base(inCamera) {
		mItemList = inItemList;
		mPassTheVolume = false;
	}

	public override void executeCommand() {
		try {
			EOSItem[] items;
			lock (mItemList) {
				items = mItemList.ToArray();
			}
			IntPtr catalogRef = mCamera.getCatalogRef();
			if (catalogRef == EDSDK.OBJ_NULL) {
				EOSException.throwIfSDKError_(EDSDK.EdsCreateCtgInfoRef(out catalogRef));
				mCamera.setCatalogRef(catalogRef);
				EDSDK.EdsRelease(catalogRef);
			}
			List<IntPtr> loaded = new List<IntPtr>();
			foreach (EOSItem item in items) {
				IntPtr source = mPassTheVolume ? item.getVolumeRef() : item.getDirectoryItemRef();
				if (source == EDSDK.OBJ_NULL || loaded.Contains(source)) continue;
				EOSException.throwIfSDKError_(EDSDK.EdsDownloadCtgInfo(source, 3, catalogRef));
				loaded.Add(source);
			}
			foreach (EOSItem item in items) {
				int rating;
				if (item.getItemType() != EOSItem.ItemType.EOS_ITEM_TYPE_NONE
					&& EDSDK.EdsGetCtgPropertyData(catalogRef, item.getDirectoryItemRef(), 0x01000212, out rating) == EDSDK.EDS_ERR_OK) {
					item.setRating((EOSItem.RatingValue)rating);
				}
			}
		} catch (EOSException e) {
			mError = e.Error;
		} catch (Exception) {
			mError = EOSError.UNKNOWNERROR;
		}
	}
}

}
