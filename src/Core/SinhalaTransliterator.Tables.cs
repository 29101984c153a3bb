/*
 * Static lookup data shared by every instance of the class. KeyMap lists Latin key sequences and
 * the Unicode Sinhala text each produces. LegacyMap lists Unicode Sinhala syllables and their
 * legacy key codes; the static constructor copies it into LegacyMapDict and then writes hand-set
 * entries over it. WordDictionary maps whole Latin words, ignoring case, to finished Sinhala
 * words. All field initializers in this file, including the empty LegacyMapDict, WordDictionary
 * and InputMap, run before the constructor body fills the dictionary.
 */
namespace SinKey.Core;

public partial class SinhalaTransliterator
{
    private static readonly (string Key, string Sinhala)[] KeyMap =
    [
        // Clustered r and y keys
        ("kru", "\u0D9A\u0DD8"), ("cru", "\u0D9A\u0DD8"), ("kruu", "\u0D9A\u0DF2"), ("cruu", "\u0D9A\u0DF2"),
        ("kra", "\u0D9A\u0DCA\u200D\u0DBB"), ("cra", "\u0D9A\u0DCA\u200D\u0DBB"), ("kraa", "\u0D9A\u0DCA\u200D\u0DBB\u0DCF"), ("craa", "\u0D9A\u0DCA\u200D\u0DBB\u0DCF"), ("krae", "\u0D9A\u0DCA\u200D\u0DBB\u0DD0"), ("crae", "\u0D9A\u0DCA\u200D\u0DBB\u0DD0"), ("kraee", "\u0D9A\u0DCA\u200D\u0DBB\u0DD1"), ("craee", "\u0D9A\u0DCA\u200D\u0DBB\u0DD1"), ("krai", "\u0D9A\u0DCA\u200D\u0DBB\u0DDB"), ("crai", "\u0D9A\u0DCA\u200D\u0DBB\u0DDB"), ("krau", "\u0D9A\u0DCA\u200D\u0DBB\u0DDE"), ("crau", "\u0D9A\u0DCA\u200D\u0DBB\u0DDE"), ("kri", "\u0D9A\u0DCA\u200D\u0DBB\u0DD2"), ("cri", "\u0D9A\u0DCA\u200D\u0DBB\u0DD2"), ("krii", "\u0D9A\u0DCA\u200D\u0DBB\u0DD3"), ("crii", "\u0D9A\u0DCA\u200D\u0DBB\u0DD3"), ("kre", "\u0D9A\u0DCA\u200D\u0DBB\u0DD9"), ("cre", "\u0D9A\u0DCA\u200D\u0DBB\u0DD9"), ("kree", "\u0D9A\u0DCA\u200D\u0DBB\u0DDA"), ("cree", "\u0D9A\u0DCA\u200D\u0DBB\u0DDA"), ("kro", "\u0D9A\u0DCA\u200D\u0DBB\u0DDC"), ("cro", "\u0D9A\u0DCA\u200D\u0DBB\u0DDC"), ("kroo", "\u0D9A\u0DCA\u200D\u0DBB\u0DDD"), ("croo", "\u0D9A\u0DCA\u200D\u0DBB\u0DDD"),
        ("kya", "\u0D9A\u0DCA\u200D\u0DBA"), ("cya", "\u0D9A\u0DCA\u200D\u0DBA"), ("kyaa", "\u0D9A\u0DCA\u200D\u0DBA\u0DCF"), ("cyaa", "\u0D9A\u0DCA\u200D\u0DBA\u0DCF"), ("kyae", "\u0D9A\u0DCA\u200D\u0DBA\u0DD0"), ("cyae", "\u0D9A\u0DCA\u200D\u0DBA\u0DD0"), ("kyaee", "\u0D9A\u0DCA\u200D\u0DBA\u0DD1"), ("cyaee", "\u0D9A\u0DCA\u200D\u0DBA\u0DD1"), ("kyi", "\u0D9A\u0DCA\u200D\u0DBA\u0DD2"), ("cyi", "\u0D9A\u0DCA\u200D\u0DBA\u0DD2"), ("kyii", "\u0D9A\u0DCA\u200D\u0DBA\u0DD3"), ("cyii", "\u0D9A\u0DCA\u200D\u0DBA\u0DD3"), ("kyu", "\u0D9A\u0DCA\u200D\u0DBA\u0DD4"), ("cyu", "\u0D9A\u0DCA\u200D\u0DBA\u0DD4"), ("kyuu", "\u0D9A\u0DCA\u200D\u0DBA\u0DD6"), ("cyuu", "\u0D9A\u0DCA\u200D\u0DBA\u0DD6"), ("kye", "\u0D9A\u0DCA\u200D\u0DBA\u0DD9"), ("cye", "\u0D9A\u0DCA\u200D\u0DBA\u0DD9"), ("kyee", "\u0D9A\u0DCA\u200D\u0DBA\u0DDA"), ("cyee", "\u0D9A\u0DCA\u200D\u0DBA\u0DDA"), ("kyo", "\u0D9A\u0DCA\u200D\u0DBA\u0DDC"), ("cyo", "\u0D9A\u0DCA\u200D\u0DBA\u0DDC"), ("kyoo", "\u0D9A\u0DCA\u200D\u0DBA\u0DDD"), ("cyoo", "\u0D9A\u0DCA\u200D\u0DBA\u0DDD"),
        // Basic vowel signs
        ("kaa", "\u0D9A\u0DCF"), ("caa", "\u0D9A\u0DCF"), ("kae", "\u0D9A\u0DD0"), ("cae", "\u0D9A\u0DD0"), ("kaee", "\u0D9A\u0DD1"), ("caee", "\u0D9A\u0DD1"),
        ("ki", "\u0D9A\u0DD2"), ("ci", "\u0D9A\u0DD2"), ("kii", "\u0D9A\u0DD3"), ("cii", "\u0D9A\u0DD3"),
        ("ku", "\u0D9A\u0DD4"), ("cu", "\u0D9A\u0DD4"), ("kuu", "\u0D9A\u0DD6"), ("cuu", "\u0D9A\u0DD6"),
        ("ke", "\u0D9A\u0DD9"), ("ce", "\u0D9A\u0DD9"), ("kee", "\u0D9A\u0DDA"), ("cee", "\u0D9A\u0DDA"),
        ("ko", "\u0D9A\u0DDC"), ("co", "\u0D9A\u0DDC"), ("koo", "\u0D9A\u0DDD"), ("coo", "\u0D9A\u0DDD"),
        ("kai", "\u0D9A\u0DDB"), ("cai", "\u0D9A\u0DDB"), ("kau", "\u0D9A\u0DDE"), ("cau", "\u0D9A\u0DDE"),
        ("kax", "\u0D9A\u0D82"), ("cax", "\u0D9A\u0D82"), ("kaX", "\u0D9A\u0D83"), ("caX", "\u0D9A\u0D83"),
        ("ka", "\u0D9A"), ("ca", "\u0D9A"), ("k", "\u0D9A\u0DCA"), ("c", "\u0D9A\u0DCA"),

        ("Kru", "\u0D9B\u0DD8"), ("Kruu", "\u0D9B\u0DF2"),
        ("Kra", "\u0D9B\u0DCA\u200D\u0DBB"), ("Kraa", "\u0D9B\u0DCA\u200D\u0DBB\u0DCF"), ("Krae", "\u0D9B\u0DCA\u200D\u0DBB\u0DD0"), ("Kraee", "\u0D9B\u0DCA\u200D\u0DBB\u0DD1"), ("Krai", "\u0D9B\u0DCA\u200D\u0DBB\u0DDB"), ("Krau", "\u0D9B\u0DCA\u200D\u0DBB\u0DDE"), ("Kri", "\u0D9B\u0DCA\u200D\u0DBB\u0DD2"), ("Krii", "\u0D9B\u0DCA\u200D\u0DBB\u0DD3"), ("Kre", "\u0D9B\u0DCA\u200D\u0DBB\u0DD9"), ("Kree", "\u0D9B\u0DCA\u200D\u0DBB\u0DDA"), ("Kro", "\u0D9B\u0DCA\u200D\u0DBB\u0DDC"), ("Kroo", "\u0D9B\u0DCA\u200D\u0DBB\u0DDD"),
        ("Kya", "\u0D9B\u0DCA\u200D\u0DBA"), ("Kyaa", "\u0D9B\u0DCA\u200D\u0DBA\u0DCF"), ("Kyae", "\u0D9B\u0DCA\u200D\u0DBA\u0DD0"), ("Kyaee", "\u0D9B\u0DCA\u200D\u0DBA\u0DD1"), ("Kyi", "\u0D9B\u0DCA\u200D\u0DBA\u0DD2"), ("Kyii", "\u0D9B\u0DCA\u200D\u0DBA\u0DD3"), ("Kyu", "\u0D9B\u0DCA\u200D\u0DBA\u0DD4"), ("Kyuu", "\u0D9B\u0DCA\u200D\u0DBA\u0DD6"), ("Kye", "\u0D9B\u0DCA\u200D\u0DBA\u0DD9"), ("Kyee", "\u0D9B\u0DCA\u200D\u0DBA\u0DDA"), ("Kyo", "\u0D9B\u0DCA\u200D\u0DBA\u0DDC"), ("Kyoo", "\u0D9B\u0DCA\u200D\u0DBA\u0DDD"),
        ("Kaa", "\u0D9B\u0DCF"), ("Kae", "\u0D9B\u0DD0"), ("Kaee", "\u0D9B\u0DD1"),
        ("Ki", "\u0D9B\u0DD2"), ("Kii", "\u0D9B\u0DD3"),
        ("Ku", "\u0D9B\u0DD4"), ("Kuu", "\u0D9B\u0DD6"),
        ("Ke", "\u0D9B\u0DD9"), ("Kee", "\u0D9B\u0DDA"),
        ("Ko", "\u0D9B\u0DDC"), ("Koo", "\u0D9B\u0DDD"),
        ("Kai", "\u0D9B\u0DDB"), ("Kau", "\u0D9B\u0DDE"),
        ("Kax", "\u0D9B\u0D82"), ("KaX", "\u0D9B\u0D83"),
        ("Ka", "\u0D9B"), ("K", "\u0D9B\u0DCA"),
        ("gru", "\u0D9C\u0DD8"), ("gruu", "\u0D9C\u0DF2"), ("gra", "\u0D9C\u0DCA\u200D\u0DBB"), ("graa", "\u0D9C\u0DCA\u200D\u0DBB\u0DCF"), ("grae", "\u0D9C\u0DCA\u200D\u0DBB\u0DD0"), ("graee", "\u0D9C\u0DCA\u200D\u0DBB\u0DD1"), ("grai", "\u0D9C\u0DCA\u200D\u0DBB\u0DDB"), ("grau", "\u0D9C\u0DCA\u200D\u0DBB\u0DDE"), ("gri", "\u0D9C\u0DCA\u200D\u0DBB\u0DD2"), ("grii", "\u0D9C\u0DCA\u200D\u0DBB\u0DD3"), ("gre", "\u0D9C\u0DCA\u200D\u0DBB\u0DD9"), ("gree", "\u0D9C\u0DCA\u200D\u0DBB\u0DDA"), ("gro", "\u0D9C\u0DCA\u200D\u0DBB\u0DDC"), ("groo", "\u0D9C\u0DCA\u200D\u0DBB\u0DDD"),
        ("gya", "\u0D9C\u0DCA\u200D\u0DBA"), ("gyaa", "\u0D9C\u0DCA\u200D\u0DBA\u0DCF"), ("gyae", "\u0D9C\u0DCA\u200D\u0DBA\u0DD0"), ("gyaee", "\u0D9C\u0DCA\u200D\u0DBA\u0DD1"), ("gyi", "\u0D9C\u0DCA\u200D\u0DBA\u0DD2"), ("gyii", "\u0D9C\u0DCA\u200D\u0DBA\u0DD3"), ("gyu", "\u0D9C\u0DCA\u200D\u0DBA\u0DD4"), ("gyuu", "\u0D9C\u0DCA\u200D\u0DBA\u0DD6"), ("gye", "\u0D9C\u0DCA\u200D\u0DBA\u0DD9"), ("gyee", "\u0D9C\u0DCA\u200D\u0DBA\u0DDA"), ("gyo", "\u0D9C\u0DCA\u200D\u0DBA\u0DDC"), ("gyoo", "\u0D9C\u0DCA\u200D\u0DBA\u0DDD"),
        ("gaa", "\u0D9C\u0DCF"), ("gae", "\u0D9C\u0DD0"), ("gaee", "\u0D9C\u0DD1"),
        ("gi", "\u0D9C\u0DD2"), ("gii", "\u0D9C\u0DD3"),
        ("gu", "\u0D9C\u0DD4"), ("guu", "\u0D9C\u0DD6"),
        ("ge", "\u0D9C\u0DD9"), ("gee", "\u0D9C\u0DDA"),
        ("go", "\u0D9C\u0DDC"), ("goo", "\u0D9C\u0DDD"),
        ("gai", "\u0D9C\u0DDB"), ("gau", "\u0D9C\u0DDE"),
        ("gax", "\u0D9C\u0D82"), ("gaX", "\u0D9C\u0D83"),
        ("ga", "\u0D9C"), ("g", "\u0D9C\u0DCA"),
        ("Gru", "\u0D9D\u0DD8"), ("Gruu", "\u0D9D\u0DF2"),
        ("Gra", "\u0D9D\u0DCA\u200D\u0DBB"), ("Graa", "\u0D9D\u0DCA\u200D\u0DBB\u0DCF"), ("Grae", "\u0D9D\u0DCA\u200D\u0DBB\u0DD0"), ("Graee", "\u0D9D\u0DCA\u200D\u0DBB\u0DD1"), ("Grai", "\u0D9D\u0DCA\u200D\u0DBB\u0DDB"), ("Grau", "\u0D9D\u0DCA\u200D\u0DBB\u0DDE"), ("Gri", "\u0D9D\u0DCA\u200D\u0DBB\u0DD2"), ("Grii", "\u0D9D\u0DCA\u200D\u0DBB\u0DD3"), ("Gre", "\u0D9D\u0DCA\u200D\u0DBB\u0DD9"), ("Gree", "\u0D9D\u0DCA\u200D\u0DBB\u0DDA"), ("Gro", "\u0D9D\u0DCA\u200D\u0DBB\u0DDC"), ("Groo", "\u0D9D\u0DCA\u200D\u0DBB\u0DDD"),
        ("Gya", "\u0D9D\u0DCA\u200D\u0DBA"), ("Gyaa", "\u0D9D\u0DCA\u200D\u0DBA\u0DCF"), ("Gyae", "\u0D9D\u0DCA\u200D\u0DBA\u0DD0"), ("Gyaee", "\u0D9D\u0DCA\u200D\u0DBA\u0DD1"), ("Gyi", "\u0D9D\u0DCA\u200D\u0DBA\u0DD2"), ("Gyii", "\u0D9D\u0DCA\u200D\u0DBA\u0DD3"), ("Gyu", "\u0D9D\u0DCA\u200D\u0DBA\u0DD4"), ("Gyuu", "\u0D9D\u0DCA\u200D\u0DBA\u0DD6"), ("Gye", "\u0D9D\u0DCA\u200D\u0DBA\u0DD9"), ("Gyee", "\u0D9D\u0DCA\u200D\u0DBA\u0DDA"), ("Gyo", "\u0D9D\u0DCA\u200D\u0DBA\u0DDC"), ("Gyoo", "\u0D9D\u0DCA\u200D\u0DBA\u0DDD"),
        ("Gaa", "\u0D9D\u0DCF"), ("Gae", "\u0D9D\u0DD0"), ("Gaee", "\u0D9D\u0DD1"),
        ("Gi", "\u0D9D\u0DD2"), ("Gii", "\u0D9D\u0DD3"),
        ("Gu", "\u0D9D\u0DD4"), ("Guu", "\u0D9D\u0DD6"),
        ("Ge", "\u0D9D\u0DD9"), ("Gee", "\u0D9D\u0DDA"),
        ("Go", "\u0D9D\u0DDC"), ("Goo", "\u0D9D\u0DDD"),
        ("Gai", "\u0D9D\u0DDB"), ("Gau", "\u0D9D\u0DDE"),
        ("Gax", "\u0D9D\u0D82"), ("GaX", "\u0D9D\u0D83"),
        ("Ga", "\u0D9D"), ("G", "\u0D9D\u0DCA"),
        ("chru", "\u0DA0\u0DD8"), ("chruu", "\u0DA0\u0DF2"), ("chra", "\u0DA0\u0DCA\u200D\u0DBB"), ("chraa", "\u0DA0\u0DCA\u200D\u0DBB\u0DCF"), ("chrae", "\u0DA0\u0DCA\u200D\u0DBB\u0DD0"), ("chraee", "\u0DA0\u0DCA\u200D\u0DBB\u0DD1"), ("chrai", "\u0DA0\u0DCA\u200D\u0DBB\u0DDB"), ("chrau", "\u0DA0\u0DCA\u200D\u0DBB\u0DDE"), ("chri", "\u0DA0\u0DCA\u200D\u0DBB\u0DD2"), ("chrii", "\u0DA0\u0DCA\u200D\u0DBB\u0DD3"), ("chre", "\u0DA0\u0DCA\u200D\u0DBB\u0DD9"), ("chree", "\u0DA0\u0DCA\u200D\u0DBB\u0DDA"), ("chro", "\u0DA0\u0DCA\u200D\u0DBB\u0DDC"), ("chroo", "\u0DA0\u0DCA\u200D\u0DBB\u0DDD"),
        ("chya", "\u0DA0\u0DCA\u200D\u0DBA"), ("chyaa", "\u0DA0\u0DCA\u200D\u0DBA\u0DCF"), ("chyae", "\u0DA0\u0DCA\u200D\u0DBA\u0DD0"), ("chyaee", "\u0DA0\u0DCA\u200D\u0DBA\u0DD1"), ("chyi", "\u0DA0\u0DCA\u200D\u0DBA\u0DD2"), ("chyii", "\u0DA0\u0DCA\u200D\u0DBA\u0DD3"), ("chyu", "\u0DA0\u0DCA\u200D\u0DBA\u0DD4"), ("chyuu", "\u0DA0\u0DCA\u200D\u0DBA\u0DD6"), ("chye", "\u0DA0\u0DCA\u200D\u0DBA\u0DD9"), ("chyee", "\u0DA0\u0DCA\u200D\u0DBA\u0DDA"), ("chyo", "\u0DA0\u0DCA\u200D\u0DBA\u0DDC"), ("chyoo", "\u0DA0\u0DCA\u200D\u0DBA\u0DDD"),
        ("chaa", "\u0DA0\u0DCF"), ("chae", "\u0DA0\u0DD0"), ("chaee", "\u0DA0\u0DD1"),
        ("chi", "\u0DA0\u0DD2"), ("chii", "\u0DA0\u0DD3"), ("chu", "\u0DA0\u0DD4"), ("chuu", "\u0DA0\u0DD6"),
        ("che", "\u0DA0\u0DD9"), ("chee", "\u0DA0\u0DDA"),
        ("cho", "\u0DA0\u0DDC"), ("choo", "\u0DA0\u0DDD"),
        ("chai", "\u0DA0\u0DDB"), ("chau", "\u0DA0\u0DDE"),
        ("chax", "\u0DA0\u0D82"), ("chaX", "\u0DA0\u0D83"),
        ("cha", "\u0DA0"), ("ch", "\u0DA0\u0DCA"),
        ("CHru", "\u0DA1\u0DD8"), ("CHruu", "\u0DA1\u0DF2"), ("CHra", "\u0DA1\u0DCA\u200D\u0DBB"), ("CHraa", "\u0DA1\u0DCA\u200D\u0DBB\u0DCF"), ("CHrae", "\u0DA1\u0DCA\u200D\u0DBB\u0DD0"), ("CHraee", "\u0DA1\u0DCA\u200D\u0DBB\u0DD1"), ("CHrai", "\u0DA1\u0DCA\u200D\u0DBB\u0DDB"), ("CHrau", "\u0DA1\u0DCA\u200D\u0DBB\u0DDE"), ("CHri", "\u0DA1\u0DCA\u200D\u0DBB\u0DD2"), ("CHrii", "\u0DA1\u0DCA\u200D\u0DBB\u0DD3"), ("CHre", "\u0DA1\u0DCA\u200D\u0DBB\u0DD9"), ("CHree", "\u0DA1\u0DCA\u200D\u0DBB\u0DDA"), ("CHro", "\u0DA1\u0DCA\u200D\u0DBB\u0DDC"), ("CHroo", "\u0DA1\u0DCA\u200D\u0DBB\u0DDD"),
        ("CHya", "\u0DA1\u0DCA\u200D\u0DBA"), ("CHyaa", "\u0DA1\u0DCA\u200D\u0DBA\u0DCF"), ("CHyae", "\u0DA1\u0DCA\u200D\u0DBA\u0DD0"), ("CHyaee", "\u0DA1\u0DCA\u200D\u0DBA\u0DD1"), ("CHyi", "\u0DA1\u0DCA\u200D\u0DBA\u0DD2"), ("CHyii", "\u0DA1\u0DCA\u200D\u0DBA\u0DD3"), ("CHyu", "\u0DA1\u0DCA\u200D\u0DBA\u0DD4"), ("CHyuu", "\u0DA1\u0DCA\u200D\u0DBA\u0DD6"), ("CHye", "\u0DA1\u0DCA\u200D\u0DBA\u0DD9"), ("CHyee", "\u0DA1\u0DCA\u200D\u0DBA\u0DDA"), ("CHyo", "\u0DA1\u0DCA\u200D\u0DBA\u0DDC"), ("CHyoo", "\u0DA1\u0DCA\u200D\u0DBA\u0DDD"),
        ("CHaa", "\u0DA1\u0DCF"), ("CHae", "\u0DA1\u0DD0"), ("CHaee", "\u0DA1\u0DD1"),
        ("CHi", "\u0DA1\u0DD2"), ("CHii", "\u0DA1\u0DD3"), ("CHu", "\u0DA1\u0DD4"), ("CHuu", "\u0DA1\u0DD6"),
        ("CHe", "\u0DA1\u0DD9"), ("CHee", "\u0DA1\u0DDA"),
        ("CHo", "\u0DA1\u0DDC"), ("CHoo", "\u0DA1\u0DDD"),
        ("CHai", "\u0DA1\u0DDB"), ("CHau", "\u0DA1\u0DDE"),
        ("CHax", "\u0DA1\u0D82"), ("CHaX", "\u0DA1\u0D83"),
        ("CHa", "\u0DA1"), ("CH", "\u0DA1\u0DCA"),
        ("jru", "\u0DA2\u0DD8"), ("jruu", "\u0DA2\u0DF2"), ("jra", "\u0DA2\u0DCA\u200D\u0DBB"), ("jraa", "\u0DA2\u0DCA\u200D\u0DBB\u0DCF"), ("jrae", "\u0DA2\u0DCA\u200D\u0DBB\u0DD0"), ("jraee", "\u0DA2\u0DCA\u200D\u0DBB\u0DD1"), ("jrai", "\u0DA2\u0DCA\u200D\u0DBB\u0DDB"), ("jrau", "\u0DA2\u0DCA\u200D\u0DBB\u0DDE"), ("jri", "\u0DA2\u0DCA\u200D\u0DBB\u0DD2"), ("jrii", "\u0DA2\u0DCA\u200D\u0DBB\u0DD3"), ("jre", "\u0DA2\u0DCA\u200D\u0DBB\u0DD9"), ("jree", "\u0DA2\u0DCA\u200D\u0DBB\u0DDA"), ("jro", "\u0DA2\u0DCA\u200D\u0DBB\u0DDC"), ("jroo", "\u0DA2\u0DCA\u200D\u0DBB\u0DDD"),
        ("jya", "\u0DA2\u0DCA\u200D\u0DBA"), ("jyaa", "\u0DA2\u0DCA\u200D\u0DBA\u0DCF"), ("jyae", "\u0DA2\u0DCA\u200D\u0DBA\u0DD0"), ("jyaee", "\u0DA2\u0DCA\u200D\u0DBA\u0DD1"), ("jyi", "\u0DA2\u0DCA\u200D\u0DBA\u0DD2"), ("jyii", "\u0DA2\u0DCA\u200D\u0DBA\u0DD3"), ("jyu", "\u0DA2\u0DCA\u200D\u0DBA\u0DD4"), ("jyuu", "\u0DA2\u0DCA\u200D\u0DBA\u0DD6"), ("jye", "\u0DA2\u0DCA\u200D\u0DBA\u0DD9"), ("jyee", "\u0DA2\u0DCA\u200D\u0DBA\u0DDA"), ("jyo", "\u0DA2\u0DCA\u200D\u0DBA\u0DDC"), ("jyoo", "\u0DA2\u0DCA\u200D\u0DBA\u0DDD"),
        ("jaa", "\u0DA2\u0DCF"), ("jae", "\u0DA2\u0DD0"), ("jaee", "\u0DA2\u0DD1"),
        ("ji", "\u0DA2\u0DD2"), ("jii", "\u0DA2\u0DD3"),
        ("ju", "\u0DA2\u0DD4"), ("juu", "\u0DA2\u0DD6"),
        ("je", "\u0DA2\u0DD9"), ("jee", "\u0DA2\u0DDA"),
        ("jo", "\u0DA2\u0DDC"), ("joo", "\u0DA2\u0DDD"),
        ("jai", "\u0DA2\u0DDB"), ("jau", "\u0DA2\u0DDE"),
        ("jax", "\u0DA2\u0D82"), ("jaX", "\u0DA2\u0D83"),
        ("ja", "\u0DA2"), ("j", "\u0DA2\u0DCA"),
        ("ngjru", "\u0DA4\u0DD8"), ("ngjruu", "\u0DA4\u0DF2"), ("ngjra", "\u0DA4\u0DCA\u200D\u0DBB"), ("ngjraa", "\u0DA4\u0DCA\u200D\u0DBB\u0DCF"), ("ngjrae", "\u0DA4\u0DCA\u200D\u0DBB\u0DD0"), ("ngjraee", "\u0DA4\u0DCA\u200D\u0DBB\u0DD1"), ("ngjrai", "\u0DA4\u0DCA\u200D\u0DBB\u0DDB"), ("ngjrau", "\u0DA4\u0DCA\u200D\u0DBB\u0DDE"), ("ngjri", "\u0DA4\u0DCA\u200D\u0DBB\u0DD2"), ("ngjrii", "\u0DA4\u0DCA\u200D\u0DBB\u0DD3"), ("ngjre", "\u0DA4\u0DCA\u200D\u0DBB\u0DD9"), ("ngjree", "\u0DA4\u0DCA\u200D\u0DBB\u0DDA"), ("ngjro", "\u0DA4\u0DCA\u200D\u0DBB\u0DDC"), ("ngjroo", "\u0DA4\u0DCA\u200D\u0DBB\u0DDD"),
        ("ngjya", "\u0DA4\u0DCA\u200D\u0DBA"), ("ngjyaa", "\u0DA4\u0DCA\u200D\u0DBA\u0DCF"), ("ngjyae", "\u0DA4\u0DCA\u200D\u0DBA\u0DD0"), ("ngjyaee", "\u0DA4\u0DCA\u200D\u0DBA\u0DD1"), ("ngjyi", "\u0DA4\u0DCA\u200D\u0DBA\u0DD2"), ("ngjyii", "\u0DA4\u0DCA\u200D\u0DBA\u0DD3"), ("ngjyu", "\u0DA4\u0DCA\u200D\u0DBA\u0DD4"), ("ngjyuu", "\u0DA4\u0DCA\u200D\u0DBA\u0DD6"), ("ngjye", "\u0DA4\u0DCA\u200D\u0DBA\u0DD9"), ("ngjyee", "\u0DA4\u0DCA\u200D\u0DBA\u0DDA"), ("ngjyo", "\u0DA4\u0DCA\u200D\u0DBA\u0DDC"), ("ngjyoo", "\u0DA4\u0DCA\u200D\u0DBA\u0DDD"),
        ("ngjaa", "\u0DA4\u0DCF"), ("ngjae", "\u0DA4\u0DD0"), ("ngjaee", "\u0DA4\u0DD1"),
        ("ngji", "\u0DA4\u0DD2"), ("ngjii", "\u0DA4\u0DD3"),
        ("ngju", "\u0DA4\u0DD4"), ("ngjuu", "\u0DA4\u0DD6"),
        ("ngje", "\u0DA4\u0DD9"), ("ngjee", "\u0DA4\u0DDA"),
        ("ngjo", "\u0DA4\u0DDC"), ("ngjoo", "\u0DA4\u0DDD"),
        ("ngjai", "\u0DA4\u0DDB"), ("ngjau", "\u0DA4\u0DDE"),
        ("ngjax", "\u0DA4\u0D82"), ("ngjaX", "\u0DA4\u0D83"),
        ("ngja", "\u0DA4"), ("ngj", "\u0DA4\u0DCA"),
        ("NGJru", "\u0DA5\u0DD8"), ("NGJruu", "\u0DA5\u0DF2"), ("NGJra", "\u0DA5\u0DCA\u200D\u0DBB"), ("NGJraa", "\u0DA5\u0DCA\u200D\u0DBB\u0DCF"), ("NGJrae", "\u0DA5\u0DCA\u200D\u0DBB\u0DD0"), ("NGJraee", "\u0DA5\u0DCA\u200D\u0DBB\u0DD1"), ("NGJrai", "\u0DA5\u0DCA\u200D\u0DBB\u0DDB"), ("NGJrau", "\u0DA5\u0DCA\u200D\u0DBB\u0DDE"), ("NGJri", "\u0DA5\u0DCA\u200D\u0DBB\u0DD2"), ("NGJrii", "\u0DA5\u0DCA\u200D\u0DBB\u0DD3"), ("NGJre", "\u0DA5\u0DCA\u200D\u0DBB\u0DD9"), ("NGJree", "\u0DA5\u0DCA\u200D\u0DBB\u0DDA"), ("NGJro", "\u0DA5\u0DCA\u200D\u0DBB\u0DDC"), ("NGJroo", "\u0DA5\u0DCA\u200D\u0DBB\u0DDD"),
        ("NGJya", "\u0DA5\u0DCA\u200D\u0DBA"), ("NGJyaa", "\u0DA5\u0DCA\u200D\u0DBA\u0DCF"), ("NGJyae", "\u0DA5\u0DCA\u200D\u0DBA\u0DD0"), ("NGJyaee", "\u0DA5\u0DCA\u200D\u0DBA\u0DD1"), ("NGJyi", "\u0DA5\u0DCA\u200D\u0DBA\u0DD2"), ("NGJyii", "\u0DA5\u0DCA\u200D\u0DBA\u0DD3"), ("NGJyu", "\u0DA5\u0DCA\u200D\u0DBA\u0DD4"), ("NGJyuu", "\u0DA5\u0DCA\u200D\u0DBA\u0DD6"), ("NGJye", "\u0DA5\u0DCA\u200D\u0DBA\u0DD9"), ("NGJyee", "\u0DA5\u0DCA\u200D\u0DBA\u0DDA"), ("NGJyo", "\u0DA5\u0DCA\u200D\u0DBA\u0DDC"), ("NGJyoo", "\u0DA5\u0DCA\u200D\u0DBA\u0DDD"),
        ("NGJaa", "\u0DA5\u0DCF"), ("NGJae", "\u0DA5\u0DD0"), ("NGJaee", "\u0DA5\u0DD1"),
        ("NGJi", "\u0DA5\u0DD2"), ("NGJii", "\u0DA5\u0DD3"),
        ("NGJu", "\u0DA5\u0DD4"), ("NGJuu", "\u0DA5\u0DD6"),
        ("NGJe", "\u0DA5\u0DD9"), ("NGJee", "\u0DA5\u0DDA"),
        ("NGJo", "\u0DA5\u0DDC"), ("NGJoo", "\u0DA5\u0DDD"),
        ("NGJai", "\u0DA5\u0DDB"), ("NGJau", "\u0DA5\u0DDE"),
        ("NGJax", "\u0DA5\u0D82"), ("NGJaX", "\u0DA5\u0D83"),
        ("NGJa", "\u0DA5"), ("NGJ", "\u0DA5\u0DCA"),
        ("tru", "\u0DA7\u0DD8"), ("truu", "\u0DA7\u0DF2"), ("tra", "\u0DA7\u0DCA\u200D\u0DBB"), ("traa", "\u0DA7\u0DCA\u200D\u0DBB\u0DCF"), ("trae", "\u0DA7\u0DCA\u200D\u0DBB\u0DD0"), ("traee", "\u0DA7\u0DCA\u200D\u0DBB\u0DD1"), ("trai", "\u0DA7\u0DCA\u200D\u0DBB\u0DDB"), ("trau", "\u0DA7\u0DCA\u200D\u0DBB\u0DDE"), ("tri", "\u0DA7\u0DCA\u200D\u0DBB\u0DD2"), ("trii", "\u0DA7\u0DCA\u200D\u0DBB\u0DD3"), ("tre", "\u0DA7\u0DCA\u200D\u0DBB\u0DD9"), ("tree", "\u0DA7\u0DCA\u200D\u0DBB\u0DDA"), ("tro", "\u0DA7\u0DCA\u200D\u0DBB\u0DDC"), ("troo", "\u0DA7\u0DCA\u200D\u0DBB\u0DDD"),
        ("tya", "\u0DA7\u0DCA\u200D\u0DBA"), ("tyaa", "\u0DA7\u0DCA\u200D\u0DBA\u0DCF"), ("tyae", "\u0DA7\u0DCA\u200D\u0DBA\u0DD0"), ("tyaee", "\u0DA7\u0DCA\u200D\u0DBA\u0DD1"), ("tyi", "\u0DA7\u0DCA\u200D\u0DBA\u0DD2"), ("tyii", "\u0DA7\u0DCA\u200D\u0DBA\u0DD3"), ("tyu", "\u0DA7\u0DCA\u200D\u0DBA\u0DD4"), ("tyuu", "\u0DA7\u0DCA\u200D\u0DBA\u0DD6"), ("tye", "\u0DA7\u0DCA\u200D\u0DBA\u0DD9"), ("tyee", "\u0DA7\u0DCA\u200D\u0DBA\u0DDA"), ("tyo", "\u0DA7\u0DCA\u200D\u0DBA\u0DDC"), ("tyoo", "\u0DA7\u0DCA\u200D\u0DBA\u0DDD"),
        ("taa", "\u0DA7\u0DCF"), ("tae", "\u0DA7\u0DD0"), ("taee", "\u0DA7\u0DD1"),
        ("ti", "\u0DA7\u0DD2"), ("tii", "\u0DA7\u0DD3"), ("tu", "\u0DA7\u0DD4"), ("tuu", "\u0DA7\u0DD6"),
        ("te", "\u0DA7\u0DD9"), ("tee", "\u0DA7\u0DDA"),
        ("to", "\u0DA7\u0DDC"), ("too", "\u0DA7\u0DDD"),
        ("tai", "\u0DA7\u0DDB"), ("tau", "\u0DA7\u0DDE"),
        ("tax", "\u0DA7\u0D82"), ("taX", "\u0DA7\u0D83"),
        ("ta", "\u0DA7"), ("t", "\u0DA7\u0DCA"),
        ("Tru", "\u0DA8\u0DD8"), ("Truu", "\u0DA8\u0DF2"), ("Tra", "\u0DA8\u0DCA\u200D\u0DBB"), ("Traa", "\u0DA8\u0DCA\u200D\u0DBB\u0DCF"), ("Trae", "\u0DA8\u0DCA\u200D\u0DBB\u0DD0"), ("Traee", "\u0DA8\u0DCA\u200D\u0DBB\u0DD1"), ("Trai", "\u0DA8\u0DCA\u200D\u0DBB\u0DDB"), ("Trau", "\u0DA8\u0DCA\u200D\u0DBB\u0DDE"), ("Tri", "\u0DA8\u0DCA\u200D\u0DBB\u0DD2"), ("Trii", "\u0DA8\u0DCA\u200D\u0DBB\u0DD3"), ("Tre", "\u0DA8\u0DCA\u200D\u0DBB\u0DD9"), ("Tree", "\u0DA8\u0DCA\u200D\u0DBB\u0DDA"), ("Tro", "\u0DA8\u0DCA\u200D\u0DBB\u0DDC"), ("Troo", "\u0DA8\u0DCA\u200D\u0DBB\u0DDD"),
        ("Tya", "\u0DA8\u0DCA\u200D\u0DBA"), ("Tyaa", "\u0DA8\u0DCA\u200D\u0DBA\u0DCF"), ("Tyae", "\u0DA8\u0DCA\u200D\u0DBA\u0DD0"), ("Tyaee", "\u0DA8\u0DCA\u200D\u0DBA\u0DD1"), ("Tyi", "\u0DA8\u0DCA\u200D\u0DBA\u0DD2"), ("Tyii", "\u0DA8\u0DCA\u200D\u0DBA\u0DD3"), ("Tyu", "\u0DA8\u0DCA\u200D\u0DBA\u0DD4"), ("Tyuu", "\u0DA8\u0DCA\u200D\u0DBA\u0DD6"), ("Tye", "\u0DA8\u0DCA\u200D\u0DBA\u0DD9"), ("Tyee", "\u0DA8\u0DCA\u200D\u0DBA\u0DDA"), ("Tyo", "\u0DA8\u0DCA\u200D\u0DBA\u0DDC"), ("Tyoo", "\u0DA8\u0DCA\u200D\u0DBA\u0DDD"),
        ("Taa", "\u0DA8\u0DCF"), ("Tae", "\u0DA8\u0DD0"), ("Taee", "\u0DA8\u0DD1"),
        ("Ti", "\u0DA8\u0DD2"), ("Tii", "\u0DA8\u0DD3"), ("Tu", "\u0DA8\u0DD4"), ("Tuu", "\u0DA8\u0DD6"),
        ("Te", "\u0DA8\u0DD9"), ("Tee", "\u0DA8\u0DDA"),
        ("To", "\u0DA8\u0DDC"), ("Too", "\u0DA8\u0DDD"),
        ("Tai", "\u0DA8\u0DDB"), ("Tau", "\u0DA8\u0DDE"),
        ("Tax", "\u0DA8\u0D82"), ("TaX", "\u0DA8\u0D83"),
        ("Ta", "\u0DA8"), ("T", "\u0DA8\u0DCA"),
        ("dru", "\u0DA9\u0DD8"), ("druu", "\u0DA9\u0DF2"), ("dra", "\u0DA9\u0DCA\u200D\u0DBB"), ("draa", "\u0DA9\u0DCA\u200D\u0DBB\u0DCF"), ("drae", "\u0DA9\u0DCA\u200D\u0DBB\u0DD0"), ("draee", "\u0DA9\u0DCA\u200D\u0DBB\u0DD1"), ("drai", "\u0DA9\u0DCA\u200D\u0DBB\u0DDB"), ("drau", "\u0DA9\u0DCA\u200D\u0DBB\u0DDE"), ("dri", "\u0DA9\u0DCA\u200D\u0DBB\u0DD2"), ("drii", "\u0DA9\u0DCA\u200D\u0DBB\u0DD3"), ("dre", "\u0DA9\u0DCA\u200D\u0DBB\u0DD9"), ("dree", "\u0DA9\u0DCA\u200D\u0DBB\u0DDA"), ("dro", "\u0DA9\u0DCA\u200D\u0DBB\u0DDC"), ("droo", "\u0DA9\u0DCA\u200D\u0DBB\u0DDD"),
        ("dya", "\u0DA9\u0DCA\u200D\u0DBA"), ("dyaa", "\u0DA9\u0DCA\u200D\u0DBA\u0DCF"), ("dyae", "\u0DA9\u0DCA\u200D\u0DBA\u0DD0"), ("dyaee", "\u0DA9\u0DCA\u200D\u0DBA\u0DD1"), ("dyi", "\u0DA9\u0DCA\u200D\u0DBA\u0DD2"), ("dyii", "\u0DA9\u0DCA\u200D\u0DBA\u0DD3"), ("dyu", "\u0DA9\u0DCA\u200D\u0DBA\u0DD4"), ("dyuu", "\u0DA9\u0DCA\u200D\u0DBA\u0DD6"), ("dye", "\u0DA9\u0DCA\u200D\u0DBA\u0DD9"), ("dyee", "\u0DA9\u0DCA\u200D\u0DBA\u0DDA"), ("dyo", "\u0DA9\u0DCA\u200D\u0DBA\u0DDC"), ("dyoo", "\u0DA9\u0DCA\u200D\u0DBA\u0DDD"),
        ("daa", "\u0DA9\u0DCF"), ("dae", "\u0DA9\u0DD0"), ("daee", "\u0DA9\u0DD1"),
        ("di", "\u0DA9\u0DD2"), ("dii", "\u0DA9\u0DD3"), ("du", "\u0DA9\u0DD4"), ("duu", "\u0DA9\u0DD6"),
        ("de", "\u0DA9\u0DD9"), ("dee", "\u0DA9\u0DDA"),
        ("do", "\u0DA9\u0DDC"), ("doo", "\u0DA9\u0DDD"),
        ("dai", "\u0DA9\u0DDB"), ("dau", "\u0DA9\u0DDE"),
        ("dax", "\u0DA9\u0D82"), ("daX", "\u0DA9\u0D83"),
        ("da", "\u0DA9"), ("d", "\u0DA9\u0DCA"),
        ("Dru", "\u0DAA\u0DD8"), ("Druu", "\u0DAA\u0DF2"), ("Dra", "\u0DAA\u0DCA\u200D\u0DBB"), ("Draa", "\u0DAA\u0DCA\u200D\u0DBB\u0DCF"), ("Drae", "\u0DAA\u0DCA\u200D\u0DBB\u0DD0"), ("Draee", "\u0DAA\u0DCA\u200D\u0DBB\u0DD1"), ("Drai", "\u0DAA\u0DCA\u200D\u0DBB\u0DDB"), ("Drau", "\u0DAA\u0DCA\u200D\u0DBB\u0DDE"), ("Dri", "\u0DAA\u0DCA\u200D\u0DBB\u0DD2"), ("Drii", "\u0DAA\u0DCA\u200D\u0DBB\u0DD3"), ("Dre", "\u0DAA\u0DCA\u200D\u0DBB\u0DD9"), ("Dree", "\u0DAA\u0DCA\u200D\u0DBB\u0DDA"), ("Dro", "\u0DAA\u0DCA\u200D\u0DBB\u0DDC"), ("Droo", "\u0DAA\u0DCA\u200D\u0DBB\u0DDD"),
        ("Dya", "\u0DAA\u0DCA\u200D\u0DBA"), ("Dyaa", "\u0DAA\u0DCA\u200D\u0DBA\u0DCF"), ("Dyae", "\u0DAA\u0DCA\u200D\u0DBA\u0DD0"), ("Dyaee", "\u0DAA\u0DCA\u200D\u0DBA\u0DD1"), ("Dyi", "\u0DAA\u0DCA\u200D\u0DBA\u0DD2"), ("Dyii", "\u0DAA\u0DCA\u200D\u0DBA\u0DD3"), ("Dyu", "\u0DAA\u0DCA\u200D\u0DBA\u0DD4"), ("Dyuu", "\u0DAA\u0DCA\u200D\u0DBA\u0DD6"), ("Dye", "\u0DAA\u0DCA\u200D\u0DBA\u0DD9"), ("Dyee", "\u0DAA\u0DCA\u200D\u0DBA\u0DDA"), ("Dyo", "\u0DAA\u0DCA\u200D\u0DBA\u0DDC"), ("Dyoo", "\u0DAA\u0DCA\u200D\u0DBA\u0DDD"),
        ("Daa", "\u0DAA\u0DCF"), ("Dae", "\u0DAA\u0DD0"), ("Daee", "\u0DAA\u0DD1"),
        ("Di", "\u0DAA\u0DD2"), ("Dii", "\u0DAA\u0DD3"), ("Du", "\u0DAA\u0DD4"), ("Duu", "\u0DAA\u0DD6"),
        ("De", "\u0DAA\u0DD9"), ("Dee", "\u0DAA\u0DDA"),
        ("Do", "\u0DAA\u0DDC"), ("Doo", "\u0DAA\u0DDD"),
        ("Dai", "\u0DAA\u0DDB"), ("Dau", "\u0DAA\u0DDE"),
        ("Dax", "\u0DAA\u0D82"), ("DaX", "\u0DAA\u0D83"),
        ("Da", "\u0DAA"), ("D", "\u0DAA\u0DCA"),
        ("thru", "\u0DAD\u0DD8"), ("thruu", "\u0DAD\u0DF2"), ("thra", "\u0DAD\u0DCA\u200D\u0DBB"), ("thraa", "\u0DAD\u0DCA\u200D\u0DBB\u0DCF"), ("thrae", "\u0DAD\u0DCA\u200D\u0DBB\u0DD0"), ("thraee", "\u0DAD\u0DCA\u200D\u0DBB\u0DD1"), ("thrai", "\u0DAD\u0DCA\u200D\u0DBB\u0DDB"), ("thrau", "\u0DAD\u0DCA\u200D\u0DBB\u0DDE"), ("thri", "\u0DAD\u0DCA\u200D\u0DBB\u0DD2"), ("thrii", "\u0DAD\u0DCA\u200D\u0DBB\u0DD3"), ("thre", "\u0DAD\u0DCA\u200D\u0DBB\u0DD9"), ("three", "\u0DAD\u0DCA\u200D\u0DBB\u0DDA"), ("thro", "\u0DAD\u0DCA\u200D\u0DBB\u0DDC"), ("throo", "\u0DAD\u0DCA\u200D\u0DBB\u0DDD"),
        ("thya", "\u0DAD\u0DCA\u200D\u0DBA"), ("thyaa", "\u0DAD\u0DCA\u200D\u0DBA\u0DCF"), ("thyae", "\u0DAD\u0DCA\u200D\u0DBA\u0DD0"), ("thyaee", "\u0DAD\u0DCA\u200D\u0DBA\u0DD1"), ("thyi", "\u0DAD\u0DCA\u200D\u0DBA\u0DD2"), ("thyii", "\u0DAD\u0DCA\u200D\u0DBA\u0DD3"), ("thyu", "\u0DAD\u0DCA\u200D\u0DBA\u0DD4"), ("thyuu", "\u0DAD\u0DCA\u200D\u0DBA\u0DD6"), ("thye", "\u0DAD\u0DCA\u200D\u0DBA\u0DD9"), ("thyee", "\u0DAD\u0DCA\u200D\u0DBA\u0DDA"), ("thyo", "\u0DAD\u0DCA\u200D\u0DBA\u0DDC"), ("thyoo", "\u0DAD\u0DCA\u200D\u0DBA\u0DDD"),
        ("thaa", "\u0DAD\u0DCF"), ("thae", "\u0DAD\u0DD0"), ("thaee", "\u0DAD\u0DD1"),
        ("thi", "\u0DAD\u0DD2"), ("thii", "\u0DAD\u0DD3"), ("thu", "\u0DAD\u0DD4"), ("thuu", "\u0DAD\u0DD6"),
        ("the", "\u0DAD\u0DD9"), ("thee", "\u0DAD\u0DDA"),
        ("tho", "\u0DAD\u0DDC"), ("thoo", "\u0DAD\u0DDD"),
        ("thai", "\u0DAD\u0DDB"), ("thau", "\u0DAD\u0DDE"),
        ("thax", "\u0DAD\u0D82"), ("thaX", "\u0DAD\u0D83"),
        ("tha", "\u0DAD"), ("th", "\u0DAD\u0DCA"),
        ("THru", "\u0DAE\u0DD8"), ("THruu", "\u0DAE\u0DF2"), ("THra", "\u0DAE\u0DCA\u200D\u0DBB"), ("THraa", "\u0DAE\u0DCA\u200D\u0DBB\u0DCF"), ("THrae", "\u0DAE\u0DCA\u200D\u0DBB\u0DD0"), ("THraee", "\u0DAE\u0DCA\u200D\u0DBB\u0DD1"), ("THrai", "\u0DAE\u0DCA\u200D\u0DBB\u0DDB"), ("THrau", "\u0DAE\u0DCA\u200D\u0DBB\u0DDE"), ("THri", "\u0DAE\u0DCA\u200D\u0DBB\u0DD2"), ("THrii", "\u0DAE\u0DCA\u200D\u0DBB\u0DD3"), ("THre", "\u0DAE\u0DCA\u200D\u0DBB\u0DD9"), ("THree", "\u0DAE\u0DCA\u200D\u0DBB\u0DDA"), ("THro", "\u0DAE\u0DCA\u200D\u0DBB\u0DDC"), ("THroo", "\u0DAE\u0DCA\u200D\u0DBB\u0DDD"),
        ("THya", "\u0DAE\u0DCA\u200D\u0DBA"), ("THyaa", "\u0DAE\u0DCA\u200D\u0DBA\u0DCF"), ("THyae", "\u0DAE\u0DCA\u200D\u0DBA\u0DD0"), ("THyaee", "\u0DAE\u0DCA\u200D\u0DBA\u0DD1"), ("THyi", "\u0DAE\u0DCA\u200D\u0DBA\u0DD2"), ("THyii", "\u0DAE\u0DCA\u200D\u0DBA\u0DD3"), ("THyu", "\u0DAE\u0DCA\u200D\u0DBA\u0DD4"), ("THyuu", "\u0DAE\u0DCA\u200D\u0DBA\u0DD6"), ("THye", "\u0DAE\u0DCA\u200D\u0DBA\u0DD9"), ("THyee", "\u0DAE\u0DCA\u200D\u0DBA\u0DDA"), ("THyo", "\u0DAE\u0DCA\u200D\u0DBA\u0DDC"), ("THyoo", "\u0DAE\u0DCA\u200D\u0DBA\u0DDD"),
        ("THaa", "\u0DAE\u0DCF"), ("THae", "\u0DAE\u0DD0"), ("THaee", "\u0DAE\u0DD1"),
        ("THi", "\u0DAE\u0DD2"), ("THii", "\u0DAE\u0DD3"), ("THu", "\u0DAE\u0DD4"), ("THuu", "\u0DAE\u0DD6"),
        ("THe", "\u0DAE\u0DD9"), ("THee", "\u0DAE\u0DDA"),
        ("THo", "\u0DAE\u0DDC"), ("THoo", "\u0DAE\u0DDD"),
        ("THai", "\u0DAE\u0DDB"), ("THau", "\u0DAE\u0DDE"),
        ("THax", "\u0DAE\u0D82"), ("THaX", "\u0DAE\u0D83"),
        ("THa", "\u0DAE"), ("TH", "\u0DAE\u0DCA"),
        ("dhru", "\u0DAF\u0DD8"), ("dhruu", "\u0DAF\u0DF2"), ("dhra", "\u0DAF\u0DCA\u200D\u0DBB"), ("dhraa", "\u0DAF\u0DCA\u200D\u0DBB\u0DCF"), ("dhrae", "\u0DAF\u0DCA\u200D\u0DBB\u0DD0"), ("dhraee", "\u0DAF\u0DCA\u200D\u0DBB\u0DD1"), ("dhrai", "\u0DAF\u0DCA\u200D\u0DBB\u0DDB"), ("dhrau", "\u0DAF\u0DCA\u200D\u0DBB\u0DDE"), ("dhri", "\u0DAF\u0DCA\u200D\u0DBB\u0DD2"), ("dhrii", "\u0DAF\u0DCA\u200D\u0DBB\u0DD3"), ("dhre", "\u0DAF\u0DCA\u200D\u0DBB\u0DD9"), ("dhree", "\u0DAF\u0DCA\u200D\u0DBB\u0DDA"), ("dhro", "\u0DAF\u0DCA\u200D\u0DBB\u0DDC"), ("dhroo", "\u0DAF\u0DCA\u200D\u0DBB\u0DDD"),
        ("dhya", "\u0DAF\u0DCA\u200D\u0DBA"), ("dhyaa", "\u0DAF\u0DCA\u200D\u0DBA\u0DCF"), ("dhyae", "\u0DAF\u0DCA\u200D\u0DBA\u0DD0"), ("dhyaee", "\u0DAF\u0DCA\u200D\u0DBA\u0DD1"), ("dhyi", "\u0DAF\u0DCA\u200D\u0DBA\u0DD2"), ("dhyii", "\u0DAF\u0DCA\u200D\u0DBA\u0DD3"), ("dhyu", "\u0DAF\u0DCA\u200D\u0DBA\u0DD4"), ("dhyuu", "\u0DAF\u0DCA\u200D\u0DBA\u0DD6"), ("dhye", "\u0DAF\u0DCA\u200D\u0DBA\u0DD9"), ("dhyee", "\u0DAF\u0DCA\u200D\u0DBA\u0DDA"), ("dhyo", "\u0DAF\u0DCA\u200D\u0DBA\u0DDC"), ("dhyoo", "\u0DAF\u0DCA\u200D\u0DBA\u0DDD"),
        ("dhaa", "\u0DAF\u0DCF"), ("dhae", "\u0DAF\u0DD0"), ("dhaee", "\u0DAF\u0DD1"),
        ("dhi", "\u0DAF\u0DD2"), ("dhii", "\u0DAF\u0DD3"), ("dhu", "\u0DAF\u0DD4"), ("dhuu", "\u0DAF\u0DD6"),
        ("dhe", "\u0DAF\u0DD9"), ("dhee", "\u0DAF\u0DDA"),
        ("dho", "\u0DAF\u0DDC"), ("dhoo", "\u0DAF\u0DDD"),
        ("dhai", "\u0DAF\u0DDB"), ("dhau", "\u0DAF\u0DDE"),
        ("dhax", "\u0DAF\u0D82"), ("dhaX", "\u0DAF\u0D83"),
        ("dha", "\u0DAF"), ("dh", "\u0DAF\u0DCA"),
        ("DHru", "\u0DB0\u0DD8"), ("DHruu", "\u0DB0\u0DF2"), ("DHra", "\u0DB0\u0DCA\u200D\u0DBB"), ("DHraa", "\u0DB0\u0DCA\u200D\u0DBB\u0DCF"), ("DHrae", "\u0DB0\u0DCA\u200D\u0DBB\u0DD0"), ("DHraee", "\u0DB0\u0DCA\u200D\u0DBB\u0DD1"), ("DHrai", "\u0DB0\u0DCA\u200D\u0DBB\u0DDB"), ("DHrau", "\u0DB0\u0DCA\u200D\u0DBB\u0DDE"), ("DHri", "\u0DB0\u0DCA\u200D\u0DBB\u0DD2"), ("DHrii", "\u0DB0\u0DCA\u200D\u0DBB\u0DD3"), ("DHre", "\u0DB0\u0DCA\u200D\u0DBB\u0DD9"), ("DHree", "\u0DB0\u0DCA\u200D\u0DBB\u0DDA"), ("DHro", "\u0DB0\u0DCA\u200D\u0DBB\u0DDC"), ("DHroo", "\u0DB0\u0DCA\u200D\u0DBB\u0DDD"),
        ("DHya", "\u0DB0\u0DCA\u200D\u0DBA"), ("DHyaa", "\u0DB0\u0DCA\u200D\u0DBA\u0DCF"), ("DHyae", "\u0DB0\u0DCA\u200D\u0DBA\u0DD0"), ("DHyaee", "\u0DB0\u0DCA\u200D\u0DBA\u0DD1"), ("DHyi", "\u0DB0\u0DCA\u200D\u0DBA\u0DD2"), ("DHyii", "\u0DB0\u0DCA\u200D\u0DBA\u0DD3"), ("DHyu", "\u0DB0\u0DCA\u200D\u0DBA\u0DD4"), ("DHyuu", "\u0DB0\u0DCA\u200D\u0DBA\u0DD6"), ("DHye", "\u0DB0\u0DCA\u200D\u0DBA\u0DD9"), ("DHyee", "\u0DB0\u0DCA\u200D\u0DBA\u0DDA"), ("DHyo", "\u0DB0\u0DCA\u200D\u0DBA\u0DDC"), ("DHyoo", "\u0DB0\u0DCA\u200D\u0DBA\u0DDD"),
        ("DHaa", "\u0DB0\u0DCF"), ("DHae", "\u0DB0\u0DD0"), ("DHaee", "\u0DB0\u0DD1"),
        ("DHi", "\u0DB0\u0DD2"), ("DHii", "\u0DB0\u0DD3"), ("DHu", "\u0DB0\u0DD4"), ("DHuu", "\u0DB0\u0DD6"),
        ("DHe", "\u0DB0\u0DD9"), ("DHee", "\u0DB0\u0DDA"),
        ("DHo", "\u0DB0\u0DDC"), ("DHoo", "\u0DB0\u0DDD"),
        ("DHai", "\u0DB0\u0DDB"), ("DHau", "\u0DB0\u0DDE"),
        ("DHax", "\u0DB0\u0D82"), ("DHaX", "\u0DB0\u0D83"),
        ("DHa", "\u0DB0"), ("DH", "\u0DB0\u0DCA"),
        ("nru", "\u0DB1\u0DD8"), ("nruu", "\u0DB1\u0DF2"), ("nra", "\u0DB1\u0DCA\u200D\u0DBB"), ("nraa", "\u0DB1\u0DCA\u200D\u0DBB\u0DCF"), ("nrae", "\u0DB1\u0DCA\u200D\u0DBB\u0DD0"), ("nraee", "\u0DB1\u0DCA\u200D\u0DBB\u0DD1"), ("nrai", "\u0DB1\u0DCA\u200D\u0DBB\u0DDB"), ("nrau", "\u0DB1\u0DCA\u200D\u0DBB\u0DDE"), ("nri", "\u0DB1\u0DCA\u200D\u0DBB\u0DD2"), ("nrii", "\u0DB1\u0DCA\u200D\u0DBB\u0DD3"), ("nre", "\u0DB1\u0DCA\u200D\u0DBB\u0DD9"), ("nree", "\u0DB1\u0DCA\u200D\u0DBB\u0DDA"), ("nro", "\u0DB1\u0DCA\u200D\u0DBB\u0DDC"), ("nroo", "\u0DB1\u0DCA\u200D\u0DBB\u0DDD"),
        ("nya", "\u0DB1\u0DCA\u200D\u0DBA"), ("nyaa", "\u0DB1\u0DCA\u200D\u0DBA\u0DCF"), ("nyae", "\u0DB1\u0DCA\u200D\u0DBA\u0DD0"), ("nyaee", "\u0DB1\u0DCA\u200D\u0DBA\u0DD1"), ("nyi", "\u0DB1\u0DCA\u200D\u0DBA\u0DD2"), ("nyii", "\u0DB1\u0DCA\u200D\u0DBA\u0DD3"), ("nyu", "\u0DB1\u0DCA\u200D\u0DBA\u0DD4"), ("nyuu", "\u0DB1\u0DCA\u200D\u0DBA\u0DD6"), ("nye", "\u0DB1\u0DCA\u200D\u0DBA\u0DD9"), ("nyee", "\u0DB1\u0DCA\u200D\u0DBA\u0DDA"), ("nyo", "\u0DB1\u0DCA\u200D\u0DBA\u0DDC"), ("nyoo", "\u0DB1\u0DCA\u200D\u0DBA\u0DDD"),
        ("naa", "\u0DB1\u0DCF"), ("nae", "\u0DB1\u0DD0"), ("naee", "\u0DB1\u0DD1"),
        ("ni", "\u0DB1\u0DD2"), ("nii", "\u0DB1\u0DD3"), ("nu", "\u0DB1\u0DD4"), ("nuu", "\u0DB1\u0DD6"),
        ("ne", "\u0DB1\u0DD9"), ("nee", "\u0DB1\u0DDA"),
        ("no", "\u0DB1\u0DDC"), ("noo", "\u0DB1\u0DDD"),
        ("nai", "\u0DB1\u0DDB"), ("nau", "\u0DB1\u0DDE"),
        ("nax", "\u0DB1\u0D82"), ("naX", "\u0DB1\u0D83"),
        ("na", "\u0DB1"), ("n", "\u0DB1\u0DCA"),
        ("Nru", "\u0DAB\u0DD8"), ("Nruu", "\u0DAB\u0DF2"), ("Nra", "\u0DAB\u0DCA\u200D\u0DBB"), ("Nraa", "\u0DAB\u0DCA\u200D\u0DBB\u0DCF"), ("Nrae", "\u0DAB\u0DCA\u200D\u0DBB\u0DD0"), ("Nraee", "\u0DAB\u0DCA\u200D\u0DBB\u0DD1"), ("Nrai", "\u0DAB\u0DCA\u200D\u0DBB\u0DDB"), ("Nrau", "\u0DAB\u0DCA\u200D\u0DBB\u0DDE"), ("Nri", "\u0DAB\u0DCA\u200D\u0DBB\u0DD2"), ("Nrii", "\u0DAB\u0DCA\u200D\u0DBB\u0DD3"), ("Nre", "\u0DAB\u0DCA\u200D\u0DBB\u0DD9"), ("Nree", "\u0DAB\u0DCA\u200D\u0DBB\u0DDA"), ("Nro", "\u0DAB\u0DCA\u200D\u0DBB\u0DDC"), ("Nroo", "\u0DAB\u0DCA\u200D\u0DBB\u0DDD"),
        ("Nya", "\u0DAB\u0DCA\u200D\u0DBA"), ("Nyaa", "\u0DAB\u0DCA\u200D\u0DBA\u0DCF"), ("Nyae", "\u0DAB\u0DCA\u200D\u0DBA\u0DD0"), ("Nyaee", "\u0DAB\u0DCA\u200D\u0DBA\u0DD1"), ("Nyi", "\u0DAB\u0DCA\u200D\u0DBA\u0DD2"), ("Nyii", "\u0DAB\u0DCA\u200D\u0DBA\u0DD3"), ("Nyu", "\u0DAB\u0DCA\u200D\u0DBA\u0DD4"), ("Nyuu", "\u0DAB\u0DCA\u200D\u0DBA\u0DD6"), ("Nye", "\u0DAB\u0DCA\u200D\u0DBA\u0DD9"), ("Nyee", "\u0DAB\u0DCA\u200D\u0DBA\u0DDA"), ("Nyo", "\u0DAB\u0DCA\u200D\u0DBA\u0DDC"), ("Nyoo", "\u0DAB\u0DCA\u200D\u0DBA\u0DDD"),
        ("Naa", "\u0DAB\u0DCF"), ("Nae", "\u0DAB\u0DD0"), ("Naee", "\u0DAB\u0DD1"),
        ("Ni", "\u0DAB\u0DD2"), ("Nii", "\u0DAB\u0DD3"), ("Nu", "\u0DAB\u0DD4"), ("Nuu", "\u0DAB\u0DD6"),
        ("Ne", "\u0DAB\u0DD9"), ("Nee", "\u0DAB\u0DDA"),
        ("No", "\u0DAB\u0DDC"), ("Noo", "\u0DAB\u0DDD"),
        ("Nai", "\u0DAB\u0DDB"), ("Nau", "\u0DAB\u0DDE"),
        ("Nax", "\u0DAB\u0D82"), ("NaX", "\u0DAB\u0D83"),
        ("Na", "\u0DAB"), ("N", "\u0DAB\u0DCA"),
        ("pru", "\u0DB4\u0DD8"), ("pruu", "\u0DB4\u0DF2"), ("pra", "\u0DB4\u0DCA\u200D\u0DBB"), ("praa", "\u0DB4\u0DCA\u200D\u0DBB\u0DCF"), ("prae", "\u0DB4\u0DCA\u200D\u0DBB\u0DD0"), ("praee", "\u0DB4\u0DCA\u200D\u0DBB\u0DD1"), ("prai", "\u0DB4\u0DCA\u200D\u0DBB\u0DDB"), ("prau", "\u0DB4\u0DCA\u200D\u0DBB\u0DDE"), ("pri", "\u0DB4\u0DCA\u200D\u0DBB\u0DD2"), ("prii", "\u0DB4\u0DCA\u200D\u0DBB\u0DD3"), ("pre", "\u0DB4\u0DCA\u200D\u0DBB\u0DD9"), ("pree", "\u0DB4\u0DCA\u200D\u0DBB\u0DDA"), ("pro", "\u0DB4\u0DCA\u200D\u0DBB\u0DDC"), ("proo", "\u0DB4\u0DCA\u200D\u0DBB\u0DDD"),
        ("pya", "\u0DB4\u0DCA\u200D\u0DBA"), ("pyaa", "\u0DB4\u0DCA\u200D\u0DBA\u0DCF"), ("pyae", "\u0DB4\u0DCA\u200D\u0DBA\u0DD0"), ("pyaee", "\u0DB4\u0DCA\u200D\u0DBA\u0DD1"), ("pyi", "\u0DB4\u0DCA\u200D\u0DBA\u0DD2"), ("pyii", "\u0DB4\u0DCA\u200D\u0DBA\u0DD3"), ("pyu", "\u0DB4\u0DCA\u200D\u0DBA\u0DD4"), ("pyuu", "\u0DB4\u0DCA\u200D\u0DBA\u0DD6"), ("pye", "\u0DB4\u0DCA\u200D\u0DBA\u0DD9"), ("pyee", "\u0DB4\u0DCA\u200D\u0DBA\u0DDA"), ("pyo", "\u0DB4\u0DCA\u200D\u0DBA\u0DDC"), ("pyoo", "\u0DB4\u0DCA\u200D\u0DBA\u0DDD"),
        ("paa", "\u0DB4\u0DCF"), ("pae", "\u0DB4\u0DD0"), ("paee", "\u0DB4\u0DD1"),
        ("pi", "\u0DB4\u0DD2"), ("pii", "\u0DB4\u0DD3"), ("pu", "\u0DB4\u0DD4"), ("puu", "\u0DB4\u0DD6"),
        ("pe", "\u0DB4\u0DD9"), ("pee", "\u0DB4\u0DDA"),
        ("po", "\u0DB4\u0DDC"), ("poo", "\u0DB4\u0DDD"),
        ("pai", "\u0DB4\u0DDB"), ("pau", "\u0DB4\u0DDE"),
        ("pax", "\u0DB4\u0D82"), ("paX", "\u0DB4\u0D83"),
        ("pa", "\u0DB4"), ("p", "\u0DB4\u0DCA"),
        ("Pru", "\u0DB5\u0DD8"), ("Pruu", "\u0DB5\u0DF2"), ("Pra", "\u0DB5\u0DCA\u200D\u0DBB"), ("Praa", "\u0DB5\u0DCA\u200D\u0DBB\u0DCF"), ("Prae", "\u0DB5\u0DCA\u200D\u0DBB\u0DD0"), ("Praee", "\u0DB5\u0DCA\u200D\u0DBB\u0DD1"), ("Prai", "\u0DB5\u0DCA\u200D\u0DBB\u0DDB"), ("Prau", "\u0DB5\u0DCA\u200D\u0DBB\u0DDE"), ("Pri", "\u0DB5\u0DCA\u200D\u0DBB\u0DD2"), ("Prii", "\u0DB5\u0DCA\u200D\u0DBB\u0DD3"), ("Pre", "\u0DB5\u0DCA\u200D\u0DBB\u0DD9"), ("Pree", "\u0DB5\u0DCA\u200D\u0DBB\u0DDA"), ("Pro", "\u0DB5\u0DCA\u200D\u0DBB\u0DDC"), ("Proo", "\u0DB5\u0DCA\u200D\u0DBB\u0DDD"),
        ("Pya", "\u0DB5\u0DCA\u200D\u0DBA"), ("Pyaa", "\u0DB5\u0DCA\u200D\u0DBA\u0DCF"), ("Pyae", "\u0DB5\u0DCA\u200D\u0DBA\u0DD0"), ("Pyaee", "\u0DB5\u0DCA\u200D\u0DBA\u0DD1"), ("Pyi", "\u0DB5\u0DCA\u200D\u0DBA\u0DD2"), ("Pyii", "\u0DB5\u0DCA\u200D\u0DBA\u0DD3"), ("Pyu", "\u0DB5\u0DCA\u200D\u0DBA\u0DD4"), ("Pyuu", "\u0DB5\u0DCA\u200D\u0DBA\u0DD6"), ("Pye", "\u0DB5\u0DCA\u200D\u0DBA\u0DD9"), ("Pyee", "\u0DB5\u0DCA\u200D\u0DBA\u0DDA"), ("Pyo", "\u0DB5\u0DCA\u200D\u0DBA\u0DDC"), ("Pyoo", "\u0DB5\u0DCA\u200D\u0DBA\u0DDD"),
        ("Paa", "\u0DB5\u0DCF"), ("Pae", "\u0DB5\u0DD0"), ("Paee", "\u0DB5\u0DD1"),
        ("Pi", "\u0DB5\u0DD2"), ("Pii", "\u0DB5\u0DD3"), ("Pu", "\u0DB5\u0DD4"), ("Puu", "\u0DB5\u0DD6"),
        ("Pe", "\u0DB5\u0DD9"), ("Pee", "\u0DB5\u0DDA"),
        ("Po", "\u0DB5\u0DDC"), ("Poo", "\u0DB5\u0DDD"),
        ("Pai", "\u0DB5\u0DDB"), ("Pau", "\u0DB5\u0DDE"),
        ("Pax", "\u0DB5\u0D82"), ("PaX", "\u0DB5\u0D83"),
        ("Pa", "\u0DB5"), ("P", "\u0DB5\u0DCA"),
        ("bru", "\u0DB6\u0DD8"), ("bruu", "\u0DB6\u0DF2"), ("bra", "\u0DB6\u0DCA\u200D\u0DBB"), ("braa", "\u0DB6\u0DCA\u200D\u0DBB\u0DCF"), ("brae", "\u0DB6\u0DCA\u200D\u0DBB\u0DD0"), ("braee", "\u0DB6\u0DCA\u200D\u0DBB\u0DD1"), ("brai", "\u0DB6\u0DCA\u200D\u0DBB\u0DDB"), ("brau", "\u0DB6\u0DCA\u200D\u0DBB\u0DDE"), ("bri", "\u0DB6\u0DCA\u200D\u0DBB\u0DD2"), ("brii", "\u0DB6\u0DCA\u200D\u0DBB\u0DD3"), ("bre", "\u0DB6\u0DCA\u200D\u0DBB\u0DD9"), ("bree", "\u0DB6\u0DCA\u200D\u0DBB\u0DDA"), ("bro", "\u0DB6\u0DCA\u200D\u0DBB\u0DDC"), ("broo", "\u0DB6\u0DCA\u200D\u0DBB\u0DDD"),
        ("bya", "\u0DB6\u0DCA\u200D\u0DBA"), ("byaa", "\u0DB6\u0DCA\u200D\u0DBA\u0DCF"), ("byae", "\u0DB6\u0DCA\u200D\u0DBA\u0DD0"), ("byaee", "\u0DB6\u0DCA\u200D\u0DBA\u0DD1"), ("byi", "\u0DB6\u0DCA\u200D\u0DBA\u0DD2"), ("byii", "\u0DB6\u0DCA\u200D\u0DBA\u0DD3"), ("byu", "\u0DB6\u0DCA\u200D\u0DBA\u0DD4"), ("byuu", "\u0DB6\u0DCA\u200D\u0DBA\u0DD6"), ("bye", "\u0DB6\u0DCA\u200D\u0DBA\u0DD9"), ("byee", "\u0DB6\u0DCA\u200D\u0DBA\u0DDA"), ("byo", "\u0DB6\u0DCA\u200D\u0DBA\u0DDC"), ("byoo", "\u0DB6\u0DCA\u200D\u0DBA\u0DDD"),
        ("baa", "\u0DB6\u0DCF"), ("bae", "\u0DB6\u0DD0"), ("baee", "\u0DB6\u0DD1"),
        ("bi", "\u0DB6\u0DD2"), ("bii", "\u0DB6\u0DD3"), ("bu", "\u0DB6\u0DD4"), ("buu", "\u0DB6\u0DD6"),
        ("be", "\u0DB6\u0DD9"), ("bee", "\u0DB6\u0DDA"),
        ("bo", "\u0DB6\u0DDC"), ("boo", "\u0DB6\u0DDD"),
        ("bai", "\u0DB6\u0DDB"), ("bau", "\u0DB6\u0DDE"),
        ("bax", "\u0DB6\u0D82"), ("baX", "\u0DB6\u0D83"),
        ("ba", "\u0DB6"), ("b", "\u0DB6\u0DCA"),
        ("Bru", "\u0DB7\u0DD8"), ("Bruu", "\u0DB7\u0DF2"), ("Bra", "\u0DB7\u0DCA\u200D\u0DBB"), ("Braa", "\u0DB7\u0DCA\u200D\u0DBB\u0DCF"), ("Brae", "\u0DB7\u0DCA\u200D\u0DBB\u0DD0"), ("Braee", "\u0DB7\u0DCA\u200D\u0DBB\u0DD1"), ("Brai", "\u0DB7\u0DCA\u200D\u0DBB\u0DDB"), ("Brau", "\u0DB7\u0DCA\u200D\u0DBB\u0DDE"), ("Bri", "\u0DB7\u0DCA\u200D\u0DBB\u0DD2"), ("Brii", "\u0DB7\u0DCA\u200D\u0DBB\u0DD3"), ("Bre", "\u0DB7\u0DCA\u200D\u0DBB\u0DD9"), ("Bree", "\u0DB7\u0DCA\u200D\u0DBB\u0DDA"), ("Bro", "\u0DB7\u0DCA\u200D\u0DBB\u0DDC"), ("Broo", "\u0DB7\u0DCA\u200D\u0DBB\u0DDD"),
        ("Bya", "\u0DB7\u0DCA\u200D\u0DBA"), ("Byaa", "\u0DB7\u0DCA\u200D\u0DBA\u0DCF"), ("Byae", "\u0DB7\u0DCA\u200D\u0DBA\u0DD0"), ("Byaee", "\u0DB7\u0DCA\u200D\u0DBA\u0DD1"), ("Byi", "\u0DB7\u0DCA\u200D\u0DBA\u0DD2"), ("Byii", "\u0DB7\u0DCA\u200D\u0DBA\u0DD3"), ("Byu", "\u0DB7\u0DCA\u200D\u0DBA\u0DD4"), ("Byuu", "\u0DB7\u0DCA\u200D\u0DBA\u0DD6"), ("Bye", "\u0DB7\u0DCA\u200D\u0DBA\u0DD9"), ("Byee", "\u0DB7\u0DCA\u200D\u0DBA\u0DDA"), ("Byo", "\u0DB7\u0DCA\u200D\u0DBA\u0DDC"), ("Byoo", "\u0DB7\u0DCA\u200D\u0DBA\u0DDD"),
        ("Baa", "\u0DB7\u0DCF"), ("Bae", "\u0DB7\u0DD0"), ("Baee", "\u0DB7\u0DD1"),
        ("Bi", "\u0DB7\u0DD2"), ("Bii", "\u0DB7\u0DD3"), ("Bu", "\u0DB7\u0DD4"), ("Buu", "\u0DB7\u0DD6"),
        ("Be", "\u0DB7\u0DD9"), ("Bee", "\u0DB7\u0DDA"),
        ("Bo", "\u0DB7\u0DDC"), ("Boo", "\u0DB7\u0DDD"),
        ("Bai", "\u0DB7\u0DDB"), ("Bau", "\u0DB7\u0DDE"),
        ("Bax", "\u0DB7\u0D82"), ("BaX", "\u0DB7\u0D83"),
        ("Ba", "\u0DB7"), ("B", "\u0DB7\u0DCA"),
        ("mru", "\u0DB8\u0DD8"), ("mruu", "\u0DB8\u0DF2"), ("mra", "\u0DB8\u0DCA\u200D\u0DBB"), ("mraa", "\u0DB8\u0DCA\u200D\u0DBB\u0DCF"), ("mrae", "\u0DB8\u0DCA\u200D\u0DBB\u0DD0"), ("mraee", "\u0DB8\u0DCA\u200D\u0DBB\u0DD1"), ("mrai", "\u0DB8\u0DCA\u200D\u0DBB\u0DDB"), ("mrau", "\u0DB8\u0DCA\u200D\u0DBB\u0DDE"), ("mri", "\u0DB8\u0DCA\u200D\u0DBB\u0DD2"), ("mrii", "\u0DB8\u0DCA\u200D\u0DBB\u0DD3"), ("mre", "\u0DB8\u0DCA\u200D\u0DBB\u0DD9"), ("mree", "\u0DB8\u0DCA\u200D\u0DBB\u0DDA"), ("mro", "\u0DB8\u0DCA\u200D\u0DBB\u0DDC"), ("mroo", "\u0DB8\u0DCA\u200D\u0DBB\u0DDD"),
        ("mya", "\u0DB8\u0DCA\u200D\u0DBA"), ("myaa", "\u0DB8\u0DCA\u200D\u0DBA\u0DCF"), ("myae", "\u0DB8\u0DCA\u200D\u0DBA\u0DD0"), ("myaee", "\u0DB8\u0DCA\u200D\u0DBA\u0DD1"), ("myi", "\u0DB8\u0DCA\u200D\u0DBA\u0DD2"), ("myii", "\u0DB8\u0DCA\u200D\u0DBA\u0DD3"), ("myu", "\u0DB8\u0DCA\u200D\u0DBA\u0DD4"), ("myuu", "\u0DB8\u0DCA\u200D\u0DBA\u0DD6"), ("mye", "\u0DB8\u0DCA\u200D\u0DBA\u0DD9"), ("myee", "\u0DB8\u0DCA\u200D\u0DBA\u0DDA"), ("myo", "\u0DB8\u0DCA\u200D\u0DBA\u0DDC"), ("myoo", "\u0DB8\u0DCA\u200D\u0DBA\u0DDD"),
        ("maa", "\u0DB8\u0DCF"), ("mae", "\u0DB8\u0DD0"), ("maee", "\u0DB8\u0DD1"),
        ("mi", "\u0DB8\u0DD2"), ("mii", "\u0DB8\u0DD3"), ("mu", "\u0DB8\u0DD4"), ("muu", "\u0DB8\u0DD6"),
        ("me", "\u0DB8\u0DD9"), ("mee", "\u0DB8\u0DDA"),
        ("mo", "\u0DB8\u0DDC"), ("moo", "\u0DB8\u0DDD"),
        ("mai", "\u0DB8\u0DDB"), ("mau", "\u0DB8\u0DDE"),
        ("max", "\u0DB8\u0D82"), ("maX", "\u0DB8\u0D83"),
        ("ma", "\u0DB8"), ("m", "\u0DB8\u0DCA"),
        ("yru", "\u0DBA\u0DD8"), ("yruu", "\u0DBA\u0DF2"), ("yra", "\u0DBA\u0DCA\u200D\u0DBB"), ("yraa", "\u0DBA\u0DCA\u200D\u0DBB\u0DCF"), ("yrae", "\u0DBA\u0DCA\u200D\u0DBB\u0DD0"), ("yraee", "\u0DBA\u0DCA\u200D\u0DBB\u0DD1"), ("yrai", "\u0DBA\u0DCA\u200D\u0DBB\u0DDB"), ("yrau", "\u0DBA\u0DCA\u200D\u0DBB\u0DDE"), ("yri", "\u0DBA\u0DCA\u200D\u0DBB\u0DD2"), ("yrii", "\u0DBA\u0DCA\u200D\u0DBB\u0DD3"), ("yre", "\u0DBA\u0DCA\u200D\u0DBB\u0DD9"), ("yree", "\u0DBA\u0DCA\u200D\u0DBB\u0DDA"), ("yro", "\u0DBA\u0DCA\u200D\u0DBB\u0DDC"), ("yroo", "\u0DBA\u0DCA\u200D\u0DBB\u0DDD"),
        ("yya", "\u0DBA\u0DCA\u200D\u0DBA"), ("yyaa", "\u0DBA\u0DCA\u200D\u0DBA\u0DCF"), ("yyae", "\u0DBA\u0DCA\u200D\u0DBA\u0DD0"), ("yyaee", "\u0DBA\u0DCA\u200D\u0DBA\u0DD1"), ("yyi", "\u0DBA\u0DCA\u200D\u0DBA\u0DD2"), ("yyii", "\u0DBA\u0DCA\u200D\u0DBA\u0DD3"), ("yyu", "\u0DBA\u0DCA\u200D\u0DBA\u0DD4"), ("yyuu", "\u0DBA\u0DCA\u200D\u0DBA\u0DD6"), ("yye", "\u0DBA\u0DCA\u200D\u0DBA\u0DD9"), ("yyee", "\u0DBA\u0DCA\u200D\u0DBA\u0DDA"), ("yyo", "\u0DBA\u0DCA\u200D\u0DBA\u0DDC"), ("yyoo", "\u0DBA\u0DCA\u200D\u0DBA\u0DDD"),
        ("yaa", "\u0DBA\u0DCF"), ("yae", "\u0DBA\u0DD0"), ("yaee", "\u0DBA\u0DD1"),
        ("yi", "\u0DBA\u0DD2"), ("yii", "\u0DBA\u0DD3"), ("yu", "\u0DBA\u0DD4"), ("yuu", "\u0DBA\u0DD6"),
        ("ye", "\u0DBA\u0DD9"), ("yee", "\u0DBA\u0DDA"),
        ("yo", "\u0DBA\u0DDC"), ("yoo", "\u0DBA\u0DDD"),
        ("yai", "\u0DBA\u0DDB"), ("yau", "\u0DBA\u0DDE"),
        ("yax", "\u0DBA\u0D82"), ("yaX", "\u0DBA\u0D83"),
        ("ya", "\u0DBA"), ("y", "\u0DBA\u0DCA"),
        ("rru", "\u0DBB\u0DD8"), ("rruu", "\u0DBB\u0DF2"), ("rra", "\u0DBB\u0DCA\u200D\u0DBB"), ("rraa", "\u0DBB\u0DCA\u200D\u0DBB\u0DCF"), ("rrae", "\u0DBB\u0DCA\u200D\u0DBB\u0DD0"), ("rraee", "\u0DBB\u0DCA\u200D\u0DBB\u0DD1"), ("rrai", "\u0DBB\u0DCA\u200D\u0DBB\u0DDB"), ("rrau", "\u0DBB\u0DCA\u200D\u0DBB\u0DDE"), ("rri", "\u0DBB\u0DCA\u200D\u0DBB\u0DD2"), ("rrii", "\u0DBB\u0DCA\u200D\u0DBB\u0DD3"), ("rre", "\u0DBB\u0DCA\u200D\u0DBB\u0DD9"), ("rree", "\u0DBB\u0DCA\u200D\u0DBB\u0DDA"), ("rro", "\u0DBB\u0DCA\u200D\u0DBB\u0DDC"), ("rroo", "\u0DBB\u0DCA\u200D\u0DBB\u0DDD"),
        ("rya", "\u0DBB\u0DCA\u200D\u0DBA"), ("ryaa", "\u0DBB\u0DCA\u200D\u0DBA\u0DCF"), ("ryae", "\u0DBB\u0DCA\u200D\u0DBA\u0DD0"), ("ryaee", "\u0DBB\u0DCA\u200D\u0DBA\u0DD1"), ("ryi", "\u0DBB\u0DCA\u200D\u0DBA\u0DD2"), ("ryii", "\u0DBB\u0DCA\u200D\u0DBA\u0DD3"), ("ryu", "\u0DBB\u0DCA\u200D\u0DBA\u0DD4"), ("ryuu", "\u0DBB\u0DCA\u200D\u0DBA\u0DD6"), ("rye", "\u0DBB\u0DCA\u200D\u0DBA\u0DD9"), ("ryee", "\u0DBB\u0DCA\u200D\u0DBA\u0DDA"), ("ryo", "\u0DBB\u0DCA\u200D\u0DBA\u0DDC"), ("ryoo", "\u0DBB\u0DCA\u200D\u0DBA\u0DDD"),
        ("raa", "\u0DBB\u0DCF"), ("rae", "\u0DBB\u0DD0"), ("raee", "\u0DBB\u0DD1"),
        ("ri", "\u0DBB\u0DD2"), ("rii", "\u0DBB\u0DD3"), ("ru", "\u0DBB\u0DD4"), ("ruu", "\u0DBB\u0DD6"),
        ("re", "\u0DBB\u0DD9"), ("ree", "\u0DBB\u0DDA"),
        ("ro", "\u0DBB\u0DDC"), ("roo", "\u0DBB\u0DDD"),
        ("rai", "\u0DBB\u0DDB"), ("rau", "\u0DBB\u0DDE"),
        ("rax", "\u0DBB\u0D82"), ("raX", "\u0DBB\u0D83"),
        ("ra", "\u0DBB"), ("r", "\u0DBB\u0DCA"),
        ("lru", "\u0DBD\u0DD8"), ("lruu", "\u0DBD\u0DF2"), ("lra", "\u0DBD\u0DCA\u200D\u0DBB"), ("lraa", "\u0DBD\u0DCA\u200D\u0DBB\u0DCF"), ("lrae", "\u0DBD\u0DCA\u200D\u0DBB\u0DD0"), ("lraee", "\u0DBD\u0DCA\u200D\u0DBB\u0DD1"), ("lrai", "\u0DBD\u0DCA\u200D\u0DBB\u0DDB"), ("lrau", "\u0DBD\u0DCA\u200D\u0DBB\u0DDE"), ("lri", "\u0DBD\u0DCA\u200D\u0DBB\u0DD2"), ("lrii", "\u0DBD\u0DCA\u200D\u0DBB\u0DD3"), ("lre", "\u0DBD\u0DCA\u200D\u0DBB\u0DD9"), ("lree", "\u0DBD\u0DCA\u200D\u0DBB\u0DDA"), ("lro", "\u0DBD\u0DCA\u200D\u0DBB\u0DDC"), ("lroo", "\u0DBD\u0DCA\u200D\u0DBB\u0DDD"),
        ("lya", "\u0DBD\u0DCA\u200D\u0DBA"), ("lyaa", "\u0DBD\u0DCA\u200D\u0DBA\u0DCF"), ("lyae", "\u0DBD\u0DCA\u200D\u0DBA\u0DD0"), ("lyaee", "\u0DBD\u0DCA\u200D\u0DBA\u0DD1"), ("lyi", "\u0DBD\u0DCA\u200D\u0DBA\u0DD2"), ("lyii", "\u0DBD\u0DCA\u200D\u0DBA\u0DD3"), ("lyu", "\u0DBD\u0DCA\u200D\u0DBA\u0DD4"), ("lyuu", "\u0DBD\u0DCA\u200D\u0DBA\u0DD6"), ("lye", "\u0DBD\u0DCA\u200D\u0DBA\u0DD9"), ("lyee", "\u0DBD\u0DCA\u200D\u0DBA\u0DDA"), ("lyo", "\u0DBD\u0DCA\u200D\u0DBA\u0DDC"), ("lyoo", "\u0DBD\u0DCA\u200D\u0DBA\u0DDD"),
        ("laa", "\u0DBD\u0DCF"), ("lae", "\u0DBD\u0DD0"), ("laee", "\u0DBD\u0DD1"),
        ("li", "\u0DBD\u0DD2"), ("lii", "\u0DBD\u0DD3"), ("lu", "\u0DBD\u0DD4"), ("luu", "\u0DBD\u0DD6"),
        ("le", "\u0DBD\u0DD9"), ("lee", "\u0DBD\u0DDA"),
        ("lo", "\u0DBD\u0DDC"), ("loo", "\u0DBD\u0DDD"),
        ("lai", "\u0DBD\u0DDB"), ("lau", "\u0DBD\u0DDE"),
        ("lax", "\u0DBD\u0D82"), ("laX", "\u0DBD\u0D83"),
        ("la", "\u0DBD"), ("l", "\u0DBD\u0DCA"),
        ("Lru", "\u0DC5\u0DD8"), ("Lruu", "\u0DC5\u0DF2"), ("Lra", "\u0DC5\u0DCA\u200D\u0DBB"), ("Lraa", "\u0DC5\u0DCA\u200D\u0DBB\u0DCF"), ("Lrae", "\u0DC5\u0DCA\u200D\u0DBB\u0DD0"), ("Lraee", "\u0DC5\u0DCA\u200D\u0DBB\u0DD1"), ("Lrai", "\u0DC5\u0DCA\u200D\u0DBB\u0DDB"), ("Lrau", "\u0DC5\u0DCA\u200D\u0DBB\u0DDE"), ("Lri", "\u0DC5\u0DCA\u200D\u0DBB\u0DD2"), ("Lrii", "\u0DC5\u0DCA\u200D\u0DBB\u0DD3"), ("Lre", "\u0DC5\u0DCA\u200D\u0DBB\u0DD9"), ("Lree", "\u0DC5\u0DCA\u200D\u0DBB\u0DDA"), ("Lro", "\u0DC5\u0DCA\u200D\u0DBB\u0DDC"), ("Lroo", "\u0DC5\u0DCA\u200D\u0DBB\u0DDD"),
        ("Lya", "\u0DC5\u0DCA\u200D\u0DBA"), ("Lyaa", "\u0DC5\u0DCA\u200D\u0DBA\u0DCF"), ("Lyae", "\u0DC5\u0DCA\u200D\u0DBA\u0DD0"), ("Lyaee", "\u0DC5\u0DCA\u200D\u0DBA\u0DD1"), ("Lyi", "\u0DC5\u0DCA\u200D\u0DBA\u0DD2"), ("Lyii", "\u0DC5\u0DCA\u200D\u0DBA\u0DD3"), ("Lyu", "\u0DC5\u0DCA\u200D\u0DBA\u0DD4"), ("Lyuu", "\u0DC5\u0DCA\u200D\u0DBA\u0DD6"), ("Lye", "\u0DC5\u0DCA\u200D\u0DBA\u0DD9"), ("Lyee", "\u0DC5\u0DCA\u200D\u0DBA\u0DDA"), ("Lyo", "\u0DC5\u0DCA\u200D\u0DBA\u0DDC"), ("Lyoo", "\u0DC5\u0DCA\u200D\u0DBA\u0DDD"),
        ("Laa", "\u0DC5\u0DCF"), ("Lae", "\u0DC5\u0DD0"), ("Laee", "\u0DC5\u0DD1"),
        ("Li", "\u0DC5\u0DD2"), ("Lii", "\u0DC5\u0DD3"), ("Lu", "\u0DC5\u0DD4"), ("Luu", "\u0DC5\u0DD6"),
        ("Le", "\u0DC5\u0DD9"), ("Lee", "\u0DC5\u0DDA"),
        ("Lo", "\u0DC5\u0DDC"), ("Loo", "\u0DC5\u0DDD"),
        ("Lai", "\u0DC5\u0DDB"), ("Lau", "\u0DC5\u0DDE"),
        ("Lax", "\u0DC5\u0D82"), ("LaX", "\u0DC5\u0D83"),
        ("La", "\u0DC5"), ("L", "\u0DC5\u0DCA"),

        ("wru", "\u0DC0\u0DD8"), ("vru", "\u0DC0\u0DD8"), ("wruu", "\u0DC0\u0DF2"), ("vruu", "\u0DC0\u0DF2"),
        ("wra", "\u0DC0\u0DCA\u200D\u0DBB"), ("vra", "\u0DC0\u0DCA\u200D\u0DBB"), ("wraa", "\u0DC0\u0DCA\u200D\u0DBB\u0DCF"), ("vraa", "\u0DC0\u0DCA\u200D\u0DBB\u0DCF"), ("wrae", "\u0DC0\u0DCA\u200D\u0DBB\u0DD0"), ("vrae", "\u0DC0\u0DCA\u200D\u0DBB\u0DD0"), ("wraee", "\u0DC0\u0DCA\u200D\u0DBB\u0DD1"), ("vraee", "\u0DC0\u0DCA\u200D\u0DBB\u0DD1"), ("wrai", "\u0DC0\u0DCA\u200D\u0DBB\u0DDB"), ("vrai", "\u0DC0\u0DCA\u200D\u0DBB\u0DDB"), ("wrau", "\u0DC0\u0DCA\u200D\u0DBB\u0DDE"), ("vrau", "\u0DC0\u0DCA\u200D\u0DBB\u0DDE"), ("wri", "\u0DC0\u0DCA\u200D\u0DBB\u0DD2"), ("vri", "\u0DC0\u0DCA\u200D\u0DBB\u0DD2"), ("wrii", "\u0DC0\u0DCA\u200D\u0DBB\u0DD3"), ("vrii", "\u0DC0\u0DCA\u200D\u0DBB\u0DD3"), ("wre", "\u0DC0\u0DCA\u200D\u0DBB\u0DD9"), ("vre", "\u0DC0\u0DCA\u200D\u0DBB\u0DD9"), ("wree", "\u0DC0\u0DCA\u200D\u0DBB\u0DDA"), ("vree", "\u0DC0\u0DCA\u200D\u0DBB\u0DDA"), ("wro", "\u0DC0\u0DCA\u200D\u0DBB\u0DDC"), ("vro", "\u0DC0\u0DCA\u200D\u0DBB\u0DDC"), ("wroo", "\u0DC0\u0DCA\u200D\u0DBB\u0DDD"), ("vroo", "\u0DC0\u0DCA\u200D\u0DBB\u0DDD"),
        ("wya", "\u0DC0\u0DCA\u200D\u0DBA"), ("vya", "\u0DC0\u0DCA\u200D\u0DBA"), ("wyaa", "\u0DC0\u0DCA\u200D\u0DBA\u0DCF"), ("vyaa", "\u0DC0\u0DCA\u200D\u0DBA\u0DCF"), ("wyae", "\u0DC0\u0DCA\u200D\u0DBA\u0DD0"), ("vyae", "\u0DC0\u0DCA\u200D\u0DBA\u0DD0"), ("wyaee", "\u0DC0\u0DCA\u200D\u0DBA\u0DD1"), ("vyaee", "\u0DC0\u0DCA\u200D\u0DBA\u0DD1"), ("wyi", "\u0DC0\u0DCA\u200D\u0DBA\u0DD2"), ("vyi", "\u0DC0\u0DCA\u200D\u0DBA\u0DD2"), ("wyii", "\u0DC0\u0DCA\u200D\u0DBA\u0DD3"), ("vyii", "\u0DC0\u0DCA\u200D\u0DBA\u0DD3"), ("wyu", "\u0DC0\u0DCA\u200D\u0DBA\u0DD4"), ("vyu", "\u0DC0\u0DCA\u200D\u0DBA\u0DD4"), ("wyuu", "\u0DC0\u0DCA\u200D\u0DBA\u0DD6"), ("vyuu", "\u0DC0\u0DCA\u200D\u0DBA\u0DD6"), ("wye", "\u0DC0\u0DCA\u200D\u0DBA\u0DD9"), ("vye", "\u0DC0\u0DCA\u200D\u0DBA\u0DD9"), ("wyee", "\u0DC0\u0DCA\u200D\u0DBA\u0DDA"), ("vyee", "\u0DC0\u0DCA\u200D\u0DBA\u0DDA"), ("wyo", "\u0DC0\u0DCA\u200D\u0DBA\u0DDC"), ("vyo", "\u0DC0\u0DCA\u200D\u0DBA\u0DDC"), ("wyoo", "\u0DC0\u0DCA\u200D\u0DBA\u0DDD"), ("vyoo", "\u0DC0\u0DCA\u200D\u0DBA\u0DDD"),
        ("waa", "\u0DC0\u0DCF"), ("vaa", "\u0DC0\u0DCF"), ("wae", "\u0DC0\u0DD0"), ("vae", "\u0DC0\u0DD0"), ("waee", "\u0DC0\u0DD1"), ("vaee", "\u0DC0\u0DD1"),
        ("wi", "\u0DC0\u0DD2"), ("vi", "\u0DC0\u0DD2"), ("wii", "\u0DC0\u0DD3"), ("vii", "\u0DC0\u0DD3"), ("wu", "\u0DC0\u0DD4"), ("vu", "\u0DC0\u0DD4"), ("wuu", "\u0DC0\u0DD6"), ("vuu", "\u0DC0\u0DD6"),
        ("we", "\u0DC0\u0DD9"), ("ve", "\u0DC0\u0DD9"), ("wee", "\u0DC0\u0DDA"), ("vee", "\u0DC0\u0DDA"),
        ("wo", "\u0DC0\u0DDC"), ("vo", "\u0DC0\u0DDC"), ("woo", "\u0DC0\u0DDD"), ("voo", "\u0DC0\u0DDD"),
        ("wai", "\u0DC0\u0DDB"), ("vai", "\u0DC0\u0DDB"), ("wau", "\u0DC0\u0DDE"), ("vau", "\u0DC0\u0DDE"), ("wax", "\u0DC0\u0D82"), ("vax", "\u0DC0\u0D82"), ("waX", "\u0DC0\u0D83"), ("vaX", "\u0DC0\u0D83"),
        ("wa", "\u0DC0"), ("va", "\u0DC0"), ("w", "\u0DC0\u0DCA"), ("v", "\u0DC0\u0DCA"),
        ("shru", "\u0DC1\u0DD8"), ("shruu", "\u0DC1\u0DF2"), ("shra", "\u0DC1\u0DCA\u200D\u0DBB"), ("shraa", "\u0DC1\u0DCA\u200D\u0DBB\u0DCF"), ("shrae", "\u0DC1\u0DCA\u200D\u0DBB\u0DD0"), ("shraee", "\u0DC1\u0DCA\u200D\u0DBB\u0DD1"), ("shrai", "\u0DC1\u0DCA\u200D\u0DBB\u0DDB"), ("shrau", "\u0DC1\u0DCA\u200D\u0DBB\u0DDE"), ("shri", "\u0DC1\u0DCA\u200D\u0DBB\u0DD2"), ("shrii", "\u0DC1\u0DCA\u200D\u0DBB\u0DD3"), ("shre", "\u0DC1\u0DCA\u200D\u0DBB\u0DD9"), ("shree", "\u0DC1\u0DCA\u200D\u0DBB\u0DDA"), ("shro", "\u0DC1\u0DCA\u200D\u0DBB\u0DDC"), ("shroo", "\u0DC1\u0DCA\u200D\u0DBB\u0DDD"),
        ("shya", "\u0DC1\u0DCA\u200D\u0DBA"), ("shyaa", "\u0DC1\u0DCA\u200D\u0DBA\u0DCF"), ("shyae", "\u0DC1\u0DCA\u200D\u0DBA\u0DD0"), ("shyaee", "\u0DC1\u0DCA\u200D\u0DBA\u0DD1"), ("shyi", "\u0DC1\u0DCA\u200D\u0DBA\u0DD2"), ("shyii", "\u0DC1\u0DCA\u200D\u0DBA\u0DD3"), ("shyu", "\u0DC1\u0DCA\u200D\u0DBA\u0DD4"), ("shyuu", "\u0DC1\u0DCA\u200D\u0DBA\u0DD6"), ("shye", "\u0DC1\u0DCA\u200D\u0DBA\u0DD9"), ("shyee", "\u0DC1\u0DCA\u200D\u0DBA\u0DDA"), ("shyo", "\u0DC1\u0DCA\u200D\u0DBA\u0DDC"), ("shyoo", "\u0DC1\u0DCA\u200D\u0DBA\u0DDD"),
        ("shaa", "\u0DC1\u0DCF"), ("shae", "\u0DC1\u0DD0"), ("shaee", "\u0DC1\u0DD1"),
        ("shi", "\u0DC1\u0DD2"), ("shii", "\u0DC1\u0DD3"), ("shu", "\u0DC1\u0DD4"), ("shuu", "\u0DC1\u0DD6"),
        ("she", "\u0DC1\u0DD9"), ("shee", "\u0DC1\u0DDA"),
        ("sho", "\u0DC1\u0DDC"), ("shoo", "\u0DC1\u0DDD"),
        ("shai", "\u0DC1\u0DDB"), ("shau", "\u0DC1\u0DDE"),
        ("shax", "\u0DC1\u0D82"), ("shaX", "\u0DC1\u0D83"),
        ("sha", "\u0DC1"), ("sh", "\u0DC1\u0DCA"),
        ("SHru", "\u0DC2\u0DD8"), ("SHruu", "\u0DC2\u0DF2"), ("SHra", "\u0DC2\u0DCA\u200D\u0DBB"), ("SHraa", "\u0DC2\u0DCA\u200D\u0DBB\u0DCF"), ("SHrae", "\u0DC2\u0DCA\u200D\u0DBB\u0DD0"), ("SHraee", "\u0DC2\u0DCA\u200D\u0DBB\u0DD1"), ("SHrai", "\u0DC2\u0DCA\u200D\u0DBB\u0DDB"), ("SHrau", "\u0DC2\u0DCA\u200D\u0DBB\u0DDE"), ("SHri", "\u0DC2\u0DCA\u200D\u0DBB\u0DD2"), ("SHrii", "\u0DC2\u0DCA\u200D\u0DBB\u0DD3"), ("SHre", "\u0DC2\u0DCA\u200D\u0DBB\u0DD9"), ("SHree", "\u0DC2\u0DCA\u200D\u0DBB\u0DDA"), ("SHro", "\u0DC2\u0DCA\u200D\u0DBB\u0DDC"), ("SHroo", "\u0DC2\u0DCA\u200D\u0DBB\u0DDD"),
        ("SHya", "\u0DC2\u0DCA\u200D\u0DBA"), ("SHyaa", "\u0DC2\u0DCA\u200D\u0DBA\u0DCF"), ("SHyae", "\u0DC2\u0DCA\u200D\u0DBA\u0DD0"), ("SHyaee", "\u0DC2\u0DCA\u200D\u0DBA\u0DD1"), ("SHyi", "\u0DC2\u0DCA\u200D\u0DBA\u0DD2"), ("SHyii", "\u0DC2\u0DCA\u200D\u0DBA\u0DD3"), ("SHyu", "\u0DC2\u0DCA\u200D\u0DBA\u0DD4"), ("SHyuu", "\u0DC2\u0DCA\u200D\u0DBA\u0DD6"), ("SHye", "\u0DC2\u0DCA\u200D\u0DBA\u0DD9"), ("SHyee", "\u0DC2\u0DCA\u200D\u0DBA\u0DDA"), ("SHyo", "\u0DC2\u0DCA\u200D\u0DBA\u0DDC"), ("SHyoo", "\u0DC2\u0DCA\u200D\u0DBA\u0DDD"),
        ("SHaa", "\u0DC2\u0DCF"), ("SHae", "\u0DC2\u0DD0"), ("SHaee", "\u0DC2\u0DD1"),
        ("SHi", "\u0DC2\u0DD2"), ("SHii", "\u0DC2\u0DD3"), ("SHu", "\u0DC2\u0DD4"), ("SHuu", "\u0DC2\u0DD6"),
        ("SHe", "\u0DC2\u0DD9"), ("SHee", "\u0DC2\u0DDA"),
        ("SHo", "\u0DC2\u0DDC"), ("SHoo", "\u0DC2\u0DDD"),
        ("SHai", "\u0DC2\u0DDB"), ("SHau", "\u0DC2\u0DDE"),
        ("SHax", "\u0DC2\u0D82"), ("SHaX", "\u0DC2\u0D83"),
        ("SHa", "\u0DC2"), ("SH", "\u0DC2\u0DCA"),
        ("sru", "\u0DC3\u0DD8"), ("sruu", "\u0DC3\u0DF2"), ("sra", "\u0DC3\u0DCA\u200D\u0DBB"), ("sraa", "\u0DC3\u0DCA\u200D\u0DBB\u0DCF"), ("srae", "\u0DC3\u0DCA\u200D\u0DBB\u0DD0"), ("sraee", "\u0DC3\u0DCA\u200D\u0DBB\u0DD1"), ("srai", "\u0DC3\u0DCA\u200D\u0DBB\u0DDB"), ("srau", "\u0DC3\u0DCA\u200D\u0DBB\u0DDE"), ("sri", "\u0DC3\u0DCA\u200D\u0DBB\u0DD2"), ("srii", "\u0DC3\u0DCA\u200D\u0DBB\u0DD3"), ("sre", "\u0DC3\u0DCA\u200D\u0DBB\u0DD9"), ("sree", "\u0DC3\u0DCA\u200D\u0DBB\u0DDA"), ("sro", "\u0DC3\u0DCA\u200D\u0DBB\u0DDC"), ("sroo", "\u0DC3\u0DCA\u200D\u0DBB\u0DDD"),
        ("sya", "\u0DC3\u0DCA\u200D\u0DBA"), ("syaa", "\u0DC3\u0DCA\u200D\u0DBA\u0DCF"), ("syae", "\u0DC3\u0DCA\u200D\u0DBA\u0DD0"), ("syaee", "\u0DC3\u0DCA\u200D\u0DBA\u0DD1"), ("syi", "\u0DC3\u0DCA\u200D\u0DBA\u0DD2"), ("syii", "\u0DC3\u0DCA\u200D\u0DBA\u0DD3"), ("syu", "\u0DC3\u0DCA\u200D\u0DBA\u0DD4"), ("syuu", "\u0DC3\u0DCA\u200D\u0DBA\u0DD6"), ("sye", "\u0DC3\u0DCA\u200D\u0DBA\u0DD9"), ("syee", "\u0DC3\u0DCA\u200D\u0DBA\u0DDA"), ("syo", "\u0DC3\u0DCA\u200D\u0DBA\u0DDC"), ("syoo", "\u0DC3\u0DCA\u200D\u0DBA\u0DDD"),
        ("saa", "\u0DC3\u0DCF"), ("sae", "\u0DC3\u0DD0"), ("saee", "\u0DC3\u0DD1"),
        ("si", "\u0DC3\u0DD2"), ("sii", "\u0DC3\u0DD3"), ("su", "\u0DC3\u0DD4"), ("suu", "\u0DC3\u0DD6"),
        ("se", "\u0DC3\u0DD9"), ("see", "\u0DC3\u0DDA"),
        ("so", "\u0DC3\u0DDC"), ("soo", "\u0DC3\u0DDD"),
        ("sai", "\u0DC3\u0DDB"), ("sau", "\u0DC3\u0DDE"),
        ("sax", "\u0DC3\u0D82"), ("saX", "\u0DC3\u0D83"),
        ("sa", "\u0DC3"), ("s", "\u0DC3\u0DCA"),
        ("hru", "\u0DC4\u0DD8"), ("hruu", "\u0DC4\u0DF2"), ("hra", "\u0DC4\u0DCA\u200D\u0DBB"), ("hraa", "\u0DC4\u0DCA\u200D\u0DBB\u0DCF"), ("hrae", "\u0DC4\u0DCA\u200D\u0DBB\u0DD0"), ("hraee", "\u0DC4\u0DCA\u200D\u0DBB\u0DD1"), ("hrai", "\u0DC4\u0DCA\u200D\u0DBB\u0DDB"), ("hrau", "\u0DC4\u0DCA\u200D\u0DBB\u0DDE"), ("hri", "\u0DC4\u0DCA\u200D\u0DBB\u0DD2"), ("hrii", "\u0DC4\u0DCA\u200D\u0DBB\u0DD3"), ("hre", "\u0DC4\u0DCA\u200D\u0DBB\u0DD9"), ("hree", "\u0DC4\u0DCA\u200D\u0DBB\u0DDA"), ("hro", "\u0DC4\u0DCA\u200D\u0DBB\u0DDC"), ("hroo", "\u0DC4\u0DCA\u200D\u0DBB\u0DDD"),
        ("hya", "\u0DC4\u0DCA\u200D\u0DBA"), ("hyaa", "\u0DC4\u0DCA\u200D\u0DBA\u0DCF"), ("hyae", "\u0DC4\u0DCA\u200D\u0DBA\u0DD0"), ("hyaee", "\u0DC4\u0DCA\u200D\u0DBA\u0DD1"), ("hyi", "\u0DC4\u0DCA\u200D\u0DBA\u0DD2"), ("hyii", "\u0DC4\u0DCA\u200D\u0DBA\u0DD3"), ("hyu", "\u0DC4\u0DCA\u200D\u0DBA\u0DD4"), ("hyuu", "\u0DC4\u0DCA\u200D\u0DBA\u0DD6"), ("hye", "\u0DC4\u0DCA\u200D\u0DBA\u0DD9"), ("hyee", "\u0DC4\u0DCA\u200D\u0DBA\u0DDA"), ("hyo", "\u0DC4\u0DCA\u200D\u0DBA\u0DDC"), ("hyoo", "\u0DC4\u0DCA\u200D\u0DBA\u0DDD"),
        ("haa", "\u0DC4\u0DCF"), ("hae", "\u0DC4\u0DD0"), ("haee", "\u0DC4\u0DD1"),
        ("hi", "\u0DC4\u0DD2"), ("hii", "\u0DC4\u0DD3"), ("hu", "\u0DC4\u0DD4"), ("huu", "\u0DC4\u0DD6"),
        ("he", "\u0DC4\u0DD9"), ("hee", "\u0DC4\u0DDA"),
        ("ho", "\u0DC4\u0DDC"), ("hoo", "\u0DC4\u0DDD"),
        ("hai", "\u0DC4\u0DDB"), ("hau", "\u0DC4\u0DDE"),
        ("hax", "\u0DC4\u0D82"), ("haX", "\u0DC4\u0D83"),
        ("ha", "\u0DC4"), ("h", "\u0DC4\u0DCA"),
        ("fru", "\u0DC6\u0DD8"), ("fruu", "\u0DC6\u0DF2"), ("fra", "\u0DC6\u0DCA\u200D\u0DBB"), ("fraa", "\u0DC6\u0DCA\u200D\u0DBB\u0DCF"), ("frae", "\u0DC6\u0DCA\u200D\u0DBB\u0DD0"), ("fraee", "\u0DC6\u0DCA\u200D\u0DBB\u0DD1"), ("frai", "\u0DC6\u0DCA\u200D\u0DBB\u0DDB"), ("frau", "\u0DC6\u0DCA\u200D\u0DBB\u0DDE"), ("fri", "\u0DC6\u0DCA\u200D\u0DBB\u0DD2"), ("frii", "\u0DC6\u0DCA\u200D\u0DBB\u0DD3"), ("fre", "\u0DC6\u0DCA\u200D\u0DBB\u0DD9"), ("free", "\u0DC6\u0DCA\u200D\u0DBB\u0DDA"), ("fro", "\u0DC6\u0DCA\u200D\u0DBB\u0DDC"), ("froo", "\u0DC6\u0DCA\u200D\u0DBB\u0DDD"),
        ("fya", "\u0DC6\u0DCA\u200D\u0DBA"), ("fyaa", "\u0DC6\u0DCA\u200D\u0DBA\u0DCF"), ("fyae", "\u0DC6\u0DCA\u200D\u0DBA\u0DD0"), ("fyaee", "\u0DC6\u0DCA\u200D\u0DBA\u0DD1"), ("fyi", "\u0DC6\u0DCA\u200D\u0DBA\u0DD2"), ("fyii", "\u0DC6\u0DCA\u200D\u0DBA\u0DD3"), ("fyu", "\u0DC6\u0DCA\u200D\u0DBA\u0DD4"), ("fyuu", "\u0DC6\u0DCA\u200D\u0DBA\u0DD6"), ("fye", "\u0DC6\u0DCA\u200D\u0DBA\u0DD9"), ("fyee", "\u0DC6\u0DCA\u200D\u0DBA\u0DDA"), ("fyo", "\u0DC6\u0DCA\u200D\u0DBA\u0DDC"), ("fyoo", "\u0DC6\u0DCA\u200D\u0DBA\u0DDD"),
        ("faa", "\u0DC6\u0DCF"), ("fae", "\u0DC6\u0DD0"), ("faee", "\u0DC6\u0DD1"),
        ("fi", "\u0DC6\u0DD2"), ("fii", "\u0DC6\u0DD3"), ("fu", "\u0DC6\u0DD4"), ("fuu", "\u0DC6\u0DD6"),
        ("fe", "\u0DC6\u0DD9"), ("fee", "\u0DC6\u0DDA"),
        ("fo", "\u0DC6\u0DDC"), ("foo", "\u0DC6\u0DDD"),
        ("fai", "\u0DC6\u0DDB"), ("fau", "\u0DC6\u0DDE"),
        ("fax", "\u0DC6\u0D82"), ("faX", "\u0DC6\u0D83"),
        ("fa", "\u0DC6"), ("f", "\u0DC6\u0DCA"),

        // Prenasalized forms
        ("ngja'raee", "\u0DA6\u0DCA\u200D\u0DBB\u0DD1"), ("ngja'yaee", "\u0DA6\u0DCA\u200D\u0DBA\u0DD1"),
        ("dha'raee", "\u0DB3\u0DCA\u200D\u0DBB\u0DD1"), ("dha'yaee", "\u0DB3\u0DCA\u200D\u0DBA\u0DD1"),
        ("ngja'raa", "\u0DA6\u0DCA\u200D\u0DBB\u0DCF"), ("ngja'rae", "\u0DA6\u0DCA\u200D\u0DBB\u0DD0"), ("ngja'rai", "\u0DA6\u0DCA\u200D\u0DBB\u0DDB"), ("ngja'rau", "\u0DA6\u0DCA\u200D\u0DBB\u0DDE"), ("ngja'rii", "\u0DA6\u0DCA\u200D\u0DBB\u0DD3"), ("ngja'ree", "\u0DA6\u0DCA\u200D\u0DBB\u0DDA"), ("ngja'roo", "\u0DA6\u0DCA\u200D\u0DBB\u0DDD"),
        ("ngja'yaa", "\u0DA6\u0DCA\u200D\u0DBA\u0DCF"), ("ngja'yae", "\u0DA6\u0DCA\u200D\u0DBA\u0DD0"), ("ngja'yai", "\u0DA6\u0DCA\u200D\u0DBA\u0DDB"), ("ngja'yau", "\u0DA6\u0DCA\u200D\u0DBA\u0DDE"), ("ngja'yii", "\u0DA6\u0DCA\u200D\u0DBA\u0DD3"), ("ngja'yuu", "\u0DA6\u0DCA\u200D\u0DBA\u0DD6"), ("ngja'yee", "\u0DA6\u0DCA\u200D\u0DBA\u0DDA"), ("ngja'yoo", "\u0DA6\u0DCA\u200D\u0DBA\u0DDD"),
        ("ngja'aee", "\u0DA6\u0DD1"), ("ngja'ruu", "\u0DA6\u0DF2"),
        ("ga'raee", "\u0D9F\u0DCA\u200D\u0DBB\u0DD1"), ("ga'yaee", "\u0D9F\u0DCA\u200D\u0DBA\u0DD1"),
        ("da'raee", "\u0DAC\u0DCA\u200D\u0DBB\u0DD1"), ("da'yaee", "\u0DAC\u0DCA\u200D\u0DBA\u0DD1"),
        ("dha'raa", "\u0DB3\u0DCA\u200D\u0DBB\u0DCF"), ("dha'rae", "\u0DB3\u0DCA\u200D\u0DBB\u0DD0"), ("dha'rai", "\u0DB3\u0DCA\u200D\u0DBB\u0DDB"), ("dha'rau", "\u0DB3\u0DCA\u200D\u0DBB\u0DDE"), ("dha'rii", "\u0DB3\u0DCA\u200D\u0DBB\u0DD3"), ("dha'ree", "\u0DB3\u0DCA\u200D\u0DBB\u0DDA"), ("dha'roo", "\u0DB3\u0DCA\u200D\u0DBB\u0DDD"),
        ("dha'yaa", "\u0DB3\u0DCA\u200D\u0DBA\u0DCF"), ("dha'yae", "\u0DB3\u0DCA\u200D\u0DBA\u0DD0"), ("dha'yai", "\u0DB3\u0DCA\u200D\u0DBA\u0DDB"), ("dha'yau", "\u0DB3\u0DCA\u200D\u0DBA\u0DDE"), ("dha'yii", "\u0DB3\u0DCA\u200D\u0DBA\u0DD3"), ("dha'yuu", "\u0DB3\u0DCA\u200D\u0DBA\u0DD6"), ("dha'yee", "\u0DB3\u0DCA\u200D\u0DBA\u0DDA"), ("dha'yoo", "\u0DB3\u0DCA\u200D\u0DBA\u0DDD"),
        ("dha'aee", "\u0DB3\u0DD1"), ("dha'ruu", "\u0DB3\u0DF2"),
        ("ba'raee", "\u0DB9\u0DCA\u200D\u0DBB\u0DD1"), ("ba'yaee", "\u0DB9\u0DCA\u200D\u0DBA\u0DD1"),
        ("ngja'ri", "\u0DA6\u0DCA\u200D\u0DBB\u0DD2"), ("ngja're", "\u0DA6\u0DCA\u200D\u0DBB\u0DD9"), ("ngja'ro", "\u0DA6\u0DCA\u200D\u0DBB\u0DDC"), ("ngja'ra", "\u0DA6\u0DCA\u200D\u0DBB"),
        ("ngja'yi", "\u0DA6\u0DCA\u200D\u0DBA\u0DD2"), ("ngja'yu", "\u0DA6\u0DCA\u200D\u0DBA\u0DD4"), ("ngja'ye", "\u0DA6\u0DCA\u200D\u0DBA\u0DD9"), ("ngja'yo", "\u0DA6\u0DCA\u200D\u0DBA\u0DDC"), ("ngja'ya", "\u0DA6\u0DCA\u200D\u0DBA"),
        ("ngja'aa", "\u0DA6\u0DCF"), ("ngja'ae", "\u0DA6\u0DD0"), ("ngja'ai", "\u0DA6\u0DDB"), ("ngja'au", "\u0DA6\u0DDE"),
        ("ngja'ii", "\u0DA6\u0DD3"), ("ngja'uu", "\u0DA6\u0DD6"), ("ngja'ee", "\u0DA6\u0DDA"), ("ngja'oo", "\u0DA6\u0DDD"),
        ("ngja'ru", "\u0DA6\u0DD8"),
        ("ja'raee", "\u0DA3\u0DCA\u200D\u0DBB\u0DD1"), ("ja'yaee", "\u0DA3\u0DCA\u200D\u0DBA\u0DD1"),
        ("ga'raa", "\u0D9F\u0DCA\u200D\u0DBB\u0DCF"), ("ga'rae", "\u0D9F\u0DCA\u200D\u0DBB\u0DD0"), ("ga'rai", "\u0D9F\u0DCA\u200D\u0DBB\u0DDB"), ("ga'rau", "\u0D9F\u0DCA\u200D\u0DBB\u0DDE"), ("ga'rii", "\u0D9F\u0DCA\u200D\u0DBB\u0DD3"), ("ga'ree", "\u0D9F\u0DCA\u200D\u0DBB\u0DDA"), ("ga'roo", "\u0D9F\u0DCA\u200D\u0DBB\u0DDD"),
        ("ga'yaa", "\u0D9F\u0DCA\u200D\u0DBA\u0DCF"), ("ga'yae", "\u0D9F\u0DCA\u200D\u0DBA\u0DD0"), ("ga'yai", "\u0D9F\u0DCA\u200D\u0DBA\u0DDB"), ("ga'yau", "\u0D9F\u0DCA\u200D\u0DBA\u0DDE"), ("ga'yii", "\u0D9F\u0DCA\u200D\u0DBA\u0DD3"), ("ga'yuu", "\u0D9F\u0DCA\u200D\u0DBA\u0DD6"), ("ga'yee", "\u0D9F\u0DCA\u200D\u0DBA\u0DDA"), ("ga'yoo", "\u0D9F\u0DCA\u200D\u0DBA\u0DDD"),
        ("ga'aee", "\u0D9F\u0DD1"), ("ga'ruu", "\u0D9F\u0DF2"),
        ("da'raa", "\u0DAC\u0DCA\u200D\u0DBB\u0DCF"), ("da'rae", "\u0DAC\u0DCA\u200D\u0DBB\u0DD0"), ("da'rai", "\u0DAC\u0DCA\u200D\u0DBB\u0DDB"), ("da'rau", "\u0DAC\u0DCA\u200D\u0DBB\u0DDE"), ("da'rii", "\u0DAC\u0DCA\u200D\u0DBB\u0DD3"), ("da'ree", "\u0DAC\u0DCA\u200D\u0DBB\u0DDA"), ("da'roo", "\u0DAC\u0DCA\u200D\u0DBB\u0DDD"),
        ("da'yaa", "\u0DAC\u0DCA\u200D\u0DBA\u0DCF"), ("da'yae", "\u0DAC\u0DCA\u200D\u0DBA\u0DD0"), ("da'yai", "\u0DAC\u0DCA\u200D\u0DBA\u0DDB"), ("da'yau", "\u0DAC\u0DCA\u200D\u0DBA\u0DDE"), ("da'yii", "\u0DAC\u0DCA\u200D\u0DBA\u0DD3"), ("da'yuu", "\u0DAC\u0DCA\u200D\u0DBA\u0DD6"), ("da'yee", "\u0DAC\u0DCA\u200D\u0DBA\u0DDA"), ("da'yoo", "\u0DAC\u0DCA\u200D\u0DBA\u0DDD"),
        ("da'aee", "\u0DAC\u0DD1"), ("da'ruu", "\u0DAC\u0DF2"),
        ("dha'ri", "\u0DB3\u0DCA\u200D\u0DBB\u0DD2"), ("dha're", "\u0DB3\u0DCA\u200D\u0DBB\u0DD9"), ("dha'ro", "\u0DB3\u0DCA\u200D\u0DBB\u0DDC"), ("dha'ra", "\u0DB3\u0DCA\u200D\u0DBB"),
        ("dha'yi", "\u0DB3\u0DCA\u200D\u0DBA\u0DD2"), ("dha'yu", "\u0DB3\u0DCA\u200D\u0DBA\u0DD4"), ("dha'ye", "\u0DB3\u0DCA\u200D\u0DBA\u0DD9"), ("dha'yo", "\u0DB3\u0DCA\u200D\u0DBA\u0DDC"), ("dha'ya", "\u0DB3\u0DCA\u200D\u0DBA"),
        ("dha'aa", "\u0DB3\u0DCF"), ("dha'ae", "\u0DB3\u0DD0"), ("dha'ai", "\u0DB3\u0DDB"), ("dha'au", "\u0DB3\u0DDE"),
        ("dha'ii", "\u0DB3\u0DD3"), ("dha'uu", "\u0DB3\u0DD6"), ("dha'ee", "\u0DB3\u0DDA"), ("dha'oo", "\u0DB3\u0DDD"),
        ("dha'ru", "\u0DB3\u0DD8"),
        ("ba'raa", "\u0DB9\u0DCA\u200D\u0DBB\u0DCF"), ("ba'rae", "\u0DB9\u0DCA\u200D\u0DBB\u0DD0"), ("ba'rai", "\u0DB9\u0DCA\u200D\u0DBB\u0DDB"), ("ba'rau", "\u0DB9\u0DCA\u200D\u0DBB\u0DDE"), ("ba'rii", "\u0DB9\u0DCA\u200D\u0DBB\u0DD3"), ("ba'ree", "\u0DB9\u0DCA\u200D\u0DBB\u0DDA"), ("ba'roo", "\u0DB9\u0DCA\u200D\u0DBB\u0DDD"),
        ("ba'yaa", "\u0DB9\u0DCA\u200D\u0DBA\u0DCF"), ("ba'yae", "\u0DB9\u0DCA\u200D\u0DBA\u0DD0"), ("ba'yai", "\u0DB9\u0DCA\u200D\u0DBA\u0DDB"), ("ba'yau", "\u0DB9\u0DCA\u200D\u0DBA\u0DDE"), ("ba'yii", "\u0DB9\u0DCA\u200D\u0DBA\u0DD3"), ("ba'yuu", "\u0DB9\u0DCA\u200D\u0DBA\u0DD6"), ("ba'yee", "\u0DB9\u0DCA\u200D\u0DBA\u0DDA"), ("ba'yoo", "\u0DB9\u0DCA\u200D\u0DBA\u0DDD"),
        ("ba'aee", "\u0DB9\u0DD1"), ("ba'ruu", "\u0DB9\u0DF2"),
        ("ngja'i", "\u0DA6\u0DD2"), ("ngja'u", "\u0DA6\u0DD4"), ("ngja'e", "\u0DA6\u0DD9"), ("ngja'o", "\u0DA6\u0DDC"),
        ("ngja'x", "\u0DA6\u0D82"), ("ngja'X", "\u0DA6\u0D83"), ("ngja'a", "\u0DA6"),
        ("ja'raa", "\u0DA3\u0DCA\u200D\u0DBB\u0DCF"), ("ja'rae", "\u0DA3\u0DCA\u200D\u0DBB\u0DD0"), ("ja'rai", "\u0DA3\u0DCA\u200D\u0DBB\u0DDB"), ("ja'rau", "\u0DA3\u0DCA\u200D\u0DBB\u0DDE"), ("ja'rii", "\u0DA3\u0DCA\u200D\u0DBB\u0DD3"), ("ja'ree", "\u0DA3\u0DCA\u200D\u0DBB\u0DDA"), ("ja'roo", "\u0DA3\u0DCA\u200D\u0DBB\u0DDD"),
        ("ja'yaa", "\u0DA3\u0DCA\u200D\u0DBA\u0DCF"), ("ja'yae", "\u0DA3\u0DCA\u200D\u0DBA\u0DD0"), ("ja'yai", "\u0DA3\u0DCA\u200D\u0DBA\u0DDB"), ("ja'yau", "\u0DA3\u0DCA\u200D\u0DBA\u0DDE"), ("ja'yii", "\u0DA3\u0DCA\u200D\u0DBA\u0DD3"), ("ja'yuu", "\u0DA3\u0DCA\u200D\u0DBA\u0DD6"), ("ja'yee", "\u0DA3\u0DCA\u200D\u0DBA\u0DDA"), ("ja'yoo", "\u0DA3\u0DCA\u200D\u0DBA\u0DDD"),
        ("ja'aee", "\u0DA3\u0DD1"), ("ja'ruu", "\u0DA3\u0DF2"),
        ("ga'ri", "\u0D9F\u0DCA\u200D\u0DBB\u0DD2"), ("ga're", "\u0D9F\u0DCA\u200D\u0DBB\u0DD9"), ("ga'ro", "\u0D9F\u0DCA\u200D\u0DBB\u0DDC"), ("ga'ra", "\u0D9F\u0DCA\u200D\u0DBB"),
        ("ga'yi", "\u0D9F\u0DCA\u200D\u0DBA\u0DD2"), ("ga'yu", "\u0D9F\u0DCA\u200D\u0DBA\u0DD4"), ("ga'ye", "\u0D9F\u0DCA\u200D\u0DBA\u0DD9"), ("ga'yo", "\u0D9F\u0DCA\u200D\u0DBA\u0DDC"), ("ga'ya", "\u0D9F\u0DCA\u200D\u0DBA"),
        ("ga'aa", "\u0D9F\u0DCF"), ("ga'ae", "\u0D9F\u0DD0"), ("ga'ai", "\u0D9F\u0DDB"), ("ga'au", "\u0D9F\u0DDE"),
        ("ga'ii", "\u0D9F\u0DD3"), ("ga'uu", "\u0D9F\u0DD6"), ("ga'ee", "\u0D9F\u0DDA"), ("ga'oo", "\u0D9F\u0DDD"),
        ("ga'ru", "\u0D9F\u0DD8"),
        ("da'ri", "\u0DAC\u0DCA\u200D\u0DBB\u0DD2"), ("da're", "\u0DAC\u0DCA\u200D\u0DBB\u0DD9"), ("da'ro", "\u0DAC\u0DCA\u200D\u0DBB\u0DDC"), ("da'ra", "\u0DAC\u0DCA\u200D\u0DBB"),
        ("da'yi", "\u0DAC\u0DCA\u200D\u0DBA\u0DD2"), ("da'yu", "\u0DAC\u0DCA\u200D\u0DBA\u0DD4"), ("da'ye", "\u0DAC\u0DCA\u200D\u0DBA\u0DD9"), ("da'yo", "\u0DAC\u0DCA\u200D\u0DBA\u0DDC"), ("da'ya", "\u0DAC\u0DCA\u200D\u0DBA"),
        ("da'aa", "\u0DAC\u0DCF"), ("da'ae", "\u0DAC\u0DD0"), ("da'ai", "\u0DAC\u0DDB"), ("da'au", "\u0DAC\u0DDE"),
        ("da'ii", "\u0DAC\u0DD3"), ("da'uu", "\u0DAC\u0DD6"), ("da'ee", "\u0DAC\u0DDA"), ("da'oo", "\u0DAC\u0DDD"),
        ("da'ru", "\u0DAC\u0DD8"),
        ("dha'i", "\u0DB3\u0DD2"), ("dha'u", "\u0DB3\u0DD4"), ("dha'e", "\u0DB3\u0DD9"), ("dha'o", "\u0DB3\u0DDC"),
        ("dha'x", "\u0DB3\u0D82"), ("dha'X", "\u0DB3\u0D83"), ("dha'a", "\u0DB3"),
        ("ba'ri", "\u0DB9\u0DCA\u200D\u0DBB\u0DD2"), ("ba're", "\u0DB9\u0DCA\u200D\u0DBB\u0DD9"), ("ba'ro", "\u0DB9\u0DCA\u200D\u0DBB\u0DDC"), ("ba'ra", "\u0DB9\u0DCA\u200D\u0DBB"),
        ("ba'yi", "\u0DB9\u0DCA\u200D\u0DBA\u0DD2"), ("ba'yu", "\u0DB9\u0DCA\u200D\u0DBA\u0DD4"), ("ba'ye", "\u0DB9\u0DCA\u200D\u0DBA\u0DD9"), ("ba'yo", "\u0DB9\u0DCA\u200D\u0DBA\u0DDC"), ("ba'ya", "\u0DB9\u0DCA\u200D\u0DBA"),
        ("ba'aa", "\u0DB9\u0DCF"), ("ba'ae", "\u0DB9\u0DD0"), ("ba'ai", "\u0DB9\u0DDB"), ("ba'au", "\u0DB9\u0DDE"),
        ("ba'ii", "\u0DB9\u0DD3"), ("ba'uu", "\u0DB9\u0DD6"), ("ba'ee", "\u0DB9\u0DDA"), ("ba'oo", "\u0DB9\u0DDD"),
        ("ba'ru", "\u0DB9\u0DD8"),
        ("ja'ri", "\u0DA3\u0DCA\u200D\u0DBB\u0DD2"), ("ja're", "\u0DA3\u0DCA\u200D\u0DBB\u0DD9"), ("ja'ro", "\u0DA3\u0DCA\u200D\u0DBB\u0DDC"), ("ja'ra", "\u0DA3\u0DCA\u200D\u0DBB"),
        ("ja'yi", "\u0DA3\u0DCA\u200D\u0DBA\u0DD2"), ("ja'yu", "\u0DA3\u0DCA\u200D\u0DBA\u0DD4"), ("ja'ye", "\u0DA3\u0DCA\u200D\u0DBA\u0DD9"), ("ja'yo", "\u0DA3\u0DCA\u200D\u0DBA\u0DDC"), ("ja'ya", "\u0DA3\u0DCA\u200D\u0DBA"),
        ("ja'aa", "\u0DA3\u0DCF"), ("ja'ae", "\u0DA3\u0DD0"), ("ja'ai", "\u0DA3\u0DDB"), ("ja'au", "\u0DA3\u0DDE"),
        ("ja'ii", "\u0DA3\u0DD3"), ("ja'uu", "\u0DA3\u0DD6"), ("ja'ee", "\u0DA3\u0DDA"), ("ja'oo", "\u0DA3\u0DDD"),
        ("ja'ru", "\u0DA3\u0DD8"),
        ("ga'i", "\u0D9F\u0DD2"), ("ga'u", "\u0D9F\u0DD4"), ("ga'e", "\u0D9F\u0DD9"), ("ga'o", "\u0D9F\u0DDC"),
        ("ga'x", "\u0D9F\u0D82"), ("ga'X", "\u0D9F\u0D83"), ("ga'a", "\u0D9F"),
        ("da'i", "\u0DAC\u0DD2"), ("da'u", "\u0DAC\u0DD4"), ("da'e", "\u0DAC\u0DD9"), ("da'o", "\u0DAC\u0DDC"),
        ("da'x", "\u0DAC\u0D82"), ("da'X", "\u0DAC\u0D83"), ("da'a", "\u0DAC"),
        ("ba'i", "\u0DB9\u0DD2"), ("ba'u", "\u0DB9\u0DD4"), ("ba'e", "\u0DB9\u0DD9"), ("ba'o", "\u0DB9\u0DDC"),
        ("ba'x", "\u0DB9\u0D82"), ("ba'X", "\u0DB9\u0D83"), ("ba'a", "\u0DB9"),
        ("ja'i", "\u0DA3\u0DD2"), ("ja'u", "\u0DA3\u0DD4"), ("ja'e", "\u0DA3\u0DD9"), ("ja'o", "\u0DA3\u0DDC"),
        ("ja'x", "\u0DA3\u0D82"), ("ja'X", "\u0DA3\u0D83"), ("ja'a", "\u0DA3"),
        ("ga'", "\u0D9F"), ("ja'", "\u0DA3"), ("ngja'", "\u0DA6"), ("da'", "\u0DAC"), ("dha'", "\u0DB3"), ("ba'", "\u0DB9"),

        // Special vocalic liquids and vowels
        ("ERU'", "\u0D8E"), ("IRU'", "\u0D90"), ("ERU", "\u0D8D"), ("IRU", "\u0D8F"),
        ("aee", "\u0D88"), ("aa", "\u0D86"), ("ae", "\u0D87"), ("ai", "\u0D93"), ("au", "\u0D96"),
        ("ii", "\u0D8A"), ("uu", "\u0D8C"), ("ee", "\u0D92"), ("oo", "\u0D95"),
        ("a", "\u0D85"), ("i", "\u0D89"), ("u", "\u0D8B"), ("e", "\u0D91"), ("o", "\u0D94"), ("x", "\u0D82"), ("X", "\u0D83"),
        ("Z", "\u0D9E")
    ];

