/*
 * Each physics step, hides this object's renderer when it is at least DistanceFromCamera units
 * from CustomCamera, or from the main camera if none is set, and shows it otherwise.
 */
using UnityEngine;

public class QT_DistanceDropout : MonoBehaviour {
	public Camera CustomCamera;
	public float DistanceFromCamera = 25;

	void FixedUpdate () {
		if(CustomCamera){
			if(Vector3.Distance(CustomCamera.transform.position, transform.position) >= DistanceFromCamera){
				gameObject.renderer.enabled = false;
			}else{
				gameObject.renderer.enabled = true;
			}
		}else{
			if(Vector3.Distance(Camera.main.transform.position, transform.position) >= DistanceFromCamera){
				gameObject.renderer.enabled = false;
			}else{
				gameObject.renderer.enabled = true;
			}
		}
	}
}
