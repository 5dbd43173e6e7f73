/*
 * Drives the UI library's example scene and hand-built objects through their tests: touch presses
 * and releases, digit layout in SpriteNumber and MeshNumber, camera size and field-of-view locks,
 * title alignment and quitting. Press feeds input through Engine.SetInput with one frame between
 * press and release. Sprites turns the renderers under a named parent into "name@x" strings that
 * the asserts compare.
 */
using System.Linq;
using Ixrito.UI;
using UnityEngine;
using Xunit;

/// <summary>The UI library, through its example scene.</summary>
public class UITests : Game
{
	/// <summary>
	/// Ten digit sprites named "0" to "9", each 0.5 wide, so the x positions in the asserts follow
	/// from that width plus any spacing.
	/// </summary>
	private static Sprite[] Digits = Enumerable.Range(0, 10).Select(i => new Sprite { name = i.ToString(), bounds = new Bounds { size = new Vector3(0.5f, 0.8f, 0f) } }).ToArray();

	/// <summary>Presses on one object, releases over another (or over nothing), as a finger would.</summary>
	private static void Press(string down, string up)
	{
		Camera camera = Find<Camera>("main_camera");
		Engine.SetInput(KeyCode.None, true, false, camera.WorldToScreenPoint(GameObject.Find(down).transform.position));
		// Runs one frame with the press held before the release is set.
		Engine.Frame(Host.Step);
		// With a null target the release goes to screen point zero.
		Engine.SetInput(KeyCode.None, false, true, up == null ? Vector3.zero : camera.WorldToScreenPoint(GameObject.Find(up).transform.position));
		Run("wait 0.04");
	}

