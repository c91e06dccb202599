/*
 * Starts the example scene and runs its frames from typed commands, one a line: "move X Y" puts
 * the pointer at a screen point, "click X Y" clicks there, "wait S" runs S seconds of frames and
 * "screen" prints what the last frame drew. After each command it prints what sounded and what
 * was logged. It ends at the end of its input or when the game quits.
 */
using UnityEngine;
using System;
using System.IO;

public static class Program {
	
	static public void Main(String[] args) {
		ExampleScene.build(Path.GetFullPath(args.Length > 0 ? args[0] : "Assets"));
		Engine.frame();
		Console.WriteLine("Application.dataPath: "+Application.dataPath);
		Console.WriteLine("commands: move X Y, click X Y, wait S, screen");
		report();
		String line;
		while(!Engine.quitRequested && (line = Console.ReadLine()) != null) {
			String[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 3 && (words[0] == "move" || words[0] == "click")) {
				Engine.pointer(float.Parse(words[1]), float.Parse(words[2]), words[0] == "click");
			}else if(words.Length == 2 && words[0] == "wait") {
				Engine.run(float.Parse(words[1]));
			}else if(words.Length == 1 && words[0] == "screen") {
				foreach(Drawn d in GUI.drawn) Console.WriteLine(d);
			}else if(words.Length > 0) {
				Console.WriteLine("unknown command: "+line);
			}
			report();
		}
		if(Engine.quitRequested) Console.WriteLine("the game quit");
	}
	
	static private void report() {
		foreach(String s in Engine.sounds) Console.WriteLine("sound: "+s);
		foreach(String l in Engine.logs) Console.WriteLine("log: "+l);
		Engine.sounds.Clear();
		Engine.logs.Clear();
	}
}
