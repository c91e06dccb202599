/*
 * A plain serializable record of a level's texts, numbering, images and achievement count.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelInformation {
	
	public String title;
	
	public String instruction;
	
	public int number;
	
	public int index;
	
	public Texture2D thumbnail;
	
	public int totalAchievements;
	
	public Texture2D finalTexture;
	
}
