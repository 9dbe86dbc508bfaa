/*
 * Keeps a ten-entry high-score table in PlayerPrefs, with rank i stored under "HighScore"+i and
 * "HighScoreName"+i and rank 0 the highest. GetHighScore reads ranks upward and stops at the first
 * missing one; SaveHighScore inserts into that list and writes the first ten back.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scores {
	public int score;
	public string name;
}

public class HighScoreManager {
	
	public static HighScoreManager _instance = new HighScoreManager();
	
	// the ten best, best first
	public List<Scores> GetHighScore() {
		List<Scores> highscoreList = new List<Scores>();
		for(int i=0; i<10 && PlayerPrefs.HasKey("HighScore" + i); i++)
		{
			Scores scr = new Scores();
			scr.score = PlayerPrefs.GetInt("HighScore" + i);
			scr.name = PlayerPrefs.GetString("HighScoreName" + i);
			highscoreList.Add(scr);
		}
		return highscoreList;
	}
	
	public void SaveHighScore(string name, int score) {
		List<Scores> highscoreList = GetHighScore();
		int index = 0;
		// Ties go below older entries: with 90, 70, 70 a new 70 lands at index 3. An entry that
		// falls past ten is never written.
		while(index < highscoreList.Count && highscoreList[index].score >= score)
			index++;
		
		Scores newScore = new Scores();
		newScore.score = score;
		newScore.name = name;
		highscoreList.Insert(index, newScore);
		
		for(int i=0; i<10 && i<highscoreList.Count; i++)
		{
			PlayerPrefs.SetInt("HighScore" + i, highscoreList[i].score);
			PlayerPrefs.SetString("HighScoreName" + i, highscoreList[i].name);
		}
	}
}
