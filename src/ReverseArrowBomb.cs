/// <summary>
/// An arrow bomb whose blast goes to the neighbour opposite its arrow.
/// </summary>
public class ReverseArrowBomb : FowardArrowBomb {
	protected override int blastWay(){
		return -1;
	}
}
