using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;

using Jalrono.Util;
// Only add Foundation items to this file that are absolutely essential.
// since this gets referenced early, referencing items that have not yet
// been loaded causes TypeLoadExceptions.
namespace Jalrono.Util
{
    /// <summary>
    /// This class's name hides System.IO.Path inside this namespace, so framework path calls here
    /// are fully qualified.
    /// </summary>
    public static class Path
    {
		#region Events
	    public static event Action<string> ApplicationPathChanged;
        #endregion

		#region Properties
        /// <summary>
        /// BaseDirectory ends with a separator, so GetDirectoryName only removes that separator:
        /// "C:\App\" gives "C:\App".
        /// </summary>
        public static string WorkingDirectory
        {
            //Probably not the best way to go about this, but using 'Application.?'
            //seems to fire off STAComponentException wherever it's used.
            get { return System.IO.Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory); }
        }

        public static string CommonApplicationData
        {
            get
            {
                // For example, ProgramData\DigiDrill\<AppName>.
                string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "DigiDrill", Common.AppName);

                // Creates the folder on every read. If it already exists, this does nothing.
                Directory.CreateDirectory(path);
                return path;
            }
        }
		#endregion

        #region Start External Programs
        public static string GetTempPathForCompressedFile(string originalFileName, string compressedFileExtension)
        {
            string zipDir = System.IO.Path.GetTempPath();
            // GetTempPath already ends with a separator. For example, "D:\data\log.txt" with "zip"
            // gives "<temp>\log.zip". Files with the same name in different folders map to the
            // same temp path.
            zipDir = string.Format(@"{0}{1}.{2}", zipDir, System.IO.Path.GetFileNameWithoutExtension(originalFileName), compressedFileExtension);

            return zipDir;
        }
        public static string GetUniqueFilename(string fileName)
        {
            int uniqueFile = 0;
            FileInfo file = new FileInfo(fileName);

            // Cuts at the last dot. "C:\x\report.pdf" tries "C:\x\report_1.pdf", then "_2", and so
            // on, until a free name is found. The name comes back unchanged if it is already free.
            string shortName = string.IsNullOrEmpty(file.Extension) ? file.FullName : file.FullName.Substring(0, file.FullName.LastIndexOf('.'));

            while (File.Exists(fileName))
            {
                uniqueFile++;

                fileName = shortName + "_" + uniqueFile + file.Extension;
            }

            return fileName;
        }

        /// <summary>
        /// Starts DataEditor.exe
        /// </summary>
        /// <returns>Returns the main window handle for the invoked process</returns>
        public static IntPtr StartDataEditor(string dbFile)
        {
            IntPtr mainWindowHandle = IntPtr.Zero;

            if (File.Exists(WorkingDirectory + @"\DataEditor.exe"))
            {
                ProcessStartInfo psi = new ProcessStartInfo
                {
                    WorkingDirectory = Path.WorkingDirectory,
                    UseShellExecute = false,
                    FileName = "DataEditor.exe",
                    Arguments = "\"/commands:Start Page=openfile@" + dbFile + "\""
                };

                Process p = new Process() { StartInfo = psi };

                p.Start();
                // Blocks until the editor's message loop is idle so MainWindowHandle is set. It
                // throws if the process has no graphical interface.
                p.WaitForInputIdle();

                mainWindowHandle = p.MainWindowHandle;
                p.Dispose();
            }
            else
                MessageBox.Show("The data editor was not found! Please re-install the application and try again.");

            // Stays IntPtr.Zero when the editor executable is not found.
            return mainWindowHandle;
        }

        /// <summary>
        /// Starts LogViz (compositionlauncher.exe)
        /// </summary>
        public static void StartLogViz(string commandLine)
        {
            StartLogViz(commandLine, null);
        }

        public static void StartLogViz(string commandLine, string workingDir)
        {
            // An explicit working directory skips the registry. GetLogVizPath shows its own
            // message before returning null.
            string path = workingDir ?? GetLogVizPath();
            
            if (path == null) return;

            // Three layouts are probed in order: LogViz.exe in the folder, then in a LogViz
            // subfolder, then compositionlauncher with a fixed config. The launcher case does not
            // pass commandLine.
            if (File.Exists(path + @"\LogViz.exe"))
            {
                Process p = new Process
                {
                    StartInfo = new ProcessStartInfo
                    {
                        WorkingDirectory = path,
                        UseShellExecute = false,
                        FileName = System.IO.Path.Combine(path, "logviz.exe"),
                        Arguments = commandLine
                    }
                };

                p.Start();
                p.Dispose();
            }
            else if (File.Exists(System.IO.Path.Combine(path, "LogViz\\LogViz.exe")))
            {
                Process p = new Process
                {
                    StartInfo = new ProcessStartInfo
                    {
                        WorkingDirectory = path,
                        UseShellExecute = false,
                        FileName = System.IO.Path.Combine(path, "LogViz\\LogViz.exe"),
                        Arguments = commandLine
                    }
                };

                p.Start();
                p.Dispose();
            }
            else if (File.Exists(path + @"\compositionlauncher.exe"))
            {
                Process p = new Process
                {
                    StartInfo = new ProcessStartInfo
                    {
                        WorkingDirectory = path,
                        UseShellExecute = false,
                        FileName = System.IO.Path.Combine(path, "compositionlauncher.exe"),
                        Arguments = "\"/config:LogViz.xml\""
                    }
                };

                p.Start();
                p.Dispose();
            }
            else
                MessageBox.Show("LogViz was not found! Please re-install the application and try again.");
        }
        #endregion

        #region Application Paths
        /// <summary>
        /// Checks to see if a registry path has been defined for the
        /// application, if not, a path will be generated and also 
        /// added to the registry.
        /// </summary>
        /// <param name="application">Name of the application</param>
        public static string GetApplicationPath(string application)
        {
            string path = string.Format(@"SOFTWARE\DigiDrill\{0}", application);

            // CreateSubKey under HKLM creates the key when it is missing and opens it writable. On
            // 64-bit Windows, a 32-bit process is redirected to WOW6432Node.
            using (RegistryKey regKey = Registry.LocalMachine.CreateSubKey(path))
            {
                object value = regKey.GetValue("Path");
                if (value == null)
                {
                    // The default is C:\DigiDrill\<application>. It is written back so later calls
                    // read the stored value.
                    path = System.IO.Path.Combine(DigiFolder.DigiDrill.GetDigiFolderPath(), application);
                    regKey.SetValue("Path", path);
                }
                else
                {
                    return value.ToString();
                }

                return path;
            }
        }
        
        private static void OnApplicationPathChanged(string path)
        {
            // Copied to a local so an unsubscribe between the check and the call cannot leave a
            // null delegate.
            Action<string> ev = ApplicationPathChanged;
            if (ev != null)
            {
                ev(path);
            }
        }

        public static string SetApplicationPath(string application, string path)
        {
            string sSubKey = string.Format(@"SOFTWARE\DigiDrill\{0}", application);

            using (RegistryKey regKey = Registry.LocalMachine.CreateSubKey(sSubKey))
            {
                regKey.SetValue("Path", path);
				// Raised after the registry write. Handlers receive only the new path, not the
				// application name.
				OnApplicationPathChanged(path);

	            return path;
            }
        }

        /// <summary>
        /// Returns the path to LogViz as stored in the registry
        /// </summary>
        public static string GetLogVizPath()
        {
            string logvizPath;

            // Opened read-only. A missing key and a missing value both show a message and return
            // null, so callers must handle null.
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DigiDrill"))
            {
                if (regKey == null)
                {
                    MessageBox.Show("LogViz is not installed. Please install LogViz and try again.");
                    return null;
                }
                
                object value = regKey.GetValue("LogVizPath");

                if (value == null)
                {
                    MessageBox.Show("LogViz is not installed. Please install LogViz and try again.");
                    return null;
                }

                logvizPath = value.ToString();
            }
            return logvizPath;
        }
        #endregion

        #region Local Paths
        /// <summary>
        /// Returns the path that user settings are stored under.
        /// </summary>
        public static string GetUserApplicationDataPath()
        {
            // ClickOnce deployments use their per-deployment data folder. Everything else uses the
            // local AppData folder.
            return
                System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed
                    ? System.Deployment.Application.ApplicationDeployment.CurrentDeployment.DataDirectory
                    : Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }
        #endregion

        #region Digital Paths
        public enum DigiFolder
        {
            EditorProfiles,
            DigiDrill,
            DigiDisplay,
            ErrorLogs,
            Logos,
            DayTracker,
            DocumentCache,
            Downloads,
            AlarmSounds
        }

        public static string GetDigiFolderPath(this DigiFolder folder)
        {
            // The root is always C:\, whatever the system drive. For example, Logos gives
            // C:\DigiDrill\Logos.
            return GetDigiFolder(@"C:\", folder);
        }

        public static string GetDefaultDigiFolderPath(this DigiFolder folder)
        {
            return GetDigiFolder(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86), folder);
        }

        public static System.Drawing.Image GetDefaultLogo()
        {
            System.Drawing.Image defaultLogo = null;
            string defaultLogoPath = System.IO.Path.Combine(GetDigiFolderPath(DigiFolder.Logos), "logo.png");

            try
            {
                // Any failure, such as a missing logo file, is logged as a warning and null is
                // returned. The image reads its stream for as long as it lives, so it gets a copy
                // in memory and the file is closed.
                using (var o = new FileStream(defaultLogoPath, FileMode.Open, FileAccess.Read))
                {
                    var copy = new MemoryStream();
                    o.CopyTo(copy);
                    copy.Position = 0;
                    defaultLogo = System.Drawing.Image.FromStream(copy);
                }
            }
            catch (Exception ex)
            {
                CRxErrorLogger.Warn(ex);
            }

            return defaultLogo;
        }

        /// <summary>
        /// Returns the path to a DigiDrill folder.
        /// </summary>
        private static string GetDigiFolder(string path, DigiFolder folder)
        {
            path = System.IO.Path.Combine(path, "DigiDrill");

            switch (folder)
            {
                case DigiFolder.EditorProfiles:
                    return System.IO.Path.Combine(path, "Editor Profiles");
                case DigiFolder.DigiDrill:
                    return path;
                case DigiFolder.DigiDisplay:
                    return System.IO.Path.Combine(path, "DigiDisplay Layouts");
                case DigiFolder.ErrorLogs:
                    return System.IO.Path.Combine(path, "Error Logs");
                case DigiFolder.Logos:
                    return System.IO.Path.Combine(path, "Logos");
                case DigiFolder.DayTracker:
                    return System.IO.Path.Combine(path, "DayTracker");
                case DigiFolder.DocumentCache:
                    return System.IO.Path.Combine(path, "DocumentCache");
                case DigiFolder.Downloads:
                    return System.IO.Path.Combine(path, "Downloads");
                case DigiFolder.AlarmSounds:
                    return System.IO.Path.Combine(path, "Alarms");
            }

            // A new DigiFolder member needs a case above. Otherwise it maps to an empty path,
            // which CreateDigiFolderPaths fails to create and logs as a warning.
            return string.Empty;
        }

        /// <summary>
        /// Creates the DigiDrill folder structure on the local machine.
        /// </summary>
        public static void CreateDigiFolderPaths()
        {
            foreach (DigiFolder folder in Enum.GetValues(typeof(DigiFolder)))
            {
                string path = GetDigiFolderPath(folder);

                // Each folder is tried on its own, so one failure does not stop the rest.
                try
                {
                    if (!Directory.Exists(path))
                    {
                        CRxErrorLogger.Info("Creating {0} directory.", path);
                        Directory.CreateDirectory(path);
                    }
                }
                catch (Exception ex)
                {
                    CRxErrorLogger.Warn("Error creating {0} path ({1}): {2}", folder, path, ex.Message );
                }
            }
        }

        /// <summary>
        /// Returns the drive type if local or network if UNC style.
        /// NOTE: you cannot get the dive type from a UNC based path string, only the validity
        /// of the path, not the type of drive it's on. So we have a few levels of indirection
        /// here. If the file points to a local drive, it does a DriveInfo lookup. If it is 
        /// pointed to a UNC it just returns the type as Network - no other mapping to found.
        /// </summary>
        public static DriveType GetDriveInfo(string filePath)
        {
            return GetDriveInfo(new FileInfo(filePath));
        }
        
        /// <summary>
        /// Returns the drive type if local or network if UNC style.
        /// NOTE: you cannot get the dive type from a UNC based path string, only the validity
        /// of the path, not the type of drive it's on. So we have a few levels of indirection
        /// here. If the file points to a local drive, it does a DriveInfo lookup. If it is 
        /// pointed to a UNC it just returns the type as Network - no other mapping to found.
        /// </summary>
        public static DriveType GetDriveInfo(this FileInfo file)
        {
            // Directory is null for a bare root such as "C:\", which then reports Unknown.
            if (file.Directory != null)
            {
                //--- the directory root is in UNC notation which means no direct ties to local hardware (like like autorun, hibernate, batt. status)
                if (file.Directory.Root.FullName.StartsWith(@"\"))
                {
                    return DriveType.Network;
                }

                //--- the root is in standard notate so grab the DriveType
                var driveInfo = new DriveInfo(file.Directory.Root.FullName);
                return driveInfo.DriveType;
            }

            return DriveType.Unknown;
        }
        #endregion
    }
}
