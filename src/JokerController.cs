/*
 * Works out the bonus hints for a finished level: one for each of the four scoring categories
 * whose achieved points equal their maximum, capped by the level's limit.
 */
using UnityEngine;
using System;

[Serializable]
public class JokerController : MonoBehaviour {

	public void Update () {
	
	}
	
	static public int generateNewBonuses(ScoreAchieved newLevelScore, int maxJokersNumber) {
		int jokersBonus = 0;
		if(newLevelScore.achievedJokerPoints==newLevelScore.maxJokerPoints) {
			jokersBonus++;
		}
		if(newLevelScore.achievedManipPoints==newLevelScore.maxManipPoints) {
			jokersBonus++;
		}
		if(newLevelScore.achievedRotPoints==newLevelScore.maxRotPoints) {
			jokersBonus++;
		}
		if(newLevelScore.achievedTimePoints==newLevelScore.maxTimePoints) {
			jokersBonus++;
		}

		// For example, full joker, manipulation and time points give 3, which is cut to 1 on a
		// level whose limit is 1.
		if(jokersBonus>maxJokersNumber) {
			jokersBonus = maxJokersNumber;
		}
		return jokersBonus;

	}
}
