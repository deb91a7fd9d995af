using UnityEngine;

/// <summary>
/// When half its fuse has burnt it walks one cell (0 left, 1 up, 2 right, 3 down) if that cell is
/// empty, taking its mark on the board with it.
/// </summary>
public class BombServitor : ParentBomb {
	int walkDirection;
	bool hasWalked;

	public void setDirection(int d){
		walkDirection = d;
	}

	protected override void Update () {
		if (!PlayerInfo.isPaused && !hasWalked && timer >= seconds / 2) {
			hasWalked = true;
			walk ();
		}
		base.Update ();
	}

	void walk(){
		int x = cellX ();
		int y = cellY ();
		int newX = x + (walkDirection == 0 ? -1 : walkDirection == 2 ? 1 : 0);
		int newY = y + (walkDirection == 1 ? -1 : walkDirection == 3 ? 1 : 0);
		if (BombSpawn.board [newX, newY] != 0)
			return;
		BombSpawn.board [x, y] = 0;
		BombSpawn.board [newX, newY] = 1;
		transform.position = new Vector3 (1.65f + 2.85f * newX, -7.4f - 2.85f * newY, transform.position.z);
	}
}
