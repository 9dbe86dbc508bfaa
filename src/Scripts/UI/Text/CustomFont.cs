/*
 * Shows a digit by giving the renderer that digit's material.
 */
using UnityEngine;

public class CustomFont : MonoBehaviour {
	
	public Material[] FontMaterials = new Material[10];
	
	public void SetFontMaterial(int digit) {
		renderer.material = FontMaterials[digit];
	}
}
