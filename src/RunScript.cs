using UnityEngine;

/// <summary>
/// Loops the "run" clip; enabled by UIScript to make the hostage flee.
/// </summary>
public class RunScript : MonoBehaviour {
	Animation anim;
	// Use this for initialization
	void Start () {
	anim = gameObject.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {

		anim.Play("run");
	}
}
