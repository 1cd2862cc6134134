/*
 * Loads the cutscene script from a CSV file under the content root into an ordered array of
 * ScriptEvent values. Initialize builds it once and Instance hands it out. In each non-blank row,
 * the first column names either a speaker (matched against the style table, or carried over from
 * the previous dialogue row) or a command keyword. The second column can name a voice sound, and
 * the third holds the dialogue text or the command's comma-separated arguments. A row that fits no
 * rule raises GameException with its zero-based row index. ScriptEvent is a tagged union read
 * through Is/As pairs, On callbacks, Dispatch or Select.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

/// <summary>
///
/// Represents a list of events that occur in order during an cutscene,
/// such as sound effects being played or the players being shown dialogue.
///
/// </summary>
public sealed class Script
{
    /// <summary>
    /// Stays null until Initialize runs; Instance returns whatever was last stored here.
    /// </summary>
    private static Script instance;

    /// <summary>
    /// Events in file order, one per accepted row; blank rows add nothing.
    /// </summary>
    public ScriptEvent[] Events;

    /// <summary>
    /// Parses the whole file in one pass and throws GameException on the first row it cannot
    /// interpret, so a partly built event list is never stored.
    /// </summary>
    private Script()
    {
        var events = new List<ScriptEvent>();
        // Starts at -1 and is incremented before anything else, so the first row is index 0; blank
        // rows are still counted, so error indexes match physical rows.
        var lineIndex = -1;
        // Only dialogue rows update this, so command rows in between do not break a run of
        // dialogue rows that leave the speaker column empty.
        Maybe<UnitTypeInfo> lastSpeaker = MaybeHelper.None;
        // Keys are lowercased asset names, so both lookups below match sounds case-insensitively.
        var sounds = new Dictionary<string, Sound>();
        foreach (var sound in Enumerable.Concat<Sound>(GameAccessors.GetSoundBank().SingleSounds, GameAccessors.GetSoundBank().fvc.ScriptSounds))
        {
            // Dictionary.Add throws if two sounds across both collections share a name once
            // lowercased, so asset names must stay distinct regardless of case.
            sounds.Add(sound.GetAssetName().ToLowerInvariant(), sound);
        }

        foreach (var line in File.ReadAllLines(Path.Combine(GameConstants.ContentRoot, ResourceStrings.DecodeString(604517691))))
        {
            lineIndex++;
            // The rest of the loop reads columns 0 to 2, so every non-blank row is expected to
            // have at least three columns.
            var tokens = Localization.SplitCsvLine(line);
            // A row whose columns are all empty strings is skipped before any lookup.
            if (tokens.All((string sentence) => sentence.Length == 0))
            {
                continue;
            }

            var characterName = tokens[0].ToUpper().Trim();
            Maybe<UnitTypeInfo> characterInfo = MaybeHelper.None;
            // An empty speaker column reuses the last dialogue speaker; if no dialogue row has
            // come before, the row is rejected.
            if (characterName == string.Empty)
            {
                if (lastSpeaker.HasValue())
                {
                    characterInfo = lastSpeaker.GetValue();
                }
                else
                {
                    throw new GameException(string.Format(ResourceStrings.DecodeString(604517674), lineIndex));
                }
            }
            else
            {
                // Compared in upper case, so speaker names in the file are case-insensitive; a
                // name with no match leaves this empty and falls through to the command keywords
                // below.
                characterInfo = Utility.FirstOrNone<UnitTypeInfo>(StyleTable.AllStyles.Where((UnitTypeInfo characterInfo2) => characterInfo2.Name.ToUpper() == characterName));
            }

            // Rewrites the text column and any later columns before they are used, both as
            // dialogue text and as command arguments.
            for (var i2 = 2; i2 < tokens.Count; i2++)
            {
                tokens[i2] = tokens[i2].Replace(ResourceStrings.DecodeString(604552017), ResourceStrings.DecodeString(604517736));
            }

            // The English text is the raw column; the pseudo language is generated from that same
            // text.
            var dialogueData = new LocalizedString
            {
                Translations = new Dictionary<Language, string>
                {
                    {
                        Language.Pseudo,
                        Localization.MakePseudo(tokens[2])
                    },
                    {
                        Language.English,
                        tokens[2]
                    }
                }
            };
            // The voice column has one substring removed and is lowercased before lookup; a
            // missing or unknown name simply yields no voice sound rather than an error.
            var maybeSound = MaybeExtensions.GetMaybe<string, Sound>(sounds,
                tokens[1].Replace(ResourceStrings.DecodeString(604558328), string.Empty).ToLowerInvariant());
            var argument = tokens[2];
            if (characterInfo.HasValue())
            {
                // A row whose text equals the replacement string used above gets the longer pause
                // (0.08 instead of 0.025).
                var pause = tokens[2] == ResourceStrings.DecodeString(604517736) ? 0.08f : 0.025f;
                events.Add(ScriptEvent.DialogueLine2(characterInfo.GetValue(), dialogueData, pause, maybeSound));
                if (maybeSound.HasValue())
                {
                    // Records the speaker's Scale under the sound's original-case asset name; if
                    // the same voice is used by several speakers, the last row wins.
                    NamedFloats.Values[maybeSound.GetValue().GetAssetName()] = characterInfo.GetValue().Scale;
                }

                lastSpeaker = characterInfo;
                continue;
            }

            // From here on the first column is treated as a command keyword; keyword matching uses
            // the upper-cased, trimmed name.
            if (characterName == ResourceStrings.DecodeString(604517730))
            {
                events.Add(ScriptEvent.BeginScene2(tokens[2]));
                continue;
            }

            if (characterName == ResourceStrings.DecodeString(604517708) ||
                characterName == ResourceStrings.DecodeString(604518079))
            {
                // Arguments are lowercased and trimmed; the first one names the sound and must
                // exist in the sound table.
                var soundArguments = argument.Split(',').Select((string token) => token.ToLower().Trim()).ToArray();
                if (soundArguments.Length < 1)
                {
                    throw new GameException(string.Format(ResourceStrings.DecodeString(604517943), lineIndex));
                }

                var maybe = MaybeExtensions.GetMaybe<string, Sound>(sounds, soundArguments[0].ToLowerInvariant());
                if (!maybe.HasValue())
                {
                    throw new GameException(string.Format(ResourceStrings.DecodeString(604517896), soundArguments[0], lineIndex));
                }

                // Both sound keywords share this branch; the stop form is told apart by a
                // substring of the keyword, not by an argument.
                var isStopCommand = characterName.Contains(ResourceStrings.DecodeString(604517973));
                var isLooping = soundArguments.Any((string cmd) => cmd == ResourceStrings.DecodeString(604517830));
                var volume = 0f;
                var volumeParsed = false;
                var pitch = 0f;
                var pitchParsed = false;
                // The first argument that parses as a number becomes the volume, and the next
                // numeric one becomes the pitch. For example, "door, loop, 0.5, 1.2" gives volume
                // 0.5 and pitch 1.2; a missing pitch stays 0.
                foreach (var soundArgument in soundArguments)
                {
                    if (!volumeParsed)
                    {
                        if (float.TryParse(soundArgument, CultureInfo.InvariantCulture, out volume))
                        {
                            volumeParsed = true;
                        }
                    }
                    else if (!pitchParsed && float.TryParse(soundArgument, CultureInfo.InvariantCulture, out pitch))
                    {
                        pitchParsed = true;
                    }
                }

                // If no volume is given, it stays at 0 and is raised to
                // GameConstants.MinScriptSoundVolume. The stored volume is never below that value.
                volume = Math.Max(volume, GameConstants.MinScriptSoundVolume);
                events.Add(ScriptEvent.PlayOrStopSound2(maybe.GetValue(), isStopCommand, isLooping, volume, pitch));
                continue;
            }

            if (characterName == ResourceStrings.DecodeString(604518062) ||
                characterName == ResourceStrings.DecodeString(604518037) ||
                characterName == ResourceStrings.DecodeString(604518142))
            {
                int moveToX;
                int moveToY;
                // Needs two integer arguments. The file uses one-based values and the events store
                // zero-based ones, so "3, 2" becomes x = 2, y = 1.
                var coordinates = argument.Split(',').Select((string token) => token.ToLower().Trim()).ToArray();
                if (coordinates.Length < 2 || !int.TryParse(coordinates[0], out moveToX) ||
                    !int.TryParse(coordinates[1], out moveToY))
                {
                    throw new GameException(string.Format(ResourceStrings.DecodeString(604517966), lineIndex));
                }

                // Of the two play keywords, the first stores flip false and the second flip true;
                // the third keyword builds a loop event with no flip.
                if (characterName == ResourceStrings.DecodeString(604518062))
                {
                    events.Add(ScriptEvent.PlayAnimation2(moveToX - 1, moveToY - 1, false));
                }

                if (characterName == ResourceStrings.DecodeString(604518037))
                {
                    events.Add(ScriptEvent.PlayAnimation2(moveToX - 1, moveToY - 1, true));
                }

                if (characterName == ResourceStrings.DecodeString(604518142))
                {
                    events.Add(ScriptEvent.LoopAnimation2(moveToX - 1, moveToY - 1));
                }

                continue;
            }

            if (characterName == ResourceStrings.DecodeString(604518117))
            {
                float delaySeconds;
                // Only the first argument is read, parsed with the invariant culture, so "1.5"
                // means 1.5 seconds whatever the system locale; anything after the first comma is
                // ignored.
                var delayArguments = argument.Split(',').Select((string token) => token.ToLower().Trim()).ToArray();
                if (delayArguments.Length < 1 || !float.TryParse(delayArguments[0], CultureInfo.InvariantCulture, out delaySeconds))
                {
                    throw new GameException(string.Format(ResourceStrings.DecodeString(604518299), lineIndex));
                }

                events.Add(ScriptEvent.Delay2(delaySeconds));
                continue;
            }

            if (characterName == ResourceStrings.DecodeString(604518105) ||
                characterName == ResourceStrings.DecodeString(604518085))
            {
                // The same event kind covers both keywords; the flag is true for the begin keyword
                // and false for the end keyword.
                var isBegin = characterName == ResourceStrings.DecodeString(604518105);
                events.Add(ScriptEvent.BeginOrEndCredits2(isBegin));
                continue;
            }

            // Reached when the first column is neither a known speaker nor any command keyword.
            throw new GameException(string.Format(ResourceStrings.DecodeString(604518385), characterName, lineIndex));
        }

        Events = events.ToArray();
    }

    /// <summary>
    /// Returns null if Initialize has not been called yet.
    /// </summary>
    public static Script Instance()
    {
        return instance;
    }

    private static void SetInstance(Script script)
    {
        instance = script;
    }

    /// <summary>
    /// The constructor reads the sound bank and StyleTable.AllStyles, so both must be loaded before
    /// this is called; calling it again re-reads the file and replaces the stored script.
    /// </summary>
    public static void Initialize()
    {
        SetInstance(new Script());
    }
}

/// <summary>
/// Holds one script event. The kind field decides which fields are meaningful; amount is the pause,
/// volume or delay seconds, and flag is stop, flip or begin, depending on kind.
/// </summary>
public sealed class ScriptEvent
{
    /// <summary>
    /// Set only by the private constructor through the factory methods, so it never changes after
    /// creation.
    /// </summary>
    private readonly EventKind kind;

    private string sceneName;

    private UnitTypeInfo speaker;

    private LocalizedString text;

    private float amount;

    private Maybe<Sound> voiceSound;

    private Sound sound;

    private bool flag;

    private bool loop;

    private float pitch;

    private int x;

    private int y;

    private ScriptEvent(EventKind eventKind)
    {
        kind = eventKind;
    }

    public static ScriptEvent BeginScene2(string sceneName)
    {
        return new ScriptEvent(EventKind.BeginScene) { sceneName = sceneName };
    }

    public static ScriptEvent DialogueLine2(UnitTypeInfo speaker, LocalizedString text, float pause, Maybe<Sound> voiceSound)
    {
        return new ScriptEvent(EventKind.DialogueLine) { speaker = speaker, text = text, amount = pause, voiceSound = voiceSound };
    }

    public static ScriptEvent PlayOrStopSound2(Sound sound, bool isStopCommand, bool isLooping, float volume, float pitch)
    {
        return new ScriptEvent(EventKind.PlayOrStopSound) { sound = sound, flag = isStopCommand, loop = isLooping, amount = volume, pitch = pitch };
    }

    public static ScriptEvent PlayAnimation2(int x, int y, bool flip)
    {
        return new ScriptEvent(EventKind.PlayAnimation) { x = x, y = y, flag = flip };
    }

    public static ScriptEvent LoopAnimation2(int x, int y)
    {
        return new ScriptEvent(EventKind.LoopAnimation) { x = x, y = y };
    }

    public static ScriptEvent Delay2(float delaySeconds)
    {
        return new ScriptEvent(EventKind.Delay) { amount = delaySeconds };
    }

    public static ScriptEvent BeginOrEndCredits2(bool isBegin)
    {
        return new ScriptEvent(EventKind.BeginOrEndCredits) { flag = isBegin };
    }

    public bool IsBeginScene()
    {
        return kind == EventKind.BeginScene;
    }

    public bool IsDialogueLine()
    {
        return kind == EventKind.DialogueLine;
    }

    public bool IsPlayOrStopSound()
    {
        return kind == EventKind.PlayOrStopSound;
    }

    public bool IsPlayAnimation()
    {
        return kind == EventKind.PlayAnimation;
    }

    public bool IsLoopAnimation()
    {
        return kind == EventKind.LoopAnimation;
    }

    public bool IsDelay()
    {
        return kind == EventKind.Delay;
    }

    public bool IsBeginOrEndCredits()
    {
        return kind == EventKind.BeginOrEndCredits;
    }

    /// <summary>
    /// Each As method throws GameException when called on an event of another kind, so check the
    /// matching Is method first or use the On, Dispatch or Select forms.
    /// </summary>
    public BeginScenePayload AsBeginScene()
    {
        if (kind != EventKind.BeginScene)
        {
            throw new GameException(ResourceStrings.DecodeString(604557396));
        }

        return new BeginScenePayload(sceneName);
    }

    public DialogueLinePayload AsDialogueLine()
    {
        if (kind != EventKind.DialogueLine)
        {
            throw new GameException(ResourceStrings.DecodeString(604557396));
        }

        return new DialogueLinePayload(speaker, text, amount, voiceSound);
    }

    public PlaySoundPayload AsPlayOrStopSound()
    {
        if (kind != EventKind.PlayOrStopSound)
        {
            throw new GameException(ResourceStrings.DecodeString(604557396));
        }

        return new PlaySoundPayload(sound, flag, loop, amount, pitch);
    }

    public PlayAnimationPayload AsPlayAnimation()
    {
        if (kind != EventKind.PlayAnimation)
        {
            throw new GameException(ResourceStrings.DecodeString(604557396));
        }

        return new PlayAnimationPayload(x, y, flag);
    }

    public LoopAnimationPayload AsLoopAnimation()
    {
        if (kind != EventKind.LoopAnimation)
        {
            throw new GameException(ResourceStrings.DecodeString(604557396));
        }

        return new LoopAnimationPayload(x, y);
    }

    public DelayPayload AsDelay()
    {
        if (kind != EventKind.Delay)
        {
            throw new GameException(ResourceStrings.DecodeString(604557396));
        }

        return new DelayPayload(amount);
    }

    public CreditsPayload AsBeginOrEndCredits()
    {
        if (kind != EventKind.BeginOrEndCredits)
        {
            throw new GameException(ResourceStrings.DecodeString(604557396));
        }

        return new CreditsPayload(flag);
    }

    /// <summary>
    /// Each On method runs its callback only when the kind matches and otherwise does nothing, so a
    /// caller can chain all seven on the same event.
    /// </summary>
    public void OnBeginScene(Action<BeginScenePayload> action)
    {
        if (kind == EventKind.BeginScene)
        {
            action(new BeginScenePayload(sceneName));
        }
    }

    public void OnDialogueLine(Action<DialogueLinePayload> action)
    {
        if (kind == EventKind.DialogueLine)
        {
            action(new DialogueLinePayload(speaker, text, amount, voiceSound));
        }
    }

    public void OnPlayOrStopSound(Action<PlaySoundPayload> action)
    {
        if (kind == EventKind.PlayOrStopSound)
        {
            action(new PlaySoundPayload(sound, flag, loop, amount, pitch));
        }
    }

    public void OnPlayAnimation(Action<PlayAnimationPayload> action)
    {
        if (kind == EventKind.PlayAnimation)
        {
            action(new PlayAnimationPayload(x, y, flag));
        }
    }

    public void OnLoopAnimation(Action<LoopAnimationPayload> action)
    {
        if (kind == EventKind.LoopAnimation)
        {
            action(new LoopAnimationPayload(x, y));
        }
    }

    public void OnDelay(Action<DelayPayload> action)
    {
        if (kind == EventKind.Delay)
        {
            action(new DelayPayload(amount));
        }
    }

    public void OnBeginOrEndCredits(Action<CreditsPayload> action)
    {
        if (kind == EventKind.BeginOrEndCredits)
        {
            action(new CreditsPayload(flag));
        }
    }

    /// <summary>
    /// Calls exactly one handler, chosen by kind; every handler must be non-null for the kinds that
    /// can occur.
    /// </summary>
    public void Dispatch(Action<BeginScenePayload> beginScene, Action<DialogueLinePayload> dialogueLine, Action<PlaySoundPayload> playOrStopSound, Action<PlayAnimationPayload> playAnimation, Action<LoopAnimationPayload> loopAnimation, Action<DelayPayload> delay, Action<CreditsPayload> credits)
    {
        switch (kind)
        {
            case EventKind.BeginScene:
                beginScene(AsBeginScene());
                return;
            case EventKind.DialogueLine:
                dialogueLine(AsDialogueLine());
                return;
            case EventKind.PlayOrStopSound:
                playOrStopSound(AsPlayOrStopSound());
                return;
            case EventKind.PlayAnimation:
                playAnimation(AsPlayAnimation());
                return;
            case EventKind.LoopAnimation:
                loopAnimation(AsLoopAnimation());
                return;
            case EventKind.Delay:
                delay(AsDelay());
                return;
            case EventKind.BeginOrEndCredits:
                credits(AsBeginOrEndCredits());
                return;
        }
    }

    /// <summary>
    /// Like Dispatch, but returns the chosen handler's result; a BeginScene event is handled by the
    /// default branch.
    /// </summary>
    public T Select<T>(Func<BeginScenePayload, T> beginScene, Func<DialogueLinePayload, T> dialogueLine, Func<PlaySoundPayload, T> playOrStopSound, Func<PlayAnimationPayload, T> playAnimation, Func<LoopAnimationPayload, T> loopAnimation, Func<DelayPayload, T> delay, Func<CreditsPayload, T> credits)
    {
        switch (kind)
        {
            case EventKind.DialogueLine:
                return dialogueLine(AsDialogueLine());
            case EventKind.PlayOrStopSound:
                return playOrStopSound(AsPlayOrStopSound());
            case EventKind.PlayAnimation:
                return playAnimation(AsPlayAnimation());
            case EventKind.LoopAnimation:
                return loopAnimation(AsLoopAnimation());
            case EventKind.Delay:
                return delay(AsDelay());
            case EventKind.BeginOrEndCredits:
                return credits(AsBeginOrEndCredits());
            default:
                return beginScene(AsBeginScene());
        }
    }

    /// <summary>
    /// Formats the kind together with only the fields that kind uses.
    /// </summary>
    private string Describe()
    {
        switch (kind)
        {
            case EventKind.BeginScene:
                return string.Format(ResourceStrings.DecodeString(604518823), kind, sceneName);
            case EventKind.DialogueLine:
                return string.Format(ResourceStrings.DecodeString(604518785), kind, speaker, text, amount, voiceSound);
            case EventKind.PlayOrStopSound:
                return string.Format(ResourceStrings.DecodeString(604518696), kind, sound, flag, loop, amount, pitch);
            case EventKind.PlayAnimation:
                return string.Format(ResourceStrings.DecodeString(604518720), kind, x, y, flag);
            case EventKind.LoopAnimation:
                return string.Format(ResourceStrings.DecodeString(604519161), kind, x, y);
            case EventKind.Delay:
                return string.Format(ResourceStrings.DecodeString(604519107), kind, amount);
            case EventKind.BeginOrEndCredits:
                return string.Format(ResourceStrings.DecodeString(604518939), kind, flag);
            default:
                throw new GameException(ResourceStrings.DecodeString(604557803));
        }
    }

    public override string ToString()
    {
        return Describe();
    }

    /// <summary>
    /// Any call to Equals throws, so collection searches that rely on Equals cannot be used on
    /// ScriptEvent values.
    /// </summary>
    public override bool Equals(object value)
    {
        throw new InvalidOperationException();
    }

    public struct CreditsPayload
    {
        public readonly bool flag;

        public CreditsPayload(bool flag)
        {
            this.flag = flag;
        }
    }

    public struct DialogueLinePayload
    {
        public readonly UnitTypeInfo speaker;

        public readonly LocalizedString text;

        public readonly float pause;

        public readonly Maybe<Sound> voiceSound;

        public DialogueLinePayload(UnitTypeInfo speaker, LocalizedString text, float pause, Maybe<Sound> voiceSound)
        {
            this.speaker = speaker;
            this.text = text;
            this.pause = pause;
            this.voiceSound = voiceSound;
        }
    }

    public struct PlayAnimationPayload
    {
        public readonly int x;

        public readonly int y;

        public readonly bool flip;

        public PlayAnimationPayload(int x, int y, bool flip)
        {
            this.x = x;
            this.y = y;
            this.flip = flip;
        }
    }

    public struct LoopAnimationPayload
    {
        public readonly int x;

        public readonly int y;

        public LoopAnimationPayload(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct BeginScenePayload
    {
        public readonly string sceneName;

        public BeginScenePayload(string sceneName)
        {
            this.sceneName = sceneName;
        }
    }

    public struct PlaySoundPayload
    {
        public readonly Sound sound;

        public readonly bool stop;

        public readonly bool loop;

        public readonly float volume;

        public readonly float pitch;

        public PlaySoundPayload(Sound sound, bool stop, bool loop, float volume, float pitch)
        {
            this.sound = sound;
            this.stop = stop;
            this.loop = loop;
            this.volume = volume;
            this.pitch = pitch;
        }
    }

    public struct DelayPayload
    {
        public readonly float seconds;

        public DelayPayload(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Stored in ScriptEvent.kind; each value has matching factory, Is, As and On members.
    /// </summary>
    private enum EventKind
    {
        BeginScene,
        DialogueLine,
        PlayOrStopSound,
        PlayAnimation,
        LoopAnimation,
        Delay,
        BeginOrEndCredits
    }
}
