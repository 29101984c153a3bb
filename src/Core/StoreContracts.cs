/*
 * Persistence contracts for loading and saving settings, a user word list with add and remove, and
 * a record of accepted corrections with retrieval of recent entries.
 */
using System.Collections.Generic;

namespace SinKey.Core;

public interface ISettingsStore
{
    AppSettings Load();
    void Save(AppSettings settings);
}

public interface IUserDictionaryStore
{
    IReadOnlyCollection<string> LoadWords();
    void AddWord(string word);
    void RemoveWord(string word);
}

public interface ICorrectionHistoryStore
{
    void RecordAcceptedCorrection(string typedLatin, string selectedSinhala);
    IReadOnlyList<CorrectionHistoryRecord> GetRecent(int maxCount);
}
