/*
 * Spawns bot cars near the player at waypoint objects gathered once at start. Every 240 frames in
 * Play, each third slot lying 50 to 250 units from the player gets a one-in-three spawn chance,
 * and the bot heads for that waypoint's nextWay.
 */
using UnityEngine;

public class BotManager : MonoBehaviour {

    GameManager game;
    public GameObject prefBot;
    public GameObject[] spawnPoints;

	void Start () {
        game = GameObject.Find("GameManager").GetComponent<GameManager>();
        // Slots are indexed by waypoint number, so the array needs at least 329 entries.
        for (int i = 0; i <= 128; i++)
        {
            spawnPoints[i] = GameObject.Find ("r" + i.ToString());
        }
        for (int i = 200; i <= 328; i++)
        {
            spawnPoints[i] = GameObject.Find ("r" + i.ToString());
        }
	}

	void Update () {
        if (game.gameState == GameManager.GameState.Play && Time.frameCount % 240 == 0)
        {
            int pointCounter = 0;
            foreach (GameObject p in spawnPoints)
            {
                pointCounter++;
                // The counter rises before the test, so array indices 2, 5, 8 and onward are
                // tried.
                if (pointCounter % 3 == 0 && p != null)
                {
                    float distance = (p.transform.position - game.player.transform.position).magnitude;
                    if (distance > 50f && distance < 250f && Random.Range(1, 4) == 1)
                    {
                        GameObject newBot = (GameObject)Instantiate(prefBot, p.transform.position, Quaternion.Euler(Vector3.zero));
                        newBot.GetComponent<Bot>().startPoint = p.GetComponent<Waypoint>().nextWay;
                    }
                }
            }
        }
	}
}
