/*
 * Variant of the chase-and-shoot behaviour that needs an Animator and an EnemyShooting component
 * on the same object. It chases between minRange and maxRange, fires and deals 15 damage within
 * minRange, and re-enables AIChecking beyond maxRange.
 */
using UnityEngine;

public class FollowPlayer1 : MonoBehaviour {
	public Transform target;
	public int minRange;
	public int maxRange;
	Transform myself;
	CharacterController cc;
	public float speed;
	public bool check;
	public SphereCollider spc;
	Animator animator;
	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag ("Player").transform;
		Debug.Log(Vector3.Distance (transform.position,target.position));
		myself = transform;
		cc = gameObject.GetComponent<CharacterController> ();
		animator = gameObject.GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		if ((Vector3.Distance (transform.position, target.position) < maxRange && Vector3.Distance (transform.position, target.position) > minRange) || (check == true)) {
			if (!UIScript.isGamePaused && !UIScript.isGameOver && UIScript.isGameStart) {
				transform.LookAt (target);
				spc.enabled = false;

				var pos = target.transform.position - myself.position;
				var target_direction = pos.normalized * speed;
				
				
				cc.Move (target_direction * Time.deltaTime);
			}
			// Unlike the movement above, this runs even while paused or before start, so
			// patrolling stops as soon as the player is in range or check is set.
			gameObject.GetComponent<AIChecking> ().enabled = false;
		}
		
		if (Vector3.Distance (transform.position, target.position) <= minRange && !UIScript.isGamePaused && !UIScript.isGameOver && UIScript.isGameStart) {
			gameObject.GetComponent<EnemyShooting>().Shooting();
			animator.SetBool("fire",true);
			// Repeat damage within one second is ignored by PlayerHeathScript's isFiring guard.
			GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerHeathScript> ().PlayerHealth (15);
			transform.LookAt (target);
			check = false;
		}
		
		if (Vector3.Distance (transform.position, target.position) > maxRange) {
			gameObject.GetComponent<AIChecking> ().enabled = true;
			animator.SetBool("fire",false);
		}
	}
}
