using System;
using System.Configuration;
using System.Reflection;
using System.Threading;
using System.Web.Hosting;
using System.Windows.Forms;
using Jalrono.Util.ApplicationConstants.Applications;

namespace Jalrono.Util {
    /// <summary>
    /// Provides functions that are used across all framework applications.
    /// </summary>
    public static class Common {
        /// <summary>
        /// Retrieves the trade name associated with the application.
        /// </summary>
        public static string AppTitle {
            get {
                // The environment prefix is placeholder {3}, for example "TEST DigiDrill Foo
                // v2.1". In Production the prefix is empty and Trim drops the leading blank.
                return String.Format("{3} DigiDrill {0} v{1}.{2}", AppName, AppMajor, AppMinor,
                    AppEnvironment == AppEnvironment.Production ? string.Empty : AppEnvironment.ToString().ToUpperInvariant())
                    .Trim();
            }
        }

        /// <summary>
        /// Retrieves the name of the assembly and application.
        /// </summary>
        /// <returns>The name of the assembly.</returns>
        /// <remarks>
        /// <para>This name is an abbreviated that makes it suitable for use as file or directory name.</para>
        /// </remarks>
        public static string AppName {
            get { return EntryAssembly.GetName().Name; }
        }

        /// <summary>
        /// Retrieves the name of the assembly and application.
        /// </summary>
        /// <returns>The name of the assembly.</returns>
        /// <remarks>
        /// <para>This name is an abbreviated that makes it suitable for use as file or directory name.</para>
        /// </remarks>
        public static string AppName2 {
            get { return EntryAssembly.GetName().Name; }
        }

        /// <summary>
        /// Retrieves the version of the assembly.
        /// </summary>
        public static string AppVersion {
            get { return EntryAssembly.GetName().Version.ToString(); }
        }

        /// <summary>
        /// Assembly major version.
        /// </summary>
        public static int AppMajor {
            get { return EntryAssembly.GetName().Version.Major; }
        }

        /// <summary>
        /// Assembly minor version.
        /// </summary>
        public static int AppMinor {
            get { return EntryAssembly.GetName().Version.Minor; }
        }

        /// <summary>
        /// Assembly release. Typically indicates the assembly environment (DEV -> TEST -> PROD).
        /// </summary>
        public static AppEnvironment AppEnvironment {
            // The build number is cast to the enum. A build number with no matching member still
            // converts, and its ToString is then the number.
            get { return (AppEnvironment)AppBuild; }
        }

        /// <summary>
        /// Assembly build.
        /// </summary>
        public static int AppBuild {
            get { return EntryAssembly.GetName().Version.Build; }
        }

        /// <summary>
        /// Assembly patch.
        /// </summary>
        public static int AppRevision {
            get { return EntryAssembly.GetName().Version.Revision; }
        }

        /// <summary>
        /// These filters use the "description|pattern" form that file dialogs expect. They are
        /// public and not readonly, so any caller can replace them for the whole process.
        /// </summary>
        public static string LogVizProjectFilter = "LogViz Projects (*.lvproj)|*.lvproj";

        [Obsolete]
        public static string LogVizTemplateFilter = "LogViz Projects|*.lvproj;*.lvtmpl";

        public static string LASProjectFilter = "LAS Projects (*.lasproj)|*.lasproj";
        public static string SurveyProjectFilter = "Survey Projects (*.svyproj)|*.svyproj";
        public static string CSVFilesFilter = "CSV Files (*.csv)|*.csv";

        /// <summary>
        /// Checks for an existing instance of an application with the same entry assembly name.
        /// Exits the process if an instance is already running.
        /// </summary>
        public static void CheckForRunningInstance() {
            CheckForRunningInstance(AppName);
        }

        public static void CheckForRunningInstance(string appName) {
            // When the setting is absent it is treated as "false". A value that is not a valid
            // boolean string makes Convert.ToBoolean throw.
            if (!Convert.ToBoolean(ConfigurationManager.AppSettings["DisableInstanceCheck"] ?? "false")) {
                bool ret;
                // The Global\ prefix makes the name visible across sessions. ret is true only when
                // this call created the semaphore, so a second copy sees false.
                // Held for the process's life so the garbage collector never releases the 'Semaphore'
                m_instanceSemaphore = new Semaphore(
                    1,
                    1,
                    String.Format("Global\\{0}SingleInstance", appName),
                    out ret);

                if (!ret) {
                    MessageBox.Show(
                        String.Format(
                            "There is already an instance of {0} running. You can only run one instance at a time.", appName),
                        "Multiple instances detected!",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Environment.Exit(65263);
                }
            }
        }

        /// <summary>
        /// Intended for AppDomain.UnhandledException. If logging fails, or the thrown object is not
        /// an Exception and the cast throws, the failure is logged at Error level instead.
        /// </summary>
        public static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e) {
            try {
                CRxErrorLogger.Fatal("UNHANDLED EXCEPTION: {0} - {1}", ((Exception)e.ExceptionObject).Message,
                    ((Exception)e.ExceptionObject).StackTrace);
            }
            catch (Exception ex) {
                CRxErrorLogger.Error("Failure trying to submit exception report via the internet. {0} - {1}", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Production builds skip the prompt. Choosing Cancel, or any failure while checking or
        /// showing it, exits with the same code, so a non-production build only continues after OK.
        /// </summary>
        public static void CheckForNonProduction() {
            try {
                if (AppEnvironment != AppEnvironment.Production) {
                    if (
                        MessageBox.Show(
                            $"This is a {AppEnvironment.ToString().ToUpperInvariant()} version of {AppName} and could potentially contain code that is not certified for production use. By continuing, you are consenting that you are aware the program and all resultant output are to be used for testing and/or comparision use only.",
                            $"{AppEnvironment.ToString().ToUpperInvariant()} {AppName}",
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1)
                        == DialogResult.Cancel) {
                        Environment.Exit(61453);
                    }
                }
            }
            catch (Exception ex) {
                CRxErrorLogger.Error(ex);
                MessageBox.Show(ex.Message);
                Environment.Exit(61453);
            }
        }

        private static readonly Assembly EntryAssembly = null;

        private static Semaphore m_instanceSemaphore;

        /// <summary>
        /// Under ASP.NET hosting GetEntryAssembly can be null, so this library's own assembly is
        /// used. Every App* property then describes this library.
        /// </summary>
        static Common() {
            EntryAssembly = HostingEnvironment.IsHosted
                ? Assembly.GetExecutingAssembly()
                : Assembly.GetEntryAssembly();
        }
    }
}
