/*
 * Unit tests for the Sinhala transliterator, the JSON settings store with its one-time XML
 * migration, the SQLite learning store and the autocorrect singleton. Each storage test works in
 * its own TempFolder, so no test sees another test's files. The autocorrect test points the shared
 * engine at a fresh learning database before it changes the engine's flags. It sets IsEnabled back
 * to true at the end, because later tests use the same instance.
 */
using System.IO;
using SinKey.Core;
using Xunit;

// TrialManager, LicenseManager and the autocorrect engine are process-wide and keep their state in
// one data folder, so no two test classes may change it at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SinKey.Tests;

/// <summary>
/// xUnit makes a new instance of this class for each test case, so every row gets its own
/// transliterator built from default AppSettings.
/// </summary>
public class TransliteratorTests
{
    private readonly SinhalaTransliterator _t = new(new AppSettings());

    /// <summary>
    /// Each row pairs Latin input with the Sinhala it must give. A character that starts no key
    /// stays where it is, so "1 ma!" keeps the digit, the space and the '!' around ම.
    /// </summary>
    [Theory]
    [InlineData("ayubowan", "ආයුබෝවන්")]   // dictionary word
    [InlineData("mama", "මම")]
    [InlineData("kaeema", "කෑම")]           // syllables
    [InlineData("gedhara", "ගෙදර")]
    [InlineData("kraa", "ක්\u200Dරා")]      // longest match: kraa before kra and k
    [InlineData("ksha", "ක්ෂ")]             // conjunct
    [InlineData("ta", "ට")]                 // case decides the letter
    [InlineData("Ta", "ඨ")]
    [InlineData("ga'", "ඟ")]
    [InlineData("1 ma!", "1 ම!")]           // what starts no key is copied
    public void ConvertsSinglish(string latin, string sinhala) => Assert.Equal(sinhala, _t.Convert(latin));

    /// <summary>
    /// The expected values are legacy font code strings, compared as exact text.
    /// </summary>
    [Fact]
    public void ConvertsToLegacyFontCodes()
    {
        Assert.Equal("wïud", _t.ConvertToLegacy("අම්මා"));
        Assert.Equal("l%d", _t.ConvertToLegacy("ක්\u200Dරා"));
        Assert.Equal("fl%d", _t.ConvertToLegacy("ක්\u200Dරො"));  // the mark before the vowel's tail
    }

    [Fact]
    public void SuggestsTheSyllablesAndDictionaryWords()
    {
        // The first entry must be the plain syllable conversion of "ayub". The dictionary word
        // only has to appear somewhere in the list, at any rank.
        var suggestions = _t.GetSuggestions("ayub", 9);
        Assert.Equal("අයුබ්", suggestions[0]);
        Assert.Contains("ආයුබෝවන්", suggestions);
    }
}

/// <summary>
/// The folder name uses a GUID in "N" format (32 hex digits, no hyphens), so parallel or repeated
/// runs never share a folder.
/// </summary>
public sealed class TempFolder : IDisposable
{
    public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sinkey-" + Guid.NewGuid().ToString("N"));
    public TempFolder() => Directory.CreateDirectory(Path);
    public string File(string name) => System.IO.Path.Combine(Path, name);
    /// <summary>
    /// An IOException while deleting, such as a file still in use, is swallowed so cleanup never
    /// fails a test; other exceptions still propagate.
    /// </summary>
    public void Dispose() { try { Directory.Delete(Path, true); } catch (IOException) { } }
}

public class SettingsStoreTests
{
    [Fact]
    public void JsonRoundTrip()
    {
        using var dir = new TempFolder();
        // No XML file exists in this folder, so Load can only read back what Save wrote to the
        // JSON file.
        var store = new JsonSettingsStore(dir.File("settings.json"), dir.File("settings.xml"));
        var settings = new AppSettings { UseUnicodeMode = false, ToolbarTheme = "white", AutoCorrectMaxDistance = 1 };
        // The skipped version is added through AddSkippedVersion rather than a property.
        // IsVersionSkipped after Load shows that it survived the round trip.
        settings.AddSkippedVersion("1.2.0");
        store.Save(settings);

        var loaded = store.Load();
        Assert.False(loaded.UseUnicodeMode);
        Assert.Equal("white", loaded.ToolbarTheme);
        Assert.Equal(1, loaded.AutoCorrectMaxDistance);
        Assert.True(loaded.IsVersionSkipped("1.2.0"));
    }

