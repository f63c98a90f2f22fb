
/*
 * Holds one storage volume's native reference, type, access mode and label, filled in from SDK
 * volume info. The constructor retains the volume reference and the finalizer releases it, so each
 * instance holds one count. The VolumeInfo setter maps the label text to a storage type and the
 * numeric access code to an access type. It also derives whether the storage is in the camera from
 * the access type. The catalog flag is the only field guarded by a lock.
 */
namespace com.selnevel.eos
{
	public class EOSStorageInfo
	{
		public enum EOSStorageType
		{
			EOS_STORAGE_SD = 0,
			EOS_STORAGE_CF = 1,
			EOS_STORAGE_CF1 = 2,
			EOS_STORAGE_CF2 = 3,
			EOS_STORAGE_HDD = 4,
			EOS_STORAGE_CFast = 5
		}
		public enum EOSAccessType
		{
			EOS_ACCESS_READ = 0,
			EOS_ACCESS_WRITE = 1,
			EOS_ACCESS_READWRITE = 2,
			EOS_ACCESS_ERROR = 3
		}

		private System.IntPtr mVolumeRef;
		private EOSStorageType mStorageType;
		private EOSAccessType mAccess;
		private bool mIsStorageInCamera;
		private bool mHasCatalog;
		private int mStorageId;
		private string mVolumeLabel;

		
		public virtual EOSStorageType StorageType
		{
			get { return mStorageType; }
		}

		public virtual EOSAccessType Access
		{
			get { return mAccess; }
		}

		public virtual bool StorageInCamera
		{
			get { return mIsStorageInCamera; }
		}

		internal virtual System.IntPtr VolumeRef
		{
			get { return mVolumeRef; }
			set { mVolumeRef = value; }
		}

		public virtual int StorageId
		{
			get { return mStorageId; }
		}

		internal virtual bool HasCatalog
		{
			set
			{
				// Locks on the instance, as hasCatalog does, so the flag is read and written under
				// the same lock.
				lock (this)
				{
					mHasCatalog = value;
				}
			}
		}

		internal virtual string VolumeLabel
		{
			get { return mVolumeLabel; }
		}

		internal virtual EDSDK.VolumeInfo VolumeInfo
		{
			set
			{
				// Labels match exactly and case-sensitively. Any other label, such as "cf" or
				// "SD", becomes EOS_STORAGE_SD, and a null label throws on Equals.
				if (value.mVolumeLabel.Equals("CF"))
				{
					mStorageType = EOSStorageType.EOS_STORAGE_CF;
				}
				else if (value.mVolumeLabel.Equals("CF1"))
				{
					mStorageType = EOSStorageType.EOS_STORAGE_CF1;
				}
				else if (value.mVolumeLabel.Equals("CF2"))
				{
					mStorageType = EOSStorageType.EOS_STORAGE_CF2;
				}
				else if (value.mVolumeLabel.Equals("HDD"))
				{
					mStorageType = EOSStorageType.EOS_STORAGE_HDD;
				}
				else if (value.mVolumeLabel.Equals("CFast"))
				{
					mStorageType = EOSStorageType.EOS_STORAGE_CFast;
				}
				else
				{
					mStorageType = EOSStorageType.EOS_STORAGE_SD;
				}


				// Codes 0, 1 and 2 map in order. Anything else, such as 3 or -1, becomes
				// EOS_ACCESS_ERROR.
				if (value.mAccess == 0)
				{
					mAccess = EOSAccessType.EOS_ACCESS_READ;
				}
				else if (value.mAccess == 1)
				{
					mAccess = EOSAccessType.EOS_ACCESS_WRITE;
				}
				else if (value.mAccess == 2)
				{
					mAccess = EOSAccessType.EOS_ACCESS_READWRITE;
				}
				else
				{
					mAccess = EOSAccessType.EOS_ACCESS_ERROR;
				}

				// Storage counts as in the camera exactly when the access code was valid.
				mIsStorageInCamera = mAccess != EOSAccessType.EOS_ACCESS_ERROR;
				mVolumeLabel = value.mVolumeLabel;
			}
		}

		internal virtual bool hasCatalog()
		{
			lock (this)
			{
				return mHasCatalog;
			}
		}

		internal EOSStorageInfo(System.IntPtr inVolumeRef, int inStorageId)
		{
			mVolumeRef = inVolumeRef;
			EDSDK.EdsRetain(mVolumeRef);
			mStorageType = EOSStorageType.EOS_STORAGE_SD;
			// Until VolumeInfo is set, the volume reads as an SD card with error access that is
			// not in the camera.
			mAccess = EOSAccessType.EOS_ACCESS_ERROR;
			mIsStorageInCamera = false;
			mHasCatalog = false;
			mStorageId = inStorageId;
			mVolumeLabel = null;
		}

		~EOSStorageInfo()
		{
			// The OBJ_NULL check and the reset keep the release from running twice.
			if (mVolumeRef != EDSDK.OBJ_NULL)
			{
				EDSDK.EdsRelease(mVolumeRef);
				mVolumeRef = EDSDK.OBJ_NULL;
			}
		}
	}
}
