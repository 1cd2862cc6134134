using System;
using System.Collections.Generic;
using Ionic.Zip;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics;



public sealed class CrashReporter {
    public CrashReporter() {
    }

    /// <summary>
    /// The tokens in this template are filled in by OnUnhandledException.
    /// </summary>
    private static readonly string reportScriptTemplate = ResourceStrings.DecodeString(604567250);

    public static void RegisterHandler(){
        System.AppDomain.CurrentDomain.UnhandledException += new System.UnhandledExceptionEventHandler(OnUnhandledException);
    }

    /// <summary>
    /// The order matters. The text report is written inside DataDirectory before that directory is
    /// zipped, so the archive includes it. The zip is then base64-encoded into the script, the
    /// script is launched, and the process exits.
    /// </summary>
    private static void OnUnhandledException(object sender, System.UnhandledExceptionEventArgs e){
        System.Exception exception = (System.Exception)(e.ExceptionObject);
        string args = GameEnvironment.PrimaryFileName.Trim() +ResourceStrings.DecodeString(604540701) + GameEnvironment.SecondaryFileName.Trim() +
            ResourceStrings.DecodeString(604540701) +DescribeLoadedLibraries().Trim();

        string datePart = string.Format(ResourceStrings.DecodeString(604540694), System.DateTime.Now);
        string filePath    = System.IO.Path.Combine(GameEnvironment.DataDirectory, ResourceStrings.DecodeString(604540787), datePart +ResourceStrings.DecodeString(604540775));
        // WriteAllText does not create missing folders. CreateDirectory does nothing when the
        // folder already exists.
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));

        string fileContent = string.Format(ResourceStrings.DecodeString(604540756), DebugFlags.Version, exception.Message, exception.StackTrace, args);
        System.IO.File.WriteAllText(filePath, fileContent);

        // The name depends only on the product name, so a later crash overwrites this archive.
        string zipFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), DebugFlags.ProductName +ResourceStrings.DecodeString(604549267));
        using(ZipFile zip = new ZipFile()) {
            zip.AddDirectory(GameEnvironment.DataDirectory);
            using(var w = System.IO.File.Create(zipFilePath)) {
                zip.Save(w);
            }
        }
        // The whole archive is held in memory and base64 grows it by 4/3: a 3 MB zip becomes 4 MB
        // of text.
        string encoded = Convert.ToBase64String(System.IO.File.ReadAllBytes(zipFilePath));

        // Settings can be null when the crash happens before they are loaded. In that case a
        // random 18-character value is used and not stored. Otherwise the stored per-install
        // secret is reused.
        string secret = GameLogic.Instance.IniSettings == null
            ? Utility.RandomString(GameEnvironment.CurrentSession, 18)
            : GameLogic.Instance.IniSettings.GetOrCreateSecret();

        // Each Replace also scans text that earlier calls inserted, so a token inside the
        // exception message gets substituted as well. The base64 payload is inserted last and is
        // never rescanned.
        string reportScriptContent = reportScriptTemplate
            .Replace(ResourceStrings.DecodeString(604549340), DebugFlags.Version)
            .Replace(ResourceStrings.DecodeString(604549319), DebugFlags.ProductName)
            .Replace(ResourceStrings.DecodeString(604549157), secret)
            .Replace(ResourceStrings.DecodeString(604549133), fileContent)
            .Replace(ResourceStrings.DecodeString(604549239), zipFilePath)
            .Replace(ResourceStrings.DecodeString(604549212), encoded);

        string reportScript = System.IO.Path.Combine(System.IO.Path.GetTempPath(), DebugFlags.ProductName +ResourceStrings.DecodeString(604549365));
        System.IO.File.WriteAllText(reportScript, reportScriptContent);

        // On .NET Framework, Process.Start with a file path uses the shell, which opens the script
        // with whatever handler is registered for its extension.
        Process.Start(reportScript);
        // Exiting right away ends the process before the runtime's own unhandled-exception
        // handling continues. The script runs on its own.
        System.Environment.Exit(1);
    }

    /// <summary>
    /// On Windows, each listed library is probed with LoadLibrary, and a non-zero handle is
    /// reported as loaded. Other platforms get a single fixed note.
    /// </summary>
    private static string DescribeLoadedLibraries(){
        System.Text.StringBuilder builder = new System.Text.StringBuilder(ResourceStrings.DecodeString(604549189));
                if(GameEnvironment.PlatformKind == Platform.Windows) {
                        foreach(string library in (new string[] {ResourceStrings.DecodeString(604549549), ResourceStrings.DecodeString(604549533), ResourceStrings.DecodeString(604549522), ResourceStrings.DecodeString(604549629), ResourceStrings.DecodeString(604549614)})) {
                                string loadedString = NativeMethods.LoadLibrary(library) != System.IntPtr.Zero ? ResourceStrings.DecodeString(604549582) : ResourceStrings.DecodeString(604549591);
                                builder.Append(string.Format(ResourceStrings.DecodeString(604549568), library, loadedString));
                        }
                } 
                 else {
                        builder.Append(ResourceStrings.DecodeString(604549421));
                }
                return builder.ToString();
        }

    public static class NativeMethods {
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        public static extern System.IntPtr LoadLibrary(string fileName);
        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        public static extern bool FreeLibrary(System.IntPtr module);
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
        public static extern System.IntPtr GetProcAddress(System.IntPtr module, string procName);
    } 
}


