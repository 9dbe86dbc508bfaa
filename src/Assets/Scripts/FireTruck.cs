/*
 * Flashes a truck's four lights in crossing pairs, red-left with blue-right and then red-right
 * with blue-left, in an endless loop started in Awake. The spawner clears activeB after
 * reactivating the truck, and Update then restarts the loop, because deactivation stops
 * coroutines.
 */
using UnityEngine;
using System.Collections;

public class FireTruck : MonoBehaviour {
	
	Light RedL;
	Light RedR;
	Light BlueL;
	Light BlueR;
	
	public bool activeB;
	
	void Start () {
	
	}
	
	void Awake()
	{
		Debug.Log("AWAKE");
		StopCoroutine("FlashLights");
		RedL = (transform.FindChild("FireRedL").GetComponent(typeof(Light)) as Light);
		RedR = (transform.FindChild("FireRedR").GetComponent(typeof(Light)) as Light);
		BlueL = (transform.FindChild("FireBlueL").GetComponent(typeof(Light)) as Light);
		BlueR = (transform.FindChild("FireBlueR").GetComponent(typeof(Light)) as Light);
		
		StartCoroutine("FlashLights");
	}
	
	IEnumerator FlashLights() {
		while(true)
		{
			// Random.Range(0,4) yields 0–3. Values 0–2 (a 3 in 4 chance) run 5 slow swaps at 0.5 s
			// each, 5 s in all; a 3 runs 10 fast swaps at 0.2 s each, 4 s in all.
			int rand = Random.Range(0,4);
			if(rand != 3)
			{
				for(int i = 0; i<5; i++)
				{
					RedR.light.enabled = false;
					BlueL.light.enabled = false;
					RedL.light.enabled = true;
					BlueR.light.enabled = true;
					yield return new WaitForSeconds(0.5f);
				
					RedL.light.enabled = false;
					BlueR.light.enabled = false;
					RedR.light.enabled=true;
					BlueL.light.enabled = true;
					
					yield return new WaitForSeconds(0.5f);
				}
			}
			else
			{
				for(int i = 0; i<10; i++)
				{
					RedR.light.enabled = false;
					BlueL.light.enabled = false;
					RedL.light.enabled = true;
					BlueR.light.enabled = true;
					yield return new WaitForSeconds(0.2f);
				
					RedL.light.enabled = false;
					BlueR.light.enabled = false;
					RedR.light.enabled=true;
					BlueL.light.enabled = true;
					
					yield return new WaitForSeconds(0.2f);
				}
			}
		}
	}
	
	void Update () 
	{
		if(!activeB && gameObject.activeSelf)
		{
			activeB = true;
			StopCoroutine("FlashLights");
			StartCoroutine("FlashLights");
		}
	}
}
