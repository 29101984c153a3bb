/*
 * Starts the tray application. It installs global exception logging, then either shows a
 * standalone splash and relaunches itself, or checks license and trial status before the Velopack
 * bootstrap, takes a named single-instance mutex and runs ApplicationController on the UI thread.
 * The order matters: the license check and Velopack both run before the mutex is taken, so a
 * launch that stops early never holds it. Tool mode and normal mode run the same controller and
 * release the mutex the same way; they differ only in how errors are reported and logged.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using SinKey.Core;
using SinKey.Forms;
using Velopack;

namespace SinKey
{
    static class Program
    {
        /// <summary>
        /// Holds ownership for the whole process lifetime, which marks this process as the running
        /// instance; it is released only after the message loop ends.
        /// </summary>
        private static Mutex? _mutex;

        /// <summary>
        /// Windows Forms dialogs and controls require a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Registered first so that failures in the splash or license checks below are logged
            // too.
            RegisterGlobalExceptionHandlers();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Tool mode: launch the controller from the tool entry point
            bool toolMode = args.Length > 0 && (args[0] == "--tool" || args[0] == "/tool");

            // Splash screen mode: cold-boot splash, only launch main app if user clicked X
            if (args.Length > 0 && args[0] == "--show-splash")
            {
                var splashForm = new WebViewSplashForm(trialExpired: false);
                Application.Run(splashForm);
                
                // A fresh copy is launched only when the splash reports Activated. It gets no
                // arguments, so it goes through the normal license path. A failure to start is
                // ignored, and this process exits either way.
                if (splashForm.Activated)
                {
                    // User clicked X, start main app detached
                    try
                    {
                        var startInfo = new ProcessStartInfo
                        {
                            FileName = Application.ExecutablePath,
                            UseShellExecute = true
                        };
                        Process.Start(startInfo);
                    }
                    catch { }
                }
                return;
            }

            // ── License and trial check BEFORE mutex ─────
            // License check runs BEFORE VelopackApp.Build().Run() so that
            // execution is blocked if the splash is cancelled.
            bool _proceed = false;
            try
            {
                LicenseManager.Initialize();
                TrialManager.Initialize();
                // An activated license or an active trial is enough to continue; otherwise the
                // splash is shown modally, with a flag saying whether the trial has expired.
                _proceed = LicenseManager.Status == LicenseStatus.Activated
                        || TrialManager.Status   == TrialStatus.Active;
                if (!_proceed)
                {
                    bool isExpiry = TrialManager.Status == TrialStatus.Expired;
                    var ls = new WebViewSplashForm(isExpiry);
                    ls.ShowDialog();
                    if (!ls.Activated)
                    {
                        return; // user pressed X to close app - BLOCKS execution
                    }
                    // Activation sheet activated successfully, continue with normal flow
                    LicenseManager.Initialize();   // reload key from disk
                    TrialManager.Initialize();     // re-check trial status
                    // Set to true after a successful sheet, whatever the re-initialization above
                    // reports.
                    _proceed = true;
                }
            }
            catch
            {
                // License check failed — allow startup so existing users
                // are not locked out.
                _proceed = true;
            }
            if (!_proceed) return;
            // ────────────────────────────────────────────────────────────

            InitializeVelopack();

            // Use named mutex to prevent multiple instances
            try
            {
                // With initiallyOwned true, a new name makes this process the owner; if another
                // instance holds it, createdNew is false and this copy exits. Without a Global\
                // prefix, the name is scoped to the current session.
                _mutex = new Mutex(true, "SinKeyIME_SingleInstance", out bool createdNew);
                if (!createdNew)
                {
                    MessageBox.Show("SinKey is already running.\nCheck the system tray.",
                        "SinKey", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            catch (AbandonedMutexException)
            {
                // Mutex was abandoned by previous instance, we can take it over
            }
            catch
            {
                MessageBox.Show("Could not initialize application. Please restart your computer.",
                    "SinKey Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Ensure keyboard hooks are always released, even if someone bypasses the
            // normal shutdown path.
            AppDomain.CurrentDomain.ProcessExit += (_, _) => KeyboardHookManager.ForceUninstallAllHooks();

            // Launch tool mode
            if (toolMode)
            {
                try
                {
                    Application.Run(new ApplicationController());
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error launching tool: " + ex.Message, "SinKey",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // If the constructor threw AbandonedMutexException, _mutex was never assigned,
                    // so the null-conditional call skips the release.
                    try { _mutex?.ReleaseMutex(); } catch { }
                }
                return;
            }

            try
            {
                AppLogger.Message("startup", "SinKey startup initiated.");
                // Blocks until the controller's message loop exits.
                Application.Run(new ApplicationController());
                AppLogger.Message("startup", "SinKey exited normally.");
            }
            catch (Exception ex)
            {
                AppLogger.Error("fatal-main", ex);
                MessageBox.Show("Fatal error: " + ex.Message + "\n\n" + ex.StackTrace,
                    "SinKey Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            try { _mutex?.ReleaseMutex(); } catch { }
        }

        private static void InitializeVelopack()
        {
            try
            {
                // Processes installer and update hook arguments, and may exit the process when it
                // was launched for one of them.
                VelopackApp.Build().Run();
            }
            catch (Exception ex)
            {
                AppLogger.Error("velopack-bootstrap", ex);
            }
        }

        private static void RegisterGlobalExceptionHandlers()
        {
            // CatchException routes UI-thread exceptions to ThreadException instead of ending the
            // process; the handler only logs them, so the message loop keeps running.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (_, args) =>
            {
                try { AppLogger.Error("ui-thread", args.Exception); } catch { }
            };

            // This event cannot prevent termination; it only records the exception.
            AppDomain.CurrentDomain.UnhandledException += (_, args) =>
            {
                try
                {
                    if (args.ExceptionObject is Exception ex)
                        AppLogger.Error("appdomain-unhandled", ex);
                }
                catch { }
            };

            TaskScheduler.UnobservedTaskException += (_, args) =>
            {
                try { AppLogger.Error("task-unobserved", args.Exception); } catch { }
                // Marks the exception as handled, so it is not escalated under a policy that ends
                // the process on unobserved task exceptions.
                args.SetObserved();
            };
        }
    }
}
