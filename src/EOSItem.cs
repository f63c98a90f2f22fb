using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

/**
 * The Object itself that represents image or movie contained in the file system(memory card) of camera
 * 
 * 
 * @since   V0.9.0
 */
namespace com.selnevel.eos
{
    public class EOSItem
    {
        
    

        /** Normal attribute. */
        public const int EOS_ITEM_ATTRIBUTE_NORMAL = 0;
    
        /** Read only attribute. */
        public const int EOS_ITEM_ATTRIBUTE_READONLY = 1;
    
        /** Hidden file attribute. */
        public const int EOS_ITEM_ATTRIBUTE_HIDDEN = 2;
    
        /** RAM system file attribute. */
        public const int EOS_ITEM_ATTRIBUTE_SYSTEM = 4;
    
        /** File that is new since the last transfer attribute. */
        public const int EOS_ITEM_ATTRIBUTE_ARCHIVE = 0x20;

        /** Type. */
    
        public enum ItemType
        {
            /** no */
            EOS_ITEM_TYPE_NONE,

            /** Still image. */
            EOS_ITEM_TYPE_STILL,
    
            /** Movie. */
            EOS_ITEM_TYPE_MOVIE,

            /** Music File(wav). */
            EOS_ITEM_TYPE_MUSIC,

            /** Unknown type. */
            EOS_ITEM_TYPE_UNKNOWN,
        }

        /** Group type. */
        public enum EOSGroupType : uint
        {
            /** RAW+JPEG */
            EOS_GROUP_TYPE_RAW_AND_JPEG      = 0,

            /** One shot. */
            EOS_GROUP_TYPE_ONE_SHOT          = 1,

            /** Continuous shooting. */
            EOS_GROUP_TYPE_CONTI_SHOT        = 2,

            /** High-speed continuous shooting.. */
            EOS_GROUP_TYPE_HI_CONTI_SHOT     = 3,

            /** Creative shot. */
            EOS_GROUP_TYPE_CREATIVE_SHOT     = 4,

            /** Time lapse optics */
            EOS_GROUP_TYPE_TIME_LAPSE        = 5,
        
            /** Unknown type. */
            EOS_GROUP_TYPE_NOTFOUND          = 0xFFFFFFFF,//-1
        }


        /** Progress of download. */
        public enum DownloadState
        {
            /** Not download. */
            EOS_DOWNLOAD_STATE_NONE,
    
            /** Wait. */
            EOS_DOWNLOAD_STATE_WAIT,
    
            /** Downloading. */
            EOS_DOWNLOAD_STATE_DOWNLOADING,
    
            /** Download done. */
            EOS_DOWNLOAD_STATE_DONE,
        }


        /** Type that field the image in now downloaded. */
        public enum DownloadedType
        {
            /** Image is not downloaded. */
            EOS_DOWNLOADED_TYPE_NONE,
    
            /** Thumbnail is downloaded. */
            EOS_DOWNLOADED_TYPE_THUMBNAIL,
    
            /** Preview image is downloaded. */
            EOS_DOWNLOADED_TYPE_PREVIEW,
    
            /** Resize image is downloaded. */
            EOS_DOWNLOADED_TYPE_RESIZE,

            /** MPF is downloaded. */
            EOS_DOWNLOADED_TYPE_MPF,

            /** Original image is downloaded. */
            EOS_DOWNLOADED_TYPE_ORIGINAL,

            /** Contiguous shooting movie */
            EOS_DOWNLOADED_TYPE_PARTIAL_MOVIE,
        }


        /** Valid state of item supported by api. */
    
        /** Not initialized. */
        public const int EOS_ITEM_SUPPORT_NOT_INIT = 0;
    
        /** Item is supported. */
        public const int EOS_ITEM_SUPPORT_OK = 1;
    
        /** Item is not supported. */
        public const int EOS_ITEM_SUPPORT_NG = 2;



        /** Rating Value */
        public enum RatingValue : uint
        {
            /** None.(RATING NONE) */
            EOS_RATING_VALUE_NONE = 0,
            /** 1.(RATING 1) */
            EOS_RATING_VALUE_1 = 1,
            /** 2.(RATING 2) */
            EOS_RATING_VALUE_2 = 2,
            /** 3.(RATING 3) */
            EOS_RATING_VALUE_3 = 3,
            /** 4.(RATING 4) */
            EOS_RATING_VALUE_4 = 4,
            /** 5.(RATING 5) */
            EOS_RATING_VALUE_5 = 5,
            /** Not ready.(RATING NOTREADY) */
            EOS_RATING_VALUE_NOT_RADY = 0x10000000,
        }
            
    