public sealed class UnsupportedShapeException : GameException{
    public UnsupportedShapeException(){
    }
    public UnsupportedShapeException(string message) : base(message){
    }
    public UnsupportedShapeException(string message, System.Exception innerException) : base(message, innerException){
    }
}


public static class HexShapeExtensions {
    /// <summary>
    /// A damage shape shows one number when Amount equals Modifier, and both numbers otherwise.
    /// </summary>
    public static string Describe(this Outcome2 shape){
        if (shape.IsNever()){
            return ResourceStrings.DecodeString(604557777);
        }
        if (shape.IsSpecial()){
            return ResourceStrings.DecodeString(604557765);
        }
        
        Outcome2.DamageData damage = shape.GetDamage();
        return damage.Amount != damage.Modifier ? string.Format(ResourceStrings.DecodeString(604557624), damage.Amount, damage.Modifier) : damage.Amount.ToString();
    }
    
    /// <summary>
    /// Non-damage shapes are returned unchanged. Only the listed (Amount, Modifier) pairs are
    /// accepted: (1,2) maps to (1,1), (2,4) to (1,3), (2,6) to (1,4), and (0,0) and (1,1) map to
    /// themselves. Any other pair throws.
    /// </summary>
    public static Outcome2 Normalize(this Outcome2 shape){
        if (!shape.IsDamage()){
            return shape;
        }
        Outcome2.DamageData damage = shape.GetDamage();
        switch(damage.Amount){
            
            case 0 when damage.Modifier == 0:
            return Outcome2.CreateDamage(0, 0);
            
            case 1 when damage.Modifier == 1:
            return Outcome2.CreateDamage(1, 1);
            
            case 1 when damage.Modifier == 2:
            return Outcome2.CreateDamage(1, 1);
            
            case 2 when damage.Modifier == 4:
            return Outcome2.CreateDamage(1, 3);
            
            case 2 when damage.Modifier == 6:
            return Outcome2.CreateDamage(1, 4);
            
            default:
            throw new UnsupportedShapeException();
        }
    }

    /// <summary>
    /// Shapes of different kinds never match. Damage shapes match only when both fields are equal.
    /// </summary>
    public static bool SameShape(this Outcome2 a, Outcome2 b){
        if (a.IsNever() && b.IsNever()){
            return true;
        }

        if (a.IsSpecial() && b.IsSpecial()){
            return true;
        }

        if (a.IsDamage() && b.IsDamage()){
            Outcome2.DamageData aDamage = a.GetDamage();
            Outcome2.DamageData bDamage = b.GetDamage();
            return aDamage.Amount == bDamage.Amount && aDamage.Modifier == bDamage.Modifier;
        }
        return false;
    }
}


public struct HexRange {
    public readonly Hex Center;
    public readonly int Radius;
    public HexRange(Hex source, int maxDistance){
                Center = source;
                Radius = maxDistance;
        }

    /// <summary>
    /// Radius is inclusive, so radius 0 contains only the center.
    /// </summary>
    public bool Contains(Hex hex){
        return Hex.Distance(Center, hex) <= Radius;
    }
    public override string ToString(){
        return string.Format(ResourceStrings.DecodeString(604524287), Center.Q, Center.R, Radius);
    }
    public IEnumerable<Hex> Cells(){
        return Hex.EnumerateSpiral(Center, Radius);
    }
}


public sealed class FontSet{
    public FontBounds Font1; public FontBounds DefaultFont => Font1; public FontBounds DebugFont => Font1;
    public FontBounds Font2; 
    public FontBounds FIXED_10;
    public FontBounds Large;
    public FontBounds FontMedium;
    public FontBounds Font6; public FontBounds StampFont => Font6;
    public FontBounds Font7; public FontBounds UnitLabelFont => Font7;
    public FontBounds Font8; public FontBounds TacticalHudFont => Font8;
    public FontBounds Font9; public FontBounds FlagNumberFont => Font9;
    public FontBounds FontMediumLarge;
    public FontBounds gdp;
    public FontBounds FontTinyBold;
    public FontBounds Font13; public FontBounds completeFont => Font13;
    public FontBounds Font14;
    public FontBounds Font15; 
    public FontBounds Font16; public FontBounds Body => Font16; public FontBounds BodyFont => Font16;
    public FontBounds Font17; public FontBounds Small => Font17;
    public FontBounds Font18; public FontBounds Title => Font18; public FontBounds TitleFont => Font18;
    public FontBounds gdx;
    public FontBounds HeadingFont;
    public FontBounds gdz;
    public FontBounds gea;
    public FontBounds SolitaireMessageFont;
    public FontBounds SolitaireTotalFont;
    public FontBounds SolitaireButtonFont;
    public FontBounds SolitaireTextFont;
    public FontBounds SolitaireStatFont;
    public FontBounds SolitaireTitleFont;
    public FontBounds HeaderFont;
    public FontBounds DescriptionFont;
    public FontBounds CaptionFont;
    public FontBounds MenuOptionFont;
    public FontBounds DebugInfoFont;
    public FontBounds SubMenuOption;
    public FontBounds SubTitle;
    public FontBounds TitleScreenFont;
    public FontBounds WidescreenMenuButtonMedium;
    public FontBounds WidescreenMenuButtonLarge;
    public FontBounds WidescreenMenuButtonHeading;
    public FontBounds TacticalFont;
    public FontSet(){
    }
}


