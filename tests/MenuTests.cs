/*
 * Checks the menu scene's MenuManager: how it lays out panels and level buttons from saved
 * progress, and which LoadLevel requests it accepts. A panel is shown at x 0 and hidden at x
 * 10000.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void StartOpensTheLevelListAndShowsEachLevelsStars ()
	{
		// param_level 1 opens the level list and is reset to 0; with LevelEnded 2, levels 1 to 3
		// show their saved stars (level 3 has none, so star0) and level 4 is locked.
		PlayerPrefs.SetInt ("param_level", 1);
		PlayerPrefs.SetInt ("LevelEnded", 2);
		PlayerPrefs.SetInt ("lvl1", 3);
		PlayerPrefs.SetInt ("lvl2", 1);
		Start ("menu", "frames 1");

		Assert.Equal (0f, Get<RectTransform> ("LevelMenu").anchoredPosition.x);
		Assert.Equal (10000f, Get<RectTransform> ("MainMenu").anchoredPosition.x);
		Assert.Equal (0, PlayerPrefs.GetInt ("param_level"));
		Assert.Equal (new[] { "star3", "star1", "star0", "locked" }, new[] { Sprite ("Level1"), Sprite ("Level2"), Sprite ("Level3"), Sprite ("Level4") });
		// A locked button gets the blocked sprite and its text is disabled.
		Assert.Equal ("blocked", Get<Image> ("Level4").sprite.name);
		Assert.False (Object ("Level4").transform.Find ("Text").GetComponent<Text> ().enabled);
	}

	[Fact]
	public void PanelsAreShownAtTheOriginAndHiddenAside ()
	{
		Start ("menu", "frames 1", "send MenuManager ShowPanel LevelMenu");
		Assert.Equal (0f, Get<RectTransform> ("LevelMenu").anchoredPosition.x);

		Run ("send MenuManager HidePanel LevelMenu");
		Assert.Equal (10000f, Get<RectTransform> ("LevelMenu").anchoredPosition.x);
	}

	[Fact]
	public void AnUnlockedLevelIsLoaded ()
	{
		// Level 1 is open with no progress: loading it shows the Loading text, saves LevelCurrent
		// 1, and the game scene is there one frame later.
		string log = Start ("menu", "frames 1", "send MenuManager LoadLevel 1");

		Assert.Contains ("Level 1 loaded", log);
		Assert.True (Get<Text> ("Loading").enabled);
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelCurrent"));
		Run ("frames 1");
		Assert.NotNull (GameObject.Find ("GameManager"));
	}

	[Fact]
	public void ALockedLevelOrOneAboveLevelMaxIsRefused ()
	{
		// With nothing ended level 2 is locked; with LevelEnded 10, level 11 is still refused.
		Start ("menu", "frames 1", "send MenuManager LoadLevel 2");
		PlayerPrefs.SetInt ("LevelEnded", 10);
		Start ("menu", "frames 1", "send MenuManager LoadLevel 11", "frames 1");

		Assert.False (Get<Text> ("Loading").enabled);
		// PlayerPrefs survive the second Start, so this covers both refused requests.
		Assert.False (PlayerPrefs.HasKey ("LevelCurrent"));
		Assert.NotNull (GameObject.Find ("MenuManager"));
	}
}
