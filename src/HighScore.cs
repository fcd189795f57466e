/*
 * Keeps a ranked table of player/score pairs in PlayerPrefs, one slot per position under keys such
 * as "highscoreName0" and "highscoreValue0". Start loads every slot, then sorts the list highest
 * first and writes it back, so the last element is the lowest score.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class HighscoreEntry : IComparable {

	public int score;
	public string player = "Empty";

	public HighscoreEntry() {
	}

	public HighscoreEntry(string p, int s) {
		player = p;
		score = s;
	}

	public int CompareTo(System.Object o) {
		// Assumes o is a HighscoreEntry; this comparison sorts ascending, which Save then
		// reverses.
		return (score.CompareTo(((HighscoreEntry) o).score));
	}

	public override string ToString() {
		return (player + ": " + score);
	}
}

public class HighScore : MonoBehaviour {
	public int numHighscores = 5;
	
	private string highscoreName = "highscoreName";	
	private string highscoreValue = "highscoreValue";

	private List<HighscoreEntry> entries = new List<HighscoreEntry>();

	void Start () {
		Init();	
		Save();
		Output();
	}
	
	//Debug function to see if everything worked.
	void Output() {
		for(int i = 0; i < numHighscores; i++) {
		    Debug.Log(entries[i].ToString());			
		}
	}

	/// <summary>
	/// Needs Init to have filled the list; a tie with the lowest score does not qualify.
	/// </summary>
	public bool isTopScore(int score) {
		return score > entries[entries.Count - 1].score;
	}

	/// <summary>
	/// Replaces the lowest entry and then re-sorts: with 50,40,30,20,10 stored, adding 25 gives
	/// 50,40,30,25,20.
	/// </summary>
	public void AddScore(string player, int score) {
		if (isTopScore(score)) {
			entries[entries.Count - 1] = new HighscoreEntry(player, score);
			Save();
		}
	}

	public void Clear() {
		for (int i = 0;i < numHighscores;i++) {
			SaveEntry(i, new HighscoreEntry());
		}
	}

	public void Save() {
		entries.Sort();
		entries.Reverse();
		for (int i = 0;i < numHighscores;i++) {
			SaveEntry(i, entries[i]);
		}
		PlayerPrefs.Save();
	}

	// Populate the entries.
	void Init() {
		for (int i = 0; i < numHighscores; i++) {
			entries.Add(LoadEntry(i));
		}
	}

	// Load one player/score combination (based on its position)
	HighscoreEntry LoadEntry(int position) {
		HighscoreEntry entry = new HighscoreEntry();
		
		// Only the name key is checked; a missing slot gives "Empty" with score 0.
		if (PlayerPrefs.HasKey(highscoreName + position)) { 
			entry.player = PlayerPrefs.GetString(highscoreName + position);
			entry.score = PlayerPrefs.GetInt(highscoreValue + position);
		}
		
		return entry;
	}

	void SaveEntry(int position, HighscoreEntry entry)  {
		PlayerPrefs.SetString(highscoreName + position , entry.player);
		PlayerPrefs.SetInt(highscoreValue + position, entry.score);
	}
}
