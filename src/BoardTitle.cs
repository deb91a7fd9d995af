using UnityEngine;

/// <summary>
/// A board tile behind the bombs, one per cell. While the hammer's cell picker is open, a tap on
/// the tile puts the hammer on its cell.
/// </summary>
public class BoardTitle : MonoBehaviour {
	public int x;
	public int y;
	public PowerController powerController;

	public void isSelected(){
		if (powerController.hammerCanvas.gameObject.activeSelf) {
			powerController.setHammer (x * 3 + y);
		}
	}
}
