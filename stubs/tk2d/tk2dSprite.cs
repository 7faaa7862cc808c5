// Stand-in for 2D Toolkit's sprite: all it has comes from tk2dBaseSprite.
public class tk2dSprite : tk2dBaseSprite
{
}
