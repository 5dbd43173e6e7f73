/*
 * Checks the services the game calls: the saved leaderboard file and its reporting, the sound
 * setting, the share link, AdMob interstitials and the mirror's reflection camera. A new run is
 * modelled by resetting the engine on the same data path, so files and settings saved in the first
 * run are read in the second.
 */
using System.IO;
using GooglePlayGames;
using Ixrito.Ads;
using UnityEngine;
using Xunit;

/// <summary>Scores, sound, share, interstitials and the reflection.</summary>
public class ServiceTests : Game
{
	[Fact]
	public void TheHighScoreLastsAcrossRunsAndIsReportedWhenSignedIn()
	{
		// Signing in first lets the score reach the leaderboard.
		PlayGamesPlatform.Instance.Authenticate(signedIn => { });
		StartGame();
		StartAndPop(1);
		Run("wait 4.2", "key escape", "wait 0.1", "tap pause_high_score");
		Assert.Contains("leaderboard: YOUR_LEADERBOARD_ID 1", Printed);
		// The fourth line of hs.dat holds board 0's best, after the three leading lines.
		Assert.Equal("1", File.ReadAllLines(Path.Combine(DataPath, "hs.dat"))[3]);

		Engine.Reset(DataPath);
		StartGame();
		Assert.Equal("1", Shown("high_score_number"));
	}

	[Fact]
	public void LeaderboardsIgnoreAFileOfAnotherVersionAndAnUnknownBoard()
	{
		Leaderboards.SubmitScore(0, 30);
		// A file whose first line is 1 counts as another version and is ignored, so the 30
		// submitted before stays.
		File.WriteAllLines(Path.Combine(DataPath, "hs.dat"), new[] { "1", "1", "1", "99" });
		Leaderboards.Load();
		Assert.Equal(30, Leaderboards.GetHighScore(0));
		// The score lists are set up with three entries, so boards 3 and -1 are unknown and give
		// 0.
		Assert.Equal(0, Leaderboards.GetHighScore(3));
		Assert.Equal(0, Leaderboards.GetHighScore(-1));
	}

	[Fact]
	public void SoundManagerPlaysEachClipAndTheSettingLastsAcrossRuns()
	{
		StartGame();
		foreach(SoundManager.AUDIO_CLIP clip in System.Enum.GetValues(typeof(SoundManager.AUDIO_CLIP)))
			SoundManager.PlaySound(clip);
		Assert.Contains("sound: game_over (volume 1)\nsound: right (volume 1)\nsound: wrong (volume 1)\nsound: success (volume 1)\n" +
			"sound: water_splash (volume 1)\nsound: under_water_boom (volume 1)", Printed.Replace("\r", ""));

		SoundManager.SetSound(false);
		// Turning the sound off is saved, so after the engine reset the listener starts muted.
		Engine.Reset(DataPath);
		StartGame();
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void GameOverMenuSharesTheScoreInTheFeedDialogAddressAndShowsTheLeaderboard()
	{
		PopGame game = StartGame(1);
		Set(game, "_score", 42);
		LoseLife();
		Run("wait 2.1", "tap share", "tap high_score");
		Assert.Contains("sign-in: signed in\nleaderboard: no scores", Printed.Replace("\r", ""));
		Assert.Equal("SCORE: 42\n", Find<TextMesh>("share_score").text);
		// Escaping turns spaces into plus signs, and the apostrophe, colon and slashes into
		// percent codes.
		Assert.Contains("open URL: http://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&link=https%3A%2F%2Fplay.google.com%2F", Printed);
		Assert.Contains("&name=I%27m+playing+", Printed);
		Assert.Contains("&caption=Can+you+beat+my+score%3F&description=MY+SCORE%3A+42&redirect_uri=https%3A%2F%2Fwww.facebook.com%2F", Printed);

		// On iPhone the link is taken from the iOS store field instead.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Find<FacebookTest>("facebook")._storeLinkiOS = "https://ios.example/app";
		Run("tap share");
		Assert.Contains("&link=https%3A%2F%2Fios.example%2Fapp&picture=", Printed);
	}

	[Fact]
	public void AdMobShowsAPreloadedAdOrOneThatShowsItselfOnceLoadedThenSaysDone()
	{
		AdMob ads = Scenes.Add<AdMob>(Scenes.Make("admob", 0f, 0f, 0f, null), "AdUnitID", "unit", "AdUnitIDIOS", "ios_unit");
		int done = 0;
		ads.AdDone += () => done++;
		// False only loads the ad, while true shows it once loaded and raises AdDone.
		// ShowInterstitial then shows an ad again and raises AdDone a second time.
		ads.RequestInterstitial(false);
		Assert.Equal(0, Count("ad: interstitial unit"));
		ads.RequestInterstitial(true);
		Assert.Equal(1, Count("ad: interstitial unit"));
		Assert.Equal(1, done);
		ads.ShowInterstitial();
		Assert.Equal(2, Count("ad: interstitial unit"));
		Assert.Equal(2, done);
		// On iPhone the iOS unit id is used.
		Application.platform = RuntimePlatform.IPhonePlayer;
		ads.ShowInterstitial();
		Assert.Equal(1, Count("ad: interstitial ios_unit"));
	}

	[Fact]
	public void AdMobSaysDoneWhenAnAdToShowFailsToLoad()
	{
		AdMob ads = Scenes.Add<AdMob>(Scenes.Make("admob", 0f, 0f, 0f, null));
		int done = 0;
		ads.AdDone += () => done++;
		// With no unit ids set, the ad fails to load. A request meant to show it still raises
		// AdDone so the caller can go on, though no ad is printed.
		ads.RequestInterstitial(false);
		Assert.Equal(0, done);
		ads.RequestInterstitial(true);
		Assert.Equal(1, done);
		Assert.DoesNotContain("ad:", Printed);
	}

	private class RenderProbe : MonoBehaviour
	{
		public bool Reversed;

		/// <summary>
		/// Copies the GL flag just before this camera renders, so the test sees the value that
		/// holds during the reflection render.
		/// </summary>
		private void OnPreRender() { Reversed = GL.revertBackfacing; }
	}

	[Fact]
	public void TheReflectionCameraReversesBackfacingForItsRenderAndTargetsTheMirrorTexture()
	{
		StartGame();
		GameObject reflection = GameObject.Find("reflection_camera");
		RenderProbe probe = reflection.AddComponent<RenderProbe>();
		Run("wait 0.1");
		Assert.True(probe.Reversed);
		// After the render the flag is back to false.
		Assert.False(GL.revertBackfacing);
		Assert.NotNull(MirrorReflection.m_ReflectionTexture);
		Assert.Same(MirrorReflection.m_ReflectionTexture, reflection.GetComponent<Camera>().targetTexture);
		Run("show");
		Assert.Contains("camera reflection_camera: background (0, 0, 0, 0), field of view 60, renders into a texture 256x256", Printed);
	}
}
