/*
 * Sets the colours of the left crossroad signal, made of a box mesh and a traffic-light mesh found
 * by name. Start sets the opening colours and caches the PlayMakerFSM on the same GameObject. Each
 * switch coroutine makes one set of slots white and the other dark, waits 0.75 seconds and sends a
 * back-to-listener event to the FSM. The collider methods toggle the sensor's collider.
 */
using UnityEngine;
using System.Collections;

public class SwitchLightCoroutineLeft : MonoBehaviour {
	
	/// <summary>
	/// Stays null until Start runs, so a switch coroutine started before then fails at its final
	/// Fsm.Event call.
	/// </summary>
	private PlayMakerFSM lightLeftFSM;
	
	// Use this for initialization
	void Start () {

		GameObject.Find("BoxLeft").transform.FindChild("Mesh").renderer.materials[2].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		GameObject.Find("BoxLeft").transform.FindChild("Mesh").renderer.materials[1].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		GameObject.Find("BoxLeft").transform.FindChild("Mesh").renderer.materials[3].color = new Color(0.11764706f, 0.11764706f, 0.11764706f, 1f);
		GameObject.Find("BoxLeft").transform.FindChild("Mesh").renderer.materials[0].color = Color.white;
		
		GameObject.Find("traffic_lights_euLeft").transform.FindChild("Mesh 1").renderer.materials[2].color = Color.white;
		GameObject.Find("traffic_lights_euLeft").transform.FindChild("Mesh 1").renderer.materials[4].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		
		// The as cast returns null rather than throwing when no PlayMakerFSM is attached.
		lightLeftFSM = gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;				

	}
	
	/// <summary>
	/// GameObject.Find matches only active objects, so this throws if sensorLeft is inactive or
	/// absent. Re-enabling after a disable therefore depends on the sensor object staying active.
	/// </summary>
	private void DisableCollider(){
		GameObject.Find("sensorLeft").collider.enabled = false;
	}
	
	private void EnableCollider(){
		GameObject.Find("sensorLeft").collider.enabled = true;
	}
	
	private IEnumerator SwitchLightToG(bool state){
		GameObject.Find("BoxLeft").transform.FindChild("Mesh").renderer.materials[2].color = Color.white;
		GameObject.Find("BoxLeft").transform.FindChild("Mesh").renderer.materials[0].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		
		GameObject.Find("traffic_lights_euLeft").transform.FindChild("Mesh 1").renderer.materials[4].color = Color.white;
		GameObject.Find("traffic_lights_euLeft").transform.FindChild("Mesh 1").renderer.materials[2].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		// The wait comes after every colour change, so the FSM event always follows a finished
		// switch.
		yield return new WaitForSeconds(0.75f);
		
		lightLeftFSM.Fsm.Event("backFromGreenToListener");
	}
	
	private IEnumerator SwitchLightToR(bool state){

		GameObject.Find("BoxLeft").transform.FindChild("Mesh").renderer.materials[2].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		GameObject.Find("BoxLeft").transform.FindChild("Mesh").renderer.materials[0].color = Color.white;

		GameObject.Find("traffic_lights_euLeft").transform.FindChild("Mesh 1").renderer.materials[2].color = Color.white;
		GameObject.Find("traffic_lights_euLeft").transform.FindChild("Mesh 1").renderer.materials[4].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		yield return new WaitForSeconds(0.75f);
		
		lightLeftFSM.Fsm.Event("backFromRedToListener");
	}
}
