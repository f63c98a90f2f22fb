/*
 * Defines camera commands built on EOSCameraCommand, each calling the EDSDK against the handle
 * from mCamera.getCameraRef() and storing what it reads. Property reads ask the SDK for a
 * property's data type and size, pick a matching typed read, and hand the value to the camera
 * through setProperty or setMacAddressData. The descriptor command does the same through
 * setPropertyDesc. Other commands read transcode progress with its optional item, or raw Wft data
 * into an unmanaged buffer. SDK failures become EOSException through throwIfSDKError_ and are
 * caught, so each command reports its outcome as an EOSError in mError rather than throwing.
 */
namespace com.selnevel.eos {
	using System;
	using System.Collections.Generic;
	
	using System.Runtime.InteropServices;
	
	/// <summary>
	/// getproperty command 
	/// </summary>
	internal class EOSGetPropertyCommand:EOSCameraCommand {
		
		/// <summary>
		/// Property ID sent to the SDK and used as the key when the value is stored on the camera.
		/// </summary>
		protected internal int mPropertyID;
		/// <summary>
		/// Extra SDK parameter passed to both the size and data queries; for PropID_CFn it is also
		/// handed to newInstanceCFn.
		/// </summary>
		protected internal int mParam;
		
		/// <summary>
		/// PropertyID
		/// </summary>
		public virtual int PropertyID {
			get {
				return this.mPropertyID;
			}
		}
		
		/// <summary>
		/// param
		/// </summary>
		public virtual int Param {
			get {
				return this.mParam;
			}
		}
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="inCamera"></param>
		/// <param name="inPropertyID"></param> 
		public EOSGetPropertyCommand(EOSCamera inCamera, int inPropertyID):base(inCamera) {
			this.mPropertyID = inPropertyID;
			// The two-argument constructor always queries with parameter 0.
			this.mParam = 0;
			
		}
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="inCamera"></param>
		/// <param name="inPropertyID"></param>
		/// <param name="inParam"></param>
		public EOSGetPropertyCommand(EOSCamera inCamera, int inPropertyID, int inParam):base(inCamera) {
			this.mPropertyID = inPropertyID;
			this.mParam = inParam;
		}
		
