/*
 * The main menu's jobs, driven through the example scene by clicks as a player would: the start,
 * Play, Gallery, Help, Exit, the sound, full screen and language buttons, the hover sound, the
 * help opened from a game, and erasing the saved progress.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Each fact starts the example scene through the shared start helper, drives it with clicks at
/// fixed screen points, and reads back what the GUI drew, the sounds recorded, and the saved
/// PlayerData. After a menu choice the test waits 1.1 seconds before checking the next screen,
/// while after a back click one frame is enough. The click at 30,30 serves as back on every screen
/// it is used on.
/// </summary>
public class MenuTests : SceneTest {
	
	[Fact]
	public void startShowsTheSplashThenTheEnglishMenu() {
		// Builds the scene without the start helper's 2.5-second run, so the first frame can still
		// catch the splash.
		ExampleScene.build(dataPath);
		Engine.frame();
		Assert.True(shows("splash"));
		Engine.run(2.5f);
		Assert.False(shows("splash"));
		Assert.True(new[]{ "Play", "Gallery", "Help", "Exit" }.All(shows));
	}
	
	[Fact]
	public void playBeforeTheTutorialShowsTheHelpThenTheLevelPicker() {
		start();
		// The click at 700,340 is used as Play throughout these tests; with the tutorial not yet
		// done, it opens the help first.
		click(700, 340);
		Engine.run(1.1f);
		Assert.True(shows("helpPicture"));
		// Back from the help reached through Play marks the tutorial done, unlike back from the
		// Help button's help further down.
		click(30, 30);
		Assert.True(data.isTutorialDone());
		Engine.run(1.1f);
		Assert.True(shows("The Garden"));
	}
	
	[Fact]
	public void playAfterTheTutorialShowsTheWorldsLocalizedNames() {
		start();
		// With the tutorial marked done, the same Play click leads straight to the world list in
		// one 1.1-second wait.
		data.setTutorialDone(true);
		click(700, 340);
		Engine.run(1.1f);
		Assert.True(new[]{ "The Garden", "Where the shadows begin", "The Harbour", "Ships at dusk" }.All(shows));
		Assert.False(shows("Play"));
		click(30, 30);
		Engine.frame();
		Assert.True(shows("Play"));
	}
	
	[Fact]
	public void galleryShowsTheScoredLevelsAndBackReturnsToTheMenu() {
		start();
		// One finished level in each world gives the gallery two entries, and the click at 950,300
		// steps from the first to the second.
		finish(0, 0, 500);
		finish(1, 1, 600);
		click(700, 400);
		Engine.run(1.1f);
		Assert.True(shows("Garden 1 final"));
		click(950, 300);
		Engine.frame();
		Assert.True(shows("Harbour 2 final"));
		// Clearing the recorded sounds first means the later check proves that going back starts
		// the menu music, not that it was heard earlier.
		Engine.sounds.Clear();
		click(30, 30);
		Engine.frame();
		Assert.True(shows("Play"));
		Assert.Contains("music menuMusic", Engine.sounds);
	}
	
	[Fact]
	public void helpShowsTheHelpAndBackReturnsToTheMenu() {
		start();
		click(700, 460);
		Engine.run(1.1f);
		Assert.True(shows("helpPicture"));
		Assert.False(shows("Play"));
		click(30, 30);
		Engine.frame();
		Assert.True(shows("Play"));
		// Back from the Help button's help leaves the tutorial flag unset.
		Assert.False(data.isTutorialDone());
	}
	
	[Fact]
	public void exitQuits() {
		start();
		click(700, 520);
		Assert.True(Engine.quitRequested);
	}
	
	[Fact]
	public void soundToggleMutesMusicAndEffectsTogetherEvenAfterTheMenuCameBack() {
		start();
		// Music goes through EngineGUI's own source on the camera and effects through a separate
		// object, and one toggle must mute both.
		AudioSource music = find<EngineGUI>("Main Camera").audioSource;
		AudioSource effects = find<AudioSource>("AudioSfxSource");
		click(900, 50);
		Assert.True(music.mute && effects.mute);
		// The trip to the help and back checks that the toggle still acts on both sources once the
		// menu is shown again.
		click(700, 460);
		Engine.run(1.1f);
		click(30, 30);
		click(900, 50);
		Assert.False(music.mute || effects.mute);
	}
	
	[Fact]
	public void fullScreenToggle() {
		start();
		click(750, 60);
		Assert.True(Screen.fullScreen);
		click(750, 60);
		Assert.False(Screen.fullScreen);
	}
	
	[Fact]
	public void aFlagSwitchesTheLanguageForThisAndTheNextStartAndBackKeepsIt() {
		start();
		// 800,60 opens the language choice and 550,230 picks the flag this test expects to give
		// French.
		click(800, 60);
		Engine.run(1);
		click(550, 230);
		Engine.run(1);
		Assert.True(shows("Jouer"));
		// Restarting rebuilds the scene in the same home folder, so French can only come from the
		// saved records.
		start();
		Assert.True(shows("Jouer"));
		click(800, 60);
		Engine.run(1);
		click(30, 30);
		Engine.run(1);
		Assert.True(shows("Quitter"));
	}
	
	[Fact]
	public void languageFileForcesItsLanguageAndHidesTheLanguageButton() {
		Directory.CreateDirectory(dataPath+"/Conf");
		// The Conf folder lies under the shared dataPath, which is why Dispose deletes it after
		// each test.
		File.WriteAllText(dataPath+"/Conf/language.txt", "french");
		start();
		Assert.True(shows("Jouer"));
		Assert.DoesNotContain(GUI.drawn, d => d.style == "chooseLanguageButton");
		// With an unknown language in the file the test only checks that a continueButton style is
		// still drawn.
		File.WriteAllText(dataPath+"/Conf/language.txt", "klingon");
		start();
		Assert.Contains(GUI.drawn, d => d.style == "continueButton");
	}
	
	[Fact]
	public void hoverPlaysItsSoundOncePerEntry() {
		start();
		// Pointer moves without a press; the second point lies on the same button, so it must not
		// add a second hover sound.
		Engine.pointer(700, 340, false);
		Engine.pointer(710, 345, false);
		Assert.Single(Engine.sounds, "one-shot hover");
		// Leaving to 100,100 and coming back counts as a new entry and plays the sound again.
		Engine.pointer(100, 100, false);
		Engine.pointer(700, 340, false);
		Assert.Equal(2, Engine.sounds.Count(s => s == "one-shot hover"));
	}
	
	[Fact]
	public void helpFromAGameDisablesEngineGUIUntilBack() {
		start();
		MainMenu menu = find<MainMenu>("Main Camera");
		EngineGUI engineGUI = find<EngineGUI>("Main Camera");
		// The menu is hidden with both arguments false before the help is opened from outside it.
		menu.displayMainMenu(false, false);
		menu.displayHelpExtern();
		Assert.False(engineGUI.enabled);
		Engine.frame();
		Assert.True(shows("helpPicture"));
		click(30, 30);
		Assert.True(engineGUI.enabled);
		Engine.frame();
		// Nothing drawn after back means the menu does not reappear, as it does after the menu's
		// own Help.
		Assert.Empty(GUI.drawn);
	}
	
	[Fact]
	public void eraseSaveDeletesTheKeysItNames() {
		start();
		String[] keys = { "JokerCount", "World-0score", "World-1hasAccess", "World-1level1score", "World-0level0achievements" };
		foreach(String key in keys) PlayerPrefs.SetInt(key, 1);
		// World-2score is set but left out of the list and must survive, so only the named keys
		// are erased.
		PlayerPrefs.SetInt("World-2score", 1);
		find<MainMenu>("Main Camera").eraseSave();
		Assert.DoesNotContain(keys, PlayerPrefs.HasKey);
		Assert.True(PlayerPrefs.HasKey("World-2score"));
	}
}
