/*
 * Drives a bot car toward a scene object named "r" plus a number while the game is in Play, and
 * removes the bot once it is far from the player.
 */
using UnityEngine;

public class Bot : MonoBehaviour {

    GameManager game;
    public int startPoint;
    public Transform point;
    public float speed;
    public Material[] materials;

	void Start () {
        point = GameObject.Find("r" + startPoint.ToString()).transform;
        game = GameObject.Find("GameManager").GetComponent<GameManager>();
        // Integer Random.Range excludes its upper bound, so indices 0 to 3 are picked and
        // materials needs at least four entries.
        transform.Find("cop_car/CopCar").GetComponent<MeshRenderer>().material = materials[Random.Range(0, 4)];
	}

    void Update() {
        if (game.gameState == GameManager.GameState.Play)
        {
            transform.LookAt(point);
            // The step is speed times 12 units per second.
            transform.position += transform.forward * speed * Time.deltaTime * 12;

            // The distance check runs only on every 120th frame; beyond 270 units the bot is
            // destroyed.
            if (Time.frameCount % 120 == 0)
            {
                if ((transform.position - game.player.transform.position).magnitude > 270f)
                {
                    Destroy(this.gameObject);
                }
            }
        }	
	}
		
	public void SetPoint(int pointNum)
	{
		point = GameObject.Find ("r" + pointNum.ToString ()).transform;
	}
}
