/*
 * The player's saved progress and a level's round, through the example scene's PlayerData, level
 * controller and picker: finishing a level, hints, saving and loading, difficulty steps, and the
 * round state of LevelContent.
 */
using UnityEngine;
using System;
using Xunit;

/// <summary>
/// Each fact starts the scene and then calls PlayerData and the level objects directly instead of
/// clicking, using the shared finish helper to record a result with full marks in every category. A
/// finished level feeds its score into the saved world records and the hint count, and a later
/// start in the same home folder reads them back. The last facts check access between levels and
/// the state of a single round in LevelContent.
/// </summary>
public class ProgressTests : SceneTest {
	
	[Fact]
	public void aBetterScoreIsKeptSavedAndGrantsHintsCappedByTheLevel() {
		start();
		// A first best score of 800 with full category marks earns 2 hints and writes the
		// worldscores0 record.
		finish(0, 1, 800);
		Assert.Equal(800, data.getScoreLevel(0, 1));
		Assert.Equal(2, data.getJokers());
		Assert.True(EasySave.fileExists("worldscores0"));
		// Repeating 800 and then scoring 700 adds no hints: getLastWonJokers is 0, the count stays
		// 2 and the best 800 is kept.
		finish(0, 1, 800);
		finish(0, 1, 700);
		Assert.Equal(800, data.getScoreLevel(0, 1));
		Assert.Equal(0, data.getLastWonJokers());
		Assert.Equal(2, data.getJokers());
	}
	
	[Fact]
	public void takeJokerSpendsAHintAndAnswersNullWithNone() {
		start();
		// reset gives the current level its pieces, so takeJoker has a round to work on; with no
		// hints held it answers Joker.Null.
		find<CalcomaniaController>("CalcomaniaController").getLevelContent().reset();
		Assert.Equal(Joker.Null, data.takeJoker());
		data.updateJokers(1);
		Assert.NotEqual(Joker.Null, data.takeJoker());
		Assert.Equal(0, data.getJokers());
	}
	
	[Fact]
	public void anEmptyPickerOnlyRevealsOrSignals() {
		start();
		LevelContent level = find<CalcomaniaController>("CalcomaniaController").getLevelContent();
		level.reset();
		// Moving every piece into the played list leaves the picker empty, and 30 draws check that
		// each hint given is then RevealArea or SignalPiece.
		foreach(PieceInformation piece in level.getPieces()) level.addCurrentPlayedPiece(piece);
		data.updateJokers(30);
		for(int i=0; i<30; i++) Assert.Contains(data.takeJoker(), new[]{ Joker.RevealArea, Joker.SignalPiece });
	}
	
	[Fact]
	public void savedProgressionComesBackAtTheNextStart() {
		start();
		finish(1, 0, 900);
		// Access, language and mute are changed by hand so that saveProgression must write each of
		// them for the next start to see.
		data.getWorldProgression(1).setAccess(true);
		find<LocalizationManager>("LocalizationManager").LoadLanguage("french");
		find<AudioSource>("AudioSfxSource").mute = true;
		data.saveProgression();
		start();
		Assert.True(data.isDataLoaded());
		// A 900 with full category marks earned 1 hint, which comes back after the restart.
		Assert.Equal(1, data.getJokers());
		Assert.True(find<AudioSource>("AudioSfxSource").mute && find<EngineGUI>("Main Camera").audioSource.mute);
		Assert.Equal("french", data.getSavedLanguage());
		Assert.Equal(900, data.getScoreLevel(1, 0));
		Assert.Equal(900, data.getWorldProgression(1).worldScore);
		Assert.True(data.getWorldProgression(1).access);
	}
	
	[Fact]
	public void anOptionsRecordOfTheWrongLengthFallsBackToSoundOnAndNoHints() {
		start();
		// An options record of three values is ignored on the next start: the hint count is 0 and
		// both sources are unmuted instead of being read from it.
		EasySave.save(new int[]{ 0, 5, 1 }, "options", EasySave.Mode.OS_X_KEYCHAIN);
		start();
		Assert.Equal(0, data.getJokers());
		Assert.False(find<AudioSource>("AudioSfxSource").mute || find<EngineGUI>("Main Camera").audioSource.mute);
	}
	
	[Fact]
	public void aHarderLevelOpensOnlyWhenEveryLevelOfTheStepBelowHasAScore() {
		start();
		Assert.True(data.hasAccessToDifficultLevel(0, 0));
		finish(0, 0, 100);
		finish(0, 1, 100);
		// Scores for 0,0 and 0,1 are not enough to open 1,1; it opens once 1,0 also has a score.
		Assert.False(data.hasAccessToDifficultLevel(1, 1));
		finish(1, 0, 100);
		Assert.True(data.hasAccessToDifficultLevel(1, 1));
	}
	
	[Fact]
	public void achievedLevelsWorldNamesAndTheTutorialFlag() {
		start();
		finish(1, 1, 100);
		finish(0, 1, 100);
		// Levels come back ordered by world, Garden before Harbour, not in the order they were
		// finished.
		UnityScript.Lang.Array levels = data.getAchievedLevels();
		Assert.Equal(2, levels.length);
		Assert.Equal("Garden 2", (levels[0] as LevelContent).information.title);
		Assert.Equal("Harbour 2", (levels[1] as LevelContent).information.title);
		Assert.Equal(1, data.getWorldName("Harbour 2"));
		// getWorldName gives the index of the world holding a level title, and -1 when none does.
		Assert.Equal(-1, data.getWorldName("Nowhere"));
		Assert.False(data.isTutorialDone());
		data.setTutorialDone(true);
		Assert.True(data.isTutorialDone());
	}
	
	[Fact]
	public void aRound() {
		start();
		data.setCurrentLevel(1);
		LevelContent level = find<CalcomaniaController>("CalcomaniaController").getLevelContent();
		PieceInformation[] pieces = level.getPieces();
		// A rotation changed before reset shows that reset restores the piece's starting rotation,
		// 180 for this piece.
		pieces[2].newRotation = 45;
		EngineGUI engineGUI = find<EngineGUI>("Main Camera");
		ScoreAchieved before = engineGUI.score;
		level.reset();
		Assert.Equal(180, pieces[2].newRotation);
		Assert.Equal(2, pieces[2].getIndex());
		// reset also gives EngineGUI a new ScoreAchieved object.
		Assert.NotSame(before, engineGUI.score);
		level.addCurrentPlayedPiece(pieces[1]);
		level.addCurrentPlayedPiece(pieces[2]);
		// lastPlayedPiece holds the index of the piece added last, here 2, and the picker keeps
		// only the piece not played.
		Assert.Equal(2, level.lastPlayedPiece);
		Assert.Equal(new[]{ pieces[0] }, find<PickerArea>("Main Camera").getPiecesInPicker());
		// The same call answers 1 the first time and 0 the second, yet removeSelectedPiece still
		// takes pieces[1] out and reports it as removed.
		Assert.Equal(1, level.setSelectedPiece(pieces[1], 1));
		Assert.Equal(0, level.setSelectedPiece(pieces[1], 1));
		level.removeSelectedPiece();
		Assert.Equal(new[]{ pieces[2] }, level.getCurrentPlayedPieces());
		Assert.Same(pieces[1], level.getRemovedPiece());
		level.setLevelCleared();
		Assert.True(level.isLevelCleared());
		// This level's hint cap is 2; a second reset clears the cleared flag and the played list.
		Assert.Equal(2, level.getMaxJokersNumber());
		level.reset();
		Assert.False(level.isLevelCleared());
		Assert.Empty(level.getCurrentPlayedPieces());
	}
}
