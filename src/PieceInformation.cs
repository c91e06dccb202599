/*
 * Serializable state of one puzzle piece: its images, its rotation values and its index, plus a
 * dragged-back flag and a fault-signal flag that callers toggle.
 */
using UnityEngine;
using System;

[Serializable]
public class PieceInformation {
	
	public Texture2D texture;
	
	public Texture2D thumbnailContent;
	
	public float initialRotation;
	
	public float correctRotation = 360;
	
	public float currentRotation;
	
	public float newRotation;
	
	public float startRotation = -1;
	
	public int index;
	
	private bool isDragBack = false;
	
	private bool signalFault = false;
	
	virtual public void setDraggedBack(bool b) {
		isDragBack = b;
	}
	
	virtual public bool isDraggedBack() {
		return isDragBack;
	}
	
	virtual public int getIndex() {
		return index;
	}
	/// <summary>
	/// LevelContent.reset sets this to the piece's position in its level's pieces array.
	/// </summary>
	virtual public void setIndex(int ind) {
		index = ind;
	}
	
	
	virtual public void toggleSignalFault(bool b) {
		signalFault = b;
	}
	
	virtual public bool isFaultSignaled() {
		return signalFault;
	}
}
