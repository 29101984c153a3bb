/*
 * Shows a borderless, draggable activation window that hosts a WebView2 page and connects it to
 * trial and license activation. On load, the code starts WebView2 and registers a bridge object.
 * It reads splash/index.html, patches in a script, writes the result to a temporary file and
 * navigates to it through a virtual host; if anything fails, an inline error page is shown
 * instead. Page calls reach CallMethod through SplashBridge; the work is posted to the UI thread
 * and its outcome is queued as JSON. The page's 200 ms poll reads that queue one item at a time.
 * Dispose stops the poll and deletes the temporary file.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using SinKey.Core;
using System.Collections.Generic;
using System.Text.Json;
using LicenseManager = SinKey.Core.LicenseManager;

namespace SinKey.Forms
{
    /// <summary>
    /// Activation/Splash form rendered with WebView2.
    /// Loads the actual splash/index.html with full CSS.
    /// </summary>
    public class WebViewSplashForm : Form
    {
        /// <summary>
        /// Sending this non-client message with the caption hit-test code lets a left-button drag
        /// anywhere move the window as if its title bar were grabbed.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HTCAPTION = 0x2;

        /// <summary>
        /// Ratio of the horizontal DPI to 96, measured once in the constructor; ApplyRoundedEdges
        /// uses it to scale the corner radius.
        /// </summary>
        private readonly float _dpiScale;
        private WebView2 _webView;
        private readonly bool _trialExpired;

        /// <summary>
        /// Set to true only after a trial or license activation succeeds, just before the form
        /// closes with DialogResult.OK.
        /// </summary>
        public bool Activated { get; private set; } = false;

        private static Size GetResponsiveClientSize()
        {
            try
            {
                var screen = Screen.PrimaryScreen;
                if (screen == null) return new Size(620, 800);

                // Example: a 1920x1040 work area gives 672 (35% of 1920) by 832 (80% of 1040),
                // both inside their limits; a 1280x680 area gives 448 and 544, which are raised to
                // 460 and 640.
                int workWidth = screen.WorkingArea.Width;
                int workHeight = screen.WorkingArea.Height;

                // Width: 35% of screen, clamped between 460 and 750
                int width = Math.Min(750, Math.Max(460, (int)(workWidth * 0.35)));
                // Height: 80% of screen, clamped between 640 and 1100
                int height = Math.Min(1100, Math.Max(640, (int)(workHeight * 0.8)));

                return new Size(width, height);
            }
            catch
            {
                // Any failure while reading the screen falls back to the same fixed size used when
                // there is no primary screen.
                return new Size(620, 800);
            }
        }

        private void CenterFormToScreen()
        {
            try
            {
                // Uses the screen the form is on, not the primary one. Example: a 1920-wide area
                // at X 0 with a 672-wide form gives x = 624.
                var area = Screen.FromControl(this).WorkingArea;
                int x = area.X + (area.Width - Width) / 2;
                int y = area.Y + (area.Height - Height) / 2;
                Location = new Point(x, y);
            }
            catch { }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                // Clears a set of style and extended-style bits from the base parameters before
                // the handle is created; AND-NOT leaves every other bit the base sets unchanged.
                var cp = base.CreateParams;
                cp.Style &= ~0x00C00000;
                cp.Style &= ~0x00800000;
                cp.Style &= ~0x00040000;
                cp.Style &= ~0x00020000;
                cp.Style &= ~0x00010000;
                cp.Style &= ~0x01000000;
                cp.ExStyle &= ~0x0200;
                cp.ExStyle &= ~0x0100;
                cp.ExStyle &= ~0x00000008;
                return cp;
            }
        }

        /// <summary>
        /// FIFO queue of serialized results waiting for the page's poll; it is locked on every add
        /// and remove because the bridge reads it while activation code writes it.
        /// </summary>
        private readonly List<string> _pendingResults = new List<string>();

        public WebViewSplashForm(bool trialExpired = false)
        {
            _trialExpired = trialExpired;
            using (var g = CreateGraphics())
            {
                _dpiScale = g.DpiX / 96f;
            }

            Text = "SinKey - Activate";
            // The DPI is read before any layout is set because CreateGraphics forces the window
            // handle to be created first.
            ClientSize = GetResponsiveClientSize();
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = true;
            ShowIcon = true;
            Padding = new Padding(0);
            BackColor = Color.FromArgb(26, 27, 29);
            Icon = TryLoadAppIcon();

            _webView = new WebView2
            {
                Dock = DockStyle.Fill,
                BackColor = Color.FromArgb(26, 27, 29),
                Margin = new Padding(0),
                DefaultBackgroundColor = Color.FromArgb(26, 27, 29)
            };

            Controls.Add(_webView);

            // Load runs its handlers in order: the async one returns at its first await, so
            // ApplyRoundedEdges runs before the page has finished loading.
            Load += async (s, e) => { await OnLoadAsync(); };
            Load += (s, e) => ApplyRoundedEdges();
            // Re-centers once the form is visible, using the actual screen and final size; the
            // CenterScreen start position alone may not match.
            Shown += (s, e) => CenterFormToScreen();

            MouseDown += (s, e) =>
            {
                if (e.Button != MouseButtons.Left) return;
                NativeMethods.ReleaseCapture();
                NativeMethods.SendMessage(Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
            };
            // The WebView fills the whole form, so it gets the same drag handler as the form
            // itself.
            _webView.MouseDown += (s, e) =>
            {
                if (e.Button != MouseButtons.Left) return;
                NativeMethods.ReleaseCapture();
                NativeMethods.SendMessage(Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
            };
        }

        private async Task OnLoadAsync()
        {
            try
            {
                await EnsureWebView2Async();
                LoadSplashHtml();
            }
            catch (Exception ex)
            {
                // Any failure in setup or page loading, such as a missing index.html, is shown as
                // an error page instead of being thrown.
                LoadFallbackHtml(ex.Message);
            }
        }

        private async Task EnsureWebView2Async()
        {
            await _webView.EnsureCoreWebView2Async(null, null);
            _webView.CoreWebView2.Settings.AreDevToolsEnabled = false;
            _webView.CoreWebView2.Settings.IsScriptEnabled = true;
            _webView.CoreWebView2.Settings.AreDefaultScriptDialogsEnabled = true;
            _webView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
            _webView.CoreWebView2.Settings.IsZoomControlEnabled = false;
            _webView.CoreWebView2.Settings.IsStatusBarEnabled = false;
            // Registers the object that the injected script reaches as
            // chrome.webview.hostObjects.sync.bridge; its calls are synchronous, so the page waits
            // for each return value.
            _webView.CoreWebView2.AddHostObjectToScript("bridge", new SplashBridge(this));
        }

        private void LoadSplashHtml()
        {
            string splashDir = ResolveSplashDir();
            if (splashDir != null && System.IO.Directory.Exists(splashDir))
            {
                // index.html must exist in the resolved folder; if it doesn't, the read throws and
                // OnLoadAsync shows the fallback page.
                string html = System.IO.File.ReadAllText(System.IO.Path.Combine(splashDir, "index.html"));

                // Inject the bridge-backed electronAPI before </head>
                string injection = @"
<script>
  (function() {
    function getBridge() {
      try {
        return window.chrome.webview.hostObjects.sync.bridge;
      } catch(e) { return null; }
    }
    function callCSharp(method, arg) {
      var b = getBridge();
      if (!b) { return; }
      return JSON.parse(b.CallMethod(method, arg || ''));
    }
    window.electronAPI = {
      closeWindow: function() { callCSharp('close'); },
      openExternal: function(url) { callCSharp('openExternal', url); },
      startTrial: function() { callCSharp('startTrial'); },
      activateLicense: function(key) { callCSharp('activateLicense', key); },
      onActivationResult: function(cb) { window.__activationCb = cb; },
      onValidationStatus: function(cb) { window.__validationCb = cb; }
    };
    // Poll for pending results from C#
    var _pollId = setInterval(function() {
      var b = getBridge();
      if (!b) return;
      var r = b.GetPendingResult();
      if (r) {
        var d = JSON.parse(r);
        if (d.type === 'activation-result' && window.__activationCb) window.__activationCb(d);
        if (d.type === 'validation-status' && window.__validationCb) window.__validationCb(d);
      }
    }, 200);
    window.__stopPoll = function() { clearInterval(_pollId); };
  })();
</script>
</head>";

                // Replace changes every match, and if the page has no "</head>" the bridge script
                // is not added at all, so the buttons and result callbacks do nothing.
                html = html.Replace("</head>", injection);

                // Strip ALL white borders/rings from the original splash.html
                html = html.Replace(
                    "margin: 0;",
                    "margin: 0; padding: 0; border: none; outline: none;");
                // These replacements and the isExpired one below only take effect when the page
                // contains that exact text; otherwise the page is left as it was.
                html = html.Replace(
                    "src=\"AppIcon_128x128.png\"",
                    "src=\"AppIcon_128x128.png\" draggable=\"false\" oncontextmenu=\"return false\"");
                // Inject trial expired status
                html = html.Replace("const isExpired = false",
                                     "const isExpired = " + (_trialExpired ? "true" : "false"));

                string splashHtmlPath = System.IO.Path.Combine(splashDir, "_splash_webview.html");
                // Saved next to index.html so that relative paths such as the icon image still
                // resolve once the folder is served.
                System.IO.File.WriteAllText(splashHtmlPath, html);

                // Maps the splash folder to the host name splash.local so the page is loaded over
                // https from local files.
                _webView.CoreWebView2.SetVirtualHostNameToFolderMapping(
                    "splash.local", splashDir,
                    Microsoft.Web.WebView2.Core.CoreWebView2HostResourceAccessKind.Allow);

                _webView.CoreWebView2.Navigate("https://splash.local/_splash_webview.html");
            }
            else
            {
                _webView.NavigateToString("<html><body style='background:#121315;color:white;display:flex;align-items:center;justify-content:center;height:100vh;font-family:sans-serif'><div style='text-align:center'><h2>SinKey</h2><p>Loading activation...</p></div></body></html>");
            }
        }

        public string CallMethod(string method, string arg)
        {
            try
            {
                switch (method)
                {
                    // Every case returns "{}" at once because the injected script parses the
                    // return value as JSON. The real work is posted with BeginInvoke, and its
                    // outcome reaches the page only through the result queue.
                    case "close": BeginInvoke(new Action(() => Close())); return "{}";
                    case "openExternal":
                        if (!string.IsNullOrEmpty(arg))
                            BeginInvoke(new Action(() => { try { Process.Start(new ProcessStartInfo { FileName = arg, UseShellExecute = true }); } catch { } }));
                        return "{}";
                    case "startTrial":
                        BeginInvoke(new Action(async () =>
                        {
                            // The page learns about progress only by polling, so the status is
                            // queued first; the 100 ms delay then lets the message loop run before
                            // the trial calls that follow.
                            EnqueueResult(new { type = "validation-status", status = "validating", message = "Starting 7-day free trial..." });
                            await Task.Delay(100);
                            try
                            {
                                TrialManager.Initialize();
                                if (TrialManager.StartTrial(out var msg))
                                {
                                    // If no current trial is available after starting, the end
                                    // date part of the message is left empty.
                                    var endStr = TrialManager.CurrentTrial?.EndUtc.ToLocalTime().ToString("yyyy-MM-dd HH:mm") ?? "";
                                    var resultMessage = $"✓ Trial started! Your 7-day trial ends on: {endStr}";
                                    EnqueueResult(new { type = "activation-result", success = true, message = resultMessage });
                                    // Waits 3 seconds so the polled success message can be seen;
                                    // Activated and DialogResult are set before closing so the
                                    // caller reads OK.
                                    await Task.Delay(3000);
                                    Activated = true;
                                    DialogResult = DialogResult.OK;
                                    BeginInvoke(new Action(Close));
                                }
                                else
                                {
                                    EnqueueResult(new { type = "activation-result", success = false, message = msg });
                                }
                            }
                            catch (Exception ex)
                            {
                                EnqueueResult(new { type = "activation-result", success = false, message = $"Trial failed: {ex.Message}" });
                            }
                        }));
                        return "{}";
                    case "activateLicense":
                        // A null argument becomes empty; blank or whitespace keys are rejected
                        // inside the posted action with a queued failure, before LicenseManager is
                        // used.
                        string key = arg ?? "";
                        BeginInvoke(new Action(async () =>
                        {
                            if (string.IsNullOrWhiteSpace(key))
                            {
                                EnqueueResult(new { type = "activation-result", success = false, message = "Please enter a license key." });
                                return;
                            }
                            EnqueueResult(new { type = "validation-status", status = "validating", message = "Validating license key..." });
                            await Task.Delay(100);
                            try
                            {
                                LicenseManager.Initialize();
                                var result = LicenseManager.ActivateLicense(key, string.Empty);
                                if (result.Success)
                                {
                                    EnqueueResult(new { type = "activation-result", success = true, message = result.Message });
                                    // A successful license closes after 1.5 seconds, sooner than
                                    // the 3 seconds used for a trial.
                                    await Task.Delay(1500);
                                    Activated = true;
                                    DialogResult = DialogResult.OK;
                                    BeginInvoke(new Action(Close));
                                }
                                else
                                {
                                    EnqueueResult(new { type = "activation-result", success = false, message = result.Message });
                                }
                            }
                            catch (Exception ex)
                            {
                                EnqueueResult(new { type = "activation-result", success = false, message = $"Activation failed: {ex.Message}" });
                            }
                        }));
                        return "{}";
                    // Unknown method names are ignored and also return "{}", and so does any
                    // exception in the dispatch.
                    default: return "{}";
                }
            }
            catch { return "{}"; }
        }

        private void EnqueueResult(object data)
        {
            try
            {
                // Anonymous objects serialize to the type, status, success and message properties
                // that the page's poll checks. A serialization failure drops that result without
                // any notice.
                var json = JsonSerializer.Serialize(data);
                lock (_pendingResults) { _pendingResults.Add(json); }
            }
            catch { }
        }

        private void ApplyRoundedEdges()
        {
            try
            {
                // Example: at 144 DPI the scale is 1.5, giving a radius of 42; below 96 DPI the
                // radius is never allowed under 8.
                int radius = Math.Max(8, (int)(28 * _dpiScale));
                using var path = new System.Drawing.Drawing2D.GraphicsPath();
                // Four arcs, one per corner from the top-left going clockwise, joined into one
                // closed shape; the region clips the window to that shape using the size it has at
                // Load.
                path.AddArc(0, 0, radius, radius, 180, 90);
                path.AddArc(Width - radius, 0, radius, radius, 270, 90);
                path.AddArc(Width - radius, Height - radius, radius, radius, 0, 90);
                path.AddArc(0, Height - radius, radius, radius, 90, 90);
                path.CloseFigure();
                Region = new System.Drawing.Region(path);
            }
            catch { }
        }

        public string? GetPendingResult()
        {
            lock (_pendingResults)
            {
                // Returns the oldest item and removes it, so each result is delivered once and in
                // order. At one item per 200 ms poll, a burst of results takes several ticks to
                // drain.
                if (_pendingResults.Count > 0)
                {
                    var result = _pendingResults[0];
                    _pendingResults.RemoveAt(0);
                    return result;
                }
            }
            return null;
        }

        private void LoadFallbackHtml(string error = "")
        {
            string msg = "<h2>SinKey Activation</h2><p>Loading...</p>";
            // A non-empty error replaces the loading text, and the exception message is placed
            // into the HTML as it is.
            if (!string.IsNullOrEmpty(error)) msg = "<h2>SinKey</h2><p style='color:#f87171'>Error: " + error + "</p>";
            try { _webView.NavigateToString("<html><body style='background:#121315;color:white;display:flex;align-items:center;justify-content:center;height:100vh;margin:0;font-family:sans-serif;text-align:center'><div>" + msg + "</div></body></html>"); } catch { }
        }

        private static string ResolveSplashDir()
        {
            // Checks three places in order: splash beside the running binaries, then three folders
            // up, then splash four folders up. It returns null when none exist.
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string dir = System.IO.Path.Combine(baseDir, "splash");
            if (System.IO.Directory.Exists(dir)) return dir;

            string projectDir = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, "..", "..", ".."));
            string projDir = System.IO.Path.Combine(projectDir, "splash");
            if (System.IO.Directory.Exists(projDir)) return projDir;

            string solDir = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, "..", "..", "..", "..", "splash"));
            if (System.IO.Directory.Exists(solDir)) return solDir;

            return null;
        }

        private Icon? TryLoadAppIcon()
        {
            try
            {
                string icoPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "AppIcon.ico");
                if (System.IO.File.Exists(icoPath))
                {
                    using var fs = System.IO.File.OpenRead(icoPath);
                    using var ico = new Icon(fs, new Size(32, 32));
                    // Clone returns an icon that stays usable after the using blocks dispose the
                    // loaded icon and the stream.
                    return (Icon)ico.Clone();
                }
            }
            catch { }
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _webView != null)
            {
                // Stops the page's polling interval before the control goes away; failures here
                // are ignored.
                try { _webView.CoreWebView2?.ExecuteScriptAsync("window.__stopPoll && window.__stopPoll()"); } catch { }
                _webView.Dispose();
            }
            try
            {
                // Finds the folder again with the same search as at load, so the temporary page
                // written there is found and deleted; this runs on every Dispose call.
                string? dir = ResolveSplashDir();
                if (dir != null)
                {
                    string tempHtml = System.IO.Path.Combine(dir, "_splash_webview.html");
                    if (System.IO.File.Exists(tempHtml)) System.IO.File.Delete(tempHtml);
                }
            }
            catch { }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Made COM-visible so WebView2 can expose it to script as a host object; it only forwards
    /// calls to the form.
    /// </summary>
    [ComVisible(true)]
    public class SplashBridge
    {
        private readonly WebViewSplashForm _form;
        public SplashBridge(WebViewSplashForm form) { _form = form; }
        public string CallMethod(string method, string arg) { return _form.CallMethod(method, arg); }
        public string? GetPendingResult() { return _form.GetPendingResult(); }
    }
}
