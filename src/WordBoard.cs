/*
 * Shows the current selection as a row of letter tiles centred on this object. updateWordBoard
 * runs after each selection change: it destroys the previous row, lays out one slot per selected
 * tile with calculateTilePositions and puts a new prefab in each slot, in selection order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WordBoard : MonoBehaviour {

	public GameObject tileManager;
	public GameObject tilePrefab;

	private TileManager _tileManagerComp;
	private Vector3 _position;
	public List<Vector3> _tilePositions;   // in world space
	private Stack<GameObject> _tileRefs;   // Instantiated prefabs
	private int _numTiles;
	public static float WORD_BOARD_TILE_OFFSET = 0.5f;

	// Use this for initialization
	void Start () {
		_tileManagerComp = tileManager.GetComponent<TileManager>();
		_position = gameObject.transform.position;
		_tilePositions = new List<Vector3>();
		_tileRefs = new Stack<GameObject>();
		_numTiles = 0;
	}

	/// <summary>
	/// Builds slots spaced WORD_BOARD_TILE_OFFSET apart around _position, adding them alternately
	/// on the left and right. With an offset of 0.5, four tiles start at -0.25 and +0.25 and grow
	/// to -0.75 and +0.75. Three tiles start at 0 and +0.5, then gain -0.5, which centres them.
	/// </summary>
	private void calculateTilePositions() {
		_tilePositions.Clear();

		if(_numTiles == 0)
			return;

		// calculate center positions
		if(_numTiles == 1) {
			_tilePositions.Add(_position);
		}
		else if(_numTiles % 2 == 0) {
			Vector3 v = _position;
			v.x -= WORD_BOARD_TILE_OFFSET / 2.0f;
			Vector3 v2 = _position;
			v2.x += WORD_BOARD_TILE_OFFSET / 2.0f;
			_tilePositions.Add(v);
			_tilePositions.Add (v2);
		}
		else {
			Vector3 v = _position;
			v.x += WORD_BOARD_TILE_OFFSET;
			_tilePositions.Add(_position);
			_tilePositions.Add(v);
		}

		int l_or_r = 0;
		Vector3 temp = new Vector3();
		for(int i = 0; i < _numTiles - 2; i++) {
			if(l_or_r == 0) {
				temp = _tilePositions[0];
				temp.x -= WORD_BOARD_TILE_OFFSET;
				_tilePositions.Insert(0, temp);
			}
			else {
				temp = _tilePositions[_tilePositions.Count-1];
				temp.x += WORD_BOARD_TILE_OFFSET;
				_tilePositions.Add(temp);
			}

			if(l_or_r == 0) {
				l_or_r = 1;
			}
			else {
				l_or_r = 0;
			}
		}
	}

	public void updateWordBoard () {
		// Delete all our tiles
		while(_tileRefs.Count > 0) {
			GameObject refToDestroy = _tileRefs.Pop();
			Destroy(refToDestroy);
		}

		// get # of tiles
		_numTiles = _tileManagerComp.selectedTiles.Count;

		// calculate word board slot positions
		calculateTilePositions();

		// create # of tiles and position
		GameObject[] tiles = _tileManagerComp.selectedTiles.ToArray();
		// The reverse puts the first selected letter in the leftmost slot.
		System.Array.Reverse(tiles);

		for(int i = 0; i < _numTiles; i++) {
			var tile = Instantiate(tilePrefab, _tilePositions[i], Quaternion.identity) as GameObject;
			tile.layer = LayerMask.NameToLayer("WordBoard");
			var tileComp = tile.GetComponent<WordTile>();
			_tileRefs.Push(tile);
			tile.transform.Rotate(new Vector3(90, -90, 0));
			tileComp.setLetter(tiles[i].GetComponent<Tile>().getLetter());
		}
	}
}
