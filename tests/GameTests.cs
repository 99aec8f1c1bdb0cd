/*
 * Drives the game scene's GameManager through its messages and checks the money labels, screens,
 * time scale and PlayerPrefs they leave. PlayerPrefs entries are set after SceneTest empties them
 * and before Start, so the scene sees them from its first frame.
 */
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
	/// <summary>
	/// Looked up on each use, so after a reload it finds the new scene's GameManager.
	/// </summary>
	GameManager Game => Get<GameManager> ("GameManager");

	[Fact]
	public void StartGivesMoneyAndHidesTheJobValue ()
	{
		Start ("game", "frames 1");

		// With no Score saved the run starts at 5000, shown on both money labels.
		Assert.Equal ("MONEY: 5000$", Label ("Money1"));
		Assert.Equal ("MONEY: 5000$", Label ("Money2"));
		Assert.False (Object ("JobValue1").activeSelf);
		Assert.False (Object ("JobValue2").activeSelf);
	}

	[Fact]
	public void PauseStopsTimeAndPlayStartsItAgain ()
	{
		Start ("game", "frames 1", "send GameManager ChangeState Pause");
		// Pause sets the time scale to 0, and Play sets it back to 1.
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (GameManager.GameState.Pause, Game.gameState);

		Run ("send GameManager ChangeState Play");
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (GameManager.GameState.Play, Game.gameState);
	}

	[Fact]
	public void AnUnknownStateOnlyWarns ()
	{
		string log = Start ("game", "frames 1", "send GameManager ChangeState Fly");

		// An unknown state name only logs a warning; the state stays Play.
		Assert.Contains ("Warning: STATE NOT FOUND!", log);
		Assert.Equal (GameManager.GameState.Play, Game.gameState);
	}

	[Fact]
	public void WinShowsTheStarsAndSavesThemAndLoseShowsItsScreen ()
	{
		PlayerPrefs.SetInt ("LevelCurrent", 3);
		// With LevelCurrent 3 and no stars earned, Win shows star0, saves 0 under lvl3 and records
		// 3 as LevelEnded.
		Start ("game", "frames 1", "send GameManager Win");

		Assert.Equal (GameManager.GameState.Win, Game.gameState);
		Assert.True (Object ("ScreenWin").activeSelf);
		Assert.False (Object ("ScreenGame").activeSelf);
		Assert.Equal ("star0", Sprite ("ScreenWin"));
		Assert.Equal (0, PlayerPrefs.GetInt ("lvl3"));
		Assert.Equal (3, Game.playerInfo.LevelEnded);

		Run ("send GameManager Lose");
		Assert.True (Object ("ScreenLose").activeSelf);
		Assert.Equal (GameManager.GameState.Lose, Game.gameState);
	}

	[Fact]
	public void StarsAreClampedAndTheBestIsKept ()
	{
		PlayerPrefs.SetInt ("LevelCurrent", 2);
		Start ("game", "frames 1");
		// Set after the scene started, so Win reads 7, which shows and saves as 3.
		Game.playerInfo.Star = 7;
		Run ("send GameManager Win");
		Assert.Equal ("star3", Sprite ("ScreenWin"));
		Assert.Equal (3, PlayerPrefs.GetInt ("lvl2"));

		Game.playerInfo.Star = 1;
		// A later win with 1 star keeps the saved 3.
		Run ("send GameManager Win");
		Assert.Equal (3, PlayerPrefs.GetInt ("lvl2"));
	}

	[Fact]
	public void LeavingSavesTheDataAndLoadsTheGameOrTheMenu ()
	{
		// Hooking Trailer1 costs 1000; restarting saves the resulting 4000 as Score and shows it
		// again after reload.
		Start ("game", "frames 1", "move Player 0 0 -14", "frames 1", "send GameManager LevelRestart", "frames 2");
		Assert.Equal (4000, PlayerPrefs.GetInt ("Score"));
		Assert.Equal ("MONEY: 4000$", Label ("Money1"));

		// LoadMenulLevel opens the menu on the level list at x 0.
		Run ("send GameManager LoadMenulLevel", "frames 2");
		Assert.Equal (0f, Get<RectTransform> ("LevelMenu").anchoredPosition.x);

		// LoadMenu from a level opens the main menu and moves the level list aside to x 10000.
		Run ("send MenuManager LoadLevel 1", "frames 2", "send GameManager LoadMenu", "frames 2");
		Assert.Equal (0f, Get<RectTransform> ("MainMenu").anchoredPosition.x);
		Assert.Equal (10000f, Get<RectTransform> ("LevelMenu").anchoredPosition.x);
	}

	[Fact]
	public void TheGamePageIsOpened ()
	{
		// Opening the game page logs OpenURL with its address.
		Assert.Contains ("OpenURL https://example.com/truck", Start ("game", "frames 1", "send GameManager OpenGameURL"));
	}
}
