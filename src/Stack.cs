/*
 * Keeps a stack's tiles in a list from bottom to top, places each one TILE_HEIGHT above the one
 * below it and keeps only the top tile interactable. removeTile only takes a tile out of the list,
 * and dropTilesDown from the same depth then renumbers and lowers the tiles above it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stack : MonoBehaviour {

	public static float TILE_HEIGHT = 0.2f;

	public int stackIndex;
	public bool isSelectable;

	private List<GameObject> tiles = new List<GameObject>();

	public void addTileTop(GameObject tile) {
		if(tiles.Count > 0) {
			tiles[tiles.Count - 1].GetComponent<Tile>().isInteractable = false;
		}

		Tile t = tile.GetComponent<Tile>();
		t.setIndex(stackIndex, tiles.Count);
		t.isInteractable = true;

		Vector3 position = transform.position;
		// The third tile added, at depth 2, sits 0.4 above the stack's base.
		position.y += tiles.Count * TILE_HEIGHT;
		tile.transform.position = position;
		tiles.Add(tile);
	}

	public void removeTileTop() {
		tiles.RemoveAt(tiles.Count - 1);

		if(tiles.Count > 0) {
			tiles[tiles.Count - 1].GetComponent<Tile>().isInteractable = true;
		}
	}

	public int tilesInStack() {
		return tiles.Count;
	}

	public void removeTile(int depthIndex) {
		tiles.RemoveAt(depthIndex);
	}

	// Moves every tile from depthIndex up one place down
	public void dropTilesDown(int depthIndex) {
		for(int i = depthIndex; i < tiles.Count; i++) {
			tiles[i].GetComponent<Tile>().setIndex(stackIndex, i);
			Vector3 position = tiles[i].transform.position;
			position.y -= TILE_HEIGHT;
			tiles[i].transform.position = position;
		}
	}
}
