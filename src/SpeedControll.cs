/*
 * Controls one vehicle in a traffic scene: it holds the vehicle's speed and spawn-request state,
 * offsets its spawn position, plays or fades its sounds, and resolves its collisions. Start caches
 * the PlayMaker FSM on this object, the spawn manager's FSM and the CreateFireTruck component.
 * Most other methods affect the game only by sending named events to those FSMs. When two vehicles
 * touch in the same lane, or at one of two lane crossings, the faster vehicle (picked also by z
 * order) takes the other's speed and a stop event is sent. Any other tagged contact inside the
 * play area causes an explosion, a one-time game over and a Crash event. The createdNext flag lets
 * each vehicle request at most one next vehicle until it is cleared, and CreateFireTruck's lane
 * flags block those requests.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The tags VU1, VU2, VD1, VD2, VR1, VR2, VL1 and VL2 and the object name prefixes choose the
/// lane-specific branches below, so renaming or retagging a vehicle prefab changes how it behaves.
/// </summary>
public class SpeedControll : MonoBehaviour
{
	/// <summary>
	/// Current speed. Other vehicles read it through GetSpeed when they touch this one, and a
	/// collision can lower it to theirs.
	/// </summary>
	public float speed ;
	/// <summary>
	/// Set once this vehicle has asked the spawn manager for the next vehicle in its lane. While it
	/// is true, CreateNew* and WaitRandomSecond* send nothing more. It is cleared by
	/// createdNextToFalse, SetCreatedNext(false) or DisableTruck.
	/// </summary>
	private bool createdNext;
	private PlayMakerFSM VehicleSpeedFSM;
    private CreateFireTruck CFT;
    private PlayMakerFSM SpawnManagerFSM;
    private bool canRestart = false;
    /// <summary>
    /// Copied from WaitRandomSeconds.instance by SetCarMultiplyer; it selects the spawn offset tier
    /// in SetFurtherPosition.
    /// </summary>
    public float carSpeedMultiplyer = 1.0f;
    public float trainSpeedMultiplyer = 1.0f;
    /// <summary>
    /// Lets a vehicle whose name is one of the "...a" variants skip the offset once; only that skip
    /// clears it.
    /// </summary>
    public bool firsttime = true;
	
    /// <summary>
    /// Objects named CreateFireTruck and SpawnManager must exist when Start runs, because the spawn
    /// and collision code uses the cached references without null checks.
    /// </summary>
    void Start(){
        CFT = GameObject.Find("CreateFireTruck").GetComponent(typeof(CreateFireTruck)) as CreateFireTruck;
        SpawnManagerFSM = GameObject.Find("SpawnManager").GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
		VehicleSpeedFSM = gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
		
	}

	/// <summary>
	/// Pushes the vehicle back along its lane by a random distance chosen from the speed tier, so
	/// higher multipliers give shorter gaps. Example: a multiplier of 1.6 fails the first test and
	/// passes &lt; 1.75, so fPos is drawn from 30 to 47. At 2.5 or more, fPos is 0.
	/// </summary>
	void SetFurtherPosition(){
        float fPos = 0.0f;
        if (carSpeedMultiplyer < 1.5)
        {
            fPos = UnityEngine.Random.Range(35f, 55f);
        }
		else if (carSpeedMultiplyer < 1.75){ 
			fPos = UnityEngine.Random.Range(30f, 47f);
		}
		else if (carSpeedMultiplyer < 2.0){
			fPos = UnityEngine.Random.Range(23f, 42f);
		}
		else if (carSpeedMultiplyer < 2.25){
			fPos = UnityEngine.Random.Range(15f, 33f);
		}
		else if (carSpeedMultiplyer < 2.5){
			fPos = UnityEngine.Random.Range(10f, 15f);
		}
		else{
			fPos = 0.0f;
		}
		// The length test runs first so Substring never reads past the end of the name. A name
		// must be strictly longer than the prefix: "VehicleDown1a" has 13 characters and passes,
		// while a name of exactly 12 characters fails.
		if (
			    (gameObject.name.Length > 12)  &&
			(
			      (gameObject.name.Substring(0, 12) == "VehicleDown1") ||
			      (gameObject.name.Substring(0, 12) == "VehicleDown2") 
			  )

          ){
			// The first time an "...a" vehicle of this lane is positioned, it keeps where it was
			// placed and firsttime is cleared. Later calls, and any other name, apply the offset.
			if(firsttime){
				if(
			   		(gameObject.name == "VehicleDown1a") ||
			        (gameObject.name == "VehicleDown2a") 
				){
					fPos = 0;
					firsttime = false;
					return;
				}
		}
			// Down lanes move forward in z by fPos.
			transform.position = new Vector3(
			   transform.position.x,
			   transform.position.y,
			   transform.position.z + fPos
			   );

		}
		else if(
             (gameObject.name.Length > 10) &&
			(
                (gameObject.name.Substring(0, 10) == "VehicleUp1")||
                (gameObject.name.Substring(0, 10) == "VehicleUp2")
            )
		  ){
			if(firsttime){
				if(
			   		(gameObject.name == "VehicleUp1a") ||
					(gameObject.name == "VehicleUp2a") 
				){
					fPos = 0;
					firsttime = false;
					return;
				}
		}
			// Up lanes move back in z by fPos, mirroring the Down branch.
			transform.position = new Vector3(
				transform.position.x,
				transform.position.y,
				transform.position.z - fPos
			);
		}
		else if(
			    (
					(gameObject.name.Length > 14) &&
					(gameObject.name.Substring(0, 14) == "VehicleRightUp")
				) ||
				(
					(gameObject.name.Length > 12) &&
					(gameObject.name.Substring(0, 12) == "VehicleRight")
				)
			){
			if(firsttime){
				if(
			   		(gameObject.name == "VehicleRightUpa") ||
					(gameObject.name == "VehicleRighta") 
				){
					fPos = 0;
					firsttime = false;
					return;
				}
		}
			// Right lanes move toward negative x by a fixed 5 units plus fPos. Even at multiplier
			// 2.5 or above, where fPos is 0, they still shift by 5.
			transform.position = new Vector3(
				transform.position.x - 5.0f - fPos,
				transform.position.y,
				transform.position.z
			);
		}
		else if(
			    (
					(gameObject.name.Length > 15) &&
					(gameObject.name.Substring(0, 15) == "VehicleLeftDown")
				) ||
				(
					(gameObject.name.Length > 11) &&
					(gameObject.name.Substring(0, 11) == "VehicleLeft")
				) 
			 ){
			if(firsttime){
				if(
			   		(gameObject.name == "VehicleLeftDowna") ||
					(gameObject.name == "VehicleLefta") 
				){
					fPos = 0;
					firsttime = false;
					return;
				}
		}
			// Left lanes mirror Right: x grows by 5 plus fPos.
			transform.position = new Vector3(
				transform.position.x + 5.0f + fPos,
				transform.position.y,
				transform.position.z
			);
		}

	}

	/// <summary>
	/// Playback starts only when the TrSoundOff preference is 0, but the fade-in coroutine below
	/// runs either way.
	/// </summary>
	void FTFadeIn(){
        
        if (PlayerPrefs.GetInt("TrSoundOff") == 0)
        {
            audio.Play();
        }
		StartCoroutine("FTFadeInCor");
	}
	
	/// <summary>
	/// Raises the volume by 0.1 every half second until it reaches 1. Starting from 0 that takes
	/// about ten steps, roughly five seconds.
	/// </summary>
	IEnumerator FTFadeInCor(){
		while (audio.volume < 1.0){
			audio.volume += 0.1f;
			yield return new WaitForSeconds(0.5f);
		}
	}
	void TFFadeOut(){
		StartCoroutine("TFFadeOutCor");
	}
	/// <summary>
	/// Lowers the volume in the same steps, then deactivates the whole vehicle hierarchy once the
	/// fade has finished.
	/// </summary>
	IEnumerator TFFadeOutCor(){
		while (audio.volume > 0.0){
			audio.volume -= 0.1f;
			yield return new WaitForSeconds(0.5f);
		}
		gameObject.SetActiveRecursively(false);
	}
	
	void createdNextToFalse(){
		createdNext = false;
	}
	
	/// <summary>
	/// Reads the shared multiplier from the WaitRandomSeconds singleton. Call it before
	/// SetFurtherPosition so the offset tier uses the current value.
	/// </summary>
	void SetCarMultiplyer(){
		carSpeedMultiplyer = WaitRandomSeconds.instance.carSpeedMultiplyer;
	}
	
	void SetTrainMultiplyer(){
        trainSpeedMultiplyer = WaitRandomSeconds.instance.trainSpeedMultiplyer;
	}
	
	public void SetSpeed(float sp){
		speed = sp;
	}
	
	/// <summary>
	/// Keeps the collider's x and y size, sets its z depth to 0.97 and moves its center to 0.12 on
	/// z.
	/// </summary>
	void ChangeColliderSizeIfHatchback(){
		(gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider).size = new Vector3(
			(gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider).size.x,
			(gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider).size.y,
			0.97f

		);
		(gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider).center = new Vector3(
			0.0f,
			0.0f,
			0.12f
			
			);
	}

	/// <summary>
	/// Sets the x and z size to 2.0 and 2.3 and keeps y; the center stays as it was.
	/// </summary>
	void ChangeColliderSizeIfLeftRightNormal(){

		(gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider).size = new Vector3(
			2.0f,
			(gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider).size.y,
			2.3f
			
			);
		
	}

	/// <summary>
	/// Replaces all three size components with fixed values and leaves the center untouched.
	/// </summary>
	void ResetColliderSizeForLeft(){

		(gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider).size = new Vector3(
			1.0f,
			0.4f,
			1.27f
			
			);
		
	}
	
	
	
	public float GetSpeed(){
		return speed;
	}
	
	public void SetCreatedNext(bool sp){
		createdNext = sp;
	}
	public bool GetCreatedNext(){
		return createdNext;
	}
	
	void PLayTrain(){
		if (PlayerPrefs.GetInt("TrSoundOff") == 0){
			gameObject.audio.Play();
		}
	}
	/// <summary>
	/// Plays this object's own clip plus a separate TrainHorn prefab instance. That instance is
	/// destroyed after one second, whether or not its sound has ended.
	/// </summary>
	void PLayTrainStart(){
		if (
            PlayerPrefs.GetInt("TrSoundOff") == 0
        )
        {
			gameObject.audio.Play();
            GameObject sfx = Instantiate(Resources.Load("TrainHorn")) as GameObject;
            Destroy(sfx, 1.0f);
		}
	}
	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so it returns 0 or 1 and each horn
	/// prefab is chosen half the time. The spawned object lives for one second.
	/// </summary>
	void PlayHornOnQueue(){
		if (PlayerPrefs.GetInt("TrSoundOff") == 0){
            GameObject sfx;
            if(Random.Range(0,2) == 0){
                sfx = Instantiate(Resources.Load("Horn")) as GameObject;
            }
            else{
                 sfx = Instantiate(Resources.Load("Horn2")) as GameObject;

            }
            Destroy(sfx, 1.0f);
		}
	}
	/// <summary>
	/// The checks run in a fixed order and each matched case returns, so a contact is handled by at
	/// most one slowing rule. Only contacts that match none of them reach the crash check at the
	/// end. In the slowing cases the other object must carry SpeedControll, because its speed is
	/// read through GetSpeed.
	/// </summary>
	void OnCollisionEnter(Collision col) {
		 
        // Same-lane contact in the Up lanes: only the faster vehicle with the smaller z takes the
        // other's speed. Any same-tag VU contact returns here, even when no speed changes.
        if (col.gameObject.tag == gameObject.tag)
        {
            if (
                (gameObject.tag == "VU1") ||
                (gameObject.tag == "VU2")
            )
            {
                float otherSpeed = (col.gameObject.GetComponent(typeof(SpeedControll)) as SpeedControll).GetSpeed();
                if (speed > otherSpeed)
                {
				if(gameObject.transform.position.z < col.gameObject.transform.position.z){
					
					// Equivalent to speed = otherSpeed. For speeds 8 and 5 it gives 8 - (8 - 5) =
					// 5.
					speed = speed - (speed - otherSpeed);
					VehicleSpeedFSM.Fsm.Event("StopAfterCollision");
					// The same random horn as PlayHornOnQueue, gated by the TrSoundOff preference.
					if (PlayerPrefs.GetInt("TrSoundOff") == 0){
                        GameObject sfx;
                        if (Random.Range(0, 2) == 0)
                        {
                            sfx = Instantiate(Resources.Load("Horn")) as GameObject;
                        }
                        else
                        {
                            sfx = Instantiate(Resources.Load("Horn2")) as GameObject;

                        }
                        Destroy(sfx, 1.0f);
					}
				}

                }
                return;
            }
        }
        if (col.gameObject.tag != gameObject.tag)
        {
            // && binds tighter than ||, so this reads as two three-part cases. Either this is VR1
            // meeting VU2 while that VU2 vehicle is at z >= 8, or this is VU2 meeting VR1 while
            // this VU2 vehicle is at z >= 8.
            if(
                (col.gameObject.tag == "VU2") &&
                (gameObject.tag == "VR1") &&
                (col.gameObject.transform.position.z >= 8.0f)
            ||
               (gameObject.tag == "VU2") &&
                (col.gameObject.tag == "VR1") &&
                (gameObject.transform.position.z >= 8.0f)

            )
            {
                float otherSpeed = (col.gameObject.GetComponent(typeof(SpeedControll)) as SpeedControll).GetSpeed();
                Debug.Log(speed + " " + otherSpeed);
				// Whichever vehicle has the smaller z and the higher speed drops to the other's
				// speed and stops itself.
				if (speed > otherSpeed){
					if(gameObject.transform.position.z < col.gameObject.transform.position.z){
						speed = speed - (speed - otherSpeed);
						VehicleSpeedFSM.Fsm.Event("StopAfterCollision");

						if (PlayerPrefs.GetInt("TrSoundOff") == 0){
                            GameObject sfx;
                            if (Random.Range(0, 2) == 0)
                            {
                                sfx = Instantiate(Resources.Load("Horn")) as GameObject;
                            }
                            else
                            {
                                sfx = Instantiate(Resources.Load("Horn2")) as GameObject;

                            }
                            Destroy(sfx, 1.0f);
						}
					}
				}

				// Once the first block has set speed to otherSpeed, this test is false, so at most
				// one of the two blocks runs. Here this vehicle has the larger z: its own speed
				// still drops, but the stop event goes to the other vehicle's FSM.
				if (speed > otherSpeed){
					if(gameObject.transform.position.z > col.gameObject.transform.position.z){
						speed = speed - (speed - otherSpeed);

						
						// The field points at the other vehicle's FSM only long enough to send it
						// the event, and is set back to this object's FSM at the end of the block.
						VehicleSpeedFSM = col.gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
		            	VehicleSpeedFSM.Fsm.Event("StopAfterCollision");
		            	
		          		
						if (PlayerPrefs.GetInt("TrSoundOff") == 0){
                            GameObject sfx;
                            if (Random.Range(0, 2) == 0)
                            {
                                sfx = Instantiate(Resources.Load("Horn")) as GameObject;
                            }
                            else
                            {
                                sfx = Instantiate(Resources.Load("Horn2")) as GameObject;

                            }
                            Destroy(sfx, 1.0f);
						}


						VehicleSpeedFSM = gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
					}
				}


                return;
            }
        }
        if (col.gameObject.tag != gameObject.tag)
        {
            // The same two-case structure as the VU2/VR1 crossing, applied to VD1 meeting VL1
            // while the VL1 vehicle is at z <= -8.
            if (
				(col.gameObject.tag == "VL1") &&
				(gameObject.tag == "VD1") &&
				(col.gameObject.transform.position.z <= -8.0f)
			    ||
			    (gameObject.tag == "VL1") &&
				(col.gameObject.tag == "VD1") &&
				(gameObject.transform.position.z <= -8.0f)
			    )
            {
                float otherSpeed = (col.gameObject.GetComponent(typeof(SpeedControll)) as SpeedControll).GetSpeed();
                Debug.Log(speed + " " + otherSpeed);
				if (speed > otherSpeed){
					if(gameObject.transform.position.z < col.gameObject.transform.position.z){
						speed = speed - (speed - otherSpeed);
						VehicleSpeedFSM.Fsm.Event("StopAfterCollision");
                        if (PlayerPrefs.GetInt("TrSoundOff") == 0)
                        {
                            GameObject sfx;
                            if (Random.Range(0, 2) == 0)
                            {
                                sfx = Instantiate(Resources.Load("Horn")) as GameObject;
                            }
                            else
                            {
                                sfx = Instantiate(Resources.Load("Horn2")) as GameObject;

                            }
                            Destroy(sfx, 1.0f);
						}
					}
				}

				// Mirrors the second block of the VU2/VR1 case, sending the stop event to the
				// other vehicle.
				if (speed > otherSpeed){
					if(gameObject.transform.position.z > col.gameObject.transform.position.z){
						speed = speed - (speed - otherSpeed);

						
						VehicleSpeedFSM = col.gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
						VehicleSpeedFSM.Fsm.Event("StopAfterCollision");
						

                        if (PlayerPrefs.GetInt("TrSoundOff") == 0)
                        {
                            GameObject sfx;
                            if (Random.Range(0, 2) == 0)
                            {
                                sfx = Instantiate(Resources.Load("Horn")) as GameObject;
                            }
                            else
                            {
                                sfx = Instantiate(Resources.Load("Horn2")) as GameObject;

                            }
                            Destroy(sfx, 1.0f);
						}


						VehicleSpeedFSM = gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
					}
				}


                return;
            }
        }
        if (col.gameObject.tag == gameObject.tag)
        {
            // Down lanes use the opposite z test from the Up lanes: the faster vehicle with the
            // larger z takes the other's speed.
            if (
                (gameObject.tag == "VD1") ||
                (gameObject.tag == "VD2")
            )
            {
                float otherSpeed = (col.gameObject.GetComponent(typeof(SpeedControll)) as SpeedControll).GetSpeed();
                
                if (speed > otherSpeed)
                {
					if(gameObject.transform.position.z > col.gameObject.transform.position.z){
                
						speed = speed - (speed - otherSpeed);
	                VehicleSpeedFSM.Fsm.Event("StopAfterCollision");
						if (PlayerPrefs.GetInt("TrSoundOff") == 0){
                            GameObject sfx;
                            if (Random.Range(0, 2) == 0)
                            {
                                sfx = Instantiate(Resources.Load("Horn")) as GameObject;
                            }
                            else
                            {
                                sfx = Instantiate(Resources.Load("Horn2")) as GameObject;

                            }
                            Destroy(sfx, 1.0f);
						}
					}
                }
                return;
            }
        }
        if (col.gameObject.tag == gameObject.tag)
        {
            // For VR1 this rule applies only while this vehicle is at z >= 8. A VR1 pair below
            // that falls through to the early return just before the crash check.
            if (
                (gameObject.tag == "VR1" && gameObject.transform.position.z >= 8.0f) ||
                (gameObject.tag == "VR2")
            )
            {
                float otherSpeed = (col.gameObject.GetComponent(typeof(SpeedControll)) as SpeedControll).GetSpeed();
                
                if (speed > otherSpeed)
                {
					if(gameObject.transform.position.z > col.gameObject.transform.position.z){
						speed = speed - (speed - otherSpeed);
						VehicleSpeedFSM.Fsm.Event("StopAfterCollision");
						if (PlayerPrefs.GetInt("TrSoundOff") == 0){
                            GameObject sfx;
                            if (Random.Range(0, 2) == 0)
                            {
                                sfx = Instantiate(Resources.Load("Horn")) as GameObject;
                            }
                            else
                            {
                                sfx = Instantiate(Resources.Load("Horn2")) as GameObject;

                            }
                            Destroy(sfx, 1.0f);
						}
					}
                }
                return;
            }
        }
        if (col.gameObject.tag == gameObject.tag)
        {
            // VL1 counts here only at z <= -8. Other VL1 pairs fall through to the early return
            // just before the crash check.
            if (
                (gameObject.tag == "VL1" && gameObject.transform.position.z <= -8.0f) ||
                (gameObject.tag == "VL2")
            )
            {
                float otherSpeed = (col.gameObject.GetComponent(typeof(SpeedControll)) as SpeedControll).GetSpeed();
                
                if (speed > otherSpeed)
                {
					if(gameObject.transform.position.z > col.gameObject.transform.position.z){
						speed = speed - (speed - otherSpeed);
						VehicleSpeedFSM.Fsm.Event("StopAfterCollision");

						if (PlayerPrefs.GetInt("TrSoundOff") == 0){
                            GameObject sfx;
                            if (Random.Range(0, 2) == 0)
                            {
                                sfx = Instantiate(Resources.Load("Horn")) as GameObject;
                            }
                            else
                            {
                                sfx = Instantiate(Resources.Load("Horn2")) as GameObject;

                            }
                            Destroy(sfx, 1.0f);
						}
					}
                }
                return;
            }
        }

        // Contacts with Sensor or untagged objects never crash. Any other pairing, such as
        // different lanes outside the two crossing rules, is a crash when the other object lies
        // inside the box -45 < x < 45, -35 < z < 40.
        if (col.gameObject.tag != "Sensor" && col.gameObject.tag != "Untagged")
        {
            // Leftover VR1 and VL1 pairs with the same tag leave here without crashing.
            if (
                (col.gameObject.tag == "VR1") && (gameObject.tag == "VR1")
            ){
                return;
            }
            if (
                (col.gameObject.tag == "VL1") && (gameObject.tag == "VL1")
            ){
                return;
            }
			if(col.gameObject.transform.position.z > -35.0f){
				if(col.gameObject.transform.position.z < 40.0f){
					if(col.gameObject.transform.position.x < 45.0f){
						if(col.gameObject.transform.position.x > -45.0f){
						// The explosion is skipped while the tsunami flag is set, yet the Crash
						// event further down is still sent.
						if ( WaitRandomSeconds.instance.tsunami == false ){
							StartCoroutine(Explode(col.contacts[0].point)); 
						}
							// gameOverBool is shared through the singleton, so this block runs
							// only once until that flag is cleared. The first crash switches the
							// six named lights and sends GameOver to the spawn manager; later
							// crashes only explode and send Crash.
							if (
								WaitRandomSeconds.instance.gameOverBool == false &&
			                    WaitRandomSeconds.instance.tsunami == false
								)
							{
								WaitRandomSeconds.instance.gameOverBool = true;
				                // Each named light object must exist and carry a PlayMakerFSM. If
				                // Find returns null, reading .gameObject throws.
				                PlayMakerFSM  lightMaker= GameObject.Find("lightDown").gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
								lightMaker.Fsm.Event("isTrue");
                                lightMaker = GameObject.Find("lightLeft").gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
								lightMaker.Fsm.Event("isTrue");
                                lightMaker = GameObject.Find("lightRight").gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
								lightMaker.Fsm.Event("isTrue");
								lightMaker = GameObject.Find("lightTrainDown").gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
								lightMaker.Fsm.Event("isTrue");
								lightMaker = GameObject.Find("lightTrainUp").gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
								lightMaker.Fsm.Event("isTrue");
                                lightMaker = GameObject.Find("lightUp").gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
								lightMaker.Fsm.Event("isTrue");
								SpawnManagerFSM.Fsm.Event("GameOver");
							}
						// Sent to this vehicle's own FSM for every contact inside the box, whether
						// or not game over was already set.
						VehicleSpeedFSM.Fsm.Event("Crash");
						}
					}
				}
			}
        }
	}

    IEnumerator canRestartCor()
    {
       Debug.Log("CanRestart1");
        yield return new WaitForSeconds(1);
        Debug.Log("CanRestart2");
        canRestart = true;
    }

    /// <summary>
    /// Spawns explosion and smoke prefabs at the contact point, plus a crash sound when sound is
    /// on. Their lifetimes differ: explosion 3 s, sound 5 s, smoke 15 s. After half a second the
    /// smoke's legacy ParticleEmitter stops emitting, so the existing puffs drift out over the
    /// remaining time before the object is destroyed.
    /// </summary>
    IEnumerator Explode(Vector3 col)
	{
		// Spawn explosion and smoke in this location
		if (PlayerPrefs.GetInt("TrSoundOff") == 0){
            GameObject crashSfx = Instantiate(Resources.Load("crashSfx")) as GameObject;
            Destroy(crashSfx, 5.0f);
		}
		GameObject explosion = Instantiate(Resources.Load("explosion")) as GameObject;
        GameObject smoke = Instantiate(Resources.Load("Fluffy Smoke Large")) as GameObject;
		explosion.transform.position = col;
        smoke.transform.position = col;

		Destroy(explosion, 3.0f);
        Destroy(smoke, 15.0f);
        yield return new WaitForSeconds(0.5f);
        (smoke.GetComponent(typeof(ParticleEmitter)) as ParticleEmitter).emit = false;
	} 


	/// <summary>
	/// Delay helpers that report back to this vehicle's FSM with after1wait or after2wait once the
	/// time has passed.
	/// </summary>
	IEnumerator Wait1Second(){
		yield return new WaitForSeconds(1);
		VehicleSpeedFSM.Fsm.Event("after1wait");
	}
	
	IEnumerator Wait2Seconds(){
		yield return new WaitForSeconds(2);
		VehicleSpeedFSM.Fsm.Event("after2wait");
	}
	
	/// <summary>
	/// The fire truck flag is read once, before the random 0 to 5 second wait, and createdNext is
	/// read after it. So if a CreateNew* call makes a request during the wait, no second spawn
	/// event is sent.
	/// </summary>
	IEnumerator WaitRandomSecondVeh2Up() {
		if(CFT.FireTruckUp2 == false){
		yield return new WaitForSeconds(Random.Range(0.0f, 5.0f));
			if(!createdNext){
				createdNext = true;
				SpawnManagerFSM.Fsm.Event("CreateVeh2UpAfterWaiting");
			}
		}
	}
	IEnumerator WaitRandomSecondVeh1Up() {
		if(CFT.FireTruckUp1 == false){
		yield return new WaitForSeconds(Random.Range(0.0f, 5.0f));
			if(!createdNext){
				createdNext = true;
				SpawnManagerFSM.Fsm.Event("CreateVeh1UpAfterWaiting");
			}
		}
	}
	
	/// <summary>
	/// While the Up2 fire truck flag is clear and no request has been made, marks the request and
	/// starts the matching coroutine by name. Because it is started by a string, that string must
	/// match the coroutine's method name exactly.
	/// </summary>
	void CreateNewV2(){
		if (CFT.FireTruckUp2 == false){
			if(!createdNext){
			   
				createdNext = true;
				StartCoroutine("CreateVeh2UpAfterWaiting");
			}
		}
	}
	/// <summary>
	/// Each CreateVeh* coroutine ends by sending the spawn manager the event that has its own name.
	/// The CreateNew* methods start them only after setting createdNext.
	/// </summary>
	IEnumerator CreateVeh2UpAfterWaiting() {
		float wtime = 0.0f;
        if (carSpeedMultiplyer < 1.5)
        {
            wtime = UnityEngine.Random.Range(10f, 15f);
        }
		
		else if (carSpeedMultiplyer < 1.75){ 
			wtime = UnityEngine.Random.Range(8f, 13f);
		}
		else if (carSpeedMultiplyer < 2.0){
			wtime = UnityEngine.Random.Range(6f, 11f);
			
		}
		else if (carSpeedMultiplyer < 2.25){
			wtime = UnityEngine.Random.Range(4f, 9f);
		}
		else if (carSpeedMultiplyer < 2.5){
			wtime = UnityEngine.Random.Range(2f, 6f);
			
		}
		else{
			wtime = 0.1f;
		}
		wtime = 0.0f;
		yield return new WaitForSeconds(wtime);
		SpawnManagerFSM.Fsm.Event("CreateVeh2UpAfterWaiting");
	}
	
	void CreateNewV1(){
		if (CFT.FireTruckUp1 == false){
			if(!createdNext){
			    
				createdNext = true;
				StartCoroutine("CreateVeh1UpAfterWaiting");
			}
		}
	}
	IEnumerator CreateVeh1UpAfterWaiting() {
		float wtime = 0.0f;
        if (carSpeedMultiplyer < 1.5)
        {
            wtime = UnityEngine.Random.Range(10f, 15f);
        }
		
		else if (carSpeedMultiplyer < 1.75){ 
			wtime = UnityEngine.Random.Range(8f, 13f);
		}
		else if (carSpeedMultiplyer < 2.0){
			wtime = UnityEngine.Random.Range(6f, 11f);
			
		}
		else if (carSpeedMultiplyer < 2.25){
			wtime = UnityEngine.Random.Range(4f, 9f);
		}
		else if (carSpeedMultiplyer < 2.5){
			wtime = UnityEngine.Random.Range(2f, 6f);
			
		}
		else{
			wtime = 0.1f;
		}
		wtime = 0.0f;
		yield return new WaitForSeconds(wtime);
		SpawnManagerFSM.Fsm.Event("CreateVeh1UpAfterWaiting");
	}
	
	void CreateNewVD2(){
		if (CFT.FireTruckDown2 == false){
			if(!createdNext){
			   
				createdNext = true;
				StartCoroutine("CreateVeh2DownAfterWaiting");
			}
		}
	}
	IEnumerator CreateVeh2DownAfterWaiting() {
		float wtime = 0.0f;
        if (carSpeedMultiplyer < 1.5)
        {
            wtime = UnityEngine.Random.Range(10f, 15f);
        }
		
		else if (carSpeedMultiplyer < 1.75){ 
			wtime = UnityEngine.Random.Range(8f, 13f);
		}
		else if (carSpeedMultiplyer < 2.0){
			wtime = UnityEngine.Random.Range(6f, 11f);
			
		}
		else if (carSpeedMultiplyer < 2.25){
			wtime = UnityEngine.Random.Range(4f, 9f);
		}
		else if (carSpeedMultiplyer < 2.5){
			wtime = UnityEngine.Random.Range(2f, 6f);
			
		}
		else{
			wtime = 0.1f;
		}
		wtime = 0.0f;
		yield return new WaitForSeconds(wtime);
		SpawnManagerFSM.Fsm.Event("CreateVeh2DownAfterWaiting");
	}
	
	IEnumerator WaitRandomSecondVeh2Down() {
		if(CFT.FireTruckDown2 == false){
		yield return new WaitForSeconds(Random.Range(0.0f, 5.0f));
			if(!createdNext){
				createdNext = true;
				SpawnManagerFSM.Fsm.Event("CreateVeh2DownAfterWaiting");
			}
		}
	}
	
	void CreateNewVD1(){
		if (CFT.FireTruckDown1 == false){
			if(!createdNext){
			 
				createdNext = true;
				StartCoroutine("CreateVeh1DownAfterWaiting");
			}
		}
	}
	IEnumerator CreateVeh1DownAfterWaiting() {
		float wtime = 0.0f;
        if (carSpeedMultiplyer < 1.5)
        {
            wtime = UnityEngine.Random.Range(10f, 15f);
        }
		
		else if (carSpeedMultiplyer < 1.75){ 
			wtime = UnityEngine.Random.Range(8f, 13f);
		}
		else if (carSpeedMultiplyer < 2.0){
			wtime = UnityEngine.Random.Range(6f, 11f);
			
		}
		else if (carSpeedMultiplyer < 2.25){
			wtime = UnityEngine.Random.Range(4f, 9f);
		}
		else if (carSpeedMultiplyer < 2.5){
			wtime = UnityEngine.Random.Range(2f, 6f);
			
		}
		else{
			wtime = 0.1f;
		}
		wtime = 0.0f;
		yield return new WaitForSeconds(wtime);
		SpawnManagerFSM.Fsm.Event("CreateVeh1DownAfterWaiting");
	}
	
	/// <summary>
	/// CreateNewVR1 checks FireTruckRight1 but starts the Veh2Right coroutine, while CreateNewVR2
	/// pairs FireTruckRight2 with Veh1Right.
	/// </summary>
	void CreateNewVR1(){
		if (CFT.FireTruckRight1 == false){
			if(!createdNext){
			   
				createdNext = true;
				StartCoroutine("CreateVeh2RightAfterWaiting");
			}
		}
	}
	IEnumerator CreateVeh2RightAfterWaiting() {
		float wtime = 0.0f;
        if (carSpeedMultiplyer < 1.5)
        {
            wtime = UnityEngine.Random.Range(10f, 15f);
        }
		
		else if (carSpeedMultiplyer < 1.75){ 
			wtime = UnityEngine.Random.Range(8f, 13f);
		}
		else if (carSpeedMultiplyer < 2.0){
			wtime = UnityEngine.Random.Range(6f, 11f);
			
		}
		else if (carSpeedMultiplyer < 2.25){
			wtime = UnityEngine.Random.Range(4f, 9f);
		}
		else if (carSpeedMultiplyer < 2.5){
			wtime = UnityEngine.Random.Range(2f, 6f);
			
		}
		else{
			wtime = 0.1f;
		}
		wtime = 0.0f;
		yield return new WaitForSeconds(wtime);
		SpawnManagerFSM.Fsm.Event("CreateVeh2RightAfterWaiting");
	}
	
	/// <summary>
	/// CreateNewVL1 checks FireTruckLeft2 and starts Veh2Left, while CreateNewVL2 pairs
	/// FireTruckLeft1 with Veh1Left.
	/// </summary>
	void CreateNewVL1(){
		if (CFT.FireTruckLeft2 == false){
			if(!createdNext){
			    
				createdNext = true;
				StartCoroutine("CreateVeh2LeftAfterWaiting");
			}
		}
	}
	IEnumerator CreateVeh2LeftAfterWaiting() {
		float wtime = 0.0f;
        if (carSpeedMultiplyer < 1.5)
        {
            wtime = UnityEngine.Random.Range(10f, 15f);
        }
		
		else if (carSpeedMultiplyer < 1.75){ 
			wtime = UnityEngine.Random.Range(8f, 13f);
		}
		else if (carSpeedMultiplyer < 2.0){
			wtime = UnityEngine.Random.Range(6f, 11f);
			
		}
		else if (carSpeedMultiplyer < 2.25){
			wtime = UnityEngine.Random.Range(4f, 9f);
		}
		else if (carSpeedMultiplyer < 2.5){
			wtime = UnityEngine.Random.Range(2f, 6f);
			
		}
		else{
			wtime = 0.1f;
		}
		wtime = 0.0f;
		yield return new WaitForSeconds(wtime);
		SpawnManagerFSM.Fsm.Event("CreateVeh2LeftAfterWaiting");
	}
	
	void CreateNewVL2(){
		if (CFT.FireTruckLeft1 == false){
			if(!createdNext){
			  
				createdNext = true;
				StartCoroutine("CreateVeh1LeftAfterWaiting");
			}
		}
	}
	IEnumerator CreateVeh1LeftAfterWaiting() {
		float wtime = 0.0f;
        if (carSpeedMultiplyer < 1.5)
        {
            wtime = UnityEngine.Random.Range(10f, 15f);
        }
		
		else if (carSpeedMultiplyer < 1.75){ 
			wtime = UnityEngine.Random.Range(8f, 13f);
		}
		else if (carSpeedMultiplyer < 2.0){
			wtime = UnityEngine.Random.Range(6f, 11f);
			
		}
		else if (carSpeedMultiplyer < 2.25){
			wtime = UnityEngine.Random.Range(4f, 9f);
		}
		else if (carSpeedMultiplyer < 2.5){
			wtime = UnityEngine.Random.Range(2f, 6f);
			
		}
		else{
			wtime = 0.1f;
		}
		wtime = 0.0f;
		yield return new WaitForSeconds(wtime);
		SpawnManagerFSM.Fsm.Event("CreateVeh1LeftAfterWaiting");
	}
	
	void CreateNewVR2(){
		if (CFT.FireTruckRight2 == false){
			if(!createdNext){
			    
				createdNext = true;
				StartCoroutine("CreateVeh1RightAfterWaiting");
			}
		}
	}
	IEnumerator CreateVeh1RightAfterWaiting() {
		float wtime = 0.0f;
        if (carSpeedMultiplyer < 1.5)
        {
            wtime = UnityEngine.Random.Range(10f, 15f);
        }
		
		else if (carSpeedMultiplyer < 1.75){ 
			wtime = UnityEngine.Random.Range(8f, 13f);
		}
		else if (carSpeedMultiplyer < 2.0){
			wtime = UnityEngine.Random.Range(6f, 11f);
			
		}
		else if (carSpeedMultiplyer < 2.25){
			wtime = UnityEngine.Random.Range(4f, 9f);
		}
		else if (carSpeedMultiplyer < 2.5){
			wtime = UnityEngine.Random.Range(2f, 6f);
			
		}
		else{
			wtime = 0.1f;
		}
		wtime = 0.0f;
		yield return new WaitForSeconds(wtime);
		SpawnManagerFSM.Fsm.Event("CreateVeh1RightAfterWaiting");
	}
	
	/// <summary>
	/// Uses the same flag-to-event pairing as CreateNewVR2: FireTruckRight2 gates
	/// CreateVeh1RightAfterWaiting.
	/// </summary>
	IEnumerator WaitRandomSecondVeh1Right() {
		if(CFT.FireTruckRight2 == false){
		yield return new WaitForSeconds(Random.Range(0.0f, 5.0f));
			if(!createdNext){
				createdNext = true;
				SpawnManagerFSM.Fsm.Event("CreateVeh1RightAfterWaiting");
			}
		}
	}
	IEnumerator WaitRandomSecondVeh1Left() {
		if(CFT.FireTruckLeft1 == false){
		yield return new WaitForSeconds(Random.Range(0.0f, 5.0f));
			if(!createdNext){
				createdNext = true;
				SpawnManagerFSM.Fsm.Event("CreateVeh1LeftAfterWaiting");
			}
		}
	}
	/// <summary>
	/// Matches CreateNewVR1: FireTruckRight1 gates CreateVeh2RightAfterWaiting.
	/// </summary>
	IEnumerator WaitRandomSecondVeh2Right() {
		if(CFT.FireTruckRight1 == false){
		yield return new WaitForSeconds(Random.Range(0.0f, 5.0f));
			if(!createdNext){
				createdNext = true;
				SpawnManagerFSM.Fsm.Event("CreateVeh2RightAfterWaiting");
			}
		}
	}
	IEnumerator WaitRandomSecondVeh2Left() {
		if(CFT.FireTruckLeft2 == false){
		yield return new WaitForSeconds(Random.Range(0.0f, 5.0f));
			if(!createdNext){
				createdNext = true;
				SpawnManagerFSM.Fsm.Event("CreateVeh2LeftAfterWaiting");
			}
		}
	}
	IEnumerator WaitRandomSecondVeh1Down() {
		if(CFT.FireTruckDown1 == false){
		yield return new WaitForSeconds(Random.Range(0.0f, 5.0f));
			if(!createdNext){
				createdNext = true;
				SpawnManagerFSM.Fsm.Event("CreateVeh1DownAfterWaiting");
			}
		}
	}
	/// <summary>
	/// Clears createdNext and the named lane's fire truck flag so that lane can request vehicles
	/// again. The recognised kinds are UP1, UP2, D1, D2, L1, L2, R1 and R2; any other string
	/// changes nothing.
	/// </summary>
	public void DisableTruck(string kind){
        if(kind == "UP2"){
			createdNext = false;
			CFT.FireTruckUp2 = false;
			
		}
        else if(kind == "UP1"){
			createdNext = false;
			CFT.FireTruckUp1 = false;
			
		}
        else if(kind == "D2"){
			createdNext = false;
			CFT.FireTruckDown2 = false;
			
		}
        else if(kind == "D1"){
			createdNext = false;
			CFT.FireTruckDown1 = false;
			
		}
        else if(kind == "L2"){
			createdNext = false;
			CFT.FireTruckLeft2 = false;
			
		}
        else if(kind == "L1"){
			createdNext = false;
			CFT.FireTruckLeft1 = false;
			
		}
        else if(kind == "R1"){
			createdNext = false;
			CFT.FireTruckRight1 = false;
			
		}
        else if(kind == "R2"){
			createdNext = false;
			CFT.FireTruckRight2 = false;
			
		}
    }
	
}
