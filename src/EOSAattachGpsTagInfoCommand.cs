/*
 * Attaches a GPS tag object's ID and NMEA string to the camera through the SDK, recording any
 * failure in mError instead of letting it escape executeCommand.
 */
namespace com.selnevel.eos {
    using System;

    class EOSAattachGpsTagInfoCommand : EOSCameraCommand
    {
        private EOSData.EOSGpsTagObject mGpsTagObject;
        public EOSAattachGpsTagInfoCommand(EOSCamera inCamera,
            EOSData.EOSGpsTagObject inGpsTagObject) : base(inCamera)
        {
            mGpsTagObject = inGpsTagObject;
        }

        public override void executeCommand()
        {
            try
            {
                // A null tag object throws here and ends up as UNKNOWNERROR below.
                int err = EDSDK.EdsAttachGpsTagInfo(mCamera.getCameraRef(),
                    mGpsTagObject.ObjectID,
                    mGpsTagObject.NmeaGpsStringValue
                    );
                EOSException.throwIfSDKError_(err);
            }
            catch (EOSException e)
            {
                this.mError = e.Error;
            }
            catch (Exception)
            {
                // Every other exception maps to one generic code.
                this.mError = EOSError.UNKNOWNERROR;
            }
        }
    }
}
