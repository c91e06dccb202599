/*
 * The example scene, built in code as a scene file would hold it: the objects, their components
 * and the inspector values that the scripts read. Clips and textures are blank placeholders with
 * names, so a printed screen tells them apart.
 */
using UnityEngine;
using System;

/// <summary>
/// Builds the whole example scene in code: it empties the engine, then creates each named
/// GameObject with its components and inspector values. One WorldsCalcomania instance is handed to
/// the menu, CalcomaniaController and PlayerData, so they all read the same worlds and levels. The
/// private helpers build worlds, levels, languages, skins, textures and clips, naming each asset
/// after its owner so that printed output can tell them apart.
/// </summary>
public static class ExampleScene {
	
	static public void build(String dataPath) {
		// This must come first, because each GameObject constructor adds itself to Engine.scene
		// and reset clears that list. It also sets Application.dataPath, which Resources.Load
		// reads from.
		Engine.reset(dataPath);
		// The player's documents folder, where PlayerData keeps its records, exists on a desktop.
		Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.Create);
		WorldsCalcomania worlds = new GameObject("Worlds").AddComponent<WorldsCalcomania>();
		// Each world gets two levels, and the difficulty passed here is the second level's. Garden
		// stays all EASY, while Harbour's second level is MEDIUM.
		worlds.worldsAssets = new WorldContent[]{ world(0, "Garden", Difficulty.EASY), world(1, "Harbour", Difficulty.MEDIUM) };
		
		// SplashScreenManager looks this object up by the name "Main Camera", so the name has to
		// stay as it is.
		GameObject camera = new GameObject("Main Camera");
		AudioSource music = camera.AddComponent<AudioSource>();
		MainMenu menu = camera.AddComponent<MainMenu>();
		// GUI.skin.GetStyle looks up each of these names. Because no style has a background,
		// empty-text buttons drawn with them record no texture name.
		menu.skin = skin("continueButton", "galleryButton", "helpButton", "quitButton", "playIcon", "playIconHover", "galleryIcon", "galleryIconHover", "helpIcon", "helpIconHover", "exitIcon", "exitIconHover", "backButton", "soundOnToggle", "soundOffToggle", "fullScreenOn", "fullScreenOff", "chooseLanguageButton", "flagButton");
		menu.alternateSkin = skin("backButton");
		menu.testSkin = skin();
		menu.splashScreenTexture = texture("menuBackground");
		menu.panelTexture = texture("panel");
		menu.additionnalTexture = texture("sideArt");
		menu.frameTexture = texture("frame");
		menu.helpText = "Turn and place each piece to complete the picture.";
		menu.creditsText = "Credits";
		menu.helpTexture = texture("helpPicture");
		menu.blackPixelTexture = texture("blackPixel");
		menu.blackPixelTextureTransparent = texture("blackPixelTransparent");
		menu.logo = texture("logo");
		menu.worldsPrefab = worlds;
		menu.clicSound = clip("click");
		menu.music = clip("menuMusic");
		menu.musicAmbiance = clip("ambianceMusic");
		menu.hoverClip = clip("hover");
		menu.singleLanguage = new LanguageInformation{ identifier = "" };
		menu.languages = new LanguageInformation[]{ language(0, "english"), language(1, "french") };
		camera.AddComponent<EngineGUI>().audioSource = music;
		// PicturesSlider and WorldLevelPicker reach MainMenu and EngineGUI through GetComponent,
		// so all of these components must sit on this one object.
		camera.AddComponent<WorldLevelPicker>();
		camera.AddComponent<PicturesSlider>();
		camera.AddComponent<OptionsRollingPanel>();
		camera.AddComponent<PickerArea>();
		
		LocalizationManager localization = new GameObject("LocalizationManager").AddComponent<LocalizationManager>();
		localization.locFileName = "";
		localization.chosenLanguage = "english";
		new GameObject("AudioSfxSource").AddComponent<AudioSource>();
		// PickerArea finds this controller with GameObject.Find("CalcomaniaController"), so
		// renaming the object breaks it.
		new GameObject("CalcomaniaController").AddComponent<CalcomaniaController>().worldsPrefab = worlds;
		new GameObject("PlayerData").AddComponent<PlayerData>().worldsPrefab = worlds;
		// SplashScreenManager shows the menu once its splashDuration has passed since Start.
		new GameObject("SplashScreen").AddComponent<SplashScreenManager>().splashTexture = texture("splash");
	}
	
	static private WorldContent world(int index, String name, Difficulty secondLevel) {
		WorldContent world = new WorldContent{ index = index, worldName = name, icon = texture(name+"Icon"), background = texture(name+"Background"), audioClip = clip(name+"Music") };
		world.levels = new LevelContent[]{ level(name, 0, Difficulty.EASY), level(name, 1, secondLevel) };
		return world;
	}
	
	static private LevelContent level(String world, int index, Difficulty difficulty) {
		// The number shown is the index plus one; for example, Garden's index 0 gives the title
		// "Garden 1".
		String title = world+" "+(index+1);
		LevelContent level = new GameObject(title).AddComponent<LevelContent>();
		level.information = new LevelInformation{ title = title, instruction = "Complete the picture", number = index+1, index = index, thumbnail = texture(title+" thumbnail"), totalAchievements = 3, finalTexture = texture(title+" final") };
		level.pieces = new PieceInformation[3];
		for(int p=0; p<3; p++) {
			// Pieces 0, 1 and 2 start rotated 0, 90 and 180 degrees.
			level.pieces[p] = new PieceInformation{ texture = texture(title+" piece "+p), thumbnailContent = texture(title+" thumb "+p), initialRotation = 90*p, index = -1 };
		}
		level.difficulty = difficulty;
		return level;
	}
	
	static private LanguageInformation language(int id, String identifier) {
		return new LanguageInformation{ id = id, identifier = identifier, flagTexture = texture("flag_"+identifier), flagTextureSelected = texture("flag_"+identifier+"_selected") };
	}
	
	static private GUISkin skin(params String[] styles) {
		// Calling this with no names gives an empty customStyles array, so every GetStyle lookup
		// on that skin returns null.
		return new GUISkin{ customStyles = Array.ConvertAll(styles, s => new GUIStyle{ name = s }) };
	}
	
	static private Texture2D texture(String name) {
		return new Texture2D{ name = name };
	}
	
	static private AudioClip clip(String name) {
		return new AudioClip{ name = name };
	}
}
