using UnityEngine;
using System.Collections.Generic;

public class WordList : MonoBehaviour {

	public TextAsset textFile;

	private string word;
	private Dictionary<string, string> wordList = new Dictionary<string, string>();

	// Use this for initialization
	void Start () {
		char[] separators = {'\n', '\r'};
		string[] arr = textFile.text.Split(separators);
		
		foreach(string ss in arr) {
			wordList[ss] = ss;
		}
	}

	// Update is called once per frame
	void Update () {

	}

	public bool isWord(string word) {
		if(word.Length < 3) return false;
		
		return wordList.ContainsKey(word);
	}
}
