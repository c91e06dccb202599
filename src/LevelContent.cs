/*
 * Holds one level's authored pieces and tracks the state of a round: the pieces placed so far, the
 * piece currently selected or dragged, the last piece removed and whether the level is cleared.
 * Placing a piece appends it to the played list and records its index in lastPlayedPiece. Removing
 * drops the selected piece and keeps it in pieceRemoved until resetRemovedPieces clears it. reset
 * must run before play because it creates the empty played list that the add and remove methods
 * read. It also restores each piece's rotation and index, and resets the score through the main
 * camera's EngineGUI.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelContent : MonoBehaviour {
	
	public LevelInformation information;
	
	public PieceInformation[] pieces;
	
	public float timeFactor;
	
	private PieceInformation[] currentPlayedPieces;
	
	private PieceInformation selectedPiece;
	
	/// <summary>
	/// -1 means no piece is being dragged, and reset restores this value.
	/// </summary>
	private int currentIndexDragged = -1;
	
	private PieceInformation pieceRemoved;
	
	private bool levelCleared;
	
	public bool reseted;
	
	public int lastPlayedPiece = -1;
	
	public Texture2D icon;
	
	public Texture2D hoverIcon;
	
	public Difficulty difficulty = Difficulty.EASY;
	
	virtual public PieceInformation[] getPieces() {
		return pieces;
	}
	virtual public Texture2D[] getThumbnailsContent() {
		Texture2D[] container = new Texture2D[pieces.Length];
		for(int i=0; i<container.Length; i++) {
			container[i] = pieces[i].thumbnailContent;
		}
		return container;
	}
	virtual public PieceInformation getPieceInformation(int index) {
		if(pieces.Length>index && pieces[index]!=null) {
			return pieces[index];
		}
		return null;
	}
	virtual public PieceInformation[] getCurrentPlayedPieces() {
		return currentPlayedPieces;
	}
	virtual public void setCurrentPlayedPieces(PieceInformation[] tab) {
		currentPlayedPieces = tab;
	}
	virtual public void addCurrentPlayedPiece(PieceInformation piece) {
		// Each placement copies the whole list into an array one element longer and puts the new
		// piece last.
		PieceInformation[] tmp = new PieceInformation[currentPlayedPieces.Length+1];
		for(int i=0; i<currentPlayedPieces.Length; i++) {
			tmp[i] = currentPlayedPieces[i];
		}
		tmp[tmp.Length-1]=piece;
		lastPlayedPiece = piece.index;
		currentPlayedPieces = tmp;
	}
	/// <summary>
	/// Returns 1 when the new selection is a different reference from the previous one, and 0 when
	/// it is the same reference, including null followed by null.
	/// </summary>
	virtual public int setSelectedPiece(PieceInformation piece, int index) {
		var didChange = 0;
		if(piece == selectedPiece) {
			didChange = 0;
		}else{
			didChange = 1;
		}
		selectedPiece = piece;
		currentIndexDragged = index;
		return didChange;
	}
	virtual public PieceInformation getSelectedPiece() {
		return selectedPiece;
	}
	virtual public void removeSelectedPiece() {
		if(selectedPiece!=null) {
			if(currentPlayedPieces.Length>0) {
				// The new array is exactly one element shorter, so the selected piece must occur
				// exactly once in the played list.
				PieceInformation[] tmp = new PieceInformation[currentPlayedPieces.Length-1];
				int kept = 0;
				for(int i=0; i<currentPlayedPieces.Length; i++) {
					if(currentPlayedPieces[i]!=selectedPiece) {
						tmp[kept]=currentPlayedPieces[i];
						kept++;
					}
				}
				currentPlayedPieces = tmp;
			}else{
				currentPlayedPieces = new PieceInformation[0];
			}
			pieceRemoved = selectedPiece;
			selectedPiece = null;
		}
	}
	virtual public int getCurrentIndexDragged() {
		return currentIndexDragged;
	}
	virtual public PieceInformation getRemovedPiece() {
		return pieceRemoved;
	}
	virtual public void resetRemovedPieces() {
		pieceRemoved = null;
	}
	virtual public void setLevelCleared() {
		levelCleared = true;
	}
	virtual public bool isLevelCleared() {
		return levelCleared;
	}
	virtual public void reset() {
		levelCleared = false;
		currentPlayedPieces = new PieceInformation[0];
		selectedPiece = null;
		pieceRemoved = null;
		currentIndexDragged = -1;
		// reset pieces
		for(int n=0; n<pieces.Length; n++) {
			// Rotations go back to their authored starting values, and each index becomes the
			// piece's position in the pieces array.
			pieces[n].newRotation = pieces[n].initialRotation;
			pieces[n].setIndex(n);
		}
		reseted = true;
		(GameObject.Find("Main Camera").GetComponent(typeof(EngineGUI)) as EngineGUI).resetScore();
	}
	
	/// <summary>
	/// Caps the bonus hints a win can grant at level index plus one, so index 0 allows 1 hint and
	/// index 3 allows 4.
	/// </summary>
	virtual public int getMaxJokersNumber() {
		return information.index+1;
	}
	
}
