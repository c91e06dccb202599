/*
 * The rules that the jobs rest on: scoring, bonus hints, language files, PlayerPrefsX's records,
 * the custom cursor and the order of worlds.
 */
using UnityEngine;
using System;
using System.IO;
using Xunit;

/// <summary>
/// Most facts here build the objects they test directly or call static helpers, and only the
/// language and cursor facts go through the engine. The ScoreAchieved facts pass four category
/// maxima and a total maximum of 1000, then the four category values, and the achieved total last,
/// matching the order the shared finish helper uses. The PlayerPrefsX facts each pair a setter with
/// its getter, or a getter with a default for an absent key.
/// </summary>
public class RuleTests : SceneTest {
	
	[Fact]
	public void scoreAchievedDerivesTheBaseScoreAndCutsAchievements() {
		// baseScore is the total less the four category values: 900 - (100+150+200+50) = 400.
		ScoreAchieved score = new ScoreAchieved(0, 0, 0, 0, 1000, 100, 150, 200, 50, 900);
		Assert.Equal(400, score.baseScore);
		// Achievements cut the total against the 1000 maximum: 750 and 900 give 2, 1000 gives 3,
		// and 330 gives none.
		Assert.Equal(2, score.achievements);
		Assert.Equal(2, new ScoreAchieved(0, 0, 0, 0, 1000, 0, 0, 0, 0, 750).achievements);
		Assert.Equal(3, new ScoreAchieved(0, 0, 0, 0, 1000, 0, 0, 0, 0, 1000).achievements);
		Assert.Equal(0, new ScoreAchieved(0, 0, 0, 0, 1000, 0, 0, 0, 0, 330).achievements);
	}
	
	/// <summary>
	/// Every maximum is 10, so a category counts only at a value of 10: one full category gives 1,
	/// four give 4, and three full ones under a cap of 1 still give 1.
	/// </summary>
	[Theory]
	[InlineData(10, 0, 0, 0, 4, 1)]
	[InlineData(0, 10, 0, 0, 4, 1)]
	[InlineData(0, 0, 10, 0, 4, 1)]
	[InlineData(0, 0, 0, 10, 4, 1)]
	[InlineData(10, 10, 10, 10, 4, 4)]
	[InlineData(10, 10, 10, 0, 1, 1)]
	public void generateNewBonusesCountsFullCategoriesUpToTheCap(int rot, int manip, int time, int joker, int cap, int expected) {
		ScoreAchieved score = new ScoreAchieved(10, 10, 10, 10, 1000, rot, manip, time, joker, 500);
		Assert.Equal(expected, JokerController.generateNewBonuses(score, cap));
	}
	
	[Fact]
	public void loadLanguageReadsPairsAndGetTextWaitsForTheMenu() {
		ExampleScene.build(dataPath);
		LocalizationManager localization = find<LocalizationManager>("LocalizationManager");
		// Before the first frame GetText answers an empty string even for a key the English file
		// holds.
		Assert.Equal("", localization.GetText("MENU_PLAY"));
		Engine.frame();
		Assert.Equal("Play", localization.GetText("MENU_PLAY"));
		// A key missing from a loaded file answers null, not an empty string.
		Assert.Null(localization.GetText("NO_SUCH_KEY"));
		// A missing file returns false and logs the path it looked up under Languages.
		Assert.False(localization.LoadLanguage("klingon"));
		Assert.Contains("Languages/klingon file not found.", Engine.logs);
		String folder = Directory.CreateTempSubdirectory().FullName;
		Directory.CreateDirectory(folder+"/Resources/Languages");
		// Lines alternate key and value; the trailing B has no value line, so it is not loaded.
		File.WriteAllText(folder+"/Resources/Languages/odd.txt", "A\nfirst\nB\n");
		// With dataPath on the temporary folder LoadLanguage reads its Resources/Languages, and
		// the new pairs replace the old, so MENU_PLAY is gone.
		Application.dataPath = folder;
		Assert.True(localization.LoadLanguage("odd"));
		Assert.Equal("first", localization.GetText("A"));
		Assert.Null(localization.GetText("B"));
		Assert.Null(localization.GetText("MENU_PLAY"));
		Directory.Delete(folder, true);
	}
	
