/*
 * Asks the SDK whether an object exists on one storage volume of the camera and exposes the answer
 * through IsFileExist.
 */
using System;

namespace com.selnevel.eos
{

    internal class EOSGetCameraObjectExistCommand : EOSCameraCommand
    {

        private EOSStorageInfo mStorageInfo;
        private bool mExistObject;

        public virtual bool IsFileExist
        {
            get
            {
                return mExistObject;
            }
        }

        public EOSGetCameraObjectExistCommand(EOSCamera inCamera, EOSStorageInfo inStorageInfo)
            : base(inCamera)
        {
            mStorageInfo = inStorageInfo;
            // Stays false unless executeCommand completes the SDK call with no error.
            mExistObject = false;
        }

        /// <summary>
        /// And performs an instruction to the camera
        /// </summary>
        public override void executeCommand()
        {
            EDSDK.ObjectContainer existResult = new EDSDK.ObjectContainer();
            try
            {
                int err = EDSDK.EdsGetCameraObjectExist(mCamera.getCameraRef(), mStorageInfo.VolumeRef, existResult);
                EOSException.throwIfSDKError_(err);
                // Unboxing assumes the SDK filled the container with a bool; a null or other type
                // throws here, is caught below as the unknown error, and IsFileExist stays false.
                mExistObject = (bool)existResult.Object;
            }
            catch (EOSException e)
            {
                mError = e.Error;
            }
            catch (System.Exception)
            {
                mError = EOSError.UNKNOWNERROR;
            }
        }
    }

}
