/*
 * Holds one camera display-information entry as a type, kind and value, along with named integer
 * codes for those fields. The type is fixed at construction, while kind and value can be replaced
 * from inside the assembly. Reads and writes of kind and value lock on the instance, so each
 * access to them is atomic with respect to the others.
 */
namespace com.selnevel.eos {
	public class EOSDispInfo  {
		/// <summary>
		/// Codes for Type, numbered 0 to 8.
		/// </summary>
		public const  int EOS_DispInfoId_State = 0;
		public const  int EOS_DispInfoId_Tv = 1;
		public const  int EOS_DispInfoId_Av = 2;
		public const  int EOS_DispInfoId_Iso = 3;
		public const  int EOS_DispInfoId_String = 4;
		public const  int EOS_DispInfoId_MesComp = 5;
		public const  int EOS_DispInfoId_CompDot = 6;
		public const  int EOS_DispInfoId_CountDown = 7;
		public const  int EOS_DispInfoId_Aeb = 8;

		/// <summary>
		/// Named status codes, numbered 0 to 25.
		/// </summary>
		public const  int EOS_DispInfoStatus_LOCKOFF = 0;
		public const  int EOS_DispInfoStatus_STANDBY = 1;
		public const  int EOS_DispInfoStatus_METERING_AE = 2;
		public const  int EOS_DispInfoStatus_METERING_AETIMER = 3;
		public const  int EOS_DispInfoStatus_RELEASE = 4;
		public const  int EOS_DispInfoStatus_BULB_START = 5;
		public const  int EOS_DispInfoStatus_BULBING = 6;
		public const  int EOS_DispInfoStatus_SELF_COUNTDOWN = 7;
		public const  int EOS_DispInfoStatus_MIRROR_UP = 8;
		public const  int EOS_DispInfoStatus_AEMODE_SETTING = 9;
		public const  int EOS_DispInfoStatus_AFMODE_SETTING = 10;
		public const  int EOS_DispInfoStatus_DRIVEMODE_SETTING = 11;
		public const  int EOS_DispInfoStatus_METERINGMODE_SETTING = 12;
		public const  int EOS_DispInfoStatus_STCOMP_SETTING = 13;
		public const  int EOS_DispInfoStatus_AFFRAME_SETTING = 14;
		public const  int EOS_DispInfoStatus_ISO_SETTING = 15;
		public const  int EOS_DispInfoStatus_AEB_SETTING = 16;
		public const  int EOS_DispInfoStatus_WBMODE_SETTING = 17;
		public const  int EOS_DispInfoStatus_IMAGE_SETTING = 18;
		public const  int EOS_DispInfoStatus_COMP_SETTING = 19;
		public const  int EOS_DispInfoStatus_TVAV_SETTING = 20;
		public const  int EOS_DispInfoStatus_GUI = 21;
		public const  int EOS_DispInfoStatus_SYSTEM_ERROR = 22;
		public const  int EOS_DispInfoStatus_BC_ERROR = 23;
		public const  int EOS_DispInfoStatus_SENSOR_CLEANING = 24;
		public const  int EOS_DispInfoStatus_CARD_ACCESS = 25;

		/// <summary>
		/// Codes for Kind, numbered 0 to 3.
		/// </summary>
		public const  int EOS_DispInfoKind_OFF = 0;
		public const  int EOS_DispInfoKind_ON = 1;
		public const  int EOS_DispInfoKind_BLINK = 2;
		public const  int EOS_DispInfoKind_EMPHASIZE = 3;

		private int mType;

		/// <summary>
		/// Read without a lock, since mType is only assigned in the constructor.
		/// </summary>
		public virtual int Type {
			get { return mType; }
		}

		private int mKind;
		private int mValue;

		public EOSDispInfo(int inType, int inKind, int inValue)  {
			mType = inType;
			mKind = inKind;
			mValue = inValue;
		}

		/// <summary>
		/// Internal factory with the same effect as the constructor.
		/// </summary>
		internal static EOSDispInfo createIntData(int inType, int inKind, int inValue)  {
			return new EOSDispInfo(inType, inKind, inValue);
		}
		
		public virtual int getKind() {
			lock(this) {
				return mKind;
			}
		}
		
		public virtual int getValue() {
			lock(this) {
				return mValue;
			}
		}
		
		/// <summary>
		/// Setters are internal, so code outside the assembly can read kind and value but cannot
		/// change them.
		/// </summary>
		internal virtual void setKind(int inKind)  {
			lock(this) {
				mKind = inKind;
			}
		}
		
		internal virtual void setValue(int inValue)  {
			lock(this) {
				mValue = inValue;
			}
		}
	}
}
