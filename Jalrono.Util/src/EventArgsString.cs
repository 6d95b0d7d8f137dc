/*
 * Event data carrying one string, which can be replaced after construction.
 */
using System;

public class EventArgsString : EventArgs
{
    public EventArgsString(string theString)
    {
        TheString = theString;
    }

    public string TheString { get; set; }
}
