using UnityEngine;

/// <summary>
/// Saves a screenshot on Return, named with a counter kept in PlayerPrefs.
/// </summary>
public class ScreenCap : MonoBehaviour {
	int m = 0;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

				if (Input.GetKeyDown (KeyCode.Return)) {
						// The last argument 3 asks for a capture at three times the screen
						// resolution.
						Application.CaptureScreenshot ("transport" + PlayerPrefs.GetInt ("Screen") + ".png",3);
						// Raising the counter keeps later captures from overwriting earlier ones,
						// even across sessions.
						PlayerPrefs.SetInt ("Screen", PlayerPrefs.GetInt ("Screen") + 1);
			return;
				}
		


	}
}
