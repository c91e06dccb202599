/*
 * Shows the splash texture over the screen for splashDuration seconds from Start, then sets
 * splashDisplayed, which MainMenu.LateUpdate waits for, and shows the main menu.
 */
using UnityEngine;
using System;

[Serializable]
public class SplashScreenManager : MonoBehaviour {
	
	public Texture2D splashTexture;
	
	public float splashDuration = 2;
	
	public bool splashDisplayed = false;
	
	private float splashStart;
	
	public void Start() {
		splashStart = Time.time;
	}
	
	public void Update() {
		if(!splashDisplayed && Time.time - splashStart >= splashDuration) {
			splashDisplayed = true;
			(GameObject.Find("Main Camera").GetComponent(typeof(MainMenu)) as MainMenu).displayMainMenu(true, false);
		}
	}
	
	public void OnGUI() {
		if(!splashDisplayed) {
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), splashTexture);
		}
	}
}
