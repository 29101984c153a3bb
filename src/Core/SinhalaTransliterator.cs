/*
 * Converts romanized Sinhala typing into Sinhala Unicode, suggests words for a typed prefix, and
 * converts Sinhala Unicode into a legacy 8-bit font encoding. BuildInputMap layers several key
 * tables into one dictionary, and Transliterate walks the input matching the longest key it can
 * find in _sorted. Convert checks WordDictionary for the whole word before transliterating, and
 * GetSuggestions merges the transliteration, dictionary prefix matches and autocorrect results.
 * ConvertToLegacy reads the static LegacyMapDict, which AddLegacyFamilyOverride fills. It first
 * tries the rakaransaya/yansaya conjunct builders at each position, then falls back to
 * longest-substring lookup.
 */
using System.Text;

namespace SinKey.Core;

public partial class SinhalaTransliterator
{
    private AppSettings _settings;
    public SinhalaTransliterator(AppSettings settings)
    {
        _settings = settings;
        // _sorted is the shared static InputMap array rather than a copy: longest key first, and
        // among keys of equal length the order BuildInputMap produced.
        _sorted = InputMap;
    }

    private readonly (string L, string S)[] _sorted;

    /// <summary>
    /// These four characters let TryConvertConjunct recognise the consonant + virama + zero-width
    /// joiner + ර/ය spelling of a conjunct.
    /// </summary>
    private const char SinhalaVirama = '්';
    private const char ZeroWidthJoiner = '\u200D';
    private const char SinhalaRa = 'ර';
    private const char SinhalaYa = 'ය';

    /// <summary>
    /// Builds the romanized-key-to-Sinhala table in one dictionary, where each step overwrites
    /// earlier entries that have the same key. The steps run in order: KeyMap entries, aliases, the
    /// ja'/ngja' letter swap, the fixed vowel and consonant table, generated consonant families,
    /// then the hand-written conjuncts. The hand-written conjuncts come last, so they win every
    /// collision.
    /// </summary>
    private static IEnumerable<(string L, string S)> BuildInputMap()
    {
        // The ordinal comparer keeps case-distinct keys apart, so "k" (ක) and "K" (ඛ) are separate
        // entries.
        var map = new Dictionary<string, string>(StringComparer.Ordinal);

        foreach (var pair in KeyMap)
        {
            map[pair.Key] = pair.Sinhala;
        }

        // Compatibility aliases: ee -> ea and oo -> oa, only where the alias is not already defined.
        foreach (var pair in KeyMap)
        {
            var L=pair.Key; var S=pair.Sinhala;
            // Aliases come only from KeyMap entries, before the later steps add their keys, so
            // keys those steps add get no alias. When two KeyMap keys give the same alias, the
            // earlier one in KeyMap order keeps it.
            AddAlias(map,L,S,"ee","ea");
            AddAlias(map,L,S,"oo","oa");
        }

        // ja' keys produce ඦ, ngja' keys produce ඣ.
        foreach (var key in map.Keys.ToArray())
        {
            // "ngja'" does not start with "ja'", so the two branches never touch the same key.
            // These swaps only affect entries present at this point; later steps assign "ja'" and
            // "ngja'" again.
            if (key.StartsWith("ja'", StringComparison.Ordinal)) map[key] = map[key].Replace('ඣ', 'ඦ');
            else if (key.StartsWith("ngja'", StringComparison.Ordinal)) map[key] = map[key].Replace('ඦ', 'ඣ');
        }

        // Fixed Sinhala keyboard table for vowels and base consonants.
        ApplyRequiredUserMappings(map);
        // Complete conglomerate generation.
        ApplyCompleteSinhalaFamilies(map);
        // Hand-written common conjunct spellings. These take priority over generated forms.
        ApplyCommonConjunctMappings(map);

        // Entries are yielded in dictionary enumeration order, which is not sorted by key length;
        // InputMap sorts them longest first, so this order only decides among keys of equal
        // length.
        return map.Select(kv => (kv.Key, kv.Value));
    }

