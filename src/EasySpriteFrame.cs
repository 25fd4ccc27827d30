/// <summary>
/// A sprite frame animation (Play/Stop), as SpriteAnimation plays it.
/// </summary>
public class EasySpriteFrame : SpriteAnimation
{
}
