/*
 * The hint that PlayerData.takeJoker hands out, or Null when the player has none left.
 */
public enum Joker {
	Null,
	RevealArea,
	SignalPiece,
	ResolvePiece,
	RemovePiece
}
