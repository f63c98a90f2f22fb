using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace com.selnevel.eos
{
    /// <summary>
    /// EOS Item Database Class
    /// </summary>
    public class EOSItemDatabase
    {

        /**
         * @brief Define a constant for the EOS Database
         */
        public const string EOS_ITEM_DATABASE = "EOS_ITEM_DATABASE";

        /**
         * @brief define a constant for the EOS change information
         */
        public const string EOS_CHANGE_INFO = "EOS_CHANGE_INFO";

        // list of items
        private List<EOSItem> mItemList;

        // list of items in the target storage
        private List<EOSItem> mTargetStorageItemList;

        // list of folders in the target storage
        private List<EOSItem> mTargetStorageFolderList;

        private EOSStorageInfo mTargetStorage;

        // filter for notification of change
        private int mFilterNotifyChangeInfo = 0;

        // cache of DatabaseInfo
        private EOSItemDatabaseInfo mCachedItemDatabaseInfo;


        // state of rating
        private RatingState mRatingState = RatingState.EOS_RATING_STATE_NOT_COMPLETE;

        // information to be displayed
        private EOSShowLimitedInfo mShowLimitedInfo = null;

        // initialized flag
        private bool mIsInitialized = false;







        /**
         * @brief Create a new Instance of EOSItemDatabase with Empty.
         */
        public static EOSItemDatabase NewInstanceWithEmpty()
        {
            // The empty instance has a zero volume reference and is marked not initialized, so
            // updateDirectoryItemRef replaces its whole item list rather than only one folder.
            return new EOSItemDatabase(new EOSStorageInfo(IntPtr.Zero, 0), null, false);
        }




        /**
         * @brief Private constructor of EOSItemDatabase.
         */
        private EOSItemDatabase()
        {
            mItemList = new List<EOSItem>();
            mTargetStorageItemList = new List<EOSItem>();
            mTargetStorageFolderList = new List<EOSItem>();
        }





        /**
         * @brief Get the filter of the notification of change.
         * @return the filter of the notification of change
         */
        public virtual int getFilterNotifyChangeInfo() { return mFilterNotifyChangeInfo; }



        /**
         * @brief Set the filter of the notification of change.
         */
        public virtual void setFilterNotifyChangeInfo(int inFilterNotifyChangeInfo) { mFilterNotifyChangeInfo = inFilterNotifyChangeInfo; }




        /**
         * @brief Get the initialized flag.
         * @return The initialized flag
         */
        internal virtual bool getIsInitialized() { return mIsInitialized; }


        /**
         * @brief Constructor of EOSItemDatabase.
         * @param[in] inTargetStorage The storage to read the files.
         * @param[in] inShowLimitedValue The information to be displayed.
         */
        internal EOSItemDatabase(EOSStorageInfo inTargetStorage, Object inShowLimitedValue) : this(inTargetStorage, inShowLimitedValue, true) { }





        /**
         * @brief Constructor of EOSItemDatabase.
         * @param[in] inTargetStorage The storage to read the files.
         * @param[in] inShowLimitedValue The information to be displayed.
         * @param[in] inIsInitialized Whether the instance is initialized.
         */
        internal EOSItemDatabase(EOSStorageInfo inTargetStorage, Object inShowLimitedValue, bool inIsInitialized) : this()
        {
            mTargetStorage = inTargetStorage;
            // A storage that already has a catalog starts with ratings complete. Otherwise
            // updateCatalogInfo must finish before the ratings are usable.
            mRatingState = mTargetStorage.hasCatalog() ? RatingState.EOS_RATING_STATE_COMPLETE : RatingState.EOS_RATING_STATE_NOT_COMPLETE;
            // The value is cast unchecked, so anything other than an EOSShowLimitedInfo throws
            // InvalidCastException.
            if (inShowLimitedValue != null) mShowLimitedInfo = (EOSShowLimitedInfo)inShowLimitedValue;
            mIsInitialized = inIsInitialized;

        }




        /**
         * @brief Get the storage to read the files.
         * @return The storage to read the files
         */
        public EOSStorageInfo getTargetStorage() { return mTargetStorage; }



        /**
         * @brief Clear the cache.
         */
        public virtual void clearCache() { mCachedItemDatabaseInfo = null; }


        /**
         * @brief Get the rating state.
         * @return The rating status
         */
        public virtual RatingState getRatingState() { return mRatingState; }




        /**
         * @brief Constant of the comparison of the EOSItem.
         */
        private class EOSItemComparator : IComparer<EOSItem>
        {
            // sorting order
            protected internal DatabaseOrder mOrder;


            /**
             * @brief Constructor of EOSItemComparator.
             * @param[in] inOrder Sorting order
             */
            internal EOSItemComparator(DatabaseOrder inOrder) { mOrder = inOrder; }


            /**
             * @brief Comparison item.
             * @param[in] item0 The first item to compare
             * @param[in] item1 The second item to compare
             * @return An integer that indicates the relationship between the two items being compared
             */
            public virtual int compareItems(EOSItem item0, EOSItem item1) { return 0; }

            /**
             * @brief This method is implementation of {@link Comparator#compare(Object,Object)}
             */
            public int Compare(EOSItem arg0, EOSItem arg1)
            {
                int result = 0;
                // This base class is sorted through the generic List.Sort. The non-generic
                // overload below only casts its arguments.
                if ((arg0 == null) && (arg1 == null)) { result = 0; }
                else if ((arg0 == null) && (arg1 != null)) { result = 1; }
                else if ((arg0 != null) && (arg1 == null)) { result = -1; }
                else { result = compareItems(arg0, arg1); }
                // Nulls are ordered after items, but the final negation for descending order also
                // moves them to the front.
                return (mOrder == DatabaseOrder.EOS_ORDER_LOW_TO_HIGH) ? result : -result;
            }

            public int Compare(object x, object y)
            {
                return Compare((EOSItem)x, (EOSItem)y);
            }
        }


        /**
         * @brief Comparator of hashcode.
         */
        private class EOSItemObjectIDComparator : EOSItemComparator
        {
            /**
             * @brief Constructor of EOSItemComparator.
             * @param[in] inOrder Sorting order
             */
            internal EOSItemObjectIDComparator(DatabaseOrder inOrder) : base(inOrder) { }


            /**
             * @brief Comparison item.
             * @param[in] item0 The first item to compare
             * @param[in] item1 The second item to compare
             * @return An integer that indicates the relationship between the two items being compared
             */
            public override int compareItems(EOSItem item0, EOSItem item1)
            {
                // Subtraction can overflow for IDs far apart, such as 0x7FFFFFF0 - (-16), and the
                // sign would then flip. This is the order that RAW+JPEG pairing depends on.
                return item0.getObjectID() - item1.getObjectID();
            }
        }


        /**
         * @brief Comparator of file number.
         */
        private class EOSItemFileNumberComparator : EOSItemComparator
        {
            /**
             * @brief Constructor of EOSItemComparator.
             * @param[in] inOrder Sorting order
             */
            internal EOSItemFileNumberComparator(DatabaseOrder inOrder) : base(inOrder) { }


            /**
             * @brief Comparison item.
             * @param[in] item0 The first item to compare
             * @param[in] item1 The second item to compare
             * @return An integer that indicates the relationship between the two items being compared
             */
            public override int compareItems(EOSItem item0, EOSItem item1)
            {
                return item0.getFileNumber() - item1.getFileNumber();
            }
        }


        /**
         * @brief Comparator of rating.
         */
        private class EOSItemRatingComparator : EOSItemComparator
        {
            /**
             * @brief Constructor of EOSItemComparator.
             * @param[in] inOrder Sorting order
             */ 
            internal EOSItemRatingComparator(DatabaseOrder inOrder) : base(inOrder) { }


            /**
             * @brief Comparison item.
             * @param[in] item0 The first item to compare
             * @param[in] item1 The second item to compare
             * @return An integer that indicates the relationship between the two items being compared
             */
            public override int compareItems(EOSItem item0, EOSItem item1)
            {
                return item0.getRating().CompareTo(item1.getRating());
            }
        }


        /**
         * @brief Comparator of date.
         */
        private class EOSItemDateComparator : EOSItemComparator
        {
            /**
             * @brief Constructor of EOSItemComparator.
             * @param[in] inOrder Sorting order
             */
            internal EOSItemDateComparator(DatabaseOrder inOrder) : base(inOrder) { }


            /**
             * @brief Comparison item.
             * @param[in] item0 The first item to compare
             * @param[in] item1 The second item to compare
             * @return An integer that indicates the relationship between the two items being compared
             */
            public override int compareItems(EOSItem item0, EOSItem item1)
            {
                return (item0.getShootingDate()).CompareTo(item1.getShootingDate());
            }
        }


        /**
         * @brief Constant of the comparison item of the EOSIetmDatabaseInfo.
         */
        private class EOSItemDatabaseInfoComparator : IComparer<Object>
        {
            // sorting order
            protected internal DatabaseOrder mOrder;
            // information type
            protected internal DatabaseInfoType mInfoType;


            /**
             * @brief Construct of EOSItemDatabaseComparator.
             * @param[in] inOrder Sorting order
             * @param[in] inInfoType Information type
             */
            public EOSItemDatabaseInfoComparator(DatabaseOrder inOrder, DatabaseInfoType inInfoType)
            {
                mOrder = inOrder;
                mInfoType = inInfoType;
            }


            /**
             * @brief Compare items by the information type.
             * @param[in] item0 The first item to compare
             * @param[in] item1 The second item to compare
             * @return An integer that indicates the relationship between the two items being compared
             */
            protected internal virtual int compareItems(Object item0, Object item1)
            {
                int result = 0;

                switch (mInfoType)
                {
                    case DatabaseInfoType.EOS_DATABASE_INFO_DIRECTORY:
                        // Ordinal comparison, so folder names sort by character code and
                        // case-sensitively: "B" sorts before "a".
                        result = string.CompareOrdinal(((EOSFolderInfo)item0).getName(), ((EOSFolderInfo)item1).getName());
                        break;
                    case DatabaseInfoType.EOS_DATABASE_INFO_RATING:
                        result = ((EOSRatingInfo)item0).getRating().CompareTo(((EOSRatingInfo)item1).getRating());
                        break;
                    case DatabaseInfoType.EOS_DATABASE_INFO_DATE_YEAR_MONTH_DAY:
                        result = ((EOSDateInfo)item0).getYear() - ((EOSDateInfo)item1).getYear();
                        if (result == 0)
                        {
                            result = ((EOSDateInfo)item0).getMonth() - ((EOSDateInfo)item1).getMonth();
                            if (result == 0)
                                result = ((EOSDateInfo)item0).getDay() - ((EOSDateInfo)item1).getDay();
                        }
                        break;
                    case DatabaseInfoType.EOS_DATABASE_INFO_DATE_YEAR_MONTH:
                        result = ((EOSDateInfo)item0).getYear() - ((EOSDateInfo)item1).getYear();
                        if (result == 0)
                            result = ((EOSDateInfo)item0).getMonth() - ((EOSDateInfo)item1).getMonth();
                        break;
                    case DatabaseInfoType.EOS_DATABASE_INFO_DATE_YEAR:
                        result = ((EOSDateInfo)item0).getYear() - ((EOSDateInfo)item1).getYear();
                        break;
                }

                return result;
            }


            /**
             * @brief This method is implementation of {@link Comparator#Compare(Object,Object)}
             */
            public int Compare(Object arg0, Object arg1)
            {
                int result = 0;
                if ((arg0 == null) && (arg1 == null)) { result = 0; }
                else if ((arg0 == null) && (arg1 != null)) { result = 1; }
                else if ((arg0 != null) && (arg1 == null)) { result = -1; }
                else { result = compareItems(arg0, arg1); }
                return mOrder.Equals(DatabaseOrder.EOS_ORDER_LOW_TO_HIGH) ? result : -result;
            }
        }


        /**
         * @brief Information on the sorted database items.
         *
         * This information structure is used when the sorting is carried out in each order.
         */
        public class EOSItemDatabaseInfo
        {
            // sorting order
            private DatabaseOrder mOrder;
            // information type
            private DatabaseInfoType mInfoType;
            // A list of EOSFolderInfo, EOSRatingInfo, or EOSDateInfo
            private List<Object> mInfoList;


            /**
             * @brief Constructor of EOSItemDatabaseInfo.
             * @param[in] inOrder Sorting order
             * @param[in] inInfoType Database information type
             * @param[in] inInfoList The storage to read the files
             */
            public EOSItemDatabaseInfo(DatabaseOrder inOrder, DatabaseInfoType inInfoType, List<Object> inInfoList)
            {
                mOrder = inOrder;
                mInfoType = inInfoType;
                mInfoList = inInfoList;
            }



            /**
             * @brief Get the sorting order.
             * @return The sorting order
             */
            public virtual DatabaseOrder getOrder() { return mOrder; }



            /**
             * @brief Set the sorting order.
             * @param[in] inOrder The sorting order
             */
            internal virtual void setOrder(DatabaseOrder inOrder) { mOrder = inOrder; }



            /**
             * @brief Get the list of EOSFolderInfo, EOSRatingInfo, or EOSDateInfo..
             * @return The list of EOSFolderInfo, EOSRatingInfo, or EOSDateInfo
             */
            public List<Object> getInfoList() { return mInfoList; }



            /**
             * @brief Get the information type.
             * @return The information type
             */
            public DatabaseInfoType getInfoType() { return mInfoType; }
        }




        /**
         * @brief Folder information.
         *
         */
        public class EOSFolderInfo
        {
            // an IntPtr to a file or folder
            private IntPtr mItemRef;
            // folder name
            private string mName;
            // item list
            private List<EOSItem> mItems;




            /**
             * @brief Get the IntPtr to a File or Folder.
             * @return IntPtr to a file or folder
             */
            internal virtual IntPtr getDirectoryItemRef() { return mItemRef; }



            /**
             * @brief Get the folder name.
             * @return The folder name
             */
            public virtual string getName() { return mName; }


            /**
             * @brief Get the number of items.
             * @return The number of items
             */
            public virtual int getCount() { return mItems.Count; }




            /**
             * @brief Constructor of EOSFolderInfo.
             * @param[in] inName The folder name
             * @param[in] inItemRef IntPtr to a file or folder
             */
            internal EOSFolderInfo(string inName, IntPtr inItemRef)
            {
                mItemRef = inItemRef;
                // The folder reference is retained here and released in the finalizer, so each
                // EOSFolderInfo holds its own count on the native object until it is collected.
                EDSDK.EdsRetain(mItemRef);
                mName = inName;
                mItems = new List<EOSItem>();
            }


            /**
             * @brief Get the item list.
             * @return The item list
             */
            public List<EOSItem> getItems() { return mItems; }


            /**
             * @brief Destructor of EOSFolderInfo. Releases the folder reference.
             */
            ~EOSFolderInfo()
            {
                // The release runs on the finalizer thread whenever the object is collected, not
                // when the database info is discarded.
                if (mItemRef != EDSDK.OBJ_NULL)
                {
                    EDSDK.EdsRelease(mItemRef);
                    mItemRef = EDSDK.OBJ_NULL;
                }
            }
        }



        /**
         * @brief Rating information.
         */
        public class EOSRatingInfo
        {
            // rating value
            private EOSItem.RatingValue mRating;

            // item list
            private List<EOSItem> mItems;


            /**
             * @brief Get the rating value.
             * @return The rating value
             */
            public virtual EOSItem.RatingValue getRating() { return mRating; }



            /**
             * @brief Get the number of items.
             * @return The number of items
             */
            public virtual int getCount() { return mItems.Count; }



            /**
             * @brief Constructor of EOSRatingInfo
             * @param[in] inRating The rating value
             */
            internal EOSRatingInfo(EOSItem.RatingValue inRating)
            {
                mRating = inRating;
                mItems = new List<EOSItem>();
            }


            /**
             * @brief Get the item list.
             * @return The item list
             */
            public virtual List<EOSItem> getItems() { return mItems; }
        }




        /**
         * @brief Date information
         */
        public class EOSDateInfo
        {
            // date information
            private DatabaseInfoType mDateInfoType;

            /*
             * @brief date 
             */
            private long mDate;

            /*
             * @brief Year
             */
            private int mYear;

            /**
             * @brief Month
             */
            private int mMonth;

            /**
             * @brief day
             */
            private int mDay;

            /**
             * @brief item list
             */
            private List<EOSItem> mItems;

            /**
             * @brief Get the Date information.
             * @return date information
             */
            public virtual DatabaseInfoType getDateInfoType() { return mDateInfoType; }

            /**
             * @brief Get the date.
             * @return The date
             */
            internal virtual long getDate() { return mDate; }

            /**
             * @brief Get the year.
             * @return The year
             */
            public virtual int getYear() { return mYear; }

            /**
             * @brief Get the month.
             * @return The month
             */
            public virtual int getMonth() { return mMonth; }

            /**
             * @brief Get the day.
             * @return the day
             */
            public virtual int getDay() { return mDay; }

            /**
             * @brief Get the number of items.
             * @return count
             */
            public virtual int getCount() { return mItems.Count; }

            /**
             * @brief Get the item list
             * @return The item list
             */
            public List<EOSItem> getItems() { return mItems; }



            /**
             * @brief Constructor of EOSDateInfo
             * @param[in] inYear The year
             * @param[in] inMonth The month
             * @param[in] inDay The day
             */
            internal EOSDateInfo(long inDate, int inYear, int inMonth, int inDay)
            {

                mDate = inDate;
                mYear = inYear;
                mMonth = inMonth;
                mDay = inDay;
                // -1 marks a date part that is not used. The part given as -1 decides which
                // granularity this entry reports, and it must match the grouping that created it.
                if ((mDay == -1) && (mMonth == -1))
                {
                    mDateInfoType = DatabaseInfoType.EOS_DATABASE_INFO_DATE_YEAR;
                }
                else if (mDay == -1)
                {
                    mDateInfoType = DatabaseInfoType.EOS_DATABASE_INFO_DATE_YEAR_MONTH;
                }
                else
                {
                    mDateInfoType = DatabaseInfoType.EOS_DATABASE_INFO_DATE_YEAR_MONTH_DAY;
                }

                mItems = new List<EOSItem>();
            }
        }


        /**
         * @brief Information type.
         */
        public enum DatabaseInfoType
        {
            /**
             * @brief Display information partitioned by folder.
             */
            EOS_DATABASE_INFO_DIRECTORY,
            /**
             * @brief Displays information partitioned by the evaluation.
             */
            EOS_DATABASE_INFO_RATING,
            /**
             * @brief Information partitioned by the year, month and day.
             */
            EOS_DATABASE_INFO_DATE_YEAR_MONTH_DAY,
            /**
             * @brief Displays information partitioned by year and month.
             */
            EOS_DATABASE_INFO_DATE_YEAR_MONTH,
            /**
             * @brief information partitioned by the year.
             */
            EOS_DATABASE_INFO_DATE_YEAR,
        }



        internal class EOSShowLimitedInfo
        {
            /*
             * @brief Displayed image type
             */
            public Int32 mShowImageType;

            /*
             * @brief days of set information
             */
            public Int32 mDays;

            /*
             * @brief rating value
             */
            public Int32 mRating;

            /*
             * @brief photo selection start position 
             */
            public Int32 mStartImage;

            /*
             * @brief photo selection end position
             */
            public Int32 mEndImage;

            /**
             * @brief Camera local time
             */
            public DateTime mCameraLocalTime;

            /*
             * @brief Constructor of EOSShowLimitedInfo
             * @param[in] inValue Information on the set value
             * @param[in] inCameraLocalTime Time to the camera
             */
            internal EOSShowLimitedInfo(Int32[] inValue, DateTime inCameraLocalTime)
            {
                // Expects at least five values in the order: show type, days, rating, start image,
                // end image. A shorter array throws IndexOutOfRangeException.
                mShowImageType = inValue[0];
                mDays = inValue[1];
                mRating = inValue[2];
                mStartImage = inValue[3];
                mEndImage = inValue[4];
                mCameraLocalTime = inCameraLocalTime;
            }
        }


        /**
         * @brief Sorting order.
         */
        public enum DatabaseOrder
        {
            /**
             * @brief Sort in ascending order.
             */
            EOS_ORDER_LOW_TO_HIGH,
            /**
             * @brief Sort in descending order.
             */
            EOS_ORDER_HIGH_TO_LOW,
        }



        /**
         * @brief Group filter.
         */
        public enum GroupFilter
        {
            /**
             * @brief No filter.
             */
            EOS_GROUP_FILTER_NONE,
            /**
             * @brief Filter for RAW and JPEG.
             */
            EOS_GROUP_FILTER_RAW_AND_JPEG,
            /**
             * @brief Filter for creative shot.
             */
            EOS_GROUP_FILTER_CREATIVE_SHOT,
            /**
             * @brief Filter for continuous shooting.
             */
            EOS_GROUP_FILTER_CONTI_SHOT,
            /**
             * @brief Filter for time lapse.
             */
            EOS_GROUP_FILTER_TIME_LAPSE,
        }


        /**
         * @brief The state of the rating.
         *
         * Getting the rating from a file in the catalog. When done, the rating of the item being has changed Delegate is called.
         */
        public enum RatingState
        {
            /**
             * @brief Not complete.
             */
            EOS_RATING_STATE_NOT_COMPLETE,
            /**
             * @brief Complete.
             */
            EOS_RATING_STATE_COMPLETE,
        }



        /**
         * @brief Append an item to the item list of the target storage.
         * A RAW and JPEG pair is combined into one item.
         * @param[in] inItem The item to be appended
         */
        private void appendStorageItemList(EOSItem inItem)
        {
            // Music items are never added to the visible item list, but the pairing logic above
            // still allows for one to be present as the last entry.
            if (inItem.getItemType() != EOSItem.ItemType.EOS_ITEM_TYPE_MUSIC)
            {
                bool isAppend = true;
                if (mTargetStorageItemList.Count > 0)
                {
                    int index = mTargetStorageItemList.Count - 1;
                    EOSItem lastItem = mTargetStorageItemList[index];
                    // Pairing only ever looks at the last appended entry, so it works only because
                    // updateDatabaseItems first sorts by object ID, which keeps the members of a
                    // group adjacent. Items added later through addItem are paired only if they
                    // arrive directly after their partner.
                    if (!ReferenceEquals(inItem, lastItem) && inItem.getGroupID() == lastItem.getGroupID())
                    {
                        // A music item carrying the same group ID can sit between the two halves
                        // of a pair, so the check steps back one slot. If the slot before it
                        // belongs to another group, or there is no such slot, no pairing is done.
                        if (lastItem.getItemType() == EOSItem.ItemType.EOS_ITEM_TYPE_MUSIC)
                        {
                            if (index - 1 >= 0)
                            {
                                index--;
                                lastItem = mTargetStorageItemList[index];
                                if (inItem.getGroupID() != lastItem.getGroupID()) lastItem = null;
                            }
                            else
                            {
                                lastItem = null;
                            }
                        }

                        if (lastItem != null)
                        {
                            if (lastItem.getGroupType() == EOSItem.EOSGroupType.EOS_GROUP_TYPE_RAW_AND_JPEG && inItem.getGroupType() == EOSItem.EOSGroupType.EOS_GROUP_TYPE_RAW_AND_JPEG)
                            {
                                // The RAW+JPEG pair is resolved by looking only at characters 8 to
                                // 11 of the previous item's name, so this assumes an 8.3 style
                                // name such as "IMG_0001.JPG" where the dot sits at index 8. A
                                // shorter name throws ArgumentOutOfRangeException here, and
                                // nothing in this method catches it.
                                string extension = lastItem.getItemName().Substring(8, 4);
                                // When the earlier item is not a JPEG, it is treated as the RAW
                                // half of the pair. The new item takes it as its group item and
                                // replaces it in the list, so the pair shows as a single entry.
                                if (!extension.ToUpper().Equals(".JPG"))
                                {
                                    inItem.setGroupItem(lastItem);
                                    mTargetStorageItemList.RemoveAt(mTargetStorageItemList.Count - 1);
                                }
                                else
                                {
                                    // When the earlier item is the JPEG, it stays in the list and
                                    // absorbs the new item, and the new item is not appended.
                                    // Either way the pair occupies exactly one slot.
                                    isAppend = false;
                                    lastItem.setGroupItem(inItem);
                                }
                            }
                        }
                    }
                }

                // The display limit is applied only to items that would otherwise be appended. An
                // item that was merged into the previous entry is never tested against it.
                if (isAppend) isAppend = isShowLimitedInfo(inItem);
                if (isAppend) mTargetStorageItemList.Add(inItem);
            }
        }



        /**
         * @brief Rebuild the item list and the folder list of the target storage.
         */
        private void updateDatabaseItems()
        {
            mTargetStorageItemList.Clear();
            mTargetStorageFolderList.Clear();

            // The sort by ascending object ID is what appendStorageItemList relies on to see the
            // two halves of a RAW+JPEG group next to each other.
            mItemList.Sort(new EOSItemObjectIDComparator(DatabaseOrder.EOS_ORDER_LOW_TO_HIGH));

            foreach (EOSItem item in mItemList)
            {
                if (item.getVolumeRef() == mTargetStorage.VolumeRef)
                {
                    if (item.getItemType() == EOSItem.ItemType.EOS_ITEM_TYPE_NONE)
                    {
                        // These top-level system folders are never listed as user folders, here or
                        // in addItem.
                        if (item.getItemName() != "DCIM" && item.getItemName() != "MISC" && item.getItemName() != "EOSMISC" && item.getItemName() != "MUSIC")
                        {
                            mTargetStorageFolderList.Add(item);
                        }
                    }
                    else
                    {
                        string suffix = EOSItem.getSuffix(item.getItemName());
                        // MRK and FI2 side files and files without an extension are never listed,
                        // here or in addItem.
                        if (suffix != null && !suffix.ToUpper().Equals("MRK") && !suffix.ToUpper().Equals("FI2"))
                        {
                            appendStorageItemList(item);
                        }
                    }
                }
            }
        }



        /**
         * @brief Change the storage to read the files.
         * The directory tree of the new storage is read, and the event of the change is sent when done.
         * @param[in] inTargetStorage The new storage
         * @return The error
         */
        public virtual EOSError changeTargetStorage(EOSStorageInfo inTargetStorage)
        {
            EOSError error = EOSError.NOERR;

            // Only a different instance triggers a reload. The storage and items are swapped
            // inside the completion handler, so until the command succeeds the database still
            // shows the old storage, and on failure it keeps it.
            if (!ReferenceEquals(mTargetStorage, inTargetStorage))
            {
                EOSCamera camera = EOSCore.getInstance().getConnectedCamera();
                try
                {
                    EOSException.throwIfNull_(camera, EOSError.NOTCONNECTEDERROR);
                    EOSException.throwIf_(!camera.isConnected(), EOSError.NOTCONNECTEDERROR);
                    // When the call cannot be posted, the error is returned at once. Success only
                    // means the command was posted, not that the tree was read.
                    EOSException.throwIfNull_(inTargetStorage, new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_OPERATED_NOT_EXIST_TARGET));

                    /* Create a command */
                    EOSDirectoryTreeCommand command = new EOSDirectoryTreeCommand(camera, inTargetStorage.VolumeRef, EDSDK.OBJ_NULL);

                    /* Set the completion handler */
                    command.setCompletion(inCommand =>
                    {
                        EOSDirectoryTreeCommand commandDirectoryTree = (EOSDirectoryTreeCommand)inCommand;

                        if (commandDirectoryTree.getError().ErrorID == 0)
                        {
                            mTargetStorage = inTargetStorage;
                            setItems(commandDirectoryTree.getItemList());

                            /* Send the events */
                            EOSEvent databaseEvent = new EOSEvent(EOSEvent.EventID.EOS_EVENT_DATABASE_TARGET_CHANGED, this);
                            EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, commandDirectoryTree.Camera, databaseEvent);
                        }
                    });

                    /* Publish the command */
                    EOSCommandProcessor.getInstance().postCommand(command);
                }
                catch (EOSException e)
                {
                    error = e.Error;
                }
                catch (Exception)
                {
                    error = EOSError.UNKNOWNERROR;
                }
            }

            return error;
        }



        /**
         * @brief Get the database information partitioned by the information type.
         * @param[in] inInfoType Information type
         * @param[in] inOrder Sorting order
         * @return The database information, or null on failure
         */
        public virtual EOSItemDatabaseInfo getDatabaseInfo(DatabaseInfoType inInfoType, DatabaseOrder inOrder)
        {
            IntPtr lastDirectoryRef = EDSDK.OBJ_NULL;
            Object lastInfo = null;
            List<Object> infoList = null;

            try
            {
                // Use the cache when the information type is the same
                if (mCachedItemDatabaseInfo != null)
                {
                    // The cache is keyed only on the info type. A different order re-sorts the
                    // cached list in place, so callers holding the earlier list see it reordered.
                    if (mCachedItemDatabaseInfo.getInfoType() == inInfoType)
                    {
                        if (mCachedItemDatabaseInfo.getOrder() != inOrder)
                        {
                            mCachedItemDatabaseInfo.getInfoList().Sort(new EOSItemDatabaseInfoComparator(inOrder, inInfoType));
                            mCachedItemDatabaseInfo.setOrder(inOrder);
                        }
                        return mCachedItemDatabaseInfo;
                    }
                }

                if (inInfoType == DatabaseInfoType.EOS_DATABASE_INFO_DIRECTORY)
                {
                    infoList = new List<Object>();
                    foreach (EOSItem folder in mTargetStorageFolderList)
                    {
                        EOSFolderInfo folderInfo = new EOSFolderInfo(folder.getItemName(), folder.getDirectoryItemRef());
                        infoList.Add(folderInfo);
                    }

                    foreach (EOSItem item in mTargetStorageItemList)
                    {
                        IntPtr parentRef = item.getParentDirectoryItemRef();
                        // Consecutive items usually share a folder, so the last matched folder is
                        // reused without scanning. An item whose parent matches no folder is
                        // silently dropped and leaves lastDirectoryRef unchanged.
                        if (lastDirectoryRef != parentRef)
                        {
                            foreach (Object info in infoList)
                            {
                                EOSFolderInfo folderInfo = (EOSFolderInfo)info;
                                if (parentRef == folderInfo.getDirectoryItemRef())
                                {
                                    lastDirectoryRef = parentRef;
                                    lastInfo = folderInfo;
                                    folderInfo.getItems().Add(item);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            ((EOSFolderInfo)lastInfo).getItems().Add(item);
                        }
                    }
                }
                else if (inInfoType == DatabaseInfoType.EOS_DATABASE_INFO_RATING)
                {
                    infoList = new List<Object>();
                    Array ratingValues = Enum.GetValues(typeof(EOSItem.RatingValue));
                    EOSRatingInfo[] ratingInfos = new EOSRatingInfo[ratingValues.Length];
                    for (int i = 0; i < ratingValues.Length; i++)
                    {
                        EOSItem.RatingValue rating = (EOSItem.RatingValue)ratingValues.GetValue(i);
                        if (rating != EOSItem.RatingValue.EOS_RATING_VALUE_NOT_RADY)
                        {
                            ratingInfos[i] = new EOSRatingInfo(rating);
                            infoList.Add(ratingInfos[i]);
                        }
                    }

                    foreach (EOSItem item in mTargetStorageItemList)
                    {
                        if (item.getRating() != EOSItem.RatingValue.EOS_RATING_VALUE_NOT_RADY)
                        {
                            // Indexing by (int)rating assumes the RatingValue enum values run
                            // 0..n-1 in declaration order, so the index matches the slot filled in
                            // the loop above. The NOT_RADY slot stays null and is skipped on both
                            // sides.
                            ratingInfos[(int)item.getRating()].getItems().Add(item);
                        }
                    }
                }
                else
                {
                    bool ignoreMonth = false;
                    bool ignoreDay = false;
                    int lastYear = 0;
                    int lastMonth = 0;
                    int lastDay = 0;
                    infoList = new List<Object>();

                    if (inInfoType == DatabaseInfoType.EOS_DATABASE_INFO_DATE_YEAR_MONTH)
                    {
                        ignoreDay = true;
                    }
                    else if (inInfoType == DatabaseInfoType.EOS_DATABASE_INFO_DATE_YEAR)
                    {
                        ignoreMonth = true;
                        ignoreDay = true;
                    }

                    foreach (EOSItem item in mTargetStorageItemList)
                    {
                        DateTime shootingDate = item.getShootingDate();
                        bool isFound = false;
                        int year = shootingDate.Year;
                        int month = shootingDate.Month;
                        int day = shootingDate.Day;

                        // The zero initial values never equal a real shooting date, so the first
                        // item always starts a lookup. Ignored parts count as equal, so in year
                        // mode 2020-03-01 and 2020-11-30 share a group.
                        bool isNewGroup = !((year == lastYear) && (ignoreMonth || month == lastMonth) && (ignoreDay || day == lastDay));
                        if (isNewGroup)
                        {
                            foreach (Object info in infoList)
                            {
                                EOSDateInfo dateInfo = (EOSDateInfo)info;
                                if ((dateInfo.getYear() == year) && (ignoreMonth || dateInfo.getMonth() == month) && (ignoreDay || dateInfo.getDay() == day))
                                {
                                    lastYear = dateInfo.getYear();
                                    lastMonth = dateInfo.getMonth();
                                    lastDay = dateInfo.getDay();
                                    lastInfo = dateInfo;
                                    dateInfo.getItems().Add(item);
                                    isFound = true;
                                    break;
                                }
                            }

                            if (!isFound)
                            {
                                // mDate holds the ticks since the 1970 epoch in 100 ns units, not
                                // milliseconds. The shooting date's Kind is not considered, so
                                // this is a raw tick difference.
                                EOSDateInfo newInfo = new EOSDateInfo(shootingDate.Ticks - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks, year, ignoreMonth ? -1 : month, ignoreDay ? -1 : day);
                                lastYear = newInfo.getYear();
                                lastMonth = newInfo.getMonth();
                                lastDay = newInfo.getDay();
                                lastInfo = newInfo;
                                newInfo.getItems().Add(item);
                                infoList.Add(newInfo);
                            }
                        }
                        else
                        {
                            ((EOSDateInfo)lastInfo).getItems().Add(item);
                        }
                    }
                }

                // Sorting happens after grouping, so each group's item list keeps storage order.
                // Only the groups themselves are ordered.
                infoList.Sort(new EOSItemDatabaseInfoComparator(inOrder, inInfoType));
                mCachedItemDatabaseInfo = new EOSItemDatabaseInfo(inOrder, inInfoType, infoList);
            }
            catch (Exception)
            {
                // Any failure discards the cache, and null is returned to the caller.
                mCachedItemDatabaseInfo = null;
            }

            return mCachedItemDatabaseInfo;
        }



        /**
         * @brief Get the items in the specified folder.
         * @param[in] inFolderName The folder name
         * @return The item list, or null on failure
         */
        public List<EOSItem> getItemListFolder(string inFolderName)
        {
            EOSItem folder = null;
            List<EOSItem> result = null;

            try
            {
                result = new List<EOSItem>();
                // The cached groups are used only when they match the requested type. Otherwise
                // the flat lists are scanned, with the same result.
                if (mCachedItemDatabaseInfo != null && mCachedItemDatabaseInfo.getInfoType() == DatabaseInfoType.EOS_DATABASE_INFO_DIRECTORY)
                {
                    foreach (Object info in mCachedItemDatabaseInfo.getInfoList())
                    {
                        if (((EOSFolderInfo)info).getName().Equals(inFolderName))
                        {
                            result.AddRange(((EOSFolderInfo)info).getItems());
                            break;
                        }
                    }
                }
                else
                {
                    foreach (EOSItem item in mTargetStorageFolderList)
                    {
                        // A null folder name throws here, is caught, and makes the method return
                        // null rather than an empty list.
                        if (inFolderName.Equals(item.getItemName()))
                        {
                            folder = item;
                            break;
                        }
                    }

                    if (folder != null)
                    {
                        IntPtr folderRef = folder.getDirectoryItemRef();
                        foreach (EOSItem item in mTargetStorageItemList)
                        {
                            IntPtr parentRef = item.getParentDirectoryItemRef();
                            if (parentRef == folderRef) result.Add(item);
                        }
                    }
                }
            }
            catch (Exception)
            {
                result = null;
            }

            return result;
        }



        /**
         * @brief Get the items with the specified rating.
         * @param[in] inRating The rating value
         * @return The item list, or null on failure
         */
        public List<EOSItem> getItemListRating(EOSItem.RatingValue inRating)
        {
            List<EOSItem> result = null;

            try
            {
                result = new List<EOSItem>();
                if (mCachedItemDatabaseInfo != null && mCachedItemDatabaseInfo.getInfoType() == DatabaseInfoType.EOS_DATABASE_INFO_RATING)
                {
                    foreach (Object info in mCachedItemDatabaseInfo.getInfoList())
                    {
                        if (((EOSRatingInfo)info).getRating() == inRating)
                        {
                            result.AddRange(((EOSRatingInfo)info).getItems());
                            break;
                        }
                    }
                }
                else
                {
                    foreach (EOSItem item in mTargetStorageItemList)
                    {
                        if (item.getRating() == inRating) result.Add(item);
                    }
                }
            }
            catch (Exception)
            {
                result = null;
            }

            return result;
        }



        /**
         * @brief Get the items shot on the specified date.
         * @param[in] inYear The year
         * @param[in] inMonth The month, or -1 for any month
         * @param[in] inDay The day, or -1 for any day
         * @return The item list, or null on failure
         */
        public List<EOSItem> getItemListDate(int inYear, int inMonth, int inDay)
        {
            List<EOSItem> result = null;
            DatabaseInfoType infoType = DatabaseInfoType.EOS_DATABASE_INFO_DATE_YEAR_MONTH_DAY;

            try
            {
                result = new List<EOSItem>();
                // The month check comes second, so (year, -1, day) is treated as a whole-year
                // query, while the fallback scan below still filters on the day.
                if (inDay == -1) infoType = DatabaseInfoType.EOS_DATABASE_INFO_DATE_YEAR_MONTH;
                if (inMonth == -1) infoType = DatabaseInfoType.EOS_DATABASE_INFO_DATE_YEAR;

                if (mCachedItemDatabaseInfo != null && mCachedItemDatabaseInfo.getInfoType() == infoType)
                {
                    foreach (Object info in mCachedItemDatabaseInfo.getInfoList())
                    {
                        EOSDateInfo dateInfo = (EOSDateInfo)info;
                        if ((inYear == dateInfo.getYear()) && (inMonth == -1 || inMonth == dateInfo.getMonth()) && (inDay == -1 || inDay == dateInfo.getDay()))
                        {
                            result.AddRange(dateInfo.getItems());
                            break;
                        }
                    }
                }
                else
                {
                    foreach (EOSItem item in mTargetStorageItemList)
                    {
                        DateTime shootingDate = item.getShootingDate();
                        if ((inYear == shootingDate.Year) && (inMonth == -1 || inMonth == shootingDate.Month) && (inDay == -1 || inDay == shootingDate.Day))
                        {
                            result.Add(item);
                        }
                    }
                }
            }
            catch (Exception)
            {
                result = null;
            }

            return result;
        }



        /**
         * @brief Get the items shot in the specified month.
         */
        public List<EOSItem> getItemListDate(int inYear, int inMonth)
        {
            return getItemListDate(inYear, inMonth, -1);
        }



        /**
         * @brief Get the items shot in the specified year.
         */
        public List<EOSItem> getItemListDate(int inYear)
        {
            return getItemListDate(inYear, -1, -1);
        }



        /**
         * @brief Get the items in the specified folder with the group filter.
         */
        public List<EOSItem> getItemListFolder(string inFolderName, GroupFilter inFilter)
        {
            return groupFilter(inFilter, getItemListFolder(inFolderName));
        }



        /**
         * @brief Get the items with the specified rating with the group filter.
         */
        public List<EOSItem> getItemListRating(EOSItem.RatingValue inRating, GroupFilter inFilter)
        {
            return groupFilter(inFilter, getItemListRating(inRating));
        }



        /**
         * @brief Get the items shot on the specified day with the group filter.
         */
        public List<EOSItem> getItemListDate(int inYear, int inMonth, int inDay, GroupFilter inFilter)
        {
            return groupFilter(inFilter, getItemListDate(inYear, inMonth, inDay));
        }



        /**
         * @brief Get the items shot in the specified month with the group filter.
         */
        public List<EOSItem> getItemListDate(int inYear, int inMonth, GroupFilter inFilter)
        {
            return groupFilter(inFilter, getItemListDate(inYear, inMonth));
        }



        /**
         * @brief Get the items shot in the specified year with the group filter.
         */
        public List<EOSItem> getItemListDate(int inYear, GroupFilter inFilter)
        {
            return groupFilter(inFilter, getItemListDate(inYear));
        }



        /**
         * @brief Get the items of the specified group.
         * @param[in] inGroupID The group ID
         * @return The item list, or null when there is no item
         */
        public List<EOSItem> getItemListGroup(int inGroupID)
        {
            List<EOSItem> result = new List<EOSItem>();

            foreach (EOSItem item in mTargetStorageItemList)
            {
                if (item.getGroupID() == inGroupID)
                {
                    result.Add(item);
                }
            }

            // An empty result is reported as null, not as an empty list.
            return (result.Count > 0) ? result : null;
        }



        /**
         * @brief Filter the items of the same group.
         * @param[in] inFilter The group filter
         * @param[in] inList The item list
         * @return The filtered item list
         */
        private List<EOSItem> groupFilter(GroupFilter inFilter, List<EOSItem> inList)
        {
            // With no filter the same list instance is returned. It may be null, because the list
            // getters return null on failure, and the loop below would then throw.
            if (inFilter == GroupFilter.EOS_GROUP_FILTER_NONE)
            {
                return inList;
            }

            List<EOSItem> result = new List<EOSItem>();
            foreach (EOSItem item in inList)
            {
                bool isAppend = true;
                if (result.Count != 0)
                {
                    EOSItem lastItem = result[result.Count - 1];
                    // Only the first item of a run of a group is always kept. Later members of the
                    // run survive only when the filter names that group type, so for example a
                    // continuous-shot burst collapses to its first frame.
                    if (!item.Equals(lastItem) && item.getGroupID() == lastItem.getGroupID())
                    {
                        switch (item.getGroupType())
                        {
                            case EOSItem.EOSGroupType.EOS_GROUP_TYPE_RAW_AND_JPEG:
                                isAppend = (inFilter == GroupFilter.EOS_GROUP_FILTER_RAW_AND_JPEG);
                                break;
                            case EOSItem.EOSGroupType.EOS_GROUP_TYPE_CONTI_SHOT:
                            case EOSItem.EOSGroupType.EOS_GROUP_TYPE_HI_CONTI_SHOT:
                                isAppend = (inFilter == GroupFilter.EOS_GROUP_FILTER_CONTI_SHOT);
                                break;
                            case EOSItem.EOSGroupType.EOS_GROUP_TYPE_CREATIVE_SHOT:
                                isAppend = (inFilter == GroupFilter.EOS_GROUP_FILTER_CREATIVE_SHOT);
                                break;
                            case EOSItem.EOSGroupType.EOS_GROUP_TYPE_TIME_LAPSE:
                                isAppend = (inFilter == GroupFilter.EOS_GROUP_FILTER_TIME_LAPSE);
                                break;
                        }
                    }
                }

                if (isAppend) result.Add(item);
            }

            return result;
        }



        /**
         * @brief Sort the items by file number.
         * @param[in] inOrder Sorting order
         * @param[in] inItems The items to sort
         * @return The sorted items
         */
        public List<EOSItem> sortItemListFileNumber(DatabaseOrder inOrder, List<EOSItem> inItems)
        {
            inItems.Sort(new EOSItemFileNumberComparator(inOrder));
            return inItems;
        }



        /**
         * @brief Sort the items by rating.
         * @param[in] inOrder Sorting order
         * @param[in] inItems The items to sort
         * @return The sorted items
         */
        public List<EOSItem> sortItemListRating(DatabaseOrder inOrder, List<EOSItem> inItems)
        {
            inItems.Sort(new EOSItemRatingComparator(inOrder));
            return inItems;
        }



        /**
         * @brief Sort the items by shooting date.
         * @param[in] inOrder Sorting order
         * @param[in] inItems The items to sort
         * @return The sorted items
         */
        public List<EOSItem> sortItemListDate(DatabaseOrder inOrder, List<EOSItem> inItems)
        {
            inItems.Sort(new EOSItemDateComparator(inOrder));
            return inItems;
        }

        /*
         * @brief Update the information of the Catalog.
         * Retrieves the rating of the current storage of items within the Catalog.
         * When the function is completed, if the target storage has not changed, then the catalog state will show complete.
         * If a notification is specified, the rating state change delegate will be used to notify the user that the rating is complete.<br>
         * (1) Set the current list of items in the command.<br>
         * (2) Set the CommanIndex to 0.<br>
         * (3) Send the command.
         */
        internal virtual void updateCatalogInfo()
        {
            EOSCamera camera = EOSCore.getInstance().getConnectedCamera();
            try
            {
                EOSException.throwIfNull_(camera, EOSError.NOTCONNECTEDERROR);
                EOSException.throwIf_(!camera.isConnected(), EOSError.NOTCONNECTEDERROR);

                /* Create a command */
                EOSDownloadCtgInfoCommand command = new EOSDownloadCtgInfoCommand(camera, mItemList);
                // The whole item list is handed to the command, and completion marks ratings
                // complete. Cache clearing happens on the command thread.
                command.PasstheVolume = true;

                /* Set the completion handler */
                command.setCompletion(inCommand =>
                {
                    EOSDownloadCtgInfoCommand commandCtgInfo = (EOSDownloadCtgInfoCommand)inCommand;

                    if (commandCtgInfo.getError().ErrorID == 0)
                    {
                        /* Clear the cache */
                        clearCache();

                        /* Change the rating indicator */
                        mRatingState = RatingState.EOS_RATING_STATE_COMPLETE;

                        /* Notify that the rating information is complete */
                        if ((getFilterNotifyChangeInfo() & EOSEvent.EOS_ITEM_DATABASE_RATING_COMPLETE) != 0)
                        {
                            Dictionary<String, Object> eventInfo = new Dictionary<String, Object>();
                            eventInfo[EOS_ITEM_DATABASE] = this;
                            eventInfo[EOS_CHANGE_INFO] = EOSEvent.EOS_ITEM_DATABASE_RATING_COMPLETE;
                            EOSEvent databaseEvent = new EOSEvent(EOSEvent.EventID.EOS_EVENT_DATABASE_INFO_CHANGED, eventInfo);

                            /* Send the events */
                            EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CAMERA_EVENT, commandCtgInfo.Camera, databaseEvent);
                        }

                    }
                });

                /* Publish the command */
                EOSCommandProcessor.getInstance().postCommand(command);
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
            }
        }




        /**
         * @brief Set the item list of this database to the specified item list.
         * Clear the cache. In addition, update the list of current items.
         * @param[in] inItemList The list of items to use for the update
         */
        public void setItems(List<EOSItem> inItemList)
        {

            // Clear the cache
            clearCache();

            // The target lists are rebuilt under the same lock, so a reader that takes it sees
            // the old lists or the new ones whole.
            lock (mItemList)
            {
                mItemList.Clear();
                // Set the items in the parameters only
                if (inItemList != null)
                    mItemList.AddRange(inItemList);

                updateDatabaseItems();
            }
        }




        /**
         * @brief Add an EOSItem to the database.
         * If the EOSItem already exists in the database, then the item will not be added. Furthermore is the catalog updated with the added item.
         * @param[in] inItem The item to be added
         */
        internal virtual void addItem(EOSItem inItem)
        {
            lock (mItemList)
            {
                // Membership is tested with Contains, which uses EOSItem equality, so a duplicate
                // is ignored and nothing else is touched.
                if (mItemList.Contains(inItem))
                {
                    return;
                }

                // Add the item
                mItemList.Add(inItem);
            }

            if (inItem.getVolumeRef() == mTargetStorage.VolumeRef)
            {
                if (inItem.getItemType() == EOSItem.ItemType.EOS_ITEM_TYPE_NONE)
                {
                    if (!inItem.getItemName().Equals("DCIM") && !inItem.getItemName().Equals("MISC") && !inItem.getItemName().Equals("EOSMISC") && !inItem.getItemName().Equals("MUSIC"))
                    {
                        mTargetStorageFolderList.Add(inItem);
                    }
                }
                else
                {
                    string suffix = EOSItem.getSuffix(inItem.getItemName());
                    if (suffix != null && !suffix.ToUpper().Equals("MRK") && !suffix.ToUpper().Equals("FI2"))
                    {
                        appendStorageItemList(inItem);
                    }
                }
                // The cache is cleared only when the item belongs to the target volume. Items on
                // other volumes leave the cached groups valid.
                clearCache();
            }
        }



        /*
         * @brief To determine whether the target storage and whether to display limited.
         * @param[in] inItem The item to use for the judge
         * @return Whether the media type and/or to display limited
         */
        internal virtual bool isShowLimitedInfo(EOSItem inItem)
        {
            bool result = true;

            if (mShowLimitedInfo == null)
            {
                return result;
            }

            // Show type 1 limits by date, 2 by rating and 3 by an object ID range. Any other value
            // shows every item.
            if (mShowLimitedInfo.mShowImageType == EOSCamera.EOS_SHOW_LIMITED_MODE_DAY)
            {
                // Both dates are truncated to midnight, so the limit shows items from the camera's
                // local day onward, whatever the time of shooting.
                DateTime limitedTime = new DateTime(
                        mShowLimitedInfo.mCameraLocalTime.Year,
                        mShowLimitedInfo.mCameraLocalTime.Month,
                        mShowLimitedInfo.mCameraLocalTime.Day);
                DateTime shootingDay = new DateTime(
                        inItem.getShootingDate().Year,
                        inItem.getShootingDate().Month,
                        inItem.getShootingDate().Day);

                if (shootingDay.CompareTo(limitedTime) < 0)
                {
                    return false;
                }
            }
            else if (mShowLimitedInfo.mShowImageType == EOSCamera.EOS_SHOW_LIMITED_MODE_RATING)
            {
                switch (mShowLimitedInfo.mRating)
                {
                    // A rating setting of 6 means "any rating": only items with no rating are
                    // hidden. Every other value must equal the item's rating enum as an int.
                    case 6:
                        if (inItem.getRating() == EOSItem.RatingValue.EOS_RATING_VALUE_NONE)
                        {
                            result = false;
                        }
                        break;
                    default:
                        if (mShowLimitedInfo.mRating != (int)inItem.getRating())
                        {
                            result = false;
                        }
                        break;
                }
            }
            else if (mShowLimitedInfo.mShowImageType == EOSCamera.EOS_SHOW_LIMITED_MODE_NUMBER)
            {
                // The low four bits of the object ID are masked off before the range test, so IDs
                // 0x25 and 0x2F both compare as 0x20 against the start and end positions.
                Int32 maskedObjectID = inItem.getObjectID() & unchecked((int)0xFFFFFFF0);

                if (maskedObjectID < mShowLimitedInfo.mStartImage || maskedObjectID > mShowLimitedInfo.mEndImage)
                {
                    result = false;
                }
            }

            return result;
        }


        /**
         * @brief Find an item by index.
         * @param[in] inObjectID Index of the item to search for
         */
        internal virtual EOSItem findItemWithObjectID(Int32 inObjectID)
        {
            EOSItem item = null;

            foreach (EOSItem candidate in mItemList)
            {
                if (candidate.getObjectID() == inObjectID)
                {
                    item = candidate;
                    break;
                }
            }

            return item;
        }

        internal virtual EOSItem findItemWithItemRef(IntPtr inItemRef)
        {
            EOSItem item = null;

            foreach (EOSItem candidate in mItemList)
            {
                if (candidate.getDirectoryItemRef() == inItemRef)
                {
                    item = candidate;
                    break;
                }
            }

            return item;
        }


        /**
         * @brief Removes the specified item.
         * If the specified item contains a folder, it is also removed. If the specified item exists in a folder, it is updated.
         * @param[in] inItem The item to be removed
         */
        internal virtual void removeItem(EOSItem inItem)
        {
            if (inItem != null)
            {
                lock (mItemList)
                {
                    mItemList.Remove(inItem);
                }

                if (inItem.getVolumeRef() == mTargetStorage.VolumeRef)
                {
                    if (inItem.getItemType() == EOSItem.ItemType.EOS_ITEM_TYPE_NONE)
                    {
                        mTargetStorageFolderList.Remove(inItem);
                    }
                    else
                    {
                        int index = mTargetStorageItemList.IndexOf(inItem);
                        if (index != -1)
                        {
                            EOSItem groupItem = inItem.getGroupItem();
                            if (groupItem != null)
                            {
                                // If the partner file is already gone, the merged entry is
                                // dropped. Otherwise the partner takes this slot with the low 16
                                // quality bits forced to 0xFF0F, while the high half is kept.
                                if (!mItemList.Contains(groupItem))
                                {
                                    inItem.setGroupItem(null);
                                    mTargetStorageItemList.RemoveAt(index);
                                }
                                else
                                {
                                    int imageQuality = groupItem.getImageQuality();
                                    groupItem.setImageQuality((imageQuality & unchecked((int)0xFFFF0000)) | 0x0000FF0F);
                                    mTargetStorageItemList[index] = groupItem;
                                }
                            }
                            else
                            {
                                mTargetStorageItemList.RemoveAt(index);
                            }
                        }
                    }
                }
            }

            // The cache is cleared even when the item is null or on another volume.
            clearCache();
        }

        private void collectItems(List<EOSItem> inItems, IntPtr inItemRef)
        {
            foreach (EOSItem item in mItemList)
            {
                // Folder and unknown-type children are descended into rather than added, so only
                // files under the folder, and the entry for the folder itself, are collected.
                if ((inItemRef == item.getParentDirectoryItemRef()))
                {
                    if (item.getItemType() == EOSItem.ItemType.EOS_ITEM_TYPE_NONE || item.getItemType() == EOSItem.ItemType.EOS_ITEM_TYPE_UNKNOWN)
                    {
                        collectItems(inItems, item.getDirectoryItemRef());
                    }
                    else
                    {
                        inItems.Add(item);
                    }
                }
                if ((inItemRef == item.getDirectoryItemRef()))
                {
                    inItems.Add(item);
                }
                

            }
        }

        /**<
         * Returns the RemoveItems from existing EOSItems
        >*/
        public List<EOSItem> updateDirectoryItemRef(IntPtr inItemRef, List<EOSItem> inItems)
        {
            List<EOSItem> removeItems = new List<EOSItem>();

            List<EOSItem> matchedItems = new List<EOSItem>();
            List<EOSItem> newItems = new List<EOSItem>();


            // On an uninitialized database, every known item is a removal candidate and no new
            // items are added. This only refreshes references on matching items.
            if (!getIsInitialized())
            {
                removeItems.AddRange(mItemList);
            }
            else
            {
                collectItems(removeItems, inItemRef);
            }

            foreach (EOSItem srcItem in inItems)
            {
                bool isMatched = false;
                foreach (EOSItem dstItem in removeItems)
                {
                    // Items are matched by item ID, so surviving items keep their identity and
                    // only get fresh native references. Anything unmatched is removed and
                    // returned.
                    if (srcItem.getItemID() == dstItem.getItemID())
                    {
                        dstItem.setDirectoryItemRef(srcItem.getDirectoryItemRef());
                        dstItem.setParentDirectoryItemRef(srcItem.getParentDirectoryItemRef());
                        dstItem.setVolumeRef(srcItem.getVolumeRef());

                        matchedItems.Add(dstItem);

                        isMatched = true;
                        break;
                    }
                }

                if (getIsInitialized())
                {
                    if (!isMatched)
                    {
                        newItems.Add(srcItem);
                    }
                }
            }

            // What remains are the items no longer on the card. These are removed from all three
            // lists, and the returned list lets the caller act on them.
            removeItems.RemoveAll(item => matchedItems.Contains(item));

            lock (mItemList)
            {
                foreach (EOSItem removeItem in removeItems)
                {
                    mItemList.Remove(removeItem);

                    if (removeItem.getItemType() == EOSItem.ItemType.EOS_ITEM_TYPE_NONE)
                    {
                        mTargetStorageFolderList.Remove(removeItem);
                    }
                    else
                    {
                        mTargetStorageItemList.Remove(removeItem);
                    }
                }
            }

            foreach (EOSItem item in newItems)
            {
                // New items go through addItem outside the lock, so pairing and the display limit
                // apply to them just as they do for incrementally added files.
                addItem(item);
            }
            return removeItems;
        }


        public List<EOSItem> getItemList()
        {
            List<EOSItem> result = new List<EOSItem>();
            // Returns a snapshot copy taken under the lock, so the caller can iterate it while
            // items are added or removed.
            lock (mItemList)
            {
                result.AddRange(mItemList);
            }
            return result;
        }
    }
}
