// The leagues (Leagues.txt): the top gun league ("PRE", battle type "TG") and the regular league
// ("REGULAR", battle type "RL"). Whether the player may play one is the stage-entry check's answer
// (WebServer.Mission.cs); a league battle's game end gives its score. The player's league score
// and rating are kept in the player's record: "PreLeagueAccumulateScore" and "RegularLeagueRating".
namespace GameServer
{
	public partial class WebServer
	{
		/// <summary>
		/// 1 when the league of this type is on (its "Enable") and the player has reached the level
		/// of its service flag (lvlimit_preleague, lvlimit_regularleague), else 0.
		/// </summary>
		int LeaguePlayable(PlayerRecord record, string type, string levelFlag)
		{
			return LeagueValue(type, "Enable") > 0 && record.Level >= data.ServiceFlagInt(levelFlag) ? 1 : 0;
		}

		/// <summary>
		/// A league battle's part of the game end: its score is the points of the battle's rank
		/// ("frank", the setting LeagueRankScore) and of the player's level (the setting
		/// LeagueLevelScore a level). A top gun battle adds it to the player's league score, a
		/// regular league battle to the player's rating; the answer has the scores and the player's
		/// rank in the league, as OnGameEnd reads them for the battle's type.
		/// </summary>
		void LeagueGameEnd(WebRequest request, WebReply reply, PlayerRecord record, string gameType)
		{
			bool topgun = gameType == "TG";
			if (!topgun && gameType != "RL")
				return;
			int rankScore = GameData.FieldInt(GameData.Fields(data.Setting("LeagueRankScore"), ','), request.Get("frank"));
			int levelScore = record.Level * data.SettingInt("LeagueLevelScore");
			string field = topgun ? "PreLeagueAccumulateScore" : "RegularLeagueRating";
			int total = OtherInt(record, field) + rankScore + levelScore;
			record.SetOther(field, total);

			string prefix = topgun ? "preleague_" : "regularleague_";
			reply.Add(prefix + "myrank", RankOf(Ranked(field), record));
			reply.Add(prefix + "level_score", levelScore);
			reply.Add(prefix + "rank_score", rankScore);
			if (topgun)
			{
				reply.Add("preleague_sum_score", rankScore + levelScore);
				reply.Add("preleague_total_score", total);
			}
			else
			{
				reply.Add("regularleague_rating", rankScore + levelScore);
				reply.Add("regularleague_total_rating", total);
				reply.Add("regularleague_myrating", total);
				reply.Add("regularleague_mygrade", OtherInt(record, "RegularLeagueGrade"));
				reply.Add("regularleague_id", LeagueValue("REGULAR", "UniqueId"));
			}
		}
	}
}
