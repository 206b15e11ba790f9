using UnityEngine;

public class Targethange : MonoBehaviour {
	/// <summary>
	/// Frame counter, not seconds: the jump comes every 301 frames, so its pace varies with frame
	/// rate.
	/// </summary>
	private float framesLeft = 300;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(framesLeft <= 0)
		{
			// Moves the target by a fixed step of +24 in x and +10 in z.
			transform.position = new Vector3(transform.position.x+24,transform.position.y,transform.position.z+10);
			framesLeft = 300;
		} else {
			framesLeft--;
		}
	}
}