		/// <summary>
		/// プロパティ値取得
		/// </summary>
		/// <param name="inPropertyID"></param>
		/// <param name="inParam"></param>
		/// <returns></returns>
		private EOSError getProperty(int inPropertyID, int inParam) {
			
			// Stays NOERR when the ID is not in the list below or the data type matches no branch,
			// so nothing is stored and success is reported.
			EOSError error = EOSError.NOERR;
			int err = 0;
			
			try {
				
				// Returning from inside the try skips the catch blocks and reports UNKNOWNERROR
				// directly.
				if (inPropertyID == EDSDK.PropID_Unknown) {
					return EOSError.UNKNOWNERROR;
				}
				else if ((inPropertyID == 1024)||(inPropertyID == EDSDK.PropID_Tv)||(inPropertyID == EDSDK.PropID_Av)||(inPropertyID == EDSDK.PropID_ISOSpeed)||
				         (inPropertyID == EDSDK.PropID_MeteringMode)||(inPropertyID == EDSDK.PropID_ImageQuality)||(inPropertyID == EDSDK.PropID_AFMode)||(inPropertyID == EDSDK.PropID_DriveMode)||
				         (inPropertyID == 262)||(inPropertyID == EDSDK.PropID_ExposureCompensation)||(inPropertyID == 1034)||(inPropertyID == 8)||
				         (inPropertyID == EDSDK.PropID_Evf_OutputDevice)||(inPropertyID == 16777238)||(inPropertyID == 16777240)||(inPropertyID == 16777239)||
				         (inPropertyID == EDSDK.PropID_Record)||(inPropertyID == EDSDK.PropID_Evf_Mode)||(inPropertyID == 1294)||(inPropertyID == 16777282)||
				         (inPropertyID == EDSDK.PropID_CFn)||(inPropertyID == 16778289)||(inPropertyID == 16778261)||(inPropertyID == 16778511)||
				         (inPropertyID == 1046)||(inPropertyID == 16778275)||(inPropertyID == 16778291)||(inPropertyID == 16778302)||(inPropertyID == 16780931)||
				         (inPropertyID == 16778296)||(inPropertyID == 16778274)||(inPropertyID == 16778311)||(inPropertyID == 1092)||(inPropertyID == 16778317)||
				         (inPropertyID == 12)||(inPropertyID == 16778277)||(inPropertyID == 16778752)||(inPropertyID == 16778753)||(inPropertyID == 16778755)||
				         (inPropertyID == 16778756)||(inPropertyID == 16777241)||(inPropertyID == 16777306)||(inPropertyID == 16777307)||(inPropertyID == 16777308)||
				         (inPropertyID == 96)) {
					EDSDK.EdsDataType dataType;
					int dataSize;
					
					// The size query comes first because its data type decides which typed
					// EdsGetPropertyData overload is used below.
					err = EDSDK.EdsGetPropertySize(this.mCamera.getCameraRef(), inPropertyID, inParam, out dataType, out dataSize);
					EOSException.throwIfSDKError_(err);
					
					if (dataType == EDSDK.EdsDataType.Int32 || dataType == EDSDK.EdsDataType.UInt32) {
						if (inPropertyID == EDSDK.PropID_CFn) {
							// Each element is four bytes, so a dataSize of 16 gives 4
							// custom-function values.
							int elementCount = dataSize/4;
							int[] cfnValues = new int[elementCount];
							// The out array returned by the SDK replaces the one allocated above,
							// and elementCount bounds the copy into the list.
							err = EDSDK.EdsGetPropertyData(this.mCamera.getCameraRef(), inPropertyID, inParam, out cfnValues);
							EOSException.throwIfSDKError_(err);
							
							// If the SDK returns fewer than elementCount values, the indexing
							// throws and the general catch turns it into UNKNOWNERROR.
							List<int> cfnValueList = new List<int>();
							for (int i = 0; i < elementCount; i++) {
								cfnValueList.Add(cfnValues[i]);
							}
							
							// The values are wrapped with the parameter so the stored object
							// carries which group it belongs to.
							EOSData.EOSCustomFunction cfnValue = EOSData.EOSCustomFunction.newInstanceCFn(inParam, cfnValueList);
							this.mCamera.setProperty(inPropertyID, cfnValue);
						}
						else {
							int value = 0;
							
							// Signed and unsigned 32-bit properties are both read into an int.
							err = EDSDK.EdsGetPropertyData(this.mCamera.getCameraRef(), inPropertyID, inParam, out value);
							EOSException.throwIfSDKError_(err);
							
							this.mCamera.setProperty(inPropertyID, value);
						}
					}
					else if (dataType == EDSDK.EdsDataType.String) {
						string value;
						
						// String properties are stored as the managed string the SDK overload
						// produces.
						err = EDSDK.EdsGetPropertyData(this.mCamera.getCameraRef(), inPropertyID, inParam, out value);
						EOSException.throwIfSDKError_(err);
						
						this.mCamera.setProperty(inPropertyID, value);
					}
					else if (dataType == EDSDK.EdsDataType.UInt32_Array) {
						int[] uintArray;
						
						// Unsigned-array properties are read into an int array and stored as is.
						err = EDSDK.EdsGetPropertyData(this.mCamera.getCameraRef(), inPropertyID, inParam, out uintArray);
						EOSException.throwIfSDKError_(err);
						
						this.mCamera.setProperty(inPropertyID, uintArray);
					}
					else if (dataType == EDSDK.EdsDataType.ByteBlock) {
						// Inside the ByteBlock branch some IDs get a dedicated typed read; any ID
						// not named here falls through to a plain byte array.
						if (inPropertyID == 16778275) {
							int value;
							err = EDSDK.EdsGetPropertyData(this.mCamera.getCameraRef(), inPropertyID, inParam, out value);
							EOSException.throwIfSDKError_(err);
							
							this.mCamera.setProperty(inPropertyID, value);
						}
						else if (inPropertyID == 16777306) {
							EDSDK.EdsNetworkSetInfoArray value;
							err = EDSDK.EdsGetPropertyData(this.mCamera.getCameraRef(), inPropertyID, inParam, out value);
							EOSException.throwIfSDKError_(err);
							
							this.mCamera.setProperty(inPropertyID, value);
						}
						else if ((inPropertyID == 16777307)||(inPropertyID == 16777308)) {
							EDSDK.EdsNetActInfoArray value;
							err = EDSDK.EdsGetPropertyData(this.mCamera.getCameraRef(), inPropertyID, inParam, out value);
							EOSException.throwIfSDKError_(err);
							
							this.mCamera.setProperty(inPropertyID, value);
						}
						else if (inPropertyID == 96) {
							byte[] value;
							err = EDSDK.EdsGetPropertyData(this.mCamera.getCameraRef(), inPropertyID, inParam, out value);
							EOSException.throwIfSDKError_(err);
							
							// This ID goes to setMacAddressData instead of the general property
							// store.
							this.mCamera.setMacAddressData(value);
						}
						else {
							byte[] value;
							err = EDSDK.EdsGetPropertyData(this.mCamera.getCameraRef(), inPropertyID, inParam, out value);
							EOSException.throwIfSDKError_(err);
							
							this.mCamera.setProperty(inPropertyID, value);
						}
					}
					else if (dataType == EDSDK.EdsDataType.Time) {
						// Fields of the SDK time are copied one by one into a DateTime.
						EDSDK.EdsTime edsTime;
						err = EDSDK.EdsGetPropertyData(this.mCamera.getCameraRef(), inPropertyID, inParam, out edsTime);
						EOSException.throwIfSDKError_(err);
						
						// Out-of-range fields, such as a month of 0, make the DateTime constructor
						// throw, which ends as UNKNOWNERROR.
						DateTime dateTime = new DateTime(edsTime.Year, edsTime.Month, edsTime.Day, edsTime.Hour, edsTime.Minute, edsTime.Second, edsTime.Milliseconds);
						this.mCamera.setProperty(inPropertyID, dateTime);
					}
				}
			}
			catch (EOSException e) {
				// SDK errors keep their specific EOSError code.
				error = e.Error;
			}
			catch (Exception) {
				// Any other exception, such as a failed cast or index, is reduced to UNKNOWNERROR.
				error = EOSError.UNKNOWNERROR;
			}
			
			return error;
		}
		
