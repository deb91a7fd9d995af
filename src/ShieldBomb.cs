/// <summary>
/// Its object is named "Shield" while the shield stands, which PowerController.powerTouch spares.
/// The first tap breaks the shield, the next pops the bomb.
/// </summary>
public class ShieldBomb : ParentBomb {
	void Awake(){
		gameObject.name = "Shield";
	}

	public override void isClicked(){
		if (gameObject.name == "Shield") {
			gameObject.name = "BrokenShield";
			return;
		}
		popExplode ();
	}
}
