using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Assets.Scripts.Utils
{
    /// <summary>
    ///     PLEASE READ IMPORTANT NOTE BELOW BEFORE USING !!!!
    ///     Fixes animation for UI graphics and transforms.
    ///     Sets graphics and transforms dirty after animation has been played
    ///         in order to recalculate mesh and UI correctly.
    ///     
    ///     Obsolete since version 4.6 (see version here - http://docs.unity3d.com/ScriptReference/Application-unityVersion.html), in versions 4.6 and later you should use UI Animation Component
    /// </summary>
    public class AnimationFix : MonoBehaviour
    {
        [SerializeField]
        private List<Graphic> _graphics;

        [SerializeField]
        private List<Transform> _transforms;

        private Animation _animation;

        private void Awake()
        {
            // Needs an Animation component on the same GameObject, because Update reads it every
            // frame.
            _animation = GetComponent<Animation>();
        }

        private void Update()
        {
            // While a clip plays, each listed graphic is rebuilt and each listed transform is
            // flagged on every frame. Entries must not be null.
            if (_animation.isPlaying)
            {
                foreach (Graphic graphic in _graphics)
                {
                    graphic.SetAllDirty();
                }

                foreach (Transform module in _transforms)
                {
                    // Forcing hasChanged makes any code that polls it treat the transform as
                    // moved.
                    module.hasChanged = true;
                }
            }
        }
    }
}
