/// <summary>
/// Keeps the game's persistent settings and progress as typed values in an IniFile opened with
/// autoSave, so every setter rewrites the whole file at once. Per-mission and per-puzzle keys are
/// built with string.Format from the enum's integer value. Flags are written with bool.ToString and
/// read back with bool.TryParse, numbers with int.ToString and int.TryParse. A missing key or text
/// that does not parse gives the getter's default. Setters that take a Maybe delete the key on
/// None.
/// </summary>
public sealed class IniSettings {
        public readonly IniFile Ini;

        public IniSettings(string path){
                Ini = new IniFile(path, true);
        }

        /// <summary>
        /// Each key is decoded once when the type initializes. The format keys are passed to
        /// string.Format with the mission or puzzle number, and the story key also gets a 0/1
        /// index, so keys for different missions never collide.
        /// </summary>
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
        /// The first call makes an 18-character random string from the current session and stores
        /// it, which autoSave writes to disk. Later calls, including calls after a restart, read
        /// back that same stored value.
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

        /// <summary>
        /// Reads the key MarkMissionStorySeen writes. The key is absent until then, so an unseen
        /// story reads as false.
        /// </summary>
        public bool IsMissionStorySeen(MissionID mission, bool introStory){
                return Ini.TryGet<bool>(bool.TryParse, string.Format(MissionStorySeenKeyFormat, (int)mission, introStory ? 0 : 1)).GetValueOrDefault(false);
        }

        public void MarkMissionDone(MissionID mission){
                Ini.SetString(string.Format(MissionDoneKeyFormat, (int)mission), true.ToString());
        }

        public bool IsMissionDone(MissionID mission){
                return Ini.TryGet<bool>(bool.TryParse, string.Format(MissionDoneKeyFormat, (int)mission)).GetValueOrDefault(false);
        }

        /// <summary>
        /// The status is stored as its integer, for example "2" for a member numbered 2.
        /// </summary>
        public void SetMissionStatus(MissionID mission, MissionStatus status){
                Ini.SetString(string.Format(MissionStatusKeyFormat, (int)mission), ((int)status).ToString());
        }

        public MissionStatus GetMissionStatus(MissionID mission){
                Maybe<string> value = Ini.GetString(string.Format(MissionStatusKeyFormat, (int)mission));
                if(value.HasValue()) {
                        // A stored value equal to this decoded string reads as Completed before
                        // any integer parsing is tried.
                        if(value.GetValue() == ResourceStrings.DecodeString(604517481)) {
                                return MissionStatus.Completed;
                        }
                        
                        int status;
                        // Any int that parses is cast as it stands, so the result can be a number
                        // that no MissionStatus member names.
                        if(int.TryParse(value.GetValue(), out status)) {
                                return (MissionStatus)status; 
                        }
                }
                // Reached for a missing key and for text that is neither the Completed string nor
                // an integer.
                return MissionStatus.None;
        }

        /// <summary>
        /// This getter and the other flag getters read false until their setter has run once.
        /// </summary>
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
                // Two missions borrow another mission's state. C121 counts as done when C122's
                // prerequisites are done, and C123 when DEPRECATED_C131's are. The && binds
                // tighter than ||. Example: C122's key holds "True" and C121's key is missing, so
                // asking about C121 returns true through the recursive call.
                if(mission == MissionID.C121 && ArePrerequisitesCompleted(MissionID.C122) || mission == MissionID.C123 && ArePrerequisitesCompleted(MissionID.DEPRECATED_C131)) {
                        return true;
                }
                
                return Ini.TryGet<bool>(bool.TryParse, string.Format(PrerequisitesCompletedKeyFormat, (int)mission)).GetValueOrDefault(false);
        }

        /// <summary>
        /// Returns the raw stored string, or None if SetPuzzleData never ran for this puzzle.
        /// </summary>
        public Maybe<string> GetPuzzleData(PuzzleID puzzle){
                return Ini.GetString(string.Format(PuzzleDataKeyFormat, (int)puzzle));
        }

        public void SetPuzzleData(PuzzleID puzzle, string data){
                Ini.SetString(string.Format(PuzzleDataKeyFormat, (int)puzzle), data);
        }

        /// <summary>
        /// Unlike the other integer getters, this one keeps None for a missing or non-numeric
        /// score, so callers can tell "no score yet" apart from a score of 0.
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

        /// <summary>
        /// A None argument deletes the key, so GetSavedMission gives None again. SetSkirmishSetup
        /// works the same way.
        /// </summary>
        public void SetSavedMission(Maybe<string> encodedSave){
                Ini.SetMaybe(SavedMissionKey, encodedSave);
        }

        public Maybe<string> GetSkirmishSetup(){
                return Ini.GetString(SkirmishSetupKey);
        }

        public void SetSkirmishSetup(Maybe<string> encodedSetup){
                Ini.SetMaybe(SkirmishSetupKey, encodedSetup);
        }

        /// <summary>
        /// The count reads 0 until it is first set. The high score, win count and deal number also
        /// default to 0.
        /// </summary>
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
        /// The page defaults to 1, not 0, when the key is missing or not a number.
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
