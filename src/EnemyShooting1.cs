/*
 * Same firing routine as EnemyShooting without an animation: the sound starts only if the previous
 * one finished, and the flash toggles 0.1 s later.
 */
using UnityEngine;

public class EnemyShooting1 : MonoBehaviour {
	public GameObject flash;
	public bool firing;
	AudioClip clip;
	public AudioSource audioSource;
	

	
	void Start () {
		audioSource = gameObject.AddComponent<AudioSource>();
		clip = Resources.Load("firesound") as AudioClip;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Shooting(){
		
		firing = true;
		Invoke("Notfiring",0.1f);
		if(!audioSource.isPlaying){
			audioSource.PlayOneShot(clip);
		}
	}
	
	public void Notfiring(){
		firing = !firing;
		if(firing == true)
		{
			flash.SetActive(true);
		}else{
			flash.SetActive(false);
		}
	}
}
