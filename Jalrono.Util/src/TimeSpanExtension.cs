/*
 * Arithmetic and display helpers for TimeSpan. The Multiply overloads scale the tick count.
 * ToFriendlyString breaks a span into years, days, hours, minutes and seconds, dropping zero parts
 * and anything under a second.
 */
using System;
using System.Collections.Generic;

namespace Jalrono.Util
{
	public static class TimeSpanExtension
	{
		public static TimeSpan Multiply(
			this TimeSpan multiplicand,
			int multiplier)
		{
			return TimeSpan.FromTicks(
				multiplicand.Ticks * multiplier);
		}

		public static TimeSpan Multiply(
			this TimeSpan multiplicand,
			double multiplier)
		{
			// The double product is truncated toward zero, e.g. 3 ticks times 0.5 gives 1 tick.
			return TimeSpan.FromTicks((long)
				(multiplicand.Ticks * multiplier));
		}

		/// <summary>
		/// Makes TimeSpan friendly for showing to customer/to log
		/// </summary>
		/// <param name="ts">TimeSpan to stringify</param>
		/// <param name="shorthand">Use a more compact string</param>
		/// <returns>String representing the passed in TimeSpan</returns>
		public static string ToFriendlyString(this TimeSpan ts, bool shorthand = false)
		{
			// Checked before the Negate below, which throws on MinValue.
			if (ts == TimeSpan.MaxValue || ts == TimeSpan.MinValue)
			{
				return "N/A";
			}

			string ret = string.Empty;

			if (ts.TotalSeconds < 0)
			{
				ret = "-";
				ts = ts.Negate();
			}

			string totStr = " year";
			string daysStr = " day";
			string hrStr = " hour";
			string minStr = " minute";
			string secStr = " second";

			if (shorthand)
			{
				totStr = "y";
				daysStr = "d";
				hrStr = "h";
				minStr = "m";
				secStr = "s";
			}

			var sections = new List<string>();

			// Years are 365-day blocks, ignoring leap days: 400 days 3 hours 5 seconds gives 1
			// year, 35 days, 3 hours, no minutes and 5 seconds, or 1y, 35d, 3h, 5s in shorthand.
			int tot = (int)System.Math.Floor(ts.Days / 365.0);

			if (tot > 0)
			{
				// The plural s is added only for counts above one and never in shorthand.
				sections.Add(tot + totStr + (!shorthand && tot > 1 ? "s" : string.Empty));
				ts = ts.Subtract(TimeSpan.FromDays(tot * 365));
			}

			if (ts.Days > 0)
			{
				sections.Add(ts.Days + daysStr + (!shorthand && ts.Days > 1 ? "s" : string.Empty));
				ts = ts.Subtract(TimeSpan.FromDays(ts.Days));
			}

			if (ts.Hours > 0)
			{
				sections.Add(ts.Hours + hrStr + (!shorthand && ts.Hours > 1 ? "s" : string.Empty));
				ts = ts.Subtract(TimeSpan.FromHours(ts.Hours));
			}

			if (ts.Minutes > 0)
			{
				sections.Add(ts.Minutes + minStr + (!shorthand && ts.Minutes > 1 ? "s" : string.Empty));
				ts = ts.Subtract(TimeSpan.FromMinutes(ts.Minutes));
			}

			if (ts.Seconds > 0)
			{
				sections.Add(ts.Seconds + secStr + (!shorthand && ts.Seconds > 1 ? "s" : string.Empty));
				ts = ts.Subtract(TimeSpan.FromSeconds(ts.Seconds));
			}

			// A span under one second leaves no sections, only the sign if negative.
			return ret + TitleUtility.GetPrePostTitleCustom(", ", sections.ToArray());
		}
	}
}
