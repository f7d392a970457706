/*
 * Tests four small helpers: the frame readout, an on-screen text display, a hover-swapped button
 * sprite and unit-based sprite scaling. Each is built through Engine.Build and then driven by run
 * time, single frames, messages or mouse events.
 */
using UnityEngine;
using Xunit;

public class HelpersTests : GameTest
{
	[Fact]
	public void TheFrameReadoutComesAfterASecondOfRealTimeWithTheMillisecondsAndTheRate()
	{
		Engine.Build(() => new GameObject("FPS", typeof(ShowFPS)));
		Engine.Run(1f);
		// After exactly one second no "FPS Display" object exists yet, so the readout only appears
		// once a little more time has passed.
		Assert.Null(GameObject.Find("FPS Display"));
		Engine.Run(0.1f);
		// 52 frames counted over the 1.02 s since the readout started.
		GUIText text = GameObject.Find("FPS Display").GetComponent<GUIText>();
		// The milliseconds are 1000 divided by the rate: 1000 / 50.98 ≈ 19.6. After the paused
		// run, 1000 / 50 gives 20.0.
		Assert.Equal("19.6ms 50.98FPS", text.text);
		// Real time, not game time: a pause does not stop it.
		Time.timeScale = 0;
		Engine.Run(1.1f);
		Assert.Equal("20.0ms 50.00FPS", text.text);
	}

	[Fact]
	public void DisplayOnScreenShowsNullUntilSentAText()
	{
		GameObject display = null;
		Engine.Build(() => display = new GameObject("Display", typeof(DisplayOnScreen)));
		Engine.Frame();
		// DisplayOnScreen draws into an object found under the same "FPS Display" name that the
		// frame readout uses.
		GUIText text = GameObject.Find("FPS Display").GetComponent<GUIText>();
		Assert.Equal("NULL", text.text);
		display.SendMessage("SetText", "Level 1-2");
		Engine.Frame();
		Assert.Equal("Level 1-2", text.text);
	}

	[Fact]
	public void AHoverSwapsTheButtonsSpriteBothWays()
	{
		MouseOverButtons hover = null;
		Engine.Build(() =>
		{
			// The sprite reference and both ids are set by hand inside the build. Entering shows
			// idOn (4), and leaving restores idOff (3).
			hover = new GameObject("Button", typeof(BoxCollider), typeof(tk2dSprite)).AddComponent<MouseOverButtons>();
			hover.spButton = hover.GetComponent<tk2dSprite>();
			hover.idOff = 3;
			hover.idOn = 4;
		});
		Engine.Mouse(hover.gameObject, "OnMouseEnter");
		Assert.Equal(4, hover.spButton.spriteId);
		Engine.Mouse(hover.gameObject, "OnMouseExit");
		Assert.Equal(3, hover.spButton.spriteId);
	}

	[Fact]
	public void SetNewScaleFitsTheSpriteToItsUnitsAndGrowsItByItsDepth()
	{
		tk2dSpriteDefinition.Get("wide").size = new Vector3(2, 1, 0);
		ScaleToUnits scale = null;
		Engine.Build(() =>
		{
			scale = new GameObject("Picture", typeof(tk2dSprite)).AddComponent<ScaleToUnits>();
			scale.GetComponent<tk2dSprite>().SetSprite("wide");
			scale.unitX = 4;
			scale.unitY = 2;
			scale.posZ = 1;
		});
		// The 2×1 sprite needs a factor of 2 on both axes to cover 4×2 units. With posZ at 1 the
		// expected x and y scale is 2.2, the z scale stays 1 and the local z becomes posZ.
		scale.SetNewScale();
		Assert.Equal(new Vector3(2.2f, 2.2f, 1), scale.transform.localScale);
		Assert.Equal(1f, scale.transform.localPosition.z);

		scale.transform.localScale = new Vector3(1, 1, 1);
		scale.unitX = 0;
		// A zero unit, or a disabled component, leaves the scale as it was.
		scale.SetNewScale();
		Assert.Equal(new Vector3(1, 1, 1), scale.transform.localScale);
		scale.unitX = 4;
		scale.enabled = false;
		scale.SetNewScale();
		Assert.Equal(new Vector3(1, 1, 1), scale.transform.localScale);
	}
}
