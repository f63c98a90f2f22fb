/*
 * Builds a flat list of EOSItem entries by walking the camera's EDSDK directory tree depth-first.
 * It can walk every volume, one volume, or one item with its descendants. executeCommand first
 * gets or creates the camera's catalog reference and downloads catalog info for volumes that
 * report a catalog. It then calls getDirectoryTree, which passes each child to getDirectoryItem,
 * and folders recurse back into getDirectoryTree. mHasCatalog is set for each volume before its
 * walk and is read by getDirectoryItem to decide ratings. Volume and item references retained by
 * the command are released in the finalizer.
 */
using System;
using System.Collections.Generic;

namespace com.selnevel.eos
{
	internal class EOSDirectoryTreeCommand : EOSCameraCommand {
		/// <summary>
		/// Result of the last run: null while executeCommand runs, then assigned even if an
		/// exception was caught, so it may hold a partial list.
		/// </summary>
		private List<EOSItem> mDirectoryItemList;
		/// <summary>
		/// Retained when set, either in the constructor or by the parent climb in executeCommand,
		/// and released in the finalizer.
		/// </summary>
		private IntPtr mTargetVolume;
		private IntPtr mTargetItem;
		/// <summary>
		/// Recomputed for each volume before that volume is walked, so getDirectoryItem sees the
		/// value for the volume it is in.
		/// </summary>
		private bool mHasCatalog;
		/// <summary>
		/// Defaults to true here; only the four-argument constructor can turn catalog extraction
		/// off.
		/// </summary>
		private bool mIsExtractCatalog;

		public EOSDirectoryTreeCommand(EOSCamera inCamera) : base(inCamera) {
			mIsExtractCatalog = true;
		}

		/// <summary>
		/// Non-null references are retained so they stay valid after the caller releases its own;
		/// the finalizer balances each retain.
		/// </summary>
		public EOSDirectoryTreeCommand(EOSCamera inCamera, IntPtr inVolRef, IntPtr inItemRef) : this(inCamera) {
			mTargetVolume = inVolRef;
			if (mTargetVolume != EDSDK.OBJ_NULL) {
				EDSDK.EdsRetain(mTargetVolume);
			}
			mTargetItem = inItemRef;
			if (mTargetItem != EDSDK.OBJ_NULL) {
				EDSDK.EdsRetain(mTargetItem);
			}
		}

		/// <summary>
		/// Chains through the reference-retaining constructor, then overrides the default extract
		/// flag.
		/// </summary>
		public EOSDirectoryTreeCommand(EOSCamera inCamera, IntPtr inVolRef, IntPtr inItemRef, bool isExtractCtlg) : this(inCamera, inVolRef, inItemRef) {
			mIsExtractCatalog = isExtractCtlg;
		}

		/// <summary>
		/// Converts one directory item into an EOSItem, appends it, and for folders recurses into
		/// its children; returns the code of the last EDSDK call whose result is kept in err.
		/// </summary>
		private int getDirectoryItem(IntPtr inItemRef, 
		                             IntPtr inParentRef,
		                             IntPtr inVolRef,
		                             int inStorageID,
		                             List<EOSItem> outItemList) {
			int err = EDSDK.EDS_ERR_OK;
			IntPtr catalogRef = mCamera.getCatalogRef();
			IntPtr parentRef = EDSDK.OBJ_NULL;
			
			EDSDK.EdsDirectoryItemInfo itemInfo;
			err = EDSDK.EdsGetDirectoryItemInfo (inItemRef, out itemInfo);
			
			if (err == EDSDK.EDS_ERR_OK) {
				EDSDK.DirectoryItemInfo info = new EDSDK.DirectoryItemInfo(itemInfo);
				// Items with either of these format codes are left out entirely, and OK is
				// returned so the caller's loop carries on.
				if (info.mFormat == 0x3006 || info.mFormat == 0xBF01) {
					return EDSDK.EDS_ERR_OK;
				}
				
				// Only a top-level target item arrives without a parent; its parent is looked up
				// here, and that reference is released once the item is added.
				if (inParentRef == EDSDK.OBJ_NULL) {
					IntPtr foundParentRef = IntPtr.Zero;
					if (EDSDK.EdsGetParent (inItemRef, out foundParentRef) == EDSDK.EDS_ERR_OK) {
						parentRef = foundParentRef;
						inParentRef = parentRef;
					}
				}
				EOSItem item = new EOSItem(info);
				item.setDirectoryItemRef(inItemRef);
				item.setParentDirectoryItemRef(inParentRef);
				item.setVolumeRef(inVolRef);
				item.setStorageId(inStorageID);
				
				EDSDK.EdsFileAttribute attribute;
				err = EDSDK.EdsGetAttribute (inItemRef, out attribute);
				if (err == EDSDK.EDS_ERR_OK) {
					item.setAttribute((int)attribute);
				}
				
				outItemList.Add(item);
				
				if (parentRef != EDSDK.OBJ_NULL) {
					EDSDK.EdsRelease (parentRef);
				}
				
				if (!info.mIsFolder) {
					// mDateTime is taken as seconds since the Unix epoch in UTC, so a value of
					// 3600 gives one hour after the epoch.
					DateTime unixEpoch = new DateTime(1970, 1, 1,0,0,0,System.DateTimeKind.Utc);
					item.setShootingDate(unixEpoch.AddSeconds(info.mDateTime));
					// Ratings are set only on catalog volumes: NONE when extraction is off, the
					// catalog value when it can be read, NONE if that read fails, and left unset
					// when no catalog reference exists.
					if (mHasCatalog) {
						if (!mIsExtractCatalog) {
							item.setRating(EOSItem.RatingValue.EOS_RATING_VALUE_NONE);
						} else if (catalogRef != EDSDK.OBJ_NULL) {
							EOSItem.RatingValue rating = EOSItem.RatingValue.EOS_RATING_VALUE_NONE;
							int ratingValue = 0;
							if (EDSDK.EdsGetCtgPropertyData (catalogRef, inItemRef, 0x01000212, out ratingValue) == EDSDK.EDS_ERR_OK) {
								rating = (EOSItem.RatingValue)ratingValue;
							}
							item.setRating(rating);
						}
					}
				} else {
					// The folder is added before its children, so the list comes out in pre-order.
					err = getDirectoryTree(inItemRef, inVolRef, inStorageID, outItemList);
				}
			}
			
			return err;
			
		}

