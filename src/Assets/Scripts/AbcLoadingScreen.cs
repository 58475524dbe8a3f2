/*
 * A loading screen that appears and disappears by switching its own game object on and off. Show
 * and Hide raise their completion events immediately, inside the same call, so listeners carry on
 * without waiting for any animation.
 */
using UnityEngine;
using UnityEngine.Events;

using Goodies.SceneSystem;

namespace Assets.Scripts
{
    public class AbcLoadingScreen : MonoBehaviour, ILoadingScreen
    {
        private readonly UnityEvent _showCompleted = new UnityEvent();
        private readonly UnityEvent _hideCompleted = new UnityEvent();

        public bool IsShowing
        {
            get;
            private set;
        }

        public bool IsHiding
        {
            get;
            private set;
        }

        public UnityEvent ShowCompleted
        {
            get
            {
                return _showCompleted;
            }
        }

        public UnityEvent HideCompleted
        {
            get
            {
                return _hideCompleted;
            }
        }

        /// <summary>
        /// The object is activated first so that ShowCompleted listeners already see the screen as
        /// active.
        /// </summary>
        public void Show()
        {
            gameObject.SetActive(true);
            ShowCompleted.Invoke();
        }


        public void Hide()
        {
            gameObject.SetActive(false);
            HideCompleted.Invoke();
        }
    }
}
