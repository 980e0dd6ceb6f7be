// Stand-in for 2D Toolkit (tk2d): a renderer, so nothing is drawn. Each part keeps what it
// would show: the sprite's name, the committed text, the animation clip played.
using UnityEngine;

public class tk2dSprite : Component
{
    public string spriteName;
    public void SetSprite(string name) => spriteName = name;
}

public class tk2dTextMesh : Component
{
    public string text;
    public string shownText;
    public void Commit() => shownText = text;
}

public class tk2dSpriteAnimator : Component
{
    public string clipName;
    public void Play(string name) => clipName = name;
}
