using UnityEngine;

public class TrailerInfo : MonoBehaviour {
	public Transform player;
	// Use this for initialization
	void Start () {
		GetComponent<TextMesh> ().text = "$" + this.transform.parent.gameObject.GetComponent<Trailer> ().money.ToString ();
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (Camera.main.transform.position);
		// LookAt shows the text from behind; turning 180 degrees and keeping only yaw makes it
		// readable and upright.
		transform.rotation = Quaternion.Euler (new Vector3 (0, transform.rotation.eulerAngles.y + 180, 0));
	}
}
