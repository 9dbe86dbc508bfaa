/*
 * Sets the colours of the right crossroad signal, a box mesh and a traffic-light mesh found by
 * name. Start sets the opening colours and caches the PlayMakerFSM on this GameObject.
 * SwitchLightToG and SwitchLightToR swap white and dark between two slot pairs, wait 0.75 seconds
 * and send an event to that FSM. The collider methods enable or disable the sensor object's
 * collider.
 */
using UnityEngine;
using System.Collections;

public class SwitchLightCoroutineRight : MonoBehaviour {
	
	private PlayMakerFSM lightRightFSM;
	
	// Use this for initialization
	void Start () {

		// Each line runs its own GameObject.Find and FindChild before indexing renderer.materials.
		// Unity returns this renderer's own material instances there, so the colour change reaches
		// only this mesh. A missing object or child throws.
		GameObject.Find("BoxRight").transform.FindChild("Mesh").renderer.materials[2].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		GameObject.Find("BoxRight").transform.FindChild("Mesh").renderer.materials[1].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		GameObject.Find("BoxRight").transform.FindChild("Mesh").renderer.materials[3].color = new Color(0.11764706f, 0.11764706f, 0.11764706f, 1f);
		GameObject.Find("BoxRight").transform.FindChild("Mesh").renderer.materials[0].color = Color.white;
		
		GameObject.Find("traffic_lights_euRight").transform.FindChild("Mesh 1").renderer.materials[2].color = Color.white;
		GameObject.Find("traffic_lights_euRight").transform.FindChild("Mesh 1").renderer.materials[4].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		
		lightRightFSM = gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;				

	}
	
	private void DisableCollider(){
		GameObject.Find("sensorRight").collider.enabled = false;
	}
	
	private void EnableCollider(){
		GameObject.Find("sensorRight").collider.enabled = true;
	}
	
	private IEnumerator SwitchLightToG(bool state){
		GameObject.Find("BoxRight").transform.FindChild("Mesh").renderer.materials[2].color = Color.white;
		GameObject.Find("BoxRight").transform.FindChild("Mesh").renderer.materials[0].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		
		// In the G switch, light slot 4 becomes white and slot 2 dark; box slot 2 goes white and
		// slot 0 dark. SwitchLightToR reverses all four.
		GameObject.Find("traffic_lights_euRight").transform.FindChild("Mesh 1").renderer.materials[4].color = Color.white;
		GameObject.Find("traffic_lights_euRight").transform.FindChild("Mesh 1").renderer.materials[2].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		yield return new WaitForSeconds(0.75f);
		
		lightRightFSM.Fsm.Event("backFromGreenToListener");
	}
	
	private IEnumerator SwitchLightToR(bool state){

		GameObject.Find("BoxRight").transform.FindChild("Mesh").renderer.materials[2].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		GameObject.Find("BoxRight").transform.FindChild("Mesh").renderer.materials[0].color = Color.white;

		GameObject.Find("traffic_lights_euRight").transform.FindChild("Mesh 1").renderer.materials[2].color = Color.white;
		GameObject.Find("traffic_lights_euRight").transform.FindChild("Mesh 1").renderer.materials[4].color = new Color(0.09803922f, 0.09803922f, 0.09803922f, 1f);
		// Both coroutines wait the same 0.75 seconds before calling the FSM, and they differ only
		// in the event name.
		yield return new WaitForSeconds(0.75f);
		
		lightRightFSM.Fsm.Event("backFromRedToListener");
	}
}
