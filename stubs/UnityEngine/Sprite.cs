// Stand-in for Unity's Sprite: only its name; the stand-in decodes no image.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
