using UnityEngine;
using System.Collections;

/// <summary>
/// Player health with a one-second window after each hit in which further damage is ignored.
/// </summary>
public class PlayerHeathScript : MonoBehaviour {
	bool isFiring;
	public int health = 100;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (health <= 0) {
			Debug.Log ("GameOver");		
		}else{

		}
	}

	/// <summary>
	/// Subtracts damage unless a hit landed in the last second, e.g. 15 per hit takes 100 to -5
	/// after seven hits.
	/// </summary>
	public void PlayerHealth(int damage){
		if(!isFiring){
		health -= damage;
		Debug.Log ("health - "+health);
		isFiring = true;
		StartCoroutine(EnemyFiring (1.0f));
		}
	}

	IEnumerator EnemyFiring(float t){
		if(isFiring){
		// Uses scaled time, so the window does not run out while Time.timeScale is 0.
		yield return new WaitForSeconds (t);
		isFiring = false;
		}
	}
}
