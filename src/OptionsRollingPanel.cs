/*
 * The in-game options panel on the main camera, shown or hidden by displayPanel.
 */
using UnityEngine;
using System;

[Serializable]
public class OptionsRollingPanel : MonoBehaviour {
	
	private bool displayed = false;
	
	virtual public void displayPanel(bool b) {
		displayed = b;
	}
}
