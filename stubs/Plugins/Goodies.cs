// Stand-in for the Goodies utility library: the loading-screen interface and the transform
// extension that the project calls.
using UnityEngine;
using UnityEngine.Events;

namespace Goodies.SceneSystem
{
    public interface ILoadingScreen
    {
        bool IsShowing { get; }
        bool IsHiding { get; }
        UnityEvent ShowCompleted { get; }
        UnityEvent HideCompleted { get; }
        void Show();
        void Hide();
    }
}

namespace Goodies.ExtensionMethods
{
    public static class TransformExtensions
    {
        public static void SetXYScale(this Transform transform, float x, float y)
        {
            transform.localScale = new Vector3(x, y, transform.localScale.z);
        }
    }
}