    [Fact]
    public void LegacyXmlIsMigratedOnce()
    {
        using var dir = new TempFolder();
        var store = new JsonSettingsStore(dir.File("settings.json"), dir.File("settings.xml"));
        using (var stream = System.IO.File.Create(dir.File("settings.xml")))
            new System.Xml.Serialization.XmlSerializer(typeof(AppSettings)).Serialize(stream, new AppSettings { ShowSuggestions = false });

        // The first Load finds no JSON file, reads the XML and writes settings.json. After that,
        // changing the XML to true has no effect, because Load reads the JSON copy instead.
        Assert.False(store.Load().ShowSuggestions);
        Assert.True(System.IO.File.Exists(dir.File("settings.json")));
        System.IO.File.WriteAllText(dir.File("settings.xml"), "<AppSettings><ShowSuggestions>true</ShowSuggestions></AppSettings>");
        Assert.False(store.Load().ShowSuggestions);
    }

    [Fact]
    public void CorruptFileGivesDefaults()
    {
        using var dir = new TempFolder();
        // Invalid JSON must not throw. Load falls back to a new AppSettings, whose defaults
        // (Unicode mode on, dark toolbar) the asserts check.
        System.IO.File.WriteAllText(dir.File("settings.json"), "{ not json");
        var loaded = new JsonSettingsStore(dir.File("settings.json"), dir.File("settings.xml")).Load();
        Assert.True(loaded.UseUnicodeMode);
        Assert.Equal("dark", loaded.ToolbarTheme);
    }
}

public class LearningStoreTests
{
    [Fact]
    public void KeepsWordsAndHistoryNewestFirst()
    {
        using var dir = new TempFolder();
        var store = new SqliteUserLearningStore(dir.File("learning.db"), dir.File("personal_words.txt"));
        // Three adds leave one word, so AddWord trims whitespace, drops duplicates and ignores
        // blank input.
        store.AddWord(" මම ");
        store.AddWord("මම");
        store.AddWord("   ");
        store.RecordAcceptedCorrection("ayub", "ආයුබෝවන්");
        store.RecordAcceptedCorrection("mama", "මම");

        Assert.Equal(new[] { "මම" }, store.LoadWords());
        var recent = store.GetRecent(10);
        // GetRecent returns the newest record first, so the later "mama" entry comes before
        // "ayub", and its timestamp is of kind Utc.
        Assert.Equal(new[] { "මම", "ආයුබෝවන්" }, recent.Select(r => r.SelectedSinhala));
        Assert.Equal("mama", recent[0].TypedLatin);
        Assert.Equal(DateTimeKind.Utc, recent[0].CreatedUtc.Kind);
        store.RemoveWord("මම");
        Assert.Empty(store.LoadWords());
    }

    [Fact]
    public void MigratesTheLegacyWordFile()
    {
        using var dir = new TempFolder();
        // The legacy file holds a duplicate and a blank line. After migration only the two
        // distinct words remain. Both sides are sorted with ordinal order because the order from
        // LoadWords is not asserted. The old file is renamed with a .migrated suffix rather than
        // kept.
        System.IO.File.WriteAllLines(dir.File("personal_words.txt"), new[] { "අම්මා", "", "තාත්තා", "අම්මා" });
        var store = new SqliteUserLearningStore(dir.File("learning.db"), dir.File("personal_words.txt"));

        Assert.Equal(new[] { "අම්මා", "තාත්තා" }.OrderBy(w => w, StringComparer.Ordinal), store.LoadWords().OrderBy(w => w, StringComparer.Ordinal));
        Assert.False(System.IO.File.Exists(dir.File("personal_words.txt")));
        Assert.True(System.IO.File.Exists(dir.File("personal_words.txt.migrated")));
    }
}

public class AutoCorrectTests
{
    [Fact]
    public void CorrectsSuggestsAndLearns()
    {
        using var dir = new TempFolder();
        // The engine is a process-wide singleton, so it is given a learning store in this test's
        // own folder before it learns anything.
        var engine = SinhalaAutoCorrect.Instance;
        engine.SetLearningStores(new SqliteUserLearningStore(dir.File("learning.db"), dir.File("none.txt")));
        engine.IsEnabled = true;
        engine.MaxEditDistance = 2;

        Assert.Equal("කරනවා", engine.Correct("කරනව"));        // one edit from a core word
        Assert.Equal("මම", engine.Correct("මම"));
        Assert.Contains("කරනවා", engine.GetSuggestions("කරන"));

        // This made-up word is in no dictionary. Before LearnWord, the word with one extra vowel
        // sign is not corrected to it. After LearnWord, it is both the correction and the first
        // suggestion.
        const string made = "සින්කීවචනය";
        Assert.NotEqual(made, engine.Correct(made + "ා"));
        engine.LearnWord(made);
        Assert.Equal(made, engine.Correct(made + "ා"));         // a personal word one edit away wins
        Assert.Equal(made, engine.GetSuggestions(made + "ා")[0]);

        // With the engine disabled, Correct returns its input unchanged. The flag is set back
        // because the singleton outlives this test.
        engine.IsEnabled = false;
        Assert.Equal("කරනව", engine.Correct("කරනව"));
        engine.IsEnabled = true;
    }
}
