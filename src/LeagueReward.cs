/*
 * Defines league reward kinds, numbered 0 to 3 with Count last, and reward item kinds with the
 * explicit values 100, 200 and 400.
 */
using UnityEngine;

public enum LeagueRewardType
{
    LeagueRewardType_None = 0,
    LeagueRewardType_Ace = 1,
    LeagueRewardType_Involve = 2,
    LeagueRewardType_Count = 3,
}

public enum LeagueRewardItemType
{
    LeagueRewardItemType_Medal = 100,
    LeagueRewardItemType_Gold = 200,
    LeagueRewardItemType_Life = 400,
}
