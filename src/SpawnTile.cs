using UnityEngine;

public class SpawnTile : MonoBehaviour {

	public static int STACK_HEIGHT = 3;
	// Each letter as often as in English, as in a set of Scrabble tiles
	public static string LETTERS = "AAAAAAAAABBCCDDDDEEEEEEEEEEEEFFGGGHHIIIIIIIIIJKLLLLMMNNNNNNOOOOOOOOPPQRRRRRRSSSSTTTTTTUUUUVVWWXYYZ";

	public GameObject[] stacks;     // the 4x4 board, row by row, row 0 at the top
	public GameObject tilePrefab;
	public GameObject tileManager;

	// Use this for initialization
	void Start () {
		foreach(GameObject stack in stacks) {
			for(int i = 0; i < STACK_HEIGHT; i++) {
				GameObject tile = Instantiate(tilePrefab, stack.transform.position, Quaternion.identity) as GameObject;
				Tile t = tile.GetComponent<Tile>();
				// The max of Range is exclusive, so every index of LETTERS can come up. Repeated
				// letters make common ones likelier.
				t.setLetter(LETTERS[Random.Range(0, LETTERS.Length)].ToString());
				t.setManager(tileManager);
				// Each added tile becomes the only interactable tile of its stack.
				stack.GetComponent<Stack>().addTileTop(tile);
			}
		}
	}
}
