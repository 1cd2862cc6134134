/*
 * Draws the campaign map for one chapter and handles all of its input inside Update, which runs
 * once per frame. Progress lives in participatingUnlockables: each unlocked or achieved query
 * scans it for one key type, and offline mode makes those queries true, except IsMissionAchieved
 * called with participatingOnly false. OnActivate queues keys from CampaignData.EnumerateMissions
 * that are in neither collection. Update then moves them into participatingUnlockables one at a
 * time; each key starts its own animation and sets how long the next key waits. The map is
 * rendered into a cached canvas and composed onto the screen, with a shader blend during chapter
 * changes, before the chapter text, buttons and special-mode icons are drawn over it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Steamworks;
using static System.Linq.Enumerable;

public sealed class CampaignScreen : IScreen
{
	bool IScreen.IsFullscreen
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// Timer lengths in seconds, compared against clocks that add dt each frame. pulseTime is the
	/// wait after OnActivate before the first queued key is taken. The railgun values set the gaps
	/// after mission keys and time the description reveal. unlockPopupDisplayTime plus
	/// unlockTransitionTime (0.5 + 0.75 = 1.25 s) is a full chapter transition, and its first 0.5 s
	/// is the shader blend.
	/// </summary>
	private const float pulseTime = 1.25f;
	private const float railgunFadeInTime = 1.25f;
	private const float railgunFadeOutTime = 1.25f;
	private const float unlockTime = 0.75f;
	private const float unlockPopupDisplayTime = 0.5f;
	private const float unlockTransitionTime = 0.75f;
	private const float unlockStylePopupDisplayTime = 0.75f;
	private const float unlockStyleTransitionTime = 0.5f;

	/// <summary>
	/// Screen-space hit areas for the three special-mode icons, tested with ContainsPoint against
	/// the cursor. Each is tested only while its special unlock counts as achieved.
	/// </summary>
	private static readonly Polygon ConnectDialogueUnlockBounds = new Polygon(new Vector2[] { new Vector2(2362f, 0f), new Vector2(2338f, 166f), new Vector2(2338f, 284f), new Vector2(2400f, 294f), new Vector2(2618f, 288f), new Vector2(2592f, 320f), new Vector2(2604f, 336f), new Vector2(2884f, 355f), new Vector2(3498f, 376f), new Vector2(3840f, 169f), new Vector2(3840f, 0f) });
	private static readonly Polygon SolitaireUnlockBounds = new Polygon(new Vector2[] { new Vector2(1492f, 194f), new Vector2(1491f, 296f), new Vector2(1770f, 386f), new Vector2(2122f, 288f), new Vector2(2122f, 188f), new Vector2(1850f, 84f) });
	private static readonly Polygon RadioPuzzleUnlockBounds = new Polygon(new Vector2[] { new Vector2(0f, 322f), new Vector2(427f, 491f), new Vector2(1479f, 382f), new Vector2(1477f, 154f), new Vector2(1292f, 0f), new Vector2(0f, 0f) });

	/// <summary>
	/// Index into CampaignData.Campaign.Chapters of the chapter on show. Update indexes Chapters
	/// with it every frame, so it must stay in range.
	/// </summary>
	private int chapterIndex;
	/// <summary>
	/// Seconds since the last SpecialUnlockKey was taken from the queue. It drives the fade-in
	/// alpha of that mode's icon and keeps growing every frame.
	/// </summary>
	private float unlocked;
	/// <summary>
	/// Countdown until the next queued key is taken. Each key that is taken resets it to that key's
	/// own gap length.
	/// </summary>
	private float unlock;
	private float rainbowTime;
	/// <summary>
	/// Mission whose marker flashes while startUnlock runs.
	/// </summary>
	private MissionID scheduledUnlock;
	/// <summary>
	/// Mission whose marker shows the reveal overlay while unlockedMissionReveal runs.
	/// </summary>
	private MissionID unlockedMissionID;
	private Maybe<MissionID> selectedMissionID = MaybeHelper.None;
	private Maybe<SpecialUnlockType> selectedSpecialUnlock = MaybeHelper.None;
	/// <summary>
	/// Keys waiting to be shown, in arrival order, and keys already applied. Only the second set
	/// feeds the unlocked and achieved queries, so a queued key has no visible effect until Update
	/// takes it.
	/// </summary>
	private Queue<EntityBase> unlockables = new Queue<EntityBase>();
	private HashSet<EntityBase> participatingUnlockables = new HashSet<EntityBase>();
	/// <summary>
	/// Optional animation clocks in seconds: a value means the animation is running and None means
	/// it is idle. revealUnlockedMission types out the newest chapter description,
	/// unlockedMissionReveal drives the marker overlay, and startUnlock flashes a new marker.
	/// </summary>
	private Maybe<float> revealUnlockedMission = MaybeHelper.None;
	private Maybe<float> unlockedMissionReveal = MaybeHelper.None;
	private Maybe<float> startUnlock = MaybeHelper.None;
	/// <summary>
	/// Two screen-sized canvases. During the first 0.5 s of a chapter transition the map is drawn
	/// into backgroundClipsTarget. At all other times it goes into background, so background still
	/// holds the last map drawn before the change and the shader can blend the two.
	/// </summary>
	private CachedCanvas backgroundClipsTarget = new CachedCanvas(InputHelper.ScreenSize, false, false);
	private CachedCanvas background = new CachedCanvas(InputHelper.ScreenSize, false, false);
	/// <summary>
	/// transitionTime counts up through a chapter transition. transitionLevel names a mission at
	/// which the marker loop stops while the transition runs.
	/// </summary>
	private Maybe<float> transitionTime = MaybeHelper.None;
	private Maybe<MissionID> transitionLevel = MaybeHelper.None;

	/// <summary>
	/// Every key from EnumerateMissions starts out as already applied, so OnActivate queues and
	/// animates only keys that appear later.
	/// </summary>
	public CampaignScreen(Maybe<MissionID> selectedLevel)
	{
		participatingUnlockables.UnionWith(CampaignData.EnumerateMissions());

		// When a mission is requested, the chapter that lists it is chosen. If several chapters
		// list it the last one wins; if none does, chapterIndex stays 0 and nothing is selected.
		if (selectedLevel.HasValue())
		{
			for (int a = 0; a < CampaignData.Campaign.Chapters.Count; a++)
			{
				if (CampaignData.Campaign.Chapters[a].Missions.Contains(selectedLevel.GetValue()))
				{
					chapterIndex = a;
					selectedMissionID = selectedLevel;
				}
			}
		}
		else
		{
			// Otherwise the loop keeps overwriting chapterIndex, so the highest-numbered unlocked
			// chapter is shown, or chapter 0 when none is unlocked.
			for (int a = 0; a < CampaignData.Campaign.Chapters.Count; a++)
			{
				if (IsChapterUnlocked(a))
				{
					chapterIndex = a;
				}
			}

			// The first mission of that chapter not yet achieved is preselected. When all are
			// achieved, or offline mode makes every mission count as achieved, nothing is
			// selected.
			foreach (var missionID in CampaignData.Campaign.Chapters[chapterIndex].Missions)
			{
				if (!IsMissionAchieved(missionID, true))
				{
					selectedMissionID = missionID;
					break;
				}
			}
		}

		// This override runs after the selection above, so the selected mission may belong to
		// another chapter.
		if (DebugFlags.StartAtFirstChapter && GameEnvironment.IsOffline)
		{
			chapterIndex = 0;
		}
	}

	/// <summary>
	/// Each of these queries scans participatingUnlockables linearly for one key type. Update calls
	/// them many times per frame.
	/// </summary>
	public bool IsMissionUnlocked(MissionID missionId)
	{
		return participatingUnlockables.Any(it => it is MissionKey2 && ((MissionKey2)it).Mission == missionId) || GameEnvironment.IsOffline;
	}

	/// <summary>
	/// participatingOnly only widens the offline shortcut: with false, offline mode does not count
	/// a mission as achieved. Every call in this file passes true.
	/// </summary>
	private bool IsMissionAchieved(MissionID missionID, bool participatingOnly)
	{
		return participatingUnlockables.Any(it => it is MissionKey && ((MissionKey)it).Id == missionID) || (participatingOnly && GameEnvironment.IsOffline);
	}

	private bool IsChapterUnlocked(int chapterIndex)
	{
		return participatingUnlockables.Any(it => it is IntegerKey && ((IntegerKey)it).Value == chapterIndex) || GameEnvironment.IsOffline;
	}

	private bool IsSpecialUnlockAchieved(SpecialUnlockType specialUnlockType)
	{
		return participatingUnlockables.Any(it => it is SpecialUnlockKey && ((SpecialUnlockKey)it).UnlockType == specialUnlockType) || GameEnvironment.IsOffline;
	}

	/// <summary>
	/// Starts the 1.25 s chapter transition from zero and plays the chapter sound. Calling it again
	/// during a transition restarts the clock.
	/// </summary>
	private void ScheduleLevelSelection(Maybe<MissionID> missionID)
	{
		transitionTime = 0.0f;
		transitionLevel = missionID;
		Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.ChapterChange);
	}

	/// <summary>
	/// Every key that is new since construction or OnReload is queued in enumeration order. Each
	/// one resets unlock to pulseTime and clears the selection, so the first key is taken 1.25 s
	/// after activation, counted only while this screen is on top.
	/// </summary>
	public void OnActivate(bool returning)
	{
		foreach (var unlockable in CampaignData.EnumerateMissions())
		{
			if (participatingUnlockables.Contains(unlockable) || unlockables.Contains(unlockable))
			{
				continue;
			}
			unlockables.Enqueue(unlockable);
			unlock = pulseTime;
			selectedMissionID = MaybeHelper.None;
		}

		// Both achievement checks run again on every activation. They read saved mission statuses
		// rather than participatingUnlockables, so they do not depend on the unlock animations
		// having played.
		if (CampaignData.Campaign.Chapters.SelectMany(it => it.Missions).All(it => GameLogic.Instance.IniSettings.GetMissionStatus(it) >= MissionStatus.Completed))
		{
			SteamUserStats.SetAchievement(ResourceStrings.DecodeString(604557271));
			SteamUserStats.StoreStats();
		}

		if (CampaignData.Campaign.Chapters.SelectMany(it => it.Missions).All(it => GameLogic.Instance.IniSettings.GetMissionStatus(it) >= MissionStatus.Perfected))
		{
			SteamUserStats.SetAchievement(ResourceStrings.DecodeString(604557248));
			SteamUserStats.StoreStats();
		}
	}

	/// <summary>
	/// Resets the applied set to the current enumeration and leaves the queue alone, so keys
	/// already queued still play their animations.
	/// </summary>
	public void OnReload()
	{
		participatingUnlockables.Clear();
		participatingUnlockables.UnionWith(CampaignData.EnumerateMissions());
	}

	public void Update(float dt)
	{
		// At most one key is taken per frame, and only after the countdown ends. The countdown
		// pauses while another screen is on top or a special-unlock popup is open, so the popup
		// holds back the rest of the queue until it is closed.
		if (unlockables.Count > 0)
		{
			if (ScreenStack.GetTopScreen().GetValue() == this && !selectedSpecialUnlock.HasValue())
			{
				unlock -= dt;
			}

			if (unlock <= 0.0f)
			{
				var unlockable = unlockables.Dequeue();
				participatingUnlockables.Add(unlockable);
				// A new mission marker. For a bonus mission the chapter transition starts first,
				// and the sound is delayed by 0.5 + 0.75 = 1.25 s. The next key then waits 1.25 +
				// 1.25 = 2.5 s, against 1.25 s for an ordinary mission. The flash clock cannot
				// advance while the transition stops the marker loop at this mission.
				if (unlockable is MissionKey2)
				{
					var mission = (MissionKey2)unlockable;

					float delay = 0.0f;
					if (mission.IsBonus)
					{
						delay += unlockPopupDisplayTime + unlockTransitionTime;
						ScheduleLevelSelection(mission.Mission);
					}
					// A hidden mission also restarts the typed reveal of the last unlocked
					// description.
					if (mission.IsHidden)
					{
						revealUnlockedMission = 0.0f;
					}

					unlock = delay + railgunFadeInTime;
					startUnlock = (Maybe<float>)0.0f;
					scheduledUnlock = mission.Mission;

					Audio.PlaySound(GameAccessors.GetSoundBank().Sfx.UI.NewChallengeOpened, false, 0.0f, delay, false, 1.0f);
				}
				else if (unlockable is MissionKey)
				{
					// An achieved mission shows its reveal overlay for unlockStyleTransitionTime
					// (0.5 s), and the next key waits 1.25 s.
					unlock = railgunFadeOutTime;
					unlockedMissionReveal = 0.0f;
					unlockedMissionID = ((MissionKey)unlockable).Id;
					Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.ObtainBolt);
				}
				else if (unlockable is IntegerKey)
				{
					// A chapter key switches straight to that chapter and runs the 1.25 s
					// transition. The next key waits exactly as long. The description reveal
					// starts too, but its clock stays paused until the transition ends.
					unlock = unlockPopupDisplayTime + unlockTransitionTime;
					chapterIndex = ((IntegerKey)unlockable).Value;
					ScheduleLevelSelection(MaybeHelper.None);
					revealUnlockedMission = 0.0f;
				}
				else if (unlockable is SpecialUnlockKey)
				{
					// Opens the special-mode popup and restarts the icon fade. The countdown
					// pauses while selectedSpecialUnlock has a value, so the queue resumes only
					// after the popup is closed.
					unlock = unlockTime;
					selectedSpecialUnlock = ((SpecialUnlockKey)unlockable).UnlockType;
					unlocked = 0.0f;
					Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.WindowPopupOpen);
				}
			}
		}

		// Ctrl+Shift+F12 flips offline mode, which turns the unlock and achieved queries and the
		// option availability checks below to true.
		if (InputHelper.IsKeyPressedWith(InputSource.ControlShift, Key.F12))
		{
			GameEnvironment.IsOffline = !GameEnvironment.IsOffline;
		}

		if (DebugFlags.Enabled && InputHelper.IsKeyPressedWith(InputSource.Control, Key.s))
		{
			Script.Initialize();
		}

		var chapter = CampaignData.Campaign.Chapters[chapterIndex];
		// Re-seeded every frame from the chapter number, so the generated readouts and description
		// headers come out the same on every frame and change only with the chapter. Each value
		// depends on how many draws came before it, so adding or reordering a FormatElapsed or
		// NextInt call on mapText changes all later text.
		var mapText = new Xorshift128Plus((ulong)(chapterIndex + 1));
		int numObjectives = 0;
		int maxObjectives = 0;
		// The last unlocked mission in chapter order decides both values. BranchIndex picks the map
		// background and DepsIndex is the index of the last description shown. If nothing is
		// unlocked, both stay 0.
		foreach (var level in chapter.Missions)
		{
			if (IsMissionUnlocked(level))
			{
				var mission = Missions.GetMission(level);
				numObjectives = mission.BranchIndex;
				maxObjectives = mission.DepsIndex;
			}
		}

		bool missionHovered = false;

		using (var final = SpriteBatch.SaveState())
		{
			// The map goes to backgroundClipsTarget only during the first 0.5 s of a transition;
			// the composition step after this block picks the matching canvas.
			SpriteBatch.SetTarget(transitionTime.HasValue() && transitionTime.GetValue() < unlockPopupDisplayTime ? backgroundClipsTarget.RenderWithClear(Color.Transparent) : background.RenderWithClear(Color.Transparent));

			// Map background

			SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().World.Background, Vector2.Zero);
			// BranchIndex, held in numObjectives, picks the chapter background. The locked image
			// is used whenever chapter 0 is not unlocked, whichever chapter is shown.
			SpriteBatch.DrawTextureAt(IsChapterUnlocked(0) ? chapter.Backgrounds[numObjectives] : GameAccessors.GetSpriteSheets().World.Map.LockedBackground, new Vector2(1433f, 563f));
			SpriteBatch.DrawTextureInBounds(GameAccessors.GetSpriteSheets().World.BackgroundFrame, Color.White, Bounds2.WithSize(1430f, 560f, 1784f, 1416f));

			// Three readouts at fixed positions. Each takes its values from mapText in this order,
			// before any description header does.
			SpriteBatch.CreateTextOptionsAt(String.Format("{0:00#,###,###}", mapText.NextInt(0, 20000)), new Vector2(2650f, 1928f), GameAccessors.GetFontSet().WidescreenMenuButtonMedium, Color.FromHex(0x6C7F8C)).WithLineSpacing(1.1f).WithAdditionalCharacterSpacing(1.0f, true).Draw();
			SpriteBatch.CreateTextOptionsAt(String.Format("{0}/18", FormatElapsed(mapText)), new Vector2(2794f, 1928f), GameAccessors.GetFontSet().WidescreenMenuButtonMedium, Color.FromHex(0x6C7F8C)).WithLineSpacing(1.1f).WithAdditionalCharacterSpacing(1.0f, true).Draw();
			SpriteBatch.CreateTextOptionsAt(String.Format("{0}/12", FormatElapsed(mapText)), new Vector2(2984f, 1928f), GameAccessors.GetFontSet().WidescreenMenuButtonMedium, Color.FromHex(0x6C7F8C)).WithLineSpacing(1.1f).WithAdditionalCharacterSpacing(1.0f, true).Draw();

			// Mission selection

			using (var drawable = InputHelper.PushContext())
			{
				for (int i = 0; i < chapter.Missions.Count; i++)
				{
					var id = chapter.Missions[i];
					var mission = Missions.GetMission(id);

					// Markers are drawn in chapter order. The loop stops at the first locked
					// mission or at the mission a running transition names, so every later marker
					// is hidden as well, even if it is unlocked.
					if (!IsMissionUnlocked(id) || (transitionTime.HasValue() && transitionLevel == id))
					{
						break;
					}

					// Hit radius in pixels, chosen by the marker's sprite set. The same radius
					// also places the bonus highlight and the tier label.
					float clickRadius;
					if (mission.Images == GameAccessors.GetSpriteSheets().World.MissionObjects.Buoy)
					{
						clickRadius = 50;
					}
					else if (mission.Images == GameAccessors.GetSpriteSheets().World.MissionObjects.Kelp)
					{
						clickRadius = 35;
					}
					else
					{
						clickRadius = 24;
					}

					var missionObjectPosition = mission.Offset;
					var unprojectedMissionObjectPosition = missionObjectPosition;
					var hoveredMission = Vector2.Distance(unprojectedMissionObjectPosition, InputHelper.GetCursorPosition()) <= clickRadius && !selectedSpecialUnlock.HasValue();
					// The hover sound plays only on the frame the cursor enters. It is inside the
					// radius now but was outside at its previous position, which is the cursor
					// minus the mouse delta.
					if (hoveredMission && Vector2.Distance(unprojectedMissionObjectPosition, InputHelper.GetCursorPosition() - InputHelper.GetMouseDelta()) > clickRadius)
					{
						Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.MissionHover);
					}
					bool flash = false;
					// The flash follows startUnlock: on below 0.1875 s, off until 0.375, on until
					// 0.5625, off until 0.75, then on. Once past 0.75 s the flash ends and the new
					// mission becomes selected. The clock advances only on frames where this
					// marker is drawn.
					if (startUnlock.HasValue() && scheduledUnlock == id)
					{
						flash = startUnlock.GetValue() < 0.1875f || (startUnlock.GetValue() > 0.375f && startUnlock.GetValue() < 0.5625f) || startUnlock.GetValue() > 0.75f;
						startUnlock = (Maybe<float>)(startUnlock.GetValue() + dt);
						if (startUnlock.GetValue() > 0.75f)
						{
							startUnlock = MaybeHelper.None;
							selectedMissionID = id;
						}
					}
					Texture objectImage;
					Texture highlight;
					// Image slots 0, 1 and 2 are the idle, hovered and selected-or-flashing looks
					// of a mission not yet achieved; slots 3, 4 and 5 are the same looks for an
					// achieved one.
					if (id == selectedMissionID || flash)
					{
						objectImage = IsMissionAchieved(id, true) ? mission.Images[5] : mission.Images[2];
						highlight = GameAccessors.GetSpriteSheets().World.MissionObjects.SelectionHighlights[2];
					}
					else if (hoveredMission)
					{
						objectImage = IsMissionAchieved(id, true) ? mission.Images[4] : mission.Images[1];
						highlight = GameAccessors.GetSpriteSheets().World.MissionObjects.SelectionHighlights[1];
					}
					else
					{
						objectImage = IsMissionAchieved(id, true) ? mission.Images[3] : mission.Images[0];
						highlight = GameAccessors.GetSpriteSheets().World.MissionObjects.SelectionHighlights[0];
					}
					SpriteBatch.DrawTextureAt(objectImage, unprojectedMissionObjectPosition - objectImage.Size / 2);
					// While unlockedMissionReveal runs, slot 6 is drawn over this marker for 0.5
					// s. Otherwise slot 7 marks an achieved mission whose saved status is exactly
					// Completed.
					if (unlockedMissionReveal.HasValue() && unlockedMissionID == id)
					{
						SpriteBatch.DrawTexture(mission.Images[6], Color.White, unprojectedMissionObjectPosition - objectImage.Size / 2);
						unlockedMissionReveal = unlockedMissionReveal.GetValue() + dt;
						if (unlockedMissionReveal.GetValue() > unlockStyleTransitionTime)
						{
							unlockedMissionReveal = MaybeHelper.None;
						}
					}
					else if (IsMissionAchieved(id, true) && GameLogic.Instance.IniSettings.GetMissionStatus(id) == MissionStatus.Completed)
					{
						SpriteBatch.DrawTextureAt(mission.Images[7], unprojectedMissionObjectPosition - objectImage.Size / 2);
					}
					// IsBonusMission markers get the highlight sprite a second time, shifted by
					// clickRadius along 45 degrees (0.7853982 rad). For a buoy that is about 35 px
					// on each axis.
					if (IsBonusMission(id))
					{
						var tutorialImage = highlight;
						var tutorialPosition = unprojectedMissionObjectPosition - highlight.Size / 2;
						SpriteBatch.DrawTextureAt(tutorialImage, tutorialPosition + new Vector2(clickRadius, 0.0f).Rotated(0.7853982f));
					}

					var missionTier = i + 1;
					var missionTierMeasurer = SpriteBatch.CreateTextOptionsAt(missionTier.ToString("00"), Vector2.Zero, GameAccessors.GetFontSet().WidescreenMenuButtonLarge, Color.White);
					missionTierMeasurer = missionTierMeasurer.AlignedCenter();
					var missionTierText = missionTierMeasurer.WithAdditionalCharacterSpacing(2f, true);
					// The two-digit label ("01", "02", ...) sits clickRadius + 34 px from the
					// marker, rotated by mission.Zoom converted from degrees to radians. For a
					// kelp marker at Zoom 0 the offset is (0, -69).
					var missionTierPosition = unprojectedMissionObjectPosition + new Vector2(0, -clickRadius - 34).Rotated(mission.Zoom * 0.017453292f);
					// An achieved label is drawn twice, one pixel apart, in one colour. Otherwise
					// four one-pixel offsets in a dark colour form an outline under a light copy
					// in the centre.
					if (IsMissionAchieved(id, true))
					{
						missionTierText.WithPosition(missionTierPosition + new Vector2(0.0f, 0.0f)).WithColor(Color.FromHex(0x00896C)).Draw();
						missionTierText.WithPosition(missionTierPosition + new Vector2(-1, 0)).WithColor(Color.FromHex(0x00896C)).Draw();
					}
					else
					{
						missionTierText.WithPosition(missionTierPosition + new Vector2(-1, 0)).WithColor(Color.FromHex(0x1C5370)).Draw();
						missionTierText.WithPosition(missionTierPosition + new Vector2(0, -1)).WithColor(Color.FromHex(0x1C5370)).Draw();
						missionTierText.WithPosition(missionTierPosition + new Vector2(0, 1)).WithColor(Color.FromHex(0x1C5370)).Draw();
						missionTierText.WithPosition(missionTierPosition + new Vector2(1, 0)).WithColor(Color.FromHex(0x1C5370)).Draw();
						missionTierText.WithPosition(missionTierPosition + new Vector2(0, 0)).WithColor(Color.FromHex(0xD3F0F3)).Draw();
					}
					// missionHovered becomes true only when a marker is clicked this frame, not on
					// plain hover.
					if (hoveredMission && InputHelper.IsMouseButtonPressed(MouseButton.Left))
					{
						// Clicking an already selected marker while IsDoubleClicked reports true
						// starts the mission. Any other click only selects it.
						if (InputHelper.IsDoubleClicked() && selectedMissionID == id)
						{
							ReplayMission();
						}
						else
						{
							selectedMissionID = id;
							Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.Select);
						}
						missionHovered = true;
					}
				}
			}

			// The detail panel and the special-unlock popup never show together: the popup is
			// drawn only when no mission is selected.
			if (selectedMissionID.HasValue())
			{
				var cardBounds = Bounds2.WithSize(1408f, 538f, 1829f, 1464f);

				using (var missionDrawable = InputHelper.PushContext())
				{
					if (missionHovered)
					{
						missionDrawable.DepthTestEnabled = true;
						missionDrawable.StencilEnabled = true;
					}

					var mission = Missions.GetMission(selectedMissionID.GetValue());

					var panelSize = new Vector2(580f, 509f);
					var drawStyliz = IsBonusMission(mission.MissionId);
					// The panel grows for each optional section from a base height of 509. A
					// mission with a footnote and easy mode gets 509 + 70 + 72 = 651.
					if (drawStyliz) panelSize.Y += 60f;
					if (mission.Footnote.HasValue()) panelSize.Y += 70f;
					if (mission.Prerequisites.Length > 0) panelSize.Y += 70f;
					if (mission.IntelImage.HasValue()) panelSize.Y += 70f;
					if (mission.OffersEasyMode) panelSize.Y += 72f;

					var panelBounds = Bounds2.WithSize(new Vector2(1514f, 646f), panelSize);
					SpriteBatch.DrawTextureInBounds(drawStyliz ? GameAccessors.GetSpriteSheets().World.StylizedLevelDescriptionBackground : GameAccessors.GetSpriteSheets().World.LevelDescriptionBackground, Color.White, panelBounds);

					var textColor = Color.FromHex(0x194A6D);
					var levelNumberText = mission.CreatedAt.ToString(ResourceStrings.DecodeString(604557158));
					// Debug builds append the mission id on a second line of the number text.
					if (DebugFlags.Enabled)
					{
						levelNumberText += string.Format("\n{0}", mission.MissionId.ToString());
					}
					SpriteBatch.CreateTextOptionsAt(Utility.Uppercase(levelNumberText), panelBounds.TopLeft + new Vector2(+34, -41 - 0), GameAccessors.GetFontSet().WidescreenMenuButtonMedium, textColor).Draw();
					SpriteBatch.CreateTextOptionsAt(Utility.Uppercase(mission.Description), panelBounds.TopLeft + new Vector2(+34, -41 - 52), GameAccessors.GetFontSet().WidescreenMenuButtonMedium, textColor).Draw();

					// The subtitle is measured first and then drawn shifted by half the measured
					// height, so where it sits depends on its own wrapped height.
					var objectivesHeight = DrawWrappedText(mission.Subtitle, Vector2.Zero, GameAccessors.GetFontSet().WidescreenMenuButtonMedium, TextAlignment.Left, 450, true, 10000, 1.0f);
					DrawWrappedText(mission.Subtitle, panelBounds.TopLeft + new Vector2(+50, -206 + objectivesHeight / 2f), GameAccessors.GetFontSet().WidescreenMenuButtonMedium, TextAlignment.Left, 450, false, 10000, 1.0f);

					var optionsOrigin = panelBounds.TopLeft + new Vector2(28, -264);
					// The bonus panel inserts an indicator row, which moves the option list 60 px
					// down, matching the 60 px added to the panel.
					if (drawStyliz)
					{
						optionsOrigin.Y -= 60f;
						SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().World.StylizedLevelDescriptionIndicator, panelBounds.TopLeft + new Vector2(38, -295f));
						DrawWrappedText(ResourceStrings.DecodeString(604557121), panelBounds.TopLeft + new Vector2(104, -272), GameAccessors.GetFontSet().WidescreenMenuButtonMedium, TextAlignment.Left, int.MaxValue, false, 10000, 1.0f);
					}

					// Each action holds a label, an enabled flag and a click handler. Disabled
					// entries are drawn at half alpha and ignore clicks. The handlers capture
					// mission, so they act on the mission selected when they were built.
					var actions = new List<Tuple<string, bool, Action>>();
					if (mission.Footnote.HasValue())
					{
						// The footnote story entry opens once its story is marked seen, or in
						// offline mode.
						var available = GameLogic.Instance.IniSettings.IsMissionStorySeen(mission.MissionId, true) || GameEnvironment.IsOffline;
						actions.Add(Tuple.Create<string, bool, Action>(ResourceStrings.DecodeString(604565660), available, () =>
						{
							ScreenStack.PushScreen(new StoryScreen(mission.Footnote.GetValue(), MaybeHelper.None, false, true), Transitions.SlideUpTransition, Transitions.FadeOutTransition);
							GameLogic.Instance.Music.FadeOut();
							Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.WindowPopupOpen);
						}));
					}
					if (mission.Prerequisites.Length > 0)
					{
						// The variant entry needs completed prerequisites. It pushes the variant
						// context directly and logs its start without a preceding story.
						var available = GameLogic.Instance.IniSettings.ArePrerequisitesCompleted(mission.MissionId) || GameEnvironment.IsOffline;
						actions.Add(Tuple.Create<string, bool, Action>(ResourceStrings.DecodeString(604565637), available, () =>
						{
							var context = MissionContext.ForVariant(mission.MissionId, false, false);
							ScreenStack.PushScreen(new MissionScreen(context, Team.Blue, 0ul), Transitions.SlideUpTransition, Transitions.FadeInTransition);
							GameLogic.Instance.Analytics.LogMissionStart(context.ResolveMission(), 0, context.CarryOverUnits);
							GameLogic.Instance.Music.PlayMusic(context.ResolveMusic());
							Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.WindowPopupOpen);
						}));
					}
					// This entry and the intel entry become available once the mission has any
					// saved status other than None, or in offline mode.
					var initialAssistMode = GameLogic.Instance.IniSettings.GetMissionStatus(mission.MissionId) != MissionStatus.None || GameEnvironment.IsOffline;
					actions.Add(Tuple.Create<string, bool, Action>(ResourceStrings.DecodeString(604565747), initialAssistMode, () =>
					{
						ScreenStack.PushScreen(new StoryScreen(mission.Title, MaybeHelper.None, false, true), Transitions.SlideUpTransition, Transitions.FadeOutTransition);
						GameLogic.Instance.IniSettings.MarkMissionStorySeen(mission.MissionId, false);
						GameLogic.Instance.Music.FadeOut();
						Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.WindowPopupOpen);
					}));
					if (mission.IntelImage.HasValue())
					{
						var isCurrentAssistModeEnabled = GameLogic.Instance.IniSettings.GetMissionStatus(mission.MissionId) != MissionStatus.None || GameEnvironment.IsOffline;
						actions.Add(Tuple.Create<string, bool, Action>(ResourceStrings.DecodeString(604565723), isCurrentAssistModeEnabled, () =>
						{
							ScreenStack.PushScreen(new MissionFadeScreen(mission.MissionId, true));
							Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.WindowPopupOpen);
						}));
					}

					optionsOrigin.X -= 2;
					optionsOrigin.Y -= 54 + 43;
					// Pass 0 draws every slot and pass 1 draws overlays and labels, so no slot
					// background covers another row's hover overlay or text.
					for (int pass = 0; pass < 2; pass++)
					{
						for (int i = 0; i < actions.Count; i++)
						{
							var action = actions[i];
							// Each row is 64 px plus a 6 px gap, so row i sits 70 * i px further
							// along negative y than optionsOrigin.
							var bounds = optionsOrigin + new Vector2(0, -i * (64 + 6));
							var optionHighlightBounds = Bounds2.WithSize(bounds + new Vector2(7, 7), new Vector2(500 + 14, 56 + 14));
							var tint = Color.White;
							var optionTintColor = tint.WithAlpha(action.Item2 ? 1 : 0.5f);

							if (pass == 0)
							{
								SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().World.OptionSlotSegment, optionTintColor, bounds);
								// A top border closes the first row and any enabled row that
								// follows a disabled one. The mirrored bottom border closes the
								// last row and any enabled row followed by a disabled one, so each
								// run of enabled rows gets its own frame.
								if (i == 0 || (action.Item2 && !actions[i - 1].Item2))
								{
									SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().World.OptionSlotBorders, optionTintColor, bounds);
								}
								if (i == actions.Count - 1 || (action.Item2 && !actions[i + 1].Item2))
								{
									SpriteBatch.DrawRotatedTexture(GameAccessors.GetSpriteSheets().World.OptionSlotBorders, optionTintColor, bounds, QuarterRotations.None, Mirror.Y);
								}
							}
							else
							{
								if (action.Item2 && optionHighlightBounds.Contains(InputHelper.GetCursorPosition()))
								{
									// Hover effect
									SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().World.OptionSlotOverlay, bounds);
									if (InputHelper.IsMouseButtonPressed(MouseButton.Left))
									{
										action.Item3.Invoke();
									}
								}

								// The hover sound is handled for every row, disabled ones
								// included.
								StyleFactory.PlayHoverSound(optionHighlightBounds);
								StyleFactory.DrawText(action.Item1.ToUpper(), optionHighlightBounds.Center + new Vector2(0, -12), TextAlignment.Center, action.Item2 ? StyleFactory.HighlightStyle : StyleFactory.GhostStyle, TextAlign.Middle, false, true, false);
							}
						}
					}

					// Moves past the list. With three actions that is 52 + 3 * 70 = 262 px.
					optionsOrigin.Y -= (52 + actions.Count * (64 + 6));

					// The play button label switches to the second text only when the mission has
					// no saved status and offline mode is off.
					var challengesText = (GameLogic.Instance.IniSettings.GetMissionStatus(mission.MissionId) != MissionStatus.None || GameEnvironment.IsOffline) ? ResourceStrings.DecodeString(604565552) : ResourceStrings.DecodeString(604565703);
					if (PrintPlayButton(challengesText, optionsOrigin, true))
					{
						ReplayMission();
					}

					// && binds tighter than ||, so any right click clears the selection. A left
					// click clears it only inside cardBounds and outside the panel.
					if (InputHelper.IsMouseButtonPressed(MouseButton.Left) && cardBounds.Contains(InputHelper.GetCursorPosition()) && !panelBounds.Contains(InputHelper.GetCursorPosition()) || InputHelper.IsMouseButtonPressed(MouseButton.Right))
					{
						selectedMissionID = MaybeHelper.None;
						Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.Select);
					}

					// Two choices: i = 0 stands for easy mode off and i = 1 for on. The box that
					// matches GetEasyMode() shows the selected sprite, and clicking the other box
					// stores its value.
					if (mission.OffersEasyMode)
					{
						SpriteBatch.DrawTextureInBounds(GameAccessors.GetSpriteSheets().World.RewardBackgroundPanel, Color.White, Bounds2.WithSize(panelBounds.Min + new Vector2(4, 68), new Vector2(572, GameAccessors.GetSpriteSheets().World.RewardBackgroundPanel.GetHeight())));
						SpriteBatch.CreateTextOptionsAt(Utility.Uppercase(ResourceStrings.DecodeString(604565535)), panelBounds.Min + new Vector2(36, 32), GameAccessors.GetFontSet().WidescreenMenuButtonMedium, textColor).Draw();

						for (int i = 0; i < 2; i++)
						{
							var fillPosition = panelBounds.Min + new Vector2(215 + i * 190, 25);
							var fillBounds = Bounds2.WithSize(fillPosition, new Vector2(32, 32));

							var labelPosition = fillPosition + new Vector2(47, 7);
							var label = i == 0 ? ResourceStrings.DecodeString(604565631) : ResourceStrings.DecodeString(604565513);
							var metrics = SpriteBatch.CreateTextOptionsAt(label, labelPosition, GameAccessors.GetFontSet().WidescreenMenuButtonMedium, Color.White);
							// The click area covers the box and the measured label together, grown
							// by 4 px.
							var textAndFill = fillBounds.UnionedWith(metrics.Measure());
							var clickArea = textAndFill.Expanded(new Vector2(4, 4));
							var hovered = clickArea.Contains(InputHelper.GetCursorPosition());
							var selected = GameLogic.Instance.IniSettings.GetEasyMode() == (i == 1);
							if (hovered)
							{
								SpriteBatch.DrawRectangleBounds(Color.FromHex(0x000B1B), fillBounds);
								SpriteBatch.DrawRectangleOutlineBounds(Color.FromHex(0x10609A), fillBounds, 2);
							}
							else
							{
								SpriteBatch.DrawRectangleOutlineBounds(Color.FromHex(0x143C58), fillBounds, 2);
							}
							if (selected)
							{
								SpriteBatch.DrawTextureAt(hovered ? GameAccessors.GetSpriteSheets().World.RewardSelectedHighlight : GameAccessors.GetSpriteSheets().World.RewardSelected, fillBounds.Min);
							}
							if (hovered)
							{
								// j = 0 to 3 draw the label one pixel off along each axis in the
								// second highlight colour, and j = 4 draws it in place in the
								// first colour on top.
								for (int j = 0; j < 5; j++)
								{
									var offset = Vector2.Zero;
									if (j == 0) { offset = new Vector2(-1f, 0f); }
									else if (j == 1) { offset = new Vector2(+1f, 0f); }
									else if (j == 2) { offset = new Vector2(0f, -1f); }
									else if (j == 3) { offset = new Vector2(0f, +1f); }
									var shadowColor = j == 4 ? StyleFactory.HighlightStyle.FirstColor : StyleFactory.HighlightStyle.SecondColor;
									SpriteBatch.CreateTextOptionsAt(label, labelPosition + offset, GameAccessors.GetFontSet().WidescreenMenuButtonMedium, shadowColor).DrawAndMeasure();
								}
								if (!selected && InputHelper.IsMouseButtonPressed(MouseButton.Left))
								{
									GameLogic.Instance.IniSettings.SetEasyMode(i == 1);
									Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.Select);
								}
							}
							else
							{
								DrawWrappedText(label, labelPosition, GameAccessors.GetFontSet().WidescreenMenuButtonMedium, TextAlignment.Left, int.MaxValue, false, 10000, 1.0f);
							}
						}
					}
					// Debug buttons open the map editor for this mission or for one of its
					// prerequisites, and keep the selection so the panel is still open on return.
					if (DebugFlags.Enabled)
					{
						var origin = new Vector2(460, 1980);
						var enterButton = Drawing.CreateLabeled("Map", origin + new Vector2(1000, 0), new Vector2(45, 80));
						if (enterButton.UpdateAndCheckClick(true, true, null, true))
						{
							selectedMissionID = mission.MissionId;
							ScreenStack.PushScreen(MapEditorScreen.OpenFromMission(mission));
						}
						for (int i = 0; i < mission.Prerequisites.Length; i++)
						{
							enterButton = Drawing.CreateLabeled(i.ToString(), origin + new Vector2(1055 + i * 55, 0), new Vector2(45, 80));
							if (enterButton.UpdateAndCheckClick(true, true, null, true))
							{
								selectedMissionID = mission.MissionId;
								ScreenStack.PushScreen(MapEditorScreen.OpenFromMission(Missions.GetMission(mission.Prerequisites[i])));
							}
						}
					}
				}
			}
			else if (selectedSpecialUnlock.HasValue())
			{

				// The special-unlock popup shows the title and description for the mode just
				// unlocked.
				var bounds = Bounds2.WithSize(1924f, 955f, 796f, 624f);
				SpriteBatch.DrawTextureInBounds(GameAccessors.GetSpriteSheets().World.UnlockedModeDetailsBackground, Color.White, bounds);

				var content = string.Empty;
				var description = string.Empty;
				// A type without a case leaves both texts empty. The Documents description is a
				// format string filled with DebugFlags.DocumentCount.
				switch (selectedSpecialUnlock.GetValue())
				{
					case SpecialUnlockType.Documents:
						content = ResourceStrings.DecodeString(604565604);
						description = String.Format(ResourceStrings.DecodeString(604565577), DebugFlags.DocumentCount);
						break;
					case SpecialUnlockType.Solitaire:
						content = ResourceStrings.DecodeString(604566165);
						description = ResourceStrings.DecodeString(604566268);
						break;
					case SpecialUnlockType.Puzzle:
						content = ResourceStrings.DecodeString(604566512);
						description = ResourceStrings.DecodeString(604566485);
						break;
					case SpecialUnlockType.EnemyFaction:
						content = ResourceStrings.DecodeString(604566751);
						description = ResourceStrings.DecodeString(604566722);
						break;
				}

				DrawWrappedText(content, bounds.Min + new Vector2(396, 518), GameAccessors.GetFontSet().Title, TextAlignment.Center, int.MaxValue, false, 10000, 1.0f);
				// Measured first, then drawn shifted by half its height, as with the mission
				// subtitle.
				var descriptionHeight = DrawWrappedText(description, Vector2.Zero, GameAccessors.GetFontSet().WidescreenMenuButtonMedium, TextAlignment.Left, 700, true, 10000, 1.0f);
				DrawWrappedText(description, bounds.Min + new Vector2(58, 282 + descriptionHeight / 2f), GameAccessors.GetFontSet().WidescreenMenuButtonMedium, TextAlignment.Left, 700, false, 10000, 1.0f);

				// Closing the popup also lets the unlock queue count down again.
				if (PrintMissionOption(ResourceStrings.DecodeString(604567026), bounds.Min + new Vector2(136, 46), true))
				{
					selectedSpecialUnlock = MaybeHelper.None;
					Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.Select);
				}
			}
		}

		// Chapter transition

		if (transitionTime.HasValue() && transitionTime.GetValue() < unlockPopupDisplayTime)
		{
			using (var blend = SpriteBatch.SaveState())
			{
				// During the first 0.5 s the shader gets the progress t / 0.5 as a texture
				// coordinate and the old map in slot 1, and it draws the new map from
				// backgroundClipsTarget over it.
				SpriteBatch.SetShader(GameAccessors.GetSlotTable().TransitionShader);
				SpriteBatch.SetTexCoord(new Vector2(transitionTime.GetValue() / unlockPopupDisplayTime, 0f));
				SpriteBatch.SetTextureSlot(1, background.TakeTarget(true).Texture);
				SpriteBatch.DrawTextureAt(backgroundClipsTarget.TakeTarget(true).Texture, Vector2.Zero);
			}

			// A rectangle sweeps across with the blend. At t = 0.25 s it is centred at 0.655 of
			// the screen width, and once the fraction reaches 0.837, after about 0.41 s, it is no
			// longer drawn.
			var factionUnlockPercent = Utility.Lerp(0.373f, 0.93700004f, transitionTime.GetValue() / unlockPopupDisplayTime);
			if (factionUnlockPercent < 0.837f)
			{
				SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().World.UnlockRectangle, new Vector2(InputHelper.ScreenWidth * factionUnlockPercent - GameAccessors.GetSpriteSheets().World.UnlockRectangle.GetWidth() / 2f, 562f));
			}
		}
		else
		{
			// Outside the blend window the freshly drawn map is composed directly.
			SpriteBatch.DrawTextureAt(background.TakeTarget(true).Texture, Vector2.Zero);
		}

		if (transitionTime.HasValue())
		{
			// The clock advances after composition. The transition ends once it passes 0.5 + 0.75
			// = 1.25 s; during the last 0.75 s the new map shows plainly while the description
			// reveal stays paused.
			transitionTime = (Maybe<float>)(transitionTime.GetValue() + dt);
			if (transitionTime.GetValue() > unlockPopupDisplayTime + unlockTransitionTime)
			{
				transitionTime = MaybeHelper.None;
			}
		}

		var orangeTextColor = Color.FromHex(0x4BA376);
		var whiteTextColor = Color.FromHex(0);

		// Chapter header panel, drawn over the composed map so transitions never blend it.
		SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().World.ChapterBackground, new Vector2(304, 1768));
		// The title is drawn twice, at x 349 and x 350.
		SpriteBatch.CreateTextOptionsAt(chapter.Title.ToUpper(), new Vector2(349, 1844), GameAccessors.GetFontSet().SubTitle, orangeTextColor).WithAdditionalCharacterSpacing(2f, true).Draw();
		SpriteBatch.CreateTextOptionsAt(chapter.Title.ToUpper(), new Vector2(350, 1844), GameAccessors.GetFontSet().SubTitle, orangeTextColor).WithAdditionalCharacterSpacing(2f, true).Draw();
		SpriteBatch.CreateTextOptionsAt(chapter.SubTitle.ToUpper(), new Vector2(361, 1798), GameAccessors.GetFontSet().WidescreenMenuButtonLarge, whiteTextColor).WithAdditionalCharacterSpacing(1f, true).Draw();
		SpriteBatch.DrawRectangleBounds(orangeTextColor, Bounds2.WithSize(new Vector2(324, 695), new Vector2(654f, 2.0f)));
		SpriteBatch.CreateTextOptionsAt(Utility.Uppercase(ResourceStrings.DecodeString(604567011)), new Vector2(650, 668), GameAccessors.GetFontSet().WidescreenMenuButtonHeading, orangeTextColor).WithTransform(Matrix4.Scale(new Vector3(0.9f, 0.97f, 1))).AlignedCenter().Draw();

		// Descriptions 0 to maxObjectives are stacked along negative y from y 1733, so
		// Descriptions must hold at least maxObjectives + 1 entries. Only the last one can be
		// animated.
		if (IsChapterUnlocked(0))
		{
			var missionDescriptionMeasurementPosition = new Vector2(324, 1733);
			for (int i = 0; i <= maxObjectives; i++)
			{
				var missionDescription = chapter.Descriptions[i];

				var descriptionHeaderRevealPercent = 1.0f;
				int render = 10000;
				// The typed reveal applies only to the last shown description, and its clock
				// stands still while a chapter transition runs.
				if (revealUnlockedMission.HasValue() && i == maxObjectives)
				{
					var startFade = revealUnlockedMission.GetValue();
					if (!transitionTime.HasValue())
					{
						revealUnlockedMission = (Maybe<float>)(revealUnlockedMission.GetValue() + dt);
					}
					// Plays once, on the frame the clock crosses 1.25 s.
					if (revealUnlockedMission.GetValue() >= railgunFadeInTime && startFade < railgunFadeInTime)
					{
						Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.FireBoltCount);
					}
					// The header and its rule grow from 0 to 1 between 1.25 s and 2.0 s. The body
					// starts typing 0.8 s after 1.25 s, at one character per 0.01 s: at 2.55 s,
					// render = (2.55 - 1.25 - 0.8) / 0.01 = 50 characters.
					descriptionHeaderRevealPercent = Utility.Scale(revealUnlockedMission.GetValue(), railgunFadeInTime, railgunFadeInTime + unlockTime, 0, 1);
					render = Math.Max(0, (int)((revealUnlockedMission.GetValue() - railgunFadeInTime - 0.8f) / 0.01f));
					// The reveal ends once the count passes the text length, and from then on the
					// description is drawn in full.
					if (render > missionDescription.Length)
					{
						revealUnlockedMission = MaybeHelper.None;
					}
				}
				if (descriptionHeaderRevealPercent > 0)
				{
					// The header text gets up to 11 characters over the first 0.3 of the reveal
					// fraction. At 0.15 the limit is (int)5.5 = 5.
					var rule = (int)Utility.Scale(descriptionHeaderRevealPercent, 0.0f, 0.3f, 0, 11);
					// Each header takes one FormatElapsed draw from mapText after the readouts, so
					// its text stays fixed for the chapter.
					DrawWrappedText(FormatElapsed(mapText), missionDescriptionMeasurementPosition, GameAccessors.GetFontSet().WidescreenMenuButtonHeading, TextAlignment.Left, int.MaxValue, false, rule, 1.0f);

					missionDescriptionMeasurementPosition.Y -= 13;
					SpriteBatch.DrawRectangleBounds(Color.FromHex(0x6F7B83), Bounds2.WithSize(missionDescriptionMeasurementPosition, new Vector2(654f * descriptionHeaderRevealPercent, 2.0f)));
					missionDescriptionMeasurementPosition.Y -= 33;
					// The position moves along by the drawn body height plus 29 px, so the next
					// entry starts past this one.
					missionDescriptionMeasurementPosition.Y -= DrawWrappedText(missionDescription, missionDescriptionMeasurementPosition, GameAccessors.GetFontSet().WidescreenMenuButtonMedium, TextAlignment.Left, 654, false, render, 1.0f) + 29;
				}
			}
		}
		if (DebugFlags.Enabled)
		{
			// Debug buttons open a test mission with its music or the cutscene background editor.
			var origin = new Vector2(2808, 1995);
			var testButton = Drawing.CreateLabeled("Test text box", origin, new Vector2(400, 70));
			if (testButton.UpdateAndCheckClick(true, true, null, true))
			{
				var missionContext = MissionContext.ForMission(MissionID.Z102_AnimationTestMission, false);
				ScreenStack.PushScreen(new MissionScreen(missionContext, Team.Blue, 0ul));
				GameLogic.Instance.Music.PlayMusic(missionContext.ResolveMusic());
			}
			origin = new Vector2(2196, 1995);
			var cutsceneEditor = Drawing.CreateLabeled("Cutscene background editor", origin, new Vector2(600, 70));
			if (cutsceneEditor.UpdateAndCheckClick(true, true, null, true))
			{
				ScreenStack.PushScreen(new CutsceneBackgroundEditorScreen());
			}
		}

		// Three chapter buttons 168 px apart. A locked second chapter shows the locked badge and a
		// locked third chapter the coming-soon badge, each at a fixed position of its own.
		for (var i = 0; i < 3; ++i)
		{
			var position = new Vector2(3566, 1250 - 168 * i);
			var chapterOrdinal = (i + 1).ToString();
			if (chapterIndex == i)
			{
				SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().World.ChapterButtons.Selected, position);
				SpriteBatch.CreateTextOptionsAt(chapterOrdinal, position + new Vector2(73, 60), GameAccessors.GetFontSet().SubMenuOption, Color.FromHex(0x767685)).WithTransform(Matrix4.UniformScale(0.95f)).AlignedCenter().Draw();
			}
			else if (IsChapterUnlocked(i))
			{
				var bounds = Bounds2.WithSize(position, GameAccessors.GetSpriteSheets().World.ChapterButtons.Normal.Size);
				var hovered = bounds.Contains(InputHelper.GetCursorPosition());
				SpriteBatch.DrawTextureAt(hovered ? GameAccessors.GetSpriteSheets().World.ChapterButtons.Hovered : GameAccessors.GetSpriteSheets().World.ChapterButtons.Normal, position);
				SpriteBatch.CreateTextOptionsAt(chapterOrdinal, bounds.Center + new Vector2(0, -8), GameAccessors.GetFontSet().SubMenuOption, hovered ? Color.FromHex(0xD9E7E8) : Color.FromHex(0xCDDBDF)).AlignedCenter().Draw();
				StyleFactory.PlayHoverSound(bounds);
				// Switching chapter selects its first mission not yet achieved, or none, starts
				// the transition with transitionLevel None and cancels any running description
				// reveal.
				if (hovered && InputHelper.IsMouseButtonPressed(MouseButton.Left))
				{
					chapterIndex = i;
					selectedMissionID = MaybeHelper.None;
					foreach (var level in CampaignData.Campaign.Chapters[i].Missions)
					{
						if (!IsMissionAchieved(level, true))
						{
							selectedMissionID = level;
							break;
						}
					}
					Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.WindowPopupOpen);
					ScheduleLevelSelection(MaybeHelper.None);
					revealUnlockedMission = MaybeHelper.None;
				}
			}
			else if (i == 1)
			{
				SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().World.ChapterButtons.Locked, new Vector2(3560.0f, 1090.0f));
			}
			else
			{
				SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().World.ChapterButtons.ComingSoon, new Vector2(3560.0f, 924.0f));
			}
		}

		// The highlight alpha for the icon of the mode just unlocked ramps from 0 to 1 over 0.75 s
		// after the popup opens. The other icons are drawn in plain white.
		var unlockStyleHighlightColor = Color.White.WithAlpha(Utility.Scale(unlocked, 0.0f, unlockStylePopupDisplayTime, 0.0f, 1.0f));
		unlocked += dt;
		if (IsSpecialUnlockAchieved(SpecialUnlockType.Documents))
		{
			// Each unlocked mode icon swaps to its hovered sprite under the cursor and opens its
			// screen on a left press.
			var hovered = ConnectDialogueUnlockBounds.ContainsPoint(InputHelper.GetCursorPosition());
			var icon = hovered ? GameAccessors.GetSpriteSheets().World.UnlockedSpecialModes.ConnectDialogueButtonHovered : GameAccessors.GetSpriteSheets().World.UnlockedSpecialModes.ConnectDialogueButton;
			var color = selectedSpecialUnlock == SpecialUnlockType.Documents ? unlockStyleHighlightColor : Color.White;

			SpriteBatch.DrawTexture(icon, color, icon.DrawingOrigin);
			StyleFactory.PlayHoverSoundForArea(ConnectDialogueUnlockBounds);
			if (hovered && InputHelper.IsMouseButtonPressed(MouseButton.Left))
			{
				ScreenStack.PushScreen(new MainMenuScreen());
				Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.WindowPopupOpen);
			}
		}
		if (IsSpecialUnlockAchieved(SpecialUnlockType.Solitaire))
		{
			var hovered = SolitaireUnlockBounds.ContainsPoint(InputHelper.GetCursorPosition());
			var icon = hovered ? GameAccessors.GetSpriteSheets().World.UnlockedSpecialModes.SolitaireButtonHovered : GameAccessors.GetSpriteSheets().World.UnlockedSpecialModes.SolitaireButton;
			var color = selectedSpecialUnlock == SpecialUnlockType.Solitaire ? unlockStyleHighlightColor : Color.White;

			SpriteBatch.DrawTexture(icon, color, icon.DrawingOrigin);
			StyleFactory.PlayHoverSoundForArea(SolitaireUnlockBounds);
			if (hovered && InputHelper.IsMouseButtonPressed(MouseButton.Left))
			{
				// Until solitaire is marked finished, clicking opens a story screen and fades the
				// music out instead of starting the game.
				if (!GameLogic.Instance.IniSettings.GetSolitaireFinished())
				{
					ScreenStack.PushScreen(new StoryScreen(ResourceStrings.DecodeString(604566789), MaybeHelper.None, true, true), Transitions.SlideUpTransition, Transitions.FadeOutTransition);
					GameLogic.Instance.Music.FadeOut();
					Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.WindowPopupOpen);
				}
				else
				{
					ScreenStack.PushScreen(new SolitaireScreen(), Transitions.SlideUpTransition, Transitions.FadeInTransition);
					GameLogic.Instance.Music.PlayMusic(GameAccessors.GetSoundBank().ScreenNames.Solitaire);
					Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.WindowPopupOpen);
				}
			}
		}
		if (IsSpecialUnlockAchieved(SpecialUnlockType.Puzzle))
		{
			var hovered = RadioPuzzleUnlockBounds.ContainsPoint(InputHelper.GetCursorPosition());

			// The total counts puzzle missions from CampaignData plus enabled catalog puzzles, and
			// the solved count is catalog puzzles with a saved score. While the total is larger
			// the icon alternates: rainbowTime grows by 1.5 per second and wraps at 1, so each
			// sprite shows for about 0.33 s.
			var solvedPuzzleCount = PuzzleCatalog.EnumeratePuzzleIds().Where(it => GameLogic.Instance.IniSettings.GetPuzzleScore(it).HasValue()).Count();
			var allPuzzlesSolved = CampaignData.CountPuzzleMissions() + PuzzleCatalog.EnumeratePuzzleIds().Where(it => PuzzleCatalog.GetPuzzle(it).IsEnabled).Count();

			StyleFactory.PlayHoverSoundForArea(RadioPuzzleUnlockBounds);

			Texture icon;
			if (allPuzzlesSolved > solvedPuzzleCount)
			{
				rainbowTime = Utility.Repeat(rainbowTime + dt * 1.5f, 1.0f);

				if (hovered)
				{
					icon = rainbowTime > 0.5f ? GameAccessors.GetSpriteSheets().World.UnlockedSpecialModes.RainRadioPuzzleButtonHovered : GameAccessors.GetSpriteSheets().World.UnlockedSpecialModes.MixedRadioPuzzleButtonHovered;
				}
				else
				{
					icon = rainbowTime > 0.5f ? GameAccessors.GetSpriteSheets().World.UnlockedSpecialModes.RainRadioPuzzleButton : GameAccessors.GetSpriteSheets().World.UnlockedSpecialModes.MixedRadioPuzzleButton;
				}
			}
			else
			{
				if (hovered)
				{
					icon = GameAccessors.GetSpriteSheets().World.UnlockedSpecialModes.SolvedRadioPuzzleButtonHovered;
				}
				else
				{
					icon = GameAccessors.GetSpriteSheets().World.UnlockedSpecialModes.SolvedRadioPuzzleButton;
				}
			}
			var color = selectedSpecialUnlock == SpecialUnlockType.Puzzle ? unlockStyleHighlightColor : Color.White;

			SpriteBatch.DrawTexture(icon, color, icon.DrawingOrigin);
			if (hovered && InputHelper.IsMouseButtonPressed(MouseButton.Left))
			{
				ScreenStack.PushScreen(new RadioPuzzleScreen(), Transitions.SlideUpTransition, Transitions.FadeInTransition);
				GameLogic.Instance.Music.PlayMusic(GameAccessors.GetSoundBank().ScreenNames.RadioPuzzle);
				Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.WindowPopupOpen);
			}
		}
		// The early return after exiting skips the Escape handling for this frame.
		var exitSceneButton = StyleFactory.MakeButton(GameAccessors.GetSpriteSheets().World.MainMenuButton, GameAccessors.GetSpriteSheets().World.MainMenuButtonHovered, null, new Vector2(3714, 2170));
		if (exitSceneButton.UpdateAndCheckClick(true, true, null, true))
		{
			ExitToMainMenu();
			return;
		}

		// Escape closes one layer at a time: the mission panel first, then the special popup. It
		// leaves the screen only when neither is open.
		if (InputHelper.IsKeyPressed(Key.ESCAPE))
		{
			if (selectedMissionID.HasValue())
			{
				selectedMissionID = MaybeHelper.None;
			}
			else if (selectedSpecialUnlock.HasValue())
			{
				selectedSpecialUnlock = MaybeHelper.None;
			}
			else
			{
				ExitToMainMenu();
			}
		}
	}

	/// <summary>
	/// Takes exactly one NextChance and three NextInt values from random, in that order, and fills
	/// a decoded format string with them. Because the count is fixed, later values from the same
	/// generator stay the same from frame to frame.
	/// </summary>
	public static string FormatElapsed(Xorshift128Plus random)
	{
		return string.Format(ResourceStrings.DecodeString(604566900), random.NextChance(0.3f) ? ResourceStrings.DecodeString(604566864) : string.Empty, random.NextInt(0, 100), string.Empty, random.NextInt(0, 100), string.Empty, random.NextInt(0, 100));
	}

	/// <summary>
	/// Pops every screen above the root, switches to the menu music and plays the close sound.
	/// </summary>
	private void ExitToMainMenu()
	{
		ScreenStack.PopToRoot(Transitions.SlideUpTransition, Transitions.FadeInTransition);
		GameLogic.Instance.Music.PlayMusic(GameAccessors.GetSoundBank().ScreenNames.Menu);
		Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.WindowPopupClose);
	}

	/// <summary>
	/// True for a mission whose UnlockType is Puzzle and that IsMissionDone does not report as
	/// done.
	/// </summary>
	private bool IsBonusMission(MissionID missionID)
	{
		return Missions.GetMission(missionID).UnlockType == SpecialUnlockType.Puzzle && !GameLogic.Instance.IniSettings.IsMissionDone(missionID);
	}

	/// <summary>
	/// selectedMissionID must have a value. The practice variant runs first while its story is
	/// unseen, and easy mode applies only to missions with OffersEasyMode. When the footnote
	/// story is unseen, it plays first and receives the mission screen to open next, and progress
	/// is recorded only on the direct path.
	/// </summary>
	private void ReplayMission()
	{
		var mission = Missions.GetMission(selectedMissionID.GetValue());
		// The variant context is used when the mission lists prerequisites and
		// ArePrerequisitesCompleted is false. A mission without prerequisites always gets the
		// plain context.
		var showPracticeStoryMode = mission.Prerequisites.Length > 0 && !GameLogic.Instance.IniSettings.ArePrerequisitesCompleted(mission.MissionId);
		// A saved easy-mode choice is ignored for missions without OffersEasyMode.
		var easyMode = mission.OffersEasyMode ? GameLogic.Instance.IniSettings.GetEasyMode() : false;
		var missionContext = showPracticeStoryMode ? MissionContext.ForVariant(mission.MissionId, true, easyMode) : MissionContext.ForMission(mission.MissionId, easyMode);
		var missionScreen = new MissionScreen(missionContext, Team.Blue, 0ul);

		if (mission.Footnote.HasValue() && !GameLogic.Instance.IniSettings.IsMissionStorySeen(mission.MissionId, true))
		{
			ScreenStack.PushScreen(new StoryScreen(mission.Footnote.GetValue(), missionScreen, false, true), Transitions.SlideUpTransition, Transitions.FadeOutTransition);
			GameLogic.Instance.Music.FadeOut();
			Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.WindowPopupOpen);
		}
		else
		{
			// The direct path starts the mission music from the context instead of fading the
			// music out.
			ScreenStack.PushScreen(missionScreen, Transitions.SlideUpTransition, Transitions.FadeInTransition);
			GameLogic.Instance.Analytics.LogMissionStart(missionContext.ResolveMission(), 0, missionContext.CarryOverUnits);
			GameLogic.Instance.Music.PlayMusic(missionScreen.Context.ResolveMusic());
			Audio.PlayOnce(GameAccessors.GetSoundBank().Sfx.UI.WindowPopupOpen);
		}
	}

	/// <summary>
	/// Draws one option slot and returns true on a frame with a left press inside it. A disabled
	/// option is never hovered, so it never returns true and never plays the hover sound. Every
	/// call in this file passes true.
	/// </summary>
	private bool PrintMissionOption(string text, Vector2 position, bool enabled)
	{
		var bounds = Bounds2.WithSize(position, GameAccessors.GetSpriteSheets().World.OptionSlotSegment.Size);
		var hovered = enabled && bounds.Contains(InputHelper.GetCursorPosition());
		if (enabled)
		{
			StyleFactory.PlayHoverSound(bounds);
		}
		if (hovered)
		{
			SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().World.OptionSlotOverlay, position);
		}
		else
		{
			var tint = Color.White.WithAlpha(enabled ? 1f : 0.5f);
			SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().World.OptionSlotSegment, tint, position);
			SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().World.OptionSlotBorders, tint, position);
			SpriteBatch.DrawRotatedTexture(GameAccessors.GetSpriteSheets().World.OptionSlotBorders, tint, position, QuarterRotations.None, Mirror.Y);
		}
		StyleFactory.DrawText(text.ToUpper(), bounds.Center + new Vector2(0f, -12f), TextAlignment.Center, enabled ? StyleFactory.HighlightStyle : StyleFactory.GhostStyle, TextAlign.Middle, false, true, false);
		return hovered && InputHelper.IsMouseButtonPressed(MouseButton.Left);
	}

	/// <summary>
	/// Same contract as PrintMissionOption, but it uses the OptionButton sprite both for its bounds
	/// and for drawing.
	/// </summary>
	private bool PrintPlayButton(string text, Vector2 position, bool enabled)
	{
		var bounds = Bounds2.WithSize(position, GameAccessors.GetSpriteSheets().World.OptionButton.Size);
		var hovered = enabled && bounds.Contains(InputHelper.GetCursorPosition());
		if (enabled)
		{
			StyleFactory.PlayHoverSound(bounds);
		}
		if (hovered)
		{
			SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().World.OptionButtonHovered, position);
		}
		else
		{
			var tint = Color.White.WithAlpha(enabled ? 1f : 0.5f);
			SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().World.OptionButton, tint, position);
		}
		StyleFactory.DrawText(text.ToUpper(), bounds.Center + new Vector2(0f, -12f), TextAlignment.Center, enabled ? StyleFactory.HighlightStyle : StyleFactory.GhostStyle, TextAlign.Middle, false, true, false);
		return hovered && InputHelper.IsMouseButtonPressed(MouseButton.Left);
	}

	/// <summary>
	/// With measureOnly it returns the wrapped height without drawing. Otherwise it draws four dark
	/// copies one pixel off along each axis, then the light copy in place, and returns the height
	/// of that last draw. charCount caps the characters rendered, and opacity scales the alpha of
	/// both colours.
	/// </summary>
	public static float DrawWrappedText(string objectives, Vector2 position, FontBounds font, TextAlignment alignment, int wrapWidth, bool measureOnly, int charCount, float opacity)
	{
		var backgroundColor = Color.FromHex(0x83929B).WithAlpha(opacity);
		var highlightColor = Color.FromHex(0x111B32).WithAlpha(opacity);

		var options = SpriteBatch.CreateTextOptionsAt(objectives, position, font, backgroundColor);
		options = options.WithAlignment(alignment);
		options = options.WithWrapWidth(wrapWidth);
		options = options.WithLineSpacing(1.4f);
		options = options.WithDoubleNewlineSpacing(0.5f);
		options = options.WithRenderCharCount(charCount);

		// Callers use this measuring pass first to offset text by half its own height.
		if (measureOnly)
		{
			return options.Measure().Height;
		}

		options = options.WithColor(highlightColor);
		options = options.WithPosition(position + new Vector2(-1f, 0f));
		options.Draw();
		options = options.WithColor(highlightColor);
		options = options.WithPosition(position + new Vector2(+1f, 0f));
		options.Draw();
		options = options.WithColor(highlightColor);
		options = options.WithPosition(position + new Vector2(0f, -1f));
		options.Draw();
		options = options.WithColor(highlightColor);
		options = options.WithPosition(position + new Vector2(0f, +1f));
		options.Draw();
		options = options.WithColor(backgroundColor);
		options = options.WithPosition(position);
		return options.DrawAndMeasure().Height;
	}
}
