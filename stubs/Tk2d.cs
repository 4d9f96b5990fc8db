// Stand-in for 2D Toolkit (tk2d) and EasyFont: sprites and text meshes that keep what they show.
using UnityEngine;

public class tk2dBaseSprite : Component
{
    public Color color = new Color(1, 1, 1, 1);
    public string spriteName;

    public void SetSprite(string name) => spriteName = name;
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Vector2 clipTopRight = Vector2.one;
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions;
}

public class tk2dTextMesh : Component
{
    public string text = "";
}

public class EasyFontTextMesh : Component
{
    public string text = "";
}