    /// <summary>
    /// Each row gives a hal key, a base key and the letter, and AddConsonantFamily expands the row
    /// into its full set of syllable keys. "ksh" is added after the loop with a two-letter written
    /// conjunct as its letter.
    /// </summary>
    private static void ApplyCompleteSinhalaFamilies(Dictionary<string,string> map)
    {
        var consonants = new (string hal, string baseKey, string si)[]
        {
            ("k","ka","ක"),("c","ca","ක"),("K","Ka","ඛ"),("g","ga","ග"),("G","Ga","ඝ"),("g'","ga'","ඟ"),("Z'","Z","ඞ"),
            ("ch","cha","ච"),("CH","CHa","ඡ"),("j","ja","ජ"),("ngj'","ngja'","ඣ"),("ngj","ngja","ඤ"),("NGJ","NGJa","ඥ"),
            ("j'","ja'","ඦ"),("t","ta","ට"),("T","Ta","ඨ"),("d","da","ඩ"),("D","Da","ඪ"),("d'","da'","ඬ"),("N","Na","ණ"),
            ("th","tha","ත"),("TH","THa","ථ"),("dh","dha","ද"),("DH","DHa","ධ"),("dh'","dha'","ඳ"),("n","na","න"),
            ("p","pa","ප"),("P","Pa","ඵ"),("b","ba","බ"),("B","Ba","භ"),("b'","ba'","ඹ"),("m","ma","ම"),("y","ya","ය"),
            ("r","ra","ර"),("l","la","ල"),("L","La","ළ"),("w","wa","ව"),("v","va","ව"),("sh","sha","ශ"),("SH","SHa","ෂ"),
            ("s","sa","ස"),("h","ha","හ"),("f","fa","ෆ")
        };
        foreach (var c in consonants)
        {
            AddConsonantFamily(map,c.hal,c.baseKey,c.si,true);
        }
        AddConsonantFamily(map,"ksh","ksha","ක්ෂ",false);
    }

    /// <summary>
    /// Writes keys in two shapes. Vowels that extend the inherent a (aa, ae, aee, ai, au, anusvara
    /// x, visarga X) hang off the base key; the other vowel signs hang off the hal key. For
    /// ("k","ka","ක"): "k"→ක්, "ka"→ක, "kaa"→කා, "kaee"→කෑ, "ki"→කි, "kru"→කෘ, "ke"→කෙ, "kai"→කෛ,
    /// "kax"→කං, "kra"→the rakaransaya form, "kya"→the yansaya form, "kwa"→ක්ව.
    /// </summary>
    private static void AddConsonantFamily(Dictionary<string,string> map,string halKey,string baseKey,string sinhala,bool halAlreadyIncluded=true)
    {
        string hal=halAlreadyIncluded?sinhala+"්" : sinhala+"්";
        map[halKey]=hal; map[baseKey]=sinhala;
        // Long a and ae forms on the base key.
        map[baseKey+"a"]=sinhala+"ා"; map[baseKey+"e"]=sinhala+"ැ"; map[baseKey+"ee"]=sinhala+"ෑ";
        // i/ii, u/uu and ru/ruu dependent vowels on the hal key.
        map[halKey+"i"]=sinhala+"ි"; map[halKey+"ii"]=sinhala+"ී"; map[halKey+"u"]=sinhala+"ු"; map[halKey+"uu"]=sinhala+"ූ";
        map[halKey+"ru"]=sinhala+"ෘ"; map[halKey+"ruu"]=sinhala+"ෲ";
        // Kombuwa vowels; ai and au are typed on the base key.
        map[halKey+"e"]=sinhala+"ෙ"; map[halKey+"ee"]=sinhala+"ේ"; map[baseKey+"i"]=sinhala+"ෛ"; map[halKey+"o"]=sinhala+"ො"; map[halKey+"oo"]=sinhala+"ෝ"; map[baseKey+"u"]=sinhala+"ෞ";
        map[baseKey+"x"]=sinhala+"ං"; map[baseKey+"X"]=sinhala+"ඃ";
        // Rakaransaya and yansaya conjuncts with their dependent vowels.
        AddConjunctFamily(map,halKey+"r",sinhala+"්\u200Dර",false);
        // Yansaya u keys such as "kyu" collide with nothing, so they are included.
        AddConjunctFamily(map,halKey+"y",sinhala+"්\u200Dය",true);
        // Consonant + hal + ව.
        map[halKey+"wa"]=sinhala+"්ව";
    }
    /// <summary>
    /// Unlike AddConsonantFamily, every vowel key attaches to the same prefix and uses the
    /// independent-vowel spelling. For example, "kr"+"a" is the bare conjunct and "kr"+"ai" is the
    /// conjunct plus ෛ.
    /// </summary>
    private static void AddConjunctFamily(Dictionary<string,string> map,string keyPrefix,string conjunct,bool includeUForms)
    {
        // Inherent open syllable: Ya/Ra conjunct followed directly by A.
        map[keyPrefix+"a"]=conjunct;
        // Dependent vowels are separate Sinhala characters and can follow the ring/line sign independently.
        map[keyPrefix+"aa"]=conjunct+"ා";
        map[keyPrefix+"ae"]=conjunct+"ැ";
        map[keyPrefix+"aee"]=conjunct+"ෑ";
        map[keyPrefix+"i"]=conjunct+"ි";
        map[keyPrefix+"ii"]=conjunct+"ී";
        if(includeUForms) { map[keyPrefix+"u"]=conjunct+"ු"; map[keyPrefix+"uu"]=conjunct+"ූ"; }
        map[keyPrefix+"e"]=conjunct+"ෙ"; map[keyPrefix+"ee"]=conjunct+"ේ"; map[keyPrefix+"ai"]=conjunct+"ෛ";
        map[keyPrefix+"o"]=conjunct+"ො"; map[keyPrefix+"oo"]=conjunct+"ෝ"; map[keyPrefix+"au"]=conjunct+"ෞ";
    }