    /// <summary>
    /// Each row pairs a Unicode Sinhala syllable with its legacy code, one consonant per line in a
    /// fixed vowel order. Most codes are the consonant's code plus a marker: "d" for ා, "e"/"E" for
    /// ැ/ෑ, "s"/"S" for ි/ී, "q"/"Q" (or "="/"+" for some letters) for ු/ූ, "D"/"DD" for ෘ/ෲ, "x"
    /// for ං, "#" for ඃ, and "a" for ්. Forms built on ෙ put "f" or "ff" in front instead, so "කො"
    /// -&gt; "fld". Some ි, ී and ් forms use one replacement symbol instead, such as "ටි" -&gt;
    /// "á".
    /// </summary>
    private static readonly (string Sinhala, string Key)[] LegacyMap =
    [
        ("අ", "w"), ("ආ", "wd"), ("ඇ", "we"), ("ඈ", "wE"), ("ඉ", "b"), ("ඊ", "B"), ("උ", "W"), ("ඌ", "W!"), ("ඍ", "R"), ("ඎ", "RD"), ("ඏ", "Ô"), ("ඐ", "ß"), ("එ", "t"), ("ඒ", "ta"), ("ඓ", "ft"), ("ඔ", "T"), ("ඕ", "´"), ("ඖ", "T!"),
        ("අං", "wx"), ("අඃ", "w#"), ("ං", "x"), ("ඃ", "#"),
        ("ක", "l"), ("කා", "ld"), ("කැ", "le"), ("කෑ", "lE"), ("කි", "ls"), ("කී", "lS"), ("කු", "l="), ("කූ", "l+"), ("කෘ", "lD"), ("කෲ", "lDD"), ("කෙ", "fl"), ("කේ", "fla"), ("කෛ", "ffl"), ("කො", "fld"), ("කෝ", "flda"), ("කෞ", "fl!"), ("කං", "lx"), ("කඃ", "l#"), ("ක්", "la"),
        ("ඛ", "L"), ("ඛා", "Ld"), ("ඛැ", "Le"), ("ඛෑ", "LE"), ("ඛි", "Å"), ("ඛී", "Ç"), ("ඛු", "Lq"), ("ඛූ", "LQ"), ("ඛෘ", "LD"), ("ඛෲ", "LDD"), ("ඛෙ", "fL"), ("ඛේ", "fÄ"), ("ඛෛ", "ffL"), ("ඛො", "fLd"), ("ඛෝ", "fLda"), ("ඛෞ", "fL!"), ("ඛං", "Lx"), ("ඛඃ", "L#"), ("ඛ්", "Ä"),
        ("ග", "."), ("ගා", ".d"), ("ගැ", ".e"), ("ගෑ", ".E"), ("ගි", ".s"), ("ගී", ".S"), ("ගු", ".="), ("ගූ", ".+"), ("ගෘ", ".D"), ("ගෲ", ".DD"), ("ගෙ", "f."), ("ගේ", "f.a"), ("ගෛ", "ff."), ("ගො", "f.d"), ("ගෝ", "f.da"), ("ගෞ", "f.!"), ("ගං", ".x"), ("ගඃ", ".#"), ("ග්", ".a"),
        ("ඝ", ">"), ("ඝා", ">d"), ("ඝැ", ">e"), ("ඝෑ", ">E"), ("ඝි", ">s"), ("ඝී", ">S"), ("ඝු", ">q"), ("ඝූ", ">Q"), ("ඝෘ", ">D"), ("ඝෲ", ">DD"), ("ඝෙ", "f>"), ("ඝේ", "f>a"), ("ඝෛ", "ff>"), ("ඝො", "f>d"), ("ඝෝ", "f>da"), ("ඝෞ", "f>!"), ("ඝං", ">x"), ("ඝඃ", ">#"), ("ඝ්", ">a"),
        ("ඞ", "Z"), ("ඞා", "Zd"), ("ඞැ", "Ze"), ("ඞෑ", "ZE"), ("ඞි", "Zs"), ("ඞී", "ü"), ("ඞු", "Zq"), ("ඞූ", "ZQ"), ("ඞෘ", "ZD"), ("ඞෲ", "ZDD"), ("ඞෙ", "Zf"), ("fZa", "fZa"), ("ffZ", "ffZ"), ("fZd", "fZd"), ("fZda", "fZda"), ("fZ!", "fZ!"), ("ඞං", "Zx"), ("ඞඃ", "Z#"), ("ඞ්", "Ù"),
        ("ච", "p"), ("චා", "pd"), ("චැ", "pe"), ("චෑ", "pE"), ("චි", "Ñ"), ("චී", "Ö"), ("චු", "pq"), ("චූ", "pQ"), ("චෘ", "pD"), ("චෲ", "pDD"), ("චෙ", "fp"), ("චේ", "fÉ"), ("චෛ", "ffp"), ("චො", "fpd"), ("චෝ", "fpda"), ("චෞ", "fp!"), ("චං", "px"), ("චඃ", "p#"), ("ච්", "É"),
        ("ඡ", "P"), ("ඡා", "Pd"), ("ඡැ", "Pe"), ("ඡෑ", "PE"), ("ඡි", "ý"), ("ඡී", "Â"), ("ඡු", "Pq"), ("ඡූ", "PQ"), ("ඡෘ", "PD"), ("ඡෲ", "PDD"), ("ඡෙ", "fP"), ("ඡේ", "fþ"), ("ඡෛ", "ffP"), ("ඡො", "fPd"), ("ඡෝ", "fPda"), ("ඡෞ", "fP!"), ("ඡං", "Px"), ("ඡඃ", "P#"), ("ඡ්", "þ"),
        ("ජ", "c"), ("ජා", "cd"), ("ජැ", "ce"), ("ජෑ", "cE"), ("ජි", "ð"), ("ජී", "Ô"), ("ජු", "cq"), ("ජූ", "cQ"), ("ජෘ", "cD"), ("ජෲ", "cDD"), ("ජෙ", "fc"), ("ජේ", "fÊ"), ("ජෛ", "ffc"), ("ජො", "fcd"), ("ජෝ", "fcda"), ("ජෞ", "fc!"), ("ජං", "cx"), ("ජඃ", "c#"), ("ජ්", "Ê"),
        ("ඣ", "CO"), ("ඣා", "COd"), ("ඣැ", "COe"), ("ඣෑ", "COE"), ("ඣි", "COs"), ("ඣී", "COS"), ("ඣු", "COq"), ("ඣූ", "COQ"), ("ඣෘ", "COD"), ("ඣෲ", "CODD"), ("ඣෙ", "fCO"), ("ඣේ", "fCOa"), ("ඣෛ", "ffCO"), ("ඣො", "fCOd"), ("ඣෝ", "fCOda"), ("ඣෞ", "fCO!"), ("ඣං", "COx"), ("ඣඃ", "CO#"), ("ඣ්", "COa"),
        ("ඤ", "["), ("ඤා", "[d"), ("ඤැ", "[e"), ("ඤෑ", "[E"), ("ඤි", "[s"), ("ඤී", "[S"), ("ඤු", "û"), ("ඤූ", "[Q"), ("ඤෘ", "[D"), ("ඤෲ", "[DD"), ("ඤෙ", "f["), ("ඤේ", "f[a"), ("ඤෛ", "ff["), ("ඤො", "f[d"), ("ඤෝ", "f[da"), ("ඤෞ", "f[!"), ("ඤං", "[x"), ("ඤඃ", "[#"), ("ඤ්", "[a"),
        ("ඥ", "{"), ("ඥා", "{d"), ("ඥැ", "{e"), ("ඥෑ", "{E"), ("ඥි", "{s"), ("ඥී", "{S"), ("ඥු", "}"), ("ඥූ", "{Q"), ("ඥෘ", "{D"), ("ඥෲ", "{DD"), ("ඥෙ", "f{"), ("ඥේ", "f{a"), ("ඥෛ", "ff{"), ("ඥො", "f{d"), ("ඥෝ", "f{da"), ("ඥෞ", "f{!"), ("ඥං", "{x"), ("ඥඃ", "{#"), ("ඥ්", "{a"),
        ("ට", "g"), ("ටා", "gd"), ("ටැ", "ge"), ("ටෑ", "gE"), ("ටි", "á"), ("ටී", "à"), ("ටු", "gq"), ("ටූ", "gQ"), ("ටෘ", "gD"), ("ටෲ", "gDD"), ("ටෙ", "fg"), ("ටේ", "fÜ"), ("ටෛ", "ffg"), ("ටො", "fgd"), ("ටෝ", "fgda"), ("ටෞ", "fg!"), ("ටං", "gx"), ("ටඃ", "g#"), ("ට්", "Ü"),
        ("ඨ", "G"), ("ඨා", "Gd"), ("ඨැ", "Ge"), ("ඨෑ", "GE"), ("ඨි", "À"), ("ඨී", "Á"), ("ඨු", "Gq"), ("ඨූ", "GQ"), ("ඨෘ", "GD"), ("ඨෲ", "GDD"), ("ඨෙ", "fG"), ("ඨේ", "fGa"), ("ඨෛ", "ffG"), ("ඨො", "fGd"), ("ඨෝ", "fGda"), ("ඨෞ", "fG!"), ("ඨං", "Gx"), ("ඨඃ", "G#"), ("ඨ්", "Ga"),
        ("ඩ", "v"), ("ඩා", "vd"), ("ඩැ", "ve"), ("ඩෑ", "vE"), ("ඩි", "ä"), ("ඩී", "ã"), ("ඩු", "vq"), ("ඩූ", "vQ"), ("ඩෘ", "vD"), ("ඩෲ", "vDD"), ("ඩෙ", "fv"), ("ඩේ", "fâ"), ("ඩෛ", "ffv"), ("ඩො", "fvd"), ("ඩෝ", "fvda"), ("ඩෞ", "fv!"), ("ඩං", "vx"), ("ඩඃ", "v#"), ("ඩ්", "â"),
        ("ඪ", "V"), ("ඪා", "Vd"), ("ඪැ", "Ve"), ("ඪෑ", "VE"), ("ඪි", "Vs"), ("ඪී", "Î"), ("ඪු", "Vq"), ("ඪූ", "VQ"), ("ඪෘ", "VD"), ("ඪෲ", "VDD"), ("ඪෙ", "fV"), ("ඪේ", "fVa"), ("ඪෛ", "ffV"), ("ඪො", "fVd"), ("ඪෝ", "fVda"), ("ඪෞ", "fV!"), ("ඪං", "Vx"), ("ඪඃ", "V#"), ("ඪ්", "Va"),
        ("ණ", "K"), ("ණා", "Kd"), ("ණැ", "Ke"), ("ණෑ", "KE"), ("ණි", "‚"), ("ණී", "Œ"), ("ණු", "Kq"), ("ණූ", "KQ"), ("ණෘ", "KD"), ("ණෲ", "KDD"), ("ණෙ", "fK"), ("ණේ", "fKa"), ("ණෛ", "ffK"), ("ණො", "fKd"), ("ණෝ", "fKda"), ("ණෞ", "fK!"), ("ණං", "Kx"), ("ණඃ", "K#"), ("ණ්", "Ka"),
        ("ත", ";"), ("තා", ";d"), ("තැ", ";e"), ("තෑ", ";E"), ("ති", ";s"), ("තී", ";S"), ("තු", ";="), ("තූ", ";+"), ("තෘ", ";D"), ("තෲ", ";DD"), ("තෙ", "f;"), ("තේ", "f;a"), ("තෛ", "ff;"), ("තො", "f;d"), ("තෝ", "f;da"), ("තෞ", "f;!"), ("තං", ";x"), ("තඃ", ";#"), ("ත්", ";a"),
        ("ථ", ":"), ("ථා", ":d"), ("ථැ", ":e"), ("ථෑ", ":E"), ("ථි", "Ó"), ("ථී", "Ò"), ("ථු", ":q"), ("ථූ", ":Q"), ("ථෘ", ":D"), ("ථෲ", ":DD"), ("ථෙ", "f("), ("ථේ", "f(a"), ("ථෛ", "ff:"), ("ථො", "f(d"), ("ථෝ", "f(da"), ("ථෞ", "f:!"), ("ථං", ":x"), ("ථඃ", ":#"), ("ථ්", ":a"),
        ("ද", "o"), ("දා", "od"), ("දැ", "oe"), ("දෑ", "oE"), ("දි", "È"), ("දී", "§"), ("දු", "ÿ"), ("දූ", "¥"), ("දෘ", "oD"), ("දෲ", "oDD"), ("දෙ", "fo"), ("දේ", "foa"), ("දෛ", "ffo"), ("දො", "fod"), ("දෝ", "foda"), ("දෞ", "fo!"), ("දං", "ox"), ("දඃ", "o#"), ("ද්", "oa"),
        ("ධ", "O"), ("ධා", "Od"), ("ධැ", "Oe"), ("ධෑ", "OE"), ("ධි", "ê"), ("ධී", "ë"), ("ධු", "Oq"), ("ධූ", "OQ"), ("ධෘ", "OD"), ("ධෲ", "ODD"), ("ධෙ", "fO"), ("ධේ", "fè"), ("ධෛ", "ffO"), ("ධො", "fOd"), ("ධෝ", "fOda"), ("ධෞ", "fO!"), ("ධං", "Ox"), ("ධඃ", "O#"), ("ධ්", "è"),
        ("න", "k"), ("නා", "kd"), ("නැ", "ke"), ("නෑ", "kE"), ("නි", "ks"), ("නී", "kS"), ("නු", "kq"), ("නූ", "kQ"), ("නෘ", "kD"), ("නෲ", "kDD"), ("නෙ", "fk"), ("නේ", "fka"), ("නෛ", "ffk"), ("නො", "fkd"), ("නෝ", "fkda"), ("නෞ", "fk!"), ("නං", "kx"), ("නඃ", "k#"), ("න්", "ka"),
        ("ප", "m"), ("පා", "md"), ("පැ", "me"), ("පෑ", "mE"), ("පි", "ms"), ("පී", "mS"), ("පු", "mq"), ("පූ", "mQ"), ("පෘ", "mD"), ("පෲ", "mDD"), ("පෙ", "fm"), ("පේ", "fma"), ("පෛ", "ffm"), ("පො", "fmd"), ("පෝ", "fmda"), ("පෞ", "fm!"), ("පං", "mx"), ("පඃ", "m#"), ("ප්", "ma"),
        ("ඵ", "M"), ("ඵා", "Md"), ("ඵැ", "Me"), ("ඵෑ", "ME"), ("ඵි", "Ý"), ("ඵී", "Ú"), ("ඵු", "Mq"), ("ඵූ", "MQ"), ("ඵෘ", "MD"), ("ඵෲ", "MDD"), ("ඵෙ", "fM"), ("ඵේ", "fMa"), ("ඵෛ", "ffM"), ("ඵො", "fMd"), ("ඵෝ", "fMda"), ("ඵෞ", "fM!"), ("ඵං", "Mx"), ("ඵඃ", "M#"), ("ඵ්", "Ma"),
        ("බ", "n"), ("බා", "nd"), ("බැ", "ne"), ("බෑ", "nE"), ("බි", "ì"), ("බී", "î"), ("බු", "nq"), ("බූ", "nQ"), ("බෘ", "nD"), ("බෲ", "nDD"), ("බෙ", "fn"), ("බේ", "fí"), ("බෛ", "ffn"), ("බො", "fnd"), ("බෝ", "fnda"), ("බෞ", "fn!"), ("බං", "nx"), ("බඃ", "n#"), ("බ්", "í"),
        ("භ", "N"), ("භා", "Nd"), ("භැ", "Ne"), ("භෑ", "NE"), ("භි", "Ns"), ("භී", "NS"), ("භු", "N="), ("භූ", "N+"), ("භෘ", "ND"), ("භෲ", "NDD"), ("භෙ", "fN"), ("භේ", "fNa"), ("භෛ", "ffN"), ("භො", "fNd"), ("භෝ", "fNda"), ("භෞ", "fN!"), ("භං", "Nx"), ("භඃ", "N#"), ("භ්", "Na"),
        ("ම", "u"), ("මා", "ud"), ("මැ", "ue"), ("මෑ", "uE"), ("මි", "ñ"), ("මී", "ó"), ("මු", "uq"), ("මූ", "uQ"), ("මෘ", "uD"), ("මෲ", "uDD"), ("මෙ", "fu"), ("මේ", "fï"), ("මෛ", "ffu"), ("මො", "fud"), ("මෝ", "fuda"), ("මෞ", "fu!"), ("මං", "ux"), ("මඃ", "u#"), ("ම්", "ï"),
        ("ය", "h"), ("යා", "hd"), ("යැ", "he"), ("යෑ", "hE"), ("යි", "hs"), ("යී", "hS"), ("යු", "hq"), ("යූ", "hQ"), ("යෘ", "hD"), ("යෲ", "hDD"), ("යෙ", "fh"), ("යේ", "fha"), ("යෛ", "ffh"), ("යො", "fhd"), ("යෝ", "fhda"), ("යෞ", "fh!"), ("යං", "hx"), ("යඃ", "h#"), ("ය්", "ha"),
        ("ර", "r"), ("රා", "rd"), ("රැ", "r/"), ("රෑ", "r?"), ("රි", "ß"), ("රී", "Í"), ("රු", "re"), ("රූ", "rE"), ("රෘ", "rD"), ("රෲ", "rDD"), ("රෙ", "fr"), ("රේ", "f¾"), ("රෛ", "ffr"), ("රො", "frd"), ("රෝ", "frda"), ("රෞ", "fr!"), ("රං", "rx"), ("රඃ", "r#"), ("ර්", "¾"),
        ("ල", ","), ("ලා", ",d"), ("ලැ", ",e"), ("ලෑ", ",E"), ("ලි", ",s"), ("ලී", ",S"), ("ලු", "¨"), ("ලූ", "Æ"), ("ලෘ", ",D"), ("ලෲ", ",DD"), ("ලෙ", "f,"), ("ලේ", "f,a"), ("ලෛ", "ff,"), ("ලො", "f,d"), ("ලෝ", "f,da"), ("ලෞ", "f,!"), ("ලං", ",x"), ("ලඃ", ",#"), ("ල්", ",a"),
        ("ව", "j"), ("වා", "jd"), ("වැ", "je"), ("වෑ", "jE"), ("වි", "ú"), ("වී", "ù"), ("වු", "jq"), ("වූ", "jQ"), ("වෘ", "jD"), ("වෲ", "jDD"), ("වෙ", "fj"), ("වේ", "fõ"), ("වෛ", "ffj"), ("වො", "fjd"), ("වෝ", "fjda"), ("වෞ", "fj!"), ("වං", "jx"), ("වඃ", "j#"), ("ව්", "õ"),
        ("ශ", "Y"), ("ශා", "Yd"), ("ශැ", "Ye"), ("ශෑ", "YE"), ("ශි", "Ys"), ("ශී", "YS"), ("ශු", "Y="), ("ශූ", "Y+"), ("ශෘ", "YD"), ("ශෲ", "YDD"), ("ශෙ", "fY"), ("ශේ", "fYa"), ("ශෛ", "ffY"), ("ශො", "fYd"), ("ශෝ", "fYda"), ("ශෞ", "fY!"), ("ශං", "Yx"), ("ශඃ", "Y#"), ("ශ්", "Ya"),
        ("ෂ", "I"), ("ෂා", "Id"), ("ෂැ", "Ie"), ("ෂෑ", "IE"), ("ෂි", "Is"), ("ෂී", "IS"), ("ෂු", "Iq"), ("ෂූ", "IQ"), ("ෂෘ", "ID"), ("ෂෲ", "IDD"), ("ෂෙ", "fI"), ("ෂේ", "fIa"), ("ෂෛ", "ffI"), ("ෂො", "fId"), ("ෂෝ", "fIda"), ("ෂෞ", "fI!"), ("ෂං", "Ix"), ("ෂඃ", "I#"), ("ෂ්", "Ia"),
        ("ස", "i"), ("සා", "id"), ("සැ", "ie"), ("සෑ", "iE"), ("සි", "is"), ("සී", "iS"), ("සු", "iq"), ("සූ", "iQ"), ("සෘ", "iD"), ("සෲ", "iDD"), ("සෙ", "fi"), ("සේ", "fia"), ("සෛ", "ffi"), ("සො", "fid"), ("සෝ", "fida"), ("සෞ", "fi!"), ("සං", "ix"), ("සඃ", "i#"), ("ස්", "ia"),
        ("හ", "y"), ("හා", "yd"), ("හැ", "ye"), ("හෑ", "yE"), ("හි", "ys"), ("හී", "yS"), ("හු", "yq"), ("හූ", "yQ"), ("හෘ", "yD"), ("හෲ", "yDD"), ("හෙ", "fy"), ("හේ", "fya"), ("හෛ", "ffy"), ("හො", "fyd"), ("හෝ", "fyda"), ("හෞ", "fy!"), ("හං", "yx"), ("හඃ", "y#"), ("හ්", "ya"),
        ("ළ", "<"), ("ළා", "<d"), ("ළැ", "<e"), ("ළෑ", "<E"), ("ළි", "<s"), ("ළී", "<S"), ("ළු", "¿"), ("ළූ", "<Q"), ("ළෘ", "<D"), ("ළෲ", "<DD"), ("ළෙ", "f<"), ("ළේ", "f<a"), ("ළෛ", "ff<"), ("ළො", "f<d"), ("ළෝ", "f<da"), ("ළෞ", "f<!"), ("ළං", "<x"), ("ළඃ", "<#"), ("ළ්", "<a"),
        ("ෆ", "*"), ("ෆා", "*d"), ("ෆැ", "*e"), ("ෆෑ", "*E"), ("ෆි", "*s"), ("ෆී", "*S"), ("ෆු", "*q"), ("ෆූ", "*Q"), ("ෆෘ", "*D"), ("ෆෲ", "*DD"), ("ෆෙ", "f*"), ("ෆේ", "f*a"), ("ෆෛ", "ff*"), ("ෆො", "f*d"), ("ෆෝ", "f*da"), ("ෆෞ", "f*!"), ("ෆං", "*x"), ("ෆඃ", "*#"), ("ෆ්", "*a"),
        ("ඟ", "Õ"), ("ඟා", "Õd"), ("ඟැ", "Õe"), ("ඟෑ", "ÕE"), ("ඟි", "Õs"), ("ඟී", "ÕS"), ("ඟු", "Õ=\u200D"), ("ඟූ", "ÕQ"), ("ඟෘ", "ÕD"), ("ඟෲ", "ÕDD"), ("ඟෙ", "fÛ"), ("ඟේ", "fÕa"), ("ඟෛ", "ffÕ"), ("ඟො", "fÕd"), ("ඟෝ", "fÛda"), ("ඟෞ", "fÕ!"), ("ඟං", "Õx"), ("ඟඃ", "Õ#"), ("ඟ්", "Õa"),
        ("ඦ", "`c"), ("ඦා", "`cd"), ("ඦැ", "`ce"), ("ඦෑ", "`cE"), ("ඦි", "`ð"), ("ඦී", "`Ô"), ("ඦු", "`cq"), ("ඦූ", "`cQ"), ("ඦෘ", "`cD"), ("ඦෲ", "`cDD"), ("ඦෙ", "f`c"), ("ඦේ", "f`Ê"), ("ඦෛ", "ff`c"), ("ඦො", "f`cd"), ("ඦෝ", "f`cda"), ("ඦෞ", "f`c!"), ("ඦං", "`cx"), ("ඦඃ", "`c#"), ("ඦ්", "`Ê"),
        ("ඬ", "~"), ("ඬා", "~d"), ("ඬැ", "~e"), ("ඬෑ", "~E"), ("ඬි", "ç"), ("ඬී", "é"), ("ඬු", "~q"), ("ඬූ", "~Q"), ("ඬෘ", "~D"), ("ඬෲ", "~DD"), ("ඬෙ", "f~"), ("ඬේ", "få"), ("ඬෛ", "ff~"), ("ඬො", "f~d"), ("ඬෝ", "f~da"), ("ඬෞ", "f~!"), ("ඬං", "~x"), ("ඬඃ", "~#"), ("ඬ්", "å"),
        ("ඳ", "|"), ("ඳා", "|d"), ("ඳැ", "|e"), ("ඳෑ", "|E"), ("ඳි", "¢"), ("ඳී", "£"), ("ඳු", "÷"), ("ඳූ", "ª"), ("ඳෘ", "|D"), ("ඳෲ", "|DD"), ("ඳෙ", "fË"), ("ඳේ", "f|a"), ("ඳෛ", "ff|"), ("ඳො", "f|d"), ("ඳෝ", "f|da"), ("ඳෞ", "f|!"), ("ඳං", "|x"), ("ඳඃ", "|#"), ("ඳ්", "|a"),
        ("ඹ", "U"), ("ඹා", "Ud"), ("ඹැ", "Ue"), ("ඹෑ", "UE"), ("ඹි", "ô"), ("ඹී", "ö"), ("ඹු", "Uq"), ("ඹූ", "UQ"), ("ඹෘ", "UD"), ("ඹෲ", "UDD"), ("ඹෙ", "fU"), ("ඹේ", "fò"), ("ඹෛ", "ffU"), ("ඹො", "fUd"), ("ඹෝ", "fUda"), ("ඹෞ", "fU!"), ("ඹං", "Ux"), ("ඹඃ", "U#"), ("ඹ්", "ò")
    ];

