/*
 * Submits the scores 10 to 120 on board 0 and reloads, then checks hs.dat: three leading lines,
 * then only the ten best in falling order, with 120 reported as the best.
 */
using System.IO;
using Xunit;

public class HighScoreTests : Game
{
	[Fact]
	public void SubmitScoreThenLoadKeepsTheBestTenBestFirstInHsDat()
	{
		for(int score = 1; score <= 12; score++)
			Leaderboards.SubmitScore(0, score * 10);
		Leaderboards.Load();

		string[] lines = File.ReadAllLines(Path.Combine(DataPath, "hs.dat"));
		Assert.Equal(new[] { "0", "3", "10", "120", "110", "100", "90", "80", "70", "60", "50", "40", "30" }, lines[..13]);
		Assert.Equal(120, Leaderboards.GetHighScore(0));
	}
}
