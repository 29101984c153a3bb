using System.Threading;
using System.Threading.Tasks;

namespace SinKey.Core;

/// <summary>
/// Builds the update service from the settings: Velopack on the settings' feed (a URL or a folder)
/// and channel, or, with no feed named, one that answers "Update feed is not configured."
/// </summary>
public static class UpdateServiceFactory
{
    public static IUpdateService Create(string currentVersion, AppSettings settings) =>
        string.IsNullOrWhiteSpace(settings.UpdateFeedUrl)
            ? new NotConfiguredUpdateService(currentVersion)
            : new VelopackUpdateService(currentVersion, settings.UpdateFeedUrl!.Trim(), settings.UpdateChannel);

    private sealed class NotConfiguredUpdateService(string currentVersion) : IUpdateService
    {
        public Task<UpdateCheckResult> CheckForUpdatesAsync(CancellationToken cancellationToken, AppSettings? settings = null, bool checkOnly = false) =>
            Task.FromResult(new UpdateCheckResult { IsConfigured = false, CurrentVersion = currentVersion, Message = "Update feed is not configured." });

        public Task<bool> ApplyPreparedUpdateAndRestartAsync() => Task.FromResult(false);
    }
}
