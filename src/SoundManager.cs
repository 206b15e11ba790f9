/*
 * When marked persistent, keeps the first instance across scene loads and destroys later
 * duplicates; otherwise each new one becomes the instance. Every frame it moves to the main
 * camera's position.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager instance;
	public bool isPersistant;
	public AudioClip mainSound;
	public AudioClip gameplaySound;
	private AudioSource asource;
	
	
	void Awake () {
		if (isPersistant) {
			if (!instance) {
				instance = this;
			} else {
				DestroyObject (gameObject);
			}
			DontDestroyOnLoad(gameObject);
		} else {
			instance = this;
		}
	}
	void Start () {
		asource = GetComponent<AudioSource>();
	}
	void Update () {
		if (GameObject.FindWithTag("MainCamera")) {
			transform.position = GameObject.FindWithTag("MainCamera").transform.position;
		}
	}
}
