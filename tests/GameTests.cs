/*
 * Drives the game through Host commands and checks stack heights, top-tile colours, the selected
 * stacks and the printed screen against the fixed board of seed 155. Each test builds a fresh Host
 * through play, and the helpers turn a Host into values that can be compared, such as a 16-digit
 * height string. Tests run one at a time because the stub engine keeps its scene, clock and random
 * generator in static fields.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The board of seed 155, row by row: B A D K / K B I E / E U O L / U S O U
public class GameTests {

	static Host play(params string[] commands) {
		// The seed is set before the Host is built, since SpawnTile.Start draws every letter
		// inside the constructor.
		Random.InitState(155);
		Host host = new Host(File.ReadAllText("words.txt"));
		foreach(string c in commands) {
			host.run(c);
		}
		return host;
	}

	static Stack stack(Host host, int i) {
		return host.spawner.GetComponent<SpawnTile>().stacks[i].GetComponent<Stack>();
	}

	static string heights(Host host) {
		// One digit per stack, starting from stack 0: "3233..." means stack 1 holds two tiles.
		return string.Concat(Enumerable.Range(0, 16).Select(i => stack(host, i).tilesInStack()));
	}

	static Color colour(Host host, int i) {
		return host.top(i).renderer.material.color;
	}

	static int[] selected(Host host) {
		return host.manager.GetComponent<TileManager>().selectedTiles.Select(t => t.GetComponent<Tile>().getStackIndex()).OrderBy(i => i).ToArray();
	}

	[Fact]
	public void layOutBoard() {
		Host host = play();
		// The tile prefab is a scene object too, so its Tile is filtered out.
		Tile[] tiles = Object.FindObjectsOfType<Tile>().Where(t => t.gameObject != host.spawner.GetComponent<SpawnTile>().tilePrefab).ToArray();
		Assert.Equal(new string('3', 16), heights(host));
		Assert.Equal(16 * SpawnTile.STACK_HEIGHT, tiles.Length);
		Assert.All(tiles, t => Assert.Equal(t.getDepthIndex() == SpawnTile.STACK_HEIGHT - 1, t.isInteractable));
		Assert.All(tiles, t => Assert.Contains(t.getLetter(), SpawnTile.LETTERS));
		Assert.True(tiles.Select(t => t.getLetter()).Distinct().Count() > 1);
	}

	[Fact]
	public void tapSelectsChain() {
		Host host = play("tap 0", "tap 5");
		Assert.Equal(new[] {0, 5}, selected(host));
		Assert.Equal(TileManager.TILE_SELECTED_COLOR, colour(host, 5));
		Assert.Equal(TileManager.TILE_DEFAULT_COLOR, colour(host, 1));
	}

	[Fact]
	public void tapRules() {
		Host host = play("tap 0", "tap 1", "tap 15");
		Assert.Equal(new[] {15}, selected(host));
		Assert.Equal(TileManager.TILE_DEFAULT_COLOR, colour(host, 0));
		host.run("tap 15");
		Assert.Empty(selected(host));
		Assert.Equal(TileManager.TILE_DEFAULT_COLOR, colour(host, 15));
		Assert.False(stack(host, 11).isSelectable);
		host.run("tap 0");
		host.run("tap 1");
		host.run("tap 2");
		host.run("tap 1");
		Assert.Equal(new[] {1}, selected(host));
		Assert.Equal(TileManager.TILE_DEFAULT_COLOR, colour(host, 2));
		Assert.Equal(TileManager.TILE_SELECTED_COLOR, colour(host, 1));
	}

	[Fact]
	public void swipeSlidesTile() {
		Host host = play("tap 0", "destroy");
		Tile moved = host.top(1);
		host.run("swipe 1 left");
		Assert.Equal("3233333333333333", heights(host));
		Assert.Same(moved, host.top(0));
	}

	/// <summary>
	/// Each pair is consecutive by index but the swipe leads off the board's edge; for example,
	/// stack 4 starts row 1 and stack 3 ends row 0, so an index wrap must not count as a neighbour.
	/// </summary>
	[Theory]
	[InlineData(3, "swipe 4 left")]
	[InlineData(4, "swipe 3 right")]
	[InlineData(0, "swipe 3 up")]
	[InlineData(0, "swipe 12 down")]
	public void swipeStopsAtEdge(int shorter, string swipe) {
		Host host = play("tap " + shorter, "destroy");
		string before = heights(host);
		host.run(swipe);
		Assert.Equal(before, heights(host));
	}

	[Theory]
	[InlineData("swipe 5 up", "3333333333333333")]
	[InlineData("swipe 5 down", "3333333333333333")]
	[InlineData("swipe 5 left", "3333333333333333")]
	[InlineData("swipe 5 right", "3333333333333333")]
	[InlineData("tap 5,destroy,swipe 5 right", "3333323333333333")]
	public void swipeRefusedOntoStackAsHighOrHigher(string commands, string after) {
		// On a full board every swipe is refused; in the last case stack 5 is shortened, and
		// swiping it onto the full stack 6 is refused.
		Assert.Equal(after, heights(play(commands.Split(','))));
	}

	[Theory]
	[InlineData("tap 1", "swipe 1 down")]
	[InlineData("tap 4", "swipe 4 right")]
	[InlineData("tap 6", "swipe 6 left")]
	[InlineData("tap 9", "swipe 9 up")]
	public void swipeRefusedForSelectedTile(string tap, string swipe) {
		Assert.Equal("3333323333333333", heights(play("tap 5", "destroy", tap, swipe)));
	}

	[Fact]
	public void shortDragIsTap() {
		Host host = play("tap 0", "destroy");
		// A drag of (-50, 40) covers about 64 pixels and is expected to select stack 1 instead of
		// moving it onto stack 0.
		host.press(1, -50, 40);
		Assert.Equal("2333333333333333", heights(host));
		Assert.Equal(new[] {1}, selected(host));
	}

	[Theory]
	[InlineData("tap 0,tap 1", "B A", new[] {1.25f, 1.75f})]
	[InlineData("tap 2,tap 1,tap 0", "D A B", new[] {1.0f, 1.5f, 2.0f})]
	public void wordBoardShowsWordCentred(string taps, string letters, float[] xs) {
		Host host = play(taps.Split(','));
		Assert.EndsWith("word board: " + letters, host.screen());
		// The expected positions are centred on the board's x of 1.5 and spaced 0.5 apart.
		Assert.Equal(xs, host.wordBoardTiles().Select(w => w.transform.position.x));
	}

	[Fact]
	public void checkWord() {
		Host host = play("tap 0", "tap 1", "tap 2");
		// B 3 + A 1 + D 2 = 6; adding K 5 gives 11.
		Assert.Contains("word: BAD, 6 points, a word", host.screen());
		host.run("tap 3");
		Assert.Contains("word: BADK, 11 points, not a word", host.screen());
	}

	[Fact]
	public void shortWordRefused() {
		Random.InitState(155);
		// The list holds BA, yet a two-letter word is expected to be refused.
		Host host = new Host("BA\nBAD");
		host.run("tap 0");
		host.run("tap 1");
		Assert.Contains("word: BA, 4 points, not a word", host.screen());
	}

	[Theory]
	[InlineData("tap 0,tap 1,tap 2", "BAD, 6")]
	[InlineData("tap 0,tap 1,tap 2,tap 3,tap 7", "BADKE, 24")]
	[InlineData("tap 0,tap 1,tap 2,tap 3,tap 7,tap 6", "BADKEI, 26")]
	[InlineData("tap 0,tap 1,tap 2,tap 3,tap 7,tap 6,tap 5", "BADKEIB, 64")]
	public void scoreWord(string taps, string score) {
		// Letter sums of 12, 13 and 16 for five, six and seven letters are expected as 24, 26 and
		// 64: doubled, doubled and quadrupled.
		Assert.Contains("word: " + score + " points", play(taps.Split(',')).screen());
	}

	[Fact]
	public void destroyClearsWord() {
		Host host = play("tap 0", "tap 1", "destroy");
		Assert.Equal("2233333333333333", heights(host));
		Assert.Empty(selected(host));
		Assert.DoesNotContain(Object.FindObjectsOfType<Tile>(), t => t.isSelected);
		Assert.All(Enumerable.Range(0, 16), i => Assert.False(stack(host, i).isSelectable));
		Assert.Equal(1, host.top(0).getDepthIndex());
	}

	[Fact]
	public void destroyDropsTileAboveSelected() {
		// The moved tile lands on the selected tile; destroying the selected tile must lower the
		// moved tile from depth 2 to depth 1, at height TILE_HEIGHT.
		Host host = play("tap 0", "destroy", "tap 0");
		Tile buried = host.top(0);
		host.run("swipe 1 left");
		Tile moved = host.top(0);
		host.run("destroy");
		Assert.Equal(2, stack(host, 0).tilesInStack());
		Assert.DoesNotContain(buried, Object.FindObjectsOfType<Tile>());
		Assert.Same(moved, host.top(0));
		Assert.Equal(1, moved.getDepthIndex());
		Assert.Equal(Stack.TILE_HEIGHT, moved.transform.position.y, 5);
	}

	[Fact]
	public void flashBadWord() {
		// The bad colour is expected to still show 0.2 s after flash and to be gone by 0.3 s.
		Host host = play("tap 0", "tap 1", "flash", "wait 0.2");
		Assert.Equal(TileManager.TILE_BAD_COLOR, colour(host, 0));
		Assert.Equal(TileManager.TILE_BAD_COLOR, colour(host, 1));
		host.run("wait 0.1");
		Assert.Equal(TileManager.TILE_DEFAULT_COLOR, colour(host, 0));
		Assert.Equal(TileManager.TILE_DEFAULT_COLOR, colour(host, 1));
	}
}
