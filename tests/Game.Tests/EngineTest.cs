using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts the game anew on an empty engine with its own data folder and collects what is
    /// logged; an exception logged by a script fails it. Objects are built under an inactive root and
    /// woken by activating it, so that their fields are set before Awake, as a scene sets them.
    /// </summary>
    public abstract class EngineTest : IDisposable
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        protected readonly List<string> Log = new List<string>();
        readonly List<string> exceptions = new List<string>();

        protected EngineTest()
        {
            Engine.Reset();
            Tracking.StopTracking();
            Engine.PersistentDataPath = Directory.CreateTempSubdirectory("game-test").FullName;
            Restart();
            Application.logMessageReceived += Record;
        }

        /// <summary>Drops the player data read so far, as a new start of the app does.</summary>
        protected static void Restart()
        {
            Set(typeof(GameData), "instance", null);
            Set(typeof(LoaderProfileTexture), "instance", null);
            Set(typeof(PurchaseUtil), "instance", null);
            Set(typeof(GamePropertyManager), "instance", null);
            foreach (FieldInfo f in typeof(Unibiller).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
            Unibiller.AnswerInTest(Unibiller.StandInAnswer.Unpaid);
        }

        void Record(string message, string stackTrace, LogType type)
        {
            Log.Add(message);
            if (type == LogType.Exception) exceptions.Add(message + "\n" + stackTrace);
        }

        public void Dispose()
        {
            Application.logMessageReceived -= Record;
            Assert.Empty(exceptions);
        }

        protected static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Engine.Step();
        }

        protected static void Seconds(float seconds)
        {
            Frames((int)Math.Ceiling(seconds * 60) + 1);
        }

        protected static GameObject Root(string name, params Type[] components)
        {
            return Make(name, null, components);
        }

        protected static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            return Make(name, parent, components);
        }

        /// <summary>The components are added once the object is inactive or under its parent, so Awake waits for activation.</summary>
        static GameObject Make(string name, GameObject parent, Type[] components)
        {
            GameObject go = new GameObject(name, Array.FindAll(components, t => t == typeof(RectTransform)));
            if (parent == null) go.SetActive(false);
            else go.transform.SetParent(parent.transform, false);
            foreach (Type t in components) if (t != typeof(RectTransform)) go.AddComponent(t);
            return go;
        }

        /// <summary>Sets a field of any visibility, as the scene's serialized values do; a Type target sets a static one.</summary>
        protected static void Set(object target, string field, object value)
        {
            Type type = target as Type ?? target.GetType();
            FieldInfo f = null;
            for (Type t = type; f == null; t = t.BaseType) f = t.GetField(field, Fields);
            f.SetValue(target is Type ? null : target, value);
        }

        protected static T Get<T>(object target, string field)
        {
            FieldInfo f = null;
            for (Type t = target.GetType(); f == null; t = t.BaseType) f = t.GetField(field, Fields);
            return (T)f.GetValue(target);
        }
    }
}
