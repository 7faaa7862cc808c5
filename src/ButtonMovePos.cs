// OriginalPos: where the element was laid out; AwayPos: off to the side by its awayOffset.
public enum ButtonMovePos
{
    OriginalPos,
    AwayPos
}
