/// <summary>
/// Lists the input gestures: none, a tap, or a slide left or right.
/// </summary>
public enum Direction
{
    none,
    tap,
    slideLeft,
    slideRight,
}
