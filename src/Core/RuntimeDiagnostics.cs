/*
 * Holds a snapshot of runtime state covering typing mode, keyboard hook and queue, update checks
 * and a few settings, and renders it as a plain-text report. Properties are filled by a caller and
 * have no behaviour of their own. ToMultilineReport prints them under a header and three headed
 * sections, and replaces blank text values with a fixed placeholder.
 */
using System;
using System.Text;

namespace SinKey.Core
{
    public sealed class RuntimeDiagnostics
    {
        public DateTime TimestampLocal { get; set; }
        public TimeSpan Uptime { get; set; }
        public bool TypingEnabled { get; set; }
        public bool SinhalaMode { get; set; }
        public bool UnicodeMode { get; set; }
        public bool HookInstalled { get; set; }
        /// <summary>
        /// Count of items waiting in the keyboard queue at snapshot time.
        /// </summary>
        public int KeyboardQueuePending { get; set; }
        public bool UpdateConfigured { get; set; }
        public bool UpdatePrepared { get; set; }
        /// <summary>
        /// Null means no update check has run; the report prints "Never".
        /// </summary>
        public DateTime? LastUpdateCheckLocal { get; set; }
        /// <summary>
        /// Null means the result is unknown, not that no update exists; the report prints
        /// "Unknown".
        /// </summary>
        public bool? LastUpdateAvailable { get; set; }
        public bool RunOnStartup { get; set; }
        public bool AutoCorrectEnabled { get; set; }
        public bool LearningEnabled { get; set; }
        public string AppVersion { get; set; } = string.Empty;
        public string KeyboardQueueLastError { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to "stable"; it is only replaced by "None" in the report if set blank.
        /// </summary>
        public string UpdateChannel { get; set; } = "stable";
        public string LastUpdateLatestVersion { get; set; } = string.Empty;
        public string LastUpdateMessage { get; set; } = string.Empty;

        /// <summary>
        /// Builds the report in a fixed order with a blank line between sections, so tools reading
        /// it can rely on the layout.
        /// </summary>
        public string ToMultilineReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("SinKey Runtime Diagnostics");
            // The timestamp uses a 24-hour clock, so 3 PM prints as 15.
            sb.AppendLine($"Time: {TimestampLocal:yyyy-MM-dd HH:mm:ss}");
            sb.AppendLine($"Version: {AppVersion}");
            // Escaped separators form the custom TimeSpan format dd.hh:mm:ss; an uptime of 1 day,
            // 2 h, 3 min, 4 s prints as 01.02:03:04.
            sb.AppendLine($"Uptime: {Uptime:dd\\.hh\\:mm\\:ss}");
            sb.AppendLine();
            sb.AppendLine("Typing");
            sb.AppendLine($"- Enabled: {TypingEnabled}");
            sb.AppendLine($"- Sinhala Mode: {SinhalaMode}");
            sb.AppendLine($"- Unicode Mode: {UnicodeMode}");
            sb.AppendLine($"- Hook Installed: {HookInstalled}");
            sb.AppendLine($"- Keyboard Queue Pending: {KeyboardQueuePending}");
            sb.AppendLine($"- Keyboard Queue Error: {Normalize(KeyboardQueueLastError)}");
            sb.AppendLine();
            sb.AppendLine("Updates");
            sb.AppendLine($"- Update Feed Configured: {UpdateConfigured}");
            sb.AppendLine($"- Update Prepared: {UpdatePrepared}");
            sb.AppendLine($"- Update Channel: {Normalize(UpdateChannel)}");
            sb.AppendLine($"- Last Update Check: {(LastUpdateCheckLocal.HasValue ? LastUpdateCheckLocal.Value.ToString("yyyy-MM-dd HH:mm:ss") : "Never")}");
            sb.AppendLine($"- Last Update Available: {(LastUpdateAvailable.HasValue ? LastUpdateAvailable.Value.ToString() : "Unknown")}");
            sb.AppendLine($"- Latest Version Seen: {Normalize(LastUpdateLatestVersion)}");
            sb.AppendLine($"- Last Update Message: {Normalize(LastUpdateMessage)}");
            sb.AppendLine();
            sb.AppendLine("Settings");
            sb.AppendLine($"- Run On Startup: {RunOnStartup}");
            sb.AppendLine($"- AutoCorrect Enabled: {AutoCorrectEnabled}");
            sb.AppendLine($"- Learning Enabled: {LearningEnabled}");
            return sb.ToString();
        }

        private static string Normalize(string? value)
        {
            // Null, empty or whitespace-only text becomes "None"; anything else is trimmed, so "
            // timeout " prints as "timeout".
            return string.IsNullOrWhiteSpace(value) ? "None" : value.Trim();
        }
    }
}
