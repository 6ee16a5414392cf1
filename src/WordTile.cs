/*
 * Holds the letter shown by one tile on the word board.
 */
using UnityEngine;

public class WordTile : MonoBehaviour {

	private string letter;

	public void setLetter(string letter) {
		this.letter = letter;
	}

	public string getLetter() {
		return letter;
	}
}
