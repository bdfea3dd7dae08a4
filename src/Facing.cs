/// <summary>
/// Names the two horizontal directions, left and right, something can face.
/// </summary>
public enum Facing
{
    Left,
    Right
}
