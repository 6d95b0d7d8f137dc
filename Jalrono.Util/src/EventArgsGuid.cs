/*
 * Event data carrying one Guid, which can be replaced after construction.
 */
using System;

public class EventArgsGuid : EventArgs
{
    public EventArgsGuid(Guid theGuid)
    {
        TheGuid = theGuid;
    }

    public Guid TheGuid { get; set; }
}
