// GENERATED: DO NOT EDIT BY HAND
// #NOUNITY

public static class LeaderboardConst
{
		 public const string achievement_hidden_achievement_4 = "ACHIEVEMENT_ID_4_PLACEHOLDER";
		 public const string achievement_hidden_achievement_5 = "ACHIEVEMENT_ID_5_PLACEHOLDER";
		 public const string leaderboard_high_score = "LEADERBOARD_ID_PLACEHOLDER";
		 public const string achievement_hidden_achievement_1 = "ACHIEVEMENT_ID_1_PLACEHOLDER";
		 public const string achievement_hidden_achievement_2 = "ACHIEVEMENT_ID_2_PLACEHOLDER";
		 public const string achievement_hidden_achievement_3 = "ACHIEVEMENT_ID_3_PLACEHOLDER";
}
