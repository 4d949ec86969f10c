// Stand-in for the Unity engine (not the real engine): a sprite atlas that hands out blank sprites by name.
using System.Collections.Generic;

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        /// <summary>A blank sprite of that name (the same one for the same name).</summary>
        public Sprite GetSprite(string name)
        {
            Sprite s;
            if (name == null) return null;
            if (!sprites.TryGetValue(name, out s)) { s = new Sprite { name = name }; sprites[name] = s; }
            return s;
        }
    }
}
