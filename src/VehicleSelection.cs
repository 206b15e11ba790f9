/*
 * Runs a vehicle showroom: one object from GOList is active at a time, stepped with buttons or
 * arrow keys, while stats, a preview texture and a lock overlay follow the current index. Unlocks
 * are bought from the saved totalScore and recorded as Vehicle2 to Vehicle4 flags in PlayerPrefs,
 * which setLocks reads back. isBusLocked freezes navigation while the locked dialog is open, and
 * isVehicleLocked stops Play from loading the next scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class VehicleSelection : MonoBehaviour {
	public GameObject [] GOList;
	/// <summary>
	/// Index of the active GOList entry; ShowID keeps it in range.
	/// </summary>
	private int _currentID;
	public Texture Gun1Texture;
	public Texture Gun2Texture;
	public Renderer planeRenderer;
	public Transform GOLocationSpot;


	public Text totalCash;
	public Text handling;
	public Text suspension;
	public Text topSpeed;
	public Text price;
	int totalEarning;

	public GameObject lockedInfo;

	public GameObject [] lockedBuses;

	public int bus1Price;
	public int bus2Price;
	public int bus3Price;
	public int bus4Price;

	public GameObject diaBusLocked;

	/// <summary>
	/// True while the locked dialog is open; ButtonOK clears it.
	/// </summary>
	public bool isBusLocked;
	bool isPlayTrue;

	/// <summary>
	/// True when the current vehicle's unlock flag is not set; decides Play's outcome.
	/// </summary>
	bool isVehicleLocked;

	public void BackButton(){
		Application.LoadLevel (Application.loadedLevel - 1);
	}
	void Start () {
		// Alternates each visit between an interstitial and a Unity ad, flipping the saved
		// VehSelectionAds flag.
		if (PlayerPrefs.GetInt ("VehSelectionAds") == 0) {
			AdsTest._ShowAdmobIntertitial();
			PlayerPrefs.SetInt("VehSelectionAds",1);
		} else {
			StartCoroutine(ShowUnityAdWhenReady());
			PlayerPrefs.SetInt("VehSelectionAds",0);
		}
		isVehicleLocked = false;
		totalEarning = PlayerPrefs.GetInt ("totalScore");
		// Resets the saved choice to the first vehicle on every entry.
		PlayerPrefs.SetInt ("SelectedTruck", 0);
		_currentID = 0;
		if (GOLocationSpot == null) {
			GOLocationSpot = transform;
}
		
		foreach(GameObject _GO in GOList){
			_GO.active = false;
		}
		
		ShowID(0);
	}

	IEnumerator ShowUnityAdWhenReady() {
		// Polls once per frame until an ad is ready, with no timeout.
		while (!Advertisement.IsReady())
			yield return null;
		
		Advertisement.Show();
	}

	public void Play () {
		if(!isVehicleLocked){
			Application.LoadLevel (Application.loadedLevel + 1);
		}else{
			diaBusLocked.SetActive(true);
			isBusLocked = true;
		}
	}

	public void UnlockButton(){
		unlockFunction ();
	}

	public void UiManager(int n){
		// Only indices 0 to 2 have stats; higher ones keep the previous texts.
		switch (n) {
		case 0:
			handling.text = "Normal";	
			suspension.text = "Good";
			topSpeed.text = "Average";
			price.text = "Free";
			break;
		case 1:
			handling.text = "Normal";
			suspension.text = "Good";
			topSpeed.text = "Good";
			price.text = bus2Price.ToString();
			break;
		case 2:
			handling.text = "Best";
			suspension.text = "Good";
			topSpeed.text = "Best";
			price.text = bus3Price.ToString();
			break;

		default:

			break;
			
		}
	}

	public void Show_Next(){
		ShowNext();
	}
	
	public void Show_Previous(){
		ShowPrevious();

	}

	
	void Update(){

		// Indices above 1 keep whichever texture was set last.
		if(_currentID == 0){
			planeRenderer.material.mainTexture = Gun1Texture;	
		}else if(_currentID == 1){
			planeRenderer.material.mainTexture = Gun2Texture;
		}

		if (!isBusLocked) {
			UiManager (_currentID);
			totalCash.text = totalEarning.ToString ();
			if (Input.GetKeyDown (KeyCode.RightArrow)) {
				ShowNext ();
			}
		
			if (Input.GetKeyDown (KeyCode.LeftArrow)) {
				ShowPrevious ();
			}
		}
	}

	/*		
	~~~~~~~~~  Show Next & Previous  ~~~~~~~~~

	show next and previous will iterate through
	the list of roll call elements, incrimenting or
	decrimenting accordingly, returning to the front
	or back of the list if need-be. 
		
*/
	
