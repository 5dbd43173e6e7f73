/*
 * Plays the game scene through the host's taps, keys and waits. StartGame sets the lives,
 * StartAndPop starts a round and pops as the needle enters range, and LoseLife misses on purpose.
 * Each test checks the named states, the printed sounds and ads, the saved PlayerPrefs, the HUD
 * meshes, objects found by name, and private fields read by reflection.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The game scene, as the host joins it: play, misses, game over, pause, HUD and sonar.</summary>
public class PlayTests : Game
{
	/// <summary>
	/// The tests read the background's g channel after a pop and its r channel after a miss,
	/// expecting 0.6 in each case.
	/// </summary>
	private static Color Background { get { return Find<Camera>("main_camera").backgroundColor; } }

	[Fact]
	public void ALevelNeedsAsManyPopsAsItsNumberThenTheNextStartsAndTheBestIsSaved()
	{
		PopGame game = StartGame();
		StartAndPop(1);
		Assert.Contains("sound: right (volume 1)\nsound: under_water_boom", Printed.Replace("\r", ""));
		Assert.Equal(0.6f, Background.g);
		Run("wait 1.1");
		Assert.NotNull(GameObject.Find("splash"));
		Assert.NotNull(GameObject.Find("level_cleared"));
		Run("wait 3.2");
		Assert.Equal("WAITING_FOR_START", State(game));
		// Level 2 needs two pops, and the countdown shows that count.
		Assert.Equal("2", Shown("countdown_number"));

		StartAndPop(2);
		Run("wait 0.1");
		Assert.Equal("WIN_ANIMATION_PRE_DELAY", State(game));
		// One pop on level 1 and two on level 2 give the saved best of 3.
		Assert.Equal(3, PlayerPrefs.GetInt("POP_HIGHSCORE", 0));
		Run("wait 4.1");
		// The highest level, 3, is saved only after the win animation, 4.1 seconds later.
		Assert.Equal(3, PlayerPrefs.GetInt("POP_MAX_LEVEL", 0));
	}

	[Fact]
	public void TheSonarOfAPopIsSpawnedAtTheMarkerPointAndGoesWhenItsAnimationEnds()
	{
		StartGame();
		StartAndPop(1);
		Assert.Equal(GameObject.Find("point").transform.position.ToString(), GameObject.Find("sonar(Clone)").transform.position.ToString());
		Run("wait 1.1");
		// 1.1 seconds later the clone is gone, removed when its animation ends.
		Assert.Null(GameObject.Find("sonar(Clone)"));
	}

	[Fact]
	public void AMissOrAPassedMarkerCostsALifeAndTheLastOneEndsTheGame()
	{
		PopGame game = StartGame(2);
		// The first tap starts the round and the second comes at once, far from the marker, so it
		// misses.
		Run("tap tap_area", "tap tap_area");
		Assert.Contains("sound: wrong", Printed);
		Assert.Equal(0.6f, Background.r);
		Assert.NotNull(GameObject.Find("level_failed"));
		Assert.Equal(1, Get<int>(game, "_lives"));

		Run("wait 2.1", "tap tap_area");
		// The second life goes by letting the needle pass the marker untapped.
		WaitFor(() => State(game) == "GAME_OVER");
		Assert.Equal(2, Count("sound: wrong (volume 1)"));
		Assert.Contains("sound: game_over", Printed);
		Assert.NotNull(GameObject.Find("game_over_message"));

		Run("wait 2.1");
		Assert.Equal("SHOWING_GAME_OVER_MENU", State(game));
		Assert.NotNull(GameObject.Find("restart"));
		Assert.Null(GameObject.Find("continue_reward"));
		Assert.DoesNotContain("ad:", Printed);
	}

	[Fact]
	public void GameOverMenuContinuesOrRestartsAndEveryThirdRetryShowsAnInterstitial()
	{
		PopGame game = StartGame(1);
		StartAndPop(1);
		Run("wait 4.2");
		LoseLife();
		Run("wait 2.1", "tap continue", "wait 0.1");
		// Continue keeps the level reached, 2, but resets the score to 0 and gives back the one
		// life.
		Assert.Equal(2, Get<int>(game, "_currentLevel"));
		Assert.Equal(0, Get<int>(game, "_score"));
		Assert.Equal(1, Get<int>(game, "_lives"));

		LoseLife();
		Run("wait 2.1", "tap restart", "wait 0.1");
		Assert.Equal(1, Get<int>(game, "_currentLevel"));
		Assert.DoesNotContain("ad:", Printed);

		LoseLife();
		Run("wait 2.1");
		// The third game over, after a continue and a restart, shows the interstitial before the
		// menu.
		Assert.Contains("ad: interstitial example-interstitial-unit", Printed);
		Assert.Equal("SHOWING_GAME_OVER_MENU", State(game));
		Run("tap menu", "wait 0.1");
		Assert.Contains("scene: main_menu", Printed);
	}

	[Fact]
	public void AfterTheFirstGameOverAUnityAdPlaysAndARewardedContinueKeepsScoreAndLevel()
	{
		// With Unity Ads initialised, the second game over plays a Unity ad and the rewarded
		// continue is offered.
		Advertisement.Initialize("1000000", false);
		PopGame game = StartGame(1);
		LoseLife();
		Run("wait 2.1", "tap continue", "wait 0.1");
		LoseLife();
		Run("wait 2.1");
		Assert.Contains("ad: defaultZone", Printed);
		Assert.Equal("SHOWING_GAME_OVER_MENU", State(game));

		Run("tap continue", "wait 0.1");
		Set(game, "_score", 150);
		LoseLife();
		// The rewarded continue keeps the score of 150, whereas a plain continue resets the score.
		Run("wait 2.1", "tap continue_reward", "wait 0.1");
		Assert.Contains("ad: rewardedVideoZone", Printed);
		Assert.Equal("WAITING_FOR_START", State(game));
		Assert.Equal(150, Get<int>(game, "_score"));
		Assert.Equal(1, Get<int>(game, "_lives"));
	}

	[Fact]
	public void ARewardedContinueWithNoAdReadyContinuesWithoutOne()
	{
		PopGame game = StartGame(1);
		Set(game, "_score", 150);
		LoseLife();
		Run("wait 2.1");
		Assert.Null(GameObject.Find("continue_reward"));
		// The button is hidden when no ad is ready, so its handler is called directly to show that
		// it still continues.
		Find<UIManager>("ui").OnGameOverContinueReward();
		Run("wait 0.1");
		Assert.DoesNotContain("ad: rewardedVideoZone", Printed);
		Assert.Equal("WAITING_FOR_START", State(game));
		Assert.Equal(150, Get<int>(game, "_score"));
		Assert.Equal(1, Get<int>(game, "_lives"));
	}

	[Fact]
	public void PauseSelectsALevelWithinOneAndTheHighestReachedAndAnotherLevelStartsAFreshRun()
	{
		PlayerPrefs.SetInt("POP_MAX_LEVEL", 15);
		PopGame game = StartGame();
		Set(game, "_score", 7);
		// From level 1, two steps of 10 give 11 and then 21, which is held at the highest level
		// reached, 15. Down 10 and down 1 then give 4.
		Run("key escape", "wait 0.1", "tap level_up_10", "tap level_up_10", "wait 0.1");
		TextMesh level = Find<TextMesh>("level_select");
		Assert.Equal("SELECT LEVEL\n15", level.text);
		Run("tap level_down_10", "tap level_down", "wait 0.1");
		Assert.Equal("SELECT LEVEL\n4", level.text);
		// Down 10 from 4 is held at 1, and up gives 2. Leaving on a level other than the current
		// one starts a fresh run with a score of 0.
		Run("tap level_down_10", "tap level_up", "tap back", "wait 0.1");
		Assert.Equal(2, Get<int>(game, "_currentLevel"));
		Assert.Equal(0, Get<int>(game, "_score"));
		Assert.Equal("WAITING_FOR_START", State(game));

		Run("tap pause", "wait 0.1", "tap pause_main_menu", "wait 0.1");
		Assert.Contains("scene: main_menu", Printed);
	}

	[Fact]
	public void HudShowsScoresLevelCountdownAndLives()
	{
		PlayerPrefs.SetInt("POP_HIGHSCORE", 12);
		StartGame();
		Assert.Equal("12", Shown("high_score_number"));
		Assert.Equal("1", Shown("countdown_number"));
		StartAndPop(1);
		Run("wait 4.2");
		Assert.Equal("1", Shown("score_number"));
		Assert.Equal("2", Shown("level_number"));
		LoseLife();
		// Losing one of the five lives removes the fifth icon.
		Assert.NotNull(GameObject.Find("life4"));
		Assert.Null(GameObject.Find("life5"));
		Assert.Null(GameObject.Find("countdown_number/0"));
	}
}
