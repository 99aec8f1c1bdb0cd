/*
 * Drives the menu scene: it shows either the main panel or the level-select panel, reads saved
 * progress from PlayerPrefs, and marks each level button as done with its best stars, next to
 * play, or locked. LoadLevel stores the chosen level as LevelCurrent and loads the game scene,
 * where GameManager reads it back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
	public RectTransform MainMenu;
	public RectTransform LevelMenu;

	public Sprite blocked;

	public Sprite[] star;
	public GameObject[] lvlButton;

	public GameObject textLoading;

	/// <summary>
	/// LevelMax is not loaded from PlayerPrefs, so its inspector value caps which levels can be
	/// opened.
	/// </summary>
	public MenuManager.PlayerData playerInfo;


	[System.Serializable]
	public struct PlayerData
	{
		public int LevelCurrent;
		public int LevelEnded;
		public int LevelMax;

		public int Score;
	}

	private void Start ()
	{

		HidePanel (this.LevelMenu);
		// GameManager sets param_level to 1 when returning to the level list; clearing it here
		// makes the next plain menu load show the main panel.
		if (PlayerPrefs.HasKey ("param_level") && PlayerPrefs.GetInt ("param_level") == 1) {
			ShowPanel (this.LevelMenu);
			HidePanel (this.MainMenu);

			PlayerPrefs.SetInt ("param_level", 0);
		}
		LoadPlayerData ();

		UpdateStars (this.lvlButton.Length);
	}

	private void LoadPlayerData ()
	{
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


	public void ShowPanel (RectTransform panelRect)
	{
		panelRect.anchoredPosition = Vector2.zero;
	}

	public void HidePanel (RectTransform panelRect)
	{
		// Panels are moved 10000 units off screen rather than deactivated, so ShowPanel only has
		// to reset the position.
		panelRect.anchoredPosition = new Vector2 (10000f, 0f);
	}

	public void LoadLevel (int levelID)
	{
		// Levels are numbered from 1; with LevelEnded 3 and LevelMax 10, levels 1 to 4 open and
		// higher IDs are ignored.
		if (levelID <= this.playerInfo.LevelEnded + 1 && levelID <= this.playerInfo.LevelMax) {
			this.playerInfo.LevelCurrent = levelID;
			SavePlayerData ();
			this.textLoading.GetComponent<Text> ().enabled = true;
			Debug.Log ("Level " + levelID + " loaded");
			Application.LoadLevel ("game");
		}
	}

	private void UpdateStars (int n)
	{
		// Button i stands for level i+1; with LevelEnded 2, buttons 0 and 1 show saved stars,
		// button 2 shows empty stars and the rest are locked.
		for (int i = 0; i < n; i++) {
			// Levels beyond the next playable one, or at or past LevelMax, are locked; this uses
			// star[4], so star needs five sprites.
			if (i > this.playerInfo.LevelEnded || this.playerInfo.LevelMax <= i) {
				this.lvlButton [i].transform.FindChild ("Image").GetComponent<Image> ().sprite = star [4];
				this.lvlButton [i].transform.FindChild ("Text").GetComponent<Text> ().enabled = false;
				this.lvlButton [i].GetComponent<Image> ().sprite = this.blocked;
			} else if (i == this.playerInfo.LevelEnded) {
				this.lvlButton [i].transform.FindChild ("Image").GetComponent<Image> ().sprite = star [0];
			} else {
				int num = 0;
				string key = "lvl" + (i + 1);
				if (PlayerPrefs.HasKey (key)) {
					num = PlayerPrefs.GetInt (key);
				}
				// Stored counts outside 0..3 leave the button's sprite unchanged.
				if (num >= 0 && num < 4) {
					this.lvlButton [i].transform.FindChild ("Image").GetComponent<Image> ().sprite = this.star [num];
				}
			}
		}
	}
}
