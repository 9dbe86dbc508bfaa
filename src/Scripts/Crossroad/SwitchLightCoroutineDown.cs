/*
 * Sets the colours of one crossroad signal, made of a box mesh and a traffic-light mesh found by
 * name in the scene. Start sets the opening colours and caches this GameObject's PlayMakerFSM.
 * SwitchLightToG and SwitchLightToR swap which material slots are white and which are dark, wait
 * 0.75 seconds, then send an event back to that FSM. DisableCollider and EnableCollider switch the
 * sensor object's collider off and on.
 */
using UnityEngine;
using System.Collections;

public class SwitchLightCoroutineDown : MonoBehaviour {
	
	/// <summary>
	/// Filled in Start by GetComponent with an as cast, so it is null when this GameObject has no
	/// PlayMakerFSM; the coroutines send their closing event through it.
	/// </summary>
	private PlayMakerFSM lightDownFSM;
	
	// Use this for initialization
	void Start () {

		// Gives box slots 0 and 2 and light slots 2 and 4 the same colours SwitchLightToR sets, so
		// the signal starts in that state. Slots 1 and 3 are coloured only here. The box mesh
		// needs at least four materials and the light mesh at least five.
		GameObject.Find("BoxDown").transform.FindChild("Mesh").renderer.materials[2].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		GameObject.Find("BoxDown").transform.FindChild("Mesh").renderer.materials[1].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		GameObject.Find("BoxDown").transform.FindChild("Mesh").renderer.materials[3].color = new Color(0.11764706f, 0.11764706f, 0.11764706f, 1f);
		GameObject.Find("BoxDown").transform.FindChild("Mesh").renderer.materials[0].color = Color.white;

		
		GameObject.Find("traffic_lights_euDOWN").transform.FindChild("Mesh 1").renderer.materials[2].color = Color.white;
		GameObject.Find("traffic_lights_euDOWN").transform.FindChild("Mesh 1").renderer.materials[4].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		
		lightDownFSM = gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
		
	}
		
	private void DisableCollider(){
		GameObject.Find("sensorDown").collider.enabled = false;
	}
	
	private void EnableCollider(){
		GameObject.Find("sensorDown").collider.enabled = true;
	}
	
	private IEnumerator SwitchLightToG(bool state){

		GameObject.Find("BoxDown").transform.FindChild("Mesh").renderer.materials[2].color = Color.white;
		GameObject.Find("BoxDown").transform.FindChild("Mesh").renderer.materials[0].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		
		GameObject.Find("traffic_lights_euDOWN").transform.FindChild("Mesh 1").renderer.materials[4].color = Color.white;
		GameObject.Find("traffic_lights_euDOWN").transform.FindChild("Mesh 1").renderer.materials[2].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		// The FSM is told only after this pause, so its event arrives 0.75 seconds after the
		// colours change.
		yield return new WaitForSeconds(0.75f);
		
		lightDownFSM.Fsm.Event("backFromGreenToListener");
	}
	
	private IEnumerator SwitchLightToR(bool state){

		GameObject.Find("BoxDown").transform.FindChild("Mesh").renderer.materials[2].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		GameObject.Find("BoxDown").transform.FindChild("Mesh").renderer.materials[0].color = Color.white;

		GameObject.Find("traffic_lights_euDOWN").transform.FindChild("Mesh 1").renderer.materials[2].color = Color.white;
		GameObject.Find("traffic_lights_euDOWN").transform.FindChild("Mesh 1").renderer.materials[4].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		yield return new WaitForSeconds(0.75f);
		
		lightDownFSM.Fsm.Event("backFromRedToListener");
	}
}
