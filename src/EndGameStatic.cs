/*
 * Static fields hand the final score and stage to the ending scene.
 */
using UnityEngine;

public class EndgameStatic : MonoBehaviour {

	static public float maxTimer;
	static public float currentTimer;
	static public float health;
	static public int score;
	static public float stage;


	static public bool isPause;

}
