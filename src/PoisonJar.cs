/// <summary>
/// Poison, not a bomb: a tap costs a heart, and when its fuse runs out it vanishes harmlessly.
/// </summary>
public class PoisonJar : ParentBomb {
	public override void isClicked(){
		bombExplode ();
	}

	protected override void fuseOut(){
		removeBomb ();
	}
}
