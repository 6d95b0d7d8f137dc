using System;
using System.Diagnostics;
using System.IO;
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

    [Fact]
    public void UnhandledExceptionIsLoggedAsFatal()
    {
        Tuple<int, string> run = Run("Jalrono.Tests.exe", "boom");

        Assert.NotEqual(0, run.Item1);
        Assert.Contains("FATAL Jalrono.Util.CRxErrorLogger", run.Item2);
        Assert.Contains("UNHANDLED EXCEPTION: boom", run.Item2);
    }
}
