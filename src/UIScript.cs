/*
 * Runs one level's HUD and game state: it freezes time behind an objective panel until BtnOk, then
 * each frame mirrors player health into a slider, counts down the timer, and opens the success or
 * failure dialog. The static flags isGameStart, isGameOver and isGamePaused are read by enemy
 * scripts to gate chasing and firing, and every dialog method checks them first, so each outcome
 * takes effect once per level. Button handlers restore time scale before loading scenes because
 * the dialogs leave it at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScript : MonoBehaviour {

	/// <summary>
	/// Latest value passed to ScoreShow; added to the saved total on success.
	/// </summary>
	int score = 0;
	
	/// <summary>
	/// Whole-second copy of gametime used for the time labels.
	/// </summary>
	int gameTime;
	public Text timeText;
	public Text ScoreText;
	public Text mainTimeText;
	public Text timeText2;
	public GameObject objective;
	public GameObject sliderobj;
	public GameObject sliderobj1;
	public Slider slider;
	public Slider slider1;
	public bool chkslide = false;

	public GunHanddle deZoom;

	public GameObject dia_pause;
	public GameObject dia_success;
	public GameObject dia_failed;
	public GameObject loading;
	public GameObject timebar;
	public GameObject btn_pause;

	public GameObject[] hideAll;
	
	/// <summary>
	/// Seconds left; counts down only while the game is running.
	/// </summary>
	public float gametime=20;

	public static bool isGameStart;
	public static bool isGameOver;
	public static bool isGamePaused;
	/// <summary>
	/// Set by the first pause in a scene so later pauses take the other ad call.
	/// </summary>
	bool isPausedAdCalled;
	public bool checktotalscore = false;
	
	public GameObject [] enemies;

	// Score
	public Text uiScore;
	public Text uiDistance;
	public Text uiObjective;

	void Awake(){
				AdsTest.StartSessionLeadBolt ();

		}
	void Start () {
		
		uiObjective = objective.transform.GetChild (0).gameObject.GetComponent<Text> ();

		// Each level from 3 to 14 shows its own objective.
		if (Application.loadedLevel < 15) {
			ObjectivesMethod();	
		}

		isPausedAdCalled = false;
		// Holds the scene frozen behind the objective panel; BtnOk sets it back to 1.
		Time.timeScale = 0f;

		sliderobj = GameObject.FindGameObjectWithTag("Slider");
		slider = GameObject.FindGameObjectWithTag("Slider").GetComponent<Slider>();


		// Statics survive scene loads, so they are reset here for each level.
		isGamePaused = false;
		isGameOver = false;
		isGameStart = false;
		objective.SetActive (true);
		checktotalscore = false;
	}

	void ObjectivesMethod () {

		// Levels 3 and 5, 9 and 11, and 13 and 14 share their texts; any other index leaves the
		// label unchanged.
		switch (Application.loadedLevel) {
				case 3:
						uiObjective.text = "The robber has robbed the bank and trying to escape shoot the man with briefcase\n";
						break;
				case 4:
						uiObjective.text = "Target the Wanted person With red cap who is creating terror in the city\n";
						break;
				case 5:
						uiObjective.text = "The robber has robbed the bank and trying to escape shoot the man with briefcase\n";
						break;
				case 6:
						uiObjective.text = "Robbers are trying to rob the mall shoot them all\n";
						break;
				case 7:
						uiObjective.text = "The man in the red car has killed an innocent person shoot him\n\n";
						break;
				case 8:
						uiObjective.text = "The man in the phone booth has stolen some information shoot him";
						break;
				case 9:
						uiObjective.text = "Your target is to destroy the yellow car";
						break;
				case 10:
						uiObjective.text = "The man in the phone booth has stolen some information shoot him also kill the man with gun\n";
						break;
				case 11:
						uiObjective.text = "Your target is to destroy the yellow car";
						break;
				case 12:
						uiObjective.text = "The gangster is in the army dress and going to kill the hostage kill him\n";
						break;
				case 13:
						uiObjective.text = "Target the mafia leader With  cap who is running to escape you might have to face opposition\n";
						break;
				case 14:
						uiObjective.text = "Target the mafia leader With  cap who is running to escape you might have to face opposition\n";
						break;
				default:
						break;
				}
		}

	public void ScoreShow(int uiscore){

		uiScore.text = "Score: " + uiscore.ToString();

		score = uiscore;
		}

	public void DistanceShow(int uidistance){

		uiDistance.text = "Distance: " + uidistance.ToString();

		}
	
	// Update is called once per frame
	void Update () {

		slider.value = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerHeathScript> ().health;

		// Health of 0 or below fails the level; Dia_Failed's guards keep it from running twice.
		if(slider.value < 1){
			Dia_Failed();
		}

		enemies = GameObject.FindGameObjectsWithTag("Enemy");
		// Invoke is scheduled every frame while no enemy remains; Dia_Success's isGameOver check
		// lets only the first call take effect.
		if(enemies.Length == 0){
			Invoke("Dia_Success",1f);
			if(GameObject.FindGameObjectWithTag("redcar") != null){
			GameObject.FindGameObjectWithTag("redcar").GetComponent<AIChecking>().enabled = false;
			}
			if(GameObject.FindGameObjectWithTag("hostage") != null){
				GameObject.FindGameObjectWithTag("hostage").GetComponent<AIChecking>().enabled = true;
				GameObject.FindGameObjectWithTag("hostage").GetComponent<RunScript>().enabled = true;
			}
		}

		// Labels show gameTime before it is refreshed below, so they lag gametime by one frame.
		mainTimeText.text =	gameTime.ToString();
		timeText.text = gameTime.ToString();
		ScoreText.text = score.ToString();
		timeText2.text = gameTime.ToString();


		gameTime = (int)gametime;
		if (!isGamePaused && !isGameOver && isGameStart) {
				// Example: with gametime 20 the level fails about 20 seconds of unpaused play
				// after BtnOk, once the value drops below zero.
				if (gametime >= 0) {
						gametime -= Time.deltaTime;
				} else {
						Dia_Failed ();
				}
		}

	}

	public void Dia_Success(){
		if (!isGamePaused && !isGameOver && isGameStart) {
			// Unlocks up to the level index minus two, e.g. finishing scene 5 stores 3, and never
			// lowers a higher stored value.
			if(PlayerPrefs.GetInt("unlockedLevels") < Application.loadedLevel - 2){
			PlayerPrefs.SetInt("unlockedLevels",Application.loadedLevel - 2);
			}
			AdsTest._ShowAdmobIntertitial();
			Time.timeScale = 0f;
			dia_success.SetActive (true);
			isGameOver = true;
			DeactiveActiveAll(false);
			PlayerPrefs.SetInt("totalScore",PlayerPrefs.GetInt("totalScore") + score);
			deZoom.Zoom(false);
			GameObject.FindGameObjectWithTag("Player").GetComponent<FPSInputController>().enabled = false;
			GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterMotor>().enabled = false;
			sliderobj.SetActive (false);
		}
	}

	public void Dia_Failed(){
		if (!isGamePaused && !isGameOver && isGameStart) {
			Time.timeScale = 0f;
			AdsTest._ShowAdmobIntertitial();
			isGameOver = true;
			dia_failed.SetActive (true);
			DeactiveActiveAll(false);
			GameObject.FindGameObjectWithTag("Player").GetComponent<FPSInputController>().enabled = false;
			GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterMotor>().enabled = false;
			deZoom.Zoom(false);
			sliderobj.SetActive (false);
		}
	}
	
	public void Dia_Paused(){
		if (!isGamePaused && !isGameOver && isGameStart) {
						// The first pause in a scene shows one interstitial, every later pause the
						// other.
						if (!isPausedAdCalled) {
								isPausedAdCalled = true;
								AdsTest._ShowChartboostIntertitial ();
						} else {
								AdsTest._ShowAdmobIntertitial ();
						}
						deZoom.Zoom (false);
						isGamePaused = true;
						Time.timeScale = 0f;
						dia_pause.SetActive (true);
						GameObject.FindGameObjectWithTag ("Player").GetComponent<FPSInputController> ().enabled = false;
						DeactiveActiveAll (false);
				}
	}

	public void Btn_MainMenu(){
		loading.SetActive (true);
		// Dialogs leave time at 0, so it is restored before leaving the scene.
		Time.timeScale = 1f;
		Application.LoadLevel (1);	
	}
	
	public void Btn_Paused(){
		Dia_Paused ();
	}
	
	public void Btn_Restart(){
		Time.timeScale = 1f;
		loading.SetActive (true);
		AdsTest._ShowLeadboltIntertestial();
		Application.LoadLevel (Application.loadedLevel);
	}
	
	public void Btn_Resume(){
		// Undoes Dia_Paused; CharacterMotor is left as it was, since pausing disables only
		// FPSInputController.
		isGamePaused = false;
		Time.timeScale = 1f;
		dia_pause.SetActive (false);
		DeactiveActiveAll (true);
		GameObject.FindGameObjectWithTag ("Player").GetComponent<FPSInputController> ().enabled = true;
	}
	
	public void Btn_Next(){
		loading.SetActive (true);
		Time.timeScale = 1f;
		Application.LoadLevel (Application.loadedLevel + 1);
	}

	/// <summary>
	/// Shows or hides every HUD object listed in hideAll together.
	/// </summary>
	void DeactiveActiveAll(bool active){
		foreach (GameObject hud in hideAll) {
			hud.SetActive(active);
		}
	}

	public void BtnOk(){
		objective.SetActive (false);
		// Setting this is what lets the timer, enemies and dialogs act.
		isGameStart = true;
		DeactiveActiveAll (true);
		Time.timeScale = 1f;
		}

	public void BtnLevels(){
		loading.SetActive (true);
		Time.timeScale = 1f;
		Application.LoadLevel (2);
		}

}
