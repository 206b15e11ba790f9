using UnityEngine;

/// <summary>
/// Starts a death timer; after about 30 s the character plays its death clip and the level fails.
/// </summary>
public class DeathScript : MonoBehaviour {
	Animation anim;
	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
		// Called every frame, so a new Invoke is queued each frame; each queued call fires 30 s
		// after its own frame.
		Invoke ("Death", 30f);
	}

	void Death(){
		anim.Play ("death backward");
		// Waits one second so the death clip can play before the failure dialog.
		Invoke ("Failed", 1f);
	}

	void Failed(){
		GameObject.FindGameObjectWithTag ("Canvas").GetComponent<UIScript> ().Dia_Failed ();
		// After the first call destroys the object, later queued invokes do not run.
		Destroy(gameObject);
	}
}
