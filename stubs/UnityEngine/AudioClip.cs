// Stand-in for Unity's AudioClip: only its name; the stand-in decodes no sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
