/*
 * Shows a numeric score twice: as the TextMesh text, and as up to four digit objects, each drawn
 * by a CustomFont. The GameObject's name picks the set. An object named CarsText uses the Cars
 * digits, and any other name uses the Trams digits. Awake finds the four digit objects and hides
 * all but the first. RefreshText stores the text, parses it as an int, and passes the value to the
 * matching Set…Font method. That method turns the value back into a string and gives each
 * character to one digit, left to right.
 */
using System;
using UnityEngine;

public class TextMeshRefresh : MonoBehaviour {
	
	/// <summary>
	/// Only the array that matches the object's name is filled in Awake. The other keeps null
	/// entries, so RefreshText must use the same name test to choose a setter.
	/// </summary>
	private CustomFont[] CarsDigits = new CustomFont[4];
	private CustomFont[] TramsDigits = new CustomFont[4];
	
	void Awake() {
		// The name test picks one array to fill and leaves the other empty. It hides digits 1 to 3
		// so that a one-digit score shows from the start.
		if(gameObject.name == "CarsText"){
			CarsDigits[0] = GameObject.Find("CarsDigit0").GetComponent(typeof(CustomFont)) as CustomFont;
			CarsDigits[1] = GameObject.Find("CarsDigit1").GetComponent(typeof(CustomFont)) as CustomFont;
			CarsDigits[2] = GameObject.Find("CarsDigit2").GetComponent(typeof(CustomFont)) as CustomFont;
			CarsDigits[3] = GameObject.Find("CarsDigit3").GetComponent(typeof(CustomFont)) as CustomFont;
			CarsDigits[1].gameObject.renderer.enabled = false;
			CarsDigits[2].gameObject.renderer.enabled = false;
			CarsDigits[3].gameObject.renderer.enabled = false;
		}else{
			TramsDigits[0] = GameObject.Find("TramsDigit0").GetComponent(typeof(CustomFont)) as CustomFont;
			TramsDigits[1] = GameObject.Find("TramsDigit1").GetComponent(typeof(CustomFont)) as CustomFont;
			TramsDigits[2] = GameObject.Find("TramsDigit2").GetComponent(typeof(CustomFont)) as CustomFont;
			TramsDigits[3] = GameObject.Find("TramsDigit3").GetComponent(typeof(CustomFont)) as CustomFont;
			TramsDigits[1].gameObject.renderer.enabled = false;
			TramsDigits[2].gameObject.renderer.enabled = false;
			TramsDigits[3].gameObject.renderer.enabled = false;
		}
	}
	
    /// <summary>
    /// Convert.ToInt32 throws on text that is not a whole number, and it returns 0 for a null
    /// string. The TextMesh is updated before the parse, so it still shows the raw text if parsing
    /// throws.
    /// </summary>
    void RefreshText(string txt) {
		(GetComponent(typeof(TextMesh)) as TextMesh).text = txt;
		if(gameObject.name == "CarsText"){
			SetCarsFont(Convert.ToInt32(txt));
		}else{
			SetTramsFont(Convert.ToInt32(txt));
		}
    }
	
