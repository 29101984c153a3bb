/*
 * Runs the tray-resident host for a Singlish-to-Sinhala typing tool. The constructor loads
 * settings, builds the tray icon and its menu, starts the keyboard hook with the transliterator
 * and suggestion popup, shows the floating toolbar, and starts the update and entitlement timers.
 * Menu clicks and the public toggle methods change shared state (_isEnabled, _isSinhalaMode and
 * the saved AppSettings), which is then pushed out to the hook manager, tray icon, named menu
 * items and toolbar. Update checks run on thread-pool threads, record their results under
 * _diagLock and send UI work back through RunOnUi. A once-a-minute entitlement check suspends
 * typing when neither a licence nor a trial is active, and a successful login restores it.
 */
namespace SinKey
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using SinKey.Core;
    using SinKey.Forms;

    /// <summary>
    /// As an ApplicationContext with no main form, the message loop keeps running until
    /// ExitApplication calls Application.Exit, even while every window is hidden.
    /// </summary>
    public class ApplicationController : ApplicationContext
    {
        // P/Invoke to destroy icon handle created by GetHicon() — prevents GDI handle leak
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Fields marked null! are assigned during the constructor's try block. If any step there
        /// throws, the app shows an error and rethrows, so no later code runs with them unset.
        /// </summary>
        private NotifyIcon _trayIcon = null!;
        private KeyboardHookManager _hookManager = null!;
        private SinhalaTransliterator _transliterator = null!;
        private SuggestionPopup _suggestionPopup = null!;
        private SettingsForm? _settingsForm;
        private VirtualKeyboardForm? _virtualKeyboardForm;
        private KeyMapForm? _keyMapForm;
        private SinglishRefPopup? _singlishRef;
        private ExtraOptionsForm? _extraOptionsForm;
        private FloatingToolbar? _floatingToolbar;
        private IUpdateService _updateService = null!;
        private ITextInjectionService _textInjectionService = null!;
        private AppSettings _settings = null!;
        /// <summary>
        /// UI context captured at construction. RunOnUi compares against it to decide whether to
        /// run inline or post.
        /// </summary>
        private readonly SynchronizationContext _uiContext;
        /// <summary>
        /// Kept in a field so the timer stays referenced for the life of the controller and can be
        /// disposed in Dispose.
        /// </summary>
        private System.Threading.Timer? _periodicUpdateTimer;
        private System.Windows.Forms.Timer? _entitlementTimer;
        /// <summary>
        /// Re-entrancy flag for EntitlementTimer_Tick. It is set for the duration of one check and
        /// cleared in a finally block.
        /// </summary>
        private bool _entitlementCheckRunning;
        /// <summary>
        /// Typing on/off state. It survives SuspendForEntitlement and is re-applied by
        /// RestoreAfterEntitlement.
        /// </summary>
        private bool _isEnabled = true;
        private bool _isSinhalaMode = true;
        /// <summary>
        /// Set first in ExitApplication so tray balloons and entitlement ticks stop doing UI work
        /// during shutdown.
        /// </summary>
        private bool _isExiting = false;
        private readonly DateTime _startedUtc = DateTime.UtcNow;
        /// <summary>
        /// Guards the _lastUpdate* fields below. Those fields are written from thread-pool
        /// continuations in the update methods and read on the UI thread by GetRuntimeDiagnostics
        /// and UpdateContextMenuState.
        /// </summary>
        private readonly object _diagLock = new();
        private DateTime? _lastUpdateCheckUtc;
        private string _lastUpdateMessage = "Not checked yet.";
        private bool? _lastUpdateAvailable;
        private bool _lastUpdateConfigured;
        private bool _lastUpdatePrepared;
        private string _lastUpdateLatestVersion = string.Empty;
        /// <summary>
        /// The icon currently assigned to the tray. It is owned here, disposed and replaced on
        /// every UpdateTrayIcon, and disposed again in Dispose.
        /// </summary>
        private Icon? _currentTrayIcon;
        /// <summary>
        /// Stored so the same delegate instance can be removed from SuggestionClicked in Dispose.
        /// An equivalent new lambda would not unsubscribe.
        /// </summary>
        private Action<string>? _suggestionClickedHandler;

        public ApplicationController()
        {
            // When the constructor runs before any form exists, Current is null. A new WinForms
            // context is created instead so that later posts still reach this thread's message
            // loop.
            _uiContext = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
            // Startup order matters. Settings come first because every later step reads _settings.
            // The tray menu is built before the hook manager and toolbar exist, which is why menu
            // handlers use null-conditional calls. The update service is created inside
            // InitializeComponents, so it exists before the first background check, which would
            // otherwise take the "not initialized" branch.
            try
            {
                // Initialize settings
                _settings = AppSettings.Load();

                // Load saved theme before any form/popup is shown.
                ThemeManager.SetTheme(_settings.ToolbarTheme ?? "dark");

                // Initialize tray icon
                InitializeTrayIcon();

                // Initialize components
                InitializeComponents();

                // Apply startup
                ApplyStartupSettings();

                // Check for updates
                StartBackgroundUpdateCheck();

                // Start periodic update checks every 5 minutes
                StartPeriodicUpdateCheck();

                // Create and show floating toolbar directly — no splash/activation dialog
                _floatingToolbar = new FloatingToolbar(this);
                _floatingToolbar.Show();

                // Start entitlement monitor, then show welcome/tray balloon
                StartEntitlementMonitor();

                // The welcome balloon is shown after the toolbar and entitlement monitor are
                // running.
                _trayIcon.BalloonTipTitle = "SinKey";
                _trayIcon.BalloonTipText = "SinKey is running. Press Ctrl+Space to toggle.";
                _trayIcon.BalloonTipIcon = ToolTipIcon.Info;
                _trayIcon.ShowBalloonTip(3000);
            }
            catch (Exception ex)
            {
                // The dialog includes the exception message and stack trace. The rethrow below
                // then ends startup, so the caller never gets a half-built controller.
                MessageBox.Show(
                    "Error initializing SinKey: " + ex.Message + "\n\nStack Trace:\n" + ex.StackTrace,
                    "SinKey Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                throw; // Re-throw to crash app so user knows something really went wrong
            }
        }

        private void InitializeComponents()
        {
            // One transliterator instance is shared by the suggestion popup, the hook manager, the
            // key map form and the extra options form.
            _transliterator = new SinhalaTransliterator(_settings);
            _textInjectionService = new WindowsTextInjectionService();
            _suggestionPopup = new SuggestionPopup(_transliterator);
            // The lambda reads _hookManager when a click arrives, not when it is created. The
            // null-conditional covers a click before the assignment a few lines below.
            _suggestionClickedHandler = sinhalaWord =>
            {
                _hookManager?.AcceptSuggestionFromPopup(sinhalaWord);
            };
            _suggestionPopup.SuggestionClicked += _suggestionClickedHandler;
            // The hook manager receives the popup, this controller and the injection service.
            // Start installs the hook before the current mode is pushed into it.
            _hookManager = new KeyboardHookManager(_transliterator, _suggestionPopup, this, _textInjectionService);
            _hookManager.Start();
            _hookManager.SetSinhalaMode(_isSinhalaMode);
            // Auto-correct is a shared singleton, so these settings apply process-wide.
            SinhalaAutoCorrect.Instance.IsEnabled = _settings.AutoCorrectEnabled;
            SinhalaAutoCorrect.Instance.MaxEditDistance = _settings.AutoCorrectMaxDistance;
            // The update service is built from the three-part version string and the loaded
            // settings. RefreshServicesAfterSettingsChange rebuilds it the same way.
            _updateService = UpdateServiceFactory.Create(GetCurrentVersionText(), _settings);
        }

        private void InitializeTrayIcon()
        {
            // The first icon is built in the enabled state to match the initial value of
            // _isEnabled.
            _currentTrayIcon = CreateTrayIcon(true);

            _trayIcon = new NotifyIcon
            {
                Text = "SinKey - Singlish to Sinhala Typing Tool",
                Visible = true,
                Icon = _currentTrayIcon,
                ContextMenuStrip = CreateContextMenu()
            };

            // Double-clicking the icon and middle-clicking it (handled below) both toggle typing.
            // Left and right single clicks are left to the default tray behaviour.
            _trayIcon.DoubleClick += (s, e) => ToggleEnabled();
            _trayIcon.MouseClick += TrayIcon_MouseClick;
        }

        private void TrayIcon_MouseClick(object? sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                ToggleEnabled();
            }
        }

        /// <summary>
        /// Items that other methods update are given a Name. ToggleEnabled, ToggleSinhalaMode,
        /// UpdateModeText and UpdateContextMenuState look them up by that key. Renaming a Name
        /// makes the lookup return null, and the update is then skipped without error.
        /// </summary>
        private ContextMenuStrip CreateContextMenu()
        {
            var menu = new ContextMenuStrip();

            var accountItem = new ToolStripMenuItem("Account: Not signed in") { Name = "mnuAccount", Enabled = false };
            var logoutItem = new ToolStripMenuItem("Logout") { Name = "mnuLogout" };
            logoutItem.Click += (s, e) => LogoutCurrentAccount();
            var loginItem = new ToolStripMenuItem("Login / Activate") { Name = "mnuLogin" };
            loginItem.Click += (s, e) => ShowLoginScreen(false);

            var statusItem = new ToolStripMenuItem("● Enabled (Ctrl+Space)") { Name = "mnuStatus" };
            statusItem.Click += (s, e) => ToggleEnabled();

            menu.Items.Add(accountItem);
            menu.Items.Add(loginItem);
            menu.Items.Add(logoutItem);
            menu.Items.Add(new ToolStripSeparator());

            // The trial text is computed once here and recomputed every time the menu opens,
            // through the Opening handler below.
            var trialStatusItem = new ToolStripMenuItem(GetTrialStatusText()) { Name = "mnuTrialStatus", Enabled = false };
            menu.Items.Add(trialStatusItem);
            menu.Items.Add(new ToolStripSeparator());

            // The initial mode label comes from _isSinhalaMode. ToggleSinhalaMode rewrites it on
            // each switch.
            var modeItem = new ToolStripMenuItem(_isSinhalaMode ? "Mode: Sinhala Unicode" : "Mode: English") { Name = "mnuMode" };
            modeItem.Click += (s, e) => ToggleSinhalaMode();

            menu.Items.Add(statusItem);
            menu.Items.Add(modeItem);
            menu.Items.Add(new ToolStripSeparator());

            var unicodeItem = new ToolStripMenuItem("Unicode Mode") { Name = "mnuUnicode", CheckOnClick = true };
            unicodeItem.Checked = _settings.UseUnicodeMode;
            // CheckedChanged also fires when UpdateModeText changes Checked from code. In that
            // case this handler saves the same value again and refreshes the toolbar.
            unicodeItem.CheckedChanged += (s, e) =>
            {
                _settings.UseUnicodeMode = unicodeItem.Checked;
                _settings.Save();
                UpdateModeText();
                _floatingToolbar?.UpdateState();
            };

            var suggestionsItem = new ToolStripMenuItem("Show Suggestions") { Name = "mnuSuggestions", CheckOnClick = true };
            suggestionsItem.Checked = _settings.ShowSuggestions;
            // Only persists the flag. Nothing else is refreshed here.
            suggestionsItem.CheckedChanged += (s, e) =>
            {
                _settings.ShowSuggestions = suggestionsItem.Checked;
                _settings.Save();
            };

            var autoSpaceItem = new ToolStripMenuItem("Auto Space") { Name = "mnuAutoSpace", CheckOnClick = true };
            autoSpaceItem.Checked = _settings.AutoSpaceAfterConversion;
            autoSpaceItem.CheckedChanged += (s, e) =>
            {
                _settings.AutoSpaceAfterConversion = autoSpaceItem.Checked;
                _settings.Save();
            };

            menu.Items.Add(unicodeItem);
            menu.Items.Add(suggestionsItem);
            menu.Items.Add(autoSpaceItem);
            menu.Items.Add(new ToolStripSeparator());

            // KEY MAP — opens popup window showing all Singlish → Sinhala key mappings
            var keyMapItem = new ToolStripMenuItem("Sinhala Key Map");
            keyMapItem.Click += (s, e) => ShowKeyMap();
            var showToolbarItem = new ToolStripMenuItem("Floating Toolbar");
            // Re-shows the toolbar after it was hidden. If the toolbar was closed or disposed,
            // Show on the disposed form is attempted inside no try block.
            showToolbarItem.Click += (s, e) =>
            {
                _floatingToolbar?.Show();
                _floatingToolbar?.BringToFront();
            };
            var extraItem = new ToolStripMenuItem("Extra Tools");
            extraItem.Click += (s, e) => ShowExtraOptions();
            var settingsItem = new ToolStripMenuItem("Settings...");
            settingsItem.Click += (s, e) => ShowSettings();
            var checkUpdateItem = new ToolStripMenuItem("Check for Updates") { Name = "mnuCheckUpdates" };
            // User-initiated checks bypass the 24-hour reminder cooldown and report "no update"
            // results as a balloon.
            checkUpdateItem.Click += async (s, e) => await CheckForUpdatesAsync(userInitiated: true);
            var applyUpdateItem = new ToolStripMenuItem("Restart to Apply Update") { Name = "mnuApplyUpdate" };
            // This item is enabled only while an update is marked prepared; see
            // UpdateContextMenuState.
            applyUpdateItem.Click += async (s, e) => await TryApplyPreparedUpdateAsync();

            menu.Items.Add(keyMapItem);
            menu.Items.Add(showToolbarItem);

            menu.Items.Add(extraItem);
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add(settingsItem);
            menu.Items.Add(checkUpdateItem);
            menu.Items.Add(applyUpdateItem);
            menu.Items.Add(new ToolStripSeparator());

            var startupItem = new ToolStripMenuItem("Run on Windows Startup") { Name = "mnuStartup", CheckOnClick = true };
            // The check state reflects the registry Run key, not the saved setting, so it matches
            // what Windows will actually launch.
            startupItem.Checked = IsInStartup();
            startupItem.CheckedChanged += StartupItem_CheckedChanged;
            menu.Items.Add(startupItem);

            menu.Items.Add(new ToolStripSeparator());

            var aboutItem = new ToolStripMenuItem("About SinKey");
            aboutItem.Click += (s, e) => ShowAbout();
            var exitItem = new ToolStripMenuItem("Exit");
            exitItem.Click += (s, e) => ExitApplication();

            menu.Items.Add(aboutItem);
            menu.Items.Add(exitItem);

            // Refreshes account, login/logout, trial and update items each time the menu opens, so
            // they reflect licence changes made elsewhere.
            menu.Opening += (s, e) => UpdateContextMenuState();

            return menu;
        }

        /// <summary>
        /// Flips typing on or off and pushes the new state to the hook manager, tray icon, tooltip,
        /// status menu item and toolbar.
        /// </summary>
        public void ToggleEnabled()
        {
            _isEnabled = !_isEnabled;
            _hookManager.SetEnabled(_isEnabled);
            // Rebuilds the icon so the drawn fallback switches between blue (enabled) and gray
            // (disabled).
            UpdateTrayIcon();

            var state = _isEnabled ? "Enabled" : "Disabled";
            _trayIcon.Text = "SinKey - " + state;

            var statusItem = _trayIcon.ContextMenuStrip?.Items["mnuStatus"] as ToolStripMenuItem;
            if (statusItem != null) statusItem.Text = _isEnabled ? "● Enabled (Ctrl+Space)" : "○ Disabled (Ctrl+Space)";
            _floatingToolbar?.UpdateState();
        }

        public void ToggleSinhalaMode()
        {
            // Only the hook manager and UI are updated. The mode is not saved to settings, so
            // every start begins in Sinhala mode.
            _isSinhalaMode = !_isSinhalaMode;
            _hookManager.SetSinhalaMode(_isSinhalaMode);

            var modeItem = _trayIcon.ContextMenuStrip?.Items["mnuMode"] as ToolStripMenuItem;
            if (modeItem != null) modeItem.Text = _isSinhalaMode ? "Mode: Sinhala Unicode" : "Mode: English";

            // Skip balloon notifications during app exit — they flash UI before disposal
            if (_trayIcon is not null && !_isExiting)
            {
                _trayIcon.BalloonTipText = _isSinhalaMode ? "Switched to Sinhala mode" : "Switched to English mode";
                _trayIcon.ShowBalloonTip(1500);
            }
            _floatingToolbar?.UpdateState();
        }

        /// <summary>
        /// Disposes the previous icon before creating the next, so repeated toggles do not
        /// accumulate Icon objects.
        /// </summary>
        private void UpdateTrayIcon()
        {
            _currentTrayIcon?.Dispose();
            _currentTrayIcon = CreateTrayIcon(_isEnabled);
            _trayIcon.Icon = _currentTrayIcon;
        }

        /// <summary>
        /// A branded icon from disk or the executable takes priority, and in that case the enabled
        /// flag does not change the returned icon. The state-dependent circle is drawn only when no
        /// branded icon can be loaded.
        /// </summary>
        private Icon CreateTrayIcon(bool enabled)
        {
            var brandedIcon = TryCreateBrandedTrayIcon();
            if (brandedIcon is not null)
                return brandedIcon;

            // A 16×16 bitmap matches the small tray icon size. The circle is filled at 15×15 so
            // its edge stays inside the bitmap.
            using (var bmp = new Bitmap(16, 16))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Transparent);

                    var bgColor = enabled ? Color.FromArgb(0, 120, 215) : Color.Gray;
                    var textColor = Color.White;

                    using (var bgBrush = new SolidBrush(bgColor))
                        g.FillEllipse(bgBrush, 0, 0, 15, 15);

                    using (var font = new Font("Segoe UI", 7, FontStyle.Bold))
                    using (var textBrush = new SolidBrush(textColor))
                    {
                        g.DrawString("à·ƒ", font, textBrush, 1, 2);
                    }
                }

                var iconHandle = bmp.GetHicon();
                // Icon.FromHandle does not take ownership of the handle. The clone gives the
                // caller its own Icon, so the handle from GetHicon can be destroyed right after.
                var icon = (Icon)Icon.FromHandle(iconHandle).Clone();
                // Destroy the GDI icon handle to prevent handle leak on icon swap
                DestroyIcon(iconHandle);
                return icon;
            }
        }

        /// <summary>
        /// Lookup order: Resources\AppIcon.ico under the app base directory, the same path under
        /// the startup path, then the icon associated with the executable. Any exception along the
        /// way yields null, which sends CreateTrayIcon to its drawn fallback.
        /// </summary>
        private Icon? TryCreateBrandedTrayIcon()
        {
            try
            {
                var appIconPath = Path.Combine(AppContext.BaseDirectory, "Resources", "AppIcon.ico");
                if (File.Exists(appIconPath))
                    return LoadIconFromFile(appIconPath);

                appIconPath = Path.Combine(Application.StartupPath, "Resources", "AppIcon.ico");
                if (File.Exists(appIconPath))
                    return LoadIconFromFile(appIconPath);

                var assocIcon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
                if (assocIcon is not null)
                {
                    // The extracted icon is disposed when the block ends. Only its clone leaves
                    // this method.
                    using (assocIcon)
                    {
                        return (Icon)assocIcon.Clone();
                    }
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Requests the 32×32 image from the .ico file. The clone is returned so the stream and the
        /// temporary Icon can both be disposed here.
        /// </summary>
        private static Icon LoadIconFromFile(string iconPath)
        {
            using (var iconStream = File.OpenRead(iconPath))
            using (var rawIcon = new Icon(iconStream, new Size(32, 32)))
            {
                return (Icon)rawIcon.Clone();
            }
        }

        /// <summary>
        /// Only adds the Run entry when the setting is on and the entry is missing. An entry
        /// present with the setting off is left in place.
        /// </summary>
        private void ApplyStartupSettings()
        {
            if (_settings.RunOnStartup && !IsInStartup())
                SetStartup(true);
        }

        /// <summary>
        /// Runs on a thread-pool thread without awaiting. Failures are logged and not shown. The
        /// check only runs when CheckUpdatesOnStartup is true.
        /// </summary>
        private void StartBackgroundUpdateCheck()
        {
            if (_settings is null || !_settings.CheckUpdatesOnStartup)
            {
                return;
            }

            _ = Task.Run(async () =>
            {
                try
                {
                    await CheckForUpdatesAsync(userInitiated: false).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    AppLogger.Error("startup-update-check", ex);
                }
            });
        }

        /// <summary>
        /// The same CheckUpdatesOnStartup flag gates periodic checks. The first tick comes 5
        /// minutes after startup and then every 5 minutes, on thread-pool threads. The async lambda
        /// returns void to the timer, so the try/catch inside is what keeps exceptions from
        /// escaping.
        /// </summary>
        private void StartPeriodicUpdateCheck()
        {
            if (_settings is null || !_settings.CheckUpdatesOnStartup)
            {
                return;
            }

            // Check every 5 minutes to see if the feed has been updated
            _periodicUpdateTimer = new System.Threading.Timer(async _ =>
            {
                try
                {
                    await CheckForUpdatesAsync(userInitiated: false).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    AppLogger.Error("periodic-update-check", ex);
                }
            }, null, TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(5));
        }

        /// <summary>
        /// Queries the feed in check-only mode, records the outcome for diagnostics under
        /// _diagLock, and refreshes the menu. It then chooses between three outcomes: show the
        /// update popup, un-skip and show a version the user asked about, or only report the
        /// message when the user started the check. Automatic checks with no update available stay
        /// silent.
        /// </summary>
        private async Task CheckForUpdatesAsync(bool userInitiated)
        {
            // A null service records a "not initialized" diagnostic and, for a user-initiated
            // check, shows a balloon instead of throwing.
            if (_updateService is null)
            {
                lock (_diagLock)
                {
                    _lastUpdateConfigured = false;
                    _lastUpdateCheckUtc = DateTime.UtcNow;
                    _lastUpdateMessage = "Update service is not initialized.";
                    _lastUpdateAvailable = null;
                    _lastUpdatePrepared = false;
                    _lastUpdateLatestVersion = string.Empty;
                }

                if (userInitiated)
                {
                    ShowTrayMessage("Update service is not initialized.");
                }
                return;
            }

            // ConfigureAwait(false) lets the continuation run on a pool thread, which is why the
            // UI work below goes through RunOnUi.
            var quickResult = await _updateService.CheckForUpdatesAsync(CancellationToken.None, _settings, checkOnly: true).ConfigureAwait(false);
            AppLogger.Message("update-check", quickResult.Message);
            DiagWriter.Write($"CheckForUpdatesAsync: configured={quickResult.IsConfigured} available={quickResult.IsUpdateAvailable} msg={quickResult.Message}");

            lock (_diagLock)
            {
                _lastUpdateConfigured = quickResult.IsConfigured;
                _lastUpdateCheckUtc = DateTime.UtcNow;
                _lastUpdateMessage = quickResult.Message ?? string.Empty;
                _lastUpdateAvailable = quickResult.IsUpdateAvailable;
                // A check-only query never prepares files, so the prepared flag is cleared on each
                // check until a download succeeds.
                _lastUpdatePrepared = false;
                _lastUpdateLatestVersion = quickResult.LatestVersion ?? string.Empty;
            }

            RunOnUi(UpdateContextMenuState);

            if (quickResult.IsUpdateAvailable)
            {
                RunOnUi(() => ShowUpdateNotificationPopup(quickResult, userInitiated));
            }
            else
            {
                // When the user asks for updates and the only reason nothing is offered is that
                // the latest version was skipped, the skip is removed and saved. The result is
                // then rewritten to look available, so the popup appears anyway.
                if (userInitiated && quickResult.IsSkipped)
                {
                    _settings?.RemoveSkippedVersion(quickResult.LatestVersion);
                    _settings?.Save();
                    quickResult.IsUpdateAvailable = true;
                    quickResult.IsSkipped = false;
                    quickResult.Message = $"Update v{quickResult.LatestVersion} is available.";
                    RunOnUi(() => ShowUpdateNotificationPopup(quickResult, userInitiated));
                }
                else if (userInitiated)
                {
                    RunOnUi(() => ShowTrayMessage(quickResult.Message));
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread via RunOnUi and blocks in ShowDialog until the user picks an
        /// action. The selected action then either starts the download on the pool, saves a skip,
        /// or starts the reminder cooldown.
        /// </summary>
        private void ShowUpdateNotificationPopup(UpdateCheckResult result, bool userInitiated = false)
        {
            DiagWriter.Write("ENTER ShowUpdateNotificationPopup: ver=" + result.LatestVersion + " cur=" + result.CurrentVersion);

            // Cooldown: skip automatic check if last *notification* was < 24h ago.
            // LastUpdateNotificationUtc is only set when the user explicitly presses Later.
            if (!userInitiated)
            {
                var lastNotif = _settings?.LastUpdateNotificationUtc;
                DiagWriter.Write($"  cooldown check: lastNotif={lastNotif?.ToString("O") ?? "null"}");
                DiagWriter.Write($"  SkippedVersionsJson={_settings?.SkippedVersionsJson ?? "null"}");
                if (lastNotif.HasValue && (DateTime.UtcNow - lastNotif.Value).TotalHours < 24)
                {
                    DiagWriter.Write($"  SKIP: 24h cooldown ({(DateTime.UtcNow - lastNotif.Value).TotalHours:F1}h since last)");
                    return;
                }
            }

            ShowTrayMessage($"Update v{result.LatestVersion} available! Check the update dialog.");

            DiagWriter.Write($"  Creating WebView2 update form...");
            // The form is disposed when this method returns, after Result and DontRemindAgain have
            // been read.
            using var form = new WebViewUpdateForm(
                result.CurrentVersion,
                result.LatestVersion,
                result.ReleaseNotesUrl,
                result.ReleaseNotesBody,
                result.ReleaseDateUtc);
            DiagWriter.Write($"  Form created, setting properties...");
            // TopMost, Activate and BringToFront are set before ShowDialog so the modal dialog is
            // not opened behind other windows.
            form.TopMost = true;
            form.Activate();
            form.BringToFront();
            DiagWriter.Write($"  Calling ShowDialog (blocking)...");
            form.ShowDialog();
            DiagWriter.Write($"  ShowDialog RETURNED result={form.Result}");

            switch (form.Result)
            {
                case WebViewUpdateForm.UpdateAction.Install:
                    // Message depends on whether the update is already prepared; either way it is downloaded and applied.
                    if (result.IsPreparedToApply)
                    {
                        ShowTrayMessage($"Applying update v{result.LatestVersion}...");
                    }
                    else
                    {
                        ShowTrayMessage($"Downloading update v{result.LatestVersion}...");
                    }
                    // The download and retry loop runs on a pool thread, so this UI method returns
                    // immediately after the dialog closes.
                    _ = Task.Run(() => DownloadAndApplyUpdateAsync(result));
                    break;

                case WebViewUpdateForm.UpdateAction.Skip:
                    // Saved to settings. A later user-initiated check that finds this version
                    // skipped removes it again (see CheckForUpdatesAsync).
                    _settings!.AddSkippedVersion(result.LatestVersion!);
                    _settings.Save();
                    ShowTrayMessage($"Version v{result.LatestVersion} skipped.");
                    break;

                case WebViewUpdateForm.UpdateAction.Later:
                    // This timestamp is what the 24-hour cooldown above reads. Only the Later
                    // choice sets it.
                    _settings!.LastUpdateNotificationUtc = DateTime.UtcNow;
                    _settings.Save();
                    ShowTrayMessage($"Update v{result.LatestVersion} deferred. Will remind again later.");
                    break;
            }

            // Applied after whichever action was chosen, so ticking the box also records the
            // version as skipped after Install or Later.
            if (form.DontRemindAgain)
            {
                _settings!.AddSkippedVersion(result.LatestVersion!);
                _settings.Save();
            }
        }

        /// <summary>
        /// In silent mode the prepared update is applied on a pool thread with no prompt. Any other
        /// UpdateMode value, including null settings, falls through to a tray balloon.
        /// </summary>
        private void ShowUpdateReadyNotification(UpdateCheckResult result, string? updateVersion)
        {
            if (_settings?.UpdateMode == "silent")
            {
                // Silent mode: restart immediately without any UI
                _ = Task.Run(async () =>
                {
                    await TryApplyPreparedUpdateAsync();
                });
            }
            else
            {
                // Notify mode: tell the user through a tray balloon
                ShowTrayMessage($"Update ready: {updateVersion}. Right-click tray icon → Restart to Apply Update.");
            }
        }

        /// <summary>
        /// Asks the service to prepare the update once, then retries up to three times, 3 seconds
        /// apart, before giving up with a balloon. On success it marks the update prepared,
        /// refreshes the menu, waits 2 seconds so the balloon can be read, then applies and
        /// restarts.
        /// </summary>
        private async Task DownloadAndApplyUpdateAsync(UpdateCheckResult result)
        {
            try
            {
                DiagWriter.Write("DownloadAndApplyUpdateAsync: Starting download for v" + result.LatestVersion);

                // First try the direct download
                var freshResult = await _updateService.CheckForUpdatesAsync(
                    CancellationToken.None, _settings, checkOnly: false).ConfigureAwait(false);

                DiagWriter.Write($"DownloadAndApplyUpdateAsync: freshResult.IsPrepared={freshResult.IsPreparedToApply} IsAvail={freshResult.IsUpdateAvailable} Msg={freshResult.Message}");

                if (freshResult.IsPreparedToApply)
                {
                    lock (_diagLock) _lastUpdatePrepared = true;
                    RunOnUi(UpdateContextMenuState);
                    // Success - apply now
                    ShowTrayMessage($"Update v{result.LatestVersion} downloaded. Restarting to apply...");
                    await Task.Delay(2000).ConfigureAwait(false);
                    await _updateService.ApplyPreparedUpdateAndRestartAsync().ConfigureAwait(false);
                    return;
                }

                // Retry up to three times if not prepared yet
                for (int retry = 0; retry < 3; retry++)
                {
                    await Task.Delay(3000).ConfigureAwait(false);
                    DiagWriter.Write($"DownloadAndApplyUpdateAsync: Retry {retry + 1}...");
                    var retryResult = await _updateService.CheckForUpdatesAsync(
                        CancellationToken.None, _settings, checkOnly: false).ConfigureAwait(false);
                    DiagWriter.Write($"DownloadAndApplyUpdateAsync: Retry {retry + 1} result: IsPrepared={retryResult.IsPreparedToApply} Msg={retryResult.Message}");

                    if (retryResult.IsPreparedToApply)
                    {
                        lock (_diagLock) _lastUpdatePrepared = true;
                        RunOnUi(UpdateContextMenuState);
                        ShowTrayMessage($"Update v{result.LatestVersion} downloaded. Restarting to apply...");
                        await Task.Delay(2000).ConfigureAwait(false);
                        await _updateService.ApplyPreparedUpdateAndRestartAsync().ConfigureAwait(false);
                        return;
                    }
                }

                // If still not prepared, just show a message
                DiagWriter.Write("DownloadAndApplyUpdateAsync: All retries exhausted for v" + result.LatestVersion);
                ShowTrayMessage($"Update v{result.LatestVersion} will be applied on next restart.");
            }
            catch (Exception ex)
            {
                // Any exception from a service call ends the sequence. It is logged to both sinks
                // and reported through a balloon posted to the UI thread.
                DiagWriter.Write($"DownloadAndApplyUpdateAsync ERROR: {ex.Message}");
                AppLogger.Error("update-download-apply", ex);
                RunOnUi(() => ShowTrayMessage("Update failed: " + ex.Message));
            }
        }

        private string GetCurrentVersionText()
        {
            var ver = typeof(ApplicationController).Assembly.GetName().Version;
            return ver is null ? "0.0.0" : ver.ToString(3);
        }

        /// <summary>
        /// Checks only for the presence of the "SinKey" value under the per-user Run key. A missing
        /// key or value means false.
        /// </summary>
        private bool IsInStartup()
        {
            using var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(
                @"Software\Microsoft\Windows\CurrentVersion\Run", false);
            return key?.GetValue("SinKey") != null;
        }

        /// <summary>
        /// Enabling writes the current executable path. Disabling deletes the value without
        /// throwing if it is absent. The setting is saved in both cases, even when the registry key
        /// could not be opened.
        /// </summary>
        private void SetStartup(bool enable)
        {
            using var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(
                @"Software\Microsoft\Windows\CurrentVersion\Run", true);
            if (enable)
                key?.SetValue("SinKey", Application.ExecutablePath);
            else
                key?.DeleteValue("SinKey", false);
            _settings!.RunOnStartup = enable;
            _settings.Save();
        }

        public void ApplyRunOnStartup(bool enable)
        {
            SetStartup(enable);
        }

        /// <summary>
        /// A sender that is not a menu item is treated as unchecked, which removes the startup
        /// entry.
        /// </summary>
        private void StartupItem_CheckedChanged(object? sender, EventArgs e)
        {
            var item = sender as ToolStripMenuItem;
            SetStartup(item?.Checked ?? false);
        }

        /// <summary>
        /// A closed form is disposed, so the instance is rebuilt on demand. Any failure is logged
        /// instead of reaching the caller.
        /// </summary>
        public void ShowVirtualKeyboard()
        {
            try
            {
                if (_virtualKeyboardForm is null || _virtualKeyboardForm.IsDisposed)
                    _virtualKeyboardForm = new VirtualKeyboardForm();
                _virtualKeyboardForm.Show();
                _virtualKeyboardForm.BringToFront();
            }
            catch (Exception ex) { AppLogger.Error("show-vkb", ex); }
        }

        // ─────────────────────────────────────────────
        //  ShowKeyMap — or toggle visibility with anchored placement
        // ─────────────────────────────────────────────
        public void ShowKeyMap()
        {
            try
            {
                if (_keyMapForm is null || _keyMapForm.IsDisposed)
                    _keyMapForm = new KeyMapForm(_transliterator);

                if (_keyMapForm.Visible || _keyMapForm.WasRecentlyDeactivated())
                {
                    _keyMapForm.Hide();
                    return;
                }

                if (_floatingToolbar is not null && !_floatingToolbar.IsDisposed)
                {
                    // Centres the form under the toolbar. Example: toolbar Left 100 and Width 400
                    // with a form Width of 300 gives x = 100 + 50 = 150. A form wider than the
                    // toolbar gets a negative offset, which Max clamps to 0, so it aligns with the
                    // toolbar's left edge. It sits 8 pixels below the toolbar.
                    var x = _floatingToolbar.Left + Math.Max(0, (_floatingToolbar.Width - _keyMapForm.Width) / 2);
                    var y = _floatingToolbar.Bottom + 8;
                    _keyMapForm.Location = new Point(x, y);
                }

                _keyMapForm.Show();
                _keyMapForm.BringToFront();
            }
            catch (Exception ex) { AppLogger.Error("show-keymap", ex); }
        }

        // ─────────────────────────────────────────────
        //  ShowSinglishRef / ShowExtraOptions — singleton pattern
        // ─────────────────────────────────────────────
        public void ShowSinglishRef(Form anchor)
        {
            try
            {
                // If a singleton SinglishRef exists and is disposed, recreate it
                if (_singlishRef is null || _singlishRef.IsDisposed)
                    _singlishRef = new SinglishRefPopup();

                // Toggle: if visible, hide it
                if (_singlishRef.Visible)
                {
                    _singlishRef.Hide();
                    return;
                }

                _singlishRef.ShowBelow(anchor);
            }
            catch (Exception ex) { AppLogger.Error("show-singlish-ref", ex); }
        }

        /// <summary>
        /// Reuses one live instance and rebuilds it after disposal. Unlike the public Show* methods
        /// above, exceptions here are not caught.
        /// </summary>
        private void ShowExtraOptions()
        {
            if (_extraOptionsForm is null || _extraOptionsForm.IsDisposed)
                _extraOptionsForm = new ExtraOptionsForm(_transliterator, _settings!, this);
            _extraOptionsForm.Show(); _extraOptionsForm.BringToFront();
        }

        private void ShowSettings()
        {
            if (_settingsForm is null || _settingsForm.IsDisposed)
                _settingsForm = new SettingsForm(_settings!, this);
            _settingsForm.Show(); _settingsForm.BringToFront();
        }

        private void ShowAbout()
        {
            // The version shown comes from the same three-part text used for update checks.
            var version = GetCurrentVersionText();
            MessageBox.Show(
                $"SinKey - Singlish to Sinhala Input Method\nVersion {version}\n\nDesigned and Developed by Jordan Vale\n\nA Singlish-to-Sinhala transliterator.\nSri Lanka's Best Unicode & Legacy Typing Tool.\n\nHotkeys:\n  Ctrl+Space     Toggle on/off\n  Insert         Toggle Sinhala/English\n  Ctrl+Shift+C   Clear buffer",
                "About SinKey", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// When the splash reports a successful activation, typing, toolbar and the entitlement
        /// monitor are restored, undoing SuspendForEntitlement.
        /// </summary>
        public void ShowLoginScreen(bool trialExpired = false)
        {
            if (ShowWebViewSplash(trialExpired)) RestoreAfterEntitlement();
        }

        /// <summary>
        /// Re-initializes both managers on every call; this method runs whenever the menu opens. An
        /// activated licence takes precedence over any trial state. Example: with both email and
        /// plan present the text is "License: Active (&lt;email&gt;) - &lt;plan&gt;", and a blank
        /// part is dropped with its brackets or dash. Trial days use "1 day" but "3 days". Any
        /// exception gives "Trial: Check failed".
        /// </summary>
        private string GetTrialStatusText()
        {
            try
            {
                TrialManager.Initialize();
                LicenseManager.Initialize();

                if (LicenseManager.Status == LicenseStatus.Activated)
                {
                    var email = LicenseManager.CurrentLicense?.CustomerEmail ?? "";
                    var plan = LicenseManager.CurrentLicense?.PlanName ?? "";
                    return $"License: Active{(string.IsNullOrWhiteSpace(email) ? "" : $" ({email})")}{(string.IsNullOrWhiteSpace(plan) ? "" : $" - {plan}")}";
                }

                switch (TrialManager.Status)
                {
                    case TrialStatus.Active:
                        var days = TrialManager.GetRemainingDays();
                        var trial = TrialManager.CurrentTrial;
                        var endDate = trial?.EndUtc.ToLocalTime().ToString("yyyy-MM-dd HH:mm") ?? "?";
                        return $"Trial: {days} day{(days == 1 ? "" : "s")} left (until {endDate})";
                    case TrialStatus.NotStarted:
                        return "Trial: Not started — click Login to try 7 days free";
                    case TrialStatus.Expired:
                        return "Trial: Expired — click Login to activate";
                    default:
                        return "Trial: Check failed";
                }
            }
            catch { return "Trial: Check failed"; }
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK and reports activation. If the WebView
        /// splash throws, the error is logged and the plain ActivationForm is tried with the same
        /// flag. A failure there is swallowed and yields false.
        /// </summary>
        public bool ShowWebViewSplash(bool trialExpired = false)
        {
            try
            {
                using var splash = new WebViewSplashForm(trialExpired);
                var result = splash.ShowDialog();
                if (result == DialogResult.OK && splash.Activated)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                AppLogger.Error("webview-splash", ex);
                try
                {
                    using var activationForm = new ActivationForm(trialExpired);
                    return activationForm.ShowDialog() == DialogResult.OK && activationForm.Activated;
                }
                catch { }
            }

            return false;
        }

        /// <summary>
        /// Requires a logout-capable licence, then asks for confirmation. A failed logout shows the
        /// service's message and keeps the app running. A successful one shows the message and then
        /// exits the whole application.
        /// </summary>
        private void LogoutCurrentAccount()
        {
            if (!LicenseManager.CanLogoutCurrentLicense)
            {
                ShowTrayMessage("No signed-in SinKey account was found on this device.");
                return;
            }

            var email = LicenseManager.CurrentLicense?.CustomerEmail ?? "this account";
            var result = MessageBox.Show(
                $"Logout from {email} on this device?",
                "Logout",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            if (result != DialogResult.Yes)
            {
                return;
            }

            if (!LicenseManager.LogoutCurrentLicense(out var message))
            {
                MessageBox.Show(
                    message,
                    "Logout Failed",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            MessageBox.Show(
                message,
                "Logged Out",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);

            ExitApplication();
        }

        /// <summary>
        /// Shutdown order: mark exiting so balloons and entitlement ticks bail out, stop the timer,
        /// remove the keyboard hook before closing the popup and toolbar, hide the tray icon before
        /// disposing it so it leaves the notification area, then end the message loop.
        /// </summary>
        private void ExitApplication()
        {
            _isExiting = true;
            _entitlementTimer?.Stop();

            // Stop keyboard hook first
            _hookManager?.Stop();

            // Close the popup
            _suggestionPopup?.ForceClose();

            // Close the floating toolbar
            _floatingToolbar?.Close();

            // Hide and dispose tray icon
            _trayIcon.Visible = false;
            _trayIcon.Dispose();

            // Exit the application
            Application.Exit();
        }

        /// <summary>
        /// A WinForms timer raises Tick on the UI thread. The first check comes one minute after
        /// startup, then every minute while it is running.
        /// </summary>
        private void StartEntitlementMonitor()
        {
            _entitlementTimer = new System.Windows.Forms.Timer { Interval = 60_000 };
            _entitlementTimer.Tick += EntitlementTimer_Tick;
            _entitlementTimer.Start();
        }

        /// <summary>
        /// The flag blocks a nested tick while one check is in progress. The early returns inside
        /// the try still pass through the finally, so the flag is always cleared.
        /// </summary>
        private void EntitlementTimer_Tick(object? sender, EventArgs e)
        {
            if (_isExiting || _entitlementCheckRunning)
            {
                return;
            }

            _entitlementCheckRunning = true;
            try
            {
                try
                {
                    LicenseManager.Initialize();
                    // An activated licence or an active trial ends the check with nothing changed.
                    // Only when both fail does the suspension path below run.
                    if (LicenseManager.Status == LicenseStatus.Activated)
                    {
                        return;
                    }

                    TrialManager.Initialize();
                    if (TrialManager.Status == TrialStatus.Active)
                    {
                        return;
                    }

                    // Once neither the licence nor the trial is active, typing is suspended and the
                    // monitor stops; a later activation from the tray restores both.
                    _entitlementTimer?.Stop();
                    SuspendForEntitlement();
                    RunOnUi(UpdateContextMenuState);
                }
                catch (Exception ex)
                {
                    AppLogger.Error("runtime-entitlement-check", ex);
                }
            }
            finally
            {
                _entitlementCheckRunning = false;
            }
        }

        /// <summary>
        /// Stops the hook and hides the popup and toolbar without touching _isEnabled or
        /// _isSinhalaMode, so RestoreAfterEntitlement can re-apply them.
        /// </summary>
        private void SuspendForEntitlement()
        {
            _hookManager?.Stop();
            _suggestionPopup?.ForceClose();
            if (_floatingToolbar is not null && !_floatingToolbar.IsDisposed)
            {
                _floatingToolbar.Hide();
            }
        }

        /// <summary>
        /// Restarts the hook, then re-pushes the remembered enabled and mode flags. It also shows
        /// the toolbar if it still exists, refreshes the menu, and restarts the timer that the
        /// suspension stopped.
        /// </summary>
        private void RestoreAfterEntitlement()
        {
            _hookManager?.Start();
            _hookManager?.SetEnabled(_isEnabled);
            _hookManager?.SetSinhalaMode(_isSinhalaMode);

            if (_floatingToolbar is not null && !_floatingToolbar.IsDisposed)
            {
                _floatingToolbar.Show();
                _floatingToolbar.UpdateState();
            }

            UpdateContextMenuState();
            _entitlementTimer?.Start();
        }

        /// <summary>
        /// Read-only accessors for forms that receive this controller. The two flags reflect only
        /// this controller's fields.
        /// </summary>
        public AppSettings Settings => _settings;
        public SinhalaTransliterator Transliterator => _transliterator;
        public bool IsEnabled => _isEnabled;
        public bool IsSinhalaMode => _isSinhalaMode;
        /// <summary>
        /// The update fields are copied under _diagLock so message, availability, prepared flag and
        /// version come from one consistent check. The remaining values are read without the lock,
        /// and missing settings or hook manager fall back to false, 0 or empty strings.
        /// </summary>
        public RuntimeDiagnostics GetRuntimeDiagnostics()
        {
            var timestamp = DateTime.Now;
            DateTime? lastCheck;
            string message;
            bool configured;
            bool? available;
            bool prepared;
            string latestVersion;
            string channel;

            lock (_diagLock)
            {
                lastCheck = _lastUpdateCheckUtc?.ToLocalTime();
                message = _lastUpdateMessage ?? string.Empty;
                configured = _lastUpdateConfigured;
                available = _lastUpdateAvailable;
                prepared = _lastUpdatePrepared;
                latestVersion = _lastUpdateLatestVersion ?? string.Empty;
                channel = _settings?.UpdateChannel ?? "stable";
            }

            return new RuntimeDiagnostics
            {
                TimestampLocal = timestamp,
                AppVersion = GetCurrentVersionText(),
                Uptime = DateTime.UtcNow - _startedUtc,
                TypingEnabled = _isEnabled,
                SinhalaMode = _isSinhalaMode,
                UnicodeMode = _settings?.UseUnicodeMode ?? false,
                HookInstalled = _hookManager?.IsHookInstalled ?? false,
                KeyboardQueuePending = _hookManager?.PendingQueueCount ?? 0,
                KeyboardQueueLastError = _hookManager?.LastQueueError ?? string.Empty,
                UpdateConfigured = configured,
                UpdatePrepared = prepared,
                UpdateChannel = channel,
                LastUpdateCheckLocal = lastCheck,
                LastUpdateAvailable = available,
                LastUpdateLatestVersion = latestVersion,
                LastUpdateMessage = message,
                RunOnStartup = _settings?.RunOnStartup ?? false,
                AutoCorrectEnabled = _settings?.AutoCorrectEnabled ?? false,
                LearningEnabled = _settings?.LearningEnabled ?? false
            };
        }

        /// <summary>
        /// Public entry for a user-initiated check, so it skips the 24-hour cooldown and always
        /// reports an outcome.
        /// </summary>
        public async Task TriggerManualUpdateCheckAsync()
        {
            await CheckForUpdatesAsync(userInitiated: true).ConfigureAwait(false);
        }

        /// <summary>
        /// A null service produces a balloon and false. Otherwise the prepared flag is cleared
        /// whether or not the service applied anything, and the menu is refreshed. A false result
        /// also posts a "no prepared update" balloon.
        /// </summary>
        public async Task<bool> TryApplyPreparedUpdateAsync()
        {
            if (_updateService is null)
            {
                ShowTrayMessage("Update service is not initialized.");
                return false;
            }

            var applied = await _updateService.ApplyPreparedUpdateAndRestartAsync().ConfigureAwait(false);
            if (!applied)
            {
                lock (_diagLock)
                {
                    _lastUpdatePrepared = false;
                }

                RunOnUi(UpdateContextMenuState);
                RunOnUi(() => ShowTrayMessage("No prepared update was found."));
            }
            else
            {
                lock (_diagLock)
                {
                    _lastUpdatePrepared = false;
                }
                RunOnUi(UpdateContextMenuState);
            }

            return applied;
        }

        /// <summary>
        /// Builds one PASS/WARN/FAIL line per probe from a diagnostics snapshot, plus a real write
        /// test, and joins them with newlines.
        /// </summary>
        public string RunHealthCheck()
        {
            var diag = GetRuntimeDiagnostics();
            var lines = new List<string>();
            lines.Add(diag.HookInstalled ? "PASS: Keyboard hook is installed." : "FAIL: Keyboard hook is not installed.");
            // Example: 199 pending keys passes and 200 warns.
            if (diag.KeyboardQueuePending < 200)
                lines.Add("PASS: Keyboard queue depth is healthy.");
            else
                lines.Add($"WARN: Keyboard queue depth is high ({diag.KeyboardQueuePending}).");

            if (!string.IsNullOrWhiteSpace(diag.KeyboardQueueLastError))
                lines.Add("WARN: Keyboard pipeline reported an error.");
            else
                lines.Add("PASS: Keyboard pipeline has no recorded queue errors.");

            if (diag.UpdateConfigured)
                lines.Add("PASS: Update feed is configured.");
            else
                lines.Add("WARN: Update feed is not configured.");

            try
            {
                // Proves writability by creating the directory if needed, then writing and
                // deleting a probe file. Any exception along the way is reported as FAIL.
                var dataDir = AppPaths.GetAppDataDirectory();
                Directory.CreateDirectory(dataDir);
                var probeFile = Path.Combine(dataDir, "healthcheck.tmp");
                File.WriteAllText(probeFile, DateTime.UtcNow.ToString("O"));
                File.Delete(probeFile);
                lines.Add("PASS: App data directory is writable.");
            }
            catch
            {
                lines.Add("FAIL: App data directory is not writable.");
            }

            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>
        /// Flips and saves the Unicode/Legacy flag. UpdateModeText then changes the menu item's
        /// Checked, which raises that item's CheckedChanged handler, saves the same value again and
        /// refreshes the toolbar a second time.
        /// </summary>
        public void ToggleUnicodeMode()
        {
            _settings.UseUnicodeMode = !_settings.UseUnicodeMode;
            _settings.Save();
            var mode = _settings.UseUnicodeMode ? "Unicode" : "Legacy";
            // Skip balloon during app exit — flashes UI before disposal
            if (_trayIcon is not null && !_isExiting)
            {
                _trayIcon.BalloonTipText = $"Switched to {mode} mode";
                _trayIcon.ShowBalloonTip(1500);
            }
            _floatingToolbar?.UpdateState();
            UpdateModeText();
        }

        /// <summary>
        /// Rebuilds the update service so settings just saved take effect on the next check. Menu
        /// refreshes are posted to the UI thread, and any failure is logged instead of reaching the
        /// settings window.
        /// </summary>
        public void RefreshServicesAfterSettingsChange()
        {
            try
            {
                _updateService = UpdateServiceFactory.Create(GetCurrentVersionText(), _settings!);
                RunOnUi(UpdateContextMenuState);
                // The tray's check items show the settings just saved by the Settings window.
                RunOnUi(() =>
                {
                    UpdateModeText();
                    // Re-reads the registry so the startup check mark matches what the settings
                    // window wrote.
                    if (_trayIcon.ContextMenuStrip?.Items["mnuStartup"] is ToolStripMenuItem startupItem) startupItem.Checked = IsInStartup();
                });
            }
            catch (Exception ex)
            {
                AppLogger.Error("settings-refresh", ex);
            }
        }

        /// <summary>
        /// Saves the theme before applying it, so the constructor picks up the same theme on the
        /// next start.
        /// </summary>
        public void UpdateToolbarTheme(string theme)
        {
            _settings!.ToolbarTheme = theme;
            _settings.Save();
            ThemeManager.SetTheme(theme);
            _floatingToolbar?.UpdateState();
        }

        /// <summary>
        /// Does nothing once exiting, so no balloon flashes during shutdown. Errors from the tray
        /// icon are logged, not thrown.
        /// </summary>
        private void ShowTrayMessage(string message)
        {
            try
            {
                if (_trayIcon is null || _isExiting) return;
                _trayIcon.BalloonTipTitle = "SinKey";
                _trayIcon.BalloonTipText = message;
                _trayIcon.BalloonTipIcon = ToolTipIcon.Info;
                _trayIcon.ShowBalloonTip(2500);
            }
            catch (Exception ex)
            {
                AppLogger.Error("tray-message", ex);
            }
        }

        /// <summary>
        /// Runs the action inline when the current context is the captured one. Otherwise it is
        /// posted without waiting, so the caller continues before it runs. The comparison is by
        /// reference, so a different context instance on the UI thread also takes the posted path.
        /// Exceptions in a posted action are logged rather than left to reach the message loop.
        /// </summary>
        private void RunOnUi(Action action)
        {
            if (action is null) return;
            if (SynchronizationContext.Current == _uiContext)
            {
                action();
                return;
            }

            _uiContext.Post(_ =>
            {
                try { action(); }
                catch (Exception ex) { AppLogger.Error("run-on-ui", ex); }
            }, null);
        }

        /// <summary>
        /// Pushes the three saved toggles into their menu check marks. A missing item is skipped.
        /// </summary>
        private void UpdateModeText()
        {
            var unicodeItem = _trayIcon.ContextMenuStrip?.Items["mnuUnicode"] as ToolStripMenuItem;
            if (unicodeItem is not null)
            {
                unicodeItem.Checked = _settings.UseUnicodeMode;
            }

            var suggestionsItem = _trayIcon.ContextMenuStrip?.Items["mnuSuggestions"] as ToolStripMenuItem;
            if (suggestionsItem is not null)
            {
                suggestionsItem.Checked = _settings.ShowSuggestions;
            }

            var autoSpaceItem = _trayIcon.ContextMenuStrip?.Items["mnuAutoSpace"] as ToolStripMenuItem;
            if (autoSpaceItem is not null)
            {
                autoSpaceItem.Checked = _settings.AutoSpaceAfterConversion;
            }
        }

        /// <summary>
        /// Account and Logout are visible only with an activated licence, and Login only without
        /// one. Logout is enabled only when the licence can be logged out. The apply item is
        /// enabled only while an update is prepared. The check item's label is updated only inside
        /// that block, so it is left as it is when the apply item is missing. Any exception is
        /// logged.
        /// </summary>
        private void UpdateContextMenuState()
        {
            try
            {
                var accountItem = _trayIcon.ContextMenuStrip?.Items["mnuAccount"] as ToolStripMenuItem;
                var loginItem = _trayIcon.ContextMenuStrip?.Items["mnuLogin"] as ToolStripMenuItem;
                var logoutItem = _trayIcon.ContextMenuStrip?.Items["mnuLogout"] as ToolStripMenuItem;
                var trialStatusItem = _trayIcon.ContextMenuStrip?.Items["mnuTrialStatus"] as ToolStripMenuItem;
                var applyUpdateItem = _trayIcon.ContextMenuStrip?.Items["mnuApplyUpdate"] as ToolStripMenuItem;
                var checkUpdatesItem = _trayIcon.ContextMenuStrip?.Items["mnuCheckUpdates"] as ToolStripMenuItem;

                var isLicensed = LicenseManager.Status == LicenseStatus.Activated;
                if (accountItem is not null)
                {
                    var email = LicenseManager.CurrentLicense?.CustomerEmail;
                    var plan = LicenseManager.CurrentLicense?.PlanName;
                    var hasEmail = !string.IsNullOrWhiteSpace(email);
                    accountItem.Text = hasEmail
                        ? $"Account: {email}{(string.IsNullOrWhiteSpace(plan) ? string.Empty : $" ({plan})")}"
                        : "Account: Not signed in";
                    accountItem.Visible = isLicensed;
                }

                if (loginItem is not null)
                {
                    loginItem.Visible = !isLicensed;
                }

                if (logoutItem is not null)
                {
                    logoutItem.Enabled = LicenseManager.CanLogoutCurrentLicense;
                    logoutItem.Text = LicenseManager.CanLogoutCurrentLicense ? "Logout" : "Logout (Unavailable)";
                    logoutItem.Visible = isLicensed;
                }

                if (trialStatusItem is not null)
                {
                    trialStatusItem.Text = GetTrialStatusText();
                }

                if (applyUpdateItem is not null)
                {
                    bool prepared;
                    lock (_diagLock)
                    {
                        prepared = _lastUpdatePrepared;
                    }

                    applyUpdateItem.Enabled = prepared;
                    applyUpdateItem.Text = prepared ? "Restart to Apply Update" : "Restart to Apply Update (Not Ready)";

                    if (checkUpdatesItem is not null)
                    {
                        checkUpdatesItem.Text = prepared ? "Check for Updates (Update Ready)" : "Check for Updates";
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogger.Error("context-menu-state", ex);
            }
        }

        /// <summary>
        /// The suggestion handler is unsubscribed before the popup is disposed, and the hook is
        /// stopped before the UI it feeds. The tray icon is hidden before disposal so it leaves the
        /// notification area. The entitlement timer is stopped and unhooked before disposal so no
        /// tick reaches a disposed controller.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_suggestionPopup is not null && _suggestionClickedHandler is not null)
                {
                    _suggestionPopup.SuggestionClicked -= _suggestionClickedHandler;
                }
                _hookManager?.Stop();
                _suggestionPopup?.Dispose();
                if (_trayIcon is not null)
                {
                    _trayIcon.Visible = false;
                    _trayIcon.Dispose();
                }
                _currentTrayIcon?.Dispose();
                _floatingToolbar?.Dispose();
                _periodicUpdateTimer?.Dispose();
                if (_entitlementTimer is not null)
                {
                    _entitlementTimer.Stop();
                    _entitlementTimer.Tick -= EntitlementTimer_Tick;
                    _entitlementTimer.Dispose();
                    _entitlementTimer = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