public sealed class DrawState {
        public DrawConfig Config;
        public ScreenLayoutData Target;
        public int Layer;
        public int Order;
        public int Depth;
        public Maybe<Color> Highlight = MaybeHelper.None;
        

        public DrawState(){
        }
}


public sealed class IniSettings {
        public readonly IniFile Ini;

        public IniSettings(string path){
                Ini = new IniFile(path, true);
        }

        private static readonly string SecretKey = ResourceStrings.DecodeString(604517298);
    private static readonly string MissionStorySeenKeyFormat = ResourceStrings.DecodeString(604517273);
    private static readonly string MissionDoneKeyFormat = ResourceStrings.DecodeString(604517374);
    private static readonly string MissionStatusKeyFormat = ResourceStrings.DecodeString(604517347);
    private static readonly string EasyModeKey = ResourceStrings.DecodeString(604517317);
    private static readonly string SoundEnabledKey = ResourceStrings.DecodeString(604517170);
    private static readonly string SolitaireOutroSeenKey = ResourceStrings.DecodeString(604517147);
    private static readonly string SolitaireFinishedKey = ResourceStrings.DecodeString(604517123);
    private static readonly string PrerequisitesCompletedKeyFormat = ResourceStrings.DecodeString(604517224);
    private static readonly string PuzzleDataKeyFormat = ResourceStrings.DecodeString(604517203);
    private static readonly string PuzzleScoreKeyFormat = ResourceStrings.DecodeString(604517562);
    private static readonly string SavedMissionKey = ResourceStrings.DecodeString(604517532);
    private static readonly string SkirmishSetupKey = ResourceStrings.DecodeString(604517628);
    private static readonly string SkirmishLaunchCountKey = ResourceStrings.DecodeString(604517605);
    private static readonly string SolitaireHighScoreKey = ResourceStrings.DecodeString(604517580);
    private static readonly string SolitaireInfoPageKey = ResourceStrings.DecodeString(604517431);
    private static readonly string SolitaireWinCountKey = ResourceStrings.DecodeString(604517406);
    private static readonly string SolitaireDealNumberKey = ResourceStrings.DecodeString(604517382);

        /// <summary>
        /// The secret is created once and stored, so every later call returns the same 18
        /// characters.
        /// </summary>
        public string GetOrCreateSecret(){
                Maybe<string> secret = Ini.GetString(SecretKey);
                if(!secret.HasValue()) {
                        secret = Utility.RandomString(GameEnvironment.CurrentSession, 18);
                        Ini.SetString(SecretKey, secret.GetValue());
                }
                return secret.GetValue();
        }

        public void MarkMissionStorySeen(MissionID mission, bool introStory){
                // Each mission has two flags, index 0 for the intro story and 1 for the one after a
                // win. "True" is written, and bool.TryParse reads it back regardless of case.
                Ini.SetString(string.Format(MissionStorySeenKeyFormat, (int)mission, introStory ? 0 : 1), true.ToString());
        }

        public bool IsMissionStorySeen(MissionID mission, bool introStory){
                // A missing or unparsable value reads as false, and the same holds for every bool
                // getter below.
                return Ini.TryGet<bool>(bool.TryParse, string.Format(MissionStorySeenKeyFormat, (int)mission, introStory ? 0 : 1)).GetValueOrDefault(false);
        }

        public void MarkMissionDone(MissionID mission){
                Ini.SetString(string.Format(MissionDoneKeyFormat, (int)mission), true.ToString());
        }

        public bool IsMissionDone(MissionID mission){
                return Ini.TryGet<bool>(bool.TryParse, string.Format(MissionDoneKeyFormat, (int)mission)).GetValueOrDefault(false);
        }

        public void SetMissionStatus(MissionID mission, MissionStatus status){
                Ini.SetString(string.Format(MissionStatusKeyFormat, (int)mission), ((int)status).ToString());
        }

        /// <summary>
        /// This accepts either a fixed literal meaning Completed or a number. The number is cast
        /// without a range check. A missing or unparsable value gives None.
        /// </summary>
        public MissionStatus GetMissionStatus(MissionID mission){
                Maybe<string> value = Ini.GetString(string.Format(MissionStatusKeyFormat, (int)mission));
                if(value.HasValue()) {
                        if(value.GetValue() == ResourceStrings.DecodeString(604517481)) {
                                return MissionStatus.Completed;
                        }
                        
                        int status;
                        if(int.TryParse(value.GetValue(), out status)) {
                                return (MissionStatus)status; 
                        }
                }
                return MissionStatus.None;
        }

