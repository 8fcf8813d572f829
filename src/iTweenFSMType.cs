/// <summary>
/// Integer-backed tween kinds: all at 0, then move through look up to 7.
/// </summary>
public enum iTweenFSMType
    : int
{
    all = 0,
    move = 1,
    rotate = 2,
    scale = 3,
    shake = 4,
    position = 5,
    value = 6,
    look = 7,
}