    private static void ApplyCommonConjunctMappings(Dictionary<string,string> map)
    {
        // These override generated variants with normally accepted Sinhala spellings.
        map["sri"]="ශ්\u200Dරී";
        map["shrii"]="ශ්\u200Dරී";
        map["jjha"]="ජ්ඣ";
        map["jngja"]="ජ්ඤ";
        map["NGJngja"]="ඥ්ඤ";
        // These keys join the hal consonant and the following letter directly, with no zero-width
        // joiner.
        map["ndda"]="න්ඩ";
        map["nddaa"]="න්ඩා";
        map["nddi"]="න්ඩි";
        map["nddu"]="න්ඩු";
        map["dh'dha"]="ඳ්ධ";
        // The r-first keys put a joiner after ර්; concatenating the "r" and "ka" entries would
        // give ර්ක without it.
        map["rka"]="ර්\u200Dක";
        map["rga"]="ර්\u200Dග";
        map["rtha"]="ර්\u200Dත";
        map["rdha"]="ර්\u200Dද";
    }

    /// <summary>
    /// Runs before the families, and each consonant key here is written again by AddConsonantFamily
    /// with the same letter. The independent vowels, the ERU/IRU forms and x/X have no family key,
    /// so they keep the values given here.
    /// </summary>
    private static void ApplyRequiredUserMappings(Dictionary<string, string> map)
    {
        // Fixed typing table for independent vowels, signs and base consonants.
        var vowels = new[]{("a","අ"),("aa","ආ"),("ae","ඇ"),("aee","ඈ"),("i","ඉ"),("ii","ඊ"),("u","උ"),("uu","ඌ"),
            ("ERU","ඍ"),("ERU'","ඎ"),("IRU","ඏ"),("IRU'","ඐ"),
            ("e","එ"),("ee","ඒ"),("ai","ඓ"),("o","ඔ"),("oo","ඕ"),("au","ඖ"),("x","ං"),("X","ඃ")};
        foreach (var (v, si) in vowels) map[v] = si;

        var consonants = new[]{
            ("ga","ග"),("Ga","ඝ"),("ga'","ඟ"),("da","ඩ"),("Da","ඪ"),("da'","ඬ"),
            ("dha","ද"),("DHa","ධ"),("dha'","ඳ"),("ba","බ"),("Ba","භ"),("ba'","ඹ"),
            ("ja","ජ"),("ngja'","ඣ"),("ja'","ඦ"),("ka","ක"),("ca","ක"),("Ka","ඛ"),
            ("ta","ට"),("Ta","ඨ"),("tha","ත"),("THa","ථ"),("na","න"),("Na","ණ"),
            ("cha","ච"),("CHa","ඡ"),("pa","ප"),("Pa","ඵ"),("sha","ශ"),("SHa","ෂ"),
            ("la","ල"),("La","ළ"),("Lu","ළු"),("dhu","දු"),("ma","ම"),("wa","ව"),
            ("va","ව"),("sa","ස"),("ha","හ"),("ya","ය"),("ra","ර"),("ngja","ඤ"),
            ("NGJa","ඥ"),("Z","ඞ"),("fa","ෆ")};
        foreach (var (k, si) in consonants) map[k] = si;
    }

