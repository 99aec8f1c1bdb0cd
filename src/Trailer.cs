/*
 * Runs a trailer delivery job around a ConfigurableJoint. While detached, Update connects the
 * trailer once its connector is within 1.75 units of the player's and the score covers a third of
 * the payout. Connecting locks the joint, charges that third and points the arrow at the ToPoint
 * object. While connected in Play state, the payout decays over time. Close frees the joint and
 * pays the current payout once, while Disconnect frees it without pay and blocks reconnection for
 * 100 frames.
 */
using UnityEngine;

public class Trailer : MonoBehaviour {
	public string ToPoint;
	public GameObject moneyText;
	public int money;
	int moneyMin; 

	GameManager game;
	public GameObject player;

	public Transform CenterOfMass;
	public Transform ConnTr;
	public Transform ConnPl;

	ConfigurableJoint joint;

	public bool onPlayer = false, isFinished = false;
	public GameObject InfoText;

	int delay;

	void Start () {
		this.GetComponent<Rigidbody>().centerOfMass = CenterOfMass.localPosition;
		joint = GetComponent<ConfigurableJoint>();

		onPlayer = false;
		isFinished = false;
		game = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		// Integer division: a payout of 1500 decays by 2 each step, and any payout under 750 gives
		// 0, so it never decays.
		moneyMin = money / 750;
	}

	public void Disconnect(){
		// Update skips the reconnect check until this counts down to zero, one per frame.
		delay = 100;
		onPlayer = false;
		isFinished = false;

		game.ChangeScore (0);
		

		game.SetActiveJob (false);
		GameObject.Find ("Arrow").GetComponent<Arrow> ().SetTarget (null);

		joint.xMotion = ConfigurableJointMotion.Free;
		joint.yMotion = ConfigurableJointMotion.Free;
		joint.zMotion = ConfigurableJointMotion.Free;	

		game.inGameTut.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
		if (!onPlayer) {
			if (delay == 0) {
				this.GetComponent<Rigidbody> ().velocity *= 0.9f;
					if ((ConnPl.position - ConnTr.position).magnitude < 1.75f) {
					// Score must strictly exceed the integer third: with money 900 a score of 300
					// fails, while 301 connects and is reduced by 300.
					if (!onPlayer && !isFinished && game.playerInfo.Score > money / 3){
						onPlayer = true;
						Debug.Log("Connect!");

						joint.xMotion = ConfigurableJointMotion.Locked;
						joint.yMotion = ConfigurableJointMotion.Locked;
						joint.zMotion = ConfigurableJointMotion.Locked;

						game.playerInfo.Score -= money / 3;
						GameObject t = Instantiate(moneyText, transform.position, Quaternion.Euler(Vector3.zero)) as GameObject;
						t.GetComponent<MoneyAdder>().Text = "-" + (money / 3).ToString() + "$";
						t.GetComponent<MoneyAdder>().isRed = true;
						ShowInfo(false);

						GameObject.Find(ToPoint).GetComponent<ToTrailer>().point.SetActive(true);
						
						GameObject.Find ("Arrow").GetComponent<Arrow> ().SetTarget (GameObject.Find (ToPoint).transform);

						game.ChangeScore (0);
						game.SetActiveJob (true);

						game.inGameTut.SetActive(false);
					}
				}
			}
		}
		// Every 30th frame while the game is in Play, the payout drops by moneyMin and is clamped at 0.
		if (game.gameState == GameManager.GameState.Play && onPlayer && Time.frameCount % 30 == 0) {
			money -= moneyMin;
			if(money < 0){
				money = 0;
			}
			game.SetJobValuer(money);

		}
		if (delay > 0) {
			delay--;
		}
	}

	public void Close(){
		// Only a connected, unfinished trailer pays out; isFinished then stays true, so it cannot
		// reconnect unless Disconnect clears it.
		if (onPlayer && !isFinished) {
			onPlayer = false;
			Debug.Log ("Mission Finish!");
			isFinished = true;
			joint.xMotion = ConfigurableJointMotion.Free;
			joint.yMotion = ConfigurableJointMotion.Free;
			joint.zMotion = ConfigurableJointMotion.Free;
			this.GetComponent<Rigidbody>().velocity = Vector3.zero;
			
			// Pays the payout as decayed so far, not the starting amount.
			game.playerInfo.Score += money;
			GameObject t = Instantiate(moneyText, transform.position, Quaternion.Euler(Vector3.zero)) as GameObject;
			t.GetComponent<MoneyAdder>().Text = "+" + money.ToString() + "$";
			t.GetComponent<MoneyAdder>().isRed = false;
			
			game.ChangeScore (0);

			game.SetActiveJob (false);
			GameObject.Find ("Arrow").GetComponent<Arrow> ().SetTarget (null);

			game.inGameTut.SetActive (true);
		}
	}

	public void ShowInfo (bool show){
		InfoText.SetActive (show);
	}
}