    /// <summary>
    /// Maps Unicode Sinhala to legacy code. StringComparer.Ordinal matches keys only when every
    /// UTF-16 unit is equal, with no case folding and no Unicode normalization, so a joiner, or its
    /// absence, makes a different key. The field initializer leaves it empty. The static
    /// constructor below fills it, and that constructor runs after every field initializer in this
    /// file. Values repeat across keys, so several Sinhala spellings can give one code.
    /// </summary>
    private static readonly Dictionary<string, string> LegacyMapDict = new(StringComparer.Ordinal);

    /// <summary>
    /// The type initializer runs once, before the first use of the class, and other threads wait
    /// for it to finish. Table rows go in first, then the hand-set values. Later writes replace
    /// earlier ones, so moving these assignments above the loop would let the table rows win. An
    /// exception thrown here would make every later access to the class throw
    /// TypeInitializationException.
    /// </summary>
    static SinhalaTransliterator()
    {
        // Rows are copied in table order, which decides which row survives when the same Sinhala
        // string appears more than once.
        foreach (var pair in LegacyMap)
        {
            // The indexer does not throw on a repeated key, unlike Add; it overwrites. A Sinhala
            // string listed twice in LegacyMap keeps its later row's code.
            LegacyMapDict[pair.Sinhala] = pair.Key;
        }

        // This runs after the table loop and before the remaining assignments. None of those later
        // assignments uses a key that starts with ඞ, so whatever this call stores for that letter
        // is not overwritten further down in this constructor.
        AddLegacyFamilyOverride("ඞ", "Z");
        // This value matches the ඎ row in LegacyMap. Because it runs after the loop, this line is
        // the one that decides the result whatever that row says.
        LegacyMapDict["ඎ"] = "RD";
        // This replaces the "Ô" that LegacyMap gives ඏ. The same "Ì" is also the code for the ක්ෂ
        // cluster below, so two different Sinhala texts produce the same output. Values in this
        // map are not unique, and the map cannot be inverted one-to-one.
        LegacyMapDict["ඏ"] = "Ì";
        // This replaces the "ß" that LegacyMap gives ඐ; the table also gives "ß" to රි.
        LegacyMapDict["ඐ"] = "Ï";
        // This replaces the table's "r/" for රැ with "/" alone. Unlike other consonant-plus-ැ
        // rows, such as කැ -> "le", the result carries no separate code for the consonant. Because
        // it runs after the loop, editing only the රැ row in LegacyMap does not change what the
        // dictionary returns.
        LegacyMapDict["රැ"] = "/";
        // In the same way, this replaces the table's "r?" for රෑ with "?", which again has no
        // separate consonant code.
        LegacyMapDict["රෑ"] = "?";

        // The ක්ෂ cluster appears in two spellings: with a zero width joiner after the virama (4
        // units) and without one (3 units, next row). Under the ordinal comparer these never match
        // each other, so both get the same code here. Every vowel form of the cluster below also
        // appears once in each spelling.
        LegacyMapDict["ක්\u200Dෂ"] = "Ì";
        // This is the joiner-free spelling of the cluster, with the same code as the joiner
        // spelling above.
        LegacyMapDict["ක්ෂ"] = "Ì";
        // Suffix codes follow the table's pattern, added after the cluster code: ා adds "d", so
        // "Ì" + "d" = "Ìd", just as "කා" -> "ld".
        LegacyMapDict["ක්\u200Dෂා"] = "Ìd";
        // ි takes the "s" marker of the ordinary rows ("කි" -> "ls"), giving "Ìs". Rows such as
        // "ටි" -> "á" or "චි" -> "Ñ" replace the whole syllable with one symbol; the cluster
        // instead keeps its own code and adds the marker.
        LegacyMapDict["ක්\u200Dෂි"] = "Ìs";
        LegacyMapDict["ක්\u200Dෂී"] = "ÌS";
        // ෙ puts "f" before the cluster code, matching the visual order used throughout LegacyMap
        // ("කෙ" -> "fl").
        LegacyMapDict["ක්\u200Dෂෙ"] = "fÌ";
        // ේ is the ෙ form plus "a", the same "a" that stands for ් in the standalone virama entry
        // below: "f" + "Ì" + "a".
        LegacyMapDict["ක්\u200Dෂේ"] = "fÌa";
        // ො wraps the cluster as "f" + code + "d", combining the ෙ prefix with the ා suffix.
        LegacyMapDict["ක්\u200Dෂො"] = "fÌd";
        // ෝ is the ො form plus "a": "f" + "Ì" + "d" + "a".
        LegacyMapDict["ක්\u200Dෂෝ"] = "fÌda";
        // ැ adds "e", as in "කැ" -> "le", and the cluster keeps its own code. The රැ override
        // above drops the consonant code, but nothing like that applies to this cluster.
        LegacyMapDict["ක්\u200Dෂැ"] = "Ìe";
        // ෑ takes "E", the capital of the ැ marker, so "Ìe" and "ÌE" differ only in case, just as
        // "le" and "lE" do.
        LegacyMapDict["ක්\u200Dෂෑ"] = "ÌE";
        // The ක rows use "=" for ු ("කු" -> "l="), while most other rows, such as "ඛු" -> "Lq",
        // use "q". The cluster follows the "q" form.
        LegacyMapDict["ක්\u200Dෂු"] = "Ìq";
        // ූ likewise takes "Q" ("ඛූ" -> "LQ") rather than the "+" of "කූ" -> "l+", so the
        // cluster's ු and ූ codes stay a small/capital pair.
        LegacyMapDict["ක්\u200Dෂූ"] = "ÌQ";
        // ෘ appends "D", the marker every table row uses for ෘ ("කෘ" -> "lD").
        LegacyMapDict["ක්\u200Dෂෘ"] = "ÌD";
        // ෲ is the ෘ value with one more "D": "Ì" + "DD", a value 3 UTF-16 units long.
        LegacyMapDict["ක්\u200Dෂෲ"] = "ÌDD";
        // ෛ doubles the prefix: "ff" + "Ì", as in "කෛ" -> "ffl".
        LegacyMapDict["ක්\u200Dෂෛ"] = "ffÌ";
        // ෞ uses the "f" prefix and the "!" suffix, matching "කෞ" -> "fl!".
        LegacyMapDict["ක්\u200Dෂෞ"] = "fÌ!";
        // ං appends "x", the same code the standalone "ං" row gives. The cluster code followed by
        // the standalone code therefore equals this combined value: "Ì" + "x" = "Ìx".
        LegacyMapDict["ක්\u200Dෂං"] = "Ìx";
        // ඃ appends "#", again the code of the standalone "ඃ" row, so looking up the cluster and
        // the sign separately also yields "Ì#".
        LegacyMapDict["ක්\u200Dෂඃ"] = "Ì#";
        // The cluster followed by a virama takes the "a" suffix, as in "ක්" -> "la".
        LegacyMapDict["ක්\u200Dෂ්"] = "Ìa";
        // From here the rows repeat the joiner-free spelling of the cluster, with the same values
        // as the joiner rows above. Each vowel form in one group has a twin in the other. Adding
        // or changing a form in only one group makes the two spellings convert differently.
        LegacyMapDict["ක්ෂා"] = "Ìd";
        // This group lists forms in table order (ා, ැ, ෑ, ි, …), while the joiner group above
        // starts ා, ි, ී. Every key is distinct and set once, so reordering these lines does not
        // change the dictionary's contents.
        LegacyMapDict["ක්ෂැ"] = "Ìe";
        LegacyMapDict["ක්ෂෑ"] = "ÌE";
        LegacyMapDict["ක්ෂි"] = "Ìs";
        // Unlike the three-part cluster entries below, which have only a joiner spelling, each
        // plain ක්ෂ form has a key both with and without the joiner.
        LegacyMapDict["ක්ෂී"] = "ÌS";
        // Lookup uses the whole key string. If "ක්" and "ෂු" were looked up separately instead,
        // the table rows would give "la" followed by "Iq", not "Ìq".
        LegacyMapDict["ක්ෂු"] = "Ìq";
        LegacyMapDict["ක්ෂූ"] = "ÌQ";
        // The key is the bare "ක්ෂ" key plus one unit, and the value is "Ì" plus one "D".
        LegacyMapDict["ක්ෂෘ"] = "ÌD";
        // Two "D" markers after the cluster code: a 3-unit value from a 4-unit key.
        LegacyMapDict["ක්ෂෲ"] = "ÌDD";
        // The ෙ-family forms of the joiner-free spelling keep the same leading "f" as their joiner
        // twins.
        LegacyMapDict["ක්ෂෙ"] = "fÌ";
        // ේ here is the single character written in the key. Under the ordinal comparer, text that
        // spells it as ෙ followed by ් does not match this key.
        LegacyMapDict["ක්ෂේ"] = "fÌa";
        // ෛ gives two "f" prefixes, so "ffÌ" is the only value in this group that starts with
        // "ff".
        LegacyMapDict["ක්ෂෛ"] = "ffÌ";
        // ො is likewise one character in this key. Text that writes it as ෙ followed by ා does not
        // match under ordinal comparison.
        LegacyMapDict["ක්ෂො"] = "fÌd";
        // "fÌda" combines the prefix and the "d" of ො, then adds "a": four units of value.
        LegacyMapDict["ක්ෂෝ"] = "fÌda";
        // ෞ is the last of the six forms in this group (ෙ, ේ, ෛ, ො, ෝ, ෞ) whose value starts with
        // "f".
        LegacyMapDict["ක්ෂෞ"] = "fÌ!";
        // ං and ඃ take no prefix, so their values start with the cluster code like the other
        // suffix-only forms.
        LegacyMapDict["ක්ෂං"] = "Ìx";
        // ඃ gives "Ì#", 2 units from a 4-unit key.
        LegacyMapDict["ක්ෂඃ"] = "Ì#";
        LegacyMapDict["ක්ෂ්"] = "Ìa";
        // The virama on its own maps to "a", the same suffix the table uses for every
        // consonant-plus-virama row ("ක්" -> "la" = "l" + "a"). Looking up ක and ් separately
        // therefore gives the same "la" as the combined row.
        LegacyMapDict["්"] = "a";
        // Three-part clusters built on ක්ෂ, keyed only with a zero width joiner after each virama.
        // A spelling that lacks either joiner does not equal any of these keys under the ordinal
        // comparer. Only the five r-forms and three y-forms listed have entries; other vowel forms
        // of these clusters have no key in this dictionary.
        LegacyMapDict["ක්\u200Dෂ්\u200Dර"] = "Ì%";
        // For ී, its "S" code comes between the cluster code and the "%": "Ì" + "S" + "%".
        LegacyMapDict["ක්\u200Dෂ්\u200Dරී"] = "ÌS%";
        // The key's ෙ comes after ර, yet its "f" comes before the cluster code, and "%" goes last:
        // "f" + "Ì" + "%".
        LegacyMapDict["ක්\u200Dෂ්\u200Dරෙ"] = "fÌ%";
        // The ේ marker "a" sits between the cluster code and "%": "fÌa%".
        LegacyMapDict["ක්\u200Dෂ්\u200Dරේ"] = "fÌa%";
        // Here "%" comes before "da", the reverse of the ේ row above, where the marker precedes
        // "%". Each value is written out whole rather than built from parts, so each must be
        // edited on its own.
        LegacyMapDict["ක්\u200Dෂ්\u200Dරෝ"] = "fÌ%da";
        // The y-forms of this cluster end in "H" where the r-forms above end in "%".
        LegacyMapDict["ක්\u200Dෂ්\u200Dය"] = "ÌH";
        // Same layout as the r-cluster ෙ row, with "H" in place of "%". Only the bare, ෙ and ෝ
        // forms of the y-cluster have keys.
        LegacyMapDict["ක්\u200Dෂ්\u200Dයෙ"] = "fÌH";
        // "H" comes before "da", as "%" does in the r-cluster ෝ row: "fÌHda" is 5 units for an
        // 8-unit key.
        LegacyMapDict["ක්\u200Dෂ්\u200Dයෝ"] = "fÌHda";

        // ර followed by virama, joiner and ය maps to the single code "©", not to a code built from
        // the ර and ය table codes. The joiner-free spelling "ර්ය" has no key, so only this 4-unit
        // form matches.
        LegacyMapDict["ර්\u200Dය"] = "©";
    }

