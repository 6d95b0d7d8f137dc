/*
 * Checks for a newer application version on a background thread. DoVersionCheck stores the control
 * used to reach the UI thread and starts VersionCheckProc. That method downloads an XML manifest
 * to a temporary file, reads major, minor and build numbers, and compares them with the first
 * three parts of Application.ProductVersion. If the remote version is higher, it shows
 * VersionCheckNotifyForm modally, through the bound control's Invoke when one is set. The control
 * is a static field, so a later call replaces it for any check still running. Download or parse
 * errors are logged and leave unread numbers at zero, which never counts as newer.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using log4net;
using log4net.Config;

namespace Jalrono.Util.VersionCheck
{
    public class RemoteVersionCheck
    {
        protected static Control m_boundControl;

        public static bool ShouldVersionCheck
        {
            get
            {
                // A missing setting means false; a present one must parse as a bool.
                return ConfigurationManager.AppSettings["ShouldVersionCheck"] != null && bool.Parse(ConfigurationManager.AppSettings["ShouldVersionCheck"]);
            }

        }

        public static void DoVersionCheck(Control boundControl)
        {
            CRxErrorLogger.Info("RemoteVersionCheck starting, checking http://www.updates.example for updates..");
            m_boundControl = boundControl;

            Thread t = new Thread(new ThreadStart(VersionCheckProc));
            // A background thread does not keep the process alive when the application exits.
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// Matches ShowNotifcationDialog so it can be passed to Control.Invoke with the three
        /// numbers.
        /// </summary>
        protected delegate void ShowNotificationDelegate(int major, int minor, int build);

        protected static void ShowNotifcationDialog(int major, int minor, int build)
        {
            VersionCheckNotifyForm f = new VersionCheckNotifyForm();
            f.Version = string.Format("{0}.{1}.{2}", major, minor, build);
            // ShowDialog blocks the calling thread until the user closes the form; the form is
            // disposed after that.
            f.ShowDialog();
            f.Dispose();
        }

        protected static void VersionCheckProc()
        {

            int major, minor, build;
            // These zeros remain for any part the manifest does not supply.
            major = minor = build = 0;

            DownloadManifest(ref major, ref minor, ref build);

            CRxErrorLogger.Info("Build manifest downloaded.");
           
            string[] piecesOfCurrentVersion = Application.ProductVersion.Split('.');

            Version currentVersion = new Version(int.Parse(piecesOfCurrentVersion[0]), int.Parse(piecesOfCurrentVersion[1]),
                int.Parse(piecesOfCurrentVersion[2]));

            // Version compares major, then minor, then build, so 2.4.1 is lower than 2.5.0.
            if (currentVersion < new Version(major, minor, build))
            {
                
                CRxErrorLogger.Warn("A newer version is available for download.");
                
                //newer version is out there!
                if (m_boundControl == null)
                {
                    // With no bound control, the dialog runs on this background thread.
                    ShowNotifcationDialog(major, minor, build);
                }
                else
                {
                    // A control with no window, such as a form that was closed before the check
                    // finished, cannot be invoked; this thread must not die of it.
                    try
                    {
                        // Invoke runs the dialog on the control's UI thread and blocks this thread
                        // until the dialog closes.
                        m_boundControl.Invoke(new ShowNotificationDelegate(ShowNotifcationDialog), major, minor, build);
                    }
                    catch (InvalidOperationException ex)
                    {
                        CRxErrorLogger.Warn("The new version could not be shown: {0}", ex.Message);
                    }
                }
            }
        }

        protected static void DownloadManifest(ref int major, ref int minor, ref int build)
        {
            //get the manifest off the Internet, find the version, and tell the user if they need to update
            WebClient web = new WebClient();

            // GetRandomFileName returns only a file name, so the download is written relative to
            // the current directory.
            string path = System.IO.Path.GetRandomFileName();

            try
            {
                // The manifest URL comes from configuration, with a fixed default.
                web.DownloadFile(ConfigurationManager.AppSettings["RemoteVersionCheck.ManifestUrl"] ?? "http://www.updates.example/world.build.manifest.xml", path);
                if (File.Exists(path))
                {
                    XmlDocument doc = new XmlDocument();
                    // A null XmlResolver stops the document from fetching external resources such
                    // as DTDs while loading.
                    doc.XmlResolver = null;
                    doc.Load(path);
                    // Expects a root element named manifest, with majorversion, minorversion and
                    // buildnumber children that each carry a value attribute.
                    XmlNode manifestNode = doc.SelectSingleNode("manifest");
                    if (manifestNode != null)
                    {
                        XmlNode majorVersionNode = manifestNode.SelectSingleNode("majorversion");
                        XmlNode minorVersionNode = manifestNode.SelectSingleNode("minorversion");
                        XmlNode buildNumberNode = manifestNode.SelectSingleNode("buildnumber");
                        
                        // A missing node or attribute leaves that part at zero. A non-numeric
                        // value throws into the catch, so parts after it keep their zero.
                        if (majorVersionNode != null && majorVersionNode.Attributes["value"] != null)
                        {
                            major = int.Parse(majorVersionNode.Attributes["value"].Value);
                        }

                        if (minorVersionNode != null && minorVersionNode.Attributes["value"] != null)
                        {
                            minor = int.Parse(minorVersionNode.Attributes["value"].Value);
                        }

                        if (buildNumberNode != null && buildNumberNode.Attributes["value"] != null)
                        {
                            build = int.Parse(buildNumberNode.Attributes["value"].Value);
                        }                        
                    }
                }
            }
            catch (Exception ex)
            {
                CRxErrorLogger.Error("Internet version check failed: {0} - {1}", ex.Message, ex.StackTrace);
            }
            finally
            {
                // This runs whether or not the download succeeded. File.Delete does not throw when
                // the file is absent.
                File.Delete(path);
                web.Dispose();
            }
        }        
    }
}
