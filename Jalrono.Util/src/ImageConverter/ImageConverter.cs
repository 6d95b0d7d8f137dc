/*
 * Converts a file to a raster image by running the Ghostscript console program from a fixed
 * install path as a hidden child process. Convert checks that the executable exists, picks a
 * Ghostscript output device from the destination format, builds the command line with the dpi and
 * both paths, and blocks until the process exits. The format helpers map file extensions or format
 * names to the ImageFormat values that Convert takes.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace Jalrono.Util.ImageConverter
{
    /// <summary>
    /// Thrown by Convert when the Ghostscript executable is missing at the expected path.
    /// </summary>
    public class GsNotFoundException : Exception
    {
        public GsNotFoundException(string message) : base(message) { }
    }

    public class ImageConverter
    {
        public enum ImageFormat
        {
            None,
            Pdf,
            Png,
            Jpeg,
            Bmp,
            Tiff,
            Gif,
        }

        public static void Convert(string sourceFile, ImageFormat sourceType, string destFile, ImageFormat destType,
                                   int dpi)
        {
            string gsPath = GetGsInstallPath();

            CRxErrorLogger.Debug("Beginning export process - input: {0} output: {1} dpi: {2}", sourceFile, destFile, dpi);

            // Export file from PDF                
            if (File.Exists(gsPath))
            {
                string strDevice = GetOutputDevice(destType);
                CRxErrorLogger.Debug("Choosing device type '{0}' for output file '{1}'.",strDevice, destFile);

                // Gif, Pdf and None have no device, so for them Convert returns without running
                // anything or raising an error.
                if (string.Empty != strDevice)
                {
                    // -q, -dNOPAUSE and -dBATCH make Ghostscript run silently and exit when done;
                    // both paths are wrapped in double quotes, which is why any quotes inside them
                    // are removed first.
                    string strArgs =
                        string.Format("-q -dNOPAUSE -dBATCH -r{0} -sDEVICE={1} -sCompression=lzw \"-sOutputFile={2}\" \"{3}\"",
                                      dpi, strDevice, StripQuotes(destFile), StripQuotes(sourceFile));
                    CRxErrorLogger.Debug("Starting gs with the command line: {0}", strArgs);

                    ProcessStartInfo start = new ProcessStartInfo
                                                 {
                                                     Arguments = strArgs,
                                                     CreateNoWindow = true,
                                                     FileName = gsPath,
                                                     WindowStyle = ProcessWindowStyle.Hidden
                                                 };

                    using (Process proc = new Process())
                    {
                        proc.StartInfo = start;
                        proc.Start();
                        // Convert returns only after Ghostscript has exited.
                        proc.WaitForExit();
                    }
                }
            }
            else
            {
                string strErrMsg = string.Format("GhostScript was not found in the location: {0}", gsPath);
                CRxErrorLogger.Error(strErrMsg);
                throw new GsNotFoundException(strErrMsg);
            }
        }

        private static string StripQuotes(string path)
        {
            return path == null ? string.Empty : path.Replace("\"", string.Empty);
        }

        private static string GetOutputDevice(ImageFormat type)
        {
            if (type == ImageFormat.Png)
                return "png16m";
            if (type == ImageFormat.Tiff)
                return "tiff24nc";
            if (type == ImageFormat.Jpeg)
                return "jpeg";
            if (type == ImageFormat.Bmp)
                return "bmp16m";
            return string.Empty;
        }

        /// <summary>
        /// Uses the same path check as Convert, so callers can test for Ghostscript before
        /// converting.
        /// </summary>
        public static bool GsIsInstalled
        {
            get { return File.Exists(GetGsInstallPath()); }
        }

        private static string GetGsInstallPath()
        {
            // On a 64-bit system the gswin32c executable is looked for under the ProgramFiles(x86)
            // folder instead of ProgramFiles.
            if (SystemInfo.Is64Bit())
            {
                return Environment.GetEnvironmentVariable("ProgramFiles(x86)") + @"\gs9.00\gs9.00\bin\gswin32c.exe";
            }
            
            return Environment.GetEnvironmentVariable("ProgramFiles") + @"\gs9.00\gs9.00\bin\gswin32c.exe";
        }

        public static ImageFormat ImageFormatFromFilename(string filename)
        {
            // Upper-casing makes the extension test case-insensitive, so photo.Jpg maps to Jpeg.
            string normalized = filename.ToUpper();

            if (normalized.EndsWith(".GIF"))
                return ImageFormat.Gif;
            if (normalized.EndsWith(".JPG") || normalized.EndsWith(".JPEG"))
                return ImageFormat.Jpeg;
            if (normalized.EndsWith(".TIF") || normalized.EndsWith(".TIFF"))
                return ImageFormat.Tiff;
            if (normalized.EndsWith(".BMP"))
                return ImageFormat.Bmp;
            if (normalized.EndsWith(".PNG"))
                return ImageFormat.Png;

            // Unrecognized extensions fall back to Bmp, whereas GetImageFormat returns None for
            // unknown names.
            return ImageFormat.Bmp;
        }

        public static ImageFormat GetImageFormat(string format)
        {
            switch (format.ToUpper())
            {
                case "GIF":
                    return ImageFormat.Gif;
                case "JPEG":
                case "JPG":
                    return ImageFormat.Jpeg;
                case "TIFF":
                case "TIF":
                    return ImageFormat.Tiff;
                case "BMP":
                    return ImageFormat.Bmp;
                case "PNG":
                    return ImageFormat.Png;
                default:
                    return ImageFormat.None;
            }
        }
    }
}
