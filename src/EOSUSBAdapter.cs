/*
 * Provides one shared adapter through which SDK USB callbacks reach the current device.
 * sendDataHandler and receiveDataHandler look up the current device on each call and forward to
 * it. They return an internal error code when no device is set. The nested EOSDevice has virtual
 * send and read methods that report an internal error unless overridden. notityDetectedUsbCamera
 * broadcasts the core's detected-camera list as a camera-detected event.
 */
namespace com.selnevel.eos
{

	public class EOSUSBAdapter
	{
		/// <summary>
		/// Created eagerly when the type is first used; Instance always returns this object.
		/// </summary>
		private static EOSUSBAdapter sInstance = new EOSUSBAdapter();

		public static EOSUSBAdapter Instance
		{
			get { return sInstance; }
		}

		private EOSDevice mCurrentDevice;

		public virtual EOSDevice CurrnetDevice
		{
			get
			{
				// Returns null while no device is set. The lock covers only the read of the field.
				if (mCurrentDevice != null)
				{
					lock (mCurrentDevice)
					{
						return mCurrentDevice;
					}
				}
				return null;
			}
		}

		public virtual void initialize()
		{
		}

		public virtual bool detectUSBCamera()
		{
			return true;
		}

		public void notityDetectedUsbCamera()
		{
			EOSEvent usbDetectEvent = new EOSEvent(EOSEvent.EventID.EOS_EVENT_CAMERA_DETECTED,
				EOSCore.getInstance().getDetectCameraList());
			// Fired as a core event with no source object.
			EOSEventBroadcaster.getInstance().fireEvent(EOSEvent.EventType.EOS_CORE_EVENT, null, usbDetectEvent);
		}

		public virtual int openUsbDevice(string inProductId)
		{
			return EDSDK.EDS_ERR_OK;
		}

		protected internal static int sendDataHandler(int inDeviceCode, int inSize, sbyte[] inData, int inTimeout)
		{
			int err = EDSDK.EDS_ERR_INTERNAL_ERROR;
			// When no device is set, the handler returns EDS_ERR_INTERNAL_ERROR without calling
			// anything.
			if (Instance.CurrnetDevice != null)
			{
				err = Instance.CurrnetDevice.sendDataUSB(inSize, inData, inTimeout);
			}
			return err;
		}

		protected internal static int receiveDataHandler(int inDeviceCode, int inDataSize, int inTimeout)
		{
			int err = EDSDK.EDS_ERR_INTERNAL_ERROR;
			if (Instance.CurrnetDevice != null)
			{
				err = Instance.CurrnetDevice.readDataUSB(inDeviceCode, inDataSize, inTimeout);
			}
			return err;
		}

		public class EOSDevice
		{
			private int mProductId;
			private int mDeviceCode;

			public virtual int DeviceId
			{
				get { return mDeviceCode; }
			}

			public virtual int ProductId
			{
				get { return mProductId; }
			}

			public virtual int openEOSDevice()
			{
				return EDSDK.EDS_ERR_OK;
			}

			internal virtual void closeConnectEOSDevice()
			{
				// Closing a device tells the SDK that the USB camera was detached.
				EDSDK.EdsDetachedCameraUSB();
			}

			public virtual int sendDataUSB(int inSize, sbyte[] inData, int inTimeout)
			{
				return EDSDK.EDS_ERR_INTERNAL_ERROR;
			}

			public virtual int readDataUSB(int inDeviceCode, int inDataSize, int inTimeout)
			{
				return EDSDK.EDS_ERR_INTERNAL_ERROR;
			}
		}
	}
}
