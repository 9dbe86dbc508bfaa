/*
 * Runs random fire truck events across eight lanes: up, down, left and right, two each.
 * StartFireTruck begins a loop that waits 100–160 s and then, unless the shared game-over flag is
 * set, picks one lane and starts that lane's named coroutine. Each lane coroutine hides and
 * prepares its truck, waits 25–30 s, then flashes that lane's edge warning light for another 10–15
 * s. It then hands cars carrying the lane's tag over to physics, places and reactivates the truck
 * at a fixed start point, and turns the warning off. StopFireTruck halts the loop and every lane
 * coroutine; RestartFireTrucks also clears the flags, hides the trucks and stops the warning
 * lights.
 */
using UnityEngine;
using System.Collections;

public class CreateFireTruck : MonoBehaviour {

	/// <summary>
	/// Lane flags: each is set true when its lane sequence is started, and all are reset to false
	/// by RestartFireTrucks.
	/// </summary>
	public bool FireTruckUp1;
	public bool FireTruckUp2;
	public bool FireTruckDown1;
	public bool FireTruckDown2;
	public bool FireTruckLeft1;
	public bool FireTruckLeft2;
	public bool FireTruckRight1;
	public bool FireTruckRight2;
	
	/// <summary>
	/// Truck root objects, one per lane. Each needs a Rigidbody, a PlayMakerFSM and a child named
	/// "fire truck" carrying a FireTruck component, because every lane coroutine uses all three.
	/// </summary>
	public GameObject FTUp2GO;
	public GameObject FTUp1GO;
	public GameObject FTD2GO;
	public GameObject FTD1GO;
	public GameObject FTL2GO;
	public GameObject FTL1GO;
	public GameObject FTR1GO;
	public GameObject FTR2GO;
	
	/// <summary>
	/// Shared access point assigned in Start; it stays null until Start has run.
	/// </summary>
	public static CreateFireTruck instance;
	
	// Use this for initialization
	void Start () 
	{
		instance = GetComponent(typeof(CreateFireTruck)) as CreateFireTruck;
	}
	
	/// <summary>
	/// Coroutines are started by string name so that the StopCoroutine(string) calls in
	/// StopFireTruck and RestartFireTrucks can halt them. Calling this twice runs two independent
	/// spawn loops.
	/// </summary>
	public void StartFireTruck()
	{
		StartCoroutine("CreateFireTruckCor");
	}
	
	/// <summary>
	/// The loop waits first and spawns second, so the first truck comes at least 100 s after
	/// StartFireTruck. A lane sequence lasts 35–45 s, which is shorter than the minimum gap, so
	/// sequences started by this timer never overlap each other.
	/// </summary>
	IEnumerator CreateFireTruckCor () {
		while(true)
		{
			float waittime = Random.Range(100.0f,160.0f);
			yield return new WaitForSeconds(waittime);
			
			// The game-over check runs after the wait, so a game that ended during the delay gets
			// no truck, but the loop itself keeps running until it is stopped.
			if(!WaitRandomSeconds.instance.gameOverBool)
				CreateFireVeh();
		}
	}
	
	void Update () 
	{
		// Pressing F starts the Up1 lane at once, skipping both the random delay and the game-over
		// check. If Up1 is already running, a second instance runs alongside it.
		if(Input.GetKeyDown("f"))
		{
			FireTruckUp1=true;
			StartCoroutine("FTUp1");
		}
	}
	
	/// <summary>
	/// Stops the spawner and any lane sequence mid-wait, but leaves trucks, flags and warning
	/// lights as they are; RestartFireTrucks does the full reset.
	/// </summary>
	public void StopFireTruck()
	{
		StopCoroutine("CreateFireTruckCor");
		StopCoroutine("FTUp2");
		StopCoroutine("FTUp1");
		StopCoroutine("FTD2");
		StopCoroutine("FTD1");
		StopCoroutine("FTL2");
		StopCoroutine("FTL1");
		StopCoroutine("FTR1");
		StopCoroutine("FTR2");
	}
	
