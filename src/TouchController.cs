/*
 * Turns a press and release on a tile into a swipe that moves it one stack over or a tap that
 * selects it, and sends either to the TileManager reached through the tile.
 */
using UnityEngine;

public class TouchController : MonoBehaviour {

	private Vector2 downLoc;
	private Vector2 upLoc;
	private const float TOUCH_THRESHOLD = 70.0f;

	void OnMouseDown() {
		downLoc = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
	}

	void OnMouseUp() {
		upLoc = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		
		// A release under 70 screen units from the press is a tap. Otherwise the larger difference
		// picks the axis: down at (100, 200) and up at (20, 210) is about 80 apart with xDiff 80,
		// so the tile moves left.
		if(Vector2.Distance(downLoc, upLoc) >= TOUCH_THRESHOLD) {
			float xDiff = downLoc.x - upLoc.x;
			float yDiff = downLoc.y - upLoc.y;
			
			if(Mathf.Abs(xDiff) > Mathf.Abs(yDiff)) {
				if(xDiff > 0.0f) {
					gameObject.GetComponent<Tile>().getManager().GetComponent<TileManager>().moveTileLeft(this.gameObject);
				}
				else {
					gameObject.GetComponent<Tile>().getManager().GetComponent<TileManager>().moveTileRight(this.gameObject);
				}
			}
			else {
				if(yDiff > 0.0f) {
					gameObject.GetComponent<Tile>().getManager().GetComponent<TileManager>().moveTileDown(this.gameObject);
				}
				else {
					gameObject.GetComponent<Tile>().getManager().GetComponent<TileManager>().moveTileUp(this.gameObject);
				}
			}
			
		}
		else {
			gameObject.GetComponent<Tile>().getManager().GetComponent<TileManager>().selectTile(this.gameObject);
		}
	}
}
