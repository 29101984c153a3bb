using System.Threading;
using System.Threading.Tasks;
using Velopack;
using Velopack.Locators;

namespace SinKey.Core;

/// <summary>
/// Checks, downloads and applies updates with Velopack from a feed (a URL or a local folder
/// holding releases.&lt;channel&gt;.json and the packages). Velopack works only in the installed
/// program (Update.exe beside current/); a plain start gets a message saying so. Errors become
/// the result's Message. The locator is Velopack's own unless a test supplies one.
/// </summary>
public sealed class VelopackUpdateService(string currentVersion, string feed, string channel, IVelopackLocator? locator = null) : IUpdateService
{
    internal const string NotInstalledMessage = "Updates work only in the installed SinKey; this copy was started outside an installation.";

    private UpdateManager? _manager;

    public async Task<UpdateCheckResult> CheckForUpdatesAsync(CancellationToken cancellationToken, AppSettings? settings = null, bool checkOnly = false)
    {
        var result = new UpdateCheckResult { IsConfigured = true, CurrentVersion = currentVersion };
        try
        {
            var manager = GetManager();
            if (manager is null)
            {
                result.Message = NotInstalledMessage;
                return result;
            }

            var info = await manager.CheckForUpdatesAsync().ConfigureAwait(false);
            if (info is null)
            {
                result.Message = $"SinKey v{currentVersion} is up to date.";
                return result;
            }

            var target = info.TargetFullRelease;
            result.LatestVersion = target.Version.ToString();
            result.ReleaseNotesBody = target.NotesMarkdown;
            result.IsSkipped = settings?.IsVersionSkipped(result.LatestVersion) == true;
            result.IsUpdateAvailable = !result.IsSkipped;
            result.Message = result.IsSkipped
                ? $"Update v{result.LatestVersion} was skipped."
                : $"Update v{result.LatestVersion} is available.";

            if (!checkOnly)
            {
                await manager.DownloadUpdatesAsync(info, null, cancellationToken).ConfigureAwait(false);
                result.IsPreparedToApply = true;
                result.Message = $"Update v{result.LatestVersion} is downloaded and ready to apply.";
            }
        }
        catch (Exception ex)
        {
            AppLogger.Error("velopack-check", ex);
            result.Message = "Update check failed: " + ex.Message;
        }
        return result;
    }

    public Task<bool> ApplyPreparedUpdateAndRestartAsync()
    {
        try
        {
            var pending = GetManager()?.UpdatePendingRestart;
            if (pending is null) return Task.FromResult(false);
            // Starts Update.exe to apply the package and exits this process.
            _manager!.ApplyUpdatesAndRestart(pending);
            return Task.FromResult(true);
        }
        catch (Exception ex)
        {
            AppLogger.Error("velopack-apply", ex);
            return Task.FromResult(false);
        }
    }

    private UpdateManager? GetManager()
    {
        _manager ??= new UpdateManager(feed, new UpdateOptions { ExplicitChannel = channel }, locator);
        return _manager.IsInstalled ? _manager : null;
    }
}
