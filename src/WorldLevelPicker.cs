/*
 * The world and level picker on the main camera. While shown, it draws each world of the worlds
 * prefab with its localized name and subtitle, and a back button that hides it and shows the main
 * menu again.
 */
using UnityEngine;
using System;

[Serializable]
public class WorldLevelPicker : MonoBehaviour {
	
	private bool displayed = false;
	
	virtual public void displayWorldLevelPicker(bool b) {
		displayed = b;
	}
	
	public void OnGUI() {
		if(!displayed) {
			return;
		}
		MainMenu mainMenu = GetComponent(typeof(MainMenu)) as MainMenu;
		WorldContent[] worlds = mainMenu.worldsPrefab.worldsAssets;
		float worldWidth = Screen.width / (float)worlds.Length;
		for(int w=0; w<worlds.Length; w++) {
			GUI.DrawTexture(new Rect(w*worldWidth, Screen.height*0.2f, worldWidth, Screen.height*0.5f), worlds[w].icon);
			GUI.Box(new Rect(w*worldWidth, Screen.height*0.7f, worldWidth, Screen.height*0.1f), worlds[w].getWorldName());
			GUI.Box(new Rect(w*worldWidth, Screen.height*0.8f, worldWidth, Screen.height*0.1f), worlds[w].getWorldSubTitle());
		}
		if(GUI.Button(new Rect(10,10,Screen.height*0.1f,Screen.height*0.1f), "", "backButton")) {
			displayWorldLevelPicker(false);
			mainMenu.displayMainMenu(true, false);
		}
	}
}
