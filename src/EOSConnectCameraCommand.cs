using System;
using System.Collections.Generic;
using System.Linq;

namespace com.selnevel.eos
{
	/// <summary>
	/// Command to communicate the camera is executed. 
	/// </summary>
	internal class EOSConnectCameraCommand : EOSCommand
	{
		private string mCameraIdentifier = null;
		private string mMobileDevName = null;
		private string mInitiatorGUID = null;
		public EOSCamera mConnectedCamera = null;
		private int mWirelessConnect = 0;
		private int mIgnoreSupportCamera = 0;
		private bool mIsDirectConnect = false;

		/// <summary>Get the camera instance(EOSCamera) connected.</summary>
		public virtual EOSCamera EosCamera
		{
			get
			{
				return mConnectedCamera;
			}

		}

		/// <summary>Flag for wireless LAN connection.</summary>
		public virtual int WirelessConnects
		{
			set
			{

				mWirelessConnect = value;
			}

		}

		/// <summary>Flag for ignore supported devices.</summary>
		public virtual int IgnoreSupportCamera
		{
			set
			{

				mIgnoreSupportCamera = value;
			}

		}

		/// <summary>Flag for direct connect.</summary>
		public virtual bool DirectConnect
		{
			set
			{

				mIsDirectConnect = value;
			}

		}

		/// <summary>Constructor</summary>
		/// <param name="inCameraIdentifier">Unique Identifier of the camera to connect</param>
		/// <param name="inMobileDevName">Connection target name (maximum 35bytes)</param>
		/// <param name="inInitiatorGUID">Your device identification (16byte128bit). </param>
		public EOSConnectCameraCommand(string inCameraIdentifier, string inMobileDevName, string inInitiatorGUID) : base(EOS_CommandID.Command)
		{

			mCameraIdentifier = inCameraIdentifier;
			mMobileDevName = inMobileDevName;
			mInitiatorGUID = inInitiatorGUID;
			mConnectedCamera = null;
			mWirelessConnect = 0;
			mIgnoreSupportCamera = 0;
			mIsDirectConnect = false;
		}

		private Dictionary<string, System.Object> getUPnPConnectionInfoFromCamera(IntPtr inUPnPCameraRef)
		{

			int err;
			Dictionary<string, System.Object> info = new Dictionary<string, System.Object>();
			EDSDK.UPnPDeviceInfo deviceInfo = new EDSDK.UPnPDeviceInfo();

			err = EDSDK.EdsGetUPnPDeviceInfo(inUPnPCameraRef, out deviceInfo);
			if (err == 0)
			{
				info[EOSCore.EOS_DETECT_CAMERA_NAME]        = deviceInfo.mFriendlyName;
				info[EOSCore.EOS_DETECT_CAMERA_MAC_ADDRESS] = deviceInfo.mMacAddress;
				info[EOSCore.EOS_DETECT_CAMERA_IP_ADDRESS]  = deviceInfo.mIPAddress;
				info[EOSCore.EOS_DETECT_CAMERA_NICK_NAME]   = deviceInfo.mNickName;

				bool isPaired = true;
				if (!EOSCore.isSupportOldInitiatorGUID(deviceInfo.mInitiatorUUID, mInitiatorGUID))
				{
					//Compare the initiator GUID registered at the camera with the current one
					byte[] baInitiatorGUID = EOSCore.getGUIDStringToByteArray(mInitiatorGUID);
					// The 16 bytes of the GUID are compared byte by byte; the loop stops at the
					// first difference.
					for (int j = 0; isPaired && j < 16; j++)
						isPaired = (baInitiatorGUID[j] == deviceInfo.mInitiatorUUID[j]);
				}
				// The stored flag is true when the GUIDs match, meaning the camera is already
				// paired.
				info[EOSCore.EOS_DETECT_CAMERA_PAREING] = isPaired;
			}
			return info;
		}