	/// <summary>
	/// Digit i shows the i-th character from the left. For 307 the string is "307", so digit 0
	/// shows 3, digit 1 shows 0 and digit 2 shows 7.
	/// </summary>
	void SetTramsFont(int points){
		string pionts = points.ToString();
		if(pionts.Length == 1){
			TramsDigits[1].gameObject.renderer.enabled = false;
			TramsDigits[2].gameObject.renderer.enabled = false;
			TramsDigits[3].gameObject.renderer.enabled = false;
			TramsDigits[0].SetFontMaterial(Convert.ToInt32(pionts));
		}else if(pionts.Length == 2){
			TramsDigits[1].SetFontMaterial(Convert.ToInt32(pionts.Substring(1,1)));
			TramsDigits[1].gameObject.renderer.enabled = true;
			TramsDigits[0].SetFontMaterial(Convert.ToInt32(pionts.Substring(0,1)));
		}else if(pionts.Length == 3){
			TramsDigits[1].gameObject.renderer.enabled = true;
			TramsDigits[2].gameObject.renderer.enabled = true;
			TramsDigits[2].SetFontMaterial(Convert.ToInt32(pionts.Substring(2,1)));
			TramsDigits[1].SetFontMaterial(Convert.ToInt32(pionts.Substring(1,1)));
			TramsDigits[0].SetFontMaterial(Convert.ToInt32(pionts.Substring(0,1)));
		}else if(pionts.Length == 4){
			TramsDigits[1].gameObject.renderer.enabled = true;
			TramsDigits[2].gameObject.renderer.enabled = true;
			TramsDigits[3].gameObject.renderer.enabled = true;
			TramsDigits[3].SetFontMaterial(Convert.ToInt32(pionts.Substring(3,1)));
			TramsDigits[2].SetFontMaterial(Convert.ToInt32(pionts.Substring(2,1)));
			TramsDigits[1].SetFontMaterial(Convert.ToInt32(pionts.Substring(1,1)));
			TramsDigits[0].SetFontMaterial(Convert.ToInt32(pionts.Substring(0,1)));
		}else{
			pionts = "9999";
			TramsDigits[1].gameObject.renderer.enabled = true;
			TramsDigits[2].gameObject.renderer.enabled = true;
			TramsDigits[3].gameObject.renderer.enabled = true;
			TramsDigits[3].SetFontMaterial(Convert.ToInt32(pionts.Substring(3,1)));
			TramsDigits[2].SetFontMaterial(Convert.ToInt32(pionts.Substring(2,1)));
			TramsDigits[1].SetFontMaterial(Convert.ToInt32(pionts.Substring(1,1)));
			TramsDigits[0].SetFontMaterial(Convert.ToInt32(pionts.Substring(0,1)));
		}
	}
	
	/// <summary>
	/// Works the same as SetTramsFont, but on the Cars digits.
	/// </summary>
	void SetCarsFont(int points){
		string pionts = points.ToString();
		if(pionts.Length == 1){
			CarsDigits[1].gameObject.renderer.enabled = false;
			CarsDigits[2].gameObject.renderer.enabled = false;
			CarsDigits[3].gameObject.renderer.enabled = false;
			CarsDigits[0].SetFontMaterial(Convert.ToInt32(pionts));
		}else if(pionts.Length == 2){
			CarsDigits[1].SetFontMaterial(Convert.ToInt32(pionts.Substring(1,1)));
			CarsDigits[1].gameObject.renderer.enabled = true;
			CarsDigits[0].SetFontMaterial(Convert.ToInt32(pionts.Substring(0,1)));
		}else if(pionts.Length == 3){
			CarsDigits[1].gameObject.renderer.enabled = true;
			CarsDigits[2].gameObject.renderer.enabled = true;
			CarsDigits[2].SetFontMaterial(Convert.ToInt32(pionts.Substring(2,1)));
			CarsDigits[1].SetFontMaterial(Convert.ToInt32(pionts.Substring(1,1)));
			CarsDigits[0].SetFontMaterial(Convert.ToInt32(pionts.Substring(0,1)));
		}else if(pionts.Length == 4){
			CarsDigits[1].gameObject.renderer.enabled = true;
			CarsDigits[2].gameObject.renderer.enabled = true;
			CarsDigits[3].gameObject.renderer.enabled = true;
			CarsDigits[3].SetFontMaterial(Convert.ToInt32(pionts.Substring(3,1)));
			CarsDigits[2].SetFontMaterial(Convert.ToInt32(pionts.Substring(2,1)));
			CarsDigits[1].SetFontMaterial(Convert.ToInt32(pionts.Substring(1,1)));
			CarsDigits[0].SetFontMaterial(Convert.ToInt32(pionts.Substring(0,1)));
		}else{
			pionts = "9999";
			CarsDigits[1].gameObject.renderer.enabled = true;
			CarsDigits[2].gameObject.renderer.enabled = true;
			CarsDigits[3].gameObject.renderer.enabled = true;
			CarsDigits[3].SetFontMaterial(Convert.ToInt32(pionts.Substring(3,1)));
			CarsDigits[2].SetFontMaterial(Convert.ToInt32(pionts.Substring(2,1)));
			CarsDigits[1].SetFontMaterial(Convert.ToInt32(pionts.Substring(1,1)));
			CarsDigits[0].SetFontMaterial(Convert.ToInt32(pionts.Substring(0,1)));
		}
	}
}
