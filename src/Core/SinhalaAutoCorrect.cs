/*
 * Corrects and suggests Sinhala Unicode words using a built-in ranked word list, a set of
 * user-learned words and an optional larger word list loaded in the background. One lazily created
 * shared instance builds the core list, loads learned words from the learning store and starts the
 * background load from its constructor. Correct and GetSuggestions compare input with candidates
 * by a code-point edit distance that also counts adjacent swaps. Learned words rank ahead of
 * dictionary words, and among dictionary words lower ranks come first. Learning calls change
 * memory at once and queue store writes on one background chain, under a single shared lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.IO;

namespace SinKey.Core
{
    /// <summary>
    /// Sinhala standard (Unicode) auto-correction engine.
    /// Works on Sinhala Unicode text, NOT on romanized input.
    ///
    /// Architecture:
    /// - Core high-frequency Sinhala dictionary embedded
    /// - User's learned words loaded from the learning store
    /// - Edit distance for fuzzy matching
    /// </summary>
    public class SinhalaAutoCorrect
    {
        /// <summary>
        /// Lazy's default mode creates the instance once even on a first call from several threads,
        /// so the store load and background lexicon start run once.
        /// </summary>
        private static readonly Lazy<SinhalaAutoCorrect> _instance =
            new Lazy<SinhalaAutoCorrect>(() => new SinhalaAutoCorrect());

        public static SinhalaAutoCorrect Instance => _instance.Value;

        // ─── Dictionary ──────────────────────────────────────────────────────────

        private Dictionary<string, int> _wordFreq;   // word → frequency rank (lower = more common)
        /// <summary>
        /// Guards the learned-word set, the write chain and the swap of the dictionary after the
        /// external load.
        /// </summary>
        private readonly object _personalWordsLock = new object();
        private HashSet<string> _personalWords;       // user-learned words
        /// <summary>
        /// Queued writes read this field when they run, not when they are queued, so
        /// SetLearningStores redirects writes still waiting.
        /// </summary>
        private IUserDictionaryStore _userDictionaryStore;
        /// <summary>
        /// Null when the store does not implement the history interface; history writes are then
        /// skipped by the null-conditional call.
        /// </summary>
        private ICorrectionHistoryStore _correctionHistoryStore;
        /// <summary>
        /// Tail of the write chain; each new store write is appended after it.
        /// </summary>
        private Task _pendingWrites = Task.CompletedTask;
        /// <summary>
        /// Once reached, LearnWord ignores new words without error until ForgetWord frees room.
        /// </summary>
        private const int MaxPersonalWords = 10000;   // Limit to prevent ballooning

        // ─── Settings ───────────────────────────────────────────────────────────

        public bool IsEnabled { get; set; } = true;
        /// <summary>
        /// Also sets the length window for candidates: a 4-code-point word considers candidates of
        /// 2 to 6 code points.
        /// </summary>
        public int MaxEditDistance { get; set; } = 2;  // max correction distance

        // ─── Constructor ────────────────────────────────────────────────────────

        private SinhalaAutoCorrect()
        {
            // Defaults to the SQLite-backed store; SetLearningStores can replace it later.
            _userDictionaryStore = new SqliteUserLearningStore();
            _correctionHistoryStore = _userDictionaryStore as ICorrectionHistoryStore;
            _wordFreq = BuildCoreDictionary();
            _personalWords = LoadPersonalWords();
            // Returns at once, so calls made before the background load finishes see only the core
            // list.
            LoadExternalLexiconAsync();
        }

        // ─── Public API ─────────────────────────────────────────────────────────

        /// <summary>
        /// Auto-correct a Sinhala word.
        /// Returns corrected word, or original if no correction needed.
        /// </summary>
        public string Correct(string sinhalaWord)
        {
            // Null is returned unchanged. Input is not trimmed, so a word with surrounding spaces
            // misses both exact checks and goes to fuzzy search.
            if (!IsEnabled || string.IsNullOrWhiteSpace(sinhalaWord))
                return sinhalaWord;

            // Personal words are trusted
            if (ContainsPersonalWord(sinhalaWord)) return sinhalaWord;

            // Exact match
            if (_wordFreq.ContainsKey(sinhalaWord)) return sinhalaWord;

            // Find best fuzzy match
            string best = FindBestMatch(sinhalaWord);
            // Falls back to the input when nothing lies within MaxEditDistance.
            return best ?? sinhalaWord;
        }

        /// <summary>
        /// Get top N corrections/suggestions for a word.
        /// </summary>
        public List<string> GetSuggestions(string sinhalaWord, int maxResults = 5)
        {
            // Unlike Correct, this ignores IsEnabled. Rejecting blank input also guarantees the
            // first code point read below exists.
            if (string.IsNullOrWhiteSpace(sinhalaWord))
                return new List<string>();

            var candidates = new List<(string word, int score)>();
            int length = StringLength(sinhalaWord);
            int minCandidateLength = Math.Max(1, length - MaxEditDistance);
            int maxCandidateLength = length + MaxEditDistance;
            // Only dictionary candidates must share this first code point; learned words are not
            // filtered on it.
            int prefixScalar = ToScalars(sinhalaWord)[0];

            foreach (var pw in SnapshotPersonalWords())
            {
                int candidateLength = StringLength(pw);
                if (candidateLength < minCandidateLength || candidateLength > maxCandidateLength)
                {
                    continue;
                }

                int dist = EditDistance(sinhalaWord, pw);
                if (dist <= MaxEditDistance)
                {
                    // Completions, where the learned word begins with the typed text, get an extra
                    // boost.
                    int prefixBonus = pw.StartsWith(sinhalaWord, StringComparison.Ordinal) ? -250 : 0;
                    // Learned-word scores sit near -1000; with the default MaxEditDistance of 2
                    // the highest is -998, below every dictionary score, whose lowest possible
                    // value is -299.
                    candidates.Add((pw, -1000 + prefixBonus + dist));
                }
            }

            // Dictionary matches
            foreach (var kvp in _wordFreq)
            {
                int candidateLength = StringLength(kvp.Key);
                if (candidateLength < minCandidateLength || candidateLength > maxCandidateLength)
                {
                    continue;
                }

                int[] candidateScalars = ToScalars(kvp.Key);
                if (candidateScalars.Length == 0 || candidateScalars[0] != prefixScalar)
                {
                    continue;
                }

                int dist = EditDistance(sinhalaWord, kvp.Key);
                if (dist <= MaxEditDistance)
                {
                    int prefixBonus = kvp.Key.StartsWith(sinhalaWord, StringComparison.Ordinal) ? -300 : 0;
                    int lengthPenalty = Math.Abs(candidateLength - length) * 10;
                    // Example: rank 46, one edit, one code point longer, no prefix gives 46 + 100
                    // + 10 = 156; a completion at rank 170, two edits, two longer gives 170 + 200
                    // + 20 - 300 = 90 and ranks first.
                    candidates.Add((kvp.Key, kvp.Value + (dist * 100) + lengthPenalty + prefixBonus));
                }
            }

            // Distinct keeps the first occurrence after sorting, so a word both learned and in the
            // dictionary appears once, at its better score.
            return candidates
                .OrderBy(c => c.score)
                .Select(c => c.word)
                .Distinct()
                .Take(maxResults)
                .ToList();
        }

        /// <summary>
        /// Learn a new Sinhala word (add to personal dictionary).
        /// </summary>
        public void LearnWord(string sinhalaWord)
        {
            if (string.IsNullOrWhiteSpace(sinhalaWord)) return;
            string cleanWord = sinhalaWord.Trim();
            bool added;
            lock (_personalWordsLock)
            {
                // The cap is checked inside the lock so concurrent calls cannot push the set past
                // it.
                if (_personalWords.Count >= MaxPersonalWords) return;
                added = _personalWords.Add(cleanWord);
            }
            // Duplicates and words refused by the cap cause no store write.
            if (!added) return;
            PersistLearning(() => _userDictionaryStore?.AddWord(cleanWord));
        }

        /// <summary>
        /// Remove a word from personal dictionary.
        /// </summary>
        public void ForgetWord(string sinhalaWord)
        {
            if (string.IsNullOrWhiteSpace(sinhalaWord)) return;
            string cleanWord = sinhalaWord.Trim();
            lock (_personalWordsLock)
            {
                _personalWords.Remove(cleanWord);
            }
            // The store removal is queued even when the word was not in memory.
            PersistLearning(() => _userDictionaryStore?.RemoveWord(cleanWord));
        }

        /// <summary>
        /// Record user-accepted correction for frequency/history.
        /// </summary>
        public void RecordAcceptedCorrection(string typedLatin, string selectedSinhala)
        {
            if (string.IsNullOrWhiteSpace(selectedSinhala))
            {
                return;
            }

            string cleanWord = selectedSinhala.Trim();
            // LearnWord queues its write first, so the history write follows it on the chain;
            // history is recorded even for an already known word.
            LearnWord(cleanWord);
            PersistLearning(() => _correctionHistoryStore?.RecordAcceptedCorrection(typedLatin ?? string.Empty, cleanWord));
        }

        public void SetLearningStores(IUserDictionaryStore? userDictionaryStore, ICorrectionHistoryStore? correctionHistoryStore = null)
        {
            // A null store argument means a new SQLite store. The learned set is rebuilt from the
            // new store, so words held only in memory are dropped.
            _userDictionaryStore = userDictionaryStore ?? new SqliteUserLearningStore();
            _correctionHistoryStore = correctionHistoryStore ?? (_userDictionaryStore as ICorrectionHistoryStore);
            _personalWords = LoadPersonalWords();
        }

        /// <summary>
        /// Get all personal words.
        /// </summary>
        public IReadOnlyCollection<string> PersonalWords
        {
            get
            {
                lock (_personalWordsLock)
                {
                    // Returns a copy so callers can enumerate without holding the lock.
                    return _personalWords.ToArray();
                }
            }
        }

        // ─── Private: Fuzzy corrections ─────────────────────────────────────────

        private string? FindBestMatch(string input)
        {
            // 1st: search personal words
            string? best = null;
            int bestDist = int.MaxValue;

            foreach (var pw in SnapshotPersonalWords())
            {
                int dist = EditDistance(input, pw);
                // On equal distance a later word in the snapshot replaces the earlier one, and
                // snapshot order follows the HashSet, which has no defined order.
                if (dist < bestDist || (dist == bestDist && bestDist != int.MaxValue))
                {
                    bestDist = dist;
                    best = pw;
                }
            }

            // With no learned words bestDist stays int.MaxValue, so this falls through to the
            // dictionary.
            if (bestDist <= 1) return best;  // personal word match (perfect or 1 edit)

            best = null;
            bestDist = int.MaxValue;

            // 2nd: search dictionary
            foreach (var kvp in _wordFreq)
            {
                // Words whose length differs by more than MaxEditDistance cannot be close enough,
                // so they are skipped before the costly distance.
                if (Math.Abs(StringLength(kvp.Key) - StringLength(input)) > MaxEditDistance)
                    continue;

                int dist = EditDistance(input, kvp.Key);
                // Weight by frequency rank (common words get priority)
                int score = dist * 1000 + kvp.Value;

                // From here bestDist holds a score, not a distance. Example: one edit to rank 50
                // scores 1050 and two edits to rank 5 score 2005, but an external word at rank
                // 1500 one edit away scores 2500 and loses.
                if (dist <= MaxEditDistance && score < bestDist)
                {
                    bestDist = score;
                    best = kvp.Key;
                }
            }

            // Null when no dictionary word came within MaxEditDistance.
            return bestDist < int.MaxValue ? best : null;
        }

        /// <summary>
        /// Compute Levenshtein edit distance between two strings.
        /// </summary>
        public static int EditDistance(string a, string b)
        {
            // Works on code points rather than UTF-16 units and also counts one swap of adjacent
            // characters as a single edit, so "abc" to "acb" is 1.
            int[] aScalars = ToScalars(a);
            int[] bScalars = ToScalars(b);

            int aLen = aScalars.Length;
            int bLen = bScalars.Length;
            // An empty side needs one insertion per code point of the other.
            if (aLen == 0) return bLen;
            if (bLen == 0) return aLen;

            // Cell i,j holds the distance between the first i code points of a and the first j of
            // b; memory grows as the product of both lengths.
            int[,] dp = new int[aLen + 1, bLen + 1];
            for (int i = 0; i <= aLen; i++) dp[i, 0] = i;
            for (int j = 0; j <= bLen; j++) dp[0, j] = j;

            for (int i = 1; i <= aLen; i++)
            {
                for (int j = 1; j <= bLen; j++)
                {
                    int cost = aScalars[i - 1] == bScalars[j - 1] ? 0 : 1;
                    dp[i, j] = Math.Min(
                        Math.Min(dp[i - 1, j] + 1, dp[i, j - 1] + 1),
                        dp[i - 1, j - 1] + cost
                    );
                    // Transposition (Damerau)
                    if (i > 1 && j > 1 &&
                        aScalars[i - 1] == bScalars[j - 2] &&
                        aScalars[i - 2] == bScalars[j - 1])
                    {
                        // The swap is taken only when it beats the cell's plain edit result.
                        dp[i, j] = Math.Min(dp[i, j], dp[i - 2, j - 2] + cost);
                    }
                }
            }
            return dp[aLen, bLen];
        }

        private static int[] ToScalars(string s)
        {
            List<int> scalars = new List<int>();
            int i = 0;
            while (i < s.Length)
            {
                // A surrogate pair becomes one scalar; an unpaired surrogate makes
                // char.ConvertToUtf32 throw.
                scalars.Add(char.ConvertToUtf32(s, i));
                i += char.IsSurrogatePair(s, i) ? 2 : 1;
            }
            return scalars.ToArray();
        }

        /// <summary>
        /// Counts the same units ToScalars produces without building an array; an unpaired
        /// surrogate counts as one here.
        /// </summary>
        private static int StringLength(string s)
        {
            // Character count (not UTF-16 chars)
            int count = 0;
            int i = 0;
            while (i < s.Length)
            {
                count++;
                i += char.IsSurrogatePair(s, i) ? 2 : 1;
            }
            return count;
        }

        // ─── Private: Dictionary ────────────────────────────────────────────────

        /// <summary>
        /// Core Sinhala high-frequency words with frequency ranks.
        /// Lower rank number = higher frequency = preferred.
        /// </summary>
        private static Dictionary<string, int> BuildCoreDictionary()
        {
            // High-frequency Sinhala words: core vocabulary
            var words = new[]
            {
                // Pronouns
                ("මම", 1), ("ඔබ", 2), ("ඔහු", 3), ("ඇය", 4), ("අපි", 5), ("ඔවුන්", 6),
                ("මේ", 7), ("ඒ", 8), ("ඇය", 9), ("ඔබට", 10), ("මට", 11), ("ඔහුට", 12),
                ("ඇයට", 13), ("අපට", 14),

                // Verbs (common)
                ("යනවා", 15), ("එනවා", 16), ("කරනවා", 17), ("කියනවා", 18), ("දෙනවා", 19),
                ("ගන්නවා", 20), ("කනවා", 21), ("බොනවා", 22), ("නිදනවා", 23), ("ඉන්නවා", 24),
                ("හිටිනවා", 25), ("බලනවා", 26), ("ඇහෙනවා", 27), ("කතා කරනවා", 28),
                ("ගෙනෙනවා", 29), ("ගෙනයනවා", 30), ("හිතනවා", 31), ("දන්නවා", 32),
                ("ඕනේ", 33), ("පුළුවන්", 34),

                // Common nouns
                ("ගෙදර", 40), ("පාසල", 41), ("රෝහල", 42), ("ඔෆිස්", 43),
                ("කාමරය", 44), ("මේසය", 45), ("පොත", 46), ("ලිපිය", 47),
                ("දරුවා", 48), ("ගෑනු", 49), ("මිනිහා", 50), ("ළමයා", 51), ("ළමා", 52),
                ("ගුරුතුමා", 53), ("ආණ්ඩුව", 54), ("ශ්\u200Dරී ලංකාව", 55),
                ("කොළඹ", 56), ("කෑම", 57), ("ජලය", 58), ("අහස", 59), ("ගස", 60),
                ("මල", 61), ("රටේ", 62), ("ගමේ", 63), ("නගරයේ", 64),

                // Adjectives
                ("හොඳ", 70), ("නරක", 71), ("ලොකු", 72), ("පොඩි", 73), ("සුන්දර", 74),
                ("නව", 75), ("පරණ", 76), ("දිග", 77), ("කොට", 78), ("මහත්", 79),
                ("කෙට්ටු", 80), ("සතුටු", 81), ("දුක", 82), ("ලස්සන", 83), ("ශක්තිමත්", 84),

                // Adverbs/particles
                ("ඉතා", 90), ("ඉතාමත්", 91), ("ඉතාමත්ම", 92), ("ඉතිං", 93), ("හරි", 94),
                ("ඔව්", 95), ("නෑ", 96), ("නැහැ", 97), ("හා", 98), ("සහ", 99),
                ("ද", 100), ("ට", 101), ("ෙකෝ", 102), ("ද?", 103), ("නේ", 104),

                // Greetings
                ("ආයුබෝවන්", 110), ("ස්තූතියි", 111), ("සමාවෙන්න", 112), ("ඔව්", 113), ("නැහැ", 114),
                ("හොඳින්", 115), ("ශාන්තිය", 116), ("සුභ", 117), ("සතුටයි", 118),

                // Numbers in Sinhala
                ("එකක්", 120), ("දෙකක්", 121), ("තුනක්", 122), ("හතරක්", 123), ("පහක්", 124),
                ("දහයක්", 125), ("සියයක්", 126), ("දහසක්", 127),

                // Time
                ("අද", 130), ("හෙට", 131), ("ඊයේ", 132), ("දැන්", 133), ("පසුව", 134), ("කලින්", 135),
                ("රෑ", 136), ("දවල්", 137), ("උදේ", 138), ("සවස", 139), ("රාත්\u200Dරිය", 140),

                // National
                ("ලංකාව", 150), ("සිංහල", 151), ("භාෂාව", 152), ("කෙළිය", 153), ("ක්\u200Dරීඩාව", 154),

                // Common
                ("පිළිතුර", 155), ("ප්\u200Dරශ්නය", 156), ("දෙයක්", 157), ("කෙනෙකු", 158),
                ("ස්ථානය", 159), ("දේශය", 160), ("ජනතාව", 161), ("රජය", 162),

                // Common phrases
                ("ළමයින්", 163), ("ගුරුවරයා", 164), ("ශිෂ්\u200Dයයා", 165), ("විශ්වවිද්\u200Dයාලය", 166),
                ("රෝගය", 167), ("ඖෂධය", 168), ("ව්\u200Dයාපාරය", 169), ("ආදරය", 170), ("හිතවතා", 171),

                // Place / concepts
                ("ශ්\u200Dරද්ධාව", 172), ("ජීවිතය", 173), ("මරණය", 174),
                ("සෞඛ්\u200Dයය", 175), ("අධ්\u200Dයාපනය", 176), ("දේශපාලනය", 177),
                ("රෝහලේ", 178), ("පොලිසිය", 179), ("හමුදාව", 180), ("ගිනි", 181),
                ("ජලය", 182), ("ආහාරය", 183), ("පාන", 184), ("රථය", 185),
                ("බස්", 186), ("දුම්රිය", 187), ("ගුවන් යානය", 188), ("නෞකාව", 189),
                ("ජංගම", 200), ("දුරකථනය", 201), ("පරිගණකය", 202), ("අන්තර්ජාලය", 203),
                ("වෙබ් අඩවිය", 204), ("යෙදුම", 205), ("ගොනුව", 206), ("ශ්\u200Dරව්\u200Dය", 207),
                ("රූපය", 208), ("වීඩියෝ", 209), ("ගීතය", 210),
                ("අම්මා", 220), ("තාත්තා", 221), ("අයියා", 222), ("නංගී", 223), ("අක්කා", 224),
                ("මල්ලී", 225), ("සීයා", 226), ("ආච්චී", 227), ("දරුවා", 228),
                ("ස්වාමිපුරුෂයා", 229), ("භාර්යාව", 230)
            };

            var dict = new Dictionary<string, int>(words.Length);
            foreach (var (word, rank) in words)
            {
                // The list repeats some words, so each keeps the rank of its first entry.
                if (!dict.ContainsKey(word))
                    dict[word] = rank;
            }
            return dict;
        }

        // ─── Private: Personal dictionary ───────────────────────────────────────

        private HashSet<string> LoadPersonalWords()
        {
            try
            {
                // A null store or an empty result gives an empty set; store exceptions are logged
                // and also give an empty set.
                var words = _userDictionaryStore?.LoadWords();
                if (words != null && words.Count > 0)
                {
                    return new HashSet<string>(words);
                }
            }
            catch (Exception ex)
            {
                AppLogger.Message("autocorrect", "WARN: Failed to load personal words from store: " + ex.Message);
            }

            return new HashSet<string>();
        }

        private string[] SnapshotPersonalWords()
        {
            lock (_personalWordsLock)
            {
                // Loops work on this copy so long edit-distance scans do not hold the lock while
                // learning calls run.
                return _personalWords.ToArray();
            }
        }

        private bool ContainsPersonalWord(string word)
        {
            lock (_personalWordsLock)
            {
                return _personalWords.Contains(word);
            }
        }

        private void PersistLearning(Action writeAction)
        {
            // A null action is ignored, leaving the chain untouched.
            if (writeAction == null)
            {
                return;
            }

            // Store writes run in the background, one after another in the order they were
            // asked for, so the in-memory change applies at once. A failed write is only logged,
            // and memory and store can then differ.
            lock (_personalWordsLock) _pendingWrites = _pendingWrites.ContinueWith(_ =>
            {
                try
                {
                    writeAction();
                }
                catch (Exception ex)
                {
                    AppLogger.Message("autocorrect", "WARN: Learning store write failed: " + ex.Message);
                }
            }, TaskScheduler.Default);
        }

        private void LoadExternalLexiconAsync()
        {
            // Runs on a thread-pool thread so file and network work stays off the constructor's
            // caller.
            System.Threading.ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    var localDataDir = AppPaths.GetAppDataDirectory();
                    Directory.CreateDirectory(localDataDir);

                    // Source order: an existing local copy, else a copy of the bundled resource,
                    // else a download from the URL in the environment variable; whichever succeeds
                    // is cached locally for later starts.
                    var localFile = System.IO.Path.Combine(localDataDir, "sinhala_lexicon.txt");
                    var bundledFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "sinhala_words_singlish.txt");
                    // An unset or blank variable skips the download.
                    var url = Environment.GetEnvironmentVariable("SINHALA_LEXICON_URL") ?? string.Empty;

                    if (!File.Exists(localFile) && File.Exists(bundledFile))
                    {
                        File.Copy(bundledFile, localFile, overwrite: true);
                    }

                    if (!File.Exists(localFile) && !string.IsNullOrWhiteSpace(url))
                    {
                        // Keep startup resilient: bounded timeout and best-effort only.
                        using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(8) })
                        {
                            // Blocks this worker thread for at most the 8-second timeout; an empty
                            // response is not saved.
                            var text = client.GetStringAsync(url).GetAwaiter().GetResult();
                            if (!string.IsNullOrWhiteSpace(text))
                            {
                                File.WriteAllText(localFile, text);
                            }
                        }
                    }

                    if (!File.Exists(localFile))
                    {
                        return;
                    }

                    // One word per line: lines are trimmed, blank ones dropped and repeats
                    // removed, keeping file order for ranking.
                    var words = File.ReadAllLines(localFile)
                        .Select(l => l?.Trim())
                        .Where(l => !string.IsNullOrWhiteSpace(l))
                        .Distinct()
                        .ToArray();

                    // An empty list leaves the dictionary unchanged.
                    if (words.Length == 0)
                    {
                        return;
                    }

                    lock (_personalWordsLock)
                    {
                        // Ranks start at 1000 and rise in file order, so extra-list words rank
                        // below every core word. Words already in the dictionary keep their core
                        // rank. The words go into a copy that then replaces the dictionary, so
                        // lookups running meanwhile keep reading an unchanged one.
                        int rank = 1000;
                        var wordFreq = new Dictionary<string, int>(_wordFreq);
                        foreach (var word in words)
                        {
                            if (!wordFreq.ContainsKey(word!))
                            {
                                wordFreq[word!] = rank++;
                            }
                        }
                        _wordFreq = wordFreq;
                    }

                    AppLogger.Message("autocorrect", $"Loaded external Sinhala lexicon: {words.Length} words.");
                }
                catch (Exception ex)
                {
                    // Any failure, such as a timeout or an unreadable file, is only logged; the
                    // dictionary keeps whatever it held before.
                    AppLogger.Message("autocorrect", "WARN: External lexicon load failed: " + ex.Message);
                }
            });
        }
    }
}
