/*
 * Forwards Unity's LateUpdate each frame to the OnLateUpdate delegate and does nothing when none
 * is assigned.
 */
using System;
using UnityEngine;

namespace SRDebugger.Profiler
{
    public class ProfilerLateUpdateListener : MonoBehaviour
    {
        public Action OnLateUpdate; 

        private void LateUpdate()
        {
            if (OnLateUpdate != null)
            {
                OnLateUpdate();
            }
        }
    }
}
