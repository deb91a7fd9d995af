/// <summary>
/// Names the eight neighbour directions: four straight and four diagonal.
/// </summary>
public enum direction {
	left , right , up , down , topLeft , topRight , downLeft , downRight
}