        /** Key of parameter of EOSItem constant. */
        public const String EOS_ITEM_GPS_STATUS = "EOS_ITEM_GPS_STATUS";
        
        /** Key of parameter of EOSItem constant. */
        public const String EOS_ITEM_GPS_ALTITUDE = "EOS_ITEM_GPS_ALTITUDE";
        
        /** Key of parameter of EOSItem constant. */
        public const String EOS_ITEM_GPS_ALTITUDE_REF = "EOS_ITEM_GPS_ALTITUDE_REF";
        
        /** Key of parameter of EOSItem constant. */
        public const String EOS_ITEM_GPS_LATITUDE = "OS_ITEM_GPS_LATITUDE";
        
        /** Key of parameter of EOSItem constant. */
        public const String EOS_ITEM_GPS_LATITUDE_REF = "EOS_ITEM_GPS_LATITUDE_REF";
        
        /** Key of parameter of EOSItem constant. */
        public const String EOS_ITEM_GPS_LONGITUDE = "EOS_ITEM_GPS_LONGITUDE";
        
        /** Key of parameter of EOSItem constant. */
        public const String EOS_ITEM_GPS_LONGITUDE_REF = "EOS_ITEM_GPS_LONGITUDE_REF";
        
        /** Key of parameter of EOSItem constant. */
        public const String EOS_ITEM_GPS_DATESTAMP = "EOS_ITEM_GPS_DATESTAMP";
        
        /** Key of parameter of EOSItem constant. */
        public const String EOS_ITEM_GPS_TIMESTAMP = "EOS_ITEM_GPS_TIMESTAMP";



    

        /** Directory item pointer obtained by the camera. */
        private IntPtr mItemRef;

        /** Pointer of the directory item of the parent. */
        private IntPtr mParentItemRef;

        /** Pointer of the volume. */
        private IntPtr mVolumeRef;

        /** File number. */
        private int mFileNumber;

        /** Type. */
        private ItemType mItemType;

        /** File Name. */
        private String mItemName;

        /** Download path of image. */
        private String mImagePath;

        /** Download path of thumbnail. */
        private String mThumbnailPath;

        /** Download path of MPF. */
        private String mMpfPath;

        /**
        * Temporary storage path of the image.
        * 
        * @note    Image downloads for the temporary storage because related
        * to the camera model, when request only thmbnail it is stored in the RAM.
        */
        private String mTempPath;

        /** The value of Av. */
        private String mAv;

        /** The value of Tv. */
        private String mTv;

        /** The value of ISO. */
        private String mISO;

        /** The value of ExpComp. */
        private String mExpComp;

        /** Image rating value.(RATING XXX) */
        private EOSItem.RatingValue mRating;

        /** Down rotated amount. */
        private int mOrientation;

        /** Shooting day. */
        private DateTime mShootingDate;

        /** Shooting hour. */
        private DateTime mShootingTime;

        /** Quality. */
        private int mImageQuality;

        /** Read only file attribute. */
        private int mAttribute;

        /** Movie length. */
        private String mMovieDuration;

        /** Object ID. */
        private int mObjectID;

        /** Item ID for user. */
        private int mItemID;

        /* File group ID */
        private uint mGroupID;

        /* Group Item */
        private EOSItem mGroupItem;

        /** ID of storage. */
        private int mStorageID;

        /** Tag for UI. */
        private int mTag;

        /** Other camera file flag */
        private bool mIsOtherCamera;

        /** Write protect. */
        private bool mIsWriteProtect;

        /** Flag whether it is possible to access File. */
        private int mItemSupport;

        /** GPS data. */
        private Dictionary<String, Object> mGps;

        /** Trimming flag. */
        private bool mIsTrimming;

        /** The other progress of download of image of the same file name. */
        private DownloadState mDownloadStateImage;

        /** Progress of download of thumbnail of the same file name. */
        private DownloadState mDownloadStateThumbnail;

        /** Progress of download of MPF of the same file name. */
        private DownloadState mDownloadStateMpf;

        /** The downloaded of the same file name image flag. */
        private DownloadedType mDownloadedType;

        /** delete request flag */
        private bool mDeleteRequest;

        /** Image size */
        private long mImageSize = 0;

        /** item group type */
        private EOSGroupType mGroupType;
        