	[Fact]
	public void playerPrefsXRoundTripsEachKind() {
		PlayerPrefsX.SetBool("bool", true);
		Assert.True(PlayerPrefsX.GetBool("bool"));
		PlayerPrefsX.SetIntArray("ints", new[]{ 4, 7, 9 });
		Assert.Equal(new[]{ 4, 7, 9 }, PlayerPrefsX.GetIntArray("ints"));
		PlayerPrefsX.SetFloatArray("floats", new[]{ 1.5f, -2f });
		Assert.Equal(new[]{ 1.5f, -2f }, PlayerPrefsX.GetFloatArray("floats"));
		PlayerPrefsX.SetVector3("vector", new Vector3(1, 2, 3));
		Assert.Equal(new Vector3(1, 2, 3), PlayerPrefsX.GetVector3("vector"));
		// A separator given to SetStringArray must be given again to GetStringArray; without one
		// both sides use the same default.
		PlayerPrefsX.SetStringArray("strings", new[]{ "a", "b" }, ';');
		Assert.Equal(new[]{ "a", "b" }, PlayerPrefsX.GetStringArray("strings", ';'));
		PlayerPrefsX.SetStringArray("lines", new[]{ "c", "d" });
		Assert.Equal(new[]{ "c", "d" }, PlayerPrefsX.GetStringArray("lines"));
	}
	
	[Fact]
	public void playerPrefsXDefaultsWhenAbsentAndAnEmptyArrayWritesNothing() {
		Assert.True(PlayerPrefsX.GetBool("absent", true));
		// Given a default and a length, each array getter fills an array of that length with the
		// default when the key is absent.
		Assert.Equal(new[]{ 7, 7 }, PlayerPrefsX.GetIntArray("absent", 7, 2));
		Assert.Equal(new[]{ 0.5f }, PlayerPrefsX.GetFloatArray("absent", 0.5f, 1));
		Assert.Equal(new[]{ "x", "x" }, PlayerPrefsX.GetStringArray("absent", "x", 2));
		Assert.Empty(PlayerPrefsX.GetIntArray("absent"));
		Assert.Equal(Vector3.zero, PlayerPrefsX.GetVector3("absent"));
		PlayerPrefsX.SetIntArray("kept", new[]{ 1 });
		// Writing an empty array returns false and leaves the earlier record in place.
		Assert.False(PlayerPrefsX.SetIntArray("kept", new int[0]));
		Assert.Equal(new[]{ 1 }, PlayerPrefsX.GetIntArray("kept"));
	}
	
	[Fact]
	public void cursorDrawsAtTheFlippedPointerOnlyWhenShown() {
		Engine.reset(dataPath);
		CursorManager cursor = new GameObject("Cursor").AddComponent<CursorManager>();
		cursor.cursorImage = new Texture2D{ name = "cursor" };
		Engine.pointer(100, 50, false);
		Assert.Empty(GUI.drawn);
		cursor.showCustomCursor(true);
		Engine.frame();
		Assert.False(Screen.showCursor);
		// Nothing is drawn until showCustomCursor(true), which also hides the system cursor; the
		// image then takes a 32 by 32 rectangle at 100,50.
		Assert.Equal(new Rect(100, 50, 32, 32), GUI.drawn[0].rect);
	}
	
	[Fact]
	public void worldsCompareByIndex() {
		WorldContent comparer = new WorldContent();
		Assert.Equal(-1, comparer.Compare(new WorldContent{ index = 2 }, new WorldContent{ index = 5 }));
		Assert.Equal(1, comparer.Compare(new WorldContent{ index = 5 }, new WorldContent{ index = 2 }));
		// A second argument that is not a WorldContent compares as equal.
		Assert.Equal(0, comparer.Compare(new WorldContent{ index = 5 }, "world"));
	}
}
