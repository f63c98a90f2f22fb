using System;
using System.Collections.Generic;

namespace com.selnevel.eos {
	/// <summary>
	/// One camera property: its id, the type of its value, the value the camera last reported, and
	/// the values the camera allows for it.
	/// </summary>
	public class EOSProperty {
		/// <summary>
		/// The shape of Data: a boxed int for UINT32, a string for STRING, an array (or an
		/// EOSData.EOSCustomFunction) for ARRAY, a DateTime for DATE, an EOSData.EOSPoint for POINT
		/// and an EOSData.EOSLiveViewState for LIVEVIEW_STATE.
		/// </summary>
		public enum EOSDataType {
			EOS_DATA_TYPE_UNKNOWN,
			EOS_DATA_TYPE_UINT32,
			EOS_DATA_TYPE_STRING,
			EOS_DATA_TYPE_ARRAY,
			EOS_DATA_TYPE_DATE,
			EOS_DATA_TYPE_POINT,
			EOS_DATA_TYPE_CUSTOM_FUNCTION,
			EOS_DATA_TYPE_LIVEVIEW_STATE,
			EOS_DATA_TYPE_NFC_APPLIINFO,
			EOS_DATA_TYPE_CHANGE_CMAMERA_MODE,
		}

		private int mPropertyID;
		private EOSDataType mDataType;
		private object mData;
		private List<object> mAvailList;
		private int mPropAccess;

		public virtual int PropertyID {
			get { return mPropertyID; }
		}

		public virtual EOSDataType DataType {
			get { return mDataType; }
		}

		/// <summary>
		/// Null until the camera has reported the value.
		/// </summary>
		public virtual object Data {
			get { return mData; }
			set { mData = value; }
		}

		/// <summary>
		/// Data starts null; the camera's value arrives later through EOSCamera.setProperty.
		/// </summary>
		public EOSProperty(int inPropertyID, EOSDataType inDataType) {
			mPropertyID = inPropertyID;
			mDataType = inDataType;
			mData = null;
			mAvailList = new List<object>();
			mPropAccess = 0;
		}

		/// <summary>
		/// A property holding a value to send with EOSCamera.setPropertyData.
		/// </summary>
		public static EOSProperty newInstanceProperty(int inPropertyID, EOSDataType inDataType, object inData) {
			EOSProperty property = new EOSProperty(inPropertyID, inDataType);
			property.Data = inData;
			return property;
		}

		/// <summary>
		/// The values the camera allows, as last reported with EOS_EVENT_PROPERTY_AVAILLIST_CHANGED.
		/// </summary>
		public List<object> getAvailList() {
			lock (this) {
				return mAvailList;
			}
		}

		public void setAvailList(List<object> inAvailList) {
			lock (this) {
				mAvailList = inAvailList;
			}
		}

		/// <summary>
		/// The number of allowed values the camera reported along with the list.
		/// </summary>
		public int getPropAccess() {
			return mPropAccess;
		}

		public void setPropAccess(int inAccess) {
			mPropAccess = inAccess;
		}
	}
}