void ShowNext(){
	if (!isBusLocked) {
		// Locks are updated after the move so they match the new index.
		ShowID (_currentID + 1);
		setLocks ();
		PlayerPrefs.SetInt ("SelectedTruck", _currentID);
	}
}
	
void ShowPrevious(){
	if (!isBusLocked) {
		// This first call reflects the old index and is superseded by the second.
		setLocks ();
		ShowID (_currentID - 1);
		setLocks ();
		PlayerPrefs.SetInt ("SelectedTruck", _currentID);
	}
}

void ShowID(int ID){

		// Wraps around: with three entries, 3 becomes 0 and -1 becomes 2.
		if (ID == GOList.Length) {
			ID = 0;	
		} else if (ID <= -1) {
			ID = GOList.Length - 1;	
		}

		// Deactivating the old entry before switching keeps exactly one visible.
		GOList [_currentID].active = false;
		_currentID = ID;
		GOList [_currentID].active = true;
		print (_currentID);
}
	
	void unlockFunction(){
		// Needs strictly more than the price: with 500 saved and bus2Price 500, it stays locked
		// and opens the dialog.
		if(_currentID == 1 && PlayerPrefs.GetInt("totalScore") > bus2Price){
			Debug.Log("Unlocked");
			PlayerPrefs.SetInt("totalScore",PlayerPrefs.GetInt("totalScore") - bus2Price);
			totalEarning =  PlayerPrefs.GetInt("totalScore");

			PlayerPrefs.SetInt("Vehicle2",1);

			// lockedBuses[0] is the one overlay shared by every vehicle.
			lockedBuses[0].SetActive(false);
			isBusLocked = false;
			isVehicleLocked = false;


		}else if(_currentID == 1){
			Debug.Log("locked");
			diaBusLocked.SetActive(true);
			isBusLocked = true;
				}
		// The checks are separate ifs, but only the branch matching _currentID can run.
		if(_currentID == 2 && PlayerPrefs.GetInt("totalScore") > bus3Price){
			Debug.Log("Unlocked2");
			PlayerPrefs.SetInt("totalScore",PlayerPrefs.GetInt("totalScore") - bus3Price);
			totalEarning =  PlayerPrefs.GetInt("totalScore");
			
			PlayerPrefs.SetInt("Vehicle3",1);
			
			lockedBuses[0].SetActive(false);
			isBusLocked = false;
			isVehicleLocked = false;
			
		}else if(_currentID == 2){
			Debug.Log("locked1");
			diaBusLocked.SetActive(true);
			isBusLocked = true;
				}
		if(_currentID == 3 && PlayerPrefs.GetInt("totalScore") > bus4Price){
			Debug.Log("Unlocked2");
			PlayerPrefs.SetInt("totalScore",PlayerPrefs.GetInt("totalScore") - bus4Price);
			totalEarning =  PlayerPrefs.GetInt("totalScore");
			
			PlayerPrefs.SetInt("Vehicle4",1);
			
			lockedBuses[0].SetActive(false);
			isBusLocked = false;
			isVehicleLocked = false;
			
		}else if(_currentID == 3){
			Debug.Log("locked1");
			diaBusLocked.SetActive(true);
			isBusLocked = true;
				}
	}

	public void ButtonOK(){
		diaBusLocked.SetActive (false);
		isBusLocked = false;
	}

		void setLocks(){
		Debug.Log("currnt id = "+_currentID);
		// Vehicle 0 is always free; others read flags 2 to 4, where any value other than 0 or 1
		// leaves the lock state untouched.
		if(_currentID == 0){
						lockedBuses[0].SetActive(false);
						isVehicleLocked = false;
				}
		if (_currentID == 1 && PlayerPrefs.GetInt ("Vehicle2") == 0) {
						lockedBuses [0].SetActive (true);
						isVehicleLocked = true;
				} else if (_currentID == 1 && PlayerPrefs.GetInt ("Vehicle2") == 1) {
						lockedBuses [0].SetActive (false);
						isVehicleLocked = false;
				}
		if (_currentID == 2 && PlayerPrefs.GetInt ("Vehicle3") == 0) {
						lockedBuses [0].SetActive (true);
						isVehicleLocked = true;
				} else if (_currentID == 2 && PlayerPrefs.GetInt ("Vehicle3") == 1) {
						lockedBuses [0].SetActive (false);
						isVehicleLocked = false;
				}
		if (_currentID == 3 && PlayerPrefs.GetInt ("Vehicle4") == 0) {
						lockedBuses [0].SetActive (true);
						isVehicleLocked = true;
				} else if (_currentID == 3 && PlayerPrefs.GetInt ("Vehicle4") == 1) {
						lockedBuses [0].SetActive (false);
						isVehicleLocked = false;
				}
		}
	

}
