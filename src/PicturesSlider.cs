/*
 * Shows one picture at a time over the screen, with previous and next buttons: in gallery mode
 * the final picture and title of each level with a saved score, otherwise the menu's help picture
 * and text. Its back button hides it and goes back to where it was opened from: the game, when
 * EngineGUI was disabled to show the help, or else the main menu. The help that Play opened before
 * the tutorial was done marks the tutorial done and goes straight on to the level picker.
 */
using UnityEngine;
using System;

[Serializable]
public class PicturesSlider : MonoBehaviour {
	
	private bool displayed = false;
	
	private bool gallery = false;
	
	private int current = 0;
	
	virtual public void display(bool show, bool gallery) {
		displayed = show;
		this.gallery = gallery;
		current = 0;
	}
	
	public void OnGUI() {
		if(!displayed) {
			return;
		}
		MainMenu mainMenu = GetComponent(typeof(MainMenu)) as MainMenu;
		int count = 1;
		if(gallery) {
			UnityScript.Lang.Array levels = PlayerData.GetInstance().getAchievedLevels();
			count = levels.length;
			if(count > 0) {
				LevelInformation information = (levels[current] as LevelContent).information;
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), information.finalTexture);
				GUI.Box(new Rect(Screen.width*0.25f,Screen.height*0.85f,Screen.width*0.5f,Screen.height*0.1f), information.title);
			}
		}else{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), mainMenu.helpTexture);
			GUI.Box(new Rect(Screen.width*0.25f,Screen.height*0.85f,Screen.width*0.5f,Screen.height*0.1f), mainMenu.helpText);
		}
		if(count > 0) {
			if(GUI.Button(new Rect(10,Screen.height*0.45f,Screen.height*0.1f,Screen.height*0.1f), "", "previousButton")) {
				current = (current + count - 1) % count;
			}
			if(GUI.Button(new Rect(Screen.width-10-Screen.height*0.1f,Screen.height*0.45f,Screen.height*0.1f,Screen.height*0.1f), "", "nextButton")) {
				current = (current + 1) % count;
			}
		}
		if(GUI.Button(new Rect(10,10,Screen.height*0.1f,Screen.height*0.1f), "", "backButton")) {
			displayed = false;
			EngineGUI engineGUI = GetComponent(typeof(EngineGUI)) as EngineGUI;
			if(!engineGUI.enabled) {
				engineGUI.enabled = true;
				return;
			}
			PlayerData data = PlayerData.GetInstance();
			bool backFromTuto = data.wantsToPlay && !data.isTutorialDone();
			if(backFromTuto) {
				data.setTutorialDone(true);
			}
			mainMenu.resetDisplayPopUp();
			mainMenu.displayMainMenu(true, backFromTuto);
		}
	}
}
