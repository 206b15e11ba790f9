using UnityEngine;

/// <summary>
/// Patrol: while enabled, walks the CharacterController to each waypoint in turn, facing it, and
/// starts over after the last; with no waypoints it stands.
/// </summary>
public class AIChecking : MonoBehaviour {
	public Transform[] waypoints = new Transform[0];
	public float speed;
	int current;
	CharacterController cc;
	// Use this for initialization
	void Start () {
		cc = gameObject.GetComponent<CharacterController> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (waypoints.Length == 0) {
			return;
		}
		float step = speed * Time.deltaTime;
		Vector3 pos = waypoints [current].position - transform.position;
		// The last step stops on the waypoint, then the next one is taken.
		if (pos.magnitude <= step) {
			cc.Move (pos);
			current = (current + 1) % waypoints.Length;
		} else {
			transform.LookAt (waypoints [current]);
			cc.Move (pos.normalized * step);
		}
	}
}
