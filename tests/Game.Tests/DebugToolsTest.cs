/*
 * Tests the debugger setup. A second SRDebug.Init keeps the console service made by the first, and
 * that console records later log messages. Profiler listeners on a camera call back once per
 * frame, one with the render time and one with the late update.
 */
using System.Collections.Generic;
using SRDebugger.Profiler;
using SRDebugger.Services;
using SRDebugger.Services.Implementation;
using SRF.Service;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DebugToolsTest : EngineTest
    {
        [Fact]
        public void InitRegistersTheConsoleOnceAndInstanceIsTheDebugService()
        {
            SRDebug.Init();
            IConsoleService console = SRServiceManager.GetService<IConsoleService>();
            // The repeated Init must not register a new console, or the Same check and the single
            // logged entry below would fail.
            SRDebug.Init();
            Debug.Log("kept by the console");

            Assert.Same(console, SRServiceManager.GetService<IConsoleService>());
            Assert.Single(console.Entries, e => e.Message == "kept by the console");
            Assert.IsType<SRDebugService>(SRDebug.Instance);
        }

        [Fact]
        public void ProfilerListenersReportEachFramesRenderAndLateUpdate()
        {
            GameObject camera = new GameObject("Camera", typeof(Camera), typeof(ProfilerCameraListener), typeof(ProfilerLateUpdateListener));
            var durations = new List<double>();
            int lateUpdates = 0;
            camera.GetComponent<ProfilerCameraListener>().RenderDurationCallback = (listener, seconds) => durations.Add(seconds);
            camera.GetComponent<ProfilerLateUpdateListener>().OnLateUpdate = () => lateUpdates++;

            Frames(3);

            Assert.Equal(3, lateUpdates);
            Assert.Equal(3, durations.Count);
            // Each duration is the render time of one frame in seconds, so it is expected to be
            // between 0 and 1.
            Assert.All(durations, d => Assert.InRange(d, 0, 1));
        }
    }
}
