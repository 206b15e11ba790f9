using UnityEngine;

/// <summary>
/// The sniper's gun on the camera: Zoom shows or hides the scope overlay and narrows the camera's
/// field of view or gives it back.
/// </summary>
public class GunHanddle : MonoBehaviour {
	public GameObject scope;
	public float zoomFieldOfView = 20;
	float normalFieldOfView;
	Camera cam;
	// Use this for initialization
	void Start () {
		cam = gameObject.GetComponent<Camera> ();
		normalFieldOfView = cam.fieldOfView;
	}

	public void Zoom(bool zoom){
		scope.SetActive (zoom);
		if (zoom) {
			cam.fieldOfView = zoomFieldOfView;
		} else {
			cam.fieldOfView = normalFieldOfView;
		}
	}
}
