using UnityEngine;

public class EnemyEscape : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The player touching anything tagged "enemyescape" fails the level.
	/// </summary>
	void OnControllerColliderHit(ControllerColliderHit hit){
		if(hit.gameObject.tag=="enemyescape"){
			GameObject.FindGameObjectWithTag ("Canvas").GetComponent<UIScript> ().Dia_Failed ();
		}
	}
}
