/*
 * The in-game interface on the main camera: it owns the music source that the menu plays and the
 * running round's score, which resetScore starts afresh.
 */
using UnityEngine;
using System;

[Serializable]
public class EngineGUI : MonoBehaviour {
	
	public AudioSource audioSource;
	
	public ScoreAchieved score = new ScoreAchieved();
	
	virtual public void initSound(bool muted) {
		audioSource.mute = muted;
	}
	
	virtual public void resetScore() {
		score = new ScoreAchieved();
	}
}
