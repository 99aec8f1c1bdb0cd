using UnityEngine;

public class ToTrailer : MonoBehaviour {

	// Shown by Trailer while a trailer bound here is hooked.
	public GameObject point;

	void OnTriggerEnter (Collider coll) {
		Trailer trailer = coll.GetComponent<Trailer> ();
		// Only the hooked trailer whose ToPoint names this point is delivered here.
		if (trailer != null && trailer.onPlayer && trailer.ToPoint == gameObject.name) {
			trailer.Close ();
			point.SetActive (false);
		}
	}
}