		/// <summary>Run command.</summary>
		public override void executeCommand()
		{
			int cntCamera = 0;
			int err = 0;
				
			try
			{
				// An identifier that contains "USBID:" is a USB connection and the text after the
				// colon is the port path; any other identifier is compared with the MAC address of
				// each UPnP camera.
				if (mCameraIdentifier.Contains("USBID:"))
				{
                    string[] identifierParts = mCameraIdentifier.Split(new char[] { ':' });
                    if (2 <= identifierParts.Length)
                    {
                        string usbPath = identifierParts[1];
						System.Collections.Generic.Dictionary<string, System.Object> info = new System.Collections.Generic.Dictionary<string, System.Object>();

						EDSDK.USBDeviceInfo usbDeviceInfo = EOSCore.getInstance().getUSBDeviceInfo(usbPath);
						// If no USB device info is found, the camera is built from an empty info
						// dictionary.
						if (usbDeviceInfo != null)
						{
							info[EOSCore.EOS_DETECT_CAMERA_NAME] = usbDeviceInfo.mDeviceName;
							info[EOSCore.EOS_DETECT_CAMERA_PORT_NAME] = usbPath;
							if (0 != usbDeviceInfo.mProductId)
							{
								// A product ID of 0x32D9 gives "0x32D9", with hexadecimal padded
								// to four digits.
								info[EOSCore.EOS_DETECT_CAMERA_USB_ID] = string.Format("0x{0:X4}", usbDeviceInfo.mProductId);
							}
							else
							{
								info[EOSCore.EOS_DETECT_CAMERA_USB_ID] = usbPath;
							}
							info[EOSCore.EOS_DETECT_CAMERA_MAC_ADDRESS] = "";
							info[EOSCore.EOS_DETECT_CAMERA_IP_ADDRESS]  = "";
							info[EOSCore.EOS_DETECT_CAMERA_NICK_NAME]   = "";
						}

						//EOSCamera instance generation
						mConnectedCamera = new EOSCamera(info);
						EOSException.throwIf_((0 != mConnectedCamera.connect().ErrorID), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_CAMERA_CONNECTION));
                 }
				}
				else
				{
					System.Collections.Generic.Dictionary<string, System.Object> info = null;
					IntPtr upnpCameraList = EDSDK.OBJ_NULL;
					IntPtr camera = EDSDK.OBJ_NULL;

					//Generation of a list of UPnP camera
					err = EDSDK.EdsGetUPnPCameraList(out upnpCameraList);
					EOSException.throwIfSDKError_(err);

					//Camera number acquisition
					err = EDSDK.EdsGetChildCount(upnpCameraList, out cntCamera);
					EOSException.throwIfSDKError_(err);

					//Search for the camera Ref
					for (int i = 0; i < cntCamera; i++)
					{
						err = EDSDK.EdsGetChildAtIndex(upnpCameraList, i, out camera);
						EOSException.throwIfSDKError_(err);
						
						//Obtain the camera information.
						info = getUPnPConnectionInfoFromCamera(camera);

						//Check if the search is MACAddress
						// A camera whose info could not be read has no address and is passed over.
						if (info.ContainsKey(EOSCore.EOS_DETECT_CAMERA_MAC_ADDRESS) && mCameraIdentifier.Equals(info[EOSCore.EOS_DETECT_CAMERA_MAC_ADDRESS]))
						{

							// The matching camera reference is kept without being released; it is
							// released after pairing.
							break;
						}
						
						//Release
						EDSDK.EdsRelease(camera);
						// After release the reference is reset, so if no camera matches it stays
						// OBJ_NULL and the check after the loop fails.
						camera = EDSDK.OBJ_NULL;
					}

					//UPnP release camera list
					EDSDK.EdsRelease(upnpCameraList);
					EOSException.throwIf_((camera == EDSDK.OBJ_NULL), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_CAMERA_PARAMETER));

					EDSDK.UPnPDeviceInfo deviceInfo = null;
					err = EDSDK.EdsGetUPnPDeviceInfo(camera, out deviceInfo);
					EOSException.throwIfSDKError_(err);

					EDSDK.ObjectContainer container = new EDSDK.ObjectContainer();
					// A wireless connection to a device that reports no USB ID skips the
					// supported-camera check.
					if ((deviceInfo.mUsbId == 0) && (mWirelessConnect == 1))
					{
						// no act.
					}
					else
					{
						int isSupport = 0;
						err = EDSDK.EdsIsSupportCamera(deviceInfo.mUsbId, out isSupport);
						EOSException.throwIfSDKError_(err);
						// The SDK answers the USB ID it supports, as EOSCore.IsSupportCamera reads it.
						isSupport = (isSupport == deviceInfo.mUsbId) ? 1 : 0;
						// A non-zero ignore flag forces the camera to be treated as supported.
						isSupport = (mIgnoreSupportCamera != 0 ? 1 : isSupport);
						EOSException.throwIf_((isSupport != 1), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_NOTSUPPORT_CAMERA_CONNECTION));
					}

					//Pairing Procedure
					byte[] baInitiatorGUID = EOSCore.getGUIDStringToByteArray(mInitiatorGUID);
					err = EDSDK.EdsPairingUPnPCamera(camera, mMobileDevName, baInitiatorGUID);
					// A pairing failure reports the same error code as a camera that is not found.
					EOSException.throwIf_((err != 0), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_INVALID_CAMERA_PARAMETER));

					//After the end of the Pairing principle to release the camera
					EDSDK.EdsRelease(camera);

					//EOSCamera instance generation
					mConnectedCamera = new EOSCamera(info);
					EOSException.throwIf_((0 != mConnectedCamera.connect().ErrorID), new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_CAMERA_CONNECTION));
				}
			}
			catch (EOSException eose) {
				mError = eose.Error;
			}
			catch (Exception) {
				mError = EOSError.UNKNOWNERROR;
			}
		}
	}
}
