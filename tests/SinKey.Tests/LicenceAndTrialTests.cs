/*
 * Tests for the licence and trial gate, working on the real per-user trial file under
 * LocalApplicationData and the binary TrialState value under HKCU\Software\SinKey. The constructor
 * saves both copies, deletes them and initialises LicenseManager and TrialManager, so every test
 * starts with no trial. Dispose deletes whatever the test left, writes the saved bytes back and
 * initialises TrialManager again. The UI tests run on UiThread and drive WebViewSplashForm through
 * CallMethod. They reach ApplicationController's private entitlement timer and tick handler by
 * reflection.
 */
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using SinKey.Core;
using SinKey.Forms;
using Xunit;

namespace SinKey.Tests;

/// <summary>
/// The licence and trial gate. Each test starts from an empty trial and puts back what was there
/// before (other test classes start the trial once for their own runs).
/// </summary>
public sealed class LicenceAndTrialTests : IDisposable
{
    /// <summary>
    /// The tests delete and rewrite these locations directly to simulate a missing or edited copy,
    /// so they must be the same places TrialManager reads.
    /// </summary>
    private static readonly string TrialFile = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SinKey", "trial.dat");
    private const string RegistryPath = @"Software\SinKey";
    private const string RegistryValue = "TrialState";

    /// <summary>
    /// Null means that copy did not exist before the test, so Dispose leaves it deleted.
    /// </summary>
    private readonly byte[]? _savedFile;
    private readonly byte[]? _savedRegistry;

    public LicenceAndTrialTests()
    {
        _savedFile = File.Exists(TrialFile) ? File.ReadAllBytes(TrialFile) : null;
        _savedRegistry = ReadRegistry();
        // Both copies are deleted before the managers are initialised, so they read an empty
        // state. The first test checks this as TrialStatus.NotStarted.
        DeleteFile();
        DeleteRegistry();
        LicenseManager.Initialize();
        TrialManager.Initialize();
    }

    public void Dispose()
    {
        DeleteFile();
        DeleteRegistry();
        if (_savedFile != null) File.WriteAllBytes(TrialFile, _savedFile);
        if (_savedRegistry != null)
        {
            using var key = Registry.CurrentUser.CreateSubKey(RegistryPath);
            key.SetValue(RegistryValue, _savedRegistry, RegistryValueKind.Binary);
        }
        // TrialManager reads the state again after the restore, so the process-wide manager
        // matches the restored copies for later test classes.
        TrialManager.Initialize();
    }

    [Fact]
    public void FirstStart_SplashStartTrialActivates_AndNextStartPassesTheGate()
    {
        UiThread.Run(() =>
        {
            Assert.Equal(TrialStatus.NotStarted, TrialManager.Status);
            Assert.NotEqual(LicenseStatus.Activated, LicenseManager.Status);

            var results = new List<string>();
            using (var splash = new WebViewSplashForm(trialExpired: false))
            {
                // The page's calls, as its Activate (empty box) and Start trial buttons make them.
                splash.Shown += (s, e) =>
                {
                    // The empty key must fail with "Please enter a license key.", and then
                    // startTrial must succeed. Their JSON results queue up and are drained in
                    // FormClosed until GetPendingResult returns null.
                    splash.CallMethod("activateLicense", "");
                    splash.CallMethod("startTrial", "");
                };
                splash.FormClosed += (s, e) => { string? r; while ((r = splash.GetPendingResult()) != null) results.Add(r); };
                // WebView2 paints through user32, which Mono does not have; the program logs those errors.
                ThreadExceptionEventHandler ignorePaintErrors = (s, e) => { };
                Application.ThreadException += ignorePaintErrors;
                // The empty ThreadException handler is attached only while the dialog runs, and
                // finally removes it, so later UI-thread exceptions are not silenced.
                try { splash.ShowDialog(); }
                finally { Application.ThreadException -= ignorePaintErrors; }
                Assert.True(splash.Activated);
            }

            Assert.Contains(results, r => r.Contains("Please enter a license key."));
            Assert.Contains(results, r => r.Contains("\"success\":true") && r.Contains("Trial started"));
            // A fresh Initialize reads the stored trial back, which shows that the start was saved
            // and that the next start passes the gate.
            TrialManager.Initialize();
            Assert.Equal(TrialStatus.Active, TrialManager.Status);
        });
    }

