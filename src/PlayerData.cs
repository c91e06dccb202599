/*
 * Keeps the player's progress for the whole session: per-world access, scores and achievements,
 * the bonus hint (joker) count, the chosen world and level, and the saved language. Awake
 * initializes the object, exposes it through GetInstance and keeps it alive across scene loads.
 * init builds one progression entry per world from the worlds prefab, opens the first world,
 * configures encrypted storage and then loads saved data over these defaults. Finishing a level
 * goes through setCurrentLevelScore, which keeps only improved scores, grants hints and saves
 * everything; takeJoker spends one hint and saves the new count. Difficulty unlocking is worked
 * out from stored scores and is never stored itself.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerData : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Awake after init has run, so GetInstance returns null until this component's
	/// Awake has run.
	/// </summary>
	private static PlayerData instance;
	
	private bool dataLoaded = false;
	
	private int worldChosen;
	
	private int levelChosen;
	
	/// <summary>
	/// Static, so every PlayerData instance shares it; init and reset rebuild it.
	/// </summary>
	private static WorldProgression[] worldProgression;
	
	private ScoreAchieved currentLevelScore;
	
	private WorldContent[] worldList;
	
	private Joker[] jokers;
	
	private int nbJokers;
	
	private bool initialized = false;
	
	/// <summary>
	/// Hints granted by the last setCurrentLevelScore call; it is 0 when that score did not
	/// improve.
	/// </summary>
	private int lastWonJokers;
	
	public WorldsCalcomania worldsPrefab;
	
	private int listLength;
	
	public String savedLanguage = "english";
	
	public bool wantsToPlay;
	
	virtual public String getSavedLanguage() {
		return savedLanguage;
	}
	
	public void Start() {
		init();
	}
	
	static public PlayerData GetInstance() {
		return instance;
	}
	
	virtual public void init() {
		// The initialized guard lets both Awake and Start call init while only the first call
		// builds state; reset clears the guard so that state is rebuilt.
		if(!initialized) {
			listLength = worldsPrefab.worldsAssets.Length;
			worldProgression = new WorldProgression[listLength];
			for(int w=0; w<listLength; w++) {
				worldProgression[w] = new WorldProgression(worldsPrefab.worldsAssets[w].levels.Length);
			}
			// Only the first world starts open; saved access flags loaded below can open others.
			worldProgression[0].setAccess(true);
			initialized = true;
			// Storage has to be configured before loadProgression reads any record.
			EasySave.osxDataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)+"/melvedor/Shadomania";
			EasySave.windowsDataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)+"/melvedor/Shadomania";
			EasySave.encryptionOn = true;
			EasySave.encryptionPassword = "<ENCRYPTION_PASSWORD>";
			loadProgression();
		}
	}
	
	virtual public void reset() {
		initialized = false;
		init();
	}
	
	public void Awake() {
		init();
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	virtual public void setCurrentLevelScore(ScoreAchieved score) {
		var needUpdateScore = false;
		WorldProgression worldProg = worldProgression[worldChosen];
		// Only a strictly higher total than the stored one counts; an equal or lower score saves
		// nothing and grants no hints.
		needUpdateScore = worldProg.levelScores[levelChosen].score.achievedLevelScore<score.achievedLevelScore;
		currentLevelScore = score;
		if(needUpdateScore) {

			worldProg.levelScores[levelChosen].setScore(score);
			worldProg.updateScores();
			// add bonuses
			updateJokers(JokerController.generateNewBonuses(currentLevelScore, (GameObject.Find("CalcomaniaController").GetComponent(typeof(CalcomaniaController)) as CalcomaniaController).getLevelContent().getMaxJokersNumber()));
			saveProgression();
			
		}else{
			lastWonJokers = 0;
		}
	}

	virtual public void updateJokers(int add) {
		nbJokers += add;
		lastWonJokers = add;
	}

	virtual public Joker takeJoker() {
		float max = 3.9f;
		if(nbJokers>0) {
			if((GameObject.Find("Main Camera").GetComponent(typeof(PickerArea)) as PickerArea).getPiecesInPicker().Length == 0) {
				max = 1.9f;// no rotation or removePiece joker if no piece to make a manipulation on
			}
			// The floor of Random.value times max picks the hint. With 3.9, a value of 0.6 gives
			// 2.34 and so ResolvePiece; with 1.9, only cases 0 and 1 can be reached.
			int v = (int)Mathf.Floor(UnityEngine.Random.value*max);
			Joker j = default(Joker);
			switch(v) {
			case 0:
				j = Joker.RevealArea;
				break;
			case 1:
				j = Joker.SignalPiece;
				break;
			case 2:
				j = Joker.ResolvePiece;
				break;
			case 3:
				j = Joker.RemovePiece;
				break;
			}
			// The new count is saved right away in the same two-value options record that
			// saveProgression writes, so the sound setting is written again with it.
			nbJokers--;
			EasySave.save(new int[]{((GameObject.Find("AudioSfxSource").GetComponent(typeof(AudioSource)) as AudioSource).mute?0:1), nbJokers}, "options", EasySave.Mode.OS_X_KEYCHAIN);
			return j;
		}else{
			return Joker.Null;
		}
	}
	
	virtual public void saveProgression() {
		// first save the total Jokers
		EasySave.save(new int[]{((GameObject.Find("AudioSfxSource").GetComponent(typeof(AudioSource)) as AudioSource).mute?0:1), nbJokers}, "options", EasySave.Mode.OS_X_KEYCHAIN);
		EasySave.saveString((GameObject.Find("LocalizationManager").GetComponent(typeof(LocalizationManager)) as LocalizationManager).chosenLanguage, "language", EasySave.Mode.OS_X_KEYCHAIN);
		// Each world gets three records keyed by its position: worldaccess holds the world score
		// and the access flag, while worldscores and worldachievements hold one value per level.
		for(int w=0; w<worldProgression.Length; w++) {
			var arr = new int[2];
			arr[0] = worldProgression[w].worldScore;
			arr[1] = (worldProgression[w].access?1:0);
			EasySave.save(arr, "worldaccess"+w, EasySave.Mode.OS_X_KEYCHAIN);
			int[] scores = new int[worldProgression[w].levelScores.Length];
			int[] achievements = new int[worldProgression[w].levelScores.Length];
			for(int s=0; s<worldProgression[w].levelScores.Length; s++) {
				scores[s] = worldProgression[w].levelScores[s].score.achievedLevelScore;
				achievements[s] = worldProgression[w].levelScores[s].score.achievements;
			}
			EasySave.save(scores, "worldscores"+w, EasySave.Mode.OS_X_KEYCHAIN);
			EasySave.save(achievements, "worldachievements"+w, EasySave.Mode.OS_X_KEYCHAIN);
		}
	}
	
	virtual public void loadProgression() {
		bool loaded = false;
		// The options record has to hold exactly two values, the sound flag and then the hint
		// count; anything else falls back to sound on and no hints.
		if(EasySave.fileExists("options")) {
			int[] opts = EasySave.loadIntArray("options");
			if(opts!=null) {
				if(opts.Length==2) {
					bool soundActivated = opts[0]==1;
					(GameObject.Find("AudioSfxSource").GetComponent(typeof(AudioSource)) as AudioSource).mute = !soundActivated;
					(GameObject.Find("Main Camera").GetComponent(typeof(EngineGUI)) as EngineGUI).initSound(!soundActivated);
					nbJokers = opts[1];
					loaded = true;
				}
			}
		}
		if(!loaded) {
			jokers = null;
			nbJokers = 0;
			(GameObject.Find("AudioSfxSource").GetComponent(typeof(AudioSource)) as AudioSource).mute = false;
			(GameObject.Find("Main Camera").GetComponent(typeof(EngineGUI)) as EngineGUI).initSound(false);
		}
		
		if(EasySave.fileExists("language")) {
			String str = EasySave.loadString("language");
			// An empty saved string keeps the default language.
			if(str!=String.Empty) {
				savedLanguage = str;
			}
		}
		
		// Saved records only overwrite the defaults built in init, so a world that has no record
		// keeps them.
		for(int i=0; i<worldProgression.Length; i++) {
			if(EasySave.fileExists("worldaccess"+i)) {
				int[] worldaccess = EasySave.loadIntArray("worldaccess"+i);
				if(worldaccess!=null && worldaccess.Length==2) {
					worldProgression[i].worldScore = worldaccess[0];
					worldProgression[i].access = worldaccess[1]==1;
				}
			}
			if(EasySave.fileExists("worldscores"+i)) {
				int[] scores = EasySave.loadIntArray("worldscores"+i);
				// worldachievements is read whenever worldscores exists, and the two arrays are
				// walked by the same level index.
				int[] achievements = EasySave.loadIntArray("worldachievements"+i);
				for(int s=0; s<scores.Length; s++) {
					worldProgression[i].levelScores[s].score.achievedLevelScore = scores[s];
					worldProgression[i].levelScores[s].score.achievements = achievements[s];
				}
			}
		}
		dataLoaded = true;
	}
	
	virtual public bool isDataLoaded() {
		return dataLoaded;
	}
	
	virtual public void setCurrentWorld(int w) {
		worldChosen = w;
		// Choosing a world always resets the level to the first one.
		levelChosen = 0;
	}
	
	virtual public int getCurrentWorld() {
		return worldChosen;
	}
	
	virtual public WorldProgression getWorldProgression(int index) {
		return worldProgression[index];
	}
	
	virtual public int getCurrentLevel() {
		return levelChosen;
	}
	
	virtual public void setCurrentLevel(int index) {
		levelChosen = index;
	}
	
	virtual public ScoreAchieved getCurrentLevelScore() {
		return currentLevelScore;
	}
	
	virtual public int getCurrentLevelAchievements() {
		return currentLevelScore.achievements;
	}
	
	virtual public int getScoreLevel(int world, int level) {
		return worldProgression[world].levelScores[level].score.achievedLevelScore;
	}
	
	virtual public int getJokers() {
		return nbJokers;
	}
	
	virtual public int getLastWonJokers() {
		return lastWonJokers;
	}
	
	virtual public int getWorldNumber() {
		return listLength;
	}
	
	virtual public bool hasAccessToDifficultLevel(int world, int level) {
		Difficulty diff = worldsPrefab.worldsAssets[world].levels[level].difficulty;
		return hasAccessToDifficulty((int)diff);
	}
	
	virtual public bool hasAccessToDifficulty(int diff) {
		// Difficulty 0 is always open. Any higher difficulty needs every level of the previous
		// difficulty to have a nonzero score; for example, difficulty 2 opens once all
		// difficulty-1 levels in all worlds have been scored.
		return diff!=0?hasFinishedDifficultyStep(diff-1):true;
	}
	
	virtual public bool hasFinishedDifficultyStep(int diff) {
		for(int w=0; w<worldProgression.Length; w++) {
			LevelContent[] levels = worldsPrefab.worldsAssets[w].levels;
			foreach(LevelContent level in levels) {
				if((int)level.difficulty==diff) {
					// Each level is looked up by its information.index within its world, and a
					// single zero score blocks the step.
					if(getScoreLevel(w, level.information.index)==0) {
						return false;
					}
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// Collects the levels whose saved score is positive, in world order and then level order.
	/// </summary>
	virtual public UnityScript.Lang.Array getAchievedLevels() {
		var arr = new UnityScript.Lang.Array();
		for(int i=0; i<worldsPrefab.worldsAssets.Length; i++) {
			for(int j=0; j<worldsPrefab.worldsAssets[i].levels.Length; j++) {
				if(getScoreLevel(i, j)>0) {
					arr.Push(worldsPrefab.worldsAssets[i].levels[j]);
				}
			}
		}
		return arr;
	}
	
	/// <summary>
	/// Returns the index field of the first world that has a level whose title exactly equals
	/// levelName, or -1 when no level matches.
	/// </summary>
	virtual public int getWorldName(String levelName) {
		for(int i=0; i<worldsPrefab.worldsAssets.Length; i++) {
			for(int j=0; j<worldsPrefab.worldsAssets[i].levels.Length; j++) {
				if(worldsPrefab.worldsAssets[i].levels[j].information.title == levelName) {
					return worldsPrefab.worldsAssets[i].index;
				}
			}
		}
		return -1;
	}
	
	virtual public void setTutorialDone(bool b) {
		EasySave.saveBool(b, "tutorial", EasySave.Mode.OS_X_KEYCHAIN);
	}
	
	virtual public bool isTutorialDone() {
		// A missing tutorial record counts as not done.
		bool check = EasySave.fileExists("tutorial");
		if(check) {
			check = EasySave.loadBool("tutorial");
		}
		return check;
	}
	
}
