/*
 * Keeps recent rendered log messages in a static list shared by all instances and locked on the
 * list itself. Each Append first drops entries at least HistorySeconds old, then adds the new
 * message with the local time, and GetLogEntries copies matching entries inside the lock. Pruning
 * happens only on Append, so a read after a quiet period may return older entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net.Core;
using log4net.Appender;

namespace Jalrono.Util.log4net
{
	/// <summary>
	/// LastTimePeriodListAppender maintains a time-sequential log of entries for the last N seconds (passed in
	/// as LastTimePeriodListAppender.HistorySeconds).
	/// </summary>
	public class LastTimePeriodListAppender : AppenderSkeleton
	{
		public static int HistorySeconds = 10;

		public static List<TimeLogEntry> TimeEntries = new List<TimeLogEntry>();

		public class TimeLogEntry
		{
			public DateTime Time;
			public string Entry;
		}

		public static List<string> GetLogEntries(DateTime since)
		{
			lock (TimeEntries)
			{
				// Only entries strictly after since; the new List runs the lazy query while the
				// lock is still held.
				return new List<string>(TimeEntries.Where(e => e.Time > since).Select(e => string.Format("{0}: {1}", e.Time.ToString("s"), e.Entry)));
			}
		}

		protected override void Append(LoggingEvent loggingEvent)
		{
			RemoveExpiredEntries();

			lock (TimeEntries)
			{
				TimeEntries.Add(new TimeLogEntry() { Time = DateTime.Now, Entry = loggingEvent.RenderedMessage });
			}
		}

		private void RemoveExpiredEntries()
		{
			lock (TimeEntries)
			{
				List<TimeLogEntry> remEntries = (from e in TimeEntries where (DateTime.Now - e.Time).TotalSeconds >= HistorySeconds select e).ToList();

				foreach (TimeLogEntry e in remEntries)
				{
					TimeEntries.Remove(e);
				}
			}
		}
	}
}
