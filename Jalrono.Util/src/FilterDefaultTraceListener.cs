/*
 * A DefaultTraceListener that drops trace events whose source contains "Fire" (a case-sensitive
 * substring test) and WriteLine output in one named category, passing everything else to the base
 * listener.
 */
using System.Diagnostics;

namespace Jalrono.Util
{
    public class FilterDefaultTraceListener : DefaultTraceListener
    {
        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType,
                                        int id)
        {
            if (source.Contains("Fire"))
                return;
            base.TraceEvent(eventCache, source, eventType, id);
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType,
                                        int id, string format, params object[] args)
        {
            if (source.Contains("Fire"))
                return;
            base.TraceEvent(eventCache, source, eventType, id, format, args);
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType,
                                        int id, string message)
        {
            if (source.Contains("Fire"))
                return;
            base.TraceEvent(eventCache, source, eventType, id, message);
        }

        public override void WriteLine(string message, string category)
        {
            // Only this two-argument WriteLine is filtered, and only on an exact category match;
            // uncategorized writes still pass through.
            if (category == "FirebirdClient") return;
            base.WriteLine(message, category);
        }
    }
}
