/*
 * A floating text that shows Text, in red if isRed. It rises at a decaying speed, faces the main
 * camera, and destroys itself after three seconds.
 */
using UnityEngine;

public class MoneyAdder : MonoBehaviour {

	public bool isRed;
	float timer = 3.0f;
	float dy = 2.0f;

	public string Text;

	// Use this for initialization
	void Start () {	
		GetComponent<TextMesh>().text = Text;
		if(isRed)
			GetComponent<TextMesh>().color =new Color(1,0,0);
	}
	
	// Update is called once per frame
	void Update () {	
		timer-=Time.deltaTime;
		// Speed shrinks by 1.5% each frame, so the decay depends on frame rate.
		dy*=0.985f;
		transform.position+= new Vector3(0, dy*Time.deltaTime, 0);
		if(timer<0)
		   Destroy(gameObject);
		transform.LookAt(Camera.main.transform.position);
		transform.rotation = Quaternion.Euler ( new Vector3(0, transform.rotation.eulerAngles.y + 180, 0) );
	}
}
