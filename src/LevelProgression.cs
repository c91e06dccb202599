/*
 * One level's best stored score; a new instance starts with a zeroed ScoreAchieved, so an unplayed
 * level reads as score 0.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelProgression {
	
	public ScoreAchieved score;
	
	public LevelProgression() {
		score = new ScoreAchieved();
	}
	
	virtual public void setScore(ScoreAchieved score) {
		this.score = score;
	}
	
}
