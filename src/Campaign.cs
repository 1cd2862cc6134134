/*
 * Holds the campaign's chapters and finds where a mission sits among them. FindMission scans each
 * chapter's missions in order and returns the one-based position of the first match. When nothing
 * matches, it returns a default MapEntry.
 */
using System.Collections.Generic;

public sealed class Campaign
{
    public List<Chapter> Chapters = new List<Chapter>();

    public Campaign()
    {
    }

    /// <summary>
    /// Another name for FindMission.
    /// </summary>
    public MapEntry GetEntry(MissionID mission) => FindMission(mission);

    public MapEntry FindMission(MissionID mission)
    {
        for (int chapter = 0; chapter < Chapters.Count; chapter++)
        {
            for (int index = 0; index < Chapters[chapter].Missions.Count; index++)
            {
                if (mission == CampaignData.Campaign.Chapters[chapter].Missions[index])
                {
                    // Stored one-based: the third mission of the first chapter gives ChapterNumber
                    // = 1, MissionNumber = 3.
                    return new MapEntry{ChapterNumber = chapter + 1, MissionNumber = index + 1};
                }
            }
        }

        return new MapEntry(); //default
    }
}