		/// <summary>
		/// コマンド実行
		/// </summary>
		public override void executeCommand() {
			// The result is written to mError on every run, overwriting any earlier value.
			this.mError = this.getProperty(this.mPropertyID, this.mParam);
		}
	}
	
	/// <summary>
	/// getPropertyDesc command
	/// </summary>
	internal class EOSGetPropertyDescCommand:EOSCameraCommand {
		
		/// <summary>
		/// Property ID whose allowed-value descriptor is requested.
		/// </summary>
		protected internal int mPropertyID;
		
		/// <summary>
		/// PropertyID
		/// </summary>
		public virtual int PropertyID {
			get {
				return this.mPropertyID;
			}
		}
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="inCamera"></param>
		/// <param name="inPropertyID"></param>
		public EOSGetPropertyDescCommand(EOSCamera inCamera, int inPropertyID):base(inCamera) {
			this.mPropertyID = inPropertyID;
		}
		
		/// <summary>
		/// プロパティ値取得
		/// </summary>
		/// <param name="inPropertyID"></param>
		/// <returns></returns>
		private EOSError getPropertyDesc(int inPropertyID) {
			
			EOSError error = EOSError.NOERR;
			int err = 0;
			
			try {
				
				// IDs outside the list below, including PropID_CFn, return NOERR without touching
				// the camera.
				if (inPropertyID == EDSDK.PropID_Unknown) {
					return EOSError.UNKNOWNERROR;
				}
				else if ((inPropertyID == 1024)||(inPropertyID == EDSDK.PropID_Tv)||(inPropertyID == EDSDK.PropID_Av)||(inPropertyID == EDSDK.PropID_ISOSpeed)||
				         (inPropertyID == EDSDK.PropID_MeteringMode)||(inPropertyID == EDSDK.PropID_ImageQuality)||(inPropertyID == EDSDK.PropID_AFMode)||(inPropertyID == EDSDK.PropID_DriveMode)||
				         (inPropertyID == 262)||(inPropertyID == EDSDK.PropID_ExposureCompensation)||(inPropertyID == 16777238)||(inPropertyID == 16777240)||
				         (inPropertyID == 16777239)||(inPropertyID == EDSDK.PropID_Record)||(inPropertyID == EDSDK.PropID_Evf_Mode)||(inPropertyID == 1294)||
				         (inPropertyID == 16778289)||(inPropertyID == 1046)||(inPropertyID == 16778275)||(inPropertyID == 16778291)||(inPropertyID == 16778302)||
				         (inPropertyID == 16778296)||(inPropertyID == 16778274)||(inPropertyID == 1092)||(inPropertyID == 16778277)||(inPropertyID == 16778752)||
				         (inPropertyID == 16778753)||(inPropertyID == 16778755)) {
					EDSDK.EdsPropertyDesc propertyDesc;
					
					// The descriptor is read in one call with no size query, since it has a fixed
					// structure type.
					err = EDSDK.EdsGetPropertyDesc(this.mCamera.getCameraRef(), inPropertyID, out propertyDesc);
					EOSException.throwIfSDKError_(err);
					
					// The camera keeps the descriptor under the same ID used for property values.
					this.mCamera.setPropertyDesc(inPropertyID, propertyDesc);
				}
			}
			catch (EOSException e) {
				error = e.Error;
			}
			catch (Exception) {
				error = EOSError.UNKNOWNERROR;
			}
			
			return error;
		}
		
