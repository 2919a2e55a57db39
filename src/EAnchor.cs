/// <summary>
/// Which point of a widget's box sits at its origin.
/// </summary>
public enum EAnchor
{
    CENTER,
    TOP_LEFT,
    TOP,
    TOP_RIGHT,
    LEFT,
    RIGHT,
    BOTTOM_LEFT,
    BOTTOM,
    BOTTOM_RIGHT
}