        /**
        * Constructor
        * 
        * @param inInfo Directory information that is returned from the camera
        */
        public EOSItem(EDSDK.DirectoryItemInfo inInfo)
        {
            mItemName = inInfo.mFileName;
            mObjectID = inInfo.mObjectID;
            mItemID = inInfo.mObjectID;
            mGroupID = inInfo.mGroupID;
            mStorageID = 0;
            mGroupItem = null;
            mTag = 0;
            mDownloadStateImage = DownloadState.EOS_DOWNLOAD_STATE_NONE;
            mDownloadStateThumbnail = DownloadState.EOS_DOWNLOAD_STATE_NONE;
            mDownloadStateMpf = DownloadState.EOS_DOWNLOAD_STATE_NONE;
            mDownloadedType = DownloadedType.EOS_DOWNLOADED_TYPE_NONE;
            mRating = RatingValue.EOS_RATING_VALUE_NOT_RADY;
            this.mOrientation = 0;
            this.mIsOtherCamera = false;
            this.mImageQuality = 0;
            this.mIsWriteProtect = false;
            this.mDeleteRequest = false;
            this.mItemSupport = EOS_ITEM_SUPPORT_NOT_INIT;
            this.mGps = null;
            this.mImageSize = 0;
            // The low four bits of the group ID select the group type, e.g. a group ID of 0x12
            // gives 2, continuous shooting. Values with no matching enum member are still stored
            // as they are.
            this.mGroupType = (EOSItem.EOSGroupType)(mGroupID & 0x0F);

            this.mItemType = EOSItem.ItemType.EOS_ITEM_TYPE_UNKNOWN;

            // A name too short or not numeric where the number is read makes int.Parse or
            // Substring throw; the empty catch then leaves mFileNumber at 0 and keeps the type and
            // support already set above.
            try {
                int fileNumber;
                if (!inInfo.mIsFolder) {
                    // getSuffix returns null for a name without an extension; ToLower on null then
                    // throws and is swallowed by the catch below, leaving the type UNKNOWN.
                    string ext = getSuffix(this.mItemName);
                    // A format of zero marks the file as unsupported whatever its extension, so
                    // this test must stay ahead of the extension checks.
                    if( inInfo.mFormat == 0) {
                        this.mItemType = EOSItem.ItemType.EOS_ITEM_TYPE_UNKNOWN;
                        this.mItemSupport = EOS_ITEM_SUPPORT_NG;
                    } else if (ext.ToLower() == "mov" || ext.ToLower() == "avi" || ext.ToLower() == "mp4") {
                        this.mItemType = EOSItem.ItemType.EOS_ITEM_TYPE_MOVIE;
                        this.mItemSupport = EOS_ITEM_SUPPORT_OK;
                    } else if (ext.ToLower() == "wav") {
                        this.mItemType = EOSItem.ItemType.EOS_ITEM_TYPE_MUSIC;
                        this.mItemSupport = EOS_ITEM_SUPPORT_OK;
                    } else {
                        this.mItemType = EOSItem.ItemType.EOS_ITEM_TYPE_STILL;
                        this.mItemSupport = EOS_ITEM_SUPPORT_OK;
                    }
                    // File names are read as four leading characters followed by a four digit
                    // number, as in IMG_0001.JPG, so a name shorter than eight characters throws
                    // here. Because the size is read after the parse, a failed parse also leaves
                    // mImageSize at 0.
                    fileNumber = int.Parse(this.mItemName.Substring(4, 4));
                    this.mImageSize = inInfo.mSize;
                } else {
                    this.mItemType = EOSItem.ItemType.EOS_ITEM_TYPE_NONE;
                    // Folder numbers come from the first three characters of the folder name.
                    // Folders keep the support state NOT_INIT.
                    fileNumber = int.Parse(this.mItemName.Substring(0, 3));
                }
                this.mFileNumber = fileNumber;

            } catch (Exception) {

            }



        }

       

