/*
 * Loads a language's interface texts from a Resources text file into a key-to-text table and
 * returns them by key. Every lookup returns an empty string until LateUpdate sees that the main
 * menu has reported its external load as done, and while no language file has loaded. At that
 * point it loads the language fixed by the main menu's singleLanguage, or, if that identifier is
 * empty, the language saved in PlayerData.
 * setCurrentLanguage can switch languages later, and each switch replaces the whole table.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class LocalizationManager : MonoBehaviour {
	
	private Hashtable textTable;
	
	public String locFileName;
	
	public String chosenLanguage = "english";
	
	public LanguageInformation currentLanguage;
	
	private MainMenu mainMenu;
	
	private bool mainMenuLoaded = false;
	
	/* Contructeur */
	public LocalizationManager(String path) {
		locFileName = path;
		LoadLanguage( locFileName );
	}

	virtual public void setCurrentLanguage(LanguageInformation lang) {
		currentLanguage = lang;
		LoadLanguage(lang.identifier);
	}
	
	virtual public bool LoadLanguage(String locFileName)
	{ 
		// For example, identifier "english" loads the text asset at Resources/Languages/english.
		String path = "Languages/" + locFileName;
		// chosenLanguage is updated even when the file turns out to be missing, and PlayerData
		// saves this value.
		chosenLanguage = locFileName;
		var textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset; 
		
		if(textAsset == null) {
			Debug.Log(path+" file not found.");
			return false;
		}else{
			if(textTable == null)
				textTable = new Hashtable();
			textTable.Clear();
			
			var reader = new System.IO.StringReader(textAsset.text);
			
			String key = null;
			String text = null;
			// The file alternates lines, a key and then its text. Reading stops at the first
			// missing line, so an unpaired last key is dropped, and a repeated key makes
			// Hashtable.Add throw.
			do {
				key = reader.ReadLine();
				text = reader.ReadLine();
				if(key != null && text != null) {
					textTable.Add(key, text);
				}else{
					break;
				}
				
			}while(true);
			
			reader.Close();
			return true;
		}
	} 

	virtual public String GetText(String key) {
		if(!mainMenuLoaded || textTable == null) {
			return String.Empty;
		}
		// A key that is not in the table yields null.
		return textTable[key] as String;
	}
	
	public void Start() {
		 mainMenu = GameObject.FindObjectOfType(typeof(MainMenu)) as MainMenu;
	}
	
	virtual public void load() {
		PlayerData _data = PlayerData.GetInstance();
		if((GameObject.Find("Main Camera").GetComponent(typeof(MainMenu)) as MainMenu).singleLanguage.identifier != String.Empty) {
			LoadLanguage((GameObject.Find("Main Camera").GetComponent(typeof(MainMenu)) as MainMenu).singleLanguage.identifier);
			currentLanguage = (GameObject.Find("Main Camera").GetComponent(typeof(MainMenu)) as MainMenu).singleLanguage;
		}else{
			LoadLanguage(_data.savedLanguage);
			currentLanguage = (GameObject.Find("Main Camera").GetComponent(typeof(MainMenu)) as MainMenu).getLanguage(_data.savedLanguage);
		}
	}
	
	public void LateUpdate() {
		if(!mainMenuLoaded && mainMenu!=null) {
			if(mainMenu.externLoadDone) {
				mainMenuLoaded = true;
				load();
			}
		}
	}
	
}
