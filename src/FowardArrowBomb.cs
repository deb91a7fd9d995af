using UnityEngine;

/// <summary>
/// When its fuse runs out it also explodes the bomb in the neighbour cell its arrow points at.
/// BombSpawn gives only directions whose neighbour is on the board.
/// </summary>
public class FowardArrowBomb : ParentBomb {
	public direction arrow;

	// Cell steps for left, right, up, down, topLeft, topRight, downLeft, downRight; up is row - 1.
	static int[] stepX = { -1, 1, 0, 0, -1, 1, -1, 1 };
	static int[] stepY = { 0, 0, -1, 1, -1, -1, 1, 1 };

	public void setDirection(int d){
		arrow = (direction)d;
	}

	/// <summary>
	/// 1 when the blast goes where the arrow points, -1 when it goes the opposite way.
	/// </summary>
	protected virtual int blastWay(){
		return 1;
	}

	public override void bombExplode(){
		base.bombExplode ();
		int x = cellX () + stepX [(int)arrow] * blastWay ();
		int y = cellY () + stepY [(int)arrow] * blastWay ();
		foreach (GameObject bomb in GameObject.FindGameObjectsWithTag ("Bomb")) {
			ParentBomb other = bomb.GetComponent<ParentBomb> ();
			if (other.cellX () == x && other.cellY () == y) {
				other.bombExplode ();
			}
		}
	}
}
