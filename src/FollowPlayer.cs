/*
 * Makes an enemy chase the player between two distance limits, shoot and deal damage once inside
 * the inner limit, and hand control back to AIChecking beyond the outer one. Each Update measures
 * the distance afresh and runs three independent checks in order, so with check set one frame can
 * both move and fire. Movement and firing happen only while UIScript's static flags say the game
 * has started and is neither paused nor over.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour {
	public Transform target;
	public int minRange;
	public int maxRange;
	Transform myself;
	CharacterController cc;
	public float speed;
	Animation anim;
	/// <summary>
	/// Forces the chase whatever the distance; cleared once the enemy gets within minRange.
	/// </summary>
	public bool check;
	public SphereCollider spc;
	Animator animator;
	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag ("Player").transform;
		Debug.Log(Vector3.Distance (transform.position,target.position));
		myself = transform;
		cc = gameObject.GetComponent<CharacterController> ();
		if(gameObject.GetComponent<Animator>() != null)
						animator = gameObject.GetComponent<Animator> ();
		if(gameObject.GetComponent<Animation>() != null)
						anim = gameObject.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
		// Example with minRange 10 and maxRange 50: at 30 the enemy chases, at 8 it fires, at 60
		// it patrols; at exactly 50 no branch runs.
		if ((Vector3.Distance (transform.position, target.position) < maxRange && Vector3.Distance (transform.position, target.position) > minRange) || (check == true)) {
						if (!UIScript.isGamePaused && !UIScript.isGameOver && UIScript.isGameStart) {
								gameObject.GetComponent<AIChecking> ().enabled = false;
								transform.LookAt (target);
								spc.enabled = false;
								if (gameObject.GetComponent<Animation> () != null) {
									anim.Play ("run");
								}
								var pos = target.transform.position - myself.position;
								var target_direction = pos.normalized * speed;
				
				
								cc.Move (target_direction * Time.deltaTime);
						}
				}

				if (Vector3.Distance (transform.position, target.position) <= minRange && !UIScript.isGamePaused && !UIScript.isGameOver && UIScript.isGameStart) {
						if(gameObject.GetComponent<EnemyShooting1>() != null)
						gameObject.GetComponent<EnemyShooting1>().Shooting();
						if(gameObject.GetComponent<EnemyShooting>() != null)
						gameObject.GetComponent<EnemyShooting>().Shooting();
						if(gameObject.GetComponent<Animator>() != null)
						animator.SetBool("fire",true);
						GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerHeathScript> ().PlayerHealth (15);
						transform.LookAt (target);
						check = false;
				}

				if (Vector3.Distance (transform.position, target.position) > maxRange) {
						gameObject.GetComponent<AIChecking> ().enabled = true;
						if(gameObject.GetComponent<Animator>() != null)
						animator.SetBool("fire",false);
			}
	}
}