    private static readonly Dictionary<string, string> WordDictionary = new(StringComparer.OrdinalIgnoreCase)
    {
        { "sinhala", "සිංහල" },
        { "srilanka", "ශ්\u200Dරී ලංකා" },
        { "sri", "ශ්\u200Dරී" },
        { "lanka", "ලංකා" },
        { "pencil", "පැන්සල්" },
        { "ayubowan", "ආයුබෝවන්" },
        { "bohoma", "බොහොම" },
        { "istuti", "ඉස්තුති" },
        { "mama", "මම" },
        { "oya", "ඔය" },
        { "api", "අපි" },
        { "honda", "හොඳ" },
        { "naraka", "නරක" },
        { "lassana", "ලස්සන" },
        { "katha", "කතා" },
        { "watura", "වතුර" },
        { "bat", "බත්" },
        { "gedara", "ගෙදර" },
        { "gama", "ගම" },
        { "nagaraya", "නගරය" },
        { "eka", "එක" },
        { "deka", "දෙක" },
        { "thuna", "තුන" },
        { "hathara", "හතර" },
        { "aluth", "අලුත්" },
        { "computer", "පරිගණකය" },
        { "telephone", "දුරකථනය" },
        { "mobile", "ජංගම" },
        { "internet", "අන්තර්ජාලය" },
        { "software", "මෘදුකාංග" },
        { "office", "කාර්යාලය" },
        { "company", "සමාගම" },
        { "hospital", "රෝහල" },
        { "doctor", "වෛද්\u200Dයවරයා" },
        { "police", "පොලිස්" },
        { "government", "රජය" },
        { "country", "රට" },
        { "world", "ලෝකය" },
        { "school", "පාසල" },
        { "book", "පොත" },
        { "pen", "පෑන" },
        { "chair", "පුටුව" },
        { "table", "මේසය" },
        { "house", "නිවස" },
        { "water", "ජලය" },
        { "fire", "ගිනි" },
        { "sky", "අහස" },
        { "sun", "හිරු" },
        { "moon", "සඳ" },
        { "rain", "වැස්ස" },
        { "wind", "සුළඟ" },
        { "day", "දවස" },
        { "night", "රාත්\u200Dරිය" },
        { "today", "අද" },
        { "tomorrow", "හෙට" },
        { "yes", "ඔව්" },
        { "no", "නැහැ" },
        { "ok", "හරි" },
        { "good", "හොඳ" },
        { "bad", "නරක" },
        { "love", "ආදරය" },
        { "friend", "යහළුවා" },
        { "family", "පවුල" },
        { "food", "ආහාර" },
        { "work", "වැඩ" },
        { "colombo", "කොළඹ" },
        { "kandy", "මහනුවර" },
        { "galle", "ගාල්ල" },
        { "jaffna", "යාපනය" },
        { "anuradhapura", "අනුරාධපුරය" },
        { "sigiriya", "සීගිරිය" },
        { "ayya", "අය්යා" },
        { "akka", "අක්කා" },
        { "malli", "මල්ලී" },
        { "nangi", "නංගී" },
        { "thatha", "තාත්තා" },
        { "amma", "අම්මා" },
        { "music", "සංගීතය" },
        { "cricket", "ක්\u200Dරිකට්" },
        { "television", "රූපවාහිනිය" },
        { "manjokka", "මඤ්ඤොක්කා" }
    };

    /// <summary>
    /// InputMap is sorted by key length, longest first, over whatever BuildInputMap returns.
    /// OrderByDescending is a stable sort, so keys of equal length keep the order BuildInputMap
    /// gave them; only the length ranking comes from this line. A scan that tries entries in this
    /// order and stops at the first match always takes the longest key that fits. For input "kraa"
    /// it meets "kraa" (4 chars) before "kra" (3) and "k" (1); for "cha" it meets "cha" (3) before
    /// "ch" (2) and "c" (1). Length counts UTF-16 units, and the longest keys in KeyMap,
    /// "ngja'raee" and "ngja'yaee", are 9. ToArray runs the query once, during type initialization,
    /// so the order is fixed for the life of the process.
    /// </summary>
    private static readonly (string Key, string Sinhala)[] InputMap = BuildInputMap().OrderByDescending(k => k.L.Length).ToArray();
}
