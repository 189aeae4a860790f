// PlayerCharacter의 이동 방향언급을 위한 열거형
public enum MovementDirection
{
    /// <summary>
    /// Values run Forward=0, Backward=1, Left=2, Right=3, Up=4, Down=5.
    /// </summary>
    Forward = 0,
    Backward,

    Left,
    Right,

    Up,
    Down,
}
