/*
 * Builds dials from bare objects with Scenes.Make and Scenes.Add, setting their serialized fields
 * by name, then drives them with taps and simulated time through Run and WaitFor. Watch hooks the
 * pop, cleared and failed events onto counters that every dial in one test shares, so a second
 * dial adds to the first one's counts. Private state is reached through reflection: State reads
 * _state, Get and Set touch fields, and InRange calls the dial's own private check.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>PopDial and AnimalDial, and the pop round's rules that PopBase holds for both dials.</summary>
public class DialTests : Game
{
	private int _pops, _cleared, _failed;

	/// <summary>
	/// Returns the same dial so a test can wrap its construction in one call. The counters are
	/// instance fields, so each test's instance starts them at zero.
	/// </summary>
	private T Watch<T>(T dial) where T : PopBase
	{
		dial.OnPop += () => _pops++;
		dial.OnClearedPops += () => _cleared++;
		dial.OnFailed += () => _failed++;
		return dial;
	}

	/// <summary>The needle grows from 0.5 by 1 a second to a marker at 2, then shrinks to one at 1.</summary>
	private PopDistance Distance(int maxPops, params object[] fields)
	{
		GameObject sonar = Scenes.Make("sonar", 0f, 0f, 0f, null);
		sonar.SetActive(false);
		// The caller's field pairs are appended after these defaults, so a test can add settings
		// such as autoplay or the speed mode without repeating the dial's parts.
		PopDistance dial = Watch(Scenes.Add<PopDistance>(Scenes.Make("dial", 0f, 0f, 0f, null), new object[] {
			"_needle", Scenes.Make("needle", 0f, 0f, 0f, null), "_marker", Scenes.Make("marker", 0f, 0f, 0f, null),
			"_point", Scenes.Make("point", 0f, 0f, 0f, null), "_sonarPrefab", sonar, "_minDistance", 1f, "_maxDistance", 10f,
			"_minimalStep", 1f, "_margin", 0.1f, "_startSpeed", 1f }.Concat(fields).ToArray()));
		dial.SetMaxPops(maxPops);
		dial.Initialize();
		Run("wait 0.1");
		dial.Go();
		return dial;
	}

	private static bool InRange(PopBase dial)
	{
		// Looks up a private instance method on the dial's runtime type and calls it with no
		// arguments, so the result reflects whatever angle or distance the dial holds at that
		// moment.
		return (bool)dial.GetType().GetMethod("InRange", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dial, null);
	}

	[Fact]
	public void PopDialPopsATapNearThePopAngleAndClearsAtItsMaxPops()
	{
		PopDial dial = Watch(Scenes.Add<PopDial>(Scenes.Make("dial", 0f, 0f, 0f, null), "_needle", Scenes.Make("needle", 0f, 0f, 0f, null),
			"_targetNeedle", Scenes.Make("target_needle", 0f, 0f, 0f, null), "_target", Scenes.Make("target", 0f, 0f, 0f, null).transform,
			"_popAngleMargin", 3f, "_startSpeed", 90f));
		dial.SetMaxPops(1);
		dial.Initialize();
		Run("wait 0.1");
		// The target sits 2 units from the centre along the pop angle, so an angle of 90 would
		// place it at (0, 2).
		float angle = dial.GetPopAngle();
		Vector3 target = GameObject.Find("target").transform.position;
		Assert.Equal(2f * Mathf.Cos(angle * Mathf.Deg2Rad), target.x, 3);
		Assert.Equal(2f * Mathf.Sin(angle * Mathf.Deg2Rad), target.y, 3);

		dial.Go();
		// WaitFor stops after 1000 frames even if the state never comes, so the asserts below then
		// fail rather than hang.
		WaitFor(() => State(dial) == "IN_RANGE");
		dial.Tap();
		Run("wait 0.02");
		Assert.Equal(1, _pops);
		Assert.Equal(1, _cleared);
		// The needle's angle at the tap lies within the 3 degree margin of the pop angle.
		Assert.InRange(Mathf.Abs(angle - GameObject.Find("needle").transform.rotation.eulerAngles.z), 0f, 3f);
	}

	[Fact]
	public void PopDialInRangeFoldsAcrossZero()
	{
		// Going from 358 up past 360 to 3 is 5 degrees, which is inside the margin of 6. With the
		// pop angle at 10 the gap is 12 and the check fails, so the gap is measured around the
		// circle, not as 358 minus 3.
		PopDial dial = Scenes.Add<PopDial>(Scenes.Make("dial", 0f, 0f, 0f, null), "_currentAngle", 358f, "_popAngle", 3f, "_popAngleMargin", 6f);
		Assert.True(InRange(dial));
		Set(dial, "_popAngle", 10f);
		Assert.False(InRange(dial));
	}

	[Fact]
	public void AMarginThatFollowsTheSpeedIsTwiceTheFramesStepAndNeverUnderItsMinimum()
	{
		PopDial dial = Scenes.Add<PopDial>(Scenes.Make("dial", 0f, 0f, 0f, null), "_needle", Scenes.Make("needle", 0f, 0f, 0f, null),
			"_targetNeedle", Scenes.Make("target_needle", 0f, 0f, 0f, null), "_adjustMarginToSpeed", true, "_startSpeed", 600f);
		dial.SetMaxPops(1);
		dial.Initialize();
		Run("wait 0.1");
		dial.Go();
		Run("wait 0.04");
		// At 600 degrees a second the margin is 24, which is twice one frame's turn of 12 degrees
		// and fits a frame step of 0.02 seconds.
		Assert.Equal(24f, Get<float>(dial, "_popAngleMargin"), 3);
		Set(dial, "_currentSpeed", 90f);
		Run("wait 0.02");
		// At 90 degrees a second, twice the step is only 3.6, so the margin stays at its floor of
		// 5.
		Assert.Equal(5f, Get<float>(dial, "_popAngleMargin"));
	}

	[Fact]
	public void ATapOnTheFrameTheNeedleEntersRangeIsAHit()
	{
		PopDistance dial = Distance(2);
		// InRange turns true on a frame before the state switches, so the tap arrives while the
		// state still reads MOVING and must still count as a pop.
		WaitFor(() => InRange(dial));
		Assert.Equal("MOVING", State(dial));
		dial.Tap();
		Run("wait 0.04");
		Assert.Equal(1, _pops);
		Assert.Equal(0, _failed);
	}

	[Fact]
	public void ATapOutOfRangeOrAPassedMarkerFails()
	{
		PopDistance dial = Distance(2);
		// After a tenth of a second the needle has grown only from 0.5 to about 0.6, far short of
		// the marker at 2, so the tap misses.
		Run("wait 0.1");
		dial.Tap();
		Run("wait 0.1");
		Assert.Equal(1, _failed);
		Assert.Equal("PASSED", State(dial));

		// Because the counters are shared, this second dial's failure, from running 3 seconds
		// untapped, brings the count to two.
		dial = Distance(2);
		Run("wait 3");
		Assert.Equal(2, _failed);
		Assert.Equal(0, _pops);
	}

	[Fact]
	public void TheRoundEndsAtItsPopsAndTheSpeedRisesPerPopToItsCap()
	{
		PopDistance dial = Distance(3, "_autoPlay", true, "_speedMode", "INCREASE_PER_POP", "_speedIncStep", 2f, "_maxSpeed", 4f);
		WaitFor(() => _pops == 1);
		// The starting speed of 1 plus the step of 2 gives 3 after the first pop. The second pop
		// would give 5 but is capped at 4.
		Assert.Equal(3f, Get<float>(dial, "_currentSpeed"));
		WaitFor(() => _pops == 2);
		Assert.Equal(4f, Get<float>(dial, "_currentSpeed"));
		// Three pops are needed, so two do not clear the round.
		Assert.Equal(0, _cleared);
		Run("wait 3");
		Assert.Equal(3, _pops);
		Assert.Equal(1, _cleared);
		Assert.Equal("CLEARED", State(dial));
	}

	[Fact]
	public void AnimalDialLaysAnimalsOnACircleWithinItsCountReusingThoseSpawned()
	{
		GameObject fish = Scenes.Make("fish", 0f, 0f, 0f, null);
		fish.SetActive(false);
		GameObject marker = Scenes.Make("marker_dial", 0f, 0f, 0f, null);
		AnimalDial dial = Scenes.Add<AnimalDial>(Scenes.Make("animals", 0f, 0f, 0f, null), "_animalPrefabs", new[] { fish }, "_markerDial", marker);

		dial.SetupAnimals(30f, 4, false, new Vector3(1f, 0f, 0f));
		Transform[] animals = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == dial.transform).ToArray();
		// Turning each position back by 30 degrees about the centre (1, 0, 0) puts the three
		// animals 4 units out, at 90, 180 and 270 degrees.
		Assert.Equal(new[] { "(1, 4, 0)", "(-3, 0, 0)", "(1, -4, 0)" },
			animals.Select(t => (Quaternion.Euler(0f, 0f, -30f) * (t.position - new Vector3(1f, 0f, 0f)) + new Vector3(1f, 0f, 0f)).ToString()));
		Assert.Equal(30f, marker.transform.rotation.eulerAngles.z, 3);

		dial.SetupAnimals(0f, 40, false, Vector3.zero);
		Transform[] more = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == dial.transform).ToArray();
		// Asking for 40 gives 14 animals, and the three from before come first, so the animals
		// already spawned are reused.
		Assert.Equal(14, more.Length);
		Assert.Equal(animals, more.Take(3));

		dial.SetupAnimals(0f, 0, true, Vector3.zero);
		// The check waits one frame after the call with a count of 0 and true.
		Run("wait 0.02");
		Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.parent == dial.transform);
	}
}
