/*
 * Loads the splash, main menu and loading scenes through the host, drives them with taps, keys and
 * waits, and checks what the game printed, saved and created. Loading a scene twice within one
 * test shows what carries over between loads, such as the sign-in and the sound setting.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The splash, main menu and loading.</summary>
public class MenuTests : Game
{
	[Fact]
	public void SplashHoldsSignsInOnceInitialisesTheAdsThatSurviveAndLoadsTheMainMenu()
	{
		Start("splash");
		Run("wait 0.8");
		// At 0.9 seconds in (0.1 from Start plus 0.8) the menu has not loaded yet; 0.2 seconds
		// more brings it.
		Assert.DoesNotContain("scene: main_menu", Printed);
		Run("wait 0.2");
		Assert.Contains("sign-in: signed in\nscene: main_menu", Printed.Replace("\r", ""));
		Assert.True(Advertisement.isInitialized);
		Assert.NotNull(GameObject.Find("unity_ads"));

		Start("splash");
		Run("wait 1");
		// The second splash loads the menu again but does not sign in again, since the auto
		// sign-in flag is reset only when a test begins.
		Assert.Equal(2, Count("scene: main_menu"));
		Assert.Equal(1, Count("sign-in: signed in"));
	}

	[Fact]
	public void MainMenuButtonsLoadOpenAndShowTheLeaderboardAfterSigningIn()
	{
		Start("main_menu");
		Run("tap more_games", "tap high_score");
		Assert.Contains("open URL: https://play.google.com/store/apps/developer?id=Example+Studio", Printed);
		Assert.Contains("sign-in: signed in\nleaderboard: no scores", Printed.Replace("\r", ""));

		Run("tap start");
		Assert.Contains("scene: loading", Printed);
	}

	[Fact]
	public void EscapeQuitsOnce()
	{
		Start("main_menu");
		Run("key escape", "key escape");
		Assert.Equal(1, Count("quit"));
	}

	[Fact]
	public void SoundToggleFlipsTheSavedSettingAndItsIcon()
	{
		Start("main_menu");
		Assert.True(Find<Renderer>("sound_on").enabled);
		Run("tap sound", "wait 0.1");
		Assert.False(Find<Renderer>("sound_on").enabled);
		Assert.Equal(0f, AudioListener.volume);

		// The sound setting survives reloading the scene, so the off icon shows on the second
		// load.
		Start("main_menu");
		Assert.True(Find<Renderer>("sound_off").enabled);
		Assert.False(Find<Renderer>("sound_on").enabled);
	}

	[Fact]
	public void RotateAnimationSwingsWithinItsAngles()
	{
		Start("main_menu");
		Transform title = GameObject.Find("title").transform;
		float min = 0f, max = 0f;
		for(int i = 0; i < 500; i++)
		{
			Engine.Frame(Host.Step);
			float z = title.localRotation.eulerAngles.z;
			z = z > 180f ? z - 360f : z;
			// Any angle past 10 either way turns min into NaN. Math.Min keeps NaN on every later
			// frame, so one overshoot anywhere fails the range check below.
			min = Mathf.Abs(z) > 10f ? float.NaN : System.Math.Min(min, z);
			max = System.Math.Max(max, z);
		}
		Assert.InRange(min, -10f, -1f);
		Assert.InRange(max, 1f, 10f);
		Run("show");
		Assert.Matches("title: mesh title at .* rotation z -?[1-9]", Printed);
	}

	[Fact]
	public void LoadingLoadsTheGameOnceOnContinueOrAfterItsWaitTime()
	{
		Start("loading");
		// At 4.9 seconds in nothing has loaded, and by 5.1 the game has loaded exactly once.
		Run("wait 4.8");
		Assert.DoesNotContain("scene: game", Printed);
		Run("wait 0.2");
		Assert.Equal(1, Count("scene: game"));

		Start("loading");
		// Continue loads the game at once, before the wait runs out.
		Run("tap continue", "wait 0.1");
		Assert.Equal(2, Count("scene: game"));
	}
}
