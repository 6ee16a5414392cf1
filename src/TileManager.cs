/*
 * Runs a 4x4 board of tile stacks held by the spawner's SpawnTile. The stacks are numbered 0 to 15
 * row by row, so index 5 is row 1, column 1. Swipes move a tile onto a neighbouring stack. Taps
 * build a chain in selectedTiles, where each new tile should sit in a stack next to the last one;
 * this is tracked through selectableStacks and each Stack's isSelectable flag. The chain is read
 * back as a string and a score, then destroyed or flashed red, and each tap refreshes the
 * WordBoard.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TileManager : MonoBehaviour {

	/// <summary>
	/// These shared colours are filled in Start, so anything that colours tiles relies on Start
	/// having run first.
	/// </summary>
	public static Color TILE_SELECTED_COLOR;
	public static Color TILE_BAD_COLOR;
	public static Color TILE_DEFAULT_COLOR;

	public GameObject spawner;
	public GameObject gameManager;
	public GameObject wordBoard;
	
	/// <summary>
	/// Holds the indices of the stacks around the most recently selected tile; markSelectable
	/// rebuilds it and copies it into the stacks' isSelectable flags.
	/// </summary>
	public List<int> selectableStacks;
	/// <summary>
	/// Holds tiles in the order they were picked, newest on top, so ToArray yields the last-picked
	/// tile first.
	/// </summary>
	public Stack<GameObject> selectedTiles;

	// Use this for initialization
	void Start () {
		selectableStacks = new List<int>();
		selectedTiles = new Stack<GameObject>();
		// Channels are written as 0 to 255 and divided by 255 into Unity's 0 to 1 range.
		TILE_SELECTED_COLOR = new Color(43.0f / 255.0f, 151.0f / 255.0f, 195.0f / 255.0f);
		TILE_BAD_COLOR = new Color(200.0f / 255.0f, 22.0f / 255.0f, 22.0f / 255.0f);
		// The default colour comes from the shared tile material, so deselected tiles go back to
		// whatever that asset uses.
		TILE_DEFAULT_COLOR = Resources.Load<Material>("Materials/Tile").color;
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void addTileTop(int stackIndex, GameObject tile) {
		spawner.GetComponent<SpawnTile>().stacks[stackIndex].GetComponent<Stack>().addTileTop(tile);
	}

	public void removeTileTop(int stackIndex) {
		spawner.GetComponent<SpawnTile>().stacks[stackIndex].GetComponent<Stack>().removeTileTop();
	}

	/// <summary>
	/// The stack above is index minus 4; the index &gt; 3 test keeps the top row (0 to 3) from
	/// stepping off the grid.
	/// </summary>
	public void moveTileUp(GameObject tile) {
		Tile t = tile.GetComponent<Tile>();
		if(t.isInteractable && !t.isSelected && t.getStackIndex() > 3) {
			Stack havingStack = spawner.GetComponent<SpawnTile>().stacks[t.getStackIndex()].GetComponent<Stack>();
			Stack receivingStack = spawner.GetComponent<SpawnTile>().stacks[t.getStackIndex() - 4].GetComponent<Stack>();

			// A tile moves only onto a shorter stack: a source of 3 against a target of 2 moves,
			// leaving heights 2 and 3, while equal heights block the move.
			if(receivingStack.tilesInStack() < havingStack.tilesInStack()) {
				removeTileTop(t.getStackIndex());
				addTileTop(t.getStackIndex() - 4, tile);
			}
		}
	}

	public void moveTileDown(GameObject tile) {
		Tile t = tile.GetComponent<Tile>();
		// The stack below is index plus 4, and indices 12 to 15 form the bottom row that has none.
		if(t.isInteractable && !t.isSelected && t.getStackIndex() < 12) {
			Stack havingStack = spawner.GetComponent<SpawnTile>().stacks[t.getStackIndex()].GetComponent<Stack>();
			Stack receivingStack = spawner.GetComponent<SpawnTile>().stacks[t.getStackIndex() + 4].GetComponent<Stack>();

			if(receivingStack.tilesInStack() < havingStack.tilesInStack()) {
				removeTileTop(t.getStackIndex());
				addTileTop(t.getStackIndex() + 4, tile);
			}
		}
	}

	public void moveTileLeft(GameObject tile) {
		Tile t = tile.GetComponent<Tile>();
		// In the left column (0, 4, 8, 12), index % 4 is 0, and minus 1 would wrap to the right
		// end of the row above.
		if(t.isInteractable && !t.isSelected && t.getStackIndex() % 4 != 0) {
			Stack havingStack = spawner.GetComponent<SpawnTile>().stacks[t.getStackIndex()].GetComponent<Stack>();
			Stack receivingStack = spawner.GetComponent<SpawnTile>().stacks[t.getStackIndex() - 1].GetComponent<Stack>();

			if(receivingStack.tilesInStack() < havingStack.tilesInStack()) {
				removeTileTop(t.getStackIndex());
				addTileTop(t.getStackIndex() - 1, tile);
			}
		}
	}

	public void moveTileRight(GameObject tile) {
		Tile t = tile.GetComponent<Tile>();
		// Indices 3, 7, 11 and 15 form the right column, where plus 1 would wrap to the next row.
		if(t.isInteractable && !t.isSelected && 
		   t.getStackIndex() != 3 && 
		   t.getStackIndex() != 7 && 
		   t.getStackIndex() != 11 && 
		   t.getStackIndex() != 15) {

			Stack havingStack = spawner.GetComponent<SpawnTile>().stacks[t.getStackIndex()].GetComponent<Stack>();
			Stack receivingStack = spawner.GetComponent<SpawnTile>().stacks[t.getStackIndex() + 1].GetComponent<Stack>();

			if(receivingStack.tilesInStack() < havingStack.tilesInStack()) {
				removeTileTop(t.getStackIndex());
				addTileTop(t.getStackIndex() + 1, tile);
			}
		}
	}

	/// <summary>
	/// Marks the stacks that may hold the next tile of the chain: those surrounding stackIndex on
	/// the grid. Any index outside 0 to 15, such as -1, leaves the list empty and so only clears
	/// the highlights.
	/// </summary>
	public void markSelectable(int stackIndex) {
		
		GameObject[] stacks = spawner.GetComponent<SpawnTile>().stacks;
		
		// Clears the flags set by the previous call before the list is rebuilt.
		foreach(int stackIdx in selectableStacks) {
			stacks[stackIdx].GetComponent<Stack>().isSelectable = false;
		}
		
		for(int i = 0; i < selectableStacks.Count; i++) {
			stacks[i].GetComponent<Stack>().isSelectable = false;
		}
		
		selectableStacks.Clear();
		
		// Corners get 3 neighbours, edges 5 and inner stacks 8; for example, stack 5 gets 0, 1, 2,
		// 4, 6, 8, 9 and 10.
		if(stackIndex == 0) {
			selectableStacks.Add(1);
			selectableStacks.Add(4);
			selectableStacks.Add(5);
		}
		else if(stackIndex == 1) {
			selectableStacks.Add(0);
			selectableStacks.Add(2);
			selectableStacks.Add(4);
			selectableStacks.Add(5);
			selectableStacks.Add(6);
		}
		else if(stackIndex == 2) {
			selectableStacks.Add(1);
			selectableStacks.Add(3);
			selectableStacks.Add(5);
			selectableStacks.Add(6);
			selectableStacks.Add(7);
		}
		else if(stackIndex == 3) {
			selectableStacks.Add(2);
			selectableStacks.Add(6);
			selectableStacks.Add(7);
		}
		else if(stackIndex == 4) {
			selectableStacks.Add(0);
			selectableStacks.Add(1);
			selectableStacks.Add(5);
			selectableStacks.Add(9);
			selectableStacks.Add(8);
		}
		else if(stackIndex == 5) {
			selectableStacks.Add(0);
			selectableStacks.Add(1);
			selectableStacks.Add(2);
			selectableStacks.Add(4);
			selectableStacks.Add(6);
			selectableStacks.Add(8);
			selectableStacks.Add(9);
			selectableStacks.Add(10);
		}
		else if(stackIndex == 6) {
			selectableStacks.Add(1);
			selectableStacks.Add(2);
			selectableStacks.Add(3);
			selectableStacks.Add(5);
			selectableStacks.Add(7);
			selectableStacks.Add(9);
			selectableStacks.Add(10);
			selectableStacks.Add(11);
		}
		else if(stackIndex == 7) {
			selectableStacks.Add(2);
			selectableStacks.Add(3);
			selectableStacks.Add(6);
			selectableStacks.Add(10);
			selectableStacks.Add(11);
		}
		else if(stackIndex == 8) {
			selectableStacks.Add(4);
			selectableStacks.Add(5);
			selectableStacks.Add(9);
			selectableStacks.Add(12);
			selectableStacks.Add(13);
		}
		else if(stackIndex == 9) {
			selectableStacks.Add(4);
			selectableStacks.Add(5);
			selectableStacks.Add(6);
			selectableStacks.Add(8);
			selectableStacks.Add(10);
			selectableStacks.Add(12);
			selectableStacks.Add(13);
			selectableStacks.Add(14);
		}
		else if(stackIndex == 10) {
			selectableStacks.Add(5);
			selectableStacks.Add(6);
			selectableStacks.Add(7);
			selectableStacks.Add(9);
			selectableStacks.Add(11);
			selectableStacks.Add(13);
			selectableStacks.Add(14);
			selectableStacks.Add(15);
		}
		else if(stackIndex == 11) {
			selectableStacks.Add(6);
			selectableStacks.Add(7);
			selectableStacks.Add(10);
			selectableStacks.Add(14);
			selectableStacks.Add(15);
		}
		else if(stackIndex == 12) {
			selectableStacks.Add(8);
			selectableStacks.Add(9);
			selectableStacks.Add(13);
		}
		else if(stackIndex == 13) {
			selectableStacks.Add(8);
			selectableStacks.Add(9);
			selectableStacks.Add(10);
			selectableStacks.Add(12);
			selectableStacks.Add(14);
		}
		else if(stackIndex == 14) {
			selectableStacks.Add(9);
			selectableStacks.Add(10);
			selectableStacks.Add(11);
			selectableStacks.Add(13);
			selectableStacks.Add(15);
		}
		else if(stackIndex == 15) {
			selectableStacks.Add(10);
			selectableStacks.Add(11);
			selectableStacks.Add(14);
		}
		
		foreach(int stackIdx in selectableStacks) {
			stacks[stackIdx].GetComponent<Stack>().isSelectable = true;
		}
	}

	/// <summary>
	/// Works like deselectTiles but leaves the tile colours unchanged.
	/// </summary>
	public void deselectTilesNoLight() {	
		while(selectedTiles.Count > 0) {
			GameObject t = selectedTiles.Pop();

			t.GetComponent<Tile>().isSelected = false;
		}
	}

	public void deselectTiles() {	
		while(selectedTiles.Count > 0) {
			GameObject t = selectedTiles.Pop();

			t.GetComponent<Tile>().isSelected = false;

			t.renderer.material.SetColor("_Color", TILE_DEFAULT_COLOR);
		}
	}

	/// <summary>
	/// Handles a tap. Tapping a selected tile while the chain has more tiles restarts the chain
	/// from that tile alone, and tapping the only selected tile clears the chain. Tapping an
	/// unselected tile extends the chain if its stack is next to the last tile; otherwise the old
	/// chain is dropped and a new one starts.
	/// </summary>
	public void selectTile(GameObject tile) {
		Tile t = tile.GetComponent<Tile>();

		if(t.isInteractable) {
		
			if(t.isSelected) {
				// Another special edge case, if this is the last selected tile and will
				// deselect itself, then unlight every other stack for clarity
				if(selectedTiles.Count > 1) {
					deselectTiles();                                 // Call this deselection
					t.isSelected = true;                             // Mark tile as selected
					selectedTiles.Push(tile);   					 // Push onto stack
					markSelectable(t.getStackIndex());               // Mark tiles that we can select next                                                    
					tile.renderer.material.SetColor("_Color", TILE_SELECTED_COLOR);
				}
				else {
		     	    t.isSelected = false;
					// With one entry left, popping it empties the chain.
					selectedTiles.Pop();
					markSelectable(-1);
					tile.renderer.material.SetColor("_Color", TILE_DEFAULT_COLOR);
				}
			}
			else {
				// Check if this stack is selectable, if not than clear all other buttons
				if(!spawner.GetComponent<SpawnTile>().stacks[t.getStackIndex()].GetComponent<Stack>().isSelectable) {
					deselectTiles();
				}
		     	t.isSelected = true;
				selectedTiles.Push(tile);
				markSelectable(t.getStackIndex());
				tile.renderer.material.SetColor("_Color", TILE_SELECTED_COLOR);
			}
		}

		// This runs even for a non-interactable tile, so the board always shows the current
		// selection.
		wordBoard.GetComponent<WordBoard>().updateWordBoard();
	}

	/// <summary>
	/// Removes each selected tile from its stack and from the scene. A tile on top, whose depth
	/// equals the count minus 1 (depth 2 in a 3-tile stack), is popped; a deeper tile is removed by
	/// its depth and the tiles above drop down to fill the gap.
	/// </summary>
	public void destroyTiles() {
		GameObject[] stacks = spawner.GetComponent<SpawnTile>().stacks;
	
		while(selectedTiles.Count > 0) {
			GameObject t = selectedTiles.Pop();
			int sIndex = t.GetComponent<Tile>().getStackIndex();
			int dIndex = t.GetComponent<Tile>().getDepthIndex();

			if(dIndex == stacks[sIndex].GetComponent<Stack>().tilesInStack() - 1) {
				stacks[sIndex].GetComponent<Stack>().removeTileTop();
			}
			else {
				stacks[sIndex].GetComponent<Stack>().removeTile(dIndex);
				stacks[sIndex].GetComponent<Stack>().dropTilesDown(dIndex);
			}

			Destroy(t);
		}
		
		selectedTiles.Clear();
		// Passing -1 makes no stack selectable, which clears every highlight.
		markSelectable(-1);
	}

	/// <summary>
	/// Shows the bad colour for 0.3 seconds, then restores the default; the selection itself is not
	/// changed.
	/// </summary>
	IEnumerator flashBadLight(GameObject tile) {
		tile.renderer.material.SetColor("_Color", TILE_BAD_COLOR);
		yield return new WaitForSeconds(0.3f);
		tile.renderer.material.SetColor("_Color", TILE_DEFAULT_COLOR);
	}

	public void flashBadLights() {
		GameObject[] tiles = selectedTiles.ToArray();
		for(int i = 0; i < tiles.Length; i++) {
			StartCoroutine(flashBadLight(tiles[i]));
		}
	}

	/// <summary>
	/// Turns pop order back into selection order: picking C, A, T gives T, A, C from ToArray and
	/// "CAT" after the reverse.
	/// </summary>
	public string currentString() {
		string s = string.Empty;
		GameObject[] tiles = selectedTiles.ToArray();
		System.Array.Reverse(tiles);

		for(int i = 0; i < tiles.Length; i++) {
			s += tiles[i].GetComponent<Tile>().getLetter();
 		}

		return s;
	}
	
	/// <summary>
	/// Adds up the letter points, then doubles the sum for 5 or 6 tiles and quadruples it for 7 or
	/// more; five 1-point tiles give 10 and seven give 28.
	/// </summary>
	public int currentPoints() {
		int points = 0;
		GameObject[] tiles = selectedTiles.ToArray();
		int count = selectedTiles.Count;
		
		for(int i = 0; i < tiles.Length; i++) {
			points += tiles[i].GetComponent<Tile>().getPoints();
		}
		
		if(count == 5 || count == 6) {
			points *= 2;
		}
		
		if(count > 6) {
			points *= 4;
		}
	
		return points;
	}
}
