/*
 * At start, switches on the first two children's lights at intensity 2.5. It does this when no
 * object named "Directional day" exists, or when that object's Light is disabled.
 */
using UnityEngine;

public class TurnLightsOn : MonoBehaviour {

		// Use this for initialization
		void Start () {

				if (GameObject.Find ("Directional day") != null) {
						// This needs that object to carry a Light component, and this object to
						// have at least two children that each have a light.
						if (!(GameObject.Find ("Directional day").GetComponent (typeof(Light)) as Light).enabled) {
							
								transform.GetChild (0).gameObject.SetActive (true);
								transform.GetChild (0).light.enabled = true;
								// Intensity is set so the lights come on at 2.5 whatever value
								// they had in the scene.
								transform.GetChild (0).light.intensity = 2.5f;

								transform.GetChild (1).gameObject.SetActive (true);
								transform.GetChild (1).light.intensity = 2.5f;
								transform.GetChild (1).light.enabled = true;
						}
			
				} else if (GameObject.Find ("Directional day") == null) {
			
						transform.GetChild (0).gameObject.SetActive (true);
						transform.GetChild (0).light.intensity = 2.5f; 
			
						transform.GetChild (1).gameObject.SetActive (true);
						transform.GetChild (1).light.intensity = 2.5f;
			
						transform.GetChild (0).light.enabled = true;
						transform.GetChild (1).light.enabled = true;
				}
		}
}
