/*
 * Drives vehicle spawning, speed progression and the tsunami and meteor events for a scene
 * controlled by a PlayMaker state machine on the same object. Awake fills eight lane queues, each
 * with six pooled vehicles, from the inspector arrays. The Choose methods hand the head of a queue
 * to the state machine through a GameObject variable, and the Add methods put vehicles back at the
 * tail. Start fits lighting, camera and UI to the screen and hides the event buttons, which Update
 * later shows from the state machine's counts. TsunamiBegin and MeteorBegin pause spawning and
 * hand active vehicles to physics. TsunamiEnds restores them and calls RestartGame2, which
 * rebuilds the pools and sends "StartsGame".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class WaitRandomSeconds : MonoBehaviour {


/// <summary>
/// Fetched in Awake from this GameObject; every event and FSM variable in this class goes through
/// it, so Awake must run before any other method here.
/// </summary>
private PlayMakerFSM SpawnManagerFSM; 
/// <summary>
/// Percent growth per CarSpeedIncrease step, set by SetPercentage; CarSpeedIncrease forces it to 3
/// once the score passes 450.
/// </summary>
private float percentageIncrease;
/// <summary>
/// Set by SetTimeLoop, but CarSpeedIncrease overwrites it every pass with 15 or 25 seconds.
/// </summary>
private float timeLoop;
private float TrainPercentageIncrease;
private float TrainTimeLoop;
/// <summary>
/// Compounded by CarSpeedIncrease and restored by RestartGame to the value Start captured.
/// </summary>
public float carSpeedMultiplyer = 1f;
public float trainSpeedMultiplyer = 1f;
/// <summary>
/// Growth stops once the multiplier reaches this value, but the check comes before the increase, so
/// the last step can overshoot: 3.95 at 3% becomes about 4.07.
/// </summary>
public float carMultiplyerLimit = 4f;
public float trainMultiplyerLimit = 4f;
/// <summary>
/// Copies taken in Start, before any coroutine has changed the multipliers, so RestartGame can
/// return to the inspector values.
/// </summary>
private float resetcarSpeedMultiplyer;
private float resettrainSpeedMultiplyer;


/// <summary>
/// Each lane array must hold at least six vehicles, because Awake and both restart methods index
/// slots 0 to 5 directly.
/// </summary>
public GameObject[] Up2GOs;
/// <summary>
/// Used as a first-in, first-out queue: the Choose method takes index 0 and the Add method appends.
/// </summary>
private ArrayList Up2sArray= new ArrayList();

public GameObject[] Up1GOs;
private ArrayList Up1sArray= new ArrayList();
public GameObject[] Down2GOs;
private ArrayList Down2sArray= new ArrayList();
public GameObject[] Down1GOs;
private ArrayList Down1sArray= new ArrayList();
public GameObject[] Left1GOs;
private ArrayList Left1sArray= new ArrayList();
public GameObject[] Left2GOs;
private ArrayList Left2sArray= new ArrayList();
public GameObject[] Right1GOs;
private ArrayList Right1sArray= new ArrayList();
public GameObject[] Right2GOs;
private ArrayList Right2sArray= new ArrayList();
/// <summary>
/// Only set here by ResetAmountOfStartedCounters, which puts it back to zero.
/// </summary>
public int AmountOfStartedCounters;


/// <summary>
/// Set in Awake to this component so other scripts can reach it without a lookup.
/// </summary>
public static WaitRandomSeconds instance;
private Camera cam;
private GameObject TsunamiButton;
private GameObject MeteorButton;
/// <summary>
/// Gates the event buttons in Update; written only by SetGamePlayeStarted.
/// </summary>
private bool gamePlayeStarted;
/// <summary>
/// Only slots 0 and 1 are used, by TsunamiBegin and TsunamiEnds.
/// </summary>
public GameObject[] trains;
/// <summary>
/// Either event sets both this flag and meteor, so a running tsunami or meteor shower hides both
/// buttons; TsunamiEnds clears both.
/// </summary>
public bool tsunami;
public bool meteor;
/// <summary>
/// The single live instance of the tsunami sound; FTFadeIn destroys any earlier one before creating
/// another.
/// </summary>
private GameObject TsunamiSfx;

private void ResetAmountOfStartedCounters(){
	AmountOfStartedCounters = 0;
}

/// <summary>
/// Waits 3.5 seconds before sending "GameOver", so the state machine receives the event that much
/// later than the caller's request.
/// </summary>
private IEnumerator DelayGameOver(){
	yield return new WaitForSeconds (3.5f);
	SpawnManagerFSM.Fsm.Event ("GameOver");
}

private void Start() {
	// Must run before the speed coroutines start compounding, or the reset values would hold
	// raised speeds.
	resetcarSpeedMultiplyer = carSpeedMultiplyer;
	resettrainSpeedMultiplyer = trainSpeedMultiplyer;


		cam = GameObject.Find ("Main Camera").camera;


		// Street lights are switched on when the daytime light is missing or disabled; when it
		// exists and is enabled they keep their scene state.
		if (GameObject.Find ("Directional day") != null) {
				if (!(GameObject.Find ("Directional day").GetComponent (typeof(Light)) as Light).enabled) {
						foreach (GameObject StreetLight in GameObject.FindGameObjectsWithTag("StreetLight")) {
								StreetLight.transform.FindChild ("Spotlight").light.enabled = true;
						}
				}
		} else if(GameObject.Find ("Directional day") == null) {
		foreach (GameObject StreetLight in GameObject.FindGameObjectsWithTag("StreetLight")) {
			StreetLight.transform.FindChild ("Spotlight").light.enabled = true;
		}
		}

		// Exact float comparison of the aspect ratio: 960x640 gives 1.5 and 1920x1080 gives
		// 1.7777778. Any other ratio, such as 4:3, keeps the scene's field of view and layout.
		if ((float)Screen.width / Screen.height == 1.5f) {
				cam.fieldOfView = 69f;
		} else if ((float)Screen.width / Screen.height == 1.7777778f) {
				cam.fieldOfView = 60f;
				GameObject.Find ("MainButtons").transform.localPosition = new Vector3 (-11.53125f, 0, 0f);

				GameObject.Find ("BPause").transform.localPosition = new Vector3 (62.151462f, 26.508140f, 6.757004f);

				GameObject.Find ("GUICOUNT").transform.localPosition = new Vector3 (-11.2072112f, 0f, 0f);

				GameObject setings = GameObject.Find ("SettingsButtons");

		GameObject.Find ("BMainMenu").transform.localPosition = new Vector3(-38.31496f,-3.857598f,-19.01286f);
		
		GameObject.Find ("BResume").transform.localPosition = new Vector3(-36.23021f,5.720988f,-19.01286f);

				// Each settings child is moved 10 units left in world space, not local space.
				for (int i = 0; i < setings.transform.GetChildCount (); i++) {
						setings.transform.GetChild (i).position = new Vector3 (setings.transform.GetChild (i).position.x - 10f, setings.transform.GetChild (i).position.y, setings.transform.GetChild (i).position.z);
				}

		GameObject.Find ("Shop").transform.FindChild ("Left").localPosition = new Vector3 (-12f, 0f, 0f);
		GameObject.Find ("Shop").transform.FindChild ("Right").localPosition = new Vector3 (12f, 0f, 0f);

		}


		// GameObject.Find cannot see inactive objects, so the button is looked up and stored
		// before it is hidden; Update can then show it again through the field.
		TsunamiButton = GameObject.Find ("TsunamiButton");
		TsunamiButton.transform.parent = null;
		TsunamiButton.SetActive (false);


		MeteorButton = GameObject.Find ("MeteorButton");
		MeteorButton.transform.parent = null;
		MeteorButton.SetActive (false);

		
		// Once these are inactive, Find returns null for them; this is why TsunamiBegin and
		// MeteorBegin test the result of Find("BPause").
		GameObject.Find ("GUICOUNT").SetActive (false);


		GameObject.Find ("BPause").SetActive (false);
		GameObject.Find ("PauseButtons").SetActive (false);
}









/// <summary>
/// Places the wave at its start point, lets it move and activates it before TsunamiBegin changes
/// the spawning state; the "t" key in Update runs the same sequence.
/// </summary>
void ClickTsunemiButton(){
	TsunamiMovement.instance.gameObject.transform.position = new Vector3 (302.1349f, 3.230042f, -249.7839f);
						TsunamiMovement.instance.canMoveWave = true;
						TsunamiMovement.instance.gameObject.SetActive (true);
						TsunamiBegin ();
}

/// <summary>
/// Starts the shower on the MeteoritesControll component; MeteorBegin is not called from here.
/// </summary>
void ClickMeteorButton(){
	((GameObject.Find ("MeteoritesControll").GetComponent (typeof(MeteoritesControll)) as MeteoritesControll)).StartShower ();
}

				/// <summary>
				/// Only the exact string "true" sets the flag; "True", any other text or null
				/// clears it.
				/// </summary>
				private void SetGamePlayeStarted(string what){
					if (what == "true") {
								gamePlayeStarted = true;
					} else {
								gamePlayeStarted = false;
						}
	}

					/// <summary>
					/// Each frame, a button is shown only when gameplay has started, no event is
					/// running and the state machine's count is at least one. It is hidden whenever
					/// gameplay has stopped or an event is running.
					/// </summary>
					private void Update() {
					if (!tsunami && gamePlayeStarted && SpawnManagerFSM.FsmVariables.GetFsmInt ("TsunamisAmount").Value >= 1 && !TsunamiButton.activeSelf) {
							TsunamiButton.SetActive (true);
					}
					if(!meteor && gamePlayeStarted && SpawnManagerFSM.FsmVariables.GetFsmInt ("MeteorsAmount").Value >= 1 && !MeteorButton.activeSelf) {
						MeteorButton.SetActive (true);
					}
					if (!gamePlayeStarted || tsunami) {
							if (TsunamiButton.activeSelf) {
									TsunamiButton.SetActive (false);
							}
					}
					if (!gamePlayeStarted || meteor) {
							if (MeteorButton.activeSelf) {
									MeteorButton.SetActive (false);
							}
					}
					// Unlike the button, this key skips the count and running-event checks, so it
					// can start a tsunami with none bought or during another event.
					if (Input.GetKeyDown ("t")) {
							TsunamiMovement.instance.gameObject.transform.position = new Vector3 (302.1349f, 3.230042f, -249.7839f);
							TsunamiMovement.instance.canMoveWave = true;
							TsunamiMovement.instance.gameObject.SetActive (true);
							TsunamiBegin ();
					}
}

/// <summary>
/// The guard makes repeated calls do nothing. Because MeteorBegin also sets tsunami, this method
/// ends meteor showers too.
/// </summary>
public void TsunamiEnds() {
	if (!tsunami) {
		return;
	}
	tsunami = false;

	meteor = false;

	TFFadeOut ();

	Debug.Log ("TsunamiEnds TsunamiEnds TsunamiEnds");
	// Re-enables the pause button's collider, which both Begin methods disable for the length of
	// the event.
	GameObject.Find ("BPause").collider.enabled = true;


		// Restores each pooled lane vehicle, slots 0 to 5, and both trains to kinematic,
		// lane-tagged and inactive.
		for (int i = 0; i < 6; i++) {
			ResetRB (Up2GOs [i]);
			ResetRB (Up1GOs [i]);
			ResetRB (Down2GOs [i]);
			ResetRB (Down1GOs [i]);
			ResetRB (Left1GOs [i]);
			ResetRB (Left2GOs [i]);
			ResetRB (Right1GOs [i]);
			ResetRB (Right2GOs [i]);
		}
		ResetRB (trains [0]);
		ResetRB (trains [1]);


	// Fire trucks are found by name, so only active ones are reset; missing ones are skipped.
	if (GameObject.Find ("FTD1") != null) {
			ResetRB (GameObject.Find ("FTD1"));
	}
	if (GameObject.Find ("FTD2") != null) {
			ResetRB (GameObject.Find ("FTD2"));
	}
	if (GameObject.Find ("FTL1") != null) {
			ResetRB (GameObject.Find ("FTL1"));
	}
	if (GameObject.Find ("FTL2") != null) {
			ResetRB (GameObject.Find ("FTL2"));
	}
	if (GameObject.Find ("FTR1") != null) {
			ResetRB (GameObject.Find ("FTR1"));
	}
	if (GameObject.Find ("FTR2") != null) {
			ResetRB (GameObject.Find ("FTR2"));
	}
	if (GameObject.Find ("FTUp1") != null) {
				Debug.Log ("ResetRB FTUp1");
				ResetRB (GameObject.Find ("FTUp1"));
	}
	if (GameObject.Find ("FTUp2") != null) {
			ResetRB (GameObject.Find ("FTUp2"));
	}

	
	// Fire trucks restart before RestartGame2 sends "StartsGame" to the state machine.
	CreateFireTruck.instance.RestartFireTrucks ();

	RestartGame2 ();
}

/// <summary>
/// Waits out the 10-second shake started in TsunamiBegin, then puts the camera back where the shake
/// may have left it offset.
/// </summary>
IEnumerator resetCameraAfterShake() {
		yield return new WaitForSeconds(10f);
		GameObject camera = GameObject.Find ("Main Camera");
		camera.transform.localPosition = new Vector3(0.4347806f, 40f, -20.14721f);
}

/// <summary>
/// The 5-second counterpart used by MeteorBegin.
/// </summary>
IEnumerator resetCameraAfterShake2() {
				yield return new WaitForSeconds (5f);
				GameObject camera = GameObject.Find ("Main Camera");
				camera.transform.localPosition = new Vector3 (0.4347806f, 40f, -20.14721f);
		}

/// <summary>
/// Runs only when "TrSoundOff" is 0, which is also what PlayerPrefs returns for a missing key. Any
/// earlier sound has its fade-out cancelled and is destroyed, so only one sound instance exists at
/// a time.
/// </summary>
void FTFadeIn(){
		if (PlayerPrefs.GetInt ("TrSoundOff") == 0) {
				if (TsunamiSfx != null) {
						StopCoroutine ("TFFadeOutCor");
						Destroy (TsunamiSfx);
				}
				TsunamiSfx = (GameObject)Instantiate (Resources.Load ("TsunamiSFX"));
				TsunamiSfx.audio.volume = 0;
				StartCoroutine ("FTFadeInCor");
		}
}
/// <summary>
/// Raises the volume by 0.1 every half second, so a start at 0 reaches 1 after ten steps, about
/// five seconds.
/// </summary>
IEnumerator FTFadeInCor(){
		while (TsunamiSfx.audio.volume < 1) {
				TsunamiSfx.audio.volume += 0.1f;
				yield return new WaitForSeconds (0.5f);
		}
}

/// <summary>
/// Started by name so that FTFadeIn can cancel it with StopCoroutine("TFFadeOutCor"), which only
/// stops coroutines started by string.
/// </summary>
void TFFadeOut(){
		StartCoroutine ("TFFadeOutCor");
}

/// <summary>
/// Lowers the volume in 0.1 steps every half second and then destroys the sound. When no sound was
/// created, it ends at once.
/// </summary>
IEnumerator TFFadeOutCor(){
		if (TsunamiSfx != null) {
				while (TsunamiSfx.audio.volume > 0) {
						TsunamiSfx.audio.volume -= 0.1f;
						yield return new WaitForSeconds (0.5f);
				}
				Destroy (TsunamiSfx.gameObject);
		}
}

/// <summary>
/// Order matters: the stored count and FSM variable are updated and spawning is halted before the
/// vehicles are released to physics. Setting both flags makes Update hide both buttons right away.
/// </summary>
public void TsunamiBegin(){
				FTFadeIn ();
		if (GameObject.Find ("BPause")) {
            GameObject.Find ("BPause").collider.enabled = false;
		}
		GameObject camera = GameObject.Find ("Main Camera");
		// Shakes the camera by up to one unit per axis for 10 seconds; resetCameraAfterShake
		// restores its position afterwards.
		iTween.ShakePosition(camera, Vector3.one, 10f);
		StartCoroutine ("resetCameraAfterShake");

			// Spends one purchase, for example 3 stored becomes 2. The state machine's
			// TsunamisAmount then mirrors the stored value, which Update reads for the button.
			int tsunamisBought = PlayerPrefs.GetInt ("TsunamisBought");
			PlayerPrefs.SetInt ("TsunamisBought", tsunamisBought - 1);
		SpawnManagerFSM.FsmVariables.GetFsmInt ("TsunamisAmount").Value = PlayerPrefs.GetInt ("TsunamisBought");
		// These coroutines must have been started by name for these calls to cancel a pending
		// train spawn.
		StopCoroutine ("WaitRandomSecondTrainDown");
		StopCoroutine ("WaitRandomSecondTrainUp");
				CreateFireTruck.instance.StopFireTruck ();
				tsunami = true;
				meteor = true;
		SpawnManagerFSM.Fsm.Event("waitForTsunamiToEnd");

		SpawnManagerFSM.FsmVariables.GetFsmBool ("tsunami").Value = true;

		        
				// SetRBToNonStatic skips inactive objects, so only vehicles currently on the road
				// become physics-driven.
				for (int i = 0; i < 6; i++) {
					SetRBToNonStatic(Up2GOs [i]);
					SetRBToNonStatic(Up1GOs [i]);
					SetRBToNonStatic(Down2GOs [i]);
					SetRBToNonStatic(Down1GOs [i]);
					SetRBToNonStatic(Left1GOs [i]);
					SetRBToNonStatic(Left2GOs [i]);
					SetRBToNonStatic(Right1GOs [i]);
					SetRBToNonStatic(Right2GOs [i]);
		}
		SetRBToNonStatic(trains [0]);
		SetRBToNonStatic(trains [1]);


		if (GameObject.Find ("FTD1") != null) {
				SetRBToNonStatic(GameObject.Find ("FTD1"));
		}
		if (GameObject.Find ("FTD2") != null) {
				SetRBToNonStatic(GameObject.Find ("FTD2"));
		}
		if (GameObject.Find ("FTL1") != null) {
				SetRBToNonStatic(GameObject.Find ("FTL1"));
		}
		if (GameObject.Find ("FTL2") != null) {
				SetRBToNonStatic(GameObject.Find ("FTL2"));
		}
		if (GameObject.Find ("FTR1") != null) {
				SetRBToNonStatic(GameObject.Find ("FTR1"));
		}
		if (GameObject.Find ("FTR2") != null) {
				SetRBToNonStatic(GameObject.Find ("FTR2"));
		}
		if (GameObject.Find ("FTUp1") != null) {
			Debug.Log ("SetRBToNonStatic FTUp1 xxxxxxxxxxxxxxxxxxxxx");
			SetRBToNonStatic (GameObject.Find ("FTUp1"));
		}
		if (GameObject.Find ("FTUp2") != null) {
			SetRBToNonStatic (GameObject.Find ("FTUp2"));
		}

}

/// <summary>
/// Waits 4 seconds, then shakes the camera for 5 seconds.
/// </summary>
IEnumerator StartShakeWhenMeteorShower(){
	yield return new WaitForSeconds (4);
	GameObject camera = GameObject.Find ("Main Camera");
	iTween.ShakePosition(camera, Vector3.one, 5f);
}

/// <summary>
/// Same steps as TsunamiBegin without the sound, the camera shake or the trains. It sets tsunami as
/// well so Update hides the tsunami button and TsunamiEnds accepts its call.
/// </summary>
public void MeteorBegin(){
		meteor = true;
		tsunami = true;
		if (GameObject.Find ("BPause")) {
				GameObject.Find ("BPause").collider.enabled = false;
		}
		StartCoroutine ("resetCameraAfterShake2");

		// Spends one stored meteor, for example 2 becomes 1, and mirrors the result into
		// MeteorsAmount.
		int meteorBought = PlayerPrefs.GetInt ("MeteorBought");
		PlayerPrefs.SetInt ("MeteorBought", meteorBought - 1);
		SpawnManagerFSM.FsmVariables.GetFsmInt ("MeteorsAmount").Value = PlayerPrefs.GetInt ("MeteorBought");
		StopCoroutine ("WaitRandomSecondTrainDown");
		StopCoroutine ("WaitRandomSecondTrainUp");
		CreateFireTruck.instance.StopFireTruck ();
		SpawnManagerFSM.Fsm.Event("waitForTsunamiToEnd");
		
		SpawnManagerFSM.FsmVariables.GetFsmBool ("tsunami").Value = true;
		
		
		for (int i = 0; i < 6; i++) {

				SetRBToNonStatic(Up2GOs [i]);
				SetRBToNonStatic(Up1GOs [i]);
				SetRBToNonStatic(Down2GOs [i]);
				SetRBToNonStatic(Down1GOs [i]);
				SetRBToNonStatic(Left1GOs [i]);
				SetRBToNonStatic(Left2GOs [i]);
				SetRBToNonStatic(Right1GOs [i]);
				SetRBToNonStatic(Right2GOs [i]);


		}

		if (GameObject.Find ("FTD1") != null) {
				SetRBToNonStatic(GameObject.Find ("FTD1"));
		}
		if (GameObject.Find ("FTD2") != null) {
				SetRBToNonStatic(GameObject.Find ("FTD2"));
		}
		if (GameObject.Find ("FTL1") != null) {
				SetRBToNonStatic(GameObject.Find ("FTL1"));
		}
		if (GameObject.Find ("FTL2") != null) {
				SetRBToNonStatic(GameObject.Find ("FTL2"));
		}
		if (GameObject.Find ("FTR1") != null) {
				SetRBToNonStatic(GameObject.Find ("FTR1"));
		}
		if (GameObject.Find ("FTR2") != null) {
				SetRBToNonStatic(GameObject.Find ("FTR2"));
		}
		if (GameObject.Find ("FTUp1") != null) {
			Debug.Log ("SetRBToNonStatic FTUp1 xxxxxxxxxxxxxxxxxxxxx");
			SetRBToNonStatic (GameObject.Find ("FTUp1"));
		}
		if (GameObject.Find ("FTUp2") != null) {
			SetRBToNonStatic (GameObject.Find ("FTUp2"));
		}
		
}

/// <summary>
/// Turns off gravity on any rigidbody, then acts only on active objects. Each is deactivated, its
/// FSM is re-enabled, its tag is restored from its name and its body is made kinematic again.
/// </summary>
private void ResetRB(GameObject RB){
		
		if (RB.rigidbody != null) {
				RB.rigidbody.useGravity = false;
		}
		// The length checks come before Substring because Substring throws on names shorter than
		// the prefix.
		if (RB.gameObject.activeSelf && RB.name.Length >= 7 && RB.gameObject.name.Substring (0, 7) == "Vehicle") {
				RB.SetActive (false);
				(RB.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM).enabled = true;

				if (RB.name.Length >= 12 && RB.name.Substring (0, 12) == "VehicleDown1") {
						RB.gameObject.tag = "VD1";
				} else if(RB.name.Length >= 12 && RB.name.Substring (0, 12) == "VehicleDown2") {
						RB.gameObject.tag = "VD2";
				} else if(RB.name.Length >= 15 && RB.name.Substring (0, 15) == "VehicleLeftDown") {
						RB.gameObject.tag = "VL1";
				} else if(RB.name.Length >= 11 && RB.name.Substring (0, 11) == "VehicleLeft") {
						RB.gameObject.tag = "VL2";
				} else if(RB.name.Length >= 14 && RB.name.Substring (0, 14) == "VehicleRightUp") {
						RB.gameObject.tag = "VR1";
				} else if(RB.name.Length >= 12 && RB.name.Substring (0, 12) == "VehicleRight") {
						RB.gameObject.tag = "VR2";
				} else if(RB.name.Length >= 10 && RB.name.Substring (0, 10) == "VehicleUp1") {
						RB.gameObject.tag = "VU1";
				} else if(RB.name.Length >= 10 && RB.name.Substring (0, 10) == "VehicleUp2") {
						RB.gameObject.tag = "VU2";
				}
				// Freezes X and Z rotation and Y position, so vehicles only turn and slide on the
				// road plane.
				RB.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionY;	
				RB.rigidbody.isKinematic = true;
				

		} else if (RB.gameObject.activeSelf && RB.name.Length >= 2 && RB.gameObject.name.Substring (0, 2) == "FT") {
			Debug.Log ("RESET FIRE TRUCK AFTER TSUNAMI");
				RB.SetActive (false);
				(RB.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM).enabled = true;
				RB.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionY;	
				RB.gameObject.tag = "FireTruck";

				RB.rigidbody.isKinematic = true;
		} else if (RB.gameObject.activeSelf && RB.gameObject.name.Substring (0, 5) == "train") {
				RB.SetActive (false);
			(RB.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM).enabled = true;
				if (RB.name == "train") {
						RB.gameObject.tag = "TrainUp";
				} else {
						RB.gameObject.tag = "TrainDown";
				}
				
				// Trains freeze all rotation but, unlike cars, no position axis.
				RB.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
				RB.rigidbody.isKinematic = true;
		}

}

/// <summary>
/// Replaces the lane tag with "ReadyForTsunami", which ResetRB later maps back from the name. The
/// Substring call requires names of at least two characters.
/// </summary>
private void SetRBToNonStatic(GameObject RB){
		if (RB.gameObject.activeSelf) {
			if(RB.name.Substring (0, 2) == "FT"){
			Debug.Log ("SetRBToNonStatic function");
			}
			RB.gameObject.tag = "ReadyForTsunami";
				// Non-kinematic bodies are moved by physics instead of scripts.
				RB.rigidbody.isKinematic = false;
		}
}

    private void Awake() {
		// GetComponent returns the first WaitRandomSeconds on this object, which is this one when
		// only one is attached.
		instance = GetComponent(typeof(WaitRandomSeconds)) as WaitRandomSeconds;
        SpawnManagerFSM = gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;

		// Queues are filled in slot order, so the first Choose call on a lane returns slot 0.
		for (int i = 0; i < 6; i++) {
				Up2sArray.Add (Up2GOs [i]);
				Up1sArray.Add (Up1GOs [i]);
				Down2sArray.Add (Down2GOs [i]);
				Down1sArray.Add (Down1GOs [i]);
				Left1sArray.Add (Left1GOs [i]);
				Left2sArray.Add (Left2GOs [i]);
				Right1sArray.Add (Right1GOs [i]);
				Right2sArray.Add (Right2GOs [i]);
		}
    }

		/// <summary>
		/// Starts true; SetGameOverFalse and RestartGame clear it, and nothing here sets it back.
		/// </summary>
		public bool gameOverBool = true;
		
		/// <summary>
		/// Also starts the fire trucks, so calling it more than once asks CreateFireTruck to start
		/// them again.
		/// </summary>
		private void SetGameOverFalse(){
		
				gameOverBool = false;
				CreateFireTruck.instance.StartFireTruck();
		}

		/// <summary>
		/// Puts every pooled vehicle back to a blank, inactive state, refills the queues and
		/// restarts spawning. Unlike RestartGame, it leaves the speed multipliers and their
		/// coroutines running, so speed progress survives a tsunami.
		/// </summary>
		private void RestartGame2(){
				for (int j = 0; j < 6; j++) {
						Up2sArray.Clear();
						Up1sArray.Clear();
						Down2sArray.Clear();
						Down1sArray.Clear();
						Left1sArray.Clear();
						Left2sArray.Clear();
						Right1sArray.Clear();
						Right2sArray.Clear();

						(Up2GOs [0].GetComponent (typeof(SpeedControll)) as SpeedControll).firsttime = true;
						// Destroy only takes effect at the end of the frame, so the child count
						// does not shrink during this loop and every child is visited.
						for (int i = 0; i < Up2GOs [j].transform.GetChildCount (); i++) {

								Destroy (Up2GOs [j].transform.GetChild (i).gameObject);
						}
						// Scale and collider size go back to the values both restart methods
						// share, undoing any resizing done while the vehicle was in play.
						Up2GOs [j].transform.localScale = new Vector3 (1f, 1f, 2.401508f);
						(Up2GOs [j].GetComponent (typeof(BoxCollider)) as BoxCollider).size = new Vector3 (1f, 0.4f, 1.27f);

						Up2GOs [j].SetActive (false);

						(Up1GOs [0].GetComponent (typeof(SpeedControll)) as SpeedControll).firsttime = true;
						for (int i = 0; i < Up1GOs [j].transform.GetChildCount (); i++) {

								Destroy (Up1GOs [j].transform.GetChild (i).gameObject);
						}
						Up1GOs [j].transform.localScale = new Vector3 (1f, 1f, 2.401508f);
						(Up1GOs [j].GetComponent (typeof(BoxCollider)) as BoxCollider).size = new Vector3 (1f, 0.4f, 1.27f);
						
						Up1GOs [j].SetActive (false);

						(Down2GOs [0].GetComponent (typeof(SpeedControll)) as SpeedControll).firsttime = true;
						for (int i = 0; i < Down2GOs [j].transform.GetChildCount (); i++) {

								Destroy (Down2GOs [j].transform.GetChild (i).gameObject);
						}
						Down2GOs [j].transform.localScale = new Vector3 (1f, 1f, 2.401508f);
						(Down2GOs [j].GetComponent (typeof(BoxCollider)) as BoxCollider).size = new Vector3 (1f, 0.4f, 1.27f);
						
						Down2GOs [j].SetActive (false);

						(Down1GOs [0].GetComponent (typeof(SpeedControll)) as SpeedControll).firsttime = true;
						for (int i = 0; i < Down1GOs [j].transform.GetChildCount (); i++) {

								Destroy (Down1GOs [j].transform.GetChild (i).gameObject);
						}
						Down1GOs [j].transform.localScale = new Vector3 (1f, 1f, 2.401508f);
						(Down1GOs [j].GetComponent (typeof(BoxCollider)) as BoxCollider).size = new Vector3 (1f, 0.4f, 1.27f);
						
						Down1GOs [j].SetActive (false);

						(Left1GOs [0].GetComponent (typeof(SpeedControll)) as SpeedControll).firsttime = true;
						for (int i = 0; i < Left1GOs [j].transform.GetChildCount (); i++) {

								Destroy (Left1GOs [j].transform.GetChild (i).gameObject);
						}
						Left1GOs [j].transform.localScale = new Vector3 (1f, 1f, 2.401508f);
						(Left1GOs [j].GetComponent (typeof(BoxCollider)) as BoxCollider).size = new Vector3 (1f, 0.4f, 1.27f);
						
						Left1GOs [j].SetActive (false);

						(Left2GOs [0].GetComponent (typeof(SpeedControll)) as SpeedControll).firsttime = true;
				for (int i = 0; i < Left2GOs [j].transform.GetChildCount (); i++) {
						
						Destroy (Left2GOs [j].transform.GetChild (i).gameObject);
				}
						Left2GOs [j].transform.localScale = new Vector3 (1f, 1f, 2.401508f);
						(Left2GOs [j].GetComponent (typeof(BoxCollider)) as BoxCollider).size = new Vector3 (1f, 0.4f, 1.27f);
						
						Left2GOs [j].SetActive (false);

						(Right1GOs [0].GetComponent (typeof(SpeedControll)) as SpeedControll).firsttime = true;
						for (int i = 0; i < Right1GOs [j].transform.GetChildCount (); i++) {
								
								Destroy (Right1GOs [j].transform.GetChild (i).gameObject);
						}
						Right1GOs [j].transform.localScale = new Vector3 (1f, 1f, 2.401508f);
						(Right1GOs [j].GetComponent (typeof(BoxCollider)) as BoxCollider).size = new Vector3 (1f, 0.4f, 1.27f);
						
						Right1GOs [j].SetActive (false);

						(Right2GOs [0].GetComponent (typeof(SpeedControll)) as SpeedControll).firsttime = true;
						for (int i = 0; i < Right2GOs [j].transform.GetChildCount (); i++) {
								
								Destroy (Right2GOs [j].transform.GetChild (i).gameObject);
						}
						Right2GOs [j].transform.localScale = new Vector3 (1f, 1f, 2.401508f);
						(Right2GOs [j].GetComponent (typeof(BoxCollider)) as BoxCollider).size = new Vector3 (1f, 0.4f, 1.27f);
						
						Right2GOs [j].SetActive (false);
			
				}

				// Queues are rebuilt only after every vehicle is deactivated, so each lane again
				// holds exactly slots 0 to 5 in order.
				for (int i = 0; i < 6; i++) {
						Up2sArray.Add (Up2GOs [i]);
						Up1sArray.Add (Up1GOs [i]);
						Down2sArray.Add (Down2GOs [i]);
						Down1sArray.Add (Down1GOs [i]);
						Left1sArray.Add (Left1GOs [i]);
						Left2sArray.Add (Left2GOs [i]);
						Right1sArray.Add (Right1GOs [i]);
						Right2sArray.Add (Right2GOs [i]);
				}
				// Sent last so that the state machine starts with full queues, then the FSM
				// tsunami flag is cleared.
				SpawnManagerFSM.Fsm.Event ("StartsGame");

				SpawnManagerFSM.FsmVariables.GetFsmBool ("tsunami").Value = false;
		}


		/// <summary>
		/// Full restart: clears the four light labels, restarts fire trucks, stops speed growth and
		/// restores both multipliers, then resets the pools like RestartGame2. It does not send
		/// "StartsGame" or touch the FSM tsunami flag.
		/// </summary>
		private void RestartGame(){
				(GameObject.Find ("LightD").GetComponent (typeof(TextMesh)) as TextMesh).text = string.Empty;
				(GameObject.Find ("LightL").GetComponent (typeof(TextMesh)) as TextMesh).text = string.Empty;
				(GameObject.Find ("LightR").GetComponent (typeof(TextMesh)) as TextMesh).text = string.Empty;
				(GameObject.Find ("LightU").GetComponent (typeof(TextMesh)) as TextMesh).text = string.Empty;
				CreateFireTruck.instance.RestartFireTrucks();
			gameOverBool = false;
				StopCoroutine ("CarSpeedIncrease");
				StopCoroutine ("TrainSpeedIncrease");
				carSpeedMultiplyer = resetcarSpeedMultiplyer;
				trainSpeedMultiplyer = resettrainSpeedMultiplyer;
	for (int j = 0; j < 6; j++) {
			Up2sArray.Clear();
			Up1sArray.Clear();
			Down2sArray.Clear();
			Down1sArray.Clear();
			Left1sArray.Clear();
			Left2sArray.Clear();
			Right1sArray.Clear();
			Right2sArray.Clear();

			(Up2GOs [0].GetComponent (typeof(SpeedControll)) as SpeedControll).firsttime = true;
			for (int i = 0; i < Up2GOs [j].transform.GetChildCount (); i++) {

					Destroy (Up2GOs [j].transform.GetChild (i).gameObject);
			}
			Up2GOs [j].transform.localScale = new Vector3 (1f, 1f, 2.401508f);
			(Up2GOs [j].GetComponent (typeof(BoxCollider)) as BoxCollider).size = new Vector3 (1f, 0.4f, 1.27f);

			Up2GOs [j].SetActive (false);

			(Up1GOs [0].GetComponent (typeof(SpeedControll)) as SpeedControll).firsttime = true;
			for (int i = 0; i < Up1GOs [j].transform.GetChildCount (); i++) {

					Destroy (Up1GOs [j].transform.GetChild (i).gameObject);
			}
			Up1GOs [j].transform.localScale = new Vector3 (1f, 1f, 2.401508f);
			(Up1GOs [j].GetComponent (typeof(BoxCollider)) as BoxCollider).size = new Vector3 (1f, 0.4f, 1.27f);
			
			Up1GOs [j].SetActive (false);

			(Down2GOs [0].GetComponent (typeof(SpeedControll)) as SpeedControll).firsttime = true;
			for (int i = 0; i < Down2GOs [j].transform.GetChildCount (); i++) {

					Destroy (Down2GOs [j].transform.GetChild (i).gameObject);
			}
			Down2GOs [j].transform.localScale = new Vector3 (1f, 1f, 2.401508f);
			(Down2GOs [j].GetComponent (typeof(BoxCollider)) as BoxCollider).size = new Vector3 (1f, 0.4f, 1.27f);
			
			Down2GOs [j].SetActive (false);

			(Down1GOs [0].GetComponent (typeof(SpeedControll)) as SpeedControll).firsttime = true;
			for (int i = 0; i < Down1GOs [j].transform.GetChildCount (); i++) {

					Destroy (Down1GOs [j].transform.GetChild (i).gameObject);
			}
			Down1GOs [j].transform.localScale = new Vector3 (1f, 1f, 2.401508f);
			(Down1GOs [j].GetComponent (typeof(BoxCollider)) as BoxCollider).size = new Vector3 (1f, 0.4f, 1.27f);
			
			Down1GOs [j].SetActive (false);

			(Left1GOs [0].GetComponent (typeof(SpeedControll)) as SpeedControll).firsttime = true;
			for (int i = 0; i < Left1GOs [j].transform.GetChildCount (); i++) {

					Destroy (Left1GOs [j].transform.GetChild (i).gameObject);
			}
			Left1GOs [j].transform.localScale = new Vector3 (1f, 1f, 2.401508f);
			(Left1GOs [j].GetComponent (typeof(BoxCollider)) as BoxCollider).size = new Vector3 (1f, 0.4f, 1.27f);
			
			Left1GOs [j].SetActive (false);

			(Left2GOs [0].GetComponent (typeof(SpeedControll)) as SpeedControll).firsttime = true;
	for (int i = 0; i < Left2GOs [j].transform.GetChildCount (); i++) {
			
			Destroy (Left2GOs [j].transform.GetChild (i).gameObject);
	}
			Left2GOs [j].transform.localScale = new Vector3 (1f, 1f, 2.401508f);
			(Left2GOs [j].GetComponent (typeof(BoxCollider)) as BoxCollider).size = new Vector3 (1f, 0.4f, 1.27f);
			
			Left2GOs [j].SetActive (false);

			(Right1GOs [0].GetComponent (typeof(SpeedControll)) as SpeedControll).firsttime = true;
			for (int i = 0; i < Right1GOs [j].transform.GetChildCount (); i++) {
					
					Destroy (Right1GOs [j].transform.GetChild (i).gameObject);
			}
			Right1GOs [j].transform.localScale = new Vector3 (1f, 1f, 2.401508f);
			(Right1GOs [j].GetComponent (typeof(BoxCollider)) as BoxCollider).size = new Vector3 (1f, 0.4f, 1.27f);
			
			Right1GOs [j].SetActive (false);

			(Right2GOs [0].GetComponent (typeof(SpeedControll)) as SpeedControll).firsttime = true;
			for (int i = 0; i < Right2GOs [j].transform.GetChildCount (); i++) {
					
					Destroy (Right2GOs [j].transform.GetChild (i).gameObject);
			}
			Right2GOs [j].transform.localScale = new Vector3 (1f, 1f, 2.401508f);
			(Right2GOs [j].GetComponent (typeof(BoxCollider)) as BoxCollider).size = new Vector3 (1f, 0.4f, 1.27f);
			
			Right2GOs [j].SetActive (false);
		}

		for (int i = 0; i < 6; i++) {
			Up2sArray.Add (Up2GOs [i]);
			Up1sArray.Add (Up1GOs [i]);
			Down2sArray.Add (Down2GOs [i]);
			Down1sArray.Add (Down1GOs [i]);
			Left1sArray.Add (Left1GOs [i]);
			Left2sArray.Add (Left2GOs [i]);
			Right1sArray.Add (Right1GOs [i]);
			Right2sArray.Add (Right2GOs [i]);
		}
    }

	/// <summary>
	/// Returns a vehicle to the tail of the Up2 queue, so the pool is used in first-in, first-out
	/// order.
	/// </summary>
	private void AddToUp2sArray(GameObject toAdd){
		Up2sArray.Add (toAdd);
	}

	/// <summary>
	/// Hands the head of the queue to the state machine and then signals it. For [A, B, C], Up2OK
	/// becomes A and B, C remain. An empty queue makes the index throw.
	/// </summary>
	private void ChooseUp2Obj() {

        SpawnManagerFSM.FsmVariables.GetFsmGameObject("Up2OK").Value = (GameObject)Up2sArray[0];
		Up2sArray.RemoveAt(0);
        SpawnManagerFSM.Fsm.Event("1stchoose");
    }
	
	private void AddToUp1sArray(GameObject toAdd){
		Up1sArray.Add (toAdd);
	}
	
	/// <summary>
	/// Same queue pattern for the Up1 lane, writing Up1OK.
	/// </summary>
	private void ChooseUp1Obj() {
        SpawnManagerFSM.FsmVariables.GetFsmGameObject("Up1OK").Value = (GameObject)Up1sArray[0];
		Up1sArray.RemoveAt(0);
        SpawnManagerFSM.Fsm.Event("1stchoose");
    }
	
	private void AddToDown1sArray(GameObject toAdd){
		Down1sArray.Add (toAdd);
	}
	
	/// <summary>
	/// Same queue pattern for Down1, writing Down1OK; every Choose method sends the same
	/// "1stchoose" event.
	/// </summary>
	private void ChooseDown1Obj() {
        SpawnManagerFSM.FsmVariables.GetFsmGameObject("Down1OK").Value = (GameObject)Down1sArray[0];
		Down1sArray.RemoveAt(0);
        SpawnManagerFSM.Fsm.Event("1stchoose");
    }
	
	private void AddToDown2sArray(GameObject toAdd){
		Down2sArray.Add (toAdd);
	}
	
	private void ChooseDown2Obj() {
        SpawnManagerFSM.FsmVariables.GetFsmGameObject("Down2OK").Value = (GameObject)Down2sArray[0];
		Down2sArray.RemoveAt(0);
        SpawnManagerFSM.Fsm.Event("1stchoose");
    }
	
	private void AddToLeft1sArray(GameObject toAdd){
		Left1sArray.Add (toAdd);
	}
	
	/// <summary>
	/// Same queue pattern for Left1, writing Left1OK.
	/// </summary>
	private void ChooseLeft1Obj() {
        SpawnManagerFSM.FsmVariables.GetFsmGameObject("Left1OK").Value = (GameObject)Left1sArray[0];
		Left1sArray.RemoveAt(0);
        SpawnManagerFSM.Fsm.Event("1stchoose");
    }
	
	private void AddToLeft2sArray(GameObject toAdd){
		Left2sArray.Add (toAdd);
	}
	
	private void ChooseLeft2Obj() {
        SpawnManagerFSM.FsmVariables.GetFsmGameObject("Left2OK").Value = (GameObject)Left2sArray[0];
		Left2sArray.RemoveAt(0);
        SpawnManagerFSM.Fsm.Event("1stchoose");
    }
							
	private void AddToRight1sArray(GameObject toAdd){
		Right1sArray.Add (toAdd);
	}
	
	/// <summary>
	/// Same queue pattern for Right1, writing Right1OK.
	/// </summary>
	private void ChooseRight1Obj() {	
        SpawnManagerFSM.FsmVariables.GetFsmGameObject("Right1OK").Value = (GameObject)Right1sArray[0];
		Right1sArray.RemoveAt(0);
        SpawnManagerFSM.Fsm.Event("1stchoose");
    }
	
	private void AddToRight2sArray(GameObject toAdd){
		Right2sArray.Add (toAdd);
	}
	
	private void ChooseRight2Obj() {
        SpawnManagerFSM.FsmVariables.GetFsmGameObject("Right2OK").Value = (GameObject)Right2sArray[0];
		Right2sArray.RemoveAt(0);
        SpawnManagerFSM.Fsm.Event("1stchoose");
    }


	/// <summary>
	/// A percentage, not a fraction: 5 means each step adds 5% of the current multiplier.
	/// </summary>
	private void SetPercentage(float perc){
		percentageIncrease = perc;
}

	/// <summary>
	/// Stopping by name before starting keeps a single growth loop, so the multiplier is never
	/// compounded twice per interval.
	/// </summary>
	private void SetTimeLoop(float timeloop){
		timeLoop = timeloop;
		StopCoroutine ("CarSpeedIncrease");
		StartCoroutine ("CarSpeedIncrease");
}

	private void SetTrainPercentage(float perc){
		TrainPercentageIncrease = perc;
}
	
	/// <summary>
	/// Same restart-by-name pattern as SetTimeLoop, for the train loop.
	/// </summary>
	private void SetTrainTimeLoop(float timeloop){
		TrainTimeLoop = timeloop;
		StopCoroutine ("TrainSpeedIncrease");
		StartCoroutine ("TrainSpeedIncrease");
}

	/// <summary>
	/// Each pass sums AmountCars and AmountTrams from the MenuCamera FSM before waiting. At 450 or
	/// less it waits 15 seconds and uses the percentage from SetPercentage; above 450 it waits 25
	/// seconds at 3%. From 1.0 at 3%, the multiplier goes to 1.03 and then to about 1.061.
	/// </summary>
	IEnumerator CarSpeedIncrease(){
		int score = 0;
		PlayMakerFSM MenuCameraFSM = GameObject.Find ("MenuCamera").GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
				while (true) {
			score = MenuCameraFSM.FsmVariables.GetFsmInt ("AmountCars").Value + MenuCameraFSM.FsmVariables.GetFsmInt ("AmountTrams").Value;
			if(score <= 450){
				timeLoop = 15f;
			} else{
				timeLoop = 25f;
				percentageIncrease = 3;
			}
						yield return new WaitForSeconds (timeLoop);
						if (carSpeedMultiplyer < carMultiplyerLimit) {
				carSpeedMultiplyer = carSpeedMultiplyer + carSpeedMultiplyer*(percentageIncrease/100f);
						}
				}
		}

		/// <summary>
		/// Mirror of CarSpeedIncrease for trains, with the same score thresholds and compounding.
		/// </summary>
		IEnumerator TrainSpeedIncrease(){
				int score = 0;
		PlayMakerFSM MenuCameraFSM = GameObject.Find ("MenuCamera").GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
				while (true) {
			score = MenuCameraFSM.FsmVariables.GetFsmInt ("AmountCars").Value + MenuCameraFSM.FsmVariables.GetFsmInt ("AmountTrams").Value;
			if(score <= 450){
				TrainTimeLoop = 15f;
			} else{
				TrainTimeLoop = 25f;
				TrainPercentageIncrease = 3;
			}
						yield return new WaitForSeconds (TrainTimeLoop);
						if (trainSpeedMultiplyer < trainMultiplyerLimit) {
				trainSpeedMultiplyer = trainSpeedMultiplyer + (trainSpeedMultiplyer*(TrainPercentageIncrease/100f));
						}
				}
		}

		/// <summary>
		/// Waits a random 5 to 15 seconds and then asks the state machine to create an upward
		/// train; both Begin methods cancel a pending wait by name.
		/// </summary>
		IEnumerator WaitRandomSecondTrainUp(){
				yield return new WaitForSeconds (Random.Range (5f, 15f));
				Debug.Log ("WaitRandomSecondTrainUp");
				SpawnManagerFSM.Fsm.Event ("CreateTrainUpAfterWaiting");
		}

		/// <summary>
		/// Downward counterpart with the same random delay.
		/// </summary>
		IEnumerator WaitRandomSecondTrainDown(){
				yield return new WaitForSeconds (Random.Range (5f, 15f));
				SpawnManagerFSM.Fsm.Event ("CreateTrainDownAfterWaiting");
		}
}
