/*
 * Holds the user's preferences as settable properties with defaults, and hands storage to
 * JsonSettingsStore, creating a new store on each Load or Save call. Skipped update versions are
 * kept as a JSON array string. Every read parses SkippedVersionsJson again, and every change
 * writes the whole list back into it.
 */
using System.Text.Json;

namespace SinKey.Core;

/// <summary>
/// User settings, kept as settings.json by JsonSettingsStore (older installs: settings.xml).
/// </summary>
public class AppSettings
{
    public bool UseUnicodeMode { get; set; } = true;
    public bool ShowSuggestions { get; set; } = true;
    public bool AutoSpaceAfterConversion { get; set; }
    public bool AutoCorrectEnabled { get; set; } = true;
    public int AutoCorrectMaxDistance { get; set; } = 2;
    public bool LearningEnabled { get; set; } = true;
    public bool RunOnStartup { get; set; }
    public bool CheckUpdatesOnStartup { get; set; } = true;
    public string ToolbarTheme { get; set; } = "dark";
    public string UpdateChannel { get; set; } = "stable";
    public string UpdateMode { get; set; } = "notify";
    /// <summary>
    /// Where updates come from: a URL or a local folder. None by default.
    /// </summary>
    public string? UpdateFeedUrl { get; set; }
    /// <summary>
    /// Starts as an empty JSON array. Malformed text here reads as an empty list rather than
    /// throwing.
    /// </summary>
    public string SkippedVersionsJson { get; set; } = "[]";
    public DateTime? LastUpdateNotificationUtc { get; set; }

    public static AppSettings Load() => new JsonSettingsStore().Load();

    public void Save() => new JsonSettingsStore().Save(this);

    public List<string> GetSkippedVersions()
    {
        // A null property and a JSON null literal both end as an empty list. Only JsonException is
        // caught; other exceptions still propagate.
        try { return JsonSerializer.Deserialize<List<string>>(SkippedVersionsJson ?? "[]") ?? new List<string>(); }
        catch (JsonException) { return new List<string>(); }
    }

    public bool IsVersionSkipped(string? version) => !string.IsNullOrWhiteSpace(version) && GetSkippedVersions().Contains(version!);

    public void AddSkippedVersion(string version)
    {
        var versions = GetSkippedVersions();
        // Blank versions and duplicates leave the string untouched. Contains compares ordinally,
        // so "1.0" and "1.0 " are different entries.
        if (string.IsNullOrWhiteSpace(version) || versions.Contains(version)) return;
        versions.Add(version);
        // Only the in-memory string changes; it reaches disk when Save is called.
        SkippedVersionsJson = JsonSerializer.Serialize(versions);
    }

    public void RemoveSkippedVersion(string? version)
    {
        var versions = GetSkippedVersions();
        // Removes just the first match. If nothing was removed, the stored string is not
        // rewritten.
        if (version is null || !versions.Remove(version)) return;
        SkippedVersionsJson = JsonSerializer.Serialize(versions);
    }
}