    [Theory]
    [InlineData("SINKEY-L000-0ABC-DEFG-HJKM", "")]                  // well formed Lifetime, made-up check part, no email (the splash's call)
    [InlineData("SINKEY-L000-0ABC-DEFG-HJKM", "buyer@example.com")] // with an email (the activation dialog's call)
    public void WrongKey_IsRefused_AndTheGateStaysShut(string key, string email)
    {
        // The key is well formed but its check part is made up. Activation must fail with a
        // non-empty message both with a blank email and with an email, and a fresh Initialize must
        // still not report Activated.
        LicenseActivationResult result = LicenseManager.ActivateLicense(key, email);

        Assert.False(result.Success);
        Assert.False(string.IsNullOrWhiteSpace(result.Message));
        LicenseManager.Initialize();
        Assert.NotEqual(LicenseStatus.Activated, LicenseManager.Status);
    }

    [Fact]
    public void TrialGoneWhileRunning_SuspendsTyping_UntilTheTrayLoginStartsOne_AndMonitorsAgain()
    {
        UiThread.Run(() =>
        {
            Assert.True(TrialManager.StartTrial(out string message), message);
            using var controller = new ApplicationController();
            var type = typeof(ApplicationController);
            // The timer field and the tick method are private. If either is renamed, GetField or
            // GetMethod returns null and the next call throws a NullReferenceException.
            var timer = (System.Windows.Forms.Timer)type.GetField("_entitlementTimer", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(controller)!;
            // Both copies are deleted and then the tick is invoked directly, which simulates the
            // trial vanishing while the program runs without waiting for the timer interval. The
            // controller must then remove the hook and stop the timer.
            DeleteFile();
            DeleteRegistry();

            type.GetMethod("EntitlementTimer_Tick", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(controller, [timer, EventArgs.Empty]);
            Assert.False(controller.GetRuntimeDiagnostics().HookInstalled);
            Assert.False(timer.Enabled);

            // The tray's Login / Activate; the splash page's Start trial button.
            var started = false;
            EventHandler startTrial = (s, e) =>
            {
                var splash = Application.OpenForms.OfType<WebViewSplashForm>().FirstOrDefault(f => f.Visible);
                // The started flag makes the trial start only once, even though the poll keeps
                // firing every 100 ms until the modal login returns.
                if (splash is null || started) return;
                started = true;
                splash.CallMethod("startTrial", "");
            };
            ThreadExceptionEventHandler ignorePaintErrors = (s, e) => { };
            // A timer keeps looking while the splash's modal loop runs, even when no other message
            // comes after it shows.
            using var poll = new System.Windows.Forms.Timer { Interval = 100, Enabled = true };
            poll.Tick += startTrial;
            Application.ThreadException += ignorePaintErrors;
            // ShowLoginScreen blocks in the splash's modal loop. Once it returns with a new trial,
            // both the hook and the entitlement timer must be running again.
            try { controller.ShowLoginScreen(); }
            finally { Application.ThreadException -= ignorePaintErrors; }

            Assert.True(controller.GetRuntimeDiagnostics().HookInstalled);
            Assert.True(timer.Enabled);
        });
    }

    [Theory]
    [InlineData(false, -8, TrialStatus.Expired)]
    [InlineData(true, 0, TrialStatus.DeviceMismatch)]
    public void EndedOrForeignTrial_ReadsSo_AndNoNewTrialStarts(bool otherDevice, int startDays, TrialStatus expected)
    {
        // A trial on this device that began 8 days ago must read Expired, and one saved under
        // another device ID must read DeviceMismatch. In both cases StartTrial must refuse.
        string deviceId = otherDevice ? "another-device" : TrialDeviceIdentity.GetStableDeviceId();
        DateTime start = DateTime.UtcNow.AddDays(startDays);
        // The state is built with its end set to the start plus TrialPeriodDays and its highest
        // observed time equal to the start, at revision 1.
        new SecureTrialStore(TrialFile, deviceId).SaveNew(new SecureTrialState
        {
            FormatVersion = 2,
            TrialId = Guid.NewGuid().ToString("N"),
            DeviceId = deviceId,
            StartUtcTicks = start.Ticks,
            EndUtcTicks = start.AddDays(TrialManager.TrialPeriodDays).Ticks,
            MaxObservedUtcTicks = start.Ticks,
            HasUsedTrial = true,
            Revision = 1,
        });

        TrialManager.Initialize();

        Assert.Equal(expected, TrialManager.Status);
        Assert.False(TrialManager.StartTrial(out _));
    }

    [Theory]
    [InlineData("edited byte")]
    [InlineData("other trial in the file")]
    [InlineData("old format that does not decrypt")]
    public void EditedTrialFile_ReadsTampered(string edit)
    {
        Assert.True(TrialManager.StartTrial(out string message), message);
        byte[] data = File.ReadAllBytes(TrialFile);
        switch (edit)
        {
            case "edited byte":
                // The offset 13 is the length of EndUtcTicks":, so at points to the first digit
                // after it. That digit is swapped between 8 and 9, which changes exactly one byte.
                // If the text were absent, IndexOf would give -1 and byte 12 would change instead.
                int at = Encoding.UTF8.GetString(data).IndexOf("EndUtcTicks\":", StringComparison.Ordinal) + 13;
                data[at] = (byte)(data[at] == (byte)'9' ? '8' : '9');
                break;
            // The first trial's bytes are kept while a second trial starts from a clean state.
            // Writing those bytes back leaves the file and the registry copy belonging to
            // different trials.
            case "other trial in the file":
                DeleteFile();
                DeleteRegistry();
                TrialManager.Initialize();
                Assert.True(TrialManager.StartTrial(out _));
                break;
            default:
                // The file is replaced by Base64 text that is not a trial, and the registry copy
                // is removed, so the only copy left cannot be read.
                data = Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes("not a trial")));
                DeleteRegistry();
                break;
        }
        File.WriteAllBytes(TrialFile, data);

        TrialManager.Initialize();

        Assert.Equal(TrialStatus.Tampered, TrialManager.Status);
        Assert.False(TrialManager.StartTrial(out _));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void OneCopyDeleted_GivesBackTheSameTrial_AndRepairsIt(bool deleteFile)
    {
        Assert.True(TrialManager.StartTrial(out string message), message);
        // The start time shows that the trial rebuilt from the remaining copy is the same trial,
        // not a new one. The later checks show that Initialize rewrote the deleted copy.
        DateTime started = TrialManager.CurrentTrial!.StartUtc;
        if (deleteFile) DeleteFile(); else DeleteRegistry();

        TrialManager.Initialize();

        Assert.Equal(TrialStatus.Active, TrialManager.Status);
        Assert.Equal(started, TrialManager.CurrentTrial!.StartUtc);
        Assert.True(File.Exists(TrialFile));
        Assert.NotNull(ReadRegistry());
    }

    /// <summary>
    /// Returns null when the key or the value is missing, or when the value is not binary.
    /// </summary>
    private static byte[]? ReadRegistry()
    {
        using var key = Registry.CurrentUser.OpenSubKey(RegistryPath);
        return key?.GetValue(RegistryValue) as byte[];
    }

    private static void DeleteRegistry()
    {
        // A missing key gives null and is skipped, and throwOnMissingValue: false makes deleting
        // an absent value do nothing.
        using var key = Registry.CurrentUser.OpenSubKey(RegistryPath, writable: true);
        key?.DeleteValue(RegistryValue, throwOnMissingValue: false);
    }

    private static void DeleteFile()
    {
        if (File.Exists(TrialFile)) File.Delete(TrialFile);
    }
}