		/// <summary>
		/// コマンド実行
		/// </summary>
		public override void executeCommand() {
			this.mError = this.getPropertyDesc(this.mPropertyID);
		}
	}
	
	/// <summary>
	/// getTranscodeProgress command
	/// </summary>
	internal class EOSGetTranscodeProgressCommand:EOSCameraCommand {
		
		
		/// <summary>
		/// mTrascodeProgress
		/// </summary>
		public virtual EOSData.DCTrascodeProgress TrascodeProgress {
			get {
				return this.mTrascodeProgress;
			}
		}
		/// <summary>
		/// Starts with zero percent and status and no item, so the property is never null even
		/// before or after a failed run.
		/// </summary>
		private EOSData.DCTrascodeProgress mTrascodeProgress = new EOSData.DCTrascodeProgress(null, 0, 0);
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="inCamera"></param>
		public EOSGetTranscodeProgressCommand(EOSCamera inCamera):base(inCamera) {
		}
		
		/// <summary>
		/// 動画変換状況取得
		/// </summary>
		public override void executeCommand() {
			
			EDSDK.ObjectContainer container = new EDSDK.ObjectContainer();
			EDSDK.TranscodeProgress progressInfo;
			EOSItem item = null;
			
			try {
				// The SDK fills the container, whose Object is then cast to the progress type.
				int err = EDSDK.EdsGetTranscodeProgress(this.mCamera.getCameraRef(), container);
				EOSException.throwIfSDKError_(err);
				
				// A cast failure here is caught by the general handler and reported as
				// UNKNOWNERROR.
				progressInfo = (EDSDK.TranscodeProgress)container.Object;
				EOSException.throwIfNull_(progressInfo);
				// Percent and status are stored before the item lookup, so a later failure still
				// leaves them readable.
				mTrascodeProgress = new EOSData.DCTrascodeProgress(null, progressInfo.mPercent, progressInfo.mStatus);
				
				// A zero object ref means no item is attached to this progress, and only percent
				// and status are kept.
				if (progressInfo.mObjectRef != System.IntPtr.Zero) {
					EDSDK.EdsDirectoryItemInfo itemInfo;
					err = EDSDK.EdsGetDirectoryItemInfo(progressInfo.mObjectRef, out itemInfo);
					EOSException.throwIfSDKError_(err);
					EOSException.throwIfNull_(itemInfo);
					
					// The raw SDK info is wrapped before an EOSItem is built from it.
					EDSDK.DirectoryItemInfo dirItemInfo = new EDSDK.DirectoryItemInfo(itemInfo);
					
					item = new EOSItem(dirItemInfo);
					EOSException.throwIfNull_(item);
					
					item.setDirectoryItemRef(progressInfo.mObjectRef);
					EDSDK.EdsRelease(progressInfo.mObjectRef);
					
					System.IntPtr parentRef;
					// The parent lookup uses the same object ref that was given to the item.
					err = EDSDK.EdsGetParent(progressInfo.mObjectRef,out parentRef);
					EOSException.throwIfSDKError_(err);
					
					// The parent ref is set only when the SDK returns a non-zero handle.
					if (parentRef != System.IntPtr.Zero) {
						item.setParentDirectoryItemRef(parentRef);
						EDSDK.EdsRelease(parentRef);
					}
					
					// The item is attached only after its refs are set, so a failure earlier
					// leaves the progress without an item.
					mTrascodeProgress.setTranscodeItem(item);
				}
			}
			catch (EOSException e) {
				// Only failures write mError; success leaves the value set in execute.
				this.mError = e.Error;
			}
			catch (Exception) {
				this.mError = EOSError.UNKNOWNERROR;
			}
		}
		
