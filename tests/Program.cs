using System;
using Jalrono.Util;
using log4net.Config;

/// <summary>
/// The test assembly is also a small program that starts as an application of the framework
/// would. Common reads the entry assembly, and under Mono an application domain without one, such
/// as the test runner's, loses its appSettings once Common has touched System.Web. ProgramTests
/// runs it in a process of its own; an argument is thrown as an unhandled exception.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        BasicConfigurator.Configure();
        AppDomain.CurrentDomain.UnhandledException += Common.OnUnhandledException;

        Common.CheckForRunningInstance();
        Common.CheckForRunningInstance();
        // Never asked to discover, a discovery client must not keep the program from exiting.
        new Jalrono.Util.Net.RemoteDiscoveryClient();
        Console.WriteLine("Went on: " + Jalrono.Util.Path.CommonApplicationData);

        if (args.Length > 0)
            throw new InvalidOperationException(args[0]);
        return 0;
    }
}
