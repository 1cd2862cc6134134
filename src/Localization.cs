/*
 * Loads a translation table from a CSV file into memory and answers lookups by source text and
 * context. Each lookup returns a LocalizedString that holds text for every Language. Load must run
 * before Lookup, because entries stays null until Load assigns it. Every stored translation goes
 * through ApplyTextRules, and the Pseudo text is built from the English column by swapping letters
 * for look-alikes. Missing pairs and blank cells fall back to the English text or to Placeholder,
 * depending on DebugFlags.UseEnglishFallback. GetCulture maps CurrentLanguage to a CultureInfo and
 * uses English when the language has none.
 */
using System.Collections.Generic;

public static class Localization {
        /// <summary>
        /// The default struct equality compares both fields. So the same text under two different
        /// contexts makes two separate entries, and a lookup must match the context exactly.
        /// </summary>
        private struct EntryKey {
                public readonly string Text;
                public readonly string Context;

                public EntryKey(string text, string context) {
                        Text = text;
                        Context = context;
                }
        }

        /// <summary>
        /// This field is null until Load runs. Each Load call builds a fresh dictionary and
        /// replaces the old one.
        /// </summary>
        private static Dictionary<EntryKey, LocalizedString> entries;

        /// <summary>
        /// This table has no entry for Pseudo, while FontFamilies does. Code that indexes this
        /// table directly with Pseudo would throw KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<Language, string> LanguageNames = new Dictionary<Language, string>{
                {Language.English , ResourceStrings.DecodeString(604533444)},
                {Language.German , ResourceStrings.DecodeString(604533311)},
                {Language.French , ResourceStrings.DecodeString(604533302)},
                {Language.Russian , ResourceStrings.DecodeString(604533289)},
                {Language.Chinese , ResourceStrings.DecodeString(604533280)},
                {Language.Japanese , ResourceStrings.DecodeString(604533275)},
        };

        public static readonly Dictionary<Language, System.Globalization.CultureInfo> Cultures = new Dictionary<Language, System.Globalization.CultureInfo>{
                {Language.English , new System.Globalization.CultureInfo(ResourceStrings.DecodeString(604533266))},
                {Language.German , new System.Globalization.CultureInfo(ResourceStrings.DecodeString(604533254))},
                {Language.French , new System.Globalization.CultureInfo(ResourceStrings.DecodeString(604533370))},
                {Language.Russian , new System.Globalization.CultureInfo(ResourceStrings.DecodeString(604533358))},
                {Language.Chinese , new System.Globalization.CultureInfo(ResourceStrings.DecodeString(604533346))},
                {Language.Japanese , new System.Globalization.CultureInfo(ResourceStrings.DecodeString(604533334))},
        };

        public static readonly Dictionary<Language, string> FontFamilies = new Dictionary<Language, string>{
                {Language.English , ResourceStrings.DecodeString(604533322)},
                {Language.German , ResourceStrings.DecodeString(604533688)},
                {Language.French , ResourceStrings.DecodeString(604533678)},
                {Language.Russian , ResourceStrings.DecodeString(604533663)},
                {Language.Chinese , ResourceStrings.DecodeString(604533642)},
                {Language.Japanese , ResourceStrings.DecodeString(604533759)},
                {Language.Pseudo , ResourceStrings.DecodeString(604533746)},
        };

    /// <summary>
    /// Shown for a missing translation when DebugFlags.UseEnglishFallback is off.
    /// </summary>
    public static readonly string Placeholder = ResourceStrings.DecodeString(604533727);

        
        /// <summary>
        /// MakePseudo uses this map. Letters mapped to themselves, such as F, m and q, and every
        /// character not listed here stay unchanged. Example: "Save" becomes "Śàvë".
        /// </summary>
        private static readonly Dictionary<char, char> pseudoMap = new Dictionary<char, char> {
                {'A', 'Д'},
                {'B', 'ß'},
                {'C', 'Ç'},
                {'D', 'Ď'},
                {'E', 'Ë'},
                {'F', 'F'},
                {'G', 'Ġ'},
                {'H', 'Ĥ'},
                {'I', 'Ĩ'},
                {'J', 'Ĵ'},
                {'K', 'Ќ'},
                {'L', 'Ľ'},
                {'M', 'M'},
                {'N', 'Й'},
                {'O', 'Ō'},
                {'P', 'P'},
                {'Q', 'Q'},
                {'R', 'Я'},
                {'S', 'Ś'},
                {'T', 'Ŧ'},
                {'U', 'Ü'},
                {'V', 'V'},
                {'W', 'Щ'},
                {'X', 'Ж'},
                {'Y', 'Ÿ'},
                {'Z', 'Z'},
                {'a', 'à'},
                {'b', 'в'},
                {'c', 'ç'},
                {'d', 'đ'},
                {'e', 'ë'},
                {'f', 'f'},
                {'g', 'ĝ'},
                {'h', 'н'},
                {'i', 'î'},
                {'j', 'ĵ'},
                {'k', 'ĸ'},
                {'l', 'ľ'},
                {'m', 'm'},
                {'n', 'и'},
                {'o', 'ô'},
                {'p', 'p'},
                {'q', 'q'},
                {'r', 'я'},
                {'s', 'ş'},
                {'t', 'т'},
                {'u', 'ù'},
                {'v', 'v'},
                {'w', 'ш'},
                {'x', 'ж'},
                {'y', 'ŷ'},
                {'z', 'ž'},
        };

        
        /// <summary>
        /// The full-width marks after which Chinese and Japanese text gets a decoded string
        /// inserted in ApplyTextRules.
        /// </summary>
        private static readonly char[] punctuation = { '。', '，', '、', '？', '！' };

        public static Language CurrentLanguage = Language.English;

        public static void Load(){
                entries = new Dictionary<EntryKey, LocalizedString>();
                // The path is combined from two decoded parts, and lines are split on '\n' alone.
                // A '\r' left by CRLF line ends disappears when SplitCsvLine trims the last field.
                // A blank line, such as the one after a final newline, still adds an entry for
                // empty text with empty context.
                foreach(var line in System.IO.File.ReadAllText(System.IO.Path.Combine(ResourceStrings.DecodeString(604558225), ResourceStrings.DecodeString(604533703))).Split(new []{'\n'})) {
                        var match = SplitCsvLine(line);
                        // Columns are source text, context, then German, French, Russian, Chinese
                        // and Japanese. A short row is padded with empty cells so indexes up to 6
                        // are valid.
                        while(match.Count < 7) {
                                match.Add(string.Empty);
                        }

                        // The key is built from this replaced text. Lookup targets must therefore
                        // be in the replaced form, and every translation column gets the same
                        // replacement below.
                        var markedTarget = match[0].Replace(ResourceStrings.DecodeString(604533553), ResourceStrings.DecodeString(604533544));

                        var context = match[1];

                        // Blank cells get the source text or Placeholder here. Because of that,
                        // the fallback text also goes through the replacement and ApplyTextRules
                        // below.
                        for(int i = 2; i < 7; i++) {
                                if(string.IsNullOrWhiteSpace(match[i])) {
                                        match[i] = DebugFlags.UseEnglishFallback ? markedTarget : Placeholder;
                                }
                        }

                        // A later row with the same text and context overwrites an earlier one.
                        entries[new EntryKey(markedTarget, context)] = new LocalizedString {
                                Translations = new Dictionary<Language, string> {
                                        {Language.English, ApplyTextRules(markedTarget, Language.English)},
                                        {Language.German, ApplyTextRules(match[2].Replace(ResourceStrings.DecodeString(604533553), ResourceStrings.DecodeString(604533544)), Language.German)},
                                        {Language.French, ApplyTextRules(match[3].Replace(ResourceStrings.DecodeString(604533553), ResourceStrings.DecodeString(604533544)), Language.French)},
                                        {Language.Russian, ApplyTextRules(match[4].Replace(ResourceStrings.DecodeString(604533553), ResourceStrings.DecodeString(604533544)), Language.Russian)},
                                        {Language.Chinese, ApplyTextRules(match[5].Replace(ResourceStrings.DecodeString(604533553), ResourceStrings.DecodeString(604533544)), Language.Chinese)},
                                        {Language.Japanese, ApplyTextRules(match[6].Replace(ResourceStrings.DecodeString(604533553), ResourceStrings.DecodeString(604533544)), Language.Japanese)},
                                        {Language.Pseudo, ApplyTextRules(MakePseudo(markedTarget), Language.Pseudo)},
                                }
                        };
                }
        }

        
        /// <summary>
        /// Works character by character, keeping any character the map lacks.
        /// </summary>
        public static string MakePseudo(string s){
                var b = new System.Text.StringBuilder();
                foreach(var c in s) {
                        b.Append(pseudoMap.GetMaybe(c).GetValueOrDefault(c));
                }
                return b.ToString();
        }

        
        /// <summary>
        /// The steps run in a fixed order: three general replacements, Chinese separators, Chinese
        /// and Japanese punctuation, a repeated replacement, then a final replacement. The last two
        /// therefore also act on text inserted by the earlier steps.
        /// </summary>
        public static string ApplyTextRules(string presentationText, Language lang){
                
                presentationText = presentationText.Replace(ResourceStrings.DecodeString(604567283), ResourceStrings.DecodeString(604533544));
                presentationText = presentationText.Replace(ResourceStrings.DecodeString(604533536), ResourceStrings.DecodeString(604533531));
                presentationText = presentationText.Replace(ResourceStrings.DecodeString(604533522), ResourceStrings.DecodeString(604552017));

                
                if(lang == Language.Chinese) {
                        var parsedText = new System.Text.StringBuilder();
                        foreach(var c in presentationText) {
                                // A '●' is inserted only between two adjacent ideographs. It is
                                // checked against the previous input character, because the '●' is
                                // appended before c. Example: "中文字" becomes "中●文●字", while "A中"
                                // gets no separator.
                                if(IsCjk(c) && parsedText.Length > 0 && IsCjk(parsedText[parsedText.Length - 1])) {
                                        parsedText = parsedText.Append('●');
                                }
                                parsedText.Append(c);
                        }
                        presentationText = parsedText.ToString();
                }

                // Only these two languages get text appended after each listed mark. Other
                // languages skip this step.
                if(lang == Language.Chinese || lang == Language.Japanese) {
                        foreach(var p in punctuation) {
                                presentationText = presentationText.Replace(p.ToString(), p.ToString() + ResourceStrings.DecodeString(604533511));
                        }
                }

                // Replace is repeated until the search text no longer occurs, so occurrences
                // formed by a previous pass are replaced too.
                while(presentationText.Contains(ResourceStrings.DecodeString(604533630))) {
                        presentationText = presentationText.Replace(ResourceStrings.DecodeString(604533630), ResourceStrings.DecodeString(604533511));
                }

                presentationText = presentationText.Replace(ResourceStrings.DecodeString(604533619), ResourceStrings.DecodeString(604533544));

                return presentationText;
        }
        /// <summary>
        /// Covers only the CJK Unified Ideographs block U+4E00 to U+9FFF. Kana and full-width
        /// punctuation fall outside it and get no separator.
        /// </summary>
        private static bool IsCjk(char c) {
                return c >= 0x4e00 && c <= 0x9fff;
        }

        
        /// <summary>
        /// Splits on commas outside double quotes. Quote characters toggle the quoted state and are
        /// not copied, and each field is trimmed. The result always has at least one field, and
        /// "a,b," gives three fields with the last one empty.
        /// </summary>
        public static List<string> SplitCsvLine(string line){
                var list = new List<string>();
                var sb = new System.Text.StringBuilder();
                var wasLastCharacterQuote = false;
                var isInsideQuote = false;

                foreach(var c in line) {
                        if(c == '"') {
                                isInsideQuote = !isInsideQuote;
                                // A quote that reopens a quoted section right after closing it is
                                // kept as a literal quote. Example: "a""b" gives a"b, since the
                                // third quote reopens and appends one quote character.
                                if(wasLastCharacterQuote && isInsideQuote) {
                                        sb.Append('"');
                                        wasLastCharacterQuote = false;
                                } else {
                                        wasLastCharacterQuote = true;
                                }
                                continue;
                        }

                        if(c == ',' && !isInsideQuote) {
                                // Trimming here, and after the loop, removes spaces and a trailing
                                // '\r' around each field.
                                list.Add(sb.ToString().Trim());
                                sb.Length = 0;
                                wasLastCharacterQuote = false;
                                isInsideQuote = false;
                                continue;
                        }

                        sb.Append(c);
                        wasLastCharacterQuote = false;
                }

                list.Add(sb.ToString().Trim());

                return list;
        }

        
        /// <summary>
        /// A miss builds a new LocalizedString each time and does not cache it. Its English and
        /// Pseudo texts come from the target without ApplyTextRules, and every other language gets
        /// the same fallback.
        /// </summary>
        public static LocalizedString Lookup(string target, string context){
                if(entries.TryGetValue(new EntryKey(target, context), out LocalizedString ret)) {
                        return ret;
                }

                var result = DebugFlags.UseEnglishFallback ? target : Placeholder;
                return new LocalizedString {
                        Translations = new Dictionary<Language, string> {
                                {Language.English, target},
                                {Language.German, result},
                                {Language.French, result},
                                {Language.Russian, result},
                                {Language.Chinese, result},
                                {Language.Japanese, result},
                                {Language.Pseudo, MakePseudo(target)},
                        }
                };
        }

        
        /// <summary>
        /// Every language gets the given text unchanged, and no text rules are applied.
        /// </summary>
        public static LocalizedString Literal(string target){
                return new LocalizedString {
                        Translations = new Dictionary<Language, string>{
                                {Language.English, target},
                                {Language.German, target},
                                {Language.French, target},
                                {Language.Russian, target},
                                {Language.Chinese, target},
                                {Language.Japanese, target},
                                {Language.Pseudo, target},
                        }
                };
        }

        
        /// <summary>
        /// Pseudo has no entry in Cultures, so it falls back to the English culture here.
        /// </summary>
        public static System.Globalization.CultureInfo GetCulture(){
                if(!Cultures.TryGetValue(CurrentLanguage, out System.Globalization.CultureInfo supportedLanguageCode)) {
                        supportedLanguageCode = Cultures[Language.English];
                }
                return supportedLanguageCode;
        }
}