    /// <summary>
    /// Example: latin "kee" with suffix "ee" gives alias "ke"+"ea" = "kea", mapped to the same
    /// Sinhala. Keys not ending in the suffix are skipped, and an alias key that already exists is
    /// never overwritten.
    /// </summary>
    private static void AddAlias(Dictionary<string, string> map, string latin, string sinhala, string suffix, string aliasSuffix)
    {
        if (!latin.EndsWith(suffix, StringComparison.Ordinal)) return;
        var alias = latin[..^suffix.Length] + aliasSuffix;
        if (!map.ContainsKey(alias)) map[alias] = sinhala;
    }

    public string Convert(string latin)
    {
        // Null and empty input are returned unchanged.
        if (string.IsNullOrEmpty(latin)) return latin;
        // The whole input must equal a dictionary key, ignoring case; partial words go through
        // Transliterate.
        if (WordDictionary.TryGetValue(latin, out var word)) return word;
        return Transliterate(latin);
    }

    /// <summary>
    /// Uses greedy longest match. At each position it walks _sorted from the longest keys down and
    /// takes the first key that matches ordinally, which makes matching case-sensitive. So "kaa"
    /// becomes කා in one step rather than "ka" (ක) followed by "a" (අ). Each position may scan the
    /// whole key list, so cost grows with input length times key count.
    /// </summary>
    public string Transliterate(string latin)
    {
        if (string.IsNullOrEmpty(latin)) return latin;
        var sb = new StringBuilder();
        int i = 0;
        while (i < latin.Length)
        {
            bool matched = false;
            foreach (var p in _sorted)
            {
                var key = p.L;
                var val = p.S;
                // A key longer than the remaining input cannot match here, so it is skipped before
                // comparing.
                if (key.Length > latin.Length - i)
                    continue;

                if (string.CompareOrdinal(latin, i, key, 0, key.Length) == 0)
                {
                    sb.Append(val);
                    i += key.Length;
                    matched = true;
                    break;
                }
            }

            if (!matched)
            {
                // A character that no key starts with is copied unchanged and the scan moves one
                // character on.
                sb.Append(latin[i]);
                i++;
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// Collects candidates in a fixed order: the transliteration of the prefix, then WordDictionary
    /// values whose key starts with the prefix, then autocorrect words for the transliteration. It
    /// then ranks the candidates and keeps the first max.
    /// </summary>
    public string[] GetSuggestions(string prefix, int max)
    {
        if (string.IsNullOrEmpty(prefix)) return Array.Empty<string>();
        // max must not be negative: List<T>(int) throws ArgumentOutOfRangeException for a negative
        // capacity. With max = 0 the loop stops after one dictionary word, and Take(0) returns an
        // empty array.
        var list = new List<string>(max * 3);
        var partial = Transliterate(prefix);
        if (!string.IsNullOrEmpty(partial)) list.Add(partial);

        foreach (var kv in WordDictionary)
        {
            // Key matching ignores case here, as in Convert; dictionary words
            // stop at max entries, leaving room for the autocorrect words.
            if (kv.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && !list.Contains(kv.Value))
            {
                list.Add(kv.Value);
                // The count includes the transliteration added first, so with max = 5 at most four
                // dictionary words join.
                if (list.Count >= max) break;
            }
        }

        if (!string.IsNullOrWhiteSpace(partial))
        {
            // Asks autocorrect for at least 12 candidates. With max = 5 that is 12 and additions
            // stop at 15 entries; with max = 10 it is 20 and they stop at 30.
            var extra = SinhalaAutoCorrect.Instance.GetSuggestions(partial, Math.Max(max * 2, 12));
            foreach (var word in extra)
            {
                if (!list.Contains(word)) list.Add(word);
                if (list.Count >= max * 3) break;
            }
        }

        // Words that begin with the transliteration sort first, because true ranks above false in
        // descending order. Within each group shorter words come first. LINQ ordering is stable,
        // so ties keep insertion order and dictionary words stay ahead of autocorrect words of the
        // same length.
        return list
            .Distinct()
            .OrderByDescending(w => !string.IsNullOrEmpty(partial) && w.StartsWith(partial, StringComparison.Ordinal))
            .ThenBy(w => w.Length)
            .Take(max)
            .ToArray();
    }

    /// <summary>
    /// Returns WordDictionary itself rather than a copy.
    /// </summary>
    public IReadOnlyDictionary<string, string> GetDictionary() => WordDictionary;

    /// <summary>
    /// Returns the KeyMap array itself rather than a copy.
    /// </summary>
    public (string L, string S)[] GetKeyMap() => KeyMap;

    private static bool TryConvertConjunct(string unicode, int index, out string? legacy, out int consumed)
    {
        legacy = null;
        consumed = 0;
        // Four characters are needed from index, so index + 3 must be a valid position; shorter
        // tails fall through.
        if (index + 3 >= unicode.Length) return false;

        if (unicode[index + 1] != SinhalaVirama || unicode[index + 2] != ZeroWidthJoiner)
            return false;

        // Logical Unicode spelling: consonant + ් + ZWJ + ර/ය, followed by at most one
        // dependent sign. Detected before the standard single-consonant path.
        char baseConsonant = unicode[index];
        char raOrYa = unicode[index + 3];
        if (raOrYa != SinhalaRa && raOrYa != SinhalaYa) return false;

        int tail = index + 4;
        char vowelSign = '\0';
        // Only one dependent sign is consumed. A second one, such as ං after ා, is left for the
        // substring walker.
        if (tail < unicode.Length && IsSinhalaDependentSign(unicode[tail]))
        {
            vowelSign = unicode[tail];
            tail++;
        }

        bool handled = raOrYa == SinhalaRa
            ? TryBuildRakaransaya(baseConsonant, vowelSign, out legacy)
            : TryBuildYansaya(baseConsonant, vowelSign, out legacy);

        if (!handled) return false;

        consumed = tail - index;
        return true;
    }

    /// <summary>
    /// Dha has a dedicated legacy glyph and goes to its own builder. Other consonants try a
    /// consonant + kombuwa pair entry first, then build from the consonant's own legacy value.
    /// </summary>
    private static bool TryBuildRakaransaya(char consonant, char vowelSign, out string? legacy)
    {
        if (consonant == 'ද')
            return TryBuildRakaransaya_Legacy_Dha(out legacy, vowelSign);

        // Kombuwa vowels: look up the consonant + vowel pair first and append the
        // rakaransaya mark, before falling back to the standalone consonant mapping.
        if (vowelSign is 'ෙ' or 'ේ' or 'ෛ' or 'ො' or 'ෝ' or 'ෞ')
        {
            // The key is only two characters, consonant plus vowel sign; it
            // matches the consonant + sign entries that AddLegacyFamilyOverride writes.
            var pairKey = new string(new[] { consonant, vowelSign });
            if (LegacyMapDict.TryGetValue(pairKey, out var specialized))
            {
                specialized = NormalizeLegacyOutput(specialized);
                // The rakaransaya mark follows the consonant, before the vowel's tail, e.g.
                // "f" + base + "%" for ෙ and "f" + base + "%d" for ො.
                var tail = vowelSign switch { 'ො' => "d", 'ෝ' => "da", 'ෞ' => "!", _ => string.Empty };
                legacy = specialized[..^tail.Length] + "%" + tail;
                return true;
            }
        }

        // A consonant with no LegacyMapDict entry fails the whole conjunct, so the caller falls
        // back to ordinary lookup.
        if (!LegacyMapDict.TryGetValue(consonant.ToString(), out var baseLegacy))
        {
            legacy = null;
            return false;
        }

        baseLegacy = NormalizeLegacyOutput(baseLegacy);

        // "%" follows the consonant in every branch. Kombuwa signs put "f", or "ff" for ෛ, in
        // front of the consonant; other signs append their mark after "%".
        switch (vowelSign)
        {
            case '\0':
            case SinhalaVirama:
                legacy = baseLegacy + "%";
                return true;
            case 'ා':
                legacy = baseLegacy + "%d";
                return true;
            case 'ැ':
                legacy = baseLegacy + "%e";
                return true;
            case 'ෑ':
                legacy = baseLegacy + "%E";
                return true;
            case 'ි':
                legacy = baseLegacy + "%s";
                return true;
            case 'ී':
                legacy = baseLegacy + "%S";
                return true;
            case 'ු':
                legacy = baseLegacy + "%q";
                return true;
            case 'ූ':
                legacy = baseLegacy + "%Q";
                return true;
            case 'ෘ':
                legacy = baseLegacy + "%D";
                return true;
            case 'ෲ':
                legacy = baseLegacy + "%DD";
                return true;
            case 'ෙ':
                legacy = "f" + baseLegacy + "%";
                return true;
            case 'ේ':
                legacy = "f" + baseLegacy + "a" + "%";
                return true;
            case 'ෛ':
                legacy = "ff" + baseLegacy + "%";
                return true;
            case 'ො':
                legacy = "f" + baseLegacy + "%d";
                return true;
            case 'ෝ':
                legacy = "f" + baseLegacy + "%da";
                return true;
            case 'ෞ':
                legacy = "f" + baseLegacy + "%!";
                return true;
            case 'ං':
                legacy = baseLegacy + "%x";
                return true;
            case 'ඃ':
                legacy = baseLegacy + "%#";
                return true;
            default:
                legacy = null;
                return false;
        }
    }

    // Dha + rakaransaya has its own legacy glyph "ø". Kombuwa modifiers precede it,
    // other vowel signs follow it.
    private static bool TryBuildRakaransaya_Legacy_Dha(out string? legacy, char vowelSign)
    {
        // No LegacyMapDict lookup is made, so this path succeeds even when ද has no entry. The
        // marks around "ø" are the same letters the other builders use.
        switch (vowelSign)
        {
            case '\0':
            case SinhalaVirama:
                legacy = "ø";
                return true;

            case 'ා':
                legacy = "ø" + "d";
                return true;
            case 'ැ':
                legacy = "ø" + "e";
                return true;
            case 'ෑ':
                legacy = "ø" + "E";
                return true;
            case 'ි':
                legacy = "ø" + "s";
                return true;
            case 'ී':
                legacy = "ø" + "S";
                return true;
            case 'ු':
                legacy = "ø" + "q";
                return true;
            case 'ූ':
                legacy = "ø" + "Q";
                return true;
            case 'ෘ':
                legacy = "ø" + "D";
                return true;
            case 'ෲ':
                legacy = "ø" + "DD";
                return true;

            // Kombuwa modifiers are independent characters to the left.
            case 'ෙ':
                legacy = "f" + "ø";
                return true;
            case 'ේ':
                legacy = "f" + "ø" + "a";
                return true;
            case 'ෛ':
                legacy = "ff" + "ø";
                return true;
            case 'ො':
                legacy = "f" + "ø" + "d";
                return true;
            case 'ෝ':
                legacy = "f" + "ø" + "da";
                return true;
            case 'ෞ':
                legacy = "f" + "ø" + "!";
                return true;

            // Anusvara/visarga are typed after these 8-bit font modifier sequences.
            case 'ං':
                legacy = "ø" + "x";
                return true;
            case 'ඃ':
                legacy = "ø" + "#";
                return true;

            default:
                legacy = null;
                return false;
        }
    }

    private static bool TryBuildYansaya(char consonant, char vowelSign, out string? legacy)
    {
        if (!LegacyMapDict.TryGetValue(consonant.ToString(), out var baseLegacy))
        {
            legacy = null;
            return false;
        }

        baseLegacy = NormalizeLegacyOutput(baseLegacy);

        switch (vowelSign)
        {
            case '\0':
            case SinhalaVirama:
                legacy = baseLegacy + "H";
                return true;
            case 'ා':
                legacy = baseLegacy + "H" + "d";
                return true;
            case 'ැ':
                legacy = baseLegacy + "H" + "e";
                return true;
            case 'ෑ':
                legacy = baseLegacy + "H" + "E";
                return true;
            case 'ි':
                legacy = baseLegacy + "H" + "s";
                return true;
            case 'ී':
                legacy = baseLegacy + "H" + "S";
                return true;
            case 'ු':
                legacy = baseLegacy + "H" + "q";
                return true;
            case 'ූ':
                legacy = baseLegacy + "H" + "Q";
                return true;
            case 'ෘ':
                legacy = baseLegacy + "H" + "D";
                return true;
            case 'ෲ':
                legacy = baseLegacy + "H" + "DD";
                return true;
            case 'ෙ':
                legacy = "f" + baseLegacy + "H";
                return true;
            case 'ේ':
                legacy = "f" + baseLegacy + "H" + "a";
                return true;
            case 'ෛ':
                legacy = "ff" + baseLegacy + "H";
                return true;
            case 'ො':
                legacy = "f" + baseLegacy + "H" + "d";
                return true;
            case 'ෝ':
                legacy = "f" + baseLegacy + "H" + "da";
                return true;
            case 'ෞ':
                legacy = "f" + baseLegacy + "H" + "!";
                return true;
            case 'ං':
                legacy = baseLegacy + "H" + "x";
                return true;
            case 'ඃ':
                legacy = baseLegacy + "H" + "#";
                return true;
            default:
                legacy = null;
                return false;
        }
    }

    /// <summary>
    /// Lists the 17 signs TryConvertConjunct may consume after a conjunct; any other character ends
    /// the cluster.
    /// </summary>
    private static bool IsSinhalaDependentSign(char ch) =>
        ch is 'ං' or 'ඃ' or 'ා' or 'ැ' or 'ෑ' or 'ි' or 'ී' or 'ු' or 'ූ' or 'ෘ' or 'ෙ' or 'ේ' or 'ෛ' or 'ො' or 'ෝ' or 'ෞ' or 'ෲ';
    // Kombuwa vowels are written before the whole legacy conjunct.
    private static bool IsKombuwaVowel(char ch) =>
        ch is 'ෙ' or 'ේ' or 'ෛ' or 'ො' or 'ෝ' or 'ෞ';
    /// <summary>
    /// Scans left to right, trying the conjunct builders, then the longest LegacyMapDict key from 7
    /// down to 1 characters, then a raw copy. Longest first lets "කා" map as one entry instead of ක
    /// plus a stray ා. The conjunct check must come first, or the two-character "ක්" entry would
    /// match and leave the ZWJ and ර to be converted separately.
    /// </summary>
    public string ConvertToLegacy(string unicode)
    {
        if (string.IsNullOrEmpty(unicode)) return unicode;
        var sb = new StringBuilder();
        int i = 0;
        while (i < unicode.Length)
        {
            bool matched = false;

            // Rakaransaya/yansaya conjuncts are handled before the regular substring walker.
            if (TryConvertConjunct(unicode, i, out var conjunct, out var consumed))
            {
                sb.Append(conjunct);
                i += consumed;
                continue;
            }
            // Each length tried allocates a Substring. Lengths above 7 are never tried, so a
            // longer LegacyMapDict key cannot match here.
            for (int len = 7; len >= 3; len--)
            {
                if (i + len > unicode.Length) continue;
                var chunk = unicode.Substring(i, len);
                if (LegacyMapDict.TryGetValue(chunk, out var mapped))
                {
                    sb.Append(NormalizeLegacyOutput(mapped));
                    i += len;
                    matched = true;
                    break;
                }
            }

            if (!matched)
            {
                // Two- and one-character keys, such as a consonant with its sign or a bare
                // consonant, are tried only after every longer length has failed.
                for (int len = 2; len >= 1; len--)
                {
                    if (i + len > unicode.Length) continue;
                    var chunk = unicode.Substring(i, len);
                    if (LegacyMapDict.TryGetValue(chunk, out var mapped))
                    {
                        sb.Append(NormalizeLegacyOutput(mapped));
                        i += len; matched = true; break;
                    }
                }
            }

            if (!matched)
            {
                // Fallback to raw copy
                sb.Append(unicode[i]);
                i++;
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// Writes 19 entries for one consonant, overwriting existing values: the bare letter, each of
    /// the 17 dependent signs, and the virama form. Kombuwa entries put "f", or "ff" for ෛ, before
    /// legacyBase and any tail after it. TryBuildRakaransaya relies on that tail when it inserts
    /// "%".
    /// </summary>
    private static void AddLegacyFamilyOverride(string sinhala, string legacyBase)
    {
        // Final-consonant/dependent modifiers keep the specifically chosen chart base.
        LegacyMapDict[sinhala] = legacyBase;
        LegacyMapDict[sinhala + "ා"] = legacyBase + "d";
        LegacyMapDict[sinhala + "ැ"] = legacyBase + "e";
        LegacyMapDict[sinhala + "ෑ"] = legacyBase + "E";
        LegacyMapDict[sinhala + "ි"] = legacyBase + "s";
        LegacyMapDict[sinhala + "ී"] = legacyBase + "S";
        LegacyMapDict[sinhala + "ු"] = legacyBase + "q";
        LegacyMapDict[sinhala + "ූ"] = legacyBase + "Q";
        LegacyMapDict[sinhala + "ෘ"] = legacyBase + "D";
        LegacyMapDict[sinhala + "ෲ"] = legacyBase + "DD";
        LegacyMapDict[sinhala + "ෙ"] = "f" + legacyBase;
        LegacyMapDict[sinhala + "ේ"] = "f" + legacyBase + "a";
        LegacyMapDict[sinhala + "ෛ"] = "ff" + legacyBase;
        LegacyMapDict[sinhala + "ො"] = "f" + legacyBase + "d";
        LegacyMapDict[sinhala + "ෝ"] = "f" + legacyBase + "da";
        LegacyMapDict[sinhala + "ෞ"] = "f" + legacyBase + "!";
        LegacyMapDict[sinhala + "ං"] = legacyBase + "x";
        LegacyMapDict[sinhala + "ඃ"] = legacyBase + "#";
        // The virama form appends "a", the same trailing mark the ේ entry uses after "f".
        LegacyMapDict[sinhala + "්"] = legacyBase + "a";
    }


    // Legacy font output has no code points for Sinhala Unicode characters, so any that
    // remain in a mapped value are stripped instead of being emitted.
    private static string NormalizeLegacyOutput(string? legacy)
    {
        // Null and empty values are returned as they are.
        if (string.IsNullOrEmpty(legacy)) return legacy;
        bool hasSinhala = false;
        // The first pass checks for any character in U+0D80–U+0DFF, the Sinhala block, so values
        // without one are returned without building a new string. For example, "fක%" becomes "f%".
        foreach (char c in legacy) if (c is >= '\u0D80' and <= '\u0DFF') { hasSinhala = true; break; }
        if (!hasSinhala) return legacy;

        var sb = new StringBuilder(legacy.Length);
        foreach (char c in legacy)
        {
            if (c is < '\u0D80' or > '\u0DFF') sb.Append(c);
        }
        return sb.ToString();
    }
}
