/*
 * Checks that text meshes tagged LocalizableText get their key replaced by its translation once a
 * Localization or TutorialLocalizationScript object is built with them and one frame runs, while
 * an unknown key keeps its text and is named in a logged warning.
 */
using UnityEngine;
using Xunit;

public class LocalizationTests : GameTest
{
	[Fact]
	public void LabelsShowTheirTranslationAndUnknownKeysKeepTheirText()
	{
		tk2dTextMesh known = null, unknown = null;
		Engine.Build(() =>
		{
			known = Make<tk2dTextMesh>("Title", tag: "LocalizableText");
			known.text = "MISSIONKEY";
			unknown = Make<tk2dTextMesh>("Other", tag: "LocalizableText");
			unknown.text = "NoSuchKey";
			Make<Localization>("Localization");
		});
		Engine.Frame();

		Assert.Equal("Mission", known.text);
		Assert.Equal("NoSuchKey", unknown.text);
		Assert.Contains(Logged(LogType.Warning), w => w.Contains("NoSuchKey"));
	}

	[Fact]
	public void TutorialLabelsAreTranslatedToo()
	{
		tk2dTextMesh label = null;
		Engine.Build(() =>
		{
			label = Make<tk2dTextMesh>("Hint", tag: "LocalizableText");
			label.text = "StartPlayKey";
			Make<TutorialLocalizationScript>("Tutorial");
		});
		Engine.Frame();

		Assert.Equal("Tap to play", label.text);
	}
}
