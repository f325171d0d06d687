/*
 * Inspector-serializable record pairing a minigame with display text and a time range.
 */
using UnityEngine;

[System.Serializable]
public class PerformanceResultsMinigames {
	public PerformanceMinigames _performanceMinigames;
	public string _textToShow;
	public float _minTime;
	public float _maxTime;
}
