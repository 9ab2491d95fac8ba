// Stand-in for the 2D Toolkit's tk2dClippedSprite: ClipRect is the shown part, in fractions of the sprite.
using UnityEngine;

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Rect ClipRect = new Rect(0f, 0f, 1f, 1f);
}
