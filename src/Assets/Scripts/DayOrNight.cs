/*
 * At startup, switches to night lighting when the local hour is 19 or later or 7 or earlier; for
 * example, 07:59 gives night and 08:00 gives day.
 */
using UnityEngine;
using System;

public class DayOrNight : MonoBehaviour {
	
	int h;
	
	void Awake () {
		h = DateTime.Now.Hour;
		if(h >= 19 || h <= 7)
		{
			GameObject.Find("Directional day").light.enabled = false;
			GameObject.Find("Directional day").SetActive(false);
			GameObject.Find("Directional night").light.enabled = true;
		}
	}
}