        public bool GetEasyMode(){
                return Ini.TryGet<bool>(bool.TryParse, EasyModeKey).GetValueOrDefault(false);
        }

        public void SetEasyMode(bool enabled){
                Ini.SetString(EasyModeKey, enabled.ToString());
        }

        public bool GetSoundEnabled(){
                return Ini.TryGet<bool>(bool.TryParse, SoundEnabledKey).GetValueOrDefault(false);
        }

        public void SetSoundEnabled(bool enabled){
                Ini.SetString(SoundEnabledKey, enabled.ToString());
        }

        public bool GetSolitaireOutroSeen(){
                return Ini.TryGet<bool>(bool.TryParse, SolitaireOutroSeenKey).GetValueOrDefault(false);
        }

        public void SetSolitaireOutroSeen(bool seen){
                Ini.SetString(SolitaireOutroSeenKey, seen.ToString());
        }

        public bool GetSolitaireFinished(){
                return Ini.TryGet<bool>(bool.TryParse, SolitaireFinishedKey).GetValueOrDefault(false);
        }

        public void SetSolitaireFinished(bool finished){
                Ini.SetString(SolitaireFinishedKey, finished.ToString());
        }

        public void MarkPrerequisitesCompleted(MissionID mission){
                Ini.SetString(string.Format(PrerequisitesCompletedKeyFormat, (int)mission), true.ToString());
        }

        public bool ArePrerequisitesCompleted(MissionID mission){
                // && binds tighter than ||. C121 counts as seen once C122 is, and C123 counts as
                // seen once DEPRECATED_C131 is. Neither of those has a rule of its own, so the
                // recursion stops after one step.
                if(mission == MissionID.C121 && ArePrerequisitesCompleted(MissionID.C122) || mission == MissionID.C123 && ArePrerequisitesCompleted(MissionID.DEPRECATED_C131)) {
                        return true;
                }
                
                return Ini.TryGet<bool>(bool.TryParse, string.Format(PrerequisitesCompletedKeyFormat, (int)mission)).GetValueOrDefault(false);
        }

        public Maybe<string> GetPuzzleData(PuzzleID puzzle){
                return Ini.GetString(string.Format(PuzzleDataKeyFormat, (int)puzzle));
        }

        public void SetPuzzleData(PuzzleID puzzle, string data){
                Ini.SetString(string.Format(PuzzleDataKeyFormat, (int)puzzle), data);
        }

        /// <summary>
        /// This returns a Maybe so that "no score" stays distinct from 0.
        /// </summary>
        public Maybe<int> GetPuzzleScore(PuzzleID puzzle){
                return Ini.TryGet<int>(int.TryParse, string.Format(PuzzleScoreKeyFormat, (int)puzzle));
        }

        public void SetPuzzleScore(PuzzleID puzzle, int score){
                Ini.SetString(string.Format(PuzzleScoreKeyFormat, (int)puzzle), score.ToString());
        }

        public Maybe<string> GetSavedMission(){
                return Ini.GetString(SavedMissionKey);
        }

        public void SetSavedMission(Maybe<string> encodedSave){
                Ini.SetMaybe(SavedMissionKey, encodedSave);
        }

        public Maybe<string> GetSkirmishSetup(){
                return Ini.GetString(SkirmishSetupKey);
        }

        public void SetSkirmishSetup(Maybe<string> encodedSetup){
                Ini.SetMaybe(SkirmishSetupKey, encodedSetup);
        }

        public int GetSkirmishLaunchCount(){
                return Ini.TryGet<int>(int.TryParse, SkirmishLaunchCountKey).GetValueOrDefault(0);
        }

        public void SetSkirmishLaunchCount(int count){
                Ini.SetString(SkirmishLaunchCountKey, count.ToString());
        }

        public int GetSolitaireHighScore(){
                return Ini.TryGet<int>(int.TryParse, SolitaireHighScoreKey).GetValueOrDefault(0);
        }

        public void SetSolitaireHighScore(int score){
                Ini.SetString(SolitaireHighScoreKey, score.ToString());
        }

        /// <summary>
        /// UI scale defaults to 1, while the other numeric settings default to 0.
        /// </summary>
        public int GetSolitaireInfoPage(){
                return Ini.TryGet<int>(int.TryParse, SolitaireInfoPageKey).GetValueOrDefault(1);
        }

        public void SetSolitaireInfoPage(int page){
                Ini.SetString(SolitaireInfoPageKey, page.ToString());
        }

        public int GetSolitaireWinCount(){
                return Ini.TryGet<int>(int.TryParse, SolitaireWinCountKey).GetValueOrDefault(0);
        }

        public void SetSolitaireWinCount(int count){
                Ini.SetString(SolitaireWinCountKey, count.ToString());
        }

