/*
 * Loads the word file into a lookup once at start and answers whether a string is a listed word.
 */
using UnityEngine;
using System.Collections.Generic;

public class WordList : MonoBehaviour {

	public TextAsset textFile;

	private string word;
	private Dictionary<string, string> wordList = new Dictionary<string, string>();

	// Use this for initialization
	void Start () {
		char[] separators = {'\n', '\r'};
		string[] lines = textFile.text.Split(separators);
		
		foreach(string line in lines) {
			wordList[line] = line;
		}
	}

	// Update is called once per frame
	void Update () {

	}

	public bool isWord(string word) {
		// Strings under three letters never count; longer ones must match a listed line exactly,
		// case included.
		if(word.Length < 3) return false;
		
		return wordList.ContainsKey(word);
	}
}
