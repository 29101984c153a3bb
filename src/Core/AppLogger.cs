using System.IO;

namespace SinKey.Core;

/// <summary>
/// Appends timestamped lines to sinkey.log in the data folder. Logging never throws.
/// </summary>
public static class AppLogger
{
    private static readonly object Sync = new();

    public static void Message(string area, string? message) => AppendLine(area, message);

    public static void Error(string area, Exception ex) => AppendLine(area, "ERROR " + ex);

    public static void AppendLine(string area, string? message) => Append("sinkey.log", $"[{area}] {message}");

    internal static void Append(string fileName, string line)
    {
        try
        {
            lock (Sync)
            {
                var dir = AppPaths.GetAppDataDirectory();
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, fileName), $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {line}{Environment.NewLine}");
            }
        }
        catch
        {
            // A log line is never worth a crash.
        }
    }
}

/// <summary>
/// Update diagnostics trace, kept apart from the main log in diag.log.
/// </summary>
public static class DiagWriter
{
    public static void Write(string line) => AppLogger.Append("diag.log", line);
}
