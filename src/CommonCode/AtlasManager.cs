/*
 * Loads a sprite by its Resources path, giving null when none exists.
 */
using UnityEngine;

namespace CommonCode
{
    public static class AtlasManager
    {
        public static Sprite LoadSprite(string name)
        {
            return Resources.Load<Sprite>(name);
        }
    }
}
