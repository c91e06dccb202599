/*
 * The picker on the main camera: the current level's pieces that have not been placed yet.
 */
using UnityEngine;
using System;

[Serializable]
public class PickerArea : MonoBehaviour {
	
	virtual public PieceInformation[] getPiecesInPicker() {
		LevelContent level = (GameObject.Find("CalcomaniaController").GetComponent(typeof(CalcomaniaController)) as CalcomaniaController).getLevelContent();
		return Array.FindAll(level.getPieces(), p => Array.IndexOf(level.getCurrentPlayedPieces(), p) < 0);
	}
}