		/// <summary>
		/// Walks the direct children of a directory or volume; a failing child does not stop the
		/// loop, and err holds only the last child's result, or OK if the child count cannot be
		/// read.
		/// </summary>
		private int getDirectoryTree(IntPtr inDirRef,
		                             IntPtr inVolRef,
		                             int inStorageID,
		                             List<EOSItem> outItemList) {
			
			int err = EDSDK.EDS_ERR_OK;
			
			int directoryItemChildCount = 0;
			if (EDSDK.EdsGetChildCount (inDirRef, out directoryItemChildCount) == EDSDK.EDS_ERR_OK) {
				for (int i = 0; i < directoryItemChildCount; i++) {
					IntPtr childRef;
					
					err = EDSDK.EdsGetChildAtIndex (inDirRef, i, out childRef);
					if (err == EDSDK.EDS_ERR_OK) {
						err = getDirectoryItem (childRef, inDirRef, inVolRef, inStorageID, outItemList);
						EDSDK.EdsRelease (childRef);
					}
				}
			}
			return err;
		}

		/// <summary>
		/// Matches the volume by reference equality against the camera's storage info; returns
		/// false when the list is null or nothing matches.
		/// </summary>
		private bool hasCatalog(IntPtr inVolRef) {
			bool result = false;
			List<EOSStorageInfo> storageInfoList = mCamera.getStorageInfoList();
			if (storageInfoList != null) {
				foreach (EOSStorageInfo storageInfo in storageInfoList) {
					if (storageInfo.VolumeRef == inVolRef) {
						result = storageInfo.hasCatalog();
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Exceptions are caught into mError rather than thrown, so callers must check the error
		/// and then read getItemList.
		/// </summary>
		public override void executeCommand() {
			List<EOSItem> itemList = new List<EOSItem>();
			int err = EDSDK.EDS_ERR_OK;
			int volumeCount = 0;
			IntPtr catalogRef = EDSDK.OBJ_NULL;
			int storageID = 0;
			mDirectoryItemList = null;
			try {
				// The camera's existing catalog reference is reused; one is created and stored on
				// the camera only when none exists yet.
				if (mIsExtractCatalog) {
					catalogRef = mCamera.getCatalogRef();
					if (catalogRef == EDSDK.OBJ_NULL) {
						err = EDSDK.EdsCreateCtgInfoRef (out catalogRef);
						if (err == EDSDK.EDS_ERR_OK) {
							mCamera.setCatalogRef(catalogRef);
							EDSDK.EdsRelease (catalogRef);
						}
					}
				}
				
				// With no target at all, every child of the camera reference is treated as a
				// volume and walked in turn.
				if (mTargetVolume == EDSDK.OBJ_NULL && mTargetItem == EDSDK.OBJ_NULL) {
					if (EDSDK.EdsGetChildCount (mCamera.getCameraRef(), out volumeCount) == EDSDK.EDS_ERR_OK) {
						for (int i = 0; i < volumeCount; i++) {
							IntPtr volRef;
							err = EDSDK.EdsGetChildAtIndex (mCamera.getCameraRef(), i, out volRef);
							if (err == EDSDK.EDS_ERR_OK) {
								mHasCatalog = hasCatalog(volRef);
								if (catalogRef != EDSDK.OBJ_NULL && mHasCatalog) {
									err = EDSDK.EdsDownloadCtgInfo (volRef, 3, catalogRef);
								}
								// Reset for each volume, so a failed volume-info read gives 0
								// rather than the previous volume's id.
								storageID = 0;
								EDSDK.EdsVolumeInfo volumeInfo;
								if (EDSDK.EdsGetVolumeInfo (volRef, out volumeInfo) == EDSDK.EDS_ERR_OK) {
									storageID = new EDSDK.VolumeInfo(volumeInfo).mStorageID;
								}
								err = getDirectoryTree(volRef, volRef, storageID, itemList);
								EDSDK.EdsRelease (volRef);
							}
						}
					}
				} else {
					// With only an item given, parents are climbed until the next parent is the
					// camera, and that level is the volume. For an item inside one folder:
					// item→folder, folder→volume, then volume→camera stops the climb with
					// currentRef as the volume.
					if (mTargetVolume == EDSDK.OBJ_NULL) {
						IntPtr currentRef = EDSDK.OBJ_NULL;
						IntPtr parentRef = EDSDK.OBJ_NULL;
						bool hasParent;
						do {
							if (currentRef == EDSDK.OBJ_NULL) {
								currentRef = mTargetItem;
							} else {
								// The climb's own reference to the level below is dropped; the
								// target item's reference belongs to the command and stays.
								if (currentRef != mTargetItem) {
									EDSDK.EdsRelease (currentRef);
								}
								currentRef = parentRef;
								// The level is retained before parentRef's reference is released,
								// so currentRef keeps its own reference.
								EDSDK.EdsRetain (currentRef);
								EDSDK.EdsRelease (parentRef);
							}
							err = EDSDK.EdsGetParent (currentRef, out parentRef);
							hasParent = err == EDSDK.EDS_ERR_OK && parentRef != mCamera.getCameraRef();
						} while (hasParent);
						
						// If any parent lookup failed, mTargetVolume stays null and the walk below
						// runs without a volume.
						if (err == EDSDK.EDS_ERR_OK) {
							mTargetVolume = currentRef;
							EDSDK.EdsRetain (mTargetVolume);
							// The last parent reached is the camera itself.
							EDSDK.EdsRelease (parentRef);
						}
						if (currentRef != EDSDK.OBJ_NULL && currentRef != mTargetItem) {
							EDSDK.EdsRelease (currentRef);
						}
					}
					
					mHasCatalog = hasCatalog(mTargetVolume);
					// Catalog info is downloaded for just the target item when one is given,
					// otherwise for the whole volume.
					if (catalogRef != EDSDK.OBJ_NULL && mHasCatalog && mTargetVolume != EDSDK.OBJ_NULL) {
						if (mTargetItem == EDSDK.OBJ_NULL) {
							err = EDSDK.EdsDownloadCtgInfo (mTargetVolume, 3, catalogRef);
						} else {
							err = EDSDK.EdsDownloadCtgInfo (mTargetItem, 3, catalogRef);
						}
					}
					
					if (mTargetVolume != EDSDK.OBJ_NULL) {
						EDSDK.EdsVolumeInfo volumeInfo;
						if (EDSDK.EdsGetVolumeInfo (mTargetVolume, out volumeInfo) == EDSDK.EDS_ERR_OK) {
							storageID = new EDSDK.VolumeInfo(volumeInfo).mStorageID;
						}
					}
					
					// With a target item, the parent is passed as null so getDirectoryItem looks
					// it up itself.
					if (mTargetItem == EDSDK.OBJ_NULL) {
						err = getDirectoryTree(mTargetVolume, mTargetVolume, storageID, itemList);
					} else {
						err = getDirectoryItem(mTargetItem, EDSDK.OBJ_NULL, mTargetVolume, storageID, itemList);
					}
				}
			} catch (EOSException e) {
				mError = e.Error;
			} catch (Exception) {
				mError = EOSError.UNKNOWNERROR;
			}
			mDirectoryItemList = itemList;
		}

		/// <summary>
		/// Returns null before executeCommand has run.
		/// </summary>
		public List<EOSItem> getItemList() {
			return mDirectoryItemList;
		}

		/// <summary>
		/// Releases the references retained by the constructor and by the parent climb, and nulls
		/// them so a second release cannot happen.
		/// </summary>
		~EOSDirectoryTreeCommand() {
			if (mTargetVolume != EDSDK.OBJ_NULL) {
				EDSDK.EdsRelease (mTargetVolume);
				mTargetVolume = EDSDK.OBJ_NULL;
			}
			if (mTargetItem != EDSDK.OBJ_NULL) {
				EDSDK.EdsRelease (mTargetItem);
				mTargetItem = EDSDK.OBJ_NULL;
			}
		}
	}
}
