using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

public class ProgramTests
{
    /// <summary>
    /// Runs a program of the build output under Mono and returns its exit code and output.
    /// </summary>
    public static Tuple<int, string> Run(string program, string arguments)
    {
        var info = new ProcessStartInfo("mono", program + " " + arguments)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
        };

        using (Process process = Process.Start(info))
        {
            // A program held by a dialog is stopped and fails the test.
            bool exited = process.WaitForExit(30000);
            if (!exited)
                process.Kill();
            Assert.True(exited, program + " did not exit");
            return Tuple.Create(process.ExitCode, process.StandardOutput.ReadToEnd());
        }
    }

    [Fact]
    public void SecondInstanceCheckGoesOnWhenDisabled()
    {
        Tuple<int, string> run = Run("Jalrono.Tests.exe", string.Empty);

        Assert.Equal(0, run.Item1);
        string folder = run.Item2.Substring(run.Item2.IndexOf("Went on: ") + 9).Trim();
        Assert.EndsWith(Path.Combine("DigiDrill", "Jalrono.Tests"), folder);
        Assert.True(Directory.Exists(folder));
    }

    /// <summary>
    /// Runs the instance check, which is on without the test's settings, on a thread that then
    /// ends, so that no stack still holds the guard; collects the garbage; and records whether
    /// the guard is still held.
    /// </summary>
    private static void CheckThenCollect()
    {
        var check = new Thread(() => Jalrono.Util.Common.CheckForRunningInstance("JalronoGuard"));
        check.Start();
        check.Join();
        GC.Collect();
        GC.WaitForPendingFinalizers();
        bool created;
        new Semaphore(1, 1, "Global\\JalronoGuardSingleInstance", out created).Dispose();
        AppDomain.CurrentDomain.SetData("created", created);
    }

    [Fact]
    public void InstanceGuardOutlivesAGarbageCollection()
    {
        AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
        setup.ConfigurationFile = "none.config";
        AppDomain domain = AppDomain.CreateDomain("guard", null, setup);
        try
        {
            domain.DoCallBack(CheckThenCollect);
            Assert.False((bool)domain.GetData("created"));
        }
        finally
        {
            AppDomain.Unload(domain);
        }
    }

    [Fact]
    public void UnhandledExceptionIsLoggedAsFatal()
    {
        Tuple<int, string> run = Run("Jalrono.Tests.exe", "boom");

        Assert.NotEqual(0, run.Item1);
        Assert.Contains("FATAL Jalrono.Util.CRxErrorLogger", run.Item2);
        Assert.Contains("UNHANDLED EXCEPTION: boom", run.Item2);
    }
}
