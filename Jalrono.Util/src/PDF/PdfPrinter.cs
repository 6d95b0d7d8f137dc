using System;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Configuration;
using System.IO;

using Jalrono.Util;

namespace Jalrono.Util.PDF
{
    /// <summary>
    /// The caller prints through PrintDocument into a PostScript file beside the target. Save then
    /// runs Ghostscript to turn it into the PDF and deletes the PostScript file.
    /// </summary>
    public class PdfPrinter
    {
        string _fileName = string.Empty;
        /// <summary>
        /// The Ghostscript console executable comes from the PdfPrinter.GScriptExe setting, or else
        /// a fixed install path.
        /// </summary>
        string _gscriptExe = ConfigurationManager.AppSettings["PdfPrinter.GScriptExe"] ?? @"C:\Program Files\gs\gs8.61\bin\gswin32c.exe";
        PrintDocument _printDocument = new PrintDocument();


        public PdfPrinter(string printerName, string fileName)
        {
            Initialize(printerName, fileName);
        }

        public PdfPrinter(string fileName)
        {
            Initialize(null, fileName);
        }

        public PdfPrinter(string printerName, string fileName, PrintDocument document)
        {
            // Assigned before Initialize so the printer, print-to-file and margin settings land on
            // the caller's document.
            _printDocument = document;
            Initialize(printerName, fileName);
        }

        /// <summary>
        /// PrintDocument which can be used to set print options.
        /// </summary>
        public PrintDocument PrintDocument
        {
            get { return _printDocument; }
            set { _printDocument = value; }
        }

        public string GScriptExe
        {
            get { return _gscriptExe; }
            set { _gscriptExe = value; }
        }

        /// <summary>
        /// Full path of the ouput filename, which will be in PDF format. The PostScript file that
        /// printing writes, and Save converts, sits beside it.
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                _printDocument.PrinterSettings.PrintFileName = MakeTempName(value);
            }
        }

        /// <summary>
        /// Printer name recognized by the OS. This should be pre-configured to properly
        /// generate a postscript file.
        /// </summary>
        public string PrinterName
        {
            get {return PrintDocument.PrinterSettings.PrinterName;}
            set { PrintDocument.PrinterSettings.PrinterName = value; }
        }

        private void Initialize(string name, string fileName)
        {
            // The order is the explicit name, then the PdfPrinter.PrinterName setting, then a
            // fixed name. The printer must emit PostScript because its output is fed to
            // Ghostscript.
            string printerName = name ?? ConfigurationManager.AppSettings["PdfPrinter.PrinterName"] ?? "LiveLog PS Printer";
            FileName = fileName;
            
            _printDocument.PrinterSettings.PrinterName = printerName;
            _printDocument.PrinterSettings.PrintToFile = true;

            _printDocument.DefaultPageSettings.Margins.Left = 0;
            _printDocument.DefaultPageSettings.Margins.Right = 0;
            _printDocument.DefaultPageSettings.Margins.Bottom = 0;
            _printDocument.DefaultPageSettings.Margins.Top = 0;
        }

        private static string MakeTempName(string name)
        {
            // The temp file sits beside the target with a .ps extension: "C:\out\log.pdf" gives
            // "C:\out\log.ps".
            return string.Format("{0}\\{1}.ps", System.IO.Path.GetDirectoryName(name), System.IO.Path.GetFileNameWithoutExtension(name));
        }


        public void Save(bool overwriteExisting)
        {
            // With overwriteExisting true, there is no check and Ghostscript replaces the file.
            if (!overwriteExisting && File.Exists(FileName))
            {
                throw new IOException(string.Format("The file {0} already exists.", FileName));
            }

            ConvertPsToPdf(60000); // 1 minute timeout
        }

        private void ConvertPsToPdf(int waitMillis)
        {
            using (Process process = new Process())
            {
                // {0} is the input PostScript and {1} the output PDF. -dBATCH and -dNOPAUSE make
                // Ghostscript exit without prompting. -dSAFER limits its file access.
                process.StartInfo = new ProcessStartInfo(GScriptExe,
                    string.Format("-q -dSAFER -dNOPAUSE -dBATCH -sDEVICE=pdfwrite -sOutputFile=\"{1}\" -r300 -dCompatibilityLevel=1.4 -dPDFSETTINGS=/default -c .setpdfwrite -f \"{0}\"",
                    MakeTempName(FileName),
                    FileName
                    ));

                process.StartInfo.UseShellExecute = false; //do not use the operating system shell; ghostscript needs to be a direct child of this process
                process.StartInfo.CreateNoWindow = true; // we don't want the DOS box staring up, creeping us out

                process.Start();

                // On timeout Ghostscript is stopped and the exception is thrown before the delete, so
                // the .ps file stays in place.
                if (!process.WaitForExit(waitMillis))
                {
                    process.Kill();
                    throw new TimeoutException(string.Format("PdfPrinter timed out waiting for conversion from PS->PDF. Waited for {0} millis.", waitMillis));
                }

                // A failed conversion, such as an unwritable output path, keeps the .ps file too.
                if (process.ExitCode != 0)
                {
                    throw new IOException(string.Format("Ghostscript could not convert {0} to {1} (exit code {2}).", MakeTempName(FileName), FileName, process.ExitCode));
                }

                // We need to delete the temp filename we created earlier
                File.Delete(MakeTempName(FileName));
            }
        }

    }
}
