/*
 * Loads and saves application settings as an indented JSON file, migrating once from an older XML
 * settings file when no JSON file exists yet. Load reads the JSON file if present; otherwise it
 * reads the XML file and writes the result as JSON through Save. Read and write errors are all
 * swallowed, so Load always returns a settings object and Save never throws.
 */
using System.IO;
using System.Text.Json;
using System.Xml.Serialization;

namespace SinKey.Core
{
    /// <summary>
    /// Persists settings as JSON with one-time XML migration fallback.
    /// </summary>
    public sealed class JsonSettingsStore : ISettingsStore
    {
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            WriteIndented = true,
            PropertyNameCaseInsensitive = true
        };

        private readonly string _jsonPath;
        private readonly string _legacyXmlPath;

        public JsonSettingsStore(string? jsonPath = null, string? legacyXmlPath = null)
        {
            // Paths left null come from AppPaths, so tests can point both at scratch files.
            _jsonPath = jsonPath ?? AppPaths.GetSettingsJsonFilePath();
            _legacyXmlPath = legacyXmlPath ?? AppPaths.GetSettingsFilePath();
        }

        public AppSettings Load()
        {
            try
            {
                if (File.Exists(_jsonPath))
                {
                    var json = File.ReadAllText(_jsonPath);
                    // A file holding only the JSON literal null deserializes to null and is
                    // replaced by defaults.
                    return JsonSerializer.Deserialize<AppSettings>(json, JsonOptions) ?? new AppSettings();
                }

                if (File.Exists(_legacyXmlPath))
                {
                    var migrated = LoadFromLegacyXml(_legacyXmlPath);
                    // Once this save succeeds the JSON file exists, so later loads never read the
                    // XML again, even if the XML was unreadable and produced defaults.
                    Save(migrated);
                    return migrated;
                }
            }
            catch
            {
                // Keep safe defaults if settings are corrupt.
            }

            return new AppSettings();
        }

        public void Save(AppSettings settings)
        {
            try
            {
                var parent = Path.GetDirectoryName(_jsonPath);
                if (!string.IsNullOrWhiteSpace(parent))
                {
                    Directory.CreateDirectory(parent);
                }

                string json = JsonSerializer.Serialize(settings, JsonOptions);
                string tempPath = _jsonPath + ".tmp";
                File.WriteAllText(tempPath, json);
                // The full text reaches a side file before the move, so a write that fails partway
                // leaves the previous settings file as it was.
                File.Move(tempPath, _jsonPath, overwrite: true);
            }
            catch
            {
                // Ignore write failures; app continues in runtime mode.
            }
        }

        private static AppSettings LoadFromLegacyXml(string xmlPath)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(AppSettings));
                using (var stream = File.OpenRead(xmlPath))
                {
                    return (AppSettings?)serializer.Deserialize(stream) ?? new AppSettings();
                }
            }
            catch
            {
                // Unreadable XML gives defaults here instead of reaching Load's catch, so
                // migration still runs.
                return new AppSettings();
            }
        }
    }
}
