/*
 * Keeps the user's word list and a history of accepted corrections in one SQLite file. Every
 * public call takes a shared lock, runs EnsureInitialized, then opens a short-lived connection for
 * its query, so no connection is held between calls. The first initialization creates the tables
 * and index, then imports words from a plain-text legacy file into the empty dictionary table and
 * renames that file. Words are trimmed before they are stored or matched, and timestamps are
 * written as round-trip UTC strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Data.Sqlite;

namespace SinKey.Core;

public sealed class SqliteUserLearningStore : IUserDictionaryStore, ICorrectionHistoryStore
{
    private readonly string _databasePath;
    private readonly string _legacyPersonalWordsPath;
    /// <summary>
    /// Serializes every call on this instance, including the one-time schema setup and migration
    /// inside EnsureInitialized.
    /// </summary>
    private readonly object _dbLock = new();
    /// <summary>
    /// Set only after schema creation and migration both finish, so a throw in either leaves it
    /// false and the next call retries.
    /// </summary>
    private bool _initialized;

    /// <summary>
    /// A null path falls back to the AppPaths location for that file.
    /// </summary>
    public SqliteUserLearningStore(string? databasePath = null, string? legacyPersonalWordsPath = null)
    {
        _databasePath = databasePath ?? AppPaths.GetDatabaseFilePath();
        _legacyPersonalWordsPath = legacyPersonalWordsPath ?? AppPaths.GetPersonalWordsFilePath();
    }

    public IReadOnlyCollection<string> LoadWords()
    {
        lock (_dbLock)
        {
            EnsureInitialized();
            var words = new List<string>();

            using var connection = OpenConnection();
            using var command = connection.CreateCommand();
            // The order follows SQLite's default binary collation on the word text.
            command.CommandText = "SELECT word FROM user_dictionary ORDER BY word;";
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                words.Add(reader.GetString(0));
            }

            return words;
        }
    }

    public void AddWord(string? word)
    {
        if (string.IsNullOrWhiteSpace(word)) return;

        lock (_dbLock)
        {
            EnsureInitialized();
            using var connection = OpenConnection();
            using var command = connection.CreateCommand();
            // Word is the primary key, so adding a word already present is ignored and keeps its
            // first created_utc.
            command.CommandText = "INSERT OR IGNORE INTO user_dictionary (word, created_utc) VALUES ($word, $createdUtc);";
            command.Parameters.AddWithValue("$word", word.Trim());
            command.Parameters.AddWithValue("$createdUtc", DateTime.UtcNow.ToString("O"));
            command.ExecuteNonQuery();
        }
    }

    public void RemoveWord(string? word)
    {
        if (string.IsNullOrWhiteSpace(word)) return;

        lock (_dbLock)
        {
            EnsureInitialized();
            using var connection = OpenConnection();
            using var command = connection.CreateCommand();
            // Matching is exact after trimming, so removing an absent word deletes nothing and
            // does not throw.
            command.CommandText = "DELETE FROM user_dictionary WHERE word = $word;";
            command.Parameters.AddWithValue("$word", word.Trim());
            command.ExecuteNonQuery();
        }
    }

    public void RecordAcceptedCorrection(string? typedLatin, string? selectedSinhala)
    {
        // Only the Sinhala side is required; a null typed value is stored as an empty string and
        // is not trimmed.
        if (string.IsNullOrWhiteSpace(selectedSinhala)) return;

        lock (_dbLock)
        {
            EnsureInitialized();
            using var connection = OpenConnection();
            using var command = connection.CreateCommand();
            command.CommandText = "INSERT INTO correction_history (typed_latin, selected_sinhala, created_utc) VALUES ($typedLatin, $selectedSinhala, $createdUtc);";
            command.Parameters.AddWithValue("$typedLatin", typedLatin ?? string.Empty);
            command.Parameters.AddWithValue("$selectedSinhala", selectedSinhala.Trim());
            command.Parameters.AddWithValue("$createdUtc", DateTime.UtcNow.ToString("O"));
            command.ExecuteNonQuery();
        }
    }

    public IReadOnlyList<CorrectionHistoryRecord> GetRecent(int maxCount)
    {
        // Zero or a negative count falls back to 20, so GetRecent(0) returns the 20 highest ids,
        // newest first.
        var count = maxCount <= 0 ? 20 : maxCount;
        lock (_dbLock)
        {
            EnsureInitialized();
            var results = new List<CorrectionHistoryRecord>();

            using var connection = OpenConnection();
            using var command = connection.CreateCommand();
            command.CommandText = "SELECT id, typed_latin, selected_sinhala, created_utc FROM correction_history ORDER BY id DESC LIMIT $count;";
            command.Parameters.AddWithValue("$count", count);

            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var createdRaw = reader.IsDBNull(3) ? null : reader.GetString(3);
                // A null or unreadable stored timestamp fails the parse and is replaced by the
                // current UTC time instead of throwing.
                if (!DateTime.TryParse(createdRaw, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var parsedDate))
                {
                    parsedDate = DateTime.UtcNow;
                }

                results.Add(new CorrectionHistoryRecord
                {
                    Id = reader.GetInt64(0),
                    TypedLatin = reader.IsDBNull(1) ? string.Empty : reader.GetString(1),
                    SelectedSinhala = reader.IsDBNull(2) ? string.Empty : reader.GetString(2),
                    CreatedUtc = DateTime.SpecifyKind(parsedDate, DateTimeKind.Utc)
                });
            }

            return results;
        }
    }

    private SqliteConnection OpenConnection()
    {
        var folder = Path.GetDirectoryName(_databasePath);
        // A path with no directory part skips folder creation; otherwise the folder is created if
        // missing, so the first open can create the database file.
        if (!string.IsNullOrWhiteSpace(folder)) Directory.CreateDirectory(folder);

        var connection = new SqliteConnection($"Data Source={_databasePath}");
        connection.Open();
        return connection;
    }

    private void EnsureInitialized()
    {
        if (_initialized) return;

        using (var connection = OpenConnection())
        {
            using var command = connection.CreateCommand();
            command.CommandText = "CREATE TABLE IF NOT EXISTS user_dictionary (word TEXT NOT NULL PRIMARY KEY,created_utc TEXT NOT NULL);" +
                                  "CREATE TABLE IF NOT EXISTS correction_history (id INTEGER PRIMARY KEY AUTOINCREMENT,typed_latin TEXT,selected_sinhala TEXT NOT NULL,created_utc TEXT NOT NULL);" +
                                  "CREATE INDEX IF NOT EXISTS ix_correction_history_created ON correction_history(created_utc);";
            command.ExecuteNonQuery();
        }

        // Runs after the tables exist because migration counts and inserts rows in
        // user_dictionary.
        MigrateLegacyPersonalWordsIfNeeded();
        _initialized = true;
    }

    private void MigrateLegacyPersonalWordsIfNeeded()
    {
        if (string.IsNullOrWhiteSpace(_legacyPersonalWordsPath)) return;
        if (!File.Exists(_legacyPersonalWordsPath)) return;

        using var connection = OpenConnection();
        using (var countCommand = connection.CreateCommand())
        {
            countCommand.CommandText = "SELECT COUNT(1) FROM user_dictionary;";
            // Any existing word means the import is skipped, so once the table has words the
            // legacy file is not read again, even if its rename failed.
            var existingCount = (long)(countCommand.ExecuteScalar() ?? 0L);
            if (existingCount > 0) return;
        }

        string[] legacyLines;
        try
        {
            legacyLines = File.ReadAllLines(_legacyPersonalWordsPath);
        }
        catch (Exception ex)
        {
            // A read failure is only logged; the table stays empty, so a later store instance will
            // attempt the import again.
            AppLogger.Message("learning-store", $"WARN: Failed reading legacy personal words: {ex.Message}");
            return;
        }

        // All inserts share one transaction so the import commits together; Microsoft.Data.Sqlite
        // requires the command's Transaction to be set while one is open.
        using var transaction = connection.BeginTransaction();
        using var insertCommand = connection.CreateCommand();
        insertCommand.Transaction = transaction;
        insertCommand.CommandText = "INSERT OR IGNORE INTO user_dictionary (word, created_utc) VALUES ($word, $createdUtc);";
        var wordParameter = insertCommand.Parameters.Add("$word", SqliteType.Text);
        var createdParameter = insertCommand.Parameters.Add("$createdUtc", SqliteType.Text);
        // Every imported word gets the same timestamp, taken once before the loop.
        var createdUtc = DateTime.UtcNow.ToString("O");

        foreach (var line in legacyLines)
        {
            var word = line?.Trim() ?? string.Empty;
            // Blank lines are skipped and repeats hit INSERT OR IGNORE, so a file with "a", "",
            // "a" adds one row.
            if (word.Length == 0) continue;
            wordParameter.Value = word;
            createdParameter.Value = createdUtc;
            insertCommand.ExecuteNonQuery();
        }

        transaction.Commit();

        try
        {
            var backupPath = _legacyPersonalWordsPath + ".migrated";
            // An older .migrated file is deleted first because File.Move without overwrite throws
            // when the target exists.
            if (File.Exists(backupPath)) File.Delete(backupPath);
            File.Move(_legacyPersonalWordsPath, backupPath);
        }
        catch (Exception ex)
        {
            AppLogger.Message("learning-store", $"WARN: Migration completed but legacy file could not be renamed: {ex.Message}");
        }
    }
}
