// The Unity host's part: builds the scene that the game's scripts are wired into, calls Start,
// turns typed commands into mouse presses and prints what the screen would show.
using System.IO;
using System.Linq;
using UnityEngine;

public class Host {

	public GameObject manager;
	public GameObject spawner;
	public GameObject wordBoard;
	public GameObject wordList;

	/// <summary>
	/// Start is sent last because each Start reads the references set here, and the spawner's Start
	/// copies the tile prefab together with the components added to it.
	/// </summary>
	public Host(string words) {
		// Empties the shared scene and the pending coroutines, so a second Host in the same
		// process starts from nothing.
		GameObject.NewScene();
		manager = new GameObject("TileManager");
		spawner = new GameObject("Spawner");
		wordBoard = new GameObject("WordBoard");
		wordList = new GameObject("WordList");

		TileManager tileManager = manager.AddComponent<TileManager>();
		tileManager.spawner = spawner;
		tileManager.wordBoard = wordBoard;

		SpawnTile spawnTile = spawner.AddComponent<SpawnTile>();
		spawnTile.tileManager = manager;
		// The prefab's own Tile keeps isInteractable false, which keeps it out of the results of
		// top.
		spawnTile.tilePrefab = new GameObject("Tile");
		spawnTile.tilePrefab.AddComponent<Tile>();
		spawnTile.tilePrefab.AddComponent<TouchController>();
		spawnTile.tilePrefab.AddComponent<Renderer>();
		spawnTile.stacks = new GameObject[16];
		for(int i = 0; i < 16; i++) {
			spawnTile.stacks[i] = new GameObject("Stack");
			// Stack i sits at column i % 4 and z = 3 - i / 4, so row 0 is furthest up; stack 5 is
			// at (1, 0, 2).
			spawnTile.stacks[i].transform.position = new Vector3(i % 4, 0, 3 - i / 4);
			spawnTile.stacks[i].AddComponent<Stack>().stackIndex = i;
		}

		wordBoard.transform.position = new Vector3(1.5f, 0, -1);
		WordBoard board = wordBoard.AddComponent<WordBoard>();
		board.tileManager = manager;
		board.tilePrefab = new GameObject("WordTile");
		board.tilePrefab.AddComponent<WordTile>();

		wordList.AddComponent<WordList>().textFile = new TextAsset(words);

		// SendMessage calls Start on every component of each of these four objects; the prefabs
		// and stacks are not sent Start.
		foreach(GameObject g in new GameObject[] {manager, spawner, wordBoard, wordList}) {
			g.SendMessage("Start");
		}
	}

	public Tile top(int stackIndex) {
		// Stack.addTileTop leaves only the newest tile interactable, so this finds the top tile;
		// an empty stack gives null.
		return GameObject.FindObjectsOfType<Tile>().FirstOrDefault(t => t.isInteractable && t.getStackIndex() == stackIndex);
	}

	// Presses the mouse over the top tile of the stack and lets go dx, dy pixels away (y grows upwards)
	public void press(int stackIndex, float dx, float dy) {
		Tile t = top(stackIndex);
		if(t == null) return;
		// World x and z become screen pixels at 100 per unit, with z as screen y, so stack 5 is
		// pressed at (100, 200).
		Vector3 at = new Vector3(t.transform.position.x * 100, t.transform.position.z * 100, 0);
		Input.mousePosition = at;
		t.gameObject.SendMessage("OnMouseDown");
		Input.mousePosition = new Vector3(at.x + dx, at.y + dy, 0);
		t.gameObject.SendMessage("OnMouseUp");
	}

	public void run(string command) {
		// Unknown words do nothing; a missing argument throws IndexOutOfRangeException and a bad
		// number throws FormatException, and Main catches both.
		string[] w = command.Split(' ');
		TileManager tileManager = manager.GetComponent<TileManager>();
		if(w[0] == "tap") press(int.Parse(w[1]), 0, 0);
		// A swipe is a 100-pixel drag: "swipe 3 up" gives dx 0 and dy 100, and an unknown
		// direction gives a press with no drag.
		if(w[0] == "swipe") press(int.Parse(w[1]), w[2] == "left" ? -100 : w[2] == "right" ? 100 : 0, w[2] == "down" ? -100 : w[2] == "up" ? 100 : 0);
		if(w[0] == "destroy") tileManager.destroyTiles();
		if(w[0] == "flash") tileManager.flashBadLights();
		if(w[0] == "wait") MonoBehaviour.AdvanceTime(float.Parse(w[1]));
	}

	// Each stack as its top letter, its height and its top tile's colour: * selected, ! bad
	public string screen() {
		// Each stack prints as letter, height and marker, e.g. "B3* " for a selected B on three
		// tiles; an empty stack prints "-0" in the default colour.
		string s = "";
		for(int i = 0; i < 16; i++) {
			Tile t = top(i);
			Color c = t == null ? TileManager.TILE_DEFAULT_COLOR : t.renderer.material.color;
			s += (t == null ? "-" : t.getLetter()) + spawner.GetComponent<SpawnTile>().stacks[i].GetComponent<Stack>().tilesInStack();
			s += c.Equals(TileManager.TILE_SELECTED_COLOR) ? "* " : c.Equals(TileManager.TILE_BAD_COLOR) ? "! " : "  ";
			if(i % 4 == 3) s += "\n";
		}
		TileManager tileManager = manager.GetComponent<TileManager>();
		string word = tileManager.currentString();
		s += "word: " + word + ", " + tileManager.currentPoints() + " points, " + (wordList.GetComponent<WordList>().isWord(word) ? "a word" : "not a word") + "\n";
		return s + "word board: " + string.Join(" ", wordBoardTiles().Select(w => w.getLetter()));
	}

	// The tiles on the "WordBoard" layer, left to right
	public WordTile[] wordBoardTiles() {
		return GameObject.FindObjectsOfType<WordTile>().Where(w => w.gameObject.layer == LayerMask.NameToLayer("WordBoard")).OrderBy(w => w.transform.position.x).ToArray();
	}

	static void Main(string[] args) {
		Host host = new Host(File.ReadAllText(args.Length > 0 ? args[0] : Path.Combine(System.AppContext.BaseDirectory, "words.txt")));
		System.Console.WriteLine(host.screen());
		string line;
		while((line = System.Console.ReadLine()) != null) {
			try {
				host.run(line);
			}
			catch(System.Exception e) when(e is System.FormatException || e is System.IndexOutOfRangeException) {
				System.Console.WriteLine("commands: tap N, swipe N left|right|up|down, destroy, flash, wait S");
			}
			System.Console.WriteLine(host.screen());
		}
	}
}
