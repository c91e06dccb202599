/*
 * Serializable record of a language: its id, the identifier used as its resource file name, and
 * its flag images.
 */
using UnityEngine;
using System;

[Serializable]
public class LanguageInformation {
	
	public int id;
	
	public String identifier;
	
	public Texture2D flagTexture;
	
	public Texture2D flagTextureSelected;
}
