/// <summary>
/// Four directions, numbered 0 to 3 in the order Up, Down, Left, Right.
/// </summary>
public enum GuidePos
{
    Up,
    Down,
    Left,
    Right,
}
