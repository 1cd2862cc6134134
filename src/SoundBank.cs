/*
 * Loads a fixed catalogue of sounds into one SoundBank and exposes them three ways: as typed slots
 * grouped by kind, as the flat SingleSounds array of the 140 single slots, and as role names
 * copied from those slots. LoadSounds does all of this in one pass. Each single slot is decoded
 * with ResourceStrings.DecodeString, loaded with SoundLoader, stored, and then reported to the
 * caller's Action<int>. The sets go through SoundLoader.LoadSounds, which gets a PlaybackContext
 * step method as its progress hook. The holder objects exist from construction, but their slots
 * and names are filled only by LoadSounds, so it must run before any of them is read.
 */
using System;

/// <summary>
/// All state is in public instance fields, so each SoundBank has its own slots and names, and any
/// code holding the instance can read or overwrite them. The progress callback runs partway through
/// LoadSounds. A handler that reads the bank then sees every slot up to the one just reported
/// already assigned and the later slots still holding their earlier values.
/// </summary>
public sealed class SoundBank
{
	/// <summary>
	/// Loads every sound slot in a fixed order, then builds the flat SingleSounds list. progress must
	/// not be null: invoking a null delegate throws NullReferenceException, and that would happen
	/// right after UiSound1 has already been assigned. The single loads report once each, 140 reports
	/// in all, plus whatever the set loaders report. If a load or a report throws, the method stops
	/// there. Slots assigned before that point keep their new values, later slots keep whatever they
	/// held, and SingleSounds is not rebuilt. Calling the method again replaces every slot and
	/// rebuilds SingleSounds; the group objects themselves stay the same instances.
	/// </summary>
	public void LoadSounds(Action<int> progress)
	{
		// SoundLoader.LoadSounds takes a parameterless Action, but the caller's progress takes an
		// int. The context bridges the two: it stores the delegate and the value, and its step
		// methods, bound below as Action delegates, call the delegate with that value. One context
		// serves the whole call, and the single loads read the same two fields directly rather
		// than going through a step method.
		SoundBank.PlaybackContext context = new SoundBank.PlaybackContext();
		// Every report, direct or through a step method, reads this field at the moment it fires,
		// so all of them go to the one delegate passed in as progress.
		context.Callback = progress;
		// Id is never changed afterwards, so every report in the method passes 758 to the
		// callback. The value carries no position. A caller that wants to show how far loading has
		// got must count the calls; for example, it has received 40 calls once UiSound40 is
		// stored.
		context.Id = 758;
		// Each single load follows the same order: decode the name, load it, store the result in
		// its slot, then report. A report therefore means the slot just before it is already
		// assigned. If LoadSound throws, that slot is not written and no report is made for it.
		this.Groups.UiSounds.UiSound1 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619001));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound2 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604618971));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound3 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604618804));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound4 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604618769));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound5 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604618866));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound6 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604618831));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound7 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619177));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound8 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619147));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound9 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619237));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound10 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619203));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound11 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619024));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound12 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619116));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound13 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619080));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound14 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619428));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound15 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619398));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound16 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619488));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound17 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619458));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound18 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619293));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound19 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619391));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound20 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619358));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound21 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619704));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound22 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619674));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound23 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619770));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound24 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619733));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound25 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619575));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound26 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619543));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound27 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619638));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound28 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619601));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound29 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619952));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound30 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619923));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound31 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604620018));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound32 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619980));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound33 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619819));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound34 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619783));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound35 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604619874));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound36 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604620223));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound37 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604620185));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound38 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604620282));
		context.Callback.Invoke(context.Id);
		this.Groups.UiSounds.UiSound39 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604620247));
		context.Callback.Invoke(context.Id);
		// UiSound40 becomes SingleSounds[39] and later Sounds.Interface.FocusChange. The UI group
		// maps one to one onto the first indices, UiSoundN at index N minus 1, so UiSound1 is
		// index 0.
		this.Groups.UiSounds.UiSound40 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604620084));
		context.Callback.Invoke(context.Id);
		// The seven sound sets each load four names through SoundLoader.LoadSounds. They report through
		// their own CallbackStep rather than the direct Invoke used for single sounds. They sit between
		// the UI and menu loads, so their reports arrive after the fortieth UI report and before the
		// first menu report. Each name array is fully built before its loader runs. The resulting arrays
		// are kept only in AirstrikeVoiceSets and are not part of SingleSounds.
		this.Groups.AirstrikeVoiceSets.fza = SoundLoader.LoadSounds(new Action(context.CallbackStep1), new string[]
		{
			ResourceStrings.DecodeString(604620058),
			ResourceStrings.DecodeString(604620128),
			ResourceStrings.DecodeString(604620462),
			ResourceStrings.DecodeString(604620532)
		});
		// Each set uses its own step method, but all eight step methods have identical bodies. The
		// callback therefore cannot tell from the value which set reported. Each set's reports,
		// however many SoundLoader makes, fall after the previous set's loader has returned and
		// before the next one starts.
		this.Groups.AirstrikeVoiceSets.fzb = SoundLoader.LoadSounds(new Action(context.CallbackStep2), new string[]
		{
			ResourceStrings.DecodeString(604620482),
			ResourceStrings.DecodeString(604620296),
			ResourceStrings.DecodeString(604620374),
			ResourceStrings.DecodeString(604620700)
		});
		this.Groups.AirstrikeVoiceSets.fzc = SoundLoader.LoadSounds(new Action(context.CallbackStep3), new string[]
		{
			ResourceStrings.DecodeString(604620778),
			ResourceStrings.DecodeString(604620592),
			ResourceStrings.DecodeString(604620670),
			ResourceStrings.DecodeString(604620612)
		});
		this.Groups.AirstrikeVoiceSets.fzd = SoundLoader.LoadSounds(new Action(context.CallbackStep4), new string[]
		{
			ResourceStrings.DecodeString(604620946),
			ResourceStrings.DecodeString(604621016),
			ResourceStrings.DecodeString(604620838),
			ResourceStrings.DecodeString(604620908)
		});
		this.Groups.AirstrikeVoiceSets.fze = SoundLoader.LoadSounds(new Action(context.CallbackStep5), new string[]
		{
			ResourceStrings.DecodeString(604621242),
			ResourceStrings.DecodeString(604621184),
			ResourceStrings.DecodeString(604621262),
			ResourceStrings.DecodeString(604621076)
		});
		this.Groups.AirstrikeVoiceSets.fzf = SoundLoader.LoadSounds(new Action(context.CallbackStep6), new string[]
		{
			ResourceStrings.DecodeString(604621154),
			ResourceStrings.DecodeString(604621480),
			ResourceStrings.DecodeString(604621558),
			ResourceStrings.DecodeString(604621372)
		});
		// fzg is the last set. If any set loader throws, the sets before it are already replaced.
		// The menu, player, effect, interface, MusicTracks and fvc slots then keep their earlier
		// values, and none of the role names at the end are reassigned.
		this.Groups.AirstrikeVoiceSets.fzg = SoundLoader.LoadSounds(new Action(context.CallbackStep7), new string[]
		{
			ResourceStrings.DecodeString(604621322),
			ResourceStrings.DecodeString(604621392),
			ResourceStrings.DecodeString(604621726),
			ResourceStrings.DecodeString(604621796)
		});
		// The menu group starts here and the direct Invoke reports resume; the report after fvl is
		// the 41st direct one. Its seven slots take SingleSounds indices 40 to 46 in this load
		// order, so fvl is index 40 and MenuSound7 is index 46.
		this.Groups.fvh.fvl = SoundLoader.LoadSound(ResourceStrings.DecodeString(604621618));
		context.Callback.Invoke(context.Id);
		this.Groups.fvh.MenuSound2 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604621576));
		context.Callback.Invoke(context.Id);
		this.Groups.fvh.MenuSound3 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604621660));
		context.Callback.Invoke(context.Id);
		this.Groups.fvh.MenuSound4 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622008));
		context.Callback.Invoke(context.Id);
		this.Groups.fvh.MenuSound5 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604621972));
		context.Callback.Invoke(context.Id);
		this.Groups.fvh.MenuSound6 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622069));
		context.Callback.Invoke(context.Id);
		this.Groups.fvh.MenuSound7 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622042));
		context.Callback.Invoke(context.Id);
		// The player group has 27 slots at SingleSounds indices 47 to 73 (47 = 40 UI + 7 menu). At
		// the end of the method they are spread over five name holders: Sfx.UI, Effects.Interface,
		// Effects.Menu, effects.menu and Audio.SE.
		this.Groups.PlayerSounds.PlayerSound1 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604621883));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound2 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604621853));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound3 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604621830));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound4 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604621926));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound5 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604621891));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound6 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622250));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound7 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622216));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound8 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622315));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound9 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622290));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound10 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622127));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound11 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622095));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound12 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622185));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound13 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622163));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound14 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622516));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound15 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622487));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound16 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622580));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound17 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622553));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound18 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622398));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound19 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622358));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound20 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622446));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound21 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622406));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound22 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622750));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound23 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622720));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound24 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622817));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound25 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622787));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound26 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622620));
		context.Callback.Invoke(context.Id);
		this.Groups.PlayerSounds.PlayerSound27 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622719));
		context.Callback.Invoke(context.Id);
		// The effect group has 19 slots at indices 74 to 92, counted on from 47 + 27 = 74.
		// EffectSound2 here therefore sits at SingleSounds[75], and EffectSound19 at
		// SingleSounds[92].
		this.Groups.EffectSounds.EffectSound1 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604622686));
		context.Callback.Invoke(context.Id);
		this.Groups.EffectSounds.EffectSound2 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631231));
		context.Callback.Invoke(context.Id);
		this.Groups.EffectSounds.EffectSound3 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631189));
		context.Callback.Invoke(context.Id);
		this.Groups.EffectSounds.EffectSound4 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631280));
		context.Callback.Invoke(context.Id);
		this.Groups.EffectSounds.EffectSound5 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631246));
		context.Callback.Invoke(context.Id);
		this.Groups.EffectSounds.EffectSound6 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631075));
		context.Callback.Invoke(context.Id);
		this.Groups.EffectSounds.EffectSound7 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631043));
		context.Callback.Invoke(context.Id);
		this.Groups.EffectSounds.EffectSound8 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631135));
		context.Callback.Invoke(context.Id);
		this.Groups.EffectSounds.EffectSound9 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631477));
		context.Callback.Invoke(context.Id);
		this.Groups.EffectSounds.EffectSound10 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631445));
		context.Callback.Invoke(context.Id);
		this.Groups.EffectSounds.EffectSound11 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631540));
		context.Callback.Invoke(context.Id);
		this.Groups.EffectSounds.EffectSound12 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631508));
		context.Callback.Invoke(context.Id);
		this.Groups.EffectSounds.EffectSound13 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631348));
		context.Callback.Invoke(context.Id);
		this.Groups.EffectSounds.EffectSound14 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631319));
		context.Callback.Invoke(context.Id);
		this.Groups.EffectSounds.EffectSound15 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631408));
		context.Callback.Invoke(context.Id);
		this.Groups.EffectSounds.EffectSound16 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631376));
		context.Callback.Invoke(context.Id);
		this.Groups.EffectSounds.EffectSound17 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631732));
		context.Callback.Invoke(context.Id);
		this.Groups.EffectSounds.EffectSound18 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631700));
		context.Callback.Invoke(context.Id);
		this.Groups.EffectSounds.EffectSound19 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631786));
		context.Callback.Invoke(context.Id);
		// The InterfaceSounds group, of type AmbientSoundGroup, starts here: 27 slots at indices
		// 93 to 119 (74 + 19 = 93). Its fields mix descriptive names with numbered ones, and the
		// numbers follow each slot's position. DealSound is therefore the seventh slot, index 99,
		// between AmbientSound6 and AmbientSound8.
		this.Groups.InterfaceSounds.AbilitySelectSound = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631752));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.CloseSound = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631597));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.AmbientSound3 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631573));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.AmbientSound4 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631673));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.AmbientSound5 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631650));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.AmbientSound6 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631997));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.DealSound = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631969));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.AmbientSound8 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631945));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.fzp = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632051));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.EndTurnSound = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632020));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.ConfirmSound = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631864));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.HoverSound = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631843));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.AmbientSound13 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631818));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.AmbientSound14 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631913));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.AmbientSound15 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604631890));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.AmbientSound16 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632237));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.AmbientSound17 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632201));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.ScoreTickSound = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632307));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.AmbientSound19 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632282));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.AmbientSound20 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632127));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.ClickSound = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632097));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.CardPlaySound = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632075));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.AmbientSound23 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632178));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.AmbientSound24 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632154));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.AmbientSound25 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632508));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.SolitaireWinSound = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632476));
		context.Callback.Invoke(context.Id);
		this.Groups.InterfaceSounds.AmbientSound27 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632453));
		context.Callback.Invoke(context.Id);
		// MusicTracks, of type VoiceSoundGroup, starts here: 18 slots at indices 120 to 137. gas
		// is index 120, and MapTrack, the ninth slot, is index 128. Several role names at the end
		// copy these slots, and MapTrack is copied into four of them.
		this.MusicTracks.gas = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632557));
		context.Callback.Invoke(context.Id);
		this.MusicTracks.VoiceSound2 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632524));
		context.Callback.Invoke(context.Id);
		this.MusicTracks.VoiceSound3 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632360));
		context.Callback.Invoke(context.Id);
		this.MusicTracks.VoiceSound4 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632321));
		context.Callback.Invoke(context.Id);
		this.MusicTracks.VoiceSound5 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632423));
		context.Callback.Invoke(context.Id);
		this.MusicTracks.MissionCompleteSting = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632760));
		context.Callback.Invoke(context.Id);
		this.MusicTracks.VoiceSound7 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632723));
		context.Callback.Invoke(context.Id);
		this.MusicTracks.VoiceSound8 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632817));
		context.Callback.Invoke(context.Id);
		this.MusicTracks.MapTrack = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632785));
		context.Callback.Invoke(context.Id);
		this.MusicTracks.VoiceSound10 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632627));
		context.Callback.Invoke(context.Id);
		this.MusicTracks.VoiceSound11 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632595));
		context.Callback.Invoke(context.Id);
		this.MusicTracks.VoiceSound12 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632687));
		context.Callback.Invoke(context.Id);
		this.MusicTracks.VoiceSound13 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632641));
		context.Callback.Invoke(context.Id);
		this.MusicTracks.VoiceSound14 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632988));
		context.Callback.Invoke(context.Id);
		this.MusicTracks.VoiceSound15 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604633080));
		context.Callback.Invoke(context.Id);
		this.MusicTracks.VoiceSound16 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604633054));
		context.Callback.Invoke(context.Id);
		this.MusicTracks.VoiceSound17 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632889));
		context.Callback.Invoke(context.Id);
		this.MusicTracks.VoiceSound18 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632862));
		context.Callback.Invoke(context.Id);
		// These are the two single slots of fvc and the last two entries of SingleSounds, at 138
		// and 139. They are later copied to Music.VictoryJingle and Music.DefeatJingle. The same
		// group also receives ScriptSounds in the next step, but that array stays outside the flat
		// list.
		this.fvc.MusicSound1 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632956));
		context.Callback.Invoke(context.Id);
		// MusicSound2 gives the 140th and last direct report. After it, progress arrives only
		// through CallbackStep8 while ScriptSounds loads; building SingleSounds and assigning the
		// names report nothing.
		this.fvc.MusicSound2 = SoundLoader.LoadSound(ResourceStrings.DecodeString(604632938));
		context.Callback.Invoke(context.Id);
		// The music set is loaded from 590 names in one call, by far the largest step here. Its
		// progress goes through CallbackStep8. All 590 names are produced by
		// ResourceStrings.DecodeString while the array argument is built, before the loader itself
		// starts. The result stays in ScriptSounds only and is never copied into SingleSounds.
		this.fvc.ScriptSounds = SoundLoader.LoadSounds(new Action(context.CallbackStep8), new string[]
		{
			ResourceStrings.DecodeString(604632912),
			ResourceStrings.DecodeString(604633252),
			ResourceStrings.DecodeString(604633336),
			ResourceStrings.DecodeString(604633292),
			ResourceStrings.DecodeString(604633120),
			ResourceStrings.DecodeString(604633204),
			ResourceStrings.DecodeString(604633160),
			ResourceStrings.DecodeString(604633500),
			ResourceStrings.DecodeString(604633584),
			ResourceStrings.DecodeString(604633541),
			ResourceStrings.DecodeString(604633374),
			ResourceStrings.DecodeString(604633459),
			ResourceStrings.DecodeString(604633412),
			ResourceStrings.DecodeString(604633753),
			ResourceStrings.DecodeString(604633842),
			ResourceStrings.DecodeString(604633799),
			ResourceStrings.DecodeString(604633624),
			ResourceStrings.DecodeString(604633709),
			ResourceStrings.DecodeString(604633670),
			ResourceStrings.DecodeString(604634011),
			ResourceStrings.DecodeString(604634095),
			ResourceStrings.DecodeString(604634051),
			ResourceStrings.DecodeString(604633879),
			ResourceStrings.DecodeString(604633963),
			ResourceStrings.DecodeString(604634303),
			ResourceStrings.DecodeString(604634259),
			ResourceStrings.DecodeString(604634343),
			ResourceStrings.DecodeString(604634171),
			ResourceStrings.DecodeString(604634127),
			ResourceStrings.DecodeString(604634211),
			ResourceStrings.DecodeString(604634551),
			ResourceStrings.DecodeString(604634507),
			ResourceStrings.DecodeString(604634591),
			ResourceStrings.DecodeString(604634419),
			ResourceStrings.DecodeString(604634372),
			ResourceStrings.DecodeString(604634457),
			ResourceStrings.DecodeString(604634802),
			ResourceStrings.DecodeString(604634759),
			ResourceStrings.DecodeString(604634840),
			ResourceStrings.DecodeString(604634669),
			ResourceStrings.DecodeString(604634630),
			ResourceStrings.DecodeString(604634715),
			ResourceStrings.DecodeString(604635052),
			ResourceStrings.DecodeString(604635009),
			ResourceStrings.DecodeString(604635098),
			ResourceStrings.DecodeString(604634927),
			ResourceStrings.DecodeString(604634880),
			ResourceStrings.DecodeString(604634964),
			ResourceStrings.DecodeString(604627112),
			ResourceStrings.DecodeString(604627196),
			ResourceStrings.DecodeString(604627152),
			ResourceStrings.DecodeString(604626980),
			ResourceStrings.DecodeString(604627064),
			ResourceStrings.DecodeString(604627020),
			ResourceStrings.DecodeString(604627360),
			ResourceStrings.DecodeString(604627444),
			ResourceStrings.DecodeString(604627400),
			ResourceStrings.DecodeString(604627228),
			ResourceStrings.DecodeString(604627312),
			ResourceStrings.DecodeString(604627268),
			ResourceStrings.DecodeString(604627608),
			ResourceStrings.DecodeString(604627692),
			ResourceStrings.DecodeString(604627648),
			ResourceStrings.DecodeString(604627476),
			ResourceStrings.DecodeString(604627560),
			ResourceStrings.DecodeString(604627900),
			ResourceStrings.DecodeString(604627856),
			ResourceStrings.DecodeString(604627940),
			ResourceStrings.DecodeString(604627768),
			ResourceStrings.DecodeString(604627724),
			ResourceStrings.DecodeString(604627808),
			ResourceStrings.DecodeString(604628148),
			ResourceStrings.DecodeString(604628104),
			ResourceStrings.DecodeString(604628188),
			ResourceStrings.DecodeString(604628016),
			ResourceStrings.DecodeString(604627972),
			ResourceStrings.DecodeString(604628056),
			ResourceStrings.DecodeString(604628396),
			ResourceStrings.DecodeString(604628352),
			ResourceStrings.DecodeString(604628436),
			ResourceStrings.DecodeString(604628264),
			ResourceStrings.DecodeString(604628348),
			ResourceStrings.DecodeString(604628304),
			ResourceStrings.DecodeString(604628644),
			ResourceStrings.DecodeString(604628728),
			ResourceStrings.DecodeString(604628684),
			ResourceStrings.DecodeString(604628512),
			ResourceStrings.DecodeString(604628596),
			ResourceStrings.DecodeString(604628552),
			ResourceStrings.DecodeString(604628892),
			ResourceStrings.DecodeString(604628976),
			ResourceStrings.DecodeString(604628932),
			ResourceStrings.DecodeString(604628760),
			ResourceStrings.DecodeString(604628844),
			ResourceStrings.DecodeString(604628800),
			ResourceStrings.DecodeString(604629140),
			ResourceStrings.DecodeString(604629224),
			ResourceStrings.DecodeString(604629052),
			ResourceStrings.DecodeString(604629008),
			ResourceStrings.DecodeString(604629092),
			ResourceStrings.DecodeString(604629432),
			ResourceStrings.DecodeString(604629388),
			ResourceStrings.DecodeString(604629472),
			ResourceStrings.DecodeString(604629300),
			ResourceStrings.DecodeString(604629256),
			ResourceStrings.DecodeString(604629340),
			ResourceStrings.DecodeString(604629680),
			ResourceStrings.DecodeString(604629636),
			ResourceStrings.DecodeString(604629720),
			ResourceStrings.DecodeString(604629548),
			ResourceStrings.DecodeString(604629504),
			ResourceStrings.DecodeString(604629588),
			ResourceStrings.DecodeString(604629928),
			ResourceStrings.DecodeString(604630012),
			ResourceStrings.DecodeString(604629968),
			ResourceStrings.DecodeString(604629796),
			ResourceStrings.DecodeString(604629880),
			ResourceStrings.DecodeString(604629836),
			ResourceStrings.DecodeString(604630176),
			ResourceStrings.DecodeString(604630260),
			ResourceStrings.DecodeString(604630216),
			ResourceStrings.DecodeString(604630044),
			ResourceStrings.DecodeString(604630128),
			ResourceStrings.DecodeString(604630084),
			ResourceStrings.DecodeString(604630424),
			ResourceStrings.DecodeString(604630508),
			ResourceStrings.DecodeString(604630464),
			ResourceStrings.DecodeString(604630292),
			ResourceStrings.DecodeString(604630376),
			ResourceStrings.DecodeString(604630716),
			ResourceStrings.DecodeString(604630672),
			ResourceStrings.DecodeString(604630756),
			ResourceStrings.DecodeString(604630584),
			ResourceStrings.DecodeString(604630540),
			ResourceStrings.DecodeString(604630624),
			ResourceStrings.DecodeString(604630964),
			ResourceStrings.DecodeString(604630920),
			ResourceStrings.DecodeString(604631004),
			ResourceStrings.DecodeString(604630832),
			ResourceStrings.DecodeString(604630788),
			ResourceStrings.DecodeString(604630872),
			ResourceStrings.DecodeString(604606636),
			ResourceStrings.DecodeString(604606592),
			ResourceStrings.DecodeString(604606676),
			ResourceStrings.DecodeString(604606504),
			ResourceStrings.DecodeString(604606588),
			ResourceStrings.DecodeString(604606544),
			ResourceStrings.DecodeString(604606884),
			ResourceStrings.DecodeString(604606968),
			ResourceStrings.DecodeString(604606924),
			ResourceStrings.DecodeString(604606752),
			ResourceStrings.DecodeString(604606836),
			ResourceStrings.DecodeString(604606792),
			ResourceStrings.DecodeString(604607132),
			ResourceStrings.DecodeString(604607216),
			ResourceStrings.DecodeString(604607172),
			ResourceStrings.DecodeString(604607000),
			ResourceStrings.DecodeString(604607084),
			ResourceStrings.DecodeString(604607040),
			ResourceStrings.DecodeString(604607380),
			ResourceStrings.DecodeString(604607464),
			ResourceStrings.DecodeString(604607292),
			ResourceStrings.DecodeString(604607249),
			ResourceStrings.DecodeString(604607338),
			ResourceStrings.DecodeString(604607679),
			ResourceStrings.DecodeString(604607632),
			ResourceStrings.DecodeString(604607717),
			ResourceStrings.DecodeString(604607550),
			ResourceStrings.DecodeString(604607507),
			ResourceStrings.DecodeString(604607588),
			ResourceStrings.DecodeString(604607929),
			ResourceStrings.DecodeString(604607885),
			ResourceStrings.DecodeString(604607969),
			ResourceStrings.DecodeString(604607797),
			ResourceStrings.DecodeString(604607753),
			ResourceStrings.DecodeString(604607837),
			ResourceStrings.DecodeString(604608177),
			ResourceStrings.DecodeString(604608133),
			ResourceStrings.DecodeString(604608217),
			ResourceStrings.DecodeString(604608045),
			ResourceStrings.DecodeString(604608001),
			ResourceStrings.DecodeString(604608085),
			ResourceStrings.DecodeString(604608425),
			ResourceStrings.DecodeString(604608509),
			ResourceStrings.DecodeString(604608465),
			ResourceStrings.DecodeString(604608293),
			ResourceStrings.DecodeString(604608377),
			ResourceStrings.DecodeString(604608333),
			ResourceStrings.DecodeString(604608673),
			ResourceStrings.DecodeString(604608757),
			ResourceStrings.DecodeString(604608713),
			ResourceStrings.DecodeString(604608541),
			ResourceStrings.DecodeString(604608625),
			ResourceStrings.DecodeString(604608581),
			ResourceStrings.DecodeString(604608921),
			ResourceStrings.DecodeString(604609005),
			ResourceStrings.DecodeString(604608966),
			ResourceStrings.DecodeString(604608795),
			ResourceStrings.DecodeString(604608876),
			ResourceStrings.DecodeString(604608833),
			ResourceStrings.DecodeString(604609178),
			ResourceStrings.DecodeString(604609263),
			ResourceStrings.DecodeString(604609216),
			ResourceStrings.DecodeString(604609045),
			ResourceStrings.DecodeString(604609134),
			ResourceStrings.DecodeString(604609090),
			ResourceStrings.DecodeString(604609430),
			ResourceStrings.DecodeString(604609514),
			ResourceStrings.DecodeString(604609342),
			ResourceStrings.DecodeString(604609298),
			ResourceStrings.DecodeString(604609382),
			ResourceStrings.DecodeString(604609722),
			ResourceStrings.DecodeString(604609678),
			ResourceStrings.DecodeString(604609762),
			ResourceStrings.DecodeString(604609590),
			ResourceStrings.DecodeString(604609546),
			ResourceStrings.DecodeString(604609630),
			ResourceStrings.DecodeString(604609970),
			ResourceStrings.DecodeString(604609926),
			ResourceStrings.DecodeString(604610010),
			ResourceStrings.DecodeString(604609838),
			ResourceStrings.DecodeString(604609794),
			ResourceStrings.DecodeString(604609878),
			ResourceStrings.DecodeString(604610218),
			ResourceStrings.DecodeString(604610302),
			ResourceStrings.DecodeString(604610258),
			ResourceStrings.DecodeString(604610086),
			ResourceStrings.DecodeString(604610170),
			ResourceStrings.DecodeString(604610126),
			ResourceStrings.DecodeString(604610466),
			ResourceStrings.DecodeString(604610550),
			ResourceStrings.DecodeString(604610506),
			ResourceStrings.DecodeString(604610334),
			ResourceStrings.DecodeString(604610418),
			ResourceStrings.DecodeString(604610374),
			ResourceStrings.DecodeString(604602522),
			ResourceStrings.DecodeString(604602607),
			ResourceStrings.DecodeString(604602560),
			ResourceStrings.DecodeString(604602389),
			ResourceStrings.DecodeString(604602478),
			ResourceStrings.DecodeString(604602435),
			ResourceStrings.DecodeString(604602772),
			ResourceStrings.DecodeString(604602857),
			ResourceStrings.DecodeString(604602818),
			ResourceStrings.DecodeString(604602646),
			ResourceStrings.DecodeString(604602730),
			ResourceStrings.DecodeString(604603070),
			ResourceStrings.DecodeString(604603026),
			ResourceStrings.DecodeString(604603110),
			ResourceStrings.DecodeString(604602938),
			ResourceStrings.DecodeString(604602894),
			ResourceStrings.DecodeString(604602978),
			ResourceStrings.DecodeString(604603318),
			ResourceStrings.DecodeString(604603274),
			ResourceStrings.DecodeString(604603358),
			ResourceStrings.DecodeString(604603186),
			ResourceStrings.DecodeString(604603142),
			ResourceStrings.DecodeString(604603226),
			ResourceStrings.DecodeString(604603566),
			ResourceStrings.DecodeString(604603522),
			ResourceStrings.DecodeString(604603606),
			ResourceStrings.DecodeString(604603434),
			ResourceStrings.DecodeString(604603518),
			ResourceStrings.DecodeString(604603474),
			ResourceStrings.DecodeString(604603815),
			ResourceStrings.DecodeString(604603896),
			ResourceStrings.DecodeString(604603853),
			ResourceStrings.DecodeString(604603686),
			ResourceStrings.DecodeString(604603771),
			ResourceStrings.DecodeString(604603724),
			ResourceStrings.DecodeString(604604065),
			ResourceStrings.DecodeString(604604154),
			ResourceStrings.DecodeString(604604111),
			ResourceStrings.DecodeString(604603936),
			ResourceStrings.DecodeString(604604021),
			ResourceStrings.DecodeString(604603977),
			ResourceStrings.DecodeString(604604317),
			ResourceStrings.DecodeString(604604401),
			ResourceStrings.DecodeString(604604357),
			ResourceStrings.DecodeString(604604185),
			ResourceStrings.DecodeString(604604269),
			ResourceStrings.DecodeString(604604225),
			ResourceStrings.DecodeString(604604565),
			ResourceStrings.DecodeString(604604649),
			ResourceStrings.DecodeString(604604477),
			ResourceStrings.DecodeString(604604433),
			ResourceStrings.DecodeString(604604517),
			ResourceStrings.DecodeString(604604857),
			ResourceStrings.DecodeString(604604813),
			ResourceStrings.DecodeString(604604897),
			ResourceStrings.DecodeString(604604725),
			ResourceStrings.DecodeString(604604681),
			ResourceStrings.DecodeString(604604765),
			ResourceStrings.DecodeString(604605105),
			ResourceStrings.DecodeString(604605061),
			ResourceStrings.DecodeString(604605145),
			ResourceStrings.DecodeString(604604973),
			ResourceStrings.DecodeString(604604929),
			ResourceStrings.DecodeString(604605013),
			ResourceStrings.DecodeString(604605353),
			ResourceStrings.DecodeString(604605314),
			ResourceStrings.DecodeString(604605399),
			ResourceStrings.DecodeString(604605224),
			ResourceStrings.DecodeString(604605309),
			ResourceStrings.DecodeString(604605270),
			ResourceStrings.DecodeString(604605611),
			ResourceStrings.DecodeString(604605692),
			ResourceStrings.DecodeString(604605649),
			ResourceStrings.DecodeString(604605482),
			ResourceStrings.DecodeString(604605567),
			ResourceStrings.DecodeString(604605520),
			ResourceStrings.DecodeString(604605861),
			ResourceStrings.DecodeString(604605950),
			ResourceStrings.DecodeString(604605907),
			ResourceStrings.DecodeString(604605732),
			ResourceStrings.DecodeString(604605817),
			ResourceStrings.DecodeString(604605778),
			ResourceStrings.DecodeString(604606118),
			ResourceStrings.DecodeString(604606202),
			ResourceStrings.DecodeString(604606158),
			ResourceStrings.DecodeString(604605986),
			ResourceStrings.DecodeString(604606070),
			ResourceStrings.DecodeString(604606026),
			ResourceStrings.DecodeString(604606366),
			ResourceStrings.DecodeString(604606450),
			ResourceStrings.DecodeString(604606406),
			ResourceStrings.DecodeString(604606234),
			ResourceStrings.DecodeString(604606318),
			ResourceStrings.DecodeString(604606274),
			ResourceStrings.DecodeString(604614806),
			ResourceStrings.DecodeString(604614890),
			ResourceStrings.DecodeString(604614718),
			ResourceStrings.DecodeString(604614674),
			ResourceStrings.DecodeString(604614758),
			ResourceStrings.DecodeString(604615098),
			ResourceStrings.DecodeString(604615054),
			ResourceStrings.DecodeString(604615138),
			ResourceStrings.DecodeString(604614966),
			ResourceStrings.DecodeString(604614922),
			ResourceStrings.DecodeString(604615006),
			ResourceStrings.DecodeString(604615346),
			ResourceStrings.DecodeString(604615302),
			ResourceStrings.DecodeString(604615386),
			ResourceStrings.DecodeString(604615214),
			ResourceStrings.DecodeString(604615170),
			ResourceStrings.DecodeString(604615254),
			ResourceStrings.DecodeString(604615594),
			ResourceStrings.DecodeString(604615678),
			ResourceStrings.DecodeString(604615634),
			ResourceStrings.DecodeString(604615462),
			ResourceStrings.DecodeString(604615546),
			ResourceStrings.DecodeString(604615502),
			ResourceStrings.DecodeString(604615843),
			ResourceStrings.DecodeString(604615924),
			ResourceStrings.DecodeString(604615881),
			ResourceStrings.DecodeString(604615714),
			ResourceStrings.DecodeString(604615799),
			ResourceStrings.DecodeString(604615752),
			ResourceStrings.DecodeString(604616093),
			ResourceStrings.DecodeString(604616177),
			ResourceStrings.DecodeString(604616133),
			ResourceStrings.DecodeString(604615961),
			ResourceStrings.DecodeString(604616045),
			ResourceStrings.DecodeString(604616001),
			ResourceStrings.DecodeString(604616341),
			ResourceStrings.DecodeString(604616425),
			ResourceStrings.DecodeString(604616253),
			ResourceStrings.DecodeString(604616209),
			ResourceStrings.DecodeString(604616293),
			ResourceStrings.DecodeString(604616633),
			ResourceStrings.DecodeString(604616589),
			ResourceStrings.DecodeString(604616673),
			ResourceStrings.DecodeString(604616501),
			ResourceStrings.DecodeString(604616457),
			ResourceStrings.DecodeString(604616541),
			ResourceStrings.DecodeString(604616881),
			ResourceStrings.DecodeString(604616837),
			ResourceStrings.DecodeString(604616921),
			ResourceStrings.DecodeString(604616749),
			ResourceStrings.DecodeString(604616705),
			ResourceStrings.DecodeString(604616789),
			ResourceStrings.DecodeString(604617129),
			ResourceStrings.DecodeString(604617213),
			ResourceStrings.DecodeString(604617169),
			ResourceStrings.DecodeString(604616997),
			ResourceStrings.DecodeString(604617081),
			ResourceStrings.DecodeString(604617037),
			ResourceStrings.DecodeString(604617377),
			ResourceStrings.DecodeString(604617461),
			ResourceStrings.DecodeString(604617417),
			ResourceStrings.DecodeString(604617245),
			ResourceStrings.DecodeString(604617329),
			ResourceStrings.DecodeString(604617290),
			ResourceStrings.DecodeString(604617631),
			ResourceStrings.DecodeString(604617712),
			ResourceStrings.DecodeString(604617669),
			ResourceStrings.DecodeString(604617502),
			ResourceStrings.DecodeString(604617587),
			ResourceStrings.DecodeString(604617540),
			ResourceStrings.DecodeString(604617881),
			ResourceStrings.DecodeString(604617970),
			ResourceStrings.DecodeString(604617926),
			ResourceStrings.DecodeString(604617754),
			ResourceStrings.DecodeString(604617838),
			ResourceStrings.DecodeString(604617794),
			ResourceStrings.DecodeString(604618134),
			ResourceStrings.DecodeString(604618218),
			ResourceStrings.DecodeString(604618046),
			ResourceStrings.DecodeString(604618002),
			ResourceStrings.DecodeString(604618086),
			ResourceStrings.DecodeString(604618426),
			ResourceStrings.DecodeString(604618382),
			ResourceStrings.DecodeString(604618466),
			ResourceStrings.DecodeString(604618294),
			ResourceStrings.DecodeString(604618250),
			ResourceStrings.DecodeString(604618334),
			ResourceStrings.DecodeString(604618674),
			ResourceStrings.DecodeString(604618630),
			ResourceStrings.DecodeString(604618714),
			ResourceStrings.DecodeString(604618542),
			ResourceStrings.DecodeString(604618498),
			ResourceStrings.DecodeString(604618582),
			ResourceStrings.DecodeString(604610730),
			ResourceStrings.DecodeString(604610814),
			ResourceStrings.DecodeString(604610771),
			ResourceStrings.DecodeString(604610596),
			ResourceStrings.DecodeString(604610681),
			ResourceStrings.DecodeString(604610642),
			ResourceStrings.DecodeString(604610983),
			ResourceStrings.DecodeString(604611064),
			ResourceStrings.DecodeString(604611021),
			ResourceStrings.DecodeString(604610849),
			ResourceStrings.DecodeString(604610933),
			ResourceStrings.DecodeString(604610889),
			ResourceStrings.DecodeString(604611229),
			ResourceStrings.DecodeString(604611313),
			ResourceStrings.DecodeString(604611269),
			ResourceStrings.DecodeString(604611097),
			ResourceStrings.DecodeString(604611181),
			ResourceStrings.DecodeString(604611137),
			ResourceStrings.DecodeString(604611477),
			ResourceStrings.DecodeString(604611561),
			ResourceStrings.DecodeString(604611389),
			ResourceStrings.DecodeString(604611345),
			ResourceStrings.DecodeString(604611429),
			ResourceStrings.DecodeString(604611769),
			ResourceStrings.DecodeString(604611725),
			ResourceStrings.DecodeString(604611814),
			ResourceStrings.DecodeString(604611643),
			ResourceStrings.DecodeString(604611596),
			ResourceStrings.DecodeString(604611681),
			ResourceStrings.DecodeString(604612026),
			ResourceStrings.DecodeString(604611983),
			ResourceStrings.DecodeString(604612064),
			ResourceStrings.DecodeString(604611892),
			ResourceStrings.DecodeString(604611848),
			ResourceStrings.DecodeString(604611932),
			ResourceStrings.DecodeString(604612272),
			ResourceStrings.DecodeString(604612228),
			ResourceStrings.DecodeString(604612312),
			ResourceStrings.DecodeString(604612140),
			ResourceStrings.DecodeString(604612096),
			ResourceStrings.DecodeString(604612180),
			ResourceStrings.DecodeString(604612520),
			ResourceStrings.DecodeString(604612604),
			ResourceStrings.DecodeString(604612560),
			ResourceStrings.DecodeString(604612388),
			ResourceStrings.DecodeString(604612472),
			ResourceStrings.DecodeString(604612428),
			ResourceStrings.DecodeString(604612768),
			ResourceStrings.DecodeString(604612852),
			ResourceStrings.DecodeString(604612808),
			ResourceStrings.DecodeString(604612636),
			ResourceStrings.DecodeString(604612720),
			ResourceStrings.DecodeString(604612676),
			ResourceStrings.DecodeString(604613016),
			ResourceStrings.DecodeString(604613100),
			ResourceStrings.DecodeString(604613056),
			ResourceStrings.DecodeString(604612884),
			ResourceStrings.DecodeString(604612968),
			ResourceStrings.DecodeString(604613308),
			ResourceStrings.DecodeString(604613264),
			ResourceStrings.DecodeString(604613349),
			ResourceStrings.DecodeString(604613182),
			ResourceStrings.DecodeString(604613139),
			ResourceStrings.DecodeString(604613220),
			ResourceStrings.DecodeString(604613561),
			ResourceStrings.DecodeString(604613522),
			ResourceStrings.DecodeString(604613607),
			ResourceStrings.DecodeString(604613432),
			ResourceStrings.DecodeString(604613389),
			ResourceStrings.DecodeString(604613473),
			ResourceStrings.DecodeString(604613813),
			ResourceStrings.DecodeString(604613769),
			ResourceStrings.DecodeString(604613853),
			ResourceStrings.DecodeString(604613681),
			ResourceStrings.DecodeString(604613637),
			ResourceStrings.DecodeString(604613721),
			ResourceStrings.DecodeString(604614061),
			ResourceStrings.DecodeString(604614017),
			ResourceStrings.DecodeString(604614101),
			ResourceStrings.DecodeString(604613929),
			ResourceStrings.DecodeString(604614013),
			ResourceStrings.DecodeString(604613969),
			ResourceStrings.DecodeString(604614309),
			ResourceStrings.DecodeString(604614393),
			ResourceStrings.DecodeString(604614349),
			ResourceStrings.DecodeString(604614177),
			ResourceStrings.DecodeString(604614261),
			ResourceStrings.DecodeString(604614217),
			ResourceStrings.DecodeString(604614557),
			ResourceStrings.DecodeString(604614641),
			ResourceStrings.DecodeString(604614597),
			ResourceStrings.DecodeString(604614425),
			ResourceStrings.DecodeString(604614509),
			ResourceStrings.DecodeString(604614465),
			ResourceStrings.DecodeString(604590229),
			ResourceStrings.DecodeString(604590313),
			ResourceStrings.DecodeString(604590141),
			ResourceStrings.DecodeString(604590097),
			ResourceStrings.DecodeString(604590181),
			ResourceStrings.DecodeString(604590521),
			ResourceStrings.DecodeString(604590477),
			ResourceStrings.DecodeString(604590561),
			ResourceStrings.DecodeString(604590389),
			ResourceStrings.DecodeString(604590345),
			ResourceStrings.DecodeString(604590429),
			ResourceStrings.DecodeString(604590769),
			ResourceStrings.DecodeString(604590725),
			ResourceStrings.DecodeString(604590809),
			ResourceStrings.DecodeString(604590637),
			ResourceStrings.DecodeString(604590593),
			ResourceStrings.DecodeString(604590677),
			ResourceStrings.DecodeString(604591017),
			ResourceStrings.DecodeString(604591101),
			ResourceStrings.DecodeString(604591057),
			ResourceStrings.DecodeString(604590890),
			ResourceStrings.DecodeString(604590975),
			ResourceStrings.DecodeString(604590928),
			ResourceStrings.DecodeString(604591269),
			ResourceStrings.DecodeString(604591358),
			ResourceStrings.DecodeString(604591315),
			ResourceStrings.DecodeString(604591140),
			ResourceStrings.DecodeString(604591225),
			ResourceStrings.DecodeString(604591186),
			ResourceStrings.DecodeString(604591527),
			ResourceStrings.DecodeString(604591608),
			ResourceStrings.DecodeString(604591565),
			ResourceStrings.DecodeString(604591398),
			ResourceStrings.DecodeString(604591483),
			ResourceStrings.DecodeString(604591436),
			ResourceStrings.DecodeString(604591777),
			ResourceStrings.DecodeString(604591866),
			ResourceStrings.DecodeString(604591823),
			ResourceStrings.DecodeString(604591648),
			ResourceStrings.DecodeString(604591733),
			ResourceStrings.DecodeString(604591694),
			ResourceStrings.DecodeString(604592035),
			ResourceStrings.DecodeString(604592116),
			ResourceStrings.DecodeString(604592073),
			ResourceStrings.DecodeString(604591906),
			ResourceStrings.DecodeString(604591991),
			ResourceStrings.DecodeString(604591944),
			ResourceStrings.DecodeString(604592285),
			ResourceStrings.DecodeString(604592374),
			ResourceStrings.DecodeString(604592331),
			ResourceStrings.DecodeString(604592156),
			ResourceStrings.DecodeString(604592242),
			ResourceStrings.DecodeString(604592192),
			ResourceStrings.DecodeString(604592534),
			ResourceStrings.DecodeString(604592612),
			ResourceStrings.DecodeString(604592442),
			ResourceStrings.DecodeString(604592392),
			ResourceStrings.DecodeString(604592478),
			ResourceStrings.DecodeString(604592812),
			ResourceStrings.DecodeString(604592770),
			ResourceStrings.DecodeString(604592848),
			ResourceStrings.DecodeString(604592678),
			ResourceStrings.DecodeString(604592756),
			ResourceStrings.DecodeString(604592714),
			ResourceStrings.DecodeString(604593048),
			ResourceStrings.DecodeString(604593134),
			ResourceStrings.DecodeString(604592956),
			ResourceStrings.DecodeString(604592914),
			ResourceStrings.DecodeString(604592992),
			ResourceStrings.DecodeString(604593334),
			ResourceStrings.DecodeString(604593284),
			ResourceStrings.DecodeString(604593370),
			ResourceStrings.DecodeString(604593192),
			ResourceStrings.DecodeString(604593278)
		});
		// The flat list holds only the single-sound slots, 140 of them, in load order. UI sounds
		// take indices 0 to 39, menu 40 to 46, player 47 to 73, effect 74 to 92, ambient 93 to
		// 119, voice 120 to 137, and music 138 and 139. For example, SingleSounds[47] is PlayerSound1
		// and SingleSounds[120] is gas. The seven sound sets and ScriptSounds are left out. The
		// array takes each field's value as it stands when it is built, so it must stay after
		// every load; a slot assigned later would not show up here. Adding a single sound means
		// adding it both as a load above and in this list. Inserting it anywhere but the end
		// shifts every index after it.
		this.SingleSounds = new Sound[]
		{
			this.Groups.UiSounds.UiSound1,
			this.Groups.UiSounds.UiSound2,
			this.Groups.UiSounds.UiSound3,
			this.Groups.UiSounds.UiSound4,
			this.Groups.UiSounds.UiSound5,
			this.Groups.UiSounds.UiSound6,
			this.Groups.UiSounds.UiSound7,
			this.Groups.UiSounds.UiSound8,
			this.Groups.UiSounds.UiSound9,
			this.Groups.UiSounds.UiSound10,
			this.Groups.UiSounds.UiSound11,
			this.Groups.UiSounds.UiSound12,
			this.Groups.UiSounds.UiSound13,
			this.Groups.UiSounds.UiSound14,
			this.Groups.UiSounds.UiSound15,
			this.Groups.UiSounds.UiSound16,
			this.Groups.UiSounds.UiSound17,
			this.Groups.UiSounds.UiSound18,
			this.Groups.UiSounds.UiSound19,
			this.Groups.UiSounds.UiSound20,
			this.Groups.UiSounds.UiSound21,
			this.Groups.UiSounds.UiSound22,
			this.Groups.UiSounds.UiSound23,
			this.Groups.UiSounds.UiSound24,
			this.Groups.UiSounds.UiSound25,
			this.Groups.UiSounds.UiSound26,
			this.Groups.UiSounds.UiSound27,
			this.Groups.UiSounds.UiSound28,
			this.Groups.UiSounds.UiSound29,
			this.Groups.UiSounds.UiSound30,
			this.Groups.UiSounds.UiSound31,
			this.Groups.UiSounds.UiSound32,
			this.Groups.UiSounds.UiSound33,
			this.Groups.UiSounds.UiSound34,
			this.Groups.UiSounds.UiSound35,
			this.Groups.UiSounds.UiSound36,
			this.Groups.UiSounds.UiSound37,
			this.Groups.UiSounds.UiSound38,
			this.Groups.UiSounds.UiSound39,
			this.Groups.UiSounds.UiSound40,
			this.Groups.fvh.fvl,
			this.Groups.fvh.MenuSound2,
			this.Groups.fvh.MenuSound3,
			this.Groups.fvh.MenuSound4,
			this.Groups.fvh.MenuSound5,
			this.Groups.fvh.MenuSound6,
			this.Groups.fvh.MenuSound7,
			this.Groups.PlayerSounds.PlayerSound1,
			this.Groups.PlayerSounds.PlayerSound2,
			this.Groups.PlayerSounds.PlayerSound3,
			this.Groups.PlayerSounds.PlayerSound4,
			this.Groups.PlayerSounds.PlayerSound5,
			this.Groups.PlayerSounds.PlayerSound6,
			this.Groups.PlayerSounds.PlayerSound7,
			this.Groups.PlayerSounds.PlayerSound8,
			this.Groups.PlayerSounds.PlayerSound9,
			this.Groups.PlayerSounds.PlayerSound10,
			this.Groups.PlayerSounds.PlayerSound11,
			this.Groups.PlayerSounds.PlayerSound12,
			this.Groups.PlayerSounds.PlayerSound13,
			this.Groups.PlayerSounds.PlayerSound14,
			this.Groups.PlayerSounds.PlayerSound15,
			this.Groups.PlayerSounds.PlayerSound16,
			this.Groups.PlayerSounds.PlayerSound17,
			this.Groups.PlayerSounds.PlayerSound18,
			this.Groups.PlayerSounds.PlayerSound19,
			this.Groups.PlayerSounds.PlayerSound20,
			this.Groups.PlayerSounds.PlayerSound21,
			this.Groups.PlayerSounds.PlayerSound22,
			this.Groups.PlayerSounds.PlayerSound23,
			this.Groups.PlayerSounds.PlayerSound24,
			this.Groups.PlayerSounds.PlayerSound25,
			this.Groups.PlayerSounds.PlayerSound26,
			this.Groups.PlayerSounds.PlayerSound27,
			this.Groups.EffectSounds.EffectSound1,
			this.Groups.EffectSounds.EffectSound2,
			this.Groups.EffectSounds.EffectSound3,
			this.Groups.EffectSounds.EffectSound4,
			this.Groups.EffectSounds.EffectSound5,
			this.Groups.EffectSounds.EffectSound6,
			this.Groups.EffectSounds.EffectSound7,
			this.Groups.EffectSounds.EffectSound8,
			this.Groups.EffectSounds.EffectSound9,
			this.Groups.EffectSounds.EffectSound10,
			this.Groups.EffectSounds.EffectSound11,
			this.Groups.EffectSounds.EffectSound12,
			this.Groups.EffectSounds.EffectSound13,
			this.Groups.EffectSounds.EffectSound14,
			this.Groups.EffectSounds.EffectSound15,
			this.Groups.EffectSounds.EffectSound16,
			this.Groups.EffectSounds.EffectSound17,
			this.Groups.EffectSounds.EffectSound18,
			this.Groups.EffectSounds.EffectSound19,
			this.Groups.InterfaceSounds.AbilitySelectSound,
			this.Groups.InterfaceSounds.CloseSound,
			this.Groups.InterfaceSounds.AmbientSound3,
			this.Groups.InterfaceSounds.AmbientSound4,
			this.Groups.InterfaceSounds.AmbientSound5,
			this.Groups.InterfaceSounds.AmbientSound6,
			this.Groups.InterfaceSounds.DealSound,
			this.Groups.InterfaceSounds.AmbientSound8,
			this.Groups.InterfaceSounds.fzp,
			this.Groups.InterfaceSounds.EndTurnSound,
			this.Groups.InterfaceSounds.ConfirmSound,
			this.Groups.InterfaceSounds.HoverSound,
			this.Groups.InterfaceSounds.AmbientSound13,
			this.Groups.InterfaceSounds.AmbientSound14,
			this.Groups.InterfaceSounds.AmbientSound15,
			this.Groups.InterfaceSounds.AmbientSound16,
			this.Groups.InterfaceSounds.AmbientSound17,
			this.Groups.InterfaceSounds.ScoreTickSound,
			this.Groups.InterfaceSounds.AmbientSound19,
			this.Groups.InterfaceSounds.AmbientSound20,
			this.Groups.InterfaceSounds.ClickSound,
			this.Groups.InterfaceSounds.CardPlaySound,
			this.Groups.InterfaceSounds.AmbientSound23,
			this.Groups.InterfaceSounds.AmbientSound24,
			this.Groups.InterfaceSounds.AmbientSound25,
			this.Groups.InterfaceSounds.SolitaireWinSound,
			this.Groups.InterfaceSounds.AmbientSound27,
			this.MusicTracks.gas,
			this.MusicTracks.VoiceSound2,
			this.MusicTracks.VoiceSound3,
			this.MusicTracks.VoiceSound4,
			this.MusicTracks.VoiceSound5,
			this.MusicTracks.MissionCompleteSting,
			this.MusicTracks.VoiceSound7,
			this.MusicTracks.VoiceSound8,
			this.MusicTracks.MapTrack,
			this.MusicTracks.VoiceSound10,
			this.MusicTracks.VoiceSound11,
			this.MusicTracks.VoiceSound12,
			this.MusicTracks.VoiceSound13,
			this.MusicTracks.VoiceSound14,
			this.MusicTracks.VoiceSound15,
			this.MusicTracks.VoiceSound16,
			this.MusicTracks.VoiceSound17,
			this.MusicTracks.VoiceSound18,
			this.fvc.MusicSound1,
			this.fvc.MusicSound2
		};
		// The names the screens use. Which slot each name stands for is read from where and how the
		// screens play it. Unit, turn and alert sounds take the forty UI slots, menu and puzzle sounds
		// the player slots, and hits and explosions the free effect slots.
		this.Sounds.Movement.InfantryEmbark = this.Groups.UiSounds.UiSound1;
		// Each name takes the slot's value as it stands at this moment; the two fields are not
		// linked. A slot reassigned afterwards, for example by a later LoadSounds call, reaches
		// the name only when this copy runs again.
		this.Sounds.Movement.InfantryDisembark = this.Groups.UiSounds.UiSound2;
		this.Sounds.Movement.InfantryMarch = this.Groups.UiSounds.UiSound3;
		this.Sounds.Movement.WheeledLight = this.Groups.UiSounds.UiSound4;
		this.Sounds.Movement.WheeledHeavy = this.Groups.UiSounds.UiSound5;
		this.Sounds.Movement.Wheeled = this.Groups.UiSounds.UiSound6;
		this.Sounds.Movement.TrackedSlowHeavy = this.Groups.UiSounds.UiSound7;
		this.Sounds.Movement.TrackedSlow = this.Groups.UiSounds.UiSound8;
		this.Sounds.Movement.TrackedFastHeavy = this.Groups.UiSounds.UiSound9;
		this.Sounds.Movement.TrackedFast = this.Groups.UiSounds.UiSound10;
		this.Sounds.Movement.HelicopterWheel = this.Groups.UiSounds.UiSound11;
		this.Sounds.Movement.HelicopterJet = this.Groups.UiSounds.UiSound12;
		this.Sounds.Movement.HelicopterTransport = this.Groups.UiSounds.UiSound13;
		this.Sounds.Movement.HelicopterLight = this.Groups.UiSounds.UiSound14;
		this.Sounds.Movement.Swarm = this.Groups.UiSounds.UiSound15;
		this.Sounds.Movement.Queen = this.Groups.UiSounds.UiSound16;
		// UiSound17 to UiSound25 go to Sounds.Units in order. UnitNames has exactly these nine
		// fields, so HeavyLanding is SingleSounds[16] and Reload is SingleSounds[24].
		this.Sounds.Units.HeavyLanding = this.Groups.UiSounds.UiSound17;
		this.Sounds.Units.HeavyTakeOff = this.Groups.UiSounds.UiSound18;
		this.Sounds.Units.LightLanding = this.Groups.UiSounds.UiSound19;
		this.Sounds.Units.LightTakeOff = this.Groups.UiSounds.UiSound20;
		this.Sounds.Units.AirstrikeIncoming = this.Groups.UiSounds.UiSound21;
		this.Sounds.Units.ParachuteLanding = this.Groups.UiSounds.UiSound22;
		this.Sounds.Units.ArtilleryLaunch = this.Groups.UiSounds.UiSound23;
		this.Sounds.Units.VehiclePrepare = this.Groups.UiSounds.UiSound24;
		this.Sounds.Units.Reload = this.Groups.UiSounds.UiSound25;
		// UiSound26 to UiSound31 fill the six EventNames fields in declaration order. For example,
		// AirstrikeTargeting is UiSound30, which is SingleSounds[29].
		this.Sounds.Events.InfantryPrepare = this.Groups.UiSounds.UiSound26;
		this.Sounds.Events.SwarmConsume = this.Groups.UiSounds.UiSound27;
		this.Sounds.Events.QueenEatInfantry = this.Groups.UiSounds.UiSound28;
		this.Sounds.Events.QueenEatVehicle = this.Groups.UiSounds.UiSound29;
		this.Sounds.Events.AirstrikeTargeting = this.Groups.UiSounds.UiSound30;
		this.Sounds.Events.AirstrikeRecalled = this.Groups.UiSounds.UiSound31;
		// UiSound32 to UiSound34 go to the three turn names, 35 and 36 to the two alerts, and 37
		// to 40 to the four fields of MissionSoundNames.InterfaceNames. That is a different class
		// from EffectNames.InterfaceNames, which is used further down.
		this.Sounds.Turns.ScriptedTurn = this.Groups.UiSounds.UiSound32;
		this.Sounds.Turns.PlayerTurn = this.Groups.UiSounds.UiSound33;
		this.Sounds.Turns.EnemyTurn = this.Groups.UiSounds.UiSound34;
		this.Sounds.Alerts.CaptureFriendly = this.Groups.UiSounds.UiSound35;
		this.Sounds.Alerts.CaptureEnemy = this.Groups.UiSounds.UiSound36;
		this.Sounds.Interface.Slide1Forward = this.Groups.UiSounds.UiSound37;
		this.Sounds.Interface.Slide1Reverse = this.Groups.UiSounds.UiSound38;
		this.Sounds.Interface.NuclearSiren = this.Groups.UiSounds.UiSound39;
		this.Sounds.Interface.FocusChange = this.Groups.UiSounds.UiSound40;
		// PlayerSound1 to PlayerSound8 fill Sfx.UI in order, so ChapterChange is SingleSounds[47]
		// and WindowPopupClose is SingleSounds[54].
		this.Sfx.UI.ChapterChange = this.Groups.PlayerSounds.PlayerSound1;
		this.Sfx.UI.NewChallengeOpened = this.Groups.PlayerSounds.PlayerSound2;
		this.Sfx.UI.ObtainBolt = this.Groups.PlayerSounds.PlayerSound3;
		this.Sfx.UI.WindowPopupOpen = this.Groups.PlayerSounds.PlayerSound4;
		this.Sfx.UI.MissionHover = this.Groups.PlayerSounds.PlayerSound5;
		this.Sfx.UI.Select = this.Groups.PlayerSounds.PlayerSound6;
		this.Sfx.UI.FireBoltCount = this.Groups.PlayerSounds.PlayerSound7;
		this.Sfx.UI.WindowPopupClose = this.Groups.PlayerSounds.PlayerSound8;
		// PlayerSound9 to PlayerSound17 fill Effects.Interface, the bank's capital-E field of type
		// EffectNames. Sounds.Effects, of type FieldEffectNames, is a different object and is
		// filled from EffectSound9 and EffectSound10 further down.
		this.Effects.Interface.Select = this.Groups.PlayerSounds.PlayerSound9;
		this.Effects.Interface.Back = this.Groups.PlayerSounds.PlayerSound10;
		this.Effects.Interface.HoverHex = this.Groups.PlayerSounds.PlayerSound11;
		this.Effects.Interface.CaptureLost = this.Groups.PlayerSounds.PlayerSound12;
		this.Effects.Interface.CaptureGained = this.Groups.PlayerSounds.PlayerSound13;
		this.Effects.Interface.RulerAlert = this.Groups.PlayerSounds.PlayerSound14;
		this.Effects.Interface.MenuOpen = this.Groups.PlayerSounds.PlayerSound15;
		this.Effects.Interface.LongMenuChange = this.Groups.PlayerSounds.PlayerSound16;
		this.Effects.Interface.LongMenuSelect = this.Groups.PlayerSounds.PlayerSound17;
		// PlayerSound18 to PlayerSound20 go to Effects.Menu, which has Click, Slide and Back
		// fields but no select field.
		this.Effects.Menu.Click = this.Groups.PlayerSounds.PlayerSound18;
		this.Effects.Menu.Slide = this.Groups.PlayerSounds.PlayerSound19;
		this.Effects.Menu.Back = this.Groups.PlayerSounds.PlayerSound20;
		// this.effects, in lower case, is a separate field from this.Effects, since C# names are
		// case sensitive. Its menu holder has a single select field, set here from PlayerSound21,
		// which is SingleSounds[67] (47 + 20).
		this.effects.menu.select = this.Groups.PlayerSounds.PlayerSound21;
		// The last six player slots, PlayerSound22 to PlayerSound27 at indices 68 to 73, fill
		// every field of Audio.SE in declaration order.
		this.Audio.SE.SE_OPENECIRCUIT = this.Groups.PlayerSounds.PlayerSound22;
		this.Audio.SE.SE_PRESSBUTTON = this.Groups.PlayerSounds.PlayerSound23;
		this.Audio.SE.SE_RADIOUSEUI = this.Groups.PlayerSounds.PlayerSound24;
		this.Audio.SE.SE_RADIOPART_RETURN = this.Groups.PlayerSounds.PlayerSound25;
		this.Audio.SE.SE_RADIOSOLVE = this.Groups.PlayerSounds.PlayerSound26;
		this.Audio.SE.SE_SETRADIOPART = this.Groups.PlayerSounds.PlayerSound27;
		// The Combat names take EffectSound1 to EffectSound4 and then EffectSound6 and
		// EffectSound7. CombatNames has six fields, so CloakBreak is EffectSound6, which is
		// SingleSounds[79], and MissileHit is SingleSounds[80].
		this.Sounds.Combat.Explosion = this.Groups.EffectSounds.EffectSound1;
		this.Sounds.Combat.HeavyArtillery = this.Groups.EffectSounds.EffectSound2;
		this.Sounds.Combat.Artillery = this.Groups.EffectSounds.EffectSound3;
		this.Sounds.Combat.ShellHit = this.Groups.EffectSounds.EffectSound4;
		this.Sounds.Combat.CloakBreak = this.Groups.EffectSounds.EffectSound6;
		this.Sounds.Combat.MissileHit = this.Groups.EffectSounds.EffectSound7;
		// EffectSound8, index 81, is the one explosion name. EffectSound9 and EffectSound10,
		// indices 82 and 83, are the two field effect names reached through Sounds.Effects.
		this.Sounds.Explosions.AirstrikeImpact = this.Groups.EffectSounds.EffectSound8;
		this.Sounds.Effects.MinesDropped = this.Groups.EffectSounds.EffectSound9;
		this.Sounds.Effects.SmokeRelease = this.Groups.EffectSounds.EffectSound10;
		// The options screen plays these two to preview the voice volume, so they are voice lines.
		this.Samples.SampleA = this.Groups.AirstrikeVoiceSets.fza[0];
		// Indexing fza needs at least two elements. SoundLoader.LoadSounds was given four names,
		// but the array it returns decides the length. A shorter or null result would make these
		// two assignments throw after every name above has already been set and before the music
		// names below.
		this.Samples.SampleB = this.Groups.AirstrikeVoiceSets.fza[1];
		// Tracks: the title, solitaire, puzzle and variant tracks, the seven mission tracks and the two
		// jingles each take one slot; MapTrack is the campaign map track.
		this.Music.Title = this.MusicTracks.VoiceSound2;
		// ScreenNames.Solitaire and ScreenNames.RadioPuzzle take VoiceSound3 and VoiceSound4,
		// SingleSounds[122] and [123]. ScreenNames.Menu is filled later, from Music.Title.
		this.ScreenNames.Solitaire = this.MusicTracks.VoiceSound3;
		this.ScreenNames.RadioPuzzle = this.MusicTracks.VoiceSound4;
		// The sound field is a MenuMusicNames object, separate from Sounds. Its cheating sound is
		// VoiceSound5, SingleSounds[124].
		this.sound.MissionStartCheatingSound = this.MusicTracks.VoiceSound5;
		// The seven SetupAirbase names take VoiceSound7, VoiceSound8 and VoiceSound10 to
		// VoiceSound14 in that order. The ninth MusicTracks slot is MapTrack rather than a
		// numbered field, which is why the sequence goes from VoiceSound8 to VoiceSound10.
		this.Music.SetupAirbaseBase = this.MusicTracks.VoiceSound7;
		this.Music.SetupAirbaseBana = this.MusicTracks.VoiceSound8;
		this.Music.SetupAirbaseClear = this.MusicTracks.VoiceSound10;
		this.Music.SetupAirbaseEq = this.MusicTracks.VoiceSound11;
		this.Music.SetupAirbaseFin = this.MusicTracks.VoiceSound12;
		this.Music.SetupAirbaseOc = this.MusicTracks.VoiceSound13;
		this.Music.SetupAirbaseTunt = this.MusicTracks.VoiceSound14;
		// The jingles come from fvc, not MusicTracks: VictoryJingle is SingleSounds[138] and
		// DefeatJingle is SingleSounds[139].
		this.Music.VictoryJingle = this.fvc.MusicSound1;
		this.Music.DefeatJingle = this.fvc.MusicSound2;
		// The campaign map track is also played on the way back to the skirmish and campaign screens,
		// the title track on the way back to the title screen, and the seven campaign mission tracks are
		// the seven a skirmish picks from.
		this.Music.MAP = this.MusicTracks.MapTrack;
		// MenuTheme, UrbanTension and UIMenuConfirmSound all get the same value as MAP, from the
		// single MapTrack slot at index 128. One load backs all four names.
		this.Music.MenuTheme = this.MusicTracks.MapTrack;
		this.Music.UrbanTension = this.MusicTracks.MapTrack;
		this.sound.UIMenuConfirmSound = this.MusicTracks.MapTrack;
		// These two read Music.Title rather than the slot, so they must stay after Music.Title is
		// assigned above. Placed before it, they would copy whatever Title held from a previous
		// call, or the field's default on the first call. As written, both end equal to
		// MusicTracks.VoiceSound2.
		this.ScreenNames.Menu = this.Music.Title;
		this.sound.UIMenuBackSound = this.Music.Title;
		// The seven direct MissionSoundNames fields copy the SetupAirbase music names, so the same
		// ordering rule applies. Traced through: Headline gets SetupAirbaseBase, which got
		// VoiceSound7, SingleSounds[126]. EncryptedChannelIntelligence ends at VoiceSound14,
		// SingleSounds[133].
		this.Sounds.Headline = this.Music.SetupAirbaseBase;
		this.Sounds.EncryptedChannel = this.Music.SetupAirbaseBana;
		this.Sounds.SOS = this.Music.SetupAirbaseClear;
		this.Sounds.RadioInterception = this.Music.SetupAirbaseEq;
		this.Sounds.Transmission = this.Music.SetupAirbaseFin;
		this.Sounds.LightningStrike = this.Music.SetupAirbaseOc;
		this.Sounds.EncryptedChannelIntelligence = this.Music.SetupAirbaseTunt;
	}

	/// <summary>
	/// Has no initializer, so it is null until the first LoadSounds finishes building it. Each call
	/// assigns a new 140-element array rather than refilling the old one. A reference kept from an
	/// earlier call therefore keeps the earlier values.
	/// </summary>
	public Sound[] SingleSounds;

	/// <summary>
	/// Created with the bank and never replaced by LoadSounds, which only assigns the slots inside
	/// it. A reference to Groups, or to one of its groups, taken before loading therefore sees the
	/// loaded values afterwards.
	/// </summary>
	public SoundBank.SoundGroups Groups = new SoundBank.SoundGroups();

	/// <summary>
	/// Although the field is named MusicTracks, its type is VoiceSoundGroup. It sits directly on
	/// the bank rather than inside Groups, and like Groups it is created once; LoadSounds only
	/// changes its slots.
	/// </summary>
	public SoundBank.VoiceSoundGroup MusicTracks = new SoundBank.VoiceSoundGroup();

	/// <summary>
	/// Holds both the two single tracks, which are in SingleSounds, and the music set, which is not.
	/// </summary>
	public SoundBank.MusicSoundGroup fvc = new SoundBank.MusicSoundGroup();

	/// <summary>
	/// The names the screens use for the slots above, set at the end of LoadSounds.
	/// </summary>
	public SoundBank.MissionSoundNames Sounds = new SoundBank.MissionSoundNames();
	/// <summary>
	/// These role-name holders, like Sounds, are created with the bank, filled only at the end of
	/// LoadSounds, and never replaced by it. Their fields keep their default values until that
	/// point, and stay that way if any earlier step throws.
	/// </summary>
	public SoundBank.SfxNames Sfx = new SoundBank.SfxNames();
	public SoundBank.EffectNames Effects = new SoundBank.EffectNames();
	/// <summary>
	/// effects differs from Effects only by case. The two are separate fields of different types,
	/// MenuEffectNames and EffectNames.
	/// </summary>
	public SoundBank.MenuEffectNames effects = new SoundBank.MenuEffectNames();
	/// <summary>
	/// Music is both filled and read inside LoadSounds. Its Title and SetupAirbase values are
	/// copied on into ScreenNames, sound and Sounds, so its own assignments must come first.
	/// </summary>
	public SoundBank.MusicNames Music = new SoundBank.MusicNames();
	public SoundBank.PuzzleSoundNames Audio = new SoundBank.PuzzleSoundNames();
	public SoundBank.SampleNames Samples = new SoundBank.SampleNames();
	/// <summary>
	/// ScreenNames and sound hold music slot values under screen and menu names. sound is a
	/// separate field from Sounds, with type MenuMusicNames.
	/// </summary>
	public SoundBank.ScreenMusicNames ScreenNames = new SoundBank.ScreenMusicNames();
	public SoundBank.MenuMusicNames sound = new SoundBank.MenuMusicNames();

	/// <summary>
	/// Holds six slot groups, each created by a field initializer when SoundGroups is constructed,
	/// so none of the group references is null once the bank exists.
	/// </summary>
	public sealed class SoundGroups
	{
		/// <summary>
		/// The first group loaded and the first 40 entries of SingleSounds. At the end of
		/// LoadSounds every one of its slots is also copied into a name under Sounds.
		/// </summary>
		public SoundBank.SoundGroups.UiSoundGroup UiSounds = new SoundBank.SoundGroups.UiSoundGroup();

		/// <summary>
		/// The only group inside Groups whose slots are arrays. None of its arrays is copied into
		/// SingleSounds.
		/// </summary>
		public SoundBank.SoundGroups.SoundSetGroup AirstrikeVoiceSets = new SoundBank.SoundGroups.SoundSetGroup();

		/// <summary>
		/// fvh is loaded right after the seven sets, and its slots follow the UI slots in
		/// SingleSounds.
		/// </summary>
		public SoundBank.SoundGroups.MenuSoundGroup fvh = new SoundBank.SoundGroups.MenuSoundGroup();

		/// <summary>
		/// All 27 slots are copied into names at the end of LoadSounds, spread across Sfx, Effects,
		/// effects and Audio.
		/// </summary>
		public SoundBank.SoundGroups.PlayerSoundGroup PlayerSounds = new SoundBank.SoundGroups.PlayerSoundGroup();

		/// <summary>
		/// Loaded after PlayerSounds. At the end of LoadSounds its values are copied into
		/// Sounds.Combat, Sounds.Explosions and Sounds.Effects.
		/// </summary>
		public SoundBank.SoundGroups.EffectSoundGroup EffectSounds = new SoundBank.SoundGroups.EffectSoundGroup();

		/// <summary>
		/// The field is named InterfaceSounds but its type is AmbientSoundGroup. It is loaded after
		/// EffectSounds and fills SingleSounds from index 93.
		/// </summary>
		public SoundBank.SoundGroups.AmbientSoundGroup InterfaceSounds = new SoundBank.SoundGroups.AmbientSoundGroup();

		/// <summary>
		/// Seven menu slots, filling SingleSounds indices 40 to 46.
		/// </summary>
		public sealed class MenuSoundGroup
		{
			/// <summary>
			/// The first menu slot, SingleSounds[40]. It is loaded and listed before MenuSound2,
			/// and that order is what puts it first.
			/// </summary>
			public Sound fvl;

			public Sound MenuSound2;

			public Sound MenuSound3;

			public Sound MenuSound4;

			public Sound MenuSound5;

			public Sound MenuSound6;

			public Sound MenuSound7;
		}

		/// <summary>
		/// Twenty-seven player slots, filling SingleSounds indices 47 to 73.
		/// </summary>
		public sealed class PlayerSoundGroup
		{
			/// <summary>
			/// SingleSounds[47]; also copied into Sfx.UI.ChapterChange.
			/// </summary>
			public Sound PlayerSound1;

			public Sound PlayerSound2;

			public Sound PlayerSound3;

			public Sound PlayerSound4;

			public Sound PlayerSound5;

			public Sound PlayerSound6;

			public Sound PlayerSound7;

			public Sound PlayerSound8;

			public Sound PlayerSound9;

			public Sound PlayerSound10;

			public Sound PlayerSound11;

			public Sound PlayerSound12;

			public Sound PlayerSound13;

			public Sound PlayerSound14;

			public Sound PlayerSound15;

			public Sound PlayerSound16;

			public Sound PlayerSound17;

			public Sound PlayerSound18;

			public Sound PlayerSound19;

			public Sound PlayerSound20;

			public Sound PlayerSound21;

			public Sound PlayerSound22;

			public Sound PlayerSound23;

			public Sound PlayerSound24;

			public Sound PlayerSound25;

			public Sound PlayerSound26;

			public Sound PlayerSound27;
		}

		/// <summary>
		/// Forty UI slots, filling SingleSounds indices 0 to 39 in the same order.
		/// </summary>
		public sealed class UiSoundGroup
		{
			/// <summary>
			/// SingleSounds[0]; also copied into Sounds.Movement.InfantryEmbark.
			/// </summary>
			public Sound UiSound1;

			public Sound UiSound2;

			public Sound UiSound3;

			public Sound UiSound4;

			public Sound UiSound5;

			public Sound UiSound6;

			public Sound UiSound7;

			public Sound UiSound8;

			public Sound UiSound9;

			public Sound UiSound10;

			public Sound UiSound11;

			public Sound UiSound12;

			public Sound UiSound13;

			public Sound UiSound14;

			public Sound UiSound15;

			public Sound UiSound16;

			public Sound UiSound17;

			public Sound UiSound18;

			public Sound UiSound19;

			public Sound UiSound20;

			public Sound UiSound21;

			public Sound UiSound22;

			public Sound UiSound23;

			public Sound UiSound24;

			public Sound UiSound25;

			public Sound UiSound26;

			public Sound UiSound27;

			public Sound UiSound28;

			public Sound UiSound29;

			public Sound UiSound30;

			public Sound UiSound31;

			public Sound UiSound32;

			public Sound UiSound33;

			public Sound UiSound34;

			public Sound UiSound35;

			public Sound UiSound36;

			public Sound UiSound37;

			public Sound UiSound38;

			public Sound UiSound39;

			public Sound UiSound40;
		}

		/// <summary>
		/// Nineteen effect slots, filling SingleSounds indices 74 to 92.
		/// </summary>
		public sealed class EffectSoundGroup
		{
			/// <summary>
			/// SingleSounds[74]; also copied into Sounds.Combat.Explosion.
			/// </summary>
			public Sound EffectSound1;

			public Sound EffectSound2;

			public Sound EffectSound3;

			public Sound EffectSound4;

			public Sound EffectSound5;

			public Sound EffectSound6;

			public Sound EffectSound7;

			public Sound EffectSound8;

			public Sound EffectSound9;

			public Sound EffectSound10;

			public Sound EffectSound11;

			public Sound EffectSound12;

			public Sound EffectSound13;

			public Sound EffectSound14;

			public Sound EffectSound15;

			public Sound EffectSound16;

			public Sound EffectSound17;

			public Sound EffectSound18;

			public Sound EffectSound19;
		}

		/// <summary>
		/// Seven array slots. Each receives the array SoundLoader.LoadSounds returns for four
		/// names, so its length and contents are whatever that loader gives back. Of these arrays,
		/// LoadSounds indexes only fza, reading elements 0 and 1.
		/// </summary>
		public sealed class SoundSetGroup
		{
			/// <summary>
			/// Its first two elements become Samples.SampleA and Samples.SampleB at the end of
			/// LoadSounds.
			/// </summary>
			public Sound[] fza;

			public Sound[] fzb;

			public Sound[] fzc;

			public Sound[] fzd;

			public Sound[] fze;

			public Sound[] fzf;

			public Sound[] fzg;
		}

		/// <summary>
		/// Twenty-seven ambient slots, filling SingleSounds indices 93 to 119.
		/// </summary>
		public sealed class AmbientSoundGroup
		{
			/// <summary>
			/// SingleSounds[93], the first slot of this group.
			/// </summary>
			public Sound AbilitySelectSound;

			public Sound CloseSound;

			public Sound AmbientSound3;

			public Sound AmbientSound4;

			public Sound AmbientSound5;

			public Sound AmbientSound6;

			public Sound DealSound;

			public Sound AmbientSound8;

			public Sound fzp;

			public Sound EndTurnSound;

			public Sound ConfirmSound;

			public Sound HoverSound;

			public Sound AmbientSound13;

			public Sound AmbientSound14;

			public Sound AmbientSound15;

			public Sound AmbientSound16;

			public Sound AmbientSound17;

			public Sound ScoreTickSound;

			public Sound AmbientSound19;

			public Sound AmbientSound20;

			public Sound ClickSound;

			public Sound CardPlaySound;

			public Sound AmbientSound23;

			public Sound AmbientSound24;

			public Sound AmbientSound25;

			public Sound SolitaireWinSound;

			/// <summary>
			/// SingleSounds[119], the last slot of this group and the last before the MusicTracks
			/// slots.
			/// </summary>
			public Sound AmbientSound27;
		}
	}

	/// <summary>
	/// Only LoadSounds creates it, once per call, and nothing outside SoundBank can reach it. Both
	/// fields are set right after construction, before any load or report runs.
	/// </summary>
	private sealed class PlaybackContext
	{
		/// <summary>
		/// Bound to the fza loader. All eight step methods share this body and read Callback and Id
		/// each time they run, so a change to either field would change what later reports send.
		/// </summary>
		internal void CallbackStep1()
		{
			this.Callback.Invoke(this.Id);
		}

		internal void CallbackStep2()
		{
			this.Callback.Invoke(this.Id);
		}

		internal void CallbackStep3()
		{
			this.Callback.Invoke(this.Id);
		}

		internal void CallbackStep4()
		{
			this.Callback.Invoke(this.Id);
		}

		internal void CallbackStep5()
		{
			this.Callback.Invoke(this.Id);
		}

		internal void CallbackStep6()
		{
			this.Callback.Invoke(this.Id);
		}

		internal void CallbackStep7()
		{
			this.Callback.Invoke(this.Id);
		}

		/// <summary>
		/// Bound to the ScriptSounds loader. No progress is reported after that load returns.
		/// </summary>
		internal void CallbackStep8()
		{
			this.Callback.Invoke(this.Id);
		}

		/// <summary>
		/// The caller's progress delegate, taken from the LoadSounds parameter.
		/// </summary>
		public Action<int> Callback;

		/// <summary>
		/// Set to 758 in LoadSounds and passed unchanged on every report.
		/// </summary>
		public int Id;
	}

	/// <summary>
	/// Eighteen voice slots, filling SingleSounds indices 120 to 137.
	/// </summary>
	public sealed class VoiceSoundGroup
	{
		/// <summary>
		/// SingleSounds[120], the first slot of this group.
		/// </summary>
		public Sound gas;

		public Sound VoiceSound2;

		public Sound VoiceSound3;

		public Sound VoiceSound4;

		public Sound VoiceSound5;

		/// <summary>
		/// The sixth slot, SingleSounds[125].
		/// </summary>
		public Sound MissionCompleteSting;

		public Sound VoiceSound7;

		public Sound VoiceSound8;

		/// <summary>
		/// The ninth slot, SingleSounds[128]. Four names copy it at the end of LoadSounds:
		/// Music.MAP, Music.MenuTheme, Music.UrbanTension and sound.UIMenuConfirmSound.
		/// </summary>
		public Sound MapTrack;

		public Sound VoiceSound10;

		public Sound VoiceSound11;

		public Sound VoiceSound12;

		public Sound VoiceSound13;

		public Sound VoiceSound14;

		public Sound VoiceSound15;

		public Sound VoiceSound16;

		public Sound VoiceSound17;

		public Sound VoiceSound18;
	}

	/// <summary>
	/// MusicSound1 and MusicSound2 fill SingleSounds indices 138 and 139.
	/// </summary>
	public sealed class MusicSoundGroup
	{
		/// <summary>
		/// SingleSounds[138]; copied into Music.VictoryJingle. MusicSound2 follows at 139 and is
		/// copied into Music.DefeatJingle.
		/// </summary>
		public Sound MusicSound1;

		public Sound MusicSound2;

		/// <summary>
		/// Loaded from 590 names and kept out of SingleSounds.
		/// </summary>
		public Sound[] ScriptSounds;
	}

	/// <summary>
	/// Holds nine sub-holders, each created with this object, and seven direct fields. The
	/// sub-holders are filled from UI and effect slots; the direct fields are filled from
	/// MusicTracks by way of Music.
	/// </summary>
	public sealed class MissionSoundNames
	{
		public SoundBank.MissionSoundNames.MovementNames Movement = new SoundBank.MissionSoundNames.MovementNames();
		public SoundBank.MissionSoundNames.CombatNames Combat = new SoundBank.MissionSoundNames.CombatNames();
		public SoundBank.MissionSoundNames.UnitNames Units = new SoundBank.MissionSoundNames.UnitNames();
		public SoundBank.MissionSoundNames.EventNames Events = new SoundBank.MissionSoundNames.EventNames();
		public SoundBank.MissionSoundNames.FieldEffectNames Effects = new SoundBank.MissionSoundNames.FieldEffectNames();
		public SoundBank.MissionSoundNames.AlertNames Alerts = new SoundBank.MissionSoundNames.AlertNames();
		public SoundBank.MissionSoundNames.ExplosionNames Explosions = new SoundBank.MissionSoundNames.ExplosionNames();
		public SoundBank.MissionSoundNames.InterfaceNames Interface = new SoundBank.MissionSoundNames.InterfaceNames();
		public SoundBank.MissionSoundNames.TurnNames Turns = new SoundBank.MissionSoundNames.TurnNames();
		/// <summary>
		/// The seven direct fields are set through Music.SetupAirbase* at the end of LoadSounds. In
		/// declaration order they equal MusicTracks.VoiceSound7, VoiceSound8 and VoiceSound10 to
		/// VoiceSound14.
		/// </summary>
		public Sound Headline;
		public Sound EncryptedChannel;
		public Sound SOS;
		public Sound RadioInterception;
		public Sound Transmission;
		public Sound LightningStrike;
		public Sound EncryptedChannelIntelligence;

		/// <summary>
		/// Sixteen fields, set from UiSound1 to UiSound16 in declaration order, SingleSounds
		/// indices 0 to 15.
		/// </summary>
		public sealed class MovementNames
		{
			public Sound InfantryEmbark;
			public Sound InfantryDisembark;
			public Sound InfantryMarch;
			public Sound WheeledLight;
			public Sound WheeledHeavy;
			public Sound Wheeled;
			public Sound TrackedSlowHeavy;
			public Sound TrackedSlow;
			public Sound TrackedFastHeavy;
			public Sound TrackedFast;
			public Sound HelicopterWheel;
			public Sound HelicopterJet;
			public Sound HelicopterTransport;
			public Sound HelicopterLight;
			public Sound Swarm;
			public Sound Queen;
		}

		/// <summary>
		/// Six fields set from effect slots, reached as Sounds.Combat.
		/// </summary>
		public sealed class CombatNames
		{
			public Sound Explosion;
			public Sound HeavyArtillery;
			public Sound Artillery;
			public Sound ShellHit;
			public Sound CloakBreak;
			public Sound MissileHit;
		}

		/// <summary>
		/// Nine fields set from UiSound17 to UiSound25, indices 16 to 24.
		/// </summary>
		public sealed class UnitNames
		{
			public Sound HeavyLanding;
			public Sound HeavyTakeOff;
			public Sound LightLanding;
			public Sound LightTakeOff;
			public Sound AirstrikeIncoming;
			public Sound ParachuteLanding;
			public Sound ArtilleryLaunch;
			public Sound VehiclePrepare;
			public Sound Reload;
		}

		/// <summary>
		/// Six fields set from UiSound26 to UiSound31, indices 25 to 30.
		/// </summary>
		public sealed class EventNames
		{
			public Sound InfantryPrepare;
			public Sound SwarmConsume;
			public Sound QueenEatInfantry;
			public Sound QueenEatVehicle;
			public Sound AirstrikeTargeting;
			public Sound AirstrikeRecalled;
		}

		/// <summary>
		/// Reached as Sounds.Effects. It is a different class and object from the bank's own
		/// Effects field of type EffectNames. Its two fields come from EffectSound9 and
		/// EffectSound10.
		/// </summary>
		public sealed class FieldEffectNames
		{
			public Sound MinesDropped;
			public Sound SmokeRelease;
		}

		/// <summary>
		/// Set from UiSound35 and UiSound36, indices 34 and 35.
		/// </summary>
		public sealed class AlertNames
		{
			public Sound CaptureFriendly;
			public Sound CaptureEnemy;
		}

		/// <summary>
		/// One field, set from EffectSound8.
		/// </summary>
		public sealed class ExplosionNames
		{
			public Sound AirstrikeImpact;
		}

		/// <summary>
		/// Four fields from UiSound37 to UiSound40, indices 36 to 39. EffectNames has its own
		/// nested InterfaceNames; the two are separate types that share a simple name.
		/// </summary>
		public sealed class InterfaceNames
		{
			public Sound Slide1Forward;
			public Sound Slide1Reverse;
			public Sound NuclearSiren;
			public Sound FocusChange;
		}

		/// <summary>
		/// Set from UiSound32 to UiSound34, indices 31 to 33, in declaration order.
		/// </summary>
		public sealed class TurnNames
		{
			public Sound ScriptedTurn;
			public Sound PlayerTurn;
			public Sound EnemyTurn;
		}
	}

	/// <summary>
	/// Reached as the bank's Sfx field; its only member is the UI holder.
	/// </summary>
	public sealed class SfxNames
	{
		public SoundBank.SfxNames.UiNames UI = new SoundBank.SfxNames.UiNames();

		/// <summary>
		/// Eight fields from PlayerSound1 to PlayerSound8, indices 47 to 54.
		/// </summary>
		public sealed class UiNames
		{
			public Sound ChapterChange;
			public Sound NewChallengeOpened;
			public Sound ObtainBolt;
			public Sound WindowPopupOpen;
			public Sound MissionHover;
			public Sound Select;
			public Sound FireBoltCount;
			public Sound WindowPopupClose;
		}
	}

	/// <summary>
	/// Two holders filled from player slots: Interface from PlayerSound9 to PlayerSound17, and Menu
	/// from PlayerSound18 to PlayerSound20.
	/// </summary>
	public sealed class EffectNames
	{
		public SoundBank.EffectNames.InterfaceNames Interface = new SoundBank.EffectNames.InterfaceNames();
		public SoundBank.EffectNames.MenuNames Menu = new SoundBank.EffectNames.MenuNames();

		/// <summary>
		/// Nine fields, indices 55 to 63 (47 + 8 to 47 + 16).
		/// </summary>
		public sealed class InterfaceNames
		{
			public Sound Select;
			public Sound Back;
			public Sound HoverHex;
			public Sound CaptureLost;
			public Sound CaptureGained;
			public Sound RulerAlert;
			public Sound MenuOpen;
			public Sound LongMenuChange;
			public Sound LongMenuSelect;
		}

		/// <summary>
		/// Click, Slide and Back come from PlayerSound18 to PlayerSound20, indices 64 to 66.
		/// </summary>
		public sealed class MenuNames
		{
			public Sound Click;
			public Sound Slide;
			public Sound Back;
		}
	}

	/// <summary>
	/// Reached through the lower-case effects field. It holds one menu holder with one field.
	/// </summary>
	public sealed class MenuEffectNames
	{
		public SoundBank.MenuEffectNames.MenuNames menu = new SoundBank.MenuEffectNames.MenuNames();

		/// <summary>
		/// select comes from PlayerSound21, SingleSounds[67].
		/// </summary>
		public sealed class MenuNames
		{
			public Sound select;
		}
	}

	/// <summary>
	/// Thirteen fields. MenuTheme, MAP and UrbanTension all hold the MapTrack value; each of the
	/// others comes from one slot of MusicTracks or fvc.
	/// </summary>
	public sealed class MusicNames
	{
		/// <summary>
		/// Assigned before ScreenNames.Menu and sound.UIMenuBackSound, which both copy it.
		/// </summary>
		public Sound Title;
		public Sound MenuTheme;
		public Sound MAP;
		public Sound UrbanTension;
		/// <summary>
		/// SetupAirbaseBase to SetupAirbaseTunt hold VoiceSound7, VoiceSound8 and VoiceSound10 to
		/// VoiceSound14. They are copied on into the seven direct fields of MissionSoundNames.
		/// </summary>
		public Sound SetupAirbaseBase;
		public Sound SetupAirbaseBana;
		public Sound SetupAirbaseClear;
		public Sound SetupAirbaseEq;
		public Sound SetupAirbaseFin;
		public Sound SetupAirbaseOc;
		public Sound SetupAirbaseTunt;
		public Sound VictoryJingle;
		public Sound DefeatJingle;
	}

	/// <summary>
	/// Reached as the bank's Audio field. Its SE holder takes the last six player slots.
	/// </summary>
	public sealed class PuzzleSoundNames
	{
		public SoundBank.PuzzleSoundNames.SeNames SE = new SoundBank.PuzzleSoundNames.SeNames();

		/// <summary>
		/// Six fields from PlayerSound22 to PlayerSound27, indices 68 to 73, in declaration order.
		/// </summary>
		public sealed class SeNames
		{
			public Sound SE_OPENECIRCUIT;
			public Sound SE_PRESSBUTTON;
			public Sound SE_RADIOUSEUI;
			public Sound SE_RADIOPART_RETURN;
			public Sound SE_RADIOSOLVE;
			public Sound SE_SETRADIOPART;
		}
	}

	/// <summary>
	/// Both fields come from the fza array, not from SingleSounds, since none of the set arrays is
	/// in the flat list.
	/// </summary>
	public sealed class SampleNames
	{
		public Sound SampleA;
		public Sound SampleB;
	}

	/// <summary>
	/// Menu copies Music.Title, while Solitaire and RadioPuzzle come straight from VoiceSound3 and
	/// VoiceSound4.
	/// </summary>
	public sealed class ScreenMusicNames
	{
		public Sound Menu;
		public Sound Solitaire;
		public Sound RadioPuzzle;
	}

	/// <summary>
	/// Reached through the lower-case sound field. UIMenuConfirmSound holds the MapTrack value,
	/// UIMenuBackSound the Music.Title value, and MissionStartCheatingSound the VoiceSound5 value.
	/// </summary>
	public sealed class MenuMusicNames
	{
		public Sound UIMenuConfirmSound;
		public Sound UIMenuBackSound;
		public Sound MissionStartCheatingSound;
	}
}
