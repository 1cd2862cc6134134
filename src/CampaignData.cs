/*
 * Builds the campaign's fixed layout and walks it for display. Initialize fills the shared
 * Campaign with three chapters. Then, through AddMission, it edits each mission object that
 * Missions.GetMission returns and appends that mission's ID to a chapter's list, so the call order
 * inside a chapter is the display order. EnumerateMissions and CountPuzzleMissions read those
 * lists back together with saved progress from GameLogic.Instance.IniSettings, so both need
 * Initialize to have run first. The branch and deps indices set on each mission only matter as
 * differences between neighbours in one chapter's list.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Campaign layout: the chapters and the missions placed in them.
/// </summary>
public static class CampaignData
{
	/// <summary>
	/// Holds the result of Initialize. It is null until the first call and is replaced by a new
	/// object on each call, so a reference kept from an earlier call still shows the old chapter
	/// lists.
	/// </summary>
	public static Campaign Campaign;

	/// <summary>
	/// Rebuilds the campaign from scratch. Missions come from Missions.GetMission and are changed
	/// in place, so running this again overwrites their fields. The sprite sheets and sound bank are
	/// dereferenced here and must already exist.
	/// </summary>
	public static void Initialize()
	{
		// Each run gets a new Campaign object, but the mission objects from GetMission are not
		// replaced, so values a call below does not set stay from the earlier run.
		Campaign = new Campaign();

		// Chapter 1
		Chapter chapter = new Chapter();
		// Adding each chapter before filling it fixes its position: this one is index 0, the next
		// is 1 and the third is 2. These are the chapterIx values the AddMission calls below use.
		Campaign.Chapters.Add(chapter);
		chapter.Title = ResourceStrings.DecodeString(604558780);
		chapter.SubTitle = ResourceStrings.DecodeString(604558764);
		chapter.Backgrounds = GameAccessors.GetSpriteSheets().Content.Texts.DiplomaticIntro1;
		// Each chapter gets exactly three description strings, kept in the order written here.
		chapter.Descriptions = new[]{ ResourceStrings.DecodeString(604558729), ResourceStrings.DecodeString(604558909), ResourceStrings.DecodeString(604559360) };
		
		// Chapter 2
		chapter = new Chapter();
		Campaign.Chapters.Add(chapter);
		chapter.Title = ResourceStrings.DecodeString(604559879);
		chapter.SubTitle = ResourceStrings.DecodeString(604559991);
		chapter.Backgrounds = GameAccessors.GetSpriteSheets().Content.Texts.DiplomaticIntro2;
		chapter.Descriptions = new[]{ ResourceStrings.DecodeString(604559956), ResourceStrings.DecodeString(604560801), ResourceStrings.DecodeString(604560962) };
		
		// Chapter 3
		chapter = new Chapter();
		Campaign.Chapters.Add(chapter);
		chapter.Title = ResourceStrings.DecodeString(604553324);
		chapter.SubTitle = ResourceStrings.DecodeString(604553308);
		chapter.Backgrounds = GameAccessors.GetSpriteSheets().Content.Texts.DiplomaticIntro3;
		chapter.Descriptions = new[]{ ResourceStrings.DecodeString(604553661), ResourceStrings.DecodeString(604553969), ResourceStrings.DecodeString(604554100) };

		// The arguments are, in order: chapter index, branch index, deps index, map position,
		// zoom, image set, mission ID, optional footnote, title, music, a date string for
		// DateTime.Parse, description, a Difficulty, a DetailLevel, an optional integer, subtitle,
		// unlock type and prerequisite IDs. Each call appends to its chapter's list, so calls must
		// stay in display order. This first mission stores the six T_ IDs as its Prerequisites;
		// most later missions pass an empty array.
		AddMission(Campaign, 0, 0, -1, new Vector2(3040f, 847f), 0f, GameAccessors.GetSpriteSheets().Content.Images.FeaturedImages, MissionID.C101, ResourceStrings.DecodeString(604554665), ResourceStrings.DecodeString(604554655), GameAccessors.GetSoundBank().Sounds.Headline, ResourceStrings.DecodeString(604554636), ResourceStrings.DecodeString(604554751), Difficulty.Normal, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604554723), SpecialUnlockType.None, new MissionID[]{ MissionID.T_Move, MissionID.T_Attack, MissionID.T_MoveAndAttack, MissionID.T_Camouflage, MissionID.T_MoveInfantry, MissionID.T_ControlPoints });
		// C102 has branch 1 after C101's branch 0, so EnumerateMissions flags a branch change for
		// it. Both share deps 0, so no deps change is flagged. Its Documents unlock is reported as
		// soon as the mission is not locked.
		AddMission(Campaign, 0, 1, 0, new Vector2(2942f, 849f), 0f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C102, ResourceStrings.DecodeString(604554535), ResourceStrings.DecodeString(604554517), GameAccessors.GetSoundBank().Sounds.EncryptedChannel, ResourceStrings.DecodeString(604554636), ResourceStrings.DecodeString(604554751), Difficulty.Normal, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604554506), SpecialUnlockType.Documents, new MissionID[0]);
		// Passing MaybeHelper.None as the footnote leaves the mission's existing Footnote
		// untouched instead of clearing it. The same holds for every call below that passes None
		// in that position.
		AddMission(Campaign, 0, 1, 0, new Vector2(2831f, 865f), 0f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C111, MaybeHelper.None, ResourceStrings.DecodeString(604554575), GameAccessors.GetSoundBank().Sounds.SOS, ResourceStrings.DecodeString(604554940), ResourceStrings.DecodeString(604554751), Difficulty.Normal, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604554927), SpecialUnlockType.None, new MissionID[]{ MissionID.T_RulerTool });
		// A Solitaire unlock, like Documents, needs no completion check in EnumerateMissions.
		AddMission(Campaign, 0, 1, 0, new Vector2(2722f, 895f), 0f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C112, MaybeHelper.None, ResourceStrings.DecodeString(604554987), GameAccessors.GetSoundBank().Sounds.RadioInterception, ResourceStrings.DecodeString(604554968), ResourceStrings.DecodeString(604554751), Difficulty.Normal, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604554927), SpecialUnlockType.Solitaire, new MissionID[]{ MissionID.T_MoveHelicopter });
		// The deps index goes from 0 to 1 here while the branch stays 1, so this mission gets a
		// deps change flag but no branch change flag.
		AddMission(Campaign, 0, 1, 1, new Vector2(2616f, 941f), 0f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C113, MaybeHelper.None, ResourceStrings.DecodeString(604554955), GameAccessors.GetSoundBank().Sounds.Transmission, ResourceStrings.DecodeString(604554808), ResourceStrings.DecodeString(604554751), Difficulty.Hard, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604554795), SpecialUnlockType.None, new MissionID[0]);
		// A Puzzle unlock is only reported once IsMissionDone is true for the mission. Each
		// completed one adds one to CountPuzzleMissions.
		AddMission(Campaign, 0, 1, 1, new Vector2(2517f, 1001f), 0f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C121, MaybeHelper.None, ResourceStrings.DecodeString(604554849), GameAccessors.GetSoundBank().Sounds.LightningStrike, ResourceStrings.DecodeString(604554838), ResourceStrings.DecodeString(604554751), Difficulty.Normal, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604554795), SpecialUnlockType.Puzzle, new MissionID[0]);
		AddMission(Campaign, 0, 1, 1, new Vector2(2425f, 1075f), 0f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C122, MaybeHelper.None, ResourceStrings.DecodeString(604554817), GameAccessors.GetSoundBank().Sounds.SOS, ResourceStrings.DecodeString(604555190), ResourceStrings.DecodeString(604554751), Difficulty.Hard, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604554927), SpecialUnlockType.None, new MissionID[0]);
		// Branch 2 with deps 1 after C122's branch 1 and deps 1, so only the branch flag is set.
		AddMission(Campaign, 0, 2, 1, new Vector2(2346f, 1160f), 0f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C123, ResourceStrings.DecodeString(604555169), ResourceStrings.DecodeString(604555158), GameAccessors.GetSoundBank().Sounds.EncryptedChannel, ResourceStrings.DecodeString(604555143), ResourceStrings.DecodeString(604554751), Difficulty.Normal, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604554795), SpecialUnlockType.Puzzle, new MissionID[0]);
		// The branch stays 2 and deps moves to 2, so only the deps flag is set. This call also
		// switches to the AlternateImages set.
		AddMission(Campaign, 0, 2, 2, new Vector2(2275f, 1265f), -10f, GameAccessors.GetSpriteSheets().Content.Images.AlternateImages, MissionID.C132, MaybeHelper.None, ResourceStrings.DecodeString(604555254), GameAccessors.GetSoundBank().Sounds.Transmission, ResourceStrings.DecodeString(604555239), ResourceStrings.DecodeString(604554751), Difficulty.Normal, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604555222), SpecialUnlockType.None, new MissionID[0]);
		// This is the last call with chapter index 0, so C133 closes chapter 1's list of ten
		// missions.
		AddMission(Campaign, 0, 2, 2, new Vector2(2213f, 1393f), -15f, GameAccessors.GetSpriteSheets().Content.Images.AlternateImages, MissionID.C133, MaybeHelper.None, ResourceStrings.DecodeString(604555026), GameAccessors.GetSoundBank().Sounds.RadioInterception, ResourceStrings.DecodeString(604555011), ResourceStrings.DecodeString(604554751), Difficulty.Expert, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604555122), SpecialUnlockType.Puzzle, new MissionID[0]);

		// Chapter index 1 starts a new list, so this mission gets no change flags even though its
		// deps index differs from C133's. Comparisons never cross chapters.
		AddMission(Campaign, 1, 0, 0, new Vector2(2618f, 1450f), 0f, GameAccessors.GetSpriteSheets().Content.Images.FeaturedImages, MissionID.C211A, ResourceStrings.DecodeString(604555442), ResourceStrings.DecodeString(604555424), GameAccessors.GetSoundBank().Sounds.LightningStrike, ResourceStrings.DecodeString(604555409), ResourceStrings.DecodeString(604555392), Difficulty.Normal, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604555510), SpecialUnlockType.None, new MissionID[0]);
		// DetailLevel.High is stored in ArtSet. In this chapter only C212A and C213A pass High;
		// every other mission here passes Low.
		AddMission(Campaign, 1, 0, 0, new Vector2(2535f, 1461f), 0f, GameAccessors.GetSpriteSheets().Content.Images.FeaturedImages, MissionID.C212A, MaybeHelper.None, ResourceStrings.DecodeString(604555313), GameAccessors.GetSoundBank().Sounds.EncryptedChannelIntelligence, ResourceStrings.DecodeString(604555409), ResourceStrings.DecodeString(604555392), Difficulty.Normal, DetailLevel.High, MaybeHelper.None, ResourceStrings.DecodeString(604555302), SpecialUnlockType.None, new MissionID[0]);
		// A plain integer in the optional-integer position is converted to Maybe<int> and lands in
		// IntelImage. The values 0 to 4 appear on five missions in total, and all others pass
		// None.
		AddMission(Campaign, 1, 0, 0, new Vector2(2456f, 1468f), 0f, GameAccessors.GetSpriteSheets().Content.Images.FeaturedImages, MissionID.C213A, MaybeHelper.None, ResourceStrings.DecodeString(604555361), GameAccessors.GetSoundBank().Sounds.EncryptedChannelIntelligence, ResourceStrings.DecodeString(604555409), ResourceStrings.DecodeString(604555392), Difficulty.Normal, DetailLevel.High, 0, ResourceStrings.DecodeString(604555350), SpecialUnlockType.None, new MissionID[0]);
		// Branch and deps both move from 0 to 1 here, so both flags are set.
		AddMission(Campaign, 1, 1, 1, new Vector2(2468f, 701f), -10f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C221, ResourceStrings.DecodeString(604555670), ResourceStrings.DecodeString(604555652), GameAccessors.GetSoundBank().Sounds.Headline, ResourceStrings.DecodeString(604555409), ResourceStrings.DecodeString(604554751), Difficulty.Normal, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604555765), SpecialUnlockType.Puzzle, new MissionID[0]);
		AddMission(Campaign, 1, 1, 1, new Vector2(2415f, 800f), -15f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C222, MaybeHelper.None, ResourceStrings.DecodeString(604555564), GameAccessors.GetSoundBank().Sounds.EncryptedChannel, ResourceStrings.DecodeString(604555549), ResourceStrings.DecodeString(604554751), Difficulty.Normal, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604555532), SpecialUnlockType.None, new MissionID[0]);
		AddMission(Campaign, 1, 1, 1, new Vector2(2372f, 902f), -15f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C223, MaybeHelper.None, ResourceStrings.DecodeString(604555585), GameAccessors.GetSoundBank().Sounds.SOS, ResourceStrings.DecodeString(604555958), ResourceStrings.DecodeString(604554751), Difficulty.Normal, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604555222), SpecialUnlockType.Puzzle, new MissionID[]{ MissionID.T_Airstrikes });
		AddMission(Campaign, 1, 1, 1, new Vector2(2343f, 1007f), -20f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C233, MaybeHelper.None, ResourceStrings.DecodeString(604555937), GameAccessors.GetSoundBank().Sounds.RadioInterception, ResourceStrings.DecodeString(604555926), ResourceStrings.DecodeString(604554751), Difficulty.Hard, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604555905), SpecialUnlockType.None, new MissionID[0]);
		// The branch moves from 1 to 2 while deps stays 1, so only the branch flag is set.
		AddMission(Campaign, 1, 2, 1, new Vector2(2820f, 1837f), 0f, GameAccessors.GetSpriteSheets().Content.Images.FeaturedImages, MissionID.C232, ResourceStrings.DecodeString(604555995), ResourceStrings.DecodeString(604555977), GameAccessors.GetSoundBank().Sounds.Transmission, ResourceStrings.DecodeString(604555926), ResourceStrings.DecodeString(604555392), Difficulty.Normal, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604555838), SpecialUnlockType.None, new MissionID[0]);
		AddMission(Campaign, 1, 2, 1, new Vector2(2711f, 1812f), 0f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C241, ResourceStrings.DecodeString(604555900), ResourceStrings.DecodeString(604555890), GameAccessors.GetSoundBank().Sounds.LightningStrike, ResourceStrings.DecodeString(604555875), ResourceStrings.DecodeString(604555858), Difficulty.Normal, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604556209), SpecialUnlockType.Puzzle, new MissionID[0]);
		AddMission(Campaign, 1, 2, 1, new Vector2(2602f, 1765f), 0f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C242, MaybeHelper.None, ResourceStrings.DecodeString(604556282), GameAccessors.GetSoundBank().Sounds.SOS, ResourceStrings.DecodeString(604556267), ResourceStrings.DecodeString(604555858), Difficulty.Normal, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604556209), SpecialUnlockType.None, new MissionID[0]);
		AddMission(Campaign, 1, 2, 1, new Vector2(2505f, 1692f), 2f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C243, MaybeHelper.None, ResourceStrings.DecodeString(604556250), GameAccessors.GetSoundBank().Sounds.EncryptedChannel, ResourceStrings.DecodeString(604556235), ResourceStrings.DecodeString(604555858), Difficulty.Expert, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604556090), SpecialUnlockType.Puzzle, new MissionID[0]);
		// Branch 3 and deps 2 after branch 2 and deps 1 set both flags. This group closes chapter
		// 2 at fourteen missions.
		AddMission(Campaign, 1, 3, 2, new Vector2(2328f, 1114f), -25f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C251, ResourceStrings.DecodeString(604556143), ResourceStrings.DecodeString(604556125), GameAccessors.GetSoundBank().Sounds.Headline, ResourceStrings.DecodeString(604556114), ResourceStrings.DecodeString(604554751), Difficulty.Normal, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604556477), SpecialUnlockType.None, new MissionID[0]);
		AddMission(Campaign, 1, 3, 2, new Vector2(2325f, 1234f), -30f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C252, MaybeHelper.None, ResourceStrings.DecodeString(604556416), GameAccessors.GetSoundBank().Sounds.Transmission, ResourceStrings.DecodeString(604556529), ResourceStrings.DecodeString(604554751), Difficulty.Normal, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604555222), SpecialUnlockType.Puzzle, new MissionID[0]);
		AddMission(Campaign, 1, 3, 2, new Vector2(2272f, 1425f), -15f, GameAccessors.GetSpriteSheets().Content.Images.AlternateImages, MissionID.C253, MaybeHelper.None, ResourceStrings.DecodeString(604556512), GameAccessors.GetSoundBank().Sounds.RadioInterception, ResourceStrings.DecodeString(604556497), ResourceStrings.DecodeString(604554751), Difficulty.Normal, DetailLevel.Low, MaybeHelper.None, ResourceStrings.DecodeString(604556477), SpecialUnlockType.None, new MissionID[0]);

		// Every mission in chapter 3 passes DetailLevel.High. The first six share branch 0 and
		// deps 0, so none of them is flagged.
		AddMission(Campaign, 2, 0, 0, new Vector2(2702f, 792f), 0f, GameAccessors.GetSpriteSheets().Content.Images.FeaturedImages, MissionID.C311A, ResourceStrings.DecodeString(604556480), ResourceStrings.DecodeString(604556342), GameAccessors.GetSoundBank().Sounds.EncryptedChannelIntelligence, ResourceStrings.DecodeString(604556497), ResourceStrings.DecodeString(604555392), Difficulty.Normal, DetailLevel.High, MaybeHelper.None, ResourceStrings.DecodeString(604556327), SpecialUnlockType.None, new MissionID[0]);
		AddMission(Campaign, 2, 0, 0, new Vector2(2640f, 856f), -5f, GameAccessors.GetSpriteSheets().Content.Images.FeaturedImages, MissionID.C312A, MaybeHelper.None, ResourceStrings.DecodeString(604556388), GameAccessors.GetSoundBank().Sounds.EncryptedChannelIntelligence, ResourceStrings.DecodeString(604556373), ResourceStrings.DecodeString(604555392), Difficulty.Normal, DetailLevel.High, 1, ResourceStrings.DecodeString(604556327), SpecialUnlockType.None, new MissionID[0]);
		AddMission(Campaign, 2, 0, 0, new Vector2(2581f, 923f), -5f, GameAccessors.GetSpriteSheets().Content.Images.FeaturedImages, MissionID.C313A, MaybeHelper.None, ResourceStrings.DecodeString(604556356), GameAccessors.GetSoundBank().Sounds.EncryptedChannelIntelligence, ResourceStrings.DecodeString(604556725), ResourceStrings.DecodeString(604555392), Difficulty.Normal, DetailLevel.High, 2, ResourceStrings.DecodeString(604556327), SpecialUnlockType.None, new MissionID[0]);
		AddMission(Campaign, 2, 0, 0, new Vector2(2520f, 999f), -5f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C321, ResourceStrings.DecodeString(604556708), ResourceStrings.DecodeString(604556698), GameAccessors.GetSoundBank().Sounds.EncryptedChannel, ResourceStrings.DecodeString(604556683), ResourceStrings.DecodeString(604554751), Difficulty.Hard, DetailLevel.High, MaybeHelper.None, ResourceStrings.DecodeString(604554795), SpecialUnlockType.Puzzle, new MissionID[0]);
		AddMission(Campaign, 2, 0, 0, new Vector2(2452f, 1087f), -5f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C322, MaybeHelper.None, ResourceStrings.DecodeString(604556794), GameAccessors.GetSoundBank().Sounds.Transmission, ResourceStrings.DecodeString(604556779), ResourceStrings.DecodeString(604554751), Difficulty.Normal, DetailLevel.High, 3, ResourceStrings.DecodeString(604554795), SpecialUnlockType.None, new MissionID[0]);
		AddMission(Campaign, 2, 0, 0, new Vector2(2394f, 1168f), -10f, GameAccessors.GetSpriteSheets().Content.Images.FeaturedImages, MissionID.C323, ResourceStrings.DecodeString(604556762), ResourceStrings.DecodeString(604556744), GameAccessors.GetSoundBank().Sounds.LightningStrike, ResourceStrings.DecodeString(604556779), ResourceStrings.DecodeString(604555392), Difficulty.Normal, DetailLevel.High, MaybeHelper.None, ResourceStrings.DecodeString(604556601), SpecialUnlockType.None, new MissionID[0]);
		// The branch moves to 1 while deps stays 0. The next call then moves deps to 1 with the
		// branch unchanged, which shows the two flags are set independently.
		AddMission(Campaign, 2, 1, 0, new Vector2(2690f, 1480f), 0f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C331, ResourceStrings.DecodeString(604556657), ResourceStrings.DecodeString(604556647), GameAccessors.GetSoundBank().Sounds.SOS, ResourceStrings.DecodeString(604556779), ResourceStrings.DecodeString(604555858), Difficulty.Expert, DetailLevel.High, MaybeHelper.None, ResourceStrings.DecodeString(604556628), SpecialUnlockType.Puzzle, new MissionID[0]);
		AddMission(Campaign, 2, 1, 1, new Vector2(2853f, 1273f), -10f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C332, MaybeHelper.None, ResourceStrings.DecodeString(604556947), GameAccessors.GetSoundBank().Sounds.EncryptedChannel, ResourceStrings.DecodeString(604556928), ResourceStrings.DecodeString(604555858), Difficulty.Normal, DetailLevel.High, 4, ResourceStrings.DecodeString(604556628), SpecialUnlockType.None, new MissionID[0]);
		AddMission(Campaign, 2, 1, 1, new Vector2(2952f, 1039f), -20f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C333, MaybeHelper.None, ResourceStrings.DecodeString(604557043), GameAccessors.GetSoundBank().Sounds.Headline, ResourceStrings.DecodeString(604557024), ResourceStrings.DecodeString(604555858), Difficulty.Normal, DetailLevel.High, MaybeHelper.None, ResourceStrings.DecodeString(604556628), SpecialUnlockType.Puzzle, new MissionID[0]);
		AddMission(Campaign, 2, 2, 1, new Vector2(2337f, 1255f), -5f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C341, ResourceStrings.DecodeString(604557011), ResourceStrings.DecodeString(604556993), GameAccessors.GetSoundBank().Sounds.SOS, ResourceStrings.DecodeString(604556854), ResourceStrings.DecodeString(604554751), Difficulty.Hard, DetailLevel.High, MaybeHelper.None, ResourceStrings.DecodeString(604556833), SpecialUnlockType.None, new MissionID[0]);
		AddMission(Campaign, 2, 2, 2, new Vector2(2280f, 1354f), -5f, GameAccessors.GetSpriteSheets().Content.Images.StandardImages, MissionID.C342, MaybeHelper.None, ResourceStrings.DecodeString(604556906), GameAccessors.GetSoundBank().Sounds.Transmission, ResourceStrings.DecodeString(604556891), ResourceStrings.DecodeString(604554751), Difficulty.Hard, DetailLevel.High, MaybeHelper.None, ResourceStrings.DecodeString(604555222), SpecialUnlockType.Puzzle, new MissionID[0]);
		AddMission(Campaign, 2, 2, 2, new Vector2(2219f, 1481f), -5f, GameAccessors.GetSpriteSheets().Content.Images.AlternateImages, MissionID.C343, MaybeHelper.None, ResourceStrings.DecodeString(604556874), GameAccessors.GetSoundBank().Sounds.LightningStrike, ResourceStrings.DecodeString(604557243), ResourceStrings.DecodeString(604554751), Difficulty.Normal, DetailLevel.High, MaybeHelper.None, ResourceStrings.DecodeString(604556833), SpecialUnlockType.None, new MissionID[0]);
		// EnemyFaction is the third unlock type reported without a completion check. C351 is the
		// last mission, so chapter 3 holds thirteen.
		AddMission(Campaign, 2, 2, 2, new Vector2(2090f, 1486f), 0f, GameAccessors.GetSpriteSheets().Content.Images.FeaturedImages, MissionID.C351, MaybeHelper.None, ResourceStrings.DecodeString(604557226), GameAccessors.GetSoundBank().Sounds.RadioInterception, ResourceStrings.DecodeString(604557243), ResourceStrings.DecodeString(604557211), Difficulty.Normal, DetailLevel.High, MaybeHelper.None, ResourceStrings.DecodeString(604557311), SpecialUnlockType.EnemyFaction, new MissionID[0]);
	}
	
	/// <summary>
	/// Writes one mission's layout and text onto its Mission object and appends its ID to the
	/// chosen chapter. There is no duplicate check: registering an ID twice lists it twice, and the
	/// later call's values win on the object.
	/// </summary>
	static void AddMission(Campaign campaign, int chapterIx, int branchIx, int depsIx, Vector2 pos, float zoom, Texture[] images, MissionID missionID, Maybe<string> footnote, string title, Sound music, string createdAt, string description, Difficulty reinforcements, DetailLevel victory, Maybe<int> maxTurns, string subtitle, SpecialUnlockType unlockType, MissionID[] prerequisites)
	{
		// GetMission hands back the object kept by Missions, so every assignment below is seen by
		// any other code holding that mission.
		Mission mission = Missions.GetMission(missionID);
		mission.Title = title;
		mission.Music = music;
		// DateTime.Parse throws FormatException when the text is not a date. It parses with the
		// current culture, so the same text can give a different date or fail under other regional
		// settings.
		mission.CreatedAt = DateTime.Parse(createdAt);
		mission.Description = description;
		// The Difficulty argument is stored as BackgroundTier, the DetailLevel as ArtSet and the
		// optional integer as IntelImage, whatever the parameter names say.
		mission.BackgroundTier = reinforcements;
		mission.ArtSet = victory;
		mission.IntelImage = maxTurns;
		mission.Subtitle = subtitle;
		// The array reference is stored as given, so later changes to that array show through the
		// mission.
		mission.Prerequisites = prerequisites;
		mission.UnlockType = unlockType;

		// The branch and deps indices are kept in BranchIndex and DepsIndex. EnumerateMissions
		// compares exactly these fields between neighbouring missions, so they must stay in step
		// with these arguments.
		mission.BranchIndex = branchIx;
		mission.DepsIndex = depsIx;
		mission.Images = images;
		mission.Offset = pos;
		mission.Zoom = zoom;
		
		// Only a present footnote is written, so an absent one keeps whatever the mission held
		// before, including a value from an earlier Initialize run.
		if (footnote.HasValue())
		{
			mission.Footnote = footnote;
		}
		
		foreach (MissionID prerequisite in prerequisites)
		{
			Missions.GetMission(prerequisite).Description = description;
		}
		
		// chapterIx must index a chapter already added to the campaign, or the List indexer throws
		// ArgumentOutOfRangeException. The append position becomes the mission's display order.
		campaign.Chapters[chapterIx].Missions.Add(missionID);
	}
	
	/// <summary>
	/// Produces a flat, lazy sequence. For each chapter it yields an IntegerKey with the chapter's
	/// index, then for each mission a MissionKey2 with change flags, and for missions that are not
	/// locked a MissionKey plus at most one SpecialUnlockKey. Nothing runs until iteration starts,
	/// so Campaign and saved progress are read at that moment.
	/// </summary>
	public static IEnumerable<EntityBase> EnumerateMissions()
	{
		for (int chapterIx = 0; chapterIx < Campaign.Chapters.Count; chapterIx++)
		{
			yield return new IntegerKey(chapterIx);
			for (int missionIx = 0; missionIx < Campaign.Chapters[chapterIx].Missions.Count; missionIx++)
			{
				MissionID missionID = Campaign.Chapters[chapterIx].Missions[missionIx];
				bool branchChanged = false;
				bool depsChanged = false;
				// The first mission of each chapter keeps both flags false. Later ones compare
				// BranchIndex and DepsIndex with the mission just before them in the same list;
				// for example, C113 after C112 gives branch false and deps true.
				if (missionIx > 0)
				{
					Mission mission = Missions.GetMission(missionID);
					Mission previous = Missions.GetMission(Campaign.Chapters[chapterIx].Missions[missionIx - 1]);
					branchChanged = previous.BranchIndex != mission.BranchIndex;
					depsChanged = previous.DepsIndex != mission.DepsIndex;
				}
				// MissionKey2 comes before the lock check, so even a locked mission appears once.
				yield return new MissionKey2(missionID, branchChanged, depsChanged);
				
				// A locked mission ends the whole sequence, not just this chapter: no later
				// mission or chapter is yielded.
				if (GameLogic.Instance.IniSettings.GetMissionStatus(missionID) == MissionStatus.Locked)
				{
					yield break;
				}
				yield return new MissionKey(missionID);
				
				Mission current = Missions.GetMission(missionID);
				// Documents, Solitaire and EnemyFaction unlocks are reported as soon as their
				// mission passes the lock check. None reports nothing.
				if (current.UnlockType == SpecialUnlockType.Documents || current.UnlockType == SpecialUnlockType.Solitaire || current.UnlockType == SpecialUnlockType.EnemyFaction)
				{
					yield return new SpecialUnlockKey(current.UnlockType);
				}
				else if (current.UnlockType == SpecialUnlockType.Puzzle && GameLogic.Instance.IniSettings.IsMissionDone(missionID))
				{
					// Puzzle also needs the mission to be done, so an unlocked but unfinished
					// puzzle mission yields only its MissionKey2 and MissionKey.
					yield return new SpecialUnlockKey(SpecialUnlockType.Puzzle);
				}
			}
		}
	}
	
	/// <summary>
	/// Counts completed Puzzle missions across every chapter. Unlike EnumerateMissions, it does not
	/// stop at a locked mission, so the two can differ when a locked mission comes before a
	/// completed puzzle mission.
	/// </summary>
	public static int CountPuzzleMissions()
	{
		int count = 0;
		for (int chapterIx = 0; chapterIx < Campaign.Chapters.Count; chapterIx++)
		{
			foreach (MissionID missionID in Campaign.Chapters[chapterIx].Missions)
			{
				if (Missions.GetMission(missionID).UnlockType == SpecialUnlockType.Puzzle && GameLogic.Instance.IniSettings.IsMissionDone(missionID))
				{
					count++;
				}
			}
		}
		// Returns 0 when no puzzle mission is done. An ID listed twice is counted twice.
		return count;
	}
}
