using System;

namespace com.selnevel.eos {

internal class EOSEvfCommand : EOSCameraCommand {

    /// <summary>
    /// True if LiveView is on mode, false if it is off
    /// </summary>
    public bool mIsOnoff;
    public int mLvType;

	/// <summary>
	/// Live View mode start and end of instruction
	/// </summary>
    /// <param name="inOnoff"> One if the operation mode as the parameter : LiveView Started that true, LiveView If completed, false </param>
    public EOSEvfCommand(EOSCamera inCamera, bool inOnoff, int inlvType)
        : base(inCamera)
    {
        mIsOnoff = inOnoff;
        mLvType = inlvType;
	}

	/// <summary>
	/// And performs an instruction to the camera
	/// </summary>
	public override void executeCommand() {
        mError = (mIsOnoff ? startEvf() : endEvf());
	}

	/// <summary>
	/// And a run a LiveView mode
	/// </summary>
	private EOSError startEvf() {
		EOSError err = EOSError.NOERR;
		try{
			//Get the current setting value of the camera
			EOSProperty prop = mCamera.getProperty(EDSDK.PropID_Evf_OutputDevice);
			// The new state is built from the camera's current live view bits so other active
			// outputs are kept.
			int param = ((EOSData.EOSLiveViewState)prop.Data).DeviceValue;

			//To start the LiveView mode
			param |= mLvType;
            int edsdkerr = EDSDK.StartEvf(mCamera.getCameraRef(), param);
			//Error checking
			EOSException.throwIfSDKError_( edsdkerr );
			
		} catch( EOSException e ) {
			err = e.Error;
		} catch( System.Exception) {
			err =  EOSError.UNKNOWNERROR;
		}
		return err;
	}
	
	/// <summary>
	/// And terminates the LiveView mode
	/// </summary>
	private EOSError endEvf() {
		EOSError err = EOSError.NOERR;
		try{
			//Get the current setting value of the camera
			EOSProperty prop = mCamera.getProperty(EDSDK.PropID_Evf_OutputDevice);
			int param = ((EOSData.EOSLiveViewState)prop.Data).DeviceValue;

			//To exit LiveView mode
			param &= ~mLvType;
            int edsdkerr = EDSDK.EndEvf(mCamera.getCameraRef(), param);
			//Error checking
			EOSException.throwIfSDKError_( edsdkerr );

        } catch (EOSException e)
        {
			err = e.Error;
		} catch( System.Exception) {
			err =  EOSError.UNKNOWNERROR;
		}
		return err;
	}
}

}
