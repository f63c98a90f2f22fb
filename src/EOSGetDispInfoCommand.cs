/*
 * Reads one display-information entry from the camera and spreads it over State, Kind and Value by
 * the entry's type. getDispInfoData returns its error instead of storing it, and executeCommand
 * puts that result into mError.
 */
using System;

namespace com.selnevel.eos {
	
	internal class EOSGetDispInfoCommand : EOSCameraCommand {

		/// <summary>
		/// Volatile so a thread reading the properties sees the values written by the executing
		/// thread.
		/// </summary>
		protected internal volatile int mDispInfoID;
		protected internal volatile int mState;
		protected internal volatile int mKind;
		protected internal volatile int mValue;

		//DispInfo_Int32 mode
		internal const int DispInfoType_Int32 = 0;

		//DispInfo_Standard mode
		internal const int DispInfoType_Standard = 1;

		public virtual int DispInfoID {
			get {
				return mDispInfoID;
			}
		}
		public virtual int State {
			get {
				return mState;
			}
		}
		public virtual int Kind {
			get {
				return mKind;
			}
		}
		public virtual int Value {
			get {
				return mValue;
			}
		}
		
		public EOSGetDispInfoCommand( EOSCamera inCamera, int inParam ) : base(inCamera) {
            mDispInfoID = inParam;
            // -1 marks a value the SDK has not filled; it remains for any field the entry's type
            // does not set.
            mState   = -1;
            mKind    = -1;
            mValue   = -1;
		}

		private EOSError getDispInfoData(int inDispInfoID) {
			EOSError err = EOSError.NOERR;
			int edsdkerr = 0;

			try{
				EDSDK.DispInfo dispInfo = new EDSDK.DispInfo();

				edsdkerr = EDSDK.EdsGetDispInfoData(mCamera.getCameraRef(), inDispInfoID, dispInfo);

				//Error checking
				EOSException.throwIfSDKError_( edsdkerr );
				
				if (dispInfo != null) {
					switch( dispInfo.mType ) {
					case DispInfoType_Int32:
						// An Int32-type entry is kept only for the state ID; for any other ID
						// State remains -1.
						if (inDispInfoID == EOSDispInfo.EOS_DispInfoId_State) {
							mState = dispInfo.mState;
						}
						break;
					case DispInfoType_Standard:
						mKind = dispInfo.mKind;
						mValue = dispInfo.mValue;
						break;
					default:
						break;
					}			
				}
			} catch( EOSException e ) {
				err = e.Error;
			} catch( System.Exception ) {
				err = EOSError.UNKNOWNERROR;
			}
			return err;
		}

        public override void executeCommand() {
			mError = getDispInfoData( mDispInfoID );
		}

		public override void execute() {
			// Cleared first so an error from an earlier run does not survive a successful one.
			mError = EOSError.NOERR;
			executeCommand();
			notifyCompletion( !Concurrent );
		}
	}

}
