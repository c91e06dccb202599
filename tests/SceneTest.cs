/*
 * Base of the tests that run the example scene: each test starts from an empty scene, a fresh home
 * folder for the saved records and the language files copied beside the tests. The scene is
 * global, so the tests run one at a time.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneTest : IDisposable {
	
	protected static readonly String dataPath = Path.Combine(AppContext.BaseDirectory, "Assets");
	
	private String home = Directory.CreateTempSubdirectory().FullName;
	
	public SceneTest() {
		Environment.SetEnvironmentVariable("HOME", home);
	}
	
	public void Dispose() {
		Directory.Delete(home, true);
		if(Directory.Exists(dataPath+"/Conf")) Directory.Delete(dataPath+"/Conf", true);
	}
	
	/// <summary>
	/// Builds the scene and runs it past the splash, so the menu is shown.
	/// </summary>
	protected void start() {
		ExampleScene.build(dataPath);
		Engine.run(2.5f);
	}
	
	protected static void click(float x, float y) {
		Engine.pointer(x, y, true);
	}
	
	protected static bool shows(String label) {
		return GUI.drawn.Any(d => d.label == label);
	}
	
	protected static T find<T>(String name) where T : Component {
		return GameObject.Find(name).GetComponent(typeof(T)) as T;
	}
	
	protected static PlayerData data {
		get { return PlayerData.GetInstance(); }
	}
	
	/// <summary>
	/// Finishes world w's level l with the given total out of 1000 and full marks in every category.
	/// </summary>
	protected static void finish(int w, int l, int total) {
		data.setCurrentWorld(w);
		data.setCurrentLevel(l);
		data.setCurrentLevelScore(new ScoreAchieved(10, 10, 10, 10, 1000, 10, 10, 10, 10, total));
	}
}
