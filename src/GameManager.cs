/*
 * Runs one level of the game scene: it loads saved progress and money from PlayerPrefs at Start,
 * keeps the money and job-value labels in step, and switches between play, pause, win and lose.
 * Win records the level's best star count and raises LevelEnded. The restart and menu methods save
 * progress, reset the time scale and load another scene, passing a param_level flag that
 * MenuManager reads to choose which panel opens. The keys LevelCurrent, LevelEnded and Score are
 * shared with MenuManager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	public GameObject player;
	public GameObject screenGame;
	public GameObject screenPause;
	public GameObject screenWin;
	public GameObject screenLose;

	public GameManager.GameState gameState = GameManager.GameState.Play;
	public string gameURL;

	public Text score1;
	public Text score2;

	public Text rev1;
	public Text rev2;

	public Trailer[] trail;

	/// <summary>
	/// LevelMax and Star are never read from PlayerPrefs, so LevelMax keeps its inspector value and
	/// Star is set to zero at Start and clamped in Win.
	/// </summary>
	public GameManager.PlayerData playerInfo;
	public Sprite[] star;

	public GameObject inGameTut;
	private bool inGameTutShow;


	public enum GameState
	{
		Play = 0,
		Pause = 1,
		Win = 2,
		Lose = 3
	}

	[System.Serializable]
	public struct PlayerData
	{
		public int LevelCurrent;
		public int LevelEnded;
		public int LevelMax;

		public int Score;

		public int Star;
	}

	public void Disconnect ()
	{
		// Only trailers currently attached to the player are told to disconnect.
		foreach (Trailer item in trail) {
			if (item.onPlayer) {
				item.Disconnect ();
			}
		}
	}

	private void Start ()
	{
		LoadPlayerData ();
		// Stars start from zero every time the scene starts, whatever the inspector held.
		playerInfo.Star = 0;

		ChangeState ("Play");

		// A fresh save, or a balance of zero or less, starts the player at 5000.
		if (playerInfo.Score <= 0) {
			playerInfo.Score = 5000;
		}

		// A zero change just writes the current balance into both labels and hides the job value.
		ChangeScore (0);
		SetActiveJob (false);
	}

	public void ChangeScore (int dscore)
	{
		// Score 5000 and dscore -200 give 4800, shown as MONEY: 4800$ on both labels.
		playerInfo.Score += dscore;

		string text = "MONEY: " + playerInfo.Score.ToString () + "$";

		score1.text = text;
		score2.text = text;
	}

	public void SetJobValuer (int val)
	{
		string text = "JOB VALUE: " + val.ToString () + "$";

		rev1.text = text;
		rev2.text = text;
	}

	public void SetActiveJob (bool on)
	{
		rev1.gameObject.SetActive (on);
		rev2.gameObject.SetActive (on);
	}




	private void Update ()
	{
	}

	public void ChangeState (string state)
	{
		Debug.Log ("Switch game state to " + state);
		// Only Play and Pause change Time.timeScale; Win and Lose keep the current scale, and an
		// unknown name logs a warning and leaves gameState as it was.
		switch (state) {
		case "Play":
			this.gameState = GameManager.GameState.Play;
			Time.timeScale = 1f;
			break;
		case "Pause":
			this.gameState = GameManager.GameState.Pause;
			Time.timeScale = 0f;
			break;
		case "Win":
			this.gameState = GameManager.GameState.Win;
			break;
		case "Lose":
			this.gameState = GameManager.GameState.Lose;
			break;
		default:
			Debug.LogWarning ("STATE NOT FOUND!");
			break;
		}
	}

	public void LevelRestart ()
	{
		// Progress is saved before the scene load destroys this object, and the time scale is
		// reset because a paused value of 0 would carry into the new scene.
		SavePlayerData ();
		Time.timeScale = 1f;
		Application.LoadLevel ("game");
	}


	public void LoadMenu ()
	{
		// Flag 0 makes MenuManager open on the main menu.
		PlayerPrefs.SetInt ("param_level", 0);
		SavePlayerData ();
		Time.timeScale = 1f;
		Application.LoadLevel ("menu");
	}

	public void LoadMenulLevel ()
	{
		// Flag 1 makes MenuManager open on the level list and then clear the flag.
		PlayerPrefs.SetInt ("param_level", 1);
		SavePlayerData ();
		Time.timeScale = 1f;
		Application.LoadLevel ("menu");
	}

	public void Lose ()
	{
		this.gameState = GameManager.GameState.Lose;
		Debug.Log ("Lose");
		this.screenGame.SetActive (false);
		this.screenLose.SetActive (true);
	}

	public void Win ()
	{
		this.gameState = GameManager.GameState.Win;
		// The log shows the star count before clamping.
		Debug.Log ("Win " + this.playerInfo.Star + " stars");
		this.screenGame.SetActive (false);
		this.screenWin.SetActive (true);

		// Clamping keeps the index into star within 0..3, so star needs at least four sprites.
		playerInfo.Star = Mathf.Clamp (playerInfo.Star, 0, 3);
		SetLevelStar (this.playerInfo.Star);
		// LevelEnded only grows, and it reaches PlayerPrefs only when a restart or menu load later
		// calls SavePlayerData.
		if (this.playerInfo.LevelCurrent > this.playerInfo.LevelEnded) {
			this.playerInfo.LevelEnded = this.playerInfo.LevelCurrent;
		}

		this.screenWin.transform.Find ("Image").
		GetComponent<Image> ().sprite = star [this.playerInfo.Star];
	}

	private void LoadPlayerData ()
	{
		// Missing keys leave the inspector values in place.
		if (PlayerPrefs.HasKey ("LevelCurrent")) {
			this.playerInfo.LevelCurrent = PlayerPrefs.GetInt ("LevelCurrent");
		}
		if (PlayerPrefs.HasKey ("LevelEnded")) {
			this.playerInfo.LevelEnded = PlayerPrefs.GetInt ("LevelEnded");
		}
		if (PlayerPrefs.HasKey ("Score")) {
			this.playerInfo.Score = PlayerPrefs.GetInt ("Score");
		}
	}

	private void SavePlayerData ()
	{
		PlayerPrefs.SetInt ("LevelCurrent", this.playerInfo.LevelCurrent);
		PlayerPrefs.SetInt ("LevelEnded", this.playerInfo.LevelEnded);
		PlayerPrefs.SetInt ("Score", this.playerInfo.Score);
		PlayerPrefs.Save ();
	}


	private int GetLevelStar ()
	{
		int result = 0;
		// Keys are lvl plus the level number, such as lvl3 for level 3, the same form MenuManager
		// reads.
		string key = "lvl" + this.playerInfo.LevelCurrent.ToString ();
		if (PlayerPrefs.HasKey (key)) {
			result = PlayerPrefs.GetInt (key);
		}
		return result;
	}

	private void SetLevelStar (int stars)
	{
		int num = 0;
		string key = "lvl" + this.playerInfo.LevelCurrent.ToString ();
		// Only a better result overwrites: stored 2 and new 1 keeps 2, stored 1 and new 3 writes
		// 3; with no stored value any count is written.
		if (PlayerPrefs.HasKey (key)) {
			num = PlayerPrefs.GetInt (key);
			if (num < stars) {
				PlayerPrefs.SetInt (key, stars);
				Debug.Log ("saved stars: ");
				Debug.Log (stars);
			}
		} else {
			PlayerPrefs.SetInt (key, stars);
			Debug.Log ("saved stars: ");
			Debug.Log (stars);
		}
	}

	public void OpenGameURL ()
	{
		Application.OpenURL (this.gameURL);
	}
}
