using System.Threading;
using System.Threading.Tasks;

namespace SinKey.Core;

// PLACEHOLDER (issue 6 replaces it)
public static class UpdateServiceFactory
{
    public static IUpdateService Create(string currentVersion, AppSettings settings) => new NotConfiguredUpdateService(currentVersion);

    private sealed class NotConfiguredUpdateService(string currentVersion) : IUpdateService
    {
        public Task<UpdateCheckResult> CheckForUpdatesAsync(CancellationToken cancellationToken, AppSettings? settings = null, bool checkOnly = false) =>
            Task.FromResult(new UpdateCheckResult { IsConfigured = false, CurrentVersion = currentVersion, Message = "Update feed is not configured." });

        public Task<bool> ApplyPreparedUpdateAndRestartAsync() => Task.FromResult(false);
    }
}
