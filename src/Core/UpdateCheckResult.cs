/*
 * Plain data record of one update check's outcome: four status flags, a message, the current
 * version, and optional details of the latest release, with no behaviour of its own.
 */
namespace SinKey.Core;

/// <summary>
/// What one update check found.
/// </summary>
public class UpdateCheckResult
{
    public bool IsConfigured { get; set; }
    public bool IsUpdateAvailable { get; set; }
    public bool IsSkipped { get; set; }
    public bool IsPreparedToApply { get; set; }
    public string Message { get; set; } = string.Empty;
    public string CurrentVersion { get; set; } = string.Empty;
    /// <summary>
    /// Null when the check found no release details; Message and CurrentVersion default to empty
    /// strings rather than null.
    /// </summary>
    public string? LatestVersion { get; set; }
    public string? ReleaseNotesUrl { get; set; }
    public string? ReleaseNotesBody { get; set; }
    public DateTime? ReleaseDateUtc { get; set; }
}
