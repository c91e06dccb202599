/*
 * Holds a level's score breakdown: maximum and achieved points for rotations, manipulations, time
 * and hints, plus the level total and values derived from it. The full constructor derives the
 * base score as the total minus the four category scores. It also derives the achievements, out of
 * three, from the share of the maximum level score that was reached. The parameterless constructor
 * gives an empty score with achievements left at 0.
 */
using UnityEngine;
using System;

[Serializable]
public class ScoreAchieved {
	/* la rotation maximale accorde le nombre de joker donné */
	public int maxRotPoints;
	/* idem manip */
	public int maxManipPoints;
	/* idem time */
	public int maxTimePoints;
	/* ce score + 1 joker */
	public int maxJokerPoints;
	public int maxLevelScore;
	/* score dans les rotations */
	public int achievedRotPoints;
	/* score dans les manips */
	public int achievedManipPoints;
	/* score dans le temps */
	public int achievedTimePoints;
	/* score gagnés avec les jokers */
	public int achievedJokerPoints;
	/* score total gagné au niveau */
	public int achievedLevelScore;
	/* score de base */
	public int baseScore;
	/* nombre d'objectifs dans le niveau*/
	private int nbAchievementsMax = 3;
	
	/* nombre d'objectifs atteints dans le niveau*/
	public int achievements;
	
	public ScoreAchieved(int maxRotPoints,
	 			int maxManipPoints,
	 			int maxTimePoints,
	 			int maxJokerPoints,
	 			int maxLevelScore,
	 			int achievedRotPoints,
	 			int achievedManipPoints,
	 			int achievedTimePoints,
	 			int achievedJokerPoints,
	 			int achievedLevelScore) {
	 	this.maxRotPoints = maxRotPoints;
	 	this.maxManipPoints = maxManipPoints;
	 	this.maxTimePoints = maxTimePoints;
	 	this.maxJokerPoints = maxJokerPoints;
	 	this.maxLevelScore = maxLevelScore;
	 	
	 	this.achievedRotPoints = achievedRotPoints;
	 	this.achievedManipPoints = achievedManipPoints;
	 	this.achievedTimePoints = achievedTimePoints;
	 	this.achievedJokerPoints = achievedJokerPoints;
	 	this.achievedLevelScore = achievedLevelScore;
	 	
	 	// For example, a total of 900 with 100, 150, 200 and 50 category points leaves a base
	 	// score of 400.
	 	this.baseScore = achievedLevelScore - achievedRotPoints - achievedManipPoints - achievedTimePoints - achievedJokerPoints;
	 	
	 	// The division is done on ints before the result becomes a float, so maxLevelScore must be
	 	// nonzero. A score of 750 out of 1000 gives 75, and then 75*3/100 is 225/100, truncated to
	 	// 2 achievements; a full score gives 3.
	 	float score_percent = achievedLevelScore*100/maxLevelScore;
	 	var score_percent_normal = Mathf.RoundToInt(score_percent);
	 	this.achievements = Mathf.RoundToInt(score_percent_normal*nbAchievementsMax/100);
	}
	
	public ScoreAchieved() {
		maxRotPoints = 0;
		maxManipPoints = 0;
		maxTimePoints = 0;
		maxJokerPoints = 0;
		maxLevelScore = 0;
		achievedRotPoints = 0;
		achievedManipPoints = 0;
		achievedTimePoints = 0;
		achievedJokerPoints = 0;
		achievedLevelScore = 0;
		baseScore = 0;
	}
	
	virtual public int getAchievementsMax() {
		return nbAchievementsMax;
	}
}
