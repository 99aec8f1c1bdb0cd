/*
 * Points a flat arrow at whatever Transform SetTarget last gave it, and hides its mesh while no
 * target is set.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

    Transform tar;
    MeshRenderer mesh;

	void Start () {
        tar = null;
        mesh = GetComponent<MeshRenderer>();
	}

	void Update () {
        if (tar != null)
        {
            if (!mesh.enabled)
            {
                mesh.enabled = true;
            }
            transform.LookAt(tar.position);
            // Keeps only the yaw from LookAt and adds a fixed 90 degree tilt on x, so the arrow
            // stays flat.
            transform.rotation = Quaternion.Euler(new Vector3(90f, transform.rotation.eulerAngles.y, 0f));
        }
        else
        {
            if (mesh.enabled)
            {
                mesh.enabled = false;
            }
        }
	}
    public void SetTarget(Transform tr)
    {
        tar = tr;
    }
}
