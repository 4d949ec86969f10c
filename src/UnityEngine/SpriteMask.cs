/*
 * Declares a sealed Renderer subclass that adds no members beyond an empty constructor.
 */
using UnityEngine.Scripting;
using UnityEngine.Bindings;

namespace UnityEngine
{
    public sealed class SpriteMask : Renderer
    {
        /// <summary>
        /// The empty body means construction only runs Renderer's parameterless constructor, which
        /// C# calls implicitly.
        /// </summary>
        public SpriteMask()
        {
        }
    }
}