        /// <summary>
        /// Two items are equal when both the object ID and the file name match. This method and
        /// hashCode are plain methods, not overrides of Equals and GetHashCode, so collections and
        /// == do not use them.
        /// </summary>
        public bool equals(Object o)
        {
            if (o == this) {
                return true;
            }
            if (!(o is EOSItem)) {
                return false;
            }
            if (this.mObjectID != ((EOSItem)o).getObjectID()) {
                return false;
            }
            if (!this.mItemName.Equals(((EOSItem)o).getItemName())) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Combines the same two fields that equals compares, so equal items give equal results;
        /// the integer addition may wrap around silently.
        /// </summary>
        public int hashCode()
        {
            int result = 0;
            result += mObjectID;
            result += mItemName.GetHashCode();
            return result;
        }

        /**
        * Acquire the Directory item pointer.
        * 
        * @return Directory item pointer
        */
        public IntPtr getDirectoryItemRef()
        {
            return mItemRef;
        }

        /**
        * set the Directory item pointer.
        * 
        * @param inItemRef Directory item pointer
        */
        public void setDirectoryItemRef(IntPtr inItemRef)
        {
            // pointer retain
            if (inItemRef != EDSDK.OBJ_NULL) {
                EDSDK.EdsRetain(inItemRef);
            }
            if (mItemRef != EDSDK.OBJ_NULL) {
                // release.
                EDSDK.EdsRelease(mItemRef);
            }
            mItemRef = inItemRef;
        }

        /**
        * Acquire the Directory item pointer of the parent.
        * 
        * @return Directory item pointer of the parent
        */
        public IntPtr getParentDirectoryItemRef()
        {
            return mParentItemRef;
        }

        /**
        * set the Directory item pointer of the parent.
        * 
        * @param inParentItemRef Directory item pointer of the parent
        */
        public void setParentDirectoryItemRef(IntPtr inParentItemRef)
        {
            // pointer retain
            if (inParentItemRef != EDSDK.OBJ_NULL) {
                EDSDK.EdsRetain(inParentItemRef);
            }
            if (mParentItemRef != EDSDK.OBJ_NULL) {
                // release.
                EDSDK.EdsRelease(mParentItemRef);
            }
            mParentItemRef = inParentItemRef;
        }

        /**
        * Acquire the Volume item pointer.
        * 
        * @return Volume item pointer
        */
        public IntPtr getVolumeRef()
        {
            return mVolumeRef;
        }

        /**
        * set the Volume item pointer.
        * 
        * @param inVolumeRef Volume item pointer of the parent
        */
        public void setVolumeRef(IntPtr inVolumeRef)
        {
            // pointer retain
            if (inVolumeRef != EDSDK.OBJ_NULL) {
                EDSDK.EdsRetain(inVolumeRef);
            }
            if (mVolumeRef != EDSDK.OBJ_NULL) {
                // release.
                EDSDK.EdsRelease(mVolumeRef);
            }
            mVolumeRef = inVolumeRef;
        }

        /**
        * Acquire the object id.
        * 
        * @return id
        */
        public int getObjectID()
        {
            return mObjectID;
        }

        /**
        * Acquire the item id To know to the cache folder.
        * 
        * @return id
        */
        public int getItemID()
        {
            return mItemID;
        }

        /**
        * Acquire the file group id.
        * 
        * @return id
        */
        public uint getGroupID()
        {
            return mGroupID;
        }

        /**
        * Acquire the storage id.
        * 
        * @return id
        */
        public int getStorageId()
        {
            return mStorageID;
        }

        /**
        * set the storage id.
        * 
        * @param inStorageID storage id
        */
        public void setStorageId(int inStorageID)
        {
            mStorageID = inStorageID;
        }

        /**
        * Acquire the tag.
        * 
        * @return tag
        */
        public int getTag()
        {
            return mTag;
        }

        /**
        * set the tag.
        * 
        * @param inTag tag
        */
        public void setTag(int inTag)
        {
            mTag = inTag;
        }

        /**
        * get the group item.
        * 
        * @return group item
        */
        public EOSItem getGroupItem()
        {
            return mGroupItem;
        }

        /**
        * set the group item.
        * 
        * @param inGroupItem group item
        */
        public void setGroupItem(EOSItem inGroupItem)
        {
            mGroupItem = inGroupItem;
        }

        /**
        * Acquire the file number.
        * 
        * @return File number.
        */
        public int getFileNumber()
        {
            return mFileNumber;
        }

        /**
        * Acquire the type.
        * 
        * @return type
        */
        public ItemType getItemType()
        {
            return mItemType;
        }

        /**
        * set the type.
        * 
        * @param inItemType type
        */
        public void setItemType(ItemType inItemType)
        {
            mItemType = inItemType;
        }

        /**
        * Acquire the file name.
        * 
        * @return file name
        */
        public string getItemName() 
        {
            return mItemName;
        }

        /**
        * Acquire the path of the image.
        * 
        * @return Download path of image
        */
        public String getImagePath()
        {
            return mImagePath;
        }

        /**
        * set the path of the image.
        * 
        * @param inImagePath Download path of image.
        */
        public void setImagePath(String inImagePath)
        {
            mImagePath = inImagePath;
        }

        /**
        * Acquire the path of the thumbnail.
        * 
        * @return Download path of thumbnail
        */
        public String getThumbnailPath()
        {
            return mThumbnailPath;
        }

        /**
        * set the path of the thumbnail.
        * 
        * @param inThumbnailPath Download path of thumbnail
        */
        public void setThumbnailPath(String inThumbnailPath)
        {
            mThumbnailPath = inThumbnailPath;
        }

        /**
        * Acquire the path of the MPF.
        * 
        * @return Download path of MPF
        */
        public String getMpfPath()
        {
            return mMpfPath;
        }

        /**
        * set the path of the MPF.
        * 
        * @param inMpfPath Download path of MPF
        */
        public void setMpfPath(String inMpfPath)
        {
            mMpfPath = inMpfPath;
        }

        /**
        * Acquire the path of the temporary storage.
        * 
        * @return Download path of image
        */
        public String getTempPath()
        {
            return mTempPath;
        }

        /**
        * set the path of the temporary storage.
        * 
        * @param inTempPath Download path of image for temporary storage.
        */
        public void setTempPath(String inTempPath)
        {
            mTempPath = inTempPath;
        }

        /**
        * set the shooting date.
        * 
        * @param inShootingDate Shooting day
        */
        public void setShootingDate(DateTime inShootingDate)
        {
            mShootingDate = inShootingDate;
        }

        /**
        * Acquire the shooting date.
        * 
        * @return Shooting day
        */
        public DateTime getShootingDate()
        {
            return mShootingDate;
        }

        /**
        * set the shooting time.
        * 
        * @param inShootingTime Shooting hour
        */
        public void setShootingTime(DateTime inShootingTime)
        {
            // Setting the time also overwrites the shooting date with the same value, so call
            // setShootingDate after this if the two are meant to differ.
            mShootingTime = inShootingTime;

            mShootingDate = mShootingTime;
        }

        /**
        * Acquire the shooting time.
        * 
        * @return Shooting hour
        */
        public DateTime getShootingTime()
        {
            return mShootingTime;
        }

        /**
        * set the rating.
        * 
        * @param inRating rating
        */
        public void setRating(RatingValue inRating)
        {
            this.mRating = inRating;
        }

        /**
        * Acquire the rating.
        * 
        * @return rating
        */
        public RatingValue getRating()
        {
            return this.mRating;
        }

        /**
        * Image download progress. (only two points in Image and Thumbnail)
        * 
        * @param inState     State
        * 
        */
        public void setDownloadStateImage(DownloadState inState) 
        {
            mDownloadStateImage = inState;
        }

        /**
        * Acquire the download state of image.
        * 
        * @return download state
        */
        public DownloadState getDownloadStateImage()
        {
            return mDownloadStateImage;
        }

        /**
        * Image download progress. (only two points in Image and Thumbnail)
        * 
        * @param inState     State
        */
        public void setDownloadStateThumbnail(DownloadState inState)
        {
            this.mDownloadStateThumbnail = inState;
        }

        /**
        * Acquire the download state of thumbnail.
        * 
        * @return download state.
        */
        public DownloadState getDownloadStateThumbnail()
        {
            return this.mDownloadStateThumbnail;
        }

        /**
        * Image download progress. (only two points in Image and Thumbnail)
        * 
        * @param inState     State
        */
        public void setDownloadStateMpf(DownloadState inState)
        {
            this.mDownloadStateMpf = inState;
        }

        /**
        * Acquire the download state of MPF.
        * 
        * @return download state.
        */
        public DownloadState getDownloadStateMpf()
        {
            return this.mDownloadStateMpf;
        }

        /**
        * set the down loaded type.
        * 
        * @param inType Download type of image
        */
        public void setDownloadedType(DownloadedType inType)
        {
            this.mDownloadedType = inType;
        }

        /**
        * Acquire the download type of the image. (whether you download the image of Resize, Preview of thumbnail)
        * 
        * @return Download type.
        */
        public DownloadedType getDownloadedType()
        {
            return mDownloadedType;
        }

        /**
        * set the delete request state.
        * 
        * @param inState state   [true:Delete requested, false:Not requested to delete]
        */
        public void setDleteRequest(bool inState)
        {
            // The delete request flag is guarded by a lock on this item, so it can be set and read
            // from different threads.
            lock (this) {
                this.mDeleteRequest = inState;
            }
        }

        /**
        * Acquire the delete request state that is set setDleteRequest().
        * 
        * @return Delete requested state    [true:Delete requested, false:Not requested to delete]
        */
        public bool getDleteRequest()
        {
            lock (this) {
                return this.mDeleteRequest;
            }
        }

        /**
        * set the image information.
        * 
        * @param inInfo image information
        */
        public void setImageInfo(Object inInfo)
        {
            // The cast throws InvalidCastException if inInfo is not a ThumbnailImagePropertyEx; a
            // null inInfo passes through the cast and skips all the updates.
            EDSDK.ThumbnailImagePropertyEx info = (EDSDK.ThumbnailImagePropertyEx)inInfo;

            if (info != null) {
                int numerator = 0;
                int denominator = 0;

                //Set the Av.
                numerator = info.mAvNumerator;
                denominator = info.mAvDenominator;
                // The aperture is formatted with two decimals, e.g. 56/10 gives "5.60". A zero
                // denominator gives infinity or NaN as text rather than an exception, since the
                // division is done in float.
                setAv(String.Format("{0:f}", (float)numerator / denominator));
                //set the ISO
                setISO(String.Format("{0:d}", info.mISO));

                //Set the Tv.
                numerator = info.mTvNumerator;
                denominator = info.mTvDenominator;
                // Shutter times longer than a quarter second are shown as seconds, e.g. 30/1 gives
                // "30" and 13/10 gives 1"3. Shorter ones are shown as a fraction, e.g. 1/250 gives
                // "1/250".
                if (((float)numerator / denominator) > 0.25f) {
                    // Integer remainder and division here throw DivideByZeroException when the
                    // denominator is 0.
                    if (numerator % denominator == 0) {
                        setTv(String.Format("{0:d}", numerator / denominator));
                    } else {
                        setTv(String.Format("{0:d}\"{1:d}", numerator / denominator, numerator % denominator));
                    }
                } else {
                    setTv(String.Format("{0:d}/{1:d}", numerator, denominator));
                }

                //Set the ExpComp.
                numerator = info.mExpCompNumerator;
                denominator = info.mExpCompDenominator;
                if (numerator == 0) {
                    setExpComp(String.Format("{0:d}", numerator));
                } else {
                    // The sign is written out separately and the value is made positive, so the
                    // whole and fraction parts are never negative. For example, -4/3 gives
                    // "-1+1/3", -2/3 gives "-2/3" and 6/3 gives "+2".
                    String sign = numerator < 0 ? "-" : "+";
                    numerator = Math.Abs(numerator);
                    if (numerator % denominator == 0) {
                        setExpComp(String.Format(sign + "{0:d}", numerator / denominator));
                    } else if (numerator > denominator) {
                        setExpComp(String.Format("{0}{1:d}+{2:d}/{3:d}", new object[] { sign, numerator / denominator, numerator % denominator, denominator }));
                    } else {
                        setExpComp(String.Format("{0}{1:d}/{2:d}", sign, numerator, denominator));
                    }
                }

                // set the movie duration.
                if (info.mMovieDuration != 0) {
                    // The duration is in milliseconds and is shown as minutes and whole seconds,
                    // e.g. 125500 gives 2'5". Any part under a second is dropped, and a zero
                    // duration leaves the old value in place.
                    int min = info.mMovieDuration / (60 * 1000);
                    int sec = (info.mMovieDuration % (60 * 1000)) / 1000;
                    setMovieDuration(String.Format("{0:d}'{1:d}\"", min, sec));
                }

                // set orientation.
                setOrientation(info.mOrientation);

                // set other camera.
                this.setIsOtherCamera(info.mIsOtherCamera);

                // set the image quality.
                int quality = info.mImageQuality;
                if (getItemType() == ItemType.EOS_ITEM_TYPE_MOVIE) {
                    // For movies the low 24 bits of the quality are all set to one and only the
                    // top byte from the camera is kept, e.g. 0x12000000 becomes 0x12FFFFFF.
                    quality = quality | 0x00FFFFFF;
                }
                setImageQuality(quality);

                // set shooting time.
                setShootingTime(info.mShootingTime);

                // set trimmed.
                setIsTrimming(info.mIsTrimming);

                // GPS Data.
                Dictionary<String, Object> gps = new Dictionary<string, object>();
                // The cast throws if mGps holds any other type. A null value skips the block, and
                // the item then gets no GPS data.
                EDSDK.GpsInfo gpsInfo = (EDSDK.GpsInfo)(info.mGps);

                if (gpsInfo != null) {
                    if (gpsInfo.mGPSStatus != null) {
                        gps[EOS_ITEM_GPS_STATUS] = gpsInfo.mGPSStatus;
                    }
                    // Altitude and its reference use -1 to mean absent, while latitude and
                    // longitude use 0. So a position that is exactly zero is never stored.
                    if (gpsInfo.mGPSAltitude != -1) {
                        gps[EOS_ITEM_GPS_ALTITUDE] = gpsInfo.mGPSAltitude;
                    }
                    if (gpsInfo.mGPSAltitudeRef != -1) {
                        gps[EOS_ITEM_GPS_ALTITUDE_REF] = gpsInfo.mGPSAltitudeRef;
                    }
                    if (gpsInfo.mGPSLatitude != 0) {
                        gps[EOS_ITEM_GPS_LATITUDE] = gpsInfo.mGPSLatitude;
                    }
                    if (gpsInfo.mGPSLatitudeRef != null) {
                        gps[EOS_ITEM_GPS_LATITUDE_REF] = gpsInfo.mGPSLatitudeRef;
                    }
                    if (gpsInfo.mGPSLongitude != 0) {
                        gps[EOS_ITEM_GPS_LONGITUDE] = gpsInfo.mGPSLongitude;
                    }
                    if (gpsInfo.mGPSLongitudeRef != null) {
                        gps[EOS_ITEM_GPS_LONGITUDE_REF] = gpsInfo.mGPSLongitudeRef;
                    }
                    if (gpsInfo.mGPSDateStamp != null) {
                        gps[EOS_ITEM_GPS_DATESTAMP] = gpsInfo.mGPSDateStamp;
                    }
                    if (gpsInfo.mGPSTimeStamp != null) {
                        gps[EOS_ITEM_GPS_TIMESTAMP] = gpsInfo.mGPSTimeStamp;
                    }
                }
                // An empty dictionary is stored as null, so callers can test getGps() for null to
                // find out whether the item has any GPS data.
                setGps(gps.Count == 0 ? null : gps);
            }
        }

        /**
        * Acquire the Av. 
        * 
        * @return Av 
        */
        public String getAv()
        {
            return mAv;
        }

        /**
        * set the Av.
        * 
        * @param inAv Aperture value      
        */
        public void setAv(String inAv)
        {
            mAv = inAv ;
        }

        /**
        * Acquire the Tv. 
        * 
        * @return Tv 
        */
        public String getTv()
        {
            return mTv;
        }

        /**
        * set the Tv.
        * 
        * @param inTv Shutter speed      
        */
        public void setTv(String inTv)
        {
            mTv = inTv;
        }

        /**
        * Acquire the ISO.
        * 
        * @return ISO
        */
        public String getISO()
        {
            return mISO;
        }

        /**
        * set the ISO.
        * 
        * @param inISO ISOSpeed
        */
        public void setISO(String inISO)
        {
            mISO = inISO ;
        }

        /**
        * Acquire the ExpComp.
        * 
        * @return Exposure compensation
        */
        public String getExpComp()
        {
            return mExpComp;
        }

        /**
        * set the ExpComp.
        * 
        * @param inExpComp Exposure compensation
        */
        public void setExpComp(String inExpComp)
        {
            mExpComp = inExpComp;
        }

        /**
        * Acquire the orientation.
        * 
        * @return orientation
        */
        public int getOrientation()
        {
            return mOrientation;
        }

        /**
        * set the orientation..
        * 
        * @param inOrientation orientation
        */
        public void setOrientation(int inOrientation)
        {
            mOrientation = inOrientation;
        }

        /**
        * Acquire the attributes.
        * 
        * @return Attribute
        */
        public int getAattribute()
        {
            return mAttribute;
        }

        /**
        * set the attributes.
        * 
        * @param inAttribute Attribute
        */
        public void setAttribute(int inAttribute)
        {
            mAttribute = inAttribute;
            // Only the read-only bit decides write protection; the hidden, system and archive bits
            // do not affect it.
            mIsWriteProtect = ((inAttribute & EOS_ITEM_ATTRIBUTE_READONLY) == EOS_ITEM_ATTRIBUTE_READONLY);
        }

        /**
        * Acquire the other camera file flag.
        * 
        * @return [true:other camera, false:same camera]
        */
        public bool getIsOtherCamera()
        {
            return mIsOtherCamera;
        }

        /**
        * set the other camera file flag.
        * 
        * @param inIsOtherCamera [true:other camera, false:same camera]
        */
        public void setIsOtherCamera(bool inIsOtherCamera)
        {
            mIsOtherCamera = inIsOtherCamera;
        }

        /**
        * Acquire the quality.
        * 
        * @return quality
        */
        public int getImageQuality()
        {
            return mImageQuality;
        }

        /**
        * set the quality.
        * 
        * @param inImageQuality Quality
        */
        public void setImageQuality(int inImageQuality)
        {
            mImageQuality = inImageQuality;
        }

        /**
        * Acquire the movie length.
        * 
        * @return Movie length
        */
        public String getMovieDuration()
        {
            return mMovieDuration;
        }

        /**
        * set the movie length.
        * 
        * @param inMovieDuration Movie length
        */
        public void setMovieDuration(String inMovieDuration)
        {
            mMovieDuration = inMovieDuration;
        }

        /**
        * Acquire the write-protect setting state of the image from the other parameters. 
        * 
        * @return Write protect. [TRUE:protect, FALSE:not protect]
        */
        public bool getIsWriteProtect()
        {
            return mIsWriteProtect;
        }

        /**
        * Acquire whether it is possible to access to the image.
        * 
        * @return EOS_ITEM_SUPPORT_NOT_INIT : Not initialized<br/>
        * EOS_ITEM_SUPPORT_OK : Item is supported.<br/>
        * EOS_ITEM_SUPPORT_NG : Item is not supported.
        */
        public int getItemSupport()
        {
            return mItemSupport;
        }

        /**
        * set whether it is possible to access to the image.
        * 
        * @param inItemSupport [EOS_ITEM_SUPPORT_NOT_INIT : Not initialized, EOS_ITEM_SUPPORT_OK : Supported. EOS_ITEM_SUPPORT_NG : Not support]
        */
        public void setItemSupport(int inItemSupport)
        {
            mItemSupport = inItemSupport;
        }

        /**
        * Acquire the GPS information.
        * 
        * @return GPS information.
        */
        public Dictionary<String, Object> getGps()
        {
            return mGps;
        }

        /**
        * set the GPS information.
        * 
        * @param inGps GPS information
        */
        public void setGps(Dictionary<String, Object> inGps)
        {
            mGps = inGps;
        }

        /**
        * get the trimming information.
        * 
        * @return [true:trimming, flase:no trimming]
        */
        public bool getIsTrimming()
        {
            return mIsTrimming;
        }

        /**
        * set the trimming information.
        * 
        * @param inIsTrimming [true:trimming, flase:no trimming]
        */
        public void setIsTrimming(bool inIsTrimming)
        {
            mIsTrimming = inIsTrimming;
        }

        /**
        * Acquire the Image size.
        * 
        * @return Image size
        */
        public long getImageSize()
        {
            // The size is read under the same lock on this item as the delete request flag,
            // although the constructor is the only place that writes it.
            lock (this) {
                return mImageSize;
            }
        }

        /**
        * Acquire the item group type.
        * 
        * @return type
        */
        public EOSGroupType getGroupType()
        {
            return mGroupType;
        }


        /**
        * Destructor. <br/>
        * Release Directory item pointer and Directory item pointer of the parent acquired from the camera.
        */
        ~EOSItem() 
        {

            // The finalizer gives back the one retain that each setter took for each stored
            // pointer, and then clears the field so that the same pointer is never released twice.
            if (mItemRef != EDSDK.OBJ_NULL)
            {
                EDSDK.EdsRelease(mItemRef);
                mItemRef = EDSDK.OBJ_NULL;
            }

            if (mParentItemRef != EDSDK.OBJ_NULL)
            {
                EDSDK.EdsRelease(mParentItemRef);
                mParentItemRef = EDSDK.OBJ_NULL;
            }

            if (mVolumeRef != EDSDK.OBJ_NULL)
            {
                EDSDK.EdsRelease(mVolumeRef);
                mVolumeRef = EDSDK.OBJ_NULL;
            }
        }


        public static String getSuffix(String fileName)
        {
            String suffix = null;

            if (fileName != null)
            {
                // Path.GetExtension returns the extension including its leading dot, e.g.
                // "IMG_0001.JPG" gives ".JPG". Removing the first character leaves "JPG". A name
                // without an extension gives an empty string, so the result stays null.
                String ext = Path.GetExtension(fileName);

                if ((ext != null) && ext.Length >= 1)
                {
                    suffix = ext.Remove(0, 1);
                }
            }

            return suffix;
        }

    }
}
