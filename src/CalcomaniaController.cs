/*
 * The level controller: getLevelContent answers the level that PlayerData has chosen, from the
 * worlds prefab.
 */
using UnityEngine;
using System;

[Serializable]
public class CalcomaniaController : MonoBehaviour {
	
	public WorldsCalcomania worldsPrefab;
	
	virtual public LevelContent getLevelContent() {
		PlayerData data = PlayerData.GetInstance();
		return worldsPrefab.worldsAssets[data.getCurrentWorld()].levels[data.getCurrentLevel()];
	}
}
