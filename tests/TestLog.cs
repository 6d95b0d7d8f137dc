using System;
using System.Linq;
using System.Threading;
using Jalrono.Util.log4net;
using log4net.Config;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// log4net set up once, as a program would, with the LastTimePeriodListAppender.
/// </summary>
public static class TestLog
{
    private static readonly object Lock = new object();
    private static bool _configured;

    public static void Configure()
    {
        lock (Lock)
        {
            if (!_configured)
                BasicConfigurator.Configure(new LastTimePeriodListAppender());
            _configured = true;
        }
    }

    /// <summary>
    /// Waits up to the timeout for a log entry since 'since' that contains the text.
    /// </summary>
    public static bool Has(DateTime since, string text, int timeoutMillis = 0)
    {
        var end = DateTime.Now.AddMilliseconds(timeoutMillis);
        do
        {
            if (LastTimePeriodListAppender.GetLogEntries(since).Any(e => e.Contains(text)))
                return true;
            Thread.Sleep(50);
        } while (DateTime.Now < end);
        return false;
    }
}
