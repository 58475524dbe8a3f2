/*
 * Measures how long the attached camera takes each frame, from the start of culling to the end of
 * rendering, and passes the seconds plus this listener to RenderDurationCallback.
 */
using System;
using System.Diagnostics;
using UnityEngine;

namespace SRDebugger.Profiler
{
    [RequireComponent(typeof(Camera))]
    public class ProfilerCameraListener : MonoBehaviour
    {
        private Camera _camera; 
        private Stopwatch _stopwatch;

        public Action<ProfilerCameraListener, double> RenderDurationCallback; 
       
        public Camera Camera
        {
            get { return _camera; }
        }

        private void Awake()
        {
            _camera = GetComponent<Camera>();

            _stopwatch = new Stopwatch();
        }

        private void OnPreCull()
        {
            _stopwatch.Start();
        }

        private void OnPostRender()
        {
            double duration = _stopwatch.Elapsed.TotalSeconds;

            _stopwatch.Stop();
            // Without Reset the stopwatch would keep its total, so the next frame's reading would
            // include this frame's time.
            _stopwatch.Reset();

            if (RenderDurationCallback != null)
            {
                RenderDurationCallback(this, duration);
            }
        }
    }
}