        public int GetSolitaireDealNumber(){
                return Ini.TryGet<int>(int.TryParse, SolitaireDealNumberKey).GetValueOrDefault(0);
        }

        public void SetSolitaireDealNumber(int dealNumber){
                Ini.SetString(SolitaireDealNumberKey, dealNumber.ToString());
        }
}


public sealed class Manifest {
        public string Name;
        public List<string> Dependencies = new List<string>();
}


public static class GlyphEncoder {
        private static bool loaded;
    private static byte[] glyphMap;
    private static string glyphText;
        private static void EnsureLoaded(){
                if(loaded) {
                        return;
                }
                // The flag is set before the reads, so a failed read is not attempted again on
                // later calls.
                loaded = true;
                glyphMap = System.IO.File.ReadAllBytes(System.IO.Path.Combine(GameConstants.ContentRoot, ResourceStrings.DecodeString(604550889)));
                glyphText = System.IO.File.ReadAllText(System.IO.Path.Combine(GameConstants.ContentRoot, ResourceStrings.DecodeString(604550869)));
        }

        public static string EncodeGlyphs(this string text, FontBounds font){
                EnsureLoaded();
                System.Text.StringBuilder result = new System.Text.StringBuilder();
                for(int index = 0; index < text.Length; index++) {
                        char character = text[index];
                        FontGlyphInfo glyph;
                        // Characters the regular style of the font can draw are kept unchanged,
                        // and only the rest go through the table.
                        if(font.Sources[FontStyle.Regular].TryGetGlyph(character, out glyph)) {
                                result.Append(character);
                                continue;
                        }
                        
                        // The fallback table holds 3 bytes per code point: bytes 0 and 1 are data
                        // and byte 2 is a length. For 'A' (65) the entry sits at bytes 195..197.
                        int offset = character * 3;
                        // A high surrogate must be followed by its low surrogate. The pair is
                        // combined into one code point and the low half is skipped.
                        if(char.IsHighSurrogate(character)) {
                                offset = char.ConvertToUtf32(character, text[index + 1]) * 3;
                                index++;
                        }
                        
                        // Code points beyond the table's end are dropped from the output.
                        if(offset + 2 < glyphMap.Length) {
                                int length = glyphMap[offset + 2];
                                // Length 1 emits byte 0 as a char, and length 2 emits bytes 0 and
                                // 1. Any other length, 0 included, reads bytes 0 and 1 as a
                                // little-endian start into glyphText and copies that many chars.
                                // For example, 0x34 and 0x12 give start 0x1234. Length 0 appends
                                // nothing.
                                if(length == 1) {
                                        result.Append((char)glyphMap[offset]);
                                } else if(length == 2) {
                                        result.Append((char)glyphMap[offset]);
                                        result.Append((char)glyphMap[offset + 1]);
                                } else {
                                        int start = glyphMap[offset] | (glyphMap[offset + 1] << 8);
                                        result.Append(glyphText.Substring(start, length));
                                }
                        }
                }
                return result.ToString();
        }
}


public sealed class DrawScope : System.IDisposable {
    public DrawConfig Config;
    public DrawScope(DrawConfig config){
        Config = config;
    }

    /// <summary>
    /// The sprite batch state is restored when the scope is disposed, so use it in a using block.
    /// </summary>
    void System.IDisposable.Dispose(){
        SpriteBatch.RestoreState(this);
    }
}


public sealed class TextureSprite : IRenderable {
    public IntPtr Handle;
    public Texture Texture;

    public TextureSprite(){
    }

