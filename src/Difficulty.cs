/*
 * A level's difficulty step. EASY is always open; each harder step opens once every level of the
 * step below it has a score (PlayerData.hasAccessToDifficulty ranks them by value).
 */
public enum Difficulty {
	EASY,
	MEDIUM,
	HARD
}
