/*
 * Declares the callback that receives an event's type, a source object and the event itself.
 */
using System;

namespace com.selnevel.eos
{
  public delegate void EOSEventListener(EOSEvent.EventType inEventType, Object inObject, EOSEvent inEvent);
}