	/// <summary>The sprite names and x positions that a SpriteNumber shows.</summary>
	private static string Sprites(string number)
	{
		// Invariant culture with at most two decimals prints 1.0 as "1" and 0.25 as "0.25" in any
		// locale.
		return string.Join(" ", UnityEngine.Object.FindObjectsOfType<SpriteRenderer>()
			.Where(s => s.transform.parent.gameObject.name == number && s.sprite != null)
			.Select(s => s.sprite.name + "@" + s.transform.position.x.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)));
	}

	[Fact]
	public void AReleaseOverAnotherObjectIsALeaveNotAnUp()
	{
		Start("ui");
		Touch button = Find<Touch>("button");
		Scenes.Add<BoxCollider>(Scenes.Make("other", 0f, -4f, -1f, null));
		Scenes.Add<Touch>(GameObject.Find("other"));
		int downs = 0, ups = 0;
		button.OnDown += () => downs++;
		button.OnUp += () => ups++;

		Press("button", "button");
		// All three presses count as downs, but only the release over the button itself counts as
		// an up.
		Press("button", "other");
		Press("button", null);
		Assert.Equal(3, downs);
		Assert.Equal(1, ups);
		Press("button", "button");
		Assert.Equal(2, ups);
	}

	[Fact]
	public void TheExampleCountsTheButtonsReleasesOnASpriteNumber()
	{
		Start("ui");
		Assert.Equal("0@0", Sprites("counter"));
		for(int i = 0; i < 12; i++)
			Run("tap button");
		Run("wait 0.02");
		// Twelve taps show "12" as two 0.5-wide digits centred on zero, at -0.25 and 0.25.
		Assert.Equal("1@-0.25 2@0.25", Sprites("counter"));
	}

	[Fact]
	public void SpriteNumberPutsThePrefixInSlotZeroCentredOrLeftAligned()
	{
		Sprite prefix = new Sprite { name = "x", bounds = new Bounds { size = new Vector3(0.5f, 0.8f, 0f) } };
		Scenes.Add<SpriteNumber>(Scenes.Make("centred", 1f, 0f, 0f, null), "Numbers", Digits, "Prefix", prefix, "MaxDigits", 3, "_value", 425, "Spacing", 0.2f);
		Scenes.Add<SpriteNumber>(Scenes.Make("left", 1f, 0f, 0f, null), "Numbers", Digits, "MaxDigits", 3, "_value", 42, "_alignment", "LEFT");
		Run("wait 0.02");
		// Slots are 0.7 apart (0.5 plus 0.2 spacing) and centred on x = 1: 0.3, 1, 1.7, with the
		// prefix in the first.
		Assert.Equal("x@0.3 4@1 2@1.7", Sprites("centred"));
		Assert.Equal("4@1 2@1.5", Sprites("left"));
	}

	[Fact]
	public void MeshNumberPutsThePrefixInSlotZeroAndCentresTheSpan()
	{
		Mesh[] digits = Digits.Select(d => new Mesh { name = d.name, bounds = d.bounds }).ToArray();
		MeshNumber number = Scenes.Add<MeshNumber>(Scenes.Make("number", 1f, 0f, 0f, null), "Numbers", digits,
			"Prefix", new Mesh { name = "x", bounds = digits[0].bounds }, "MaxDigits", 3, "_alignment", "CENTER");
		number.SetNumber(-123);
		Run("wait 0.02");
		// With MaxDigits 3 the prefix takes one slot, so -123 shows only "x12".
		Assert.Equal("x12", Shown("number"));
		Assert.Equal(new[] { 0.4f, 1f, 1.6f }, UnityEngine.Object.FindObjectsOfType<MeshFilter>().Select(m => (float)System.Math.Round(m.transform.position.x, 3)));
		number.ReverseDirection = true;
		number.SetNumber(123);
		Run("wait 0.02");
		// ReverseDirection mirrors the slot order about the same centre.
		Assert.Equal(new[] { 1.6f, 1f, 0.4f }, UnityEngine.Object.FindObjectsOfType<MeshFilter>().Select(m => (float)System.Math.Round(m.transform.position.x, 3)));
	}

	[Fact]
	public void OrthoSizeLockerKeepsTheDesignedWidth()
	{
		Start("ui");
		Camera camera = Find<Camera>("main_camera");
		Run("screen 1080 1440", "wait 0.02");
		Assert.Equal(5f, camera.orthographicSize);
		Find<OrthoSizeLocker>("main_camera").AllowSmallerSize = true;
		Run("wait 0.02");
		// The asserts keep a half-width of 2.8125: 2.8125 / (1080/1440) = 3.75, held at 5 until
		// smaller sizes are allowed.
		Assert.Equal(3.75f, camera.orthographicSize, 3);
		Run("screen 720 1680", "wait 0.02");
		// 2.8125 / (720/1680) = 6.5625.
		Assert.Equal(6.5625f, camera.orthographicSize, 3);
	}

	[Fact]
	public void FOVLockerKeepsTheDesignedWidth()
	{
		Start("ui");
		Camera camera = Find<Camera>("fov_camera");
		Run("screen 1080 1440", "wait 0.02");
		Assert.Equal(60f, camera.fieldOfView);
		Find<FOVLocker>("fov_camera").AllowSmallerFOV = true;
		Run("wait 0.02");
		// Horizontal half-tangent tan 30° × 0.5625 = 0.3248; at aspect 0.75, atan(0.433) × 2 =
		// 46.83.
		Assert.Equal(46.83f, camera.fieldOfView, 2);
		Run("screen 720 1680", "wait 0.02");
		// 0.3248 / (720/1680) = 0.758, and atan(0.758) × 2 = 74.31.
		Assert.Equal(74.31f, camera.fieldOfView, 2);
	}

	[Fact]
	public void AlignToCameraRealignsWhenTheCameraChanges()
	{
		Start("ui");
		Transform title = GameObject.Find("title").transform;
		Assert.Equal("(0, 4, -1)", title.position.ToString());
		Run("screen 720 1680", "wait 0.04");
		// The y stays at 0.8 of the camera's half-height: 4 of 5, then 5.25 of 6.5625.
		Assert.Equal("(0, 5.25, -1)", title.position.ToString());
	}

	[Fact]
	public void QuitterQuitsOnEscapeOnce()
	{
		Start("ui");
		Run("key escape", "key escape");
		// Two escapes must give a single quit.
		Assert.Equal(1, Count("quit"));
	}
}
