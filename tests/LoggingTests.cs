using System;
using System.Diagnostics;
using System.IO;
using Jalrono.Util;
using Jalrono.Util.Diagnostics;
using Xunit;
using Path = System.IO.Path;

public class LoggingTests
{
    public LoggingTests()
    {
        TestLog.Configure();
    }

    [Fact]
    public void LoggerWritesAreReadBackForTheLastPeriod()
    {
        DateTime before = DateTime.Now.AddMilliseconds(-1);
        CRxErrorLogger.Info("Station {0} of {1}", 3, "well A");
        CRxErrorLogger.Error(new InvalidOperationException("no survey"));

        Assert.True(TestLog.Has(before, "Station 3 of well A"));
        Assert.True(TestLog.Has(before, "no survey"));
        Assert.False(TestLog.Has(DateTime.Now.AddSeconds(1), "Station 3 of well A"));
    }

    [Fact]
    public void TraceListenerDropsFirebirdOutput()
    {
        string file = Path.GetTempFileName();
        var listener = new FilterDefaultTraceListener { LogFileName = file };

        listener.TraceEvent(null, "FirebirdSql", TraceEventType.Information, 1, "dropped event");
        listener.WriteLine("dropped line", "FirebirdClient");
        listener.TraceEvent(null, "Survey", TraceEventType.Information, 1, "kept event");
        listener.WriteLine("kept line", "Survey");

        string text = File.ReadAllText(file);
        Assert.DoesNotContain("dropped", text);
        Assert.Contains("kept event", text);
        Assert.Contains("kept line", text);
        File.Delete(file);
    }

    [Fact]
    public void PerformanceCounterTakesTheValueSet()
    {
        PerformanceCounterWrapper.SetNumberOfItems("Surveys", 42);

        using (var counter = new PerformanceCounter(PerformanceCounterWrapper.CategoryName(), "Surveys...NumberOfItems32", true))
        {
            Assert.Equal(42, counter.RawValue);
        }
    }
}