	/// <summary>
	/// Full reset: stops the spawner, clears the flags, hides the trucks, then switches each lane's
	/// edge light off and stops that lane's sequence. GameObject.Find only returns active objects,
	/// so every FTEdge object must be active in the scene or its lookup throws a
	/// NullReferenceException.
	/// </summary>
	public void RestartFireTrucks()
	{
		// stop spawning
		StopCoroutine("CreateFireTruckCor");
		
		FireTruckUp1 = false;
		FireTruckUp2 = false;
		FireTruckDown1 = false;
		FireTruckDown2 = false;
		FireTruckLeft1 = false;
		FireTruckLeft2 = false;
		FireTruckRight1 = false;
		FireTruckRight2 = false;
		
		// Hiding a truck also stops the light coroutine on its FireTruck child, because Unity
		// stops coroutines on deactivated objects.
		FTUp2GO.SetActive(false);
		FTUp1GO.SetActive(false);
		FTD2GO.SetActive(false);
		FTD1GO.SetActive(false);
		FTL2GO.SetActive(false);
		FTL1GO.SetActive(false);
		FTR1GO.SetActive(false);
		FTR2GO.SetActive(false);
		
		// turn off lights
		(GameObject.Find("FTEdgeUp2").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StopFlashing();
		StopCoroutine("FTUp2");
		
		// turn off lights
		(GameObject.Find("FTEdgeUp1").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StopFlashing();
		StopCoroutine("FTUp1");
			
		// turn off lights
		(GameObject.Find("FTEdgeDown2").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StopFlashing();
		StopCoroutine("FTD2");
		
		// turn off lights
		(GameObject.Find("FTEdgeDown1").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StopFlashing();
		StopCoroutine("FTD1");
	
		
		// turn off lights
		(GameObject.Find("FTEdgeLeft2").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StopFlashing();
		StopCoroutine("FTL2");
		// turn off lights
		(GameObject.Find("FTEdgeLeft1").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StopFlashing();
		StopCoroutine("FTL1");
		
		// turn off lights
		(GameObject.Find("FTEdgeRight1").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StopFlashing();
		StopCoroutine("FTR1");
		// turn off lights
		(GameObject.Find("FTEdgeRight2").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StopFlashing();
		StopCoroutine("FTR2");
		
	}
	
	void CreateFireVeh()
	{
		// The integer overload of Random.Range excludes its upper bound, so whichOne is 0–7 and
		// each lane has a 1 in 8 chance; for example, 5 starts Left1.
		int whichOne = Random.Range(0,8);
		switch(whichOne)
		{
		case 0:
			FireTruckUp2=true;
			StartCoroutine("FTUp2");
			break;
		case 1:
			FireTruckUp1=true;
			StartCoroutine("FTUp1");
			break;
		case 2:
			FireTruckDown2=true;
			StartCoroutine("FTD2");
			break;
		case 3:
			FireTruckDown1=true;
			StartCoroutine("FTD1");
			break;
		case 4:
			FireTruckLeft2=true;
			StartCoroutine("FTL2");
			break;
		case 5:
			FireTruckLeft1=true;
			StartCoroutine("FTL1");
			break;
		case 6:
			FireTruckRight1=true;
			StartCoroutine("FTR1");
			break;
		case 7:
			FireTruckRight2=true;
			StartCoroutine("FTR2");
			break;
		}
		
	}
	
	/// <summary>
	/// Up2 lane sequence. The other seven lane coroutines follow the same steps and differ only in
	/// truck, edge light, car tag, start position and final rotation.
	/// </summary>
	IEnumerator FTUp2(){
		// The truck stays hidden while its warning runs; deactivating it also stops the flashing
		// on its FireTruck child.
		FTUp2GO.SetActiveRecursively(false);
		
		(FTUp2GO.GetComponent(typeof(PlayMakerFSM)) 
			as PlayMakerFSM)
			.enabled = true;
		// Freezing Y position and X/Z rotation keeps the truck on the road plane and lets it turn
		// only about the vertical axis. Making it kinematic means physics won't move it; only its
		// transform or scripts can.
		FTUp2GO.rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		FTUp2GO.gameObject.tag = "FireTruck";
		FTUp2GO.rigidbody.isKinematic = true;
		
		// Total lead time is 25–30 s of quiet plus 10–15 s of edge warning; for example, 27 + 12 =
		// 39 s before the truck appears.
		yield return new WaitForSeconds(Random.Range(25.0f,30.0f));
		// turn on lights
		(GameObject.Find("FTEdgeUp2").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StartFlashing();
		
		yield return new WaitForSeconds(Random.Range(10.0f,15.0f));
		// make any cars on the screen non-kinematic
		GameObject[] VehUp2s = GameObject.FindGameObjectsWithTag("VU2");
		// Cars found by the lane tag stop being kinematic, so the physics engine can move them on
		// contact. An empty result simply skips the loop, and every match must have a Rigidbody.
		for(int i = 0; i<VehUp2s.Length; i++)
		{
			VehUp2s[i].rigidbody.isKinematic = false;
		}
		
		// The position is set while the truck is still inactive, so it appears directly at the
		// lane's start point.
		FTUp2GO.transform.position = new Vector3(4.829149F, 0.4561939F , -43.73887F);
		// After reactivation, clearing FireTruck.activeB makes that component's Update restart the
		// flashing that deactivation had stopped. The edge light then goes off and the rotation is
		// set to the lane's heading.
		FTUp2GO.SetActiveRecursively(true);
		((FTUp2GO.transform.FindChild("fire truck")).GetComponent(typeof(FireTruck)) 
			as FireTruck)
			.activeB = false;
		// turn off lights
		(GameObject.Find("FTEdgeUp2").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StopFlashing();
		
		// reset rotation
		FTUp2GO.transform.eulerAngles = Vector3.zero;
	}
	
	/// <summary>
	/// Up1 lane, with the same steps as FTUp2; this is also the sequence the F key starts.
	/// </summary>
	IEnumerator FTUp1(){
		FTUp1GO.SetActiveRecursively(false);
		
		(FTUp1GO.GetComponent(typeof(PlayMakerFSM)) 
			as PlayMakerFSM)
			.enabled = true;
		FTUp1GO.rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		FTUp1GO.gameObject.tag = "FireTruck";
		FTUp1GO.rigidbody.isKinematic = true;
		
		yield return new WaitForSeconds(Random.Range(25.0f,30.0f));
		// turn on lights
		(GameObject.Find("FTEdgeUp1").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StartFlashing();
		yield return new WaitForSeconds(Random.Range(10.0f,15.0f));
		// make any cars on the screen non-kinematic
		GameObject[] VehUp1s = GameObject.FindGameObjectsWithTag("VU1");
		for(int i = 0; i<VehUp1s.Length; i++)
		{
			VehUp1s[i].rigidbody.isKinematic = false;
		}
		
		FTUp1GO.transform.position = new Vector3(8.526993F, 0.4561939F , -43.73887F);
		FTUp1GO.SetActiveRecursively(true);
		((FTUp1GO.transform.FindChild("fire truck")).GetComponent(typeof(FireTruck)) 
			as FireTruck)
			.activeB = false;
		// turn off lights
		(GameObject.Find("FTEdgeUp1").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StopFlashing();
		
		// reset rotation
		FTUp1GO.transform.eulerAngles = Vector3.zero;
		
	}
	
	/// <summary>
	/// Down2 lane, with the same steps as FTUp2, releasing cars tagged VD2.
	/// </summary>
	IEnumerator FTD2(){
		FTD2GO.SetActiveRecursively(false);
		
		(FTD2GO.GetComponent(typeof(PlayMakerFSM)) 
			as PlayMakerFSM)
			.enabled = true;
		FTD2GO.rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		FTD2GO.gameObject.tag = "FireTruck";
		FTD2GO.rigidbody.isKinematic = true;
		
		yield return new WaitForSeconds(Random.Range(25.0f,30.0f));
		// turn on lights
		(GameObject.Find("FTEdgeDown2").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StartFlashing();
		
		yield return new WaitForSeconds(Random.Range(10.0f,15.0f));
		// make any cars on the screen non-kinematic
		GameObject[] VehDown2s = GameObject.FindGameObjectsWithTag("VD2");
		for(int i = 0; i<VehDown2s.Length; i++)
		{
			VehDown2s[i].rigidbody.isKinematic = false;
		}
		
		FTD2GO.transform.position = new Vector3(-8.5F, 0.4561939F , 80.48441F);
		FTD2GO.SetActiveRecursively(true);
		((FTD2GO.transform.FindChild("fire truck")).GetComponent(typeof(FireTruck)) 
			as FireTruck)
			.activeB = false;
		// turn off lights
		(GameObject.Find("FTEdgeDown2").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StopFlashing();
		
		// reset rotation
		FTD2GO.transform.eulerAngles = Vector3.zero;
		
	}
	
	/// <summary>
	/// Down1 lane, with the same steps as FTUp2, releasing cars tagged VD1.
	/// </summary>
	IEnumerator FTD1(){
		FTD1GO.SetActiveRecursively(false);
		
		(FTD1GO.GetComponent(typeof(PlayMakerFSM)) 
			as PlayMakerFSM)
			.enabled = true;
			
		FTD1GO.rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		FTD1GO.gameObject.tag = "FireTruck";
		FTD1GO.rigidbody.isKinematic = true;
		
		yield return new WaitForSeconds(Random.Range(25.0f,30.0f));
		// turn on lights
		(GameObject.Find("FTEdgeDown1").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StartFlashing();
		
		yield return new WaitForSeconds(Random.Range(10.0f,15.0f));
		// make any cars on the screen non-kinematic
		GameObject[] VehDown1s = GameObject.FindGameObjectsWithTag("VD1");
		for(int i = 0; i<VehDown1s.Length; i++)
		{
			VehDown1s[i].rigidbody.isKinematic = false;
		}
		
		FTD1GO.transform.position = new Vector3(-5F, 0.4561939F , 80.48441F);
		FTD1GO.SetActiveRecursively(true);
		((FTD1GO.transform.FindChild("fire truck")).GetComponent(typeof(FireTruck)) 
			as FireTruck)
			.activeB = false;
		// turn off lights
		(GameObject.Find("FTEdgeDown1").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StopFlashing();
		
		// reset rotation
		FTD1GO.transform.eulerAngles = Vector3.zero;
		
	}
	
	/// <summary>
	/// Left2 lane, with the same steps, ending with a 270° Y rotation.
	/// </summary>
	IEnumerator FTL2(){
		FTL2GO.SetActiveRecursively(false);
		
		(FTL2GO.GetComponent(typeof(PlayMakerFSM)) 
			as PlayMakerFSM)
			.enabled = true;
		FTL2GO.rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		FTL2GO.gameObject.tag = "FireTruck";
		FTL2GO.rigidbody.isKinematic = true;
		
		yield return new WaitForSeconds(Random.Range(25.0f,30.0f));
		// turn on lights
		(GameObject.Find("FTEdgeLeft2").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StartFlashing();
		
		yield return new WaitForSeconds(Random.Range(10.0f,15.0f));
		// make any cars on the screen non-kinematic
		GameObject[] VehLeft2s = GameObject.FindGameObjectsWithTag("VL2");
		for(int i = 0; i<VehLeft2s.Length; i++)
		{
			VehLeft2s[i].rigidbody.isKinematic = false;
		}
		
		FTL2GO.transform.position = new Vector3(70F, 0.4561939F , 4.737285F);
		FTL2GO.SetActiveRecursively(true);
		((FTL2GO.transform.FindChild("fire truck")).GetComponent(typeof(FireTruck)) 
			as FireTruck)
			.activeB = false;
		// turn off lights
		(GameObject.Find("FTEdgeLeft2").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StopFlashing();
		
		// reset rotation
		FTL2GO.transform.eulerAngles = new Vector3(0f,270f,0f);
		
	}
	
	/// <summary>
	/// Left1 lane, with the same steps, ending with a 90° Y rotation.
	/// </summary>
	IEnumerator FTL1(){
		FTL1GO.SetActiveRecursively(false);
		
		(FTL1GO.GetComponent(typeof(PlayMakerFSM)) 
			as PlayMakerFSM)
			.enabled = true;
		FTL1GO.rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		FTL1GO.gameObject.tag = "FireTruck";
		FTL1GO.rigidbody.isKinematic = true;
		
		yield return new WaitForSeconds(Random.Range(25.0f,30.0f));
		// turn on lights
		(GameObject.Find("FTEdgeLeft1").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StartFlashing();
		
		yield return new WaitForSeconds(Random.Range(10.0f,15.0f));
		// make any cars on the screen non-kinematic
		GameObject[] VehLeft1s = GameObject.FindGameObjectsWithTag("VL1");
		for(int i = 0; i<VehLeft1s.Length; i++)
		{
			VehLeft1s[i].rigidbody.isKinematic = false;
		}
		
		FTL1GO.transform.position = new Vector3(70F, 0.4561939F , 1.151317F);
		FTL1GO.SetActiveRecursively(true);
		((FTL1GO.transform.FindChild("fire truck")).GetComponent(typeof(FireTruck)) 
			as FireTruck)
			.activeB = false;
		// turn off lights
		(GameObject.Find("FTEdgeLeft1").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StopFlashing();
		
		// reset rotation
		FTL1GO.transform.eulerAngles = new Vector3(0f,90f,0f);
		
	}
	
	/// <summary>
	/// Right1 lane, with the same steps, releasing cars tagged VR2 and ending at 90° Y.
	/// </summary>
	IEnumerator FTR1(){
		FTR1GO.SetActiveRecursively(false);
		
		(FTR1GO.GetComponent(typeof(PlayMakerFSM)) 
			as PlayMakerFSM)
			.enabled = true;
		FTR1GO.rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		FTR1GO.gameObject.tag = "FireTruck";
		FTR1GO.rigidbody.isKinematic = true;
		
		yield return new WaitForSeconds(Random.Range(25.0f,30.0f));
		// turn on lights
		(GameObject.Find("FTEdgeRight1").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StartFlashing();
		
		yield return new WaitForSeconds(Random.Range(10.0f,15.0f));
		// make any cars on the screen non-kinematic
		GameObject[] VehRight2s = GameObject.FindGameObjectsWithTag("VR2");
		for(int i = 0; i<VehRight2s.Length; i++)
		{
			VehRight2s[i].rigidbody.isKinematic = false;
		}
		
		FTR1GO.transform.position = new Vector3(-70F, 0.4561939F , -4.493362F);
		FTR1GO.SetActiveRecursively(true);
		((FTR1GO.transform.FindChild("fire truck")).GetComponent(typeof(FireTruck)) 
			as FireTruck)
			.activeB = false;
		// turn off lights
		(GameObject.Find("FTEdgeRight1").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StopFlashing();
		
		// reset rotation
		FTR1GO.transform.eulerAngles = new Vector3(0f,90f,0f);
		
	}
	
	/// <summary>
	/// Right2 lane, with the same steps, releasing cars tagged VR1 and ending at 90° Y.
	/// </summary>
	IEnumerator FTR2(){
		FTR2GO.SetActiveRecursively(false);
		
		(FTR2GO.GetComponent(typeof(PlayMakerFSM)) 
			as PlayMakerFSM)
			.enabled = true;
		FTR2GO.rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		FTR2GO.gameObject.tag = "FireTruck";
		FTR2GO.rigidbody.isKinematic = true;
		
		yield return new WaitForSeconds(Random.Range(25.0f,30.0f));
		// turn on lights
		(GameObject.Find("FTEdgeRight2").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StartFlashing();
		
		yield return new WaitForSeconds(Random.Range(10.0f,15.0f));
		// make any cars on the screen non-kinematic
		GameObject[] VehRight1s = GameObject.FindGameObjectsWithTag("VR1");
		for(int i = 0; i<VehRight1s.Length; i++)
		{
			VehRight1s[i].rigidbody.isKinematic = false;
		}
		
		FTR2GO.transform.position = new Vector3(-70F, 0.4561939F , -1.228867F);
		FTR2GO.SetActiveRecursively(true);
		((FTR2GO.transform.FindChild("fire truck")).GetComponent(typeof(FireTruck)) 
			as FireTruck)
			.activeB = false;
		// turn off lights
		(GameObject.Find("FTEdgeRight2").GetComponent(typeof(FireTruckEdgeLight)) 
			as FireTruckEdgeLight)
			.StopFlashing();
		
		// reset rotation
		FTR2GO.transform.eulerAngles = new Vector3(0f,90f,0f);
	}
}
