/*
 * Plays an enemy's fire animation and shot sound, then toggles a muzzle-flash object 0.1 s later
 * through the shared firing flag.
 */
using UnityEngine;

public class EnemyShooting : MonoBehaviour {
	public Animation anim;
	public GameObject flash;
	public bool firing;
	AudioClip clip;
	public AudioSource audioSource;
	
	void Start(){
				anim = gameObject.GetComponent<Animation> ();
				audioSource = gameObject.AddComponent<AudioSource> ();
				clip = Resources.Load ("firesound") as AudioClip;
		}

		void Update () {
		}

		public void Shooting(){
				anim.Play ("stand_Fshot");
				firing = true;
				Invoke ("Notfiring", 0.1f);
			if(!audioSource.isPlaying){
				audioSource.PlayOneShot(clip);
			}
		}

		public void Notfiring(){
				// Flips rather than clears: after Shooting set it true, this turns it false and
				// hides the flash.
				firing = !firing;
				if (firing == true) {
						flash.SetActive (true);
				} else {
						flash.SetActive (false);
				}
		}
}
