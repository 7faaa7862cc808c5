// The side of the text on which an element's sprite sits; WaveScript flips between the two.
public enum DirectionEnum
{
    Left,
    Right
}
