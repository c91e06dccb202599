/*
 * A scene component that holds the list of every world, which PlayerData reads.
 */
using UnityEngine;
using System;

[Serializable]
public class WorldsCalcomania:MonoBehaviour {

	public WorldContent[] worldsAssets;
	
	public void Update () {
	}
}
