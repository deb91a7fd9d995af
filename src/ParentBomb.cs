using UnityEngine;

/// <summary>
/// Base of every bomb. The fuse (seconds, set per prefab) burns in scaled time and stands still
/// while the game is paused; a tap pops the bomb, a spent fuse explodes it.
/// </summary>
public class ParentBomb : MonoBehaviour {
	public float seconds;
	protected float timer;

	protected virtual void Update () {
		if (PlayerInfo.isPaused)
			return;
		timer += Time.deltaTime;
		if (timer >= seconds) {
			fuseOut ();
		}
	}

	protected virtual void fuseOut(){
		bombExplode ();
	}

	public virtual void isClicked(){
		popExplode ();
	}

	/// <summary>
	/// One point for the player; callers that clear many bombs at once take those points back.
	/// </summary>
	public void popExplode(){
		PlayerInfo.score += 1;
		removeBomb ();
	}

	public virtual void bombExplode(){
		PlayerInfo.loseHealth ();
		removeBomb ();
	}

	protected void removeBomb(){
		BombSpawn.board [cellX (), cellY ()] = 0;
		Destroy (gameObject);
	}

	// Cell (x, y) stands at (1.65 + 2.85x, -7.4 - 2.85y), as BombSpawn places the bombs.
	public int cellX(){
		return Mathf.RoundToInt ((transform.position.x - 1.65f) / 2.85f);
	}

	public int cellY(){
		return Mathf.RoundToInt ((-7.4f - transform.position.y) / 2.85f);
	}
}
