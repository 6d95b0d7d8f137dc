using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using GsNotFoundException = Jalrono.Util.ImageConverter.GsNotFoundException;
using ImageConverter = Jalrono.Util.ImageConverter.ImageConverter;
using ICSharpCode.SharpZipLib.Zip;
using Jalrono.Util.PDF;
using Microsoft.Win32;
using Xunit;
using JPath = Jalrono.Util.Path;
using Compression = Jalrono.Util.Compression;

public class FileTests : IDisposable
{
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "jalrono-" + Guid.NewGuid().ToString("N"));
    private static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));

    public FileTests()
    {
        Directory.CreateDirectory(_dir);
        TestLog.Configure();
    }

    public void Dispose()
    {
        Directory.Delete(_dir, true);
    }

    private string Write(string name, string text)
    {
        string file = Path.Combine(_dir, name);
        File.WriteAllText(file, text);
        return file;
    }

    /// <summary>
    /// Records the LogViz stand-in's folder where an install of LogViz would.
    /// </summary>
    private static void RegisterLogViz()
    {
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DigiDrill"))
            key.SetValue("LogVizPath", Stubs);
    }

    private static string WaitForFile(string file)
    {
        for (int i = 0; i < 100 && !File.Exists(file); i++)
            Thread.Sleep(100);
        Thread.Sleep(100);
        return File.ReadAllText(file).Trim();
    }

    [Fact]
    public void GZipRoundTrips()
    {
        string text = new string('x', 5000) + "end";
        string source = Write("log.txt", text);

        Compression.GZipFile(source, Path.Combine(_dir, "log.gz"));
        Compression.UnGZipFile(Path.Combine(_dir, "log.gz"), Path.Combine(_dir, "back.txt"));

        Assert.True(new FileInfo(Path.Combine(_dir, "log.gz")).Length < 200);
        Assert.Equal(text, File.ReadAllText(Path.Combine(_dir, "back.txt")));
    }

    [Fact]
    public void ZipTakesTheMatchingFilesAndUnzipsThem()
    {
        Write("a.txt", "first");
        Write("b.txt", "second");
        Write("c.log", "left out");
        string zip = Path.Combine(_dir, "out.zip");

        Compression.ZipFile(Path.Combine(_dir, "*.txt"), zip, 9);
        Compression.UnZipFile(zip, Path.Combine(_dir, "unzipped"));

        string[] unzipped = Array.ConvertAll(Directory.GetFiles(Path.Combine(_dir, "unzipped")), Path.GetFileName);
        Array.Sort(unzipped);
        Assert.Equal(new[] { "a.txt", "b.txt" }, unzipped);
        Assert.Equal("second", File.ReadAllText(Path.Combine(_dir, "unzipped", "b.txt")));

        Compression.ZipFiles(new string[0], Path.Combine(_dir, "none.zip"), 9);
        Assert.False(File.Exists(Path.Combine(_dir, "none.zip")));

        // A specifier with no folder takes the current one.
        string current = Environment.CurrentDirectory;
        Environment.CurrentDirectory = _dir;
        try
        {
            Compression.ZipFile("*.txt", "here.zip", 9);
        }
        finally
        {
            Environment.CurrentDirectory = current;
        }
        Compression.UnZipFile(Path.Combine(_dir, "here.zip"), Path.Combine(_dir, "here"));
        Assert.Equal("first", File.ReadAllText(Path.Combine(_dir, "here", "a.txt")));

        // Folder entries are passed over; their files land in the output folder.
        using (var s = new ZipOutputStream(File.Create(Path.Combine(_dir, "folders.zip"))))
        {
            s.PutNextEntry(new ZipEntry("logs/"));
            s.PutNextEntry(new ZipEntry("logs/d.txt"));
            s.Write(new byte[] { (byte)'d' }, 0, 1);
        }
        Compression.UnZipFile(Path.Combine(_dir, "folders.zip"), Path.Combine(_dir, "folders"));
        Assert.Equal("d", File.ReadAllText(Path.Combine(_dir, "folders", "d.txt")));
    }

    [Fact]
    public void PathsAreBuiltAndMadeUnique()
    {
        Assert.Equal(Path.GetTempPath() + "log.zip", JPath.GetTempPathForCompressedFile(@"D:\data\log.txt", "zip"));

        string report = Write("report.pdf", "1");
        Write("report_1.pdf", "2");
        Assert.Equal(Path.Combine(_dir, "report_2.pdf"), JPath.GetUniqueFilename(report));
        string missing = Path.Combine(_dir, "missing.pdf");
        Assert.Equal(missing, JPath.GetUniqueFilename(missing));

        Assert.Equal(Path.Combine(@"C:\", "DigiDrill", "Logos"), JPath.GetDigiFolderPath(JPath.DigiFolder.Logos));
        Assert.Equal(Path.Combine(@"C:\", "DigiDrill"), JPath.GetDigiFolderPath(JPath.DigiFolder.DigiDrill));
        JPath.CreateDigiFolderPaths();
        Assert.True(Directory.Exists(JPath.GetDigiFolderPath(JPath.DigiFolder.AlarmSounds)));

        DateTime before = DateTime.Now.AddMilliseconds(-1);
        Assert.Null(JPath.GetDefaultLogo());
        Assert.True(TestLog.Has(before, "logo.png"));
        Assert.Equal(new DriveInfo("/").DriveType, JPath.GetDriveInfo(report));
    }

    [Fact]
    public void ApplicationPathsLiveInTheRegistry()
    {
        string app = "App" + Guid.NewGuid().ToString("N");
        string changed = null;
        Action<string> onChanged = p => changed = p;
        JPath.ApplicationPathChanged += onChanged;

        Assert.Equal(Path.Combine(JPath.GetDigiFolderPath(JPath.DigiFolder.DigiDrill), app), JPath.GetApplicationPath(app));
        Assert.Equal(_dir, JPath.SetApplicationPath(app, _dir));
        Assert.Equal(_dir, changed);
        Assert.Equal(_dir, JPath.GetApplicationPath(app));
        JPath.ApplicationPathChanged -= onChanged;

        RegisterLogViz();
        Assert.Equal(Stubs, JPath.GetLogVizPath());
    }

    [Fact]
    public void CompanionProgramsStartWithTheirCommandLines()
    {
        RegisterLogViz();
        string logVizArgs = Path.Combine(Stubs, "logviz.exe.args");
        // DataEditor is looked for in the program's own folder.
        File.Copy(Path.Combine(Stubs, "DataEditor.exe"), Path.Combine(JPath.WorkingDirectory, "DataEditor.exe"), true);
        string editorArgs = Path.Combine(JPath.WorkingDirectory, "DataEditor.exe.args");
        File.Delete(logVizArgs);
        File.Delete(editorArgs);

        JPath.StartLogViz("/project:well.lvproj");
        // Windows finds DataEditor.exe in the program's folder, Mono in the current one.
        string current = Environment.CurrentDirectory;
        Environment.CurrentDirectory = JPath.WorkingDirectory;
        try
        {
            JPath.StartDataEditor("/data/well.db");
        }
        finally
        {
            Environment.CurrentDirectory = current;
        }

        Assert.Equal("/project:well.lvproj", WaitForFile(logVizArgs));
        Assert.Equal("/commands:Start Page=openfile@/data/well.db", WaitForFile(editorArgs));
    }

    [Fact]
    public void GhostscriptTurnsAPdfIntoAPng()
    {
        string pdf = Write("page.pdf", "%PDF-1.4\n1 0 obj<</Type/Catalog/Pages 2 0 R>>endobj\n" +
            "2 0 obj<</Type/Pages/Kids[3 0 R]/Count 1>>endobj\n" +
            "3 0 obj<</Type/Page/Parent 2 0 R/MediaBox[0 0 100 100]/Contents 4 0 R>>endobj\n" +
            "4 0 obj<</Length 28>>stream\n0 0 1 rg 10 10 80 80 re f\nendstream endobj\n" +
            "trailer<</Root 1 0 R>>\n%%EOF\n");
        string png = Path.Combine(_dir, "page.png");
        string variable = Environment.Is64BitOperatingSystem ? "ProgramFiles(x86)" : "ProgramFiles";

        Environment.SetEnvironmentVariable(variable, _dir);
        Assert.False(ImageConverter.GsIsInstalled);
        Assert.Throws<GsNotFoundException>(() => ImageConverter.Convert(pdf, ImageConverter.ImageFormat.Pdf, png, ImageConverter.ImageFormat.Png, 72));

        Environment.SetEnvironmentVariable(variable, Stubs);
        Assert.True(ImageConverter.GsIsInstalled);
        ImageConverter.Convert(pdf, ImageConverter.ImageFormat.Pdf, png, ImageConverter.ImageFormatFromFilename(png), 72);

        byte[] bytes = File.ReadAllBytes(png);
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, new[] { bytes[0], bytes[1], bytes[2], bytes[3] });
        Assert.Equal(ImageConverter.ImageFormat.Jpeg, ImageConverter.ImageFormatFromFilename("A.JPEG"));
        Assert.Equal(ImageConverter.ImageFormat.Bmp, ImageConverter.ImageFormatFromFilename("a.xyz"));
        Assert.Equal(ImageConverter.ImageFormat.Tiff, ImageConverter.GetImageFormat("tif"));
        Assert.Equal(ImageConverter.ImageFormat.None, ImageConverter.GetImageFormat("xyz"));
    }

    [Fact]
    public void PdfPrinterPrintsAPageToAPdf()
    {
        string pdf = Path.Combine(_dir, "page.pdf");
        var printer = new PdfPrinter(Path.Combine(_dir, "draft.pdf"));
        printer.FileName = pdf;
        printer.PrintDocument.PrintPage += (s, e) =>
            e.Graphics.DrawString("Survey report", new Font(FontFamily.GenericSansSerif, 12), Brushes.Black, 50, 50);

        printer.PrintDocument.Print();
        printer.Save(false);

        Assert.Equal("%PDF", Encoding.ASCII.GetString(File.ReadAllBytes(pdf), 0, 4));
        Assert.Throws<IOException>(() => printer.Save(false));

        // Nothing was printed for this one, so Ghostscript fails.
        IOException failed = Assert.Throws<IOException>(() => new PdfPrinter(Path.Combine(_dir, "none.pdf")).Save(false));
        Assert.Contains("Ghostscript", failed.Message);
    }
}
