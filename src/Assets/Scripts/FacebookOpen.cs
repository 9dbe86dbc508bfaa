/*
 * Grants a one-time 500-point bonus, hides the "LikeUs" object and refreshes the score display,
 * then opens a Facebook page on every call.
 */
using UnityEngine;

public class FacebookOpen : MonoBehaviour {

	
	void OpenFacebook()
	{
		// A missing key reads as 0, so the first call on a device grants the bonus, and storing 1
		// blocks any repeat.
		if(PlayerPrefs.GetInt("500FBPoints") == 0)
		{
			Debug.Log("add 500");
			int tempPoints = PlayerPrefs.GetInt("GatheredPoints");
			PlayerPrefs.SetInt("GatheredPoints",tempPoints+500);
			PlayerPrefs.SetInt("500FBPoints",1);
			
			if(GameObject.Find("LikeUs") != null)
			{
				GameObject.Find("LikeUs").transform.position = new Vector3(1000f,1000f,1000f);
				GameObject.Find("LikeUs").SetActive(false);
			}

            AudioListenerControll.instance.SetScoreFont(PlayerPrefs.GetInt("GatheredPoints"));
		}
		
		Application.OpenURL("http://www.facebook.com/TrafficVille");
	}
}
