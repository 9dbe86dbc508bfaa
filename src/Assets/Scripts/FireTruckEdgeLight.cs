/*
 * Alternates a red and a blue warning light every 0.5 s while started, and switches both off when
 * stopped.
 */
using UnityEngine;
using System.Collections;

public class FireTruckEdgeLight : MonoBehaviour {
	
	Light RedL;
	Light BlueL;
	
	void Start () {
		RedL = (transform.FindChild("FireRedL").GetComponent(typeof(Light)) as Light);
		BlueL = (transform.FindChild("FireBlueL").GetComponent(typeof(Light)) as Light);
	}
	
	public void StopFlashing()
	{
		// Stopping by name halts every running FlashLights on this component, including duplicates
		// from repeated StartFlashing calls.
		StopCoroutine("FlashLights");
		BlueL.light.enabled = false;
		RedL.light.enabled = false;
	}
	
	public void StartFlashing()
	{
		StartCoroutine("FlashLights");
	}
	
	IEnumerator FlashLights() {
		while(true)
		{
			BlueL.light.enabled = false;
			RedL.light.enabled = true;
			yield return new WaitForSeconds(0.5f);
		
			RedL.light.enabled = false;
			BlueL.light.enabled = true;
			
			yield return new WaitForSeconds(0.5f);
		}
	}
}
