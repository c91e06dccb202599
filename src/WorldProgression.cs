/*
 * One world's stored progress: a LevelProgression for each of its levels, the world score (the sum
 * of its levels' scores) and whether the world is open.
 */
using UnityEngine;
using System;

[Serializable]
public class WorldProgression {
	
	public LevelProgression[] levelScores;
	
	public int worldScore;
	
	public bool access;
	
	public WorldProgression(int levelCount) {
		levelScores = new LevelProgression[levelCount];
		for(int i=0; i<levelCount; i++) {
			levelScores[i] = new LevelProgression();
		}
	}
	
	virtual public void setAccess(bool b) {
		access = b;
	}
	
	virtual public void updateScores() {
		worldScore = 0;
		foreach(LevelProgression level in levelScores) {
			worldScore += level.score.achievedLevelScore;
		}
	}
}
