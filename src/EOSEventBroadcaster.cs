namespace com.selnevel.eos {
/// <summary>
/// One shared instance delivers all events; every listener gets every event whatever type it
/// registered for.
/// </summary>
public class EOSEventBroadcaster {

    /// <summary>
    /// This singleton
    /// </summary>
    private static EOSEventBroadcaster sInstance = new EOSEventBroadcaster();

    /// <summary>
    /// And returns a singleton
    /// </summary>
    public static EOSEventBroadcaster getInstance()
    {
        return sInstance;
    }

    /// <summary>
    /// List of EOSEventListener
    /// </summary>
    private event EOSEventListener listener;

    /// <summary>
    /// Private constructor
    /// </summary>
    private EOSEventBroadcaster()
    {
    }

    /// <summary>
    /// Register a listener (callback) that receives the event notification
    /// </summary>
    public virtual void addEventListener(EOSEvent.EventType inEventType, EOSEventListener inEventListener)
    {
        // The event type is ignored on registration, and registering the same delegate twice makes
        // it get each event twice.
        listener += inEventListener;
    }

    /// <summary>
    /// Delete a listener (callback) that receives the event notification
    /// </summary>
    public virtual void removeEventListener(EOSEventListener inEventListener)
    {
        listener -= inEventListener;
    }

    /// <summary>
    /// All listeners (callback) registration is all released the notice.
    /// </summary>
    public virtual void removeAllEventListener()
    {
        listener = null;
    }

    /// <summary>
    /// Event fired to all of the listener
    /// </summary>
    public virtual void fireEvent(EOSEvent.EventType inEventType, object inObject, EOSEvent inEvent)
    {
        // A listener that throws stops the delivery to the listeners after it and passes the
        // exception to the caller of fireEvent.
        if (listener != null)
        {
            listener(inEventType, inObject, inEvent);
        }
    }
}

}
