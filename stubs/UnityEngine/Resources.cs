// Stand-in for Unity's Resources and serialization. Resources.Load reads the Resources folder copied
// next to the program: NAME.json holds a ScriptableObject asset ({"type": ..., "fields": {...}}) or
// a prefab ({"name", "active", "tag", "components": [{"type", "fields"}], "children": [...]}, where a
// field naming an object or component holds its path in the prefab, such as "Canvas/Alpha");
// NAME.wav is an AudioClip. Anything else gives null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        /// <summary>Like Unity, gives the same asset to every call.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o;
            if (!cache.TryGetValue(path, out o)) cache[path] = o = Read(Path.Combine(AppContext.BaseDirectory, "Resources", path));
            return systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }

        static Object Read(string file)
        {
            Object o = null;
            if (File.Exists(file + ".json"))
            {
                JObject json = JObject.Parse(File.ReadAllText(file + ".json"));
                if (json["type"] == null) o = Build(json, false);
                else
                {
                    o = ScriptableObject.CreateInstance(Serializer.FindType((string)json["type"]));
                    Serializer.Populate(o, (JObject)json["fields"], null);
                }
            }
            else if (File.Exists(file + ".wav"))
            {
                byte[] wav = File.ReadAllBytes(file + ".wav");
                o = new AudioClip { length = (wav.Length - 44) / (float)BitConverter.ToInt32(wav, 28) };
            }
            if (o != null) o.name = Path.GetFileName(file);
            return o;
        }

        internal static GameObject Build(JObject json, bool live)
        {
            List<KeyValuePair<Component, JObject>> made = new List<KeyValuePair<Component, JObject>>();
            Engine.building++;
            GameObject go;
            try { go = Make(json, null, made); }
            finally { Engine.building--; }
            foreach (KeyValuePair<Component, JObject> p in made) Serializer.Populate(p.Key, p.Value, go);
            if (!live)
            {
                go.prefabSource = json;
                return go;
            }
            foreach (Transform t in go.transform.Subtree())
            {
                t.gameObject.live = true;
                Engine.objects.Add(t.gameObject);
            }
            Engine.ActivationChanged(go, false);
            return go;
        }

        static GameObject Make(JObject node, Transform parent, List<KeyValuePair<Component, JObject>> made)
        {
            JArray components = (JArray)node["components"] ?? new JArray();
            GameObject go = components.Any(c => Serializer.FindType((string)c["type"]) == typeof(RectTransform))
                ? new GameObject((string)node["name"], typeof(RectTransform)) : new GameObject((string)node["name"]);
            go.active = (bool?)node["active"] ?? true;
            go.tag = (string)node["tag"] ?? "Untagged";
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (JObject c in components)
            {
                Type type = Serializer.FindType((string)c["type"]);
                // When a prefab lists a type the object already has, this reuses the first
                // component instead of adding another as a Unity prefab would, so both entries'
                // fields are populated onto that same component.
                Component component = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.GetComponent(type) ?? go.AddComponent(type);
                made.Add(new KeyValuePair<Component, JObject>(component, (JObject)c["fields"]));
            }
            foreach (JObject child in (JArray)node["children"] ?? new JArray()) Make(child, go.transform, made);
            return go;
        }
    }

    /// <summary>Unity's serialization rules: serialized fields are public or [SerializeField] ones.</summary>
    internal static class Serializer
    {
        static GameObject prefabRoot;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            Converters = { new ReferenceConverter() }
        });

        internal static Type FindType(string name)
        {
            Type t;
            if (!types.TryGetValue(name, out t))
            {
                Type[] all = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } }).ToArray();
                types[name] = t = all.FirstOrDefault(x => x.FullName == name) ?? all.FirstOrDefault(x => x.Name == name);
            }
            if (t == null) throw new TypeLoadException("No type named " + name);
            return t;
        }

        internal static void Populate(object target, JObject fields, GameObject root)
        {
            if (fields == null) return;
            prefabRoot = root;
            using (JsonReader reader = fields.CreateReader()) serializer.Populate(reader, target);
        }

        /// <summary>As Unity does, serialized lists, arrays and [Serializable] classes are never null.</summary>
        internal static void FillDefaults(object o, int depth = 0)
        {
            for (Type t = o.GetType(); t != null && depth < 7; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.GetValue(o) != null
                        || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    object value = null;
                    if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
                    else if (ft.IsClass && ft.IsSerializable && !ft.IsAbstract && !typeof(Delegate).IsAssignableFrom(ft)
                        && !typeof(Object).IsAssignableFrom(ft) && ft != typeof(string) && !(ft.Namespace ?? "").StartsWith("System")
                        && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    {
                        value = Activator.CreateInstance(ft, true);
                        FillDefaults(value, depth + 1);
                    }
                    if (value != null) f.SetValue(o, value);
                }
        }

        class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (MemberInfo m in t.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        FieldInfo f = m as FieldInfo;
                        PropertyInfo p = m as PropertyInfo;
                        // Unity serializes only fields that are public or marked [SerializeField],
                        // and never readonly fields or properties. This resolver also takes
                        // private fields without the attribute and properties with a public
                        // setter, and CreateProperty below marks every member writable, readonly
                        // fields included.
                        bool field = f != null && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.Name.Contains("<");
                        bool property = p != null && p.SetMethod != null && p.SetMethod.IsPublic && p.GetIndexParameters().Length == 0;
                        if ((field || property) && members.All(x => x.Name != m.Name)) members.Add(m);
                    }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }

        /// <summary>A field holding an engine object is read from its path in the prefab, or from Resources in an asset.</summary>
        class ReferenceConverter : JsonConverter
        {
            public override bool CanWrite { get { return false; } }
            public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { throw new NotSupportedException(); }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null) return null;
                string path = (string)reader.Value;
                if (prefabRoot == null) return Resources.Load(path, objectType);
                Transform t = path == "" ? prefabRoot.transform : prefabRoot.transform.Find(path);
                if (t == null) throw new JsonSerializationException("No object at " + path);
                return objectType == typeof(GameObject) ? (object)t.gameObject : t.gameObject.GetComponent(objectType);
            }
        }
    }
}
