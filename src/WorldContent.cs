/*
 * Describes one world: its index, texts, art, music and levels. It also serves as a comparer that
 * orders worlds by index. The displayed name and subtitle come from the localization table under
 * keys built from the index, not from the worldName and subTitle fields.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class WorldContent : IComparer {
	
	public int index;
	
	public String worldName;
	
	public String subTitle;
	
	public Texture2D icon;
	
	public Texture2D background;
	
	public AudioClip audioClip;
	
	public LevelContent[] levels;
	
	public WorldContent() {
		worldName = String.Empty;
		subTitle = String.Empty;
	}
	
	virtual public int Compare(object a, object b) {
		if(a is WorldContent && b is WorldContent) {
			var obj1 = a as WorldContent;
			var obj2 = b as WorldContent;
			// For example, worlds with index 2 and 5 compare as -1, so a sort puts the lower index
			// first; any argument that is not a world makes the pair compare as equal.
			return obj1.index.CompareTo(obj2.index);
		}
		return 0;
	}
	
	virtual public String getWorldName() {
		return (GameObject.Find("LocalizationManager").GetComponent(typeof(LocalizationManager)) as LocalizationManager).GetText("WORLD_"+index+"_NAME");
	}
	
	virtual public String getWorldSubTitle() {
		return (GameObject.Find("LocalizationManager").GetComponent(typeof(LocalizationManager)) as LocalizationManager).GetText("WORLD_"+index+"_SUBTITLE");
	}
}
