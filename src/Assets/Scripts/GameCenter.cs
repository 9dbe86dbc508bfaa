/*
 * Authenticates with the platform social service at start and reports scores to the "score"
 * leaderboard outside the editor. It switches between the main buttons and a high-score panel
 * whose text slots are filled from HighScoreManager. SetNewHS saves the sum of two counters from
 * the menu camera's state machine as a new high score.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCenter : MonoBehaviour 
{
	public GameObject MainButtons;
	public GameObject HSBack;
	public TextMesh[] HST;
	List<Scores> highscoreList = new List<Scores>();
	
	// Use this for initialization
	void Start () {
		Social.localUser.Authenticate( ( bool success ) => {
            if( success ) Debug.Log ("Authentication successful");
            else Debug.Log ("Authentication failed");
        });
	}
	
	// report score to leaderboard
	void ReportScore(int score)
	{
		if(!Application.isEditor)
       		Social.ReportScore( score, "score", (bool success) => {
            	Debug.Log(success ? "Reported score successfully" : "Failed to report score");
        		} );
	}
	// show leaderboards
	static System.Action<bool> cs = (bool success) => {};
	void ShowLeaderBoard()
	{
		Social.ShowLeaderboardUI();
		
		highscoreList = HighScoreManager._instance.GetHighScore();
		
		int tempIndex = 0;
		// Up to ten slots are cleared first, so entries from a longer earlier list don't linger;
		// HST needs at least as many slots as the list has scores.
		for(int i=0; i<10 && i<HST.Length; i++)
		{
			HST[i].text = string.Empty;
		}
		
		foreach(Scores scr in highscoreList)
		{			
			HST[tempIndex].text = scr.score.ToString();
			tempIndex++;
		}
		
		MainButtons.SetActive(false);
		HSBack.SetActive(true);
	}
	
	static System.Action<bool> ct = (bool success) => {};
	void HideLeaderBoard()
	{
		MainButtons.SetActive(true);
		HSBack.SetActive(false);
	}
	
	void SetNewHS()
	{
		int num = 0;
		
		PlayMakerFSM g = GameObject.Find("MenuCamera").gameObject.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
		// The score is cars plus trams; for example, 12 cars and 3 trams saves 15.
		num = g.FsmVariables.GetFsmInt("AmountCars").Value + g.FsmVariables.GetFsmInt("AmountTrams").Value;
		
		Debug.Log("score to add " + num);
		
		HighScoreManager._instance.SaveHighScore(string.Empty,num);
	}
}
