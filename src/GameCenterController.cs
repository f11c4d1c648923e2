/// <summary>
/// The game's Game Center keys.
/// </summary>
public static class GameCenterController {
  // PlayerPrefs key of the total score over every level, the figure the leaderboard gets.
  public const string LatestScoreKey = "LATEST_SCORE";
}
