using System.IO;

namespace SinKey.Core;

/// <summary>
/// The per-user data folder (LocalApplicationData/SinKey) and the files SinKey keeps in it.
/// </summary>
public static class AppPaths
{
    public static string GetAppDataDirectory() =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SinKey");

    public static string GetSettingsJsonFilePath() => Path.Combine(GetAppDataDirectory(), "settings.json");

    public static string GetSettingsFilePath() => Path.Combine(GetAppDataDirectory(), "settings.xml");

    public static string GetDatabaseFilePath() => Path.Combine(GetAppDataDirectory(), "learning.db");

    public static string GetPersonalWordsFilePath() => Path.Combine(GetAppDataDirectory(), "personal_words.txt");
}
