using System;

namespace com.selnevel.eos {

public class EOSEvent {

    // -------------------------------------------------------------------
    // EOS_ITEM_STATE_CHANGED Used in conjunction with the event and DATABASE
    // -------------------------------------------------------------------
	public const int EOS_ITEM_DATABASE_STORAGE_FORMATED		= 0x00000001; 
	public const int EOS_ITEM_DATABASE_ITEM_CONTENT_CHANGED	= 0x00000002; 
	public const int EOS_ITEM_DATABASE_ITEM_ADDED			= 0x00000004; 
	public const int EOS_ITEM_DATABASE_ITEM_REMOVED			= 0x00000008; 
	public const int EOS_ITEM_DATABASE_RATING_COMPLETE		= 0x00000010; 
	public const int EOS_ITEM_DATABASE_FOLDER_ADDED         = 0x00000100;


	public enum EventType {
		EOS_CORE_EVENT,
		EOS_CAMERA_EVENT,
	}

	/// <summary>
	/// Listeners may rely on the numeric order of these members, so new ids belong at the end.
	/// </summary>
	public enum EventID	{
		EOS_EVENT_CAMERA_DETECTED,             //Notice of camera detection
		EOS_EVENT_CAMERA_CONNECTED,            //Camera is notified that is connected
        EOS_EVENT_CAMERA_DISCONNECTED,         //Camera communication has been terminated as a notification
        EOS_EVENT_CAMERA_ERROR,
		EOS_EVENT_JOBSTATE_CHANGED,            //Notification of the operating status of the camera has changed
		EOS_EVENT_AF_RESULT,                   //Notification of AF is completed
        EOS_EVENT_SHOOTING_ERROR,
        EOS_EVENT_PROPERTY_CHANGED,            //Notification of the camera setting that has changed
		EOS_EVENT_PROPERTY_AVAILLIST_CHANGED,  //Notification of the camera supported value that has changed
		EOS_EVENT_ITEM_CONTENT_CHANGED,        //Notification that the target device items have changed
		EOS_EVENT_ITEM_ATTRIBUTE_CHANGED,      //Notification of an additional attribute that has changed
		EOS_EVENT_ITEM_ADDED,                  //Notification of purpose the camera
        EOS_EVENT_ITEM_REMOVED,                //The target device has been notified that the item has been lost.
		EOS_EVENT_ITEM_REQUEST_TRANSFER,       //The camera has sent a notification that it has been released shutter with transmission enabled to the host
		EOS_EVENT_ITEM_REQUEST_IMPORT,         //The camera has sent a notification that it has been released shutter with transmission enabled to the host
        EOS_EVENT_STORAGE_FORMATED,            //When performing storage of all formatted
		EOS_EVENT_DATABASE_INIT_COMPLETE,      //Notification of the Database completion of image draw-formatted
		EOS_EVENT_DATABASE_TARGET_CHANGED,     //Notification of the Database and has changed the target to draw
        EOS_EVENT_DATABASE_INFO_CHANGED,       //You have been notified that the devices of information that is managed by the DB is changed
		EOS_EVENT_LIVE_VIEW_UPDATE,            //Notice of updated Live View
		EOS_EVENT_DOWNLOAD_IMAGE,	           //Notice of download of the full image
		EOS_EVENT_DOWNLOAD_THUMBNAIL,	       //Notice of download of the thumbnail image
        EOS_EVENT_DOWNLOAD_MPF,	               //Notification of download of the high-speed extraction image
        EOS_EVENT_DOWNLOAD_PARTIAL_MOVIE,      //Notification of download partial movie
		EOS_EVENT_DISP_INFO_CHANGED,           //You have been notified that the LiveView_UI information has changed
		EOS_EVENT_DISPSTATE_CHANGED,           //Display status notification of the filming presence change, such as off
		EOS_EVENT_TOUCH_TRANS,                 //Notification of touch AF
        EOS_EVENT_IMPORT_ERROR,                //Notification of MTPIpEvent for File Transfer error
        EOS_EVENT_REQUEST_PUSH_MODE,           //Notification of the Transfer via Wi-Fi
        EOS_EVENT_POWERZOOM_INFO_CHANGED,      //Notification of the Power zoom information has been changed
        EOS_EVENT_REQUEST_BLEPAIRING,          //Notification of the BLE catch-up request
        EOS_EVENT_TRANSCODE_PROGRESS,          //Notification of the Transcode Progress
    }

    /// <summary>
    /// Occurrence specification of the event
    /// </summary>
    private EventID mEventID;

    /// <summary>
    /// Event-specific additional data
    /// </summary>
    private object mEventArg;

    /// <returns>  Event-specific additional data </returns>		
    public virtual object EventArg {
        get {
            return mEventArg;
        }
    }

    /// <summary>
    /// The event ID and event-specific additional data as an argument and initializes an instance
    /// </summary>
    /// <param name="inEventID"> event ID </param>
    /// <param name="inEventArg"> Event-specific additional data </param>
    internal EOSEvent(EventID inEventID, object inEventArg){ 
		mEventID = inEventID;
		mEventArg = inEventArg;
	}
	
	/// <summary>
	/// And returns an event ID
	/// </summary>
	/// <returns> event ID </returns>
	public virtual EventID getEventID() {
		return mEventID;
	}
}

}
