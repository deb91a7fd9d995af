/// <summary>
/// Nothing beyond ParentBomb: the prefab gives the look and the fuse.
/// </summary>
public class SpikeBomb : ParentBomb {
}