    bool IRenderable.WantsSync(){
        return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public Vector2 GetSize(){
        return Texture.Size;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public Index2 SizeAsIndexFloored(){
        return Texture.ImageSizeInPixels;
    }

    void IRenderable.Activate(){
        RenderBridge.SetFontAtlasTarget(this);
    }

    public void SetTint(Color color){
        RenderBridge.SetFontTint(this, color);
    }

    public void BeginFrame(){
        RenderBridge.BeginFontBatch(this);
    }

    public void EndFrame(){
        RenderBridge.EndFontBatch(this);
    }

}


/// <summary>
/// This is a no-op sink: it is never ready, and elapsed time always reads 0.
/// </summary>
public sealed class NullAudioSink : Renderer{
    public NullAudioSink(){
    }
    public override unsafe void MixInto(short* samples, int count, float volume, bool loop, bool stereo){
    }
    public override bool IsReady(){
        return false;
    }
    public override void SetElapsed(double seconds){
    }
    public override double GetPlaybackPosition(){
        return 0;
    }
    public override void Release(){
    }
}


public sealed class UnitAnimationEntry {
        public Unit Target;
        public UnitAnimationState Animation;

        public UnitAnimationEntry(){
        }

        public UnitAnimationEntry(Unit target, UnitAnimationState animation){
                Target = target;
                Animation = animation;
        }

        /// <summary>
        /// This lets dictionary pairs be used directly as entries.
        /// </summary>
        public static implicit operator UnitAnimationEntry(KeyValuePair<Unit, UnitAnimationState> pair){
                return new UnitAnimationEntry(pair.Key, pair.Value);
        }

        private string Format(){
                return string.Format(ResourceStrings.DecodeString(604550816), Target, Animation);
        }

        

        public override string ToString(){
                return Format();
        }
}


public sealed class Polygon {
        public readonly Vector2[] Vertices;
        public readonly Bounds2 Bounds;

        public Polygon(IEnumerable<Vector2> vertices){
                // The first vertex is appended so that IsInside also walks the closing edge from
                // last back to first. The input is enumerated several times, so it must give the
                // same sequence each time, and it must not be empty because First() throws.
                Vertices = vertices.Concat(new Vector2[] { vertices.First() }).ToArray();
                // The bounds start as a zero-size box at the first vertex and grow to cover every
                // vertex.
                Bounds = Bounds2.WithSize(vertices.First(), new Vector2(0, 0)); 
                foreach(var v in vertices) {
                        Bounds = Bounds.UnionedWith(v);
                }
        }

        public bool ContainsPoint(Vector2 point){
                // The box check is a cheap reject before the per-edge winding test.
                if(!Bounds.Contains(point)) {
                        return false;
                }
                return IsInside(point, Vertices);
        }

        /// <summary>
        /// This returns the sign of the cross product: +1 if c is left of a→b, -1 if right, 0 if
        /// collinear. Example: a=(0,0), b=(1,0), c=(0,1) gives 1·1 − 0·0 = 1.
        /// </summary>
        private static int Orientation(Vector2 a, Vector2 b, Vector2 c){
                return System.Math.Sign((b.X - a.X) * (c.Y - a.Y) - (c.X - a.X) * (b.Y - a.Y));
        }

        /// <summary>
        /// This is a winding-number test. The array must be closed, with the last vertex equal to
        /// the first, because only consecutive pairs are visited. An upward edge with the point on
        /// its left adds 1, and a downward edge with the point on its right subtracts 1. Any
        /// nonzero total counts as inside, so regions that are overlapped twice are inside too.
        /// </summary>
        public static bool IsInside(Vector2 point, Vector2[] polygon){
                int windingNumber = 0;
                for(int i = 0; i < polygon.Length - 1; i++) {
                        // Start vertex inclusive and end vertex exclusive on Y, so a vertex shared
                        // by two edges is crossed only once. Points lying exactly on an edge give
                        // orientation 0 and are not counted.
                        if(polygon[i].Y <= point.Y) {
                                if(polygon[i + 1].Y > point.Y && Orientation(polygon[i], polygon[i + 1], point) > 0) {
                                        windingNumber += 1;
                                }
                        } else {
                                if(polygon[i + 1].Y <= point.Y && Orientation(polygon[i], polygon[i + 1], point) < 0) {
                                        windingNumber -= 1;
                                }
                        }
                }
                return windingNumber != 0;
        }
}


public sealed class GlyphAtlas{
    public float CellWidth;
    public float CellHeight;
    public float Ascent;
    public float Descent;
    /// <summary>
    /// Each GridCell is used as an inclusive code range, with Column as the first code point and
    /// Row as the last.
    /// </summary>
    public List<GridCell> CodeRanges;
    public List<FontGlyphInfo> Glyphs;
    public Vector2 Origin;
    public Texture[] Pages;

    public GlyphAtlas(){
    }

    private static FontGlyphInfo EmptyGlyph = new FontGlyphInfo {
            AdvanceX = 0,
            Height = 0,
            OffsetX = 0,
            OffsetY = 0,
            TextureIndex = 0,
            Width = 0,
            X = 0,
            Y = 0 
    };

    public string ReplaceUnsupported(string text){
        System.Text.StringBuilder result = new System.Text.StringBuilder();
        foreach(var c in text) {
            if(c == '\n') {
                result.Append(c);
                continue;
            }

            var replacement = '?';
            foreach(var range in CodeRanges) { 
                if(c >= range.Column && c <= range.Row) {
                    replacement = c;
                    break;
                }
            }
            result.Append(replacement);
        }
        return result.ToString();
    }

    /// <summary>
    /// '●' always resolves to a zero-size glyph with zero advance, so the marks that ApplyTextRules
    /// puts between Chinese ideographs take no space when drawn. Any other code point is looked up
    /// through CodeRanges.
    /// </summary>
    public bool TryGetGlyph(int codePoint, out FontGlyphInfo glyph){
        if(codePoint == '●') {
            glyph = EmptyGlyph;
            return true;
        }

        // A glyph's index is the number of code points in all earlier ranges plus its offset in
        // its own range. With DefaultCodeRanges, 256 maps to 224 (32..255 holds 224) and 1024 maps
        // to 224 + 336 = 560. Glyphs must be packed in list order, not code-point order.
        var sum = 0;
        for(int i = 0; i < CodeRanges.Count; i++) {
            var range = CodeRanges[i];
            if(codePoint >= range.Column && codePoint <= range.Row) {
                var index = sum + (codePoint - range.Column);
                // This throws when Glyphs holds fewer entries than the ranges cover.
                if(index >= Glyphs.Count) {
                    throw new GameException(ResourceStrings.DecodeString(604551773));
                }

                glyph = Glyphs[index];
                return true;
            }
            sum += (range.Row - range.Column) + 1;
        }

        // On a miss this returns the first glyph and false, so GetGlyph never signals a miss. An
        // empty Glyphs list throws here.
        glyph = Glyphs[0];
        return false;
    }

    public FontGlyphInfo GetGlyph(int codePoint){
        TryGetGlyph(codePoint, out FontGlyphInfo glyph);
        return glyph;
    }

    /// <summary>
    /// Range sizes are 224, 336, 256, 112 and 80, so an atlas built with these ranges needs 1008
    /// glyphs.
    /// </summary>
    public static List<GridCell> DefaultCodeRanges() {
        return new List<GridCell> {
            new GridCell(32, 255),       
            new GridCell(256, 591),      
            new GridCell(1024, 1279),    
            new GridCell(8192, 8303),    
            new GridCell(8448, 8527),    
        };
    }

    /// <summary>
    /// These ranges are not sorted: 12288..12336 comes after 19968..40959. Because of that, the
    /// glyph order in an atlas built with them must follow this list order.
    /// </summary>
    public static List<GridCell> ExtendedCodeRanges(){
        return new List<GridCell> {
            new GridCell(32, 255),       
            new GridCell(256, 591),      
            new GridCell(880, 1023),     
            new GridCell(1024, 1279),    
            new GridCell(8192, 8303),    
            new GridCell(8448, 8527),    
            new GridCell(8704, 8959),    
            new GridCell(12352, 12543),  
            new GridCell(19968, 40959),  
            new GridCell(12288, 12336),  
            new GridCell(65280, 65520),  
        };
    }
}


public sealed class PuzzleUnlockKey{
    public readonly PuzzleID Puzzle;
    public readonly RadioPuzzleUnlockEventType EventType;
    public PuzzleUnlockKey(PuzzleID puzzle, RadioPuzzleUnlockEventType eventType){
                Puzzle = puzzle;
                EventType = eventType;
        }
    public override bool Equals(object obj){
        PuzzleUnlockKey other = obj as PuzzleUnlockKey;
        return other != null && other.Puzzle == Puzzle && other.EventType == EventType;
    }
    public override int GetHashCode(){
        // Equal keys give equal hashes because both fields go into the hash and into Equals.
        return (391 + Puzzle.GetHashCode()) * 23 + EventType.GetHashCode();
    }
}


public sealed class ReachabilityFilter : ChainedSet<Hex> {
        private readonly Session session;
        private readonly List<Hex> units;
        private readonly HexSet obstacles;

        public ReachabilityFilter(Session session, List<Hex> units, HexSet obstacles){
                this.session = session;
                this.units = units;
                this.obstacles = obstacles;
        }
        /// <summary>
        /// A cell in obstacles counts without any sight check. With no units, only obstacles count.
        /// </summary>
        public bool Matches(Hex cell){
                var hex = cell;
                return obstacles.Contains(hex) || units.Any((unit) => {
                        return session.HasLineOfSightWithinRange(unit, hex);
                });
        }
}


public static class Localization {
        /// <summary>
        /// Text and context together form the key, so the same source text can translate
        /// differently in different contexts.
        /// </summary>
        private struct EntryKey {
                public readonly string Text;
                public readonly string Context;

                public EntryKey(string text, string context) {
                        Text = text;
                        Context = context;
                }
        }

        private static Dictionary<EntryKey, LocalizedString> entries;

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

        /// <summary>
        /// Unlike LanguageNames and Cultures, this table also has an entry for Pseudo.
        /// </summary>
        public static readonly Dictionary<Language, string> FontFamilies = new Dictionary<Language, string>{
                {Language.English , ResourceStrings.DecodeString(604533322)},
                {Language.German , ResourceStrings.DecodeString(604533688)},
                {Language.French , ResourceStrings.DecodeString(604533678)},
                {Language.Russian , ResourceStrings.DecodeString(604533663)},
                {Language.Chinese , ResourceStrings.DecodeString(604533642)},
                {Language.Japanese , ResourceStrings.DecodeString(604533759)},
                {Language.Pseudo , ResourceStrings.DecodeString(604533746)},
        };

    public static readonly string Placeholder = ResourceStrings.DecodeString(604533727);

        
        /// <summary>
        /// Letters missing from this map, and anything that isn't an ASCII letter, pass through
        /// unchanged. Some letters map to themselves.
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
        /// Each of these gets a suffix appended in ApplyTextRules for Chinese and Japanese.
        /// </summary>
        private static readonly char[] punctuation = { '。', '，', '、', '？', '！' };

        public static Language CurrentLanguage = Language.English;

        public static void Load(){
                entries = new Dictionary<EntryKey, LocalizedString>();
                // The file is split on '\n' only, so a quoted field cannot span lines. A trailing
                // '\r' lands in the last field and is removed by the trim.
                foreach(var line in System.IO.File.ReadAllText(System.IO.Path.Combine(ResourceStrings.DecodeString(604558225), ResourceStrings.DecodeString(604533703))).Split(new []{'\n'})) {
                        var match = SplitCsvLine(line);
                        // Rows are padded to 7 columns: source text, context, then German, French,
                        // Russian, Chinese and Japanese.
                        while(match.Count < 7) {
                                match.Add(string.Empty);
                        }

                        // The key stores the text after this replacement, so Lookup must be given
                        // text in the same form.
                        var markedTarget = match[0].Replace(ResourceStrings.DecodeString(604533553), ResourceStrings.DecodeString(604533544));

                        var context = match[1];

                        for(int i = 2; i < 7; i++) {
                                if(string.IsNullOrWhiteSpace(match[i])) {
                                        // Empty cells are filled before ApplyTextRules, so
                                        // fallback English text goes through the target language's
                                        // rules.
                                        match[i] = DebugFlags.UseEnglishFallback ? markedTarget : Placeholder;
                                }
                        }

                        // A later row with the same text and context overwrites an earlier one. A
                        // header row is stored like any other row.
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

        
        public static string MakePseudo(string s){
                var b = new System.Text.StringBuilder();
                foreach(var c in s) {
                        b.Append(pseudoMap.GetMaybe(c).GetValueOrDefault(c));
                }
                return b.ToString();
        }

        
        /// <summary>
        /// The steps run in this order: fixed replacements, then '●' between adjacent ideographs
        /// for Chinese, then a suffix after CJK punctuation for Chinese and Japanese, then the
        /// repeated collapse, then a final replacement. Example: "中文" becomes "中●文".
        /// </summary>
        public static string ApplyTextRules(string presentationText, Language lang){
                
                presentationText = presentationText.Replace(ResourceStrings.DecodeString(604567283), ResourceStrings.DecodeString(604533544));
                presentationText = presentationText.Replace(ResourceStrings.DecodeString(604533536), ResourceStrings.DecodeString(604533531));
                presentationText = presentationText.Replace(ResourceStrings.DecodeString(604533522), ResourceStrings.DecodeString(604552017));

                
                if(lang == Language.Chinese) {
                        var parsedText = new System.Text.StringBuilder();
                        foreach(var c in presentationText) {
                                if(IsCjk(c) && parsedText.Length > 0 && IsCjk(parsedText[parsedText.Length - 1])) {
                                        parsedText = parsedText.Append('●');
                                }
                                parsedText.Append(c);
                        }
                        presentationText = parsedText.ToString();
                }

                if(lang == Language.Chinese || lang == Language.Japanese) {
                        foreach(var p in punctuation) {
                                presentationText = presentationText.Replace(p.ToString(), p.ToString() + ResourceStrings.DecodeString(604533511));
                        }
                }

                // A single Replace pass can leave or create new occurrences, so the loop runs
                // until none remain. The replacement must not contain the search text, or the loop
                // never ends.
                while(presentationText.Contains(ResourceStrings.DecodeString(604533630))) {
                        presentationText = presentationText.Replace(ResourceStrings.DecodeString(604533630), ResourceStrings.DecodeString(604533511));
                }

                presentationText = presentationText.Replace(ResourceStrings.DecodeString(604533619), ResourceStrings.DecodeString(604533544));

                return presentationText;
        }
        /// <summary>
        /// This covers only the CJK Unified Ideographs block, U+4E00..U+9FFF. Kana and CJK
        /// punctuation are not included.
        /// </summary>
        private static bool IsCjk(char c) {
                return c >= 0x4e00 && c <= 0x9fff;
        }

        
        /// <summary>
        /// A quote toggles quoting, and a doubled quote inside a quoted field adds one literal
        /// quote. Commas split only outside quotes, and every field is trimmed. Example: x,"a""b,
        /// c" ,y gives x, a"b, c and y. An empty line gives one empty field.
        /// </summary>
        public static List<string> SplitCsvLine(string line){
                var list = new List<string>();
                var sb = new System.Text.StringBuilder();
                var wasLastCharacterQuote = false;
                var isInsideQuote = false;

                foreach(var c in line) {
                        if(c == '"') {
                                isInsideQuote = !isInsideQuote;
                                if(wasLastCharacterQuote && isInsideQuote) {
                                        sb.Append('"');
                                        wasLastCharacterQuote = false;
                                } else {
                                        wasLastCharacterQuote = true;
                                }
                                continue;
                        }

                        if(c == ',' && !isInsideQuote) {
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
        /// Load must run first. A miss builds a new, uncached entry, and its Pseudo text does not
        /// go through ApplyTextRules.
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
        /// Every language gets the same text, with no pseudo mapping and no text rules.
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

        
        public static System.Globalization.CultureInfo GetCulture(){
                // Pseudo has no culture entry, so it falls back to English formatting.
                if(!Cultures.TryGetValue(CurrentLanguage, out System.Globalization.CultureInfo supportedLanguageCode)) {
                        supportedLanguageCode = Cultures[Language.English];
                }
                return supportedLanguageCode;
        }
}
