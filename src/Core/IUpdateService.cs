/*
 * Contract for checking for updates, optionally as a check only, and for applying a prepared
 * update and then restarting.
 */
using System.Threading;
using System.Threading.Tasks;

namespace SinKey.Core;

public interface IUpdateService
{
    Task<UpdateCheckResult> CheckForUpdatesAsync(CancellationToken cancellationToken, AppSettings? settings = null, bool checkOnly = false);
    Task<bool> ApplyPreparedUpdateAndRestartAsync();
}
