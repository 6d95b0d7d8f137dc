using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Jalrono.Util.Net;
using Jalrono.Util.VersionCheck;
using Jalrono.Util.Web;
using Xunit;

public class NetTests
{
    public NetTests()
    {
        TestLog.Configure();
    }

    /// <summary>
    /// Serves one path on 127.0.0.1:18080, the manifest address of the test's app.config; any other
    /// path is not found.
    /// </summary>
    private static HttpListener Serve(string path, string body)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:18080/");
        listener.Start();
        new Thread(() =>
        {
            try
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = listener.GetContext();
                    byte[] bytes = Encoding.ASCII.GetBytes(body);
                    context.Response.StatusCode = context.Request.Url.AbsolutePath == path ? 200 : 404;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    [Fact]
    public void CommandsAreSplitOnStxAcrossBuffers()
    {
        var handler = new XmlProtocolHandler();
        var commands = new List<string>();
        handler.ProcessCommand += (state, command) => commands.Add(command);
        handler.ProcessCommand += (state, command) => { throw new InvalidOperationException(); };

        handler.ProcessBuffer(Encoding.UTF8.GetBytes("<a/>\x02<b>pa"), null);
        handler.ProcessBuffer(Encoding.UTF8.GetBytes("rt</b>\x02\0\0"), null);

        Assert.Equal(new[] { "<a/>", "<b>part</b>" }, commands);

        // "é" is two bytes in UTF-8, here split between two buffers.
        byte[] bytes = Encoding.UTF8.GetBytes("<c>é</c>\x02");
        handler.ProcessBuffer(bytes.Take(4).ToArray(), null);
        handler.ProcessBuffer(bytes.Skip(4).ToArray(), null);
        Assert.Equal("<c>é</c>", commands[2]);
    }

    [Fact]
    public void DiscoveryFindsAListenerWithTheSameString()
    {
        var listener = new RemoteDiscoveryListener { DiscoveryString = "SURVEY" };
        listener.StartListening();
        var client = new RemoteDiscoveryClient();
        var found = new ManualResetEvent(false);
        IPEndPoint server = null;
        client.ServerFound += ep => { server = ep; found.Set(); };
        Thread.Sleep(300);

        try
        {
            client.DiscoverServers("OTHER");
            Assert.False(found.WaitOne(1500));

            client.DiscoverServers("survey");
            Assert.True(found.WaitOne(5000));
            Assert.Equal(IPAddress.Loopback, server.Address);
            Assert.Contains(IPAddress.Loopback, client.Servers.Cast<IPAddress>());
        }
        finally
        {
            listener.StopListening();
        }
    }

    [Fact]
    public void HttpStreamReadsABody()
    {
        HttpListener server = Serve("/body", "survey data");
        try
        {
            var stream = new HttpStream("http://127.0.0.1:18080/body");
            Assert.Equal(StatusCode.Ok, stream.StatusCode);
            Assert.Equal("survey data", stream.Data);

            var missing = new HttpStream("http://127.0.0.1:18080/missing");
            Assert.Equal(StatusCode.None, missing.StatusCode);
            Assert.Equal(string.Empty, missing.Data);
        }
        finally
        {
            server.Close();
        }
    }

    [Fact]
    public void NewerVersionInTheManifestIsShown()
    {
        HttpListener server = Serve("/world.build.manifest.xml",
            "<manifest><majorversion value=\"9\"/><minorversion value=\"8\"/><buildnumber value=\"7\"/></manifest>");
        DateTime before = DateTime.Now.AddMilliseconds(-1);
        var control = new Control();
        Assert.NotEqual(IntPtr.Zero, control.Handle);
        string shown = null;
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            foreach (var form in Application.OpenForms.OfType<VersionCheckNotifyForm>().ToList())
            {
                shown = form.Version;
                form.Close();
            }
        };
        timer.Start();

        try
        {
            RemoteVersionCheck.DoVersionCheck(control);
            for (int i = 0; i < 100 && shown == null; i++)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }

            // A control with no window any more, such as a closed form, cannot show it.
            control.Dispose();
            DateTime closed = DateTime.Now.AddMilliseconds(-1);
            RemoteVersionCheck.DoVersionCheck(control);
            Assert.True(TestLog.Has(closed, "The new version could not be shown", 10000));
        }
        finally
        {
            timer.Dispose();
            server.Close();
        }

        Assert.True(TestLog.Has(before, "A newer version is available"), string.Join("\n", Jalrono.Util.log4net.LastTimePeriodListAppender.GetLogEntries(before)));
        Assert.Equal("9.8.7", shown);
    }

    [Fact]
    public void MissingManifestOnlyLogsTheFailure()
    {
        DateTime before = DateTime.Now.AddMilliseconds(-1);
        HttpListener server = Serve("/elsewhere", string.Empty);
        try
        {
            RemoteVersionCheck.DoVersionCheck(null);
            Assert.True(TestLog.Has(before, "Internet version check failed", 10000));
            Assert.True(TestLog.Has(before, "Build manifest downloaded.", 5000));
            Assert.False(TestLog.Has(before, "A newer version is available"));
        }
        finally
        {
            server.Close();
        }
    }
}
