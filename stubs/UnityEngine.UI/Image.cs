// Stand-in for Unity UI's Image: raycastTarget decides whether a tap reaches the object's button.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f);
        public bool raycastTarget = true;
    }
}
