/*
 * Tests the update path end to end against a throwaway folder feed under the temp directory, which
 * the constructor creates and Dispose deletes. PublishNewerVersion writes a 1.1.0 package plus a
 * releases.stable.json whose hashes and size are computed from that package's bytes. Installed
 * supplies a locator that makes the service act as an installed 1.0.0 whose Update.exe is a shell
 * script recording its arguments. The tests check each case, found, downloaded, applied, skipped,
 * failing or unconfigured, through the result returned by CheckForUpdatesAsync.
 */
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Windows.Forms;
using SinKey.Core;
using SinKey.Forms;
using Velopack;
using Velopack.Locators;
using Xunit;

namespace SinKey.Tests;

public class UpdateTests : IDisposable
{
    /// <summary>
    /// A fresh GUID per test instance keeps parallel or leftover runs from sharing feed, packages
    /// or call-log files.
    /// </summary>
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "sinkey-update-" + Guid.NewGuid().ToString("N"));
    private string Feed => Path.Combine(_dir, "feed");
    private string Packages => Path.Combine(_dir, "packages");
    private string Calls => Path.Combine(_dir, "update-calls.txt");

    public UpdateTests()
    {
        Directory.CreateDirectory(Feed);
        Directory.CreateDirectory(Packages);
    }

    public void Dispose() => Directory.Delete(_dir, true);

    // An installed SinKey 1.0.0 whose Update.exe writes down its arguments.
    private TestVelopackLocator Installed()
    {
        var updateExe = Path.Combine(_dir, "Update.exe");
        // The fake Update.exe is a shell script that writes its arguments to the Calls file, so
        // the test can read what the service asked the updater to do.
        File.WriteAllText(updateExe, "#!/bin/sh\necho \"$@\" > '" + Calls + "'\n");
        // The script must be executable before the service can launch it; WaitForExit ensures
        // chmod has finished first.
        Process.Start("chmod", "+x " + updateExe)!.WaitForExit();
        // The locator is given the Packages folder, the fake Update.exe and the "stable" channel,
        // so downloads land where the test looks for them.
        return new TestVelopackLocator("SinKey", "1.0.0", Packages, _dir, _dir, updateExe, "stable", null!, null, null);
    }

    // A feed folder holding SinKey 1.1.0 with notes, as the release tooling lays it out.
    private void PublishNewerVersion()
    {
        var content = Path.Combine(_dir, "pkg");
        Directory.CreateDirectory(content);
        File.WriteAllText(Path.Combine(content, "SinKey.nuspec"),
            "<?xml version=\"1.0\"?><package><metadata><id>SinKey</id><version>1.1.0</version><channel>stable</channel><mainExe>SinKey.exe</mainExe></metadata></package>");
        var nupkg = Path.Combine(Feed, "SinKey-1.1.0-full.nupkg");
        // The nupkg is just a zip of the folder holding the nuspec that carries id, version,
        // channel and main exe.
        ZipFile.CreateFromDirectory(content, nupkg);
        var bytes = File.ReadAllBytes(nupkg);
        // BitConverter gives "AB-CD-…"; dropping the dashes yields the plain uppercase hex written
        // into the feed.
        string Hex(byte[] h) => BitConverter.ToString(h).Replace("-", "");
        // SHA1, SHA256 and Size are taken from the exact package bytes so the downloaded file
        // matches the feed's entry.
        File.WriteAllText(Path.Combine(Feed, "releases.stable.json"),
            "{\"Assets\":[{\"PackageId\":\"SinKey\",\"Version\":\"1.1.0\",\"Type\":\"Full\",\"FileName\":\"SinKey-1.1.0-full.nupkg\"," +
            $"\"SHA1\":\"{Hex(SHA1.Create().ComputeHash(bytes))}\",\"SHA256\":\"{Hex(SHA256.Create().ComputeHash(bytes))}\",\"Size\":{bytes.Length}," +
            "\"NotesMarkdown\":\"Faster suggestions.\"}]}");
    }

    [Fact]
    public async Task NoFeedInTheSettingsIsNotConfigured()
    {
        // Default settings carry no feed URL, so the factory builds a service that reports itself
        // unconfigured.
        var service = UpdateServiceFactory.Create("1.0.0", new AppSettings());
        var result = await service.CheckForUpdatesAsync(CancellationToken.None, new AppSettings(), checkOnly: true);
        Assert.False(result.IsConfigured);
        Assert.Equal("Update feed is not configured.", result.Message);
        // With nothing prepared, applying returns false rather than launching anything.
        Assert.False(await service.ApplyPreparedUpdateAndRestartAsync());
    }

    [Fact]
    public async Task FeedOutsideAnInstallNeedsTheInstalledProgram()
    {
        PublishNewerVersion();
        VelopackApp.Build().Run(); // as Program.Main does before the controller starts
        var settings = new AppSettings { UpdateFeedUrl = Feed };
        // The test process is not an installed app, so even with a valid feed the service reports
        // NotInstalledMessage.
        var service = UpdateServiceFactory.Create("1.0.0", settings);
        var result = await service.CheckForUpdatesAsync(CancellationToken.None, settings, checkOnly: false);
        Assert.True(result.IsConfigured);
        Assert.False(result.IsUpdateAvailable);
        Assert.Equal(VelopackUpdateService.NotInstalledMessage, result.Message);
        Assert.False(await service.ApplyPreparedUpdateAndRestartAsync());
    }

    [Fact]
    public async Task NewerVersionIsFoundDownloadedAndApplied()
    {
        PublishNewerVersion();
        var locator = Installed();
        // Building the service directly with the test locator is what makes it behave as
        // installed.
        var service = new VelopackUpdateService("1.0.0", Feed, "stable", locator);
        var settings = new AppSettings();

        // checkOnly: true finds the version and its notes but does not download, so there is
        // nothing to apply yet.
        var found = await service.CheckForUpdatesAsync(CancellationToken.None, settings, checkOnly: true);
        Assert.True(found.IsUpdateAvailable);
        Assert.False(found.IsPreparedToApply);
        Assert.Equal("1.1.0", found.LatestVersion);
        Assert.Equal("Faster suggestions.", found.ReleaseNotesBody);
        Assert.False(await service.ApplyPreparedUpdateAndRestartAsync());

        // checkOnly: false downloads the package into Packages and marks it ready; the message is
        // printed if it is not.
        var prepared = await service.CheckForUpdatesAsync(CancellationToken.None, settings, checkOnly: false);
        Assert.True(prepared.IsPreparedToApply, prepared.Message);
        var package = Path.Combine(Packages, "SinKey-1.1.0-full.nupkg");
        Assert.True(File.Exists(package));

        Assert.True(await service.ApplyPreparedUpdateAndRestartAsync());
        // The locator records the exit code the service requested when handing off to Update.exe.
        Assert.Equal(0, locator.ExitCode);
        // Update.exe runs in the background; poll up to 50 × 100 ms (5 s) for the call log to
        // appear.
        for (var i = 0; i < 50 && !File.Exists(Calls); i++) await Task.Delay(100);
        Assert.StartsWith("apply --package " + package, File.ReadAllText(Calls));
    }

    [Fact]
    public async Task SkippedVersionIsReportedAsSkipped()
    {
        PublishNewerVersion();
        var settings = new AppSettings();
        // Listing 1.1.0 as skipped makes the check report it as skipped, still giving its version,
        // instead of available.
        settings.AddSkippedVersion("1.1.0");
        var service = new VelopackUpdateService("1.0.0", Feed, "stable", Installed());
        var result = await service.CheckForUpdatesAsync(CancellationToken.None, settings, checkOnly: true);
        Assert.True(result.IsSkipped);
        Assert.False(result.IsUpdateAvailable);
        Assert.Equal("1.1.0", result.LatestVersion);
    }

    [Fact]
    public async Task FailingFeedBecomesAMessage()
    {
        // Malformed JSON makes the check fail; the failure comes back as a message rather than an
        // exception.
        File.WriteAllText(Path.Combine(Feed, "releases.stable.json"), "{ not json");
        var service = new VelopackUpdateService("1.0.0", Feed, "stable", Installed());
        var result = await service.CheckForUpdatesAsync(CancellationToken.None, new AppSettings(), checkOnly: false);
        Assert.True(result.IsConfigured);
        Assert.False(result.IsUpdateAvailable);
        Assert.StartsWith("Update check failed: ", result.Message);
    }

    [Theory]
    [InlineData("Skip this version", WebViewUpdateForm.UpdateAction.Skip)]
    [InlineData(null, WebViewUpdateForm.UpdateAction.Later)]
    public void DialogChoiceIsTheResultAndClosingIsLater(string? button, WebViewUpdateForm.UpdateAction expected)
    {
        UiThread.Run(() =>
        {
            using var form = new WebViewUpdateForm("1.0.0", "1.1.0", null, "Faster suggestions.", null);
            form.Show();
            form.Controls.OfType<CheckBox>().Single().Checked = true;
            if (button is null) form.Close();
            else form.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
            Assert.Equal(expected, form.Result);
            Assert.True(form.DontRemindAgain);
        });
    }
}
