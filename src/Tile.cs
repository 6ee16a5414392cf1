/*
 * Holds one board tile's letter, the manager object it reports to and its stack and depth
 * position, which Stack sets through setIndex.
 */
using UnityEngine;

public class Tile : MonoBehaviour {

	// Letter values A to Z, as on Scrabble tiles
	public static int[] LETTER_POINTS = {1, 3, 3, 2, 1, 4, 2, 4, 1, 8, 5, 1, 3, 1, 1, 3, 10, 1, 1, 1, 1, 4, 4, 8, 4, 10};

	public bool isInteractable;
	public bool isSelected;

	private GameObject manager;
	private string letter;
	private int stackIndex;
	private int depthIndex;

	public void setManager(GameObject manager) {
		this.manager = manager;
	}

	public GameObject getManager() {
		return manager;
	}

	public void setLetter(string letter) {
		this.letter = letter;
	}

	public string getLetter() {
		return letter;
	}

	public int getPoints() {
		// Indexes by character code minus 'A', so "E" gives 1 and "Q" gives 10; only uppercase A
		// to Z fall inside the table.
		return LETTER_POINTS[letter[0] - 'A'];
	}

	public void setIndex(int stackIndex, int depthIndex) {
		this.stackIndex = stackIndex;
		this.depthIndex = depthIndex;
	}

	public int getStackIndex() {
		return stackIndex;
	}

	// 0 at the bottom of the stack
	public int getDepthIndex() {
		return depthIndex;
	}
}
