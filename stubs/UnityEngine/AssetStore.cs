/* Stand-in for the Unity editor's asset database: builds assets from JSON files under Assets/ (one file per asset,
   address = path under Assets/ without .json), caches them and indexes their labels. */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.AddressableAssets;

namespace UnityEngine
{
    public static class AssetStore
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<string, object> _cache = new Dictionary<string, object>();
        private static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();
        private static Dictionary<string, List<(string Address, string Type)>> _labels;
        private static List<string> _roots;

        // The game's Assets/ folder: the outermost one above the current directory, else above the program's.
        public static string Root => Roots[^1];

        // Every Assets/ folder found there, nearest first: a nearer one (the tests' own) adds its assets to the game's.
        private static List<string> Roots => _roots ??= new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory }
            .Select(Find).FirstOrDefault(found => found.Count > 0)
            ?? throw new DirectoryNotFoundException("No Assets/ folder above the current or the program's directory.");

        internal static object Load(string address)
        {
            if (_cache.TryGetValue(address, out object asset))
            {
                return asset;
            }
            string path = Roots.Select(root => Path.Combine(root, address + ".json")).FirstOrDefault(File.Exists);
            if (path == null)
            {
                return null;
            }
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
            {
                asset = BuildAsset(document.RootElement, Path.GetFileName(address));
            }
            _cache[address] = asset;
            return asset;
        }

        internal static List<object> LoadLabel(string label, Type type) =>
            Labels().TryGetValue(label, out var assets)
                ? assets.Where(a => type.IsAssignableFrom(Resolve(a.Type))).Select(a => Load(a.Address)).ToList()
                : new List<object>();

        internal static List<string> LabelAddresses(string label) =>
            Labels().TryGetValue(label, out var assets) ? assets.Select(a => a.Address).ToList() : new List<string>();

        internal static void Clear()
        {
            _cache.Clear();
            _labels = null;
        }

        private static List<string> Find(string directory)
        {
            List<string> found = new List<string>();
            for (DirectoryInfo d = new DirectoryInfo(directory); d != null; d = d.Parent)
            {
                string assets = Path.Combine(d.FullName, "Assets");
                if (Directory.Exists(assets))
                {
                    found.Add(assets);
                }
            }
            return found;
        }

        private static Dictionary<string, List<(string Address, string Type)>> Labels()
        {
            if (_labels != null)
            {
                return _labels;
            }
            _labels = new Dictionary<string, List<(string, string)>>();
            IEnumerable<(string, string)> files = Roots.SelectMany(folder => Directory
                .EnumerateFiles(folder, "*.json", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(file => (file, Path.ChangeExtension(Path.GetRelativePath(folder, file), null).Replace('\\', '/'))));
            foreach ((string file, string address) in files)
            {
                using JsonDocument document = JsonDocument.Parse(File.ReadAllText(file));
                JsonElement root = document.RootElement;
                if (root.ValueKind != JsonValueKind.Object || !root.TryGetProperty("type", out JsonElement type)
                    || !root.TryGetProperty("labels", out JsonElement labels))
                {
                    continue;
                }
                foreach (JsonElement label in labels.EnumerateArray())
                {
                    if (!_labels.TryGetValue(label.GetString(), out var list))
                    {
                        _labels[label.GetString()] = list = new List<(string, string)>();
                    }
                    list.Add((address, type.GetString()));
                }
            }
            return _labels;
        }

        private static Type Resolve(string name)
        {
            if (!_types.TryGetValue(name, out Type type))
            {
                type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                    ?? throw new TypeLoadException($"AssetStore: no type '{name}'.");
                _types[name] = type;
            }
            return type;
        }

        private static Type TypeOf(JsonElement element) => Resolve(element.GetProperty("type").GetString());

        private static object BuildAsset(JsonElement element, string name)
        {
            Type type = TypeOf(element);
            if (type == typeof(GameObject))
            {
                List<(object, JsonElement)> pending = new List<(object, JsonElement)>();
                List<Component> root = new List<Component>();
                GameObject prefab = BuildGameObject(element, root, pending);
                foreach ((object component, JsonElement fields) in pending)
                {
                    Fill(component, fields, root);
                }
                return prefab;
            }
            // No Awake or OnEnable message reaches the object created here, while Unity sends
            // OnEnable to a ScriptableObject as it loads.
            object asset = Activator.CreateInstance(type, true);
            if (asset is Object engineObject)
            {
                engineObject.name = name;
            }
            if (element.TryGetProperty("fields", out JsonElement values))
            {
                Fill(asset, values, null);
            }
            return asset;
        }

        /// <summary>
        /// Only the named root and its component list are read; a prefab in Unity can also hold
        /// child GameObjects, which this builder never creates.
        /// </summary>
        private static GameObject BuildGameObject(JsonElement element, List<Component> root, List<(object, JsonElement)> pending)
        {
            GameObject gameObject = GameObject.CreateAsset(element.GetProperty("name").GetString());
            if (element.TryGetProperty("components", out JsonElement components))
            {
                foreach (JsonElement entry in components.EnumerateArray())
                {
                    Component component = gameObject.AddComponent(TypeOf(entry));
                    root.Add(component);
                    if (entry.TryGetProperty("fields", out JsonElement fields))
                    {
                        pending.Add((component, fields));
                    }
                }
            }
            return gameObject;
        }

        private static void Fill(object target, JsonElement values, List<Component> components)
        {
            foreach (JsonProperty property in values.EnumerateObject())
            {
                FieldInfo field = FindField(target.GetType(), property.Name);
                if (field != null)
                {
                    field.SetValue(target, Convert(property.Value, field.FieldType, components));
                    continue;
                }
                // Falling back to a settable property goes beyond Unity, whose serializer writes
                // fields only, never C# properties.
                PropertyInfo setter = target.GetType().GetProperty(property.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (setter?.SetMethod == null)
                {
                    throw new InvalidDataException($"AssetStore: {target.GetType().FullName} has no field '{property.Name}'.");
                }
                setter.SetValue(target, Convert(property.Value, setter.PropertyType, components));
            }
        }

        private static FieldInfo FindField(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, Members);
                // Public fields marked NonSerialized or readonly still match here; Unity's
                // serializer skips both.
                if (field != null && (field.IsPublic || field.IsDefined(typeof(SerializeField), true)))
                {
                    return field;
                }
            }
            return null;
        }

        private static object Convert(JsonElement value, Type type, List<Component> components)
        {
            if (type == typeof(string))
            {
                return value.GetString();
            }
            if (type.IsEnum)
            {
                return value.ValueKind == JsonValueKind.Number
                    ? Enum.ToObject(type, value.GetInt64())
                    : Enum.Parse(type, value.GetString());
            }
            if (type == typeof(bool))
            {
                return value.GetBoolean();
            }
            if (type.IsPrimitive)
            {
                return System.Convert.ChangeType(value.GetDecimal(), type, CultureInfo.InvariantCulture);
            }
            if (typeof(AssetReference).IsAssignableFrom(type))
            {
                return Activator.CreateInstance(type, value.GetString());
            }
            // Arrays are the only collection built here; Unity also serializes List<T> fields,
            // which have no case of their own in this method.
            if (type.IsArray)
            {
                Type itemType = type.GetElementType();
                Array array = Array.CreateInstance(itemType, value.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in value.EnumerateArray())
                {
                    array.SetValue(Convert(item, itemType, components), i++);
                }
                return array;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return EngineObject(value, components);
            }
            object result = Activator.CreateInstance(type, true);
            Fill(result, value, components);
            return result;
        }

        private static object EngineObject(JsonElement value, List<Component> components)
        {
            if (value.ValueKind == JsonValueKind.String)
            {
                return Load(value.GetString()) ?? throw new FileNotFoundException($"AssetStore: no asset '{value.GetString()}'.");
            }
            return components?[value.GetProperty("component").GetInt32()]
                ?? throw new InvalidDataException("AssetStore: {\"component\": N} outside a prefab.");
        }
    }
}