		/// <summary>
		/// 実行
		/// </summary>
		public override void execute() {
			
			// mError is cleared first because executeCommand writes it only on failure.
			this.mError = EOSError.NOERR;
			this.executeCommand();
			// Completion is signalled after the result and error are both set, whether or not the
			// command failed.
			this.notifyCompletion(false);
		}
	}
	
	/// <summary>
	/// wft data command
	/// </summary>
	internal class EOSGetWftDataCommand:EOSCameraCommand {
		
		
		/// <summary>
		/// 追加情報
		/// </summary>
		private byte[] mWftData;
		
		/// <summary>
		/// 表示番号
		/// </summary>
		private int mNumber;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public EOSGetWftDataCommand(EOSCamera inCamera, int inNum):base(inCamera) {
			// Passed to EdsGetWftData to choose which data set to read.
			this.mNumber = inNum;
		}
		
		/// <summary>
		/// WftDataを返す
		/// </summary>
		public byte[] WftData {
			get {
				return this.mWftData;
			}
		}
		
		/// <summary>
		/// 実行処理
		/// </summary>
		public override void executeCommand() {
			// Both pointers start as zero so the finally block can free them even if an allocation
			// throws; FreeHGlobal does nothing for IntPtr.Zero.
			IntPtr dataAddr = IntPtr.Zero;
			IntPtr dataSizePtr = IntPtr.Zero;
			try {
				// The buffer has a fixed size of 10000 bytes, and the SDK writes the actual data
				// length into dataSizePtr.
				int len = 10000;
				dataAddr = Marshal.AllocHGlobal(len);
				dataSizePtr = Marshal.AllocHGlobal(4);
				
				int err = EDSDK.EdsGetWftData(this.mCamera.getCameraRef(), this.mNumber, dataSizePtr, dataAddr);
				EOSException.throwIfSDKError_(err);
				
				// The length is read back as a 32-bit integer from the four-byte block.
				int sizeValue = Marshal.ReadInt32(dataSizePtr, 0);
				
				// mWftData stays null unless the call reaches this point.
				this.mWftData = new byte[sizeValue];
				
				// Only sizeValue bytes are copied out of the unmanaged buffer.
				Marshal.Copy(dataAddr, mWftData, 0, sizeValue);
			}
			catch (EOSException e) {
				this.mError = e.Error;
			}
			catch (Exception) {
				this.mError = EOSError.UNKNOWNERROR;
			}
			finally {
				// Both unmanaged blocks are released on every path, success or failure.
				Marshal.FreeHGlobal(dataAddr);
				Marshal.FreeHGlobal(dataSizePtr);
			}
		}
	}

}
