using UnityEngine;

namespace DG.Tweening
{ 
    
    public static class DOTweenAnimationExtensions
    {
        /// <summary>Returns TRUE if the given component type corresponds to or inherits from the given type.
        /// <code>if (component.IsSameOrSubclassOf&lt;RectTransform&gt;()) {...}</code></summary>
        public static bool IsSameOrSubclassOf<T> (this Component t)
        {
            // Uses the runtime type, so a null component returns false.
            return t is T;
        }

    }
}
