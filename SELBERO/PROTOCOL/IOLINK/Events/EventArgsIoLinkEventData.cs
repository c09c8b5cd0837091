/*
 * Event arguments carrying a read-only list of IO-Link event records; the list is stored as
 * passed.
 */
namespace SELBERO.PROTOCOL.IOLINK.Events
{
    using System;
    using System.Collections.ObjectModel;
    using SELBERO.PROTOCOL.IOLINK.Communication;

    public class EventArgsIoLinkEventData : EventArgs
    {
        public readonly ReadOnlyCollection<IoLinkEventData> EventList;

        public EventArgsIoLinkEventData(ReadOnlyCollection<IoLinkEventData> eventlist)
        {
            EventList = eventlist;
        }
    }
}
