/// <summary>
/// Six step directions on the triangular grid: an upright tile allows S, NE and NW, and an inverted
/// one allows N, SE and SW.
/// </summary>
public enum MoveDirection
{
    N,
    NE,
    NW,
    S,
    SE,
    SW
}
