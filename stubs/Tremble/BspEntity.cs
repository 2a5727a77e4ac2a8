/* Stand-in for TinyGoose.Tremble.BspEntity (Tremble): one map entity's keys. */
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace TinyGoose.Tremble
{
    public class BspEntity
    {
        private readonly Dictionary<string, JsonElement> _keys = new();

        internal BspEntity(JsonElement json)
        {
            foreach (JsonProperty property in json.EnumerateObject())
                _keys[property.Name] = property.Value.Clone();
        }

        internal IEnumerable<string> Keys => _keys.Keys;

        public string GetString(string key) => _keys[key].GetString();

        public string GetClassname() => GetString("classname");

        internal Vector3 GetVector(string key)
        {
            JsonElement value = _keys[key];
            return new Vector3(value[0].GetSingle(), value[1].GetSingle(), value[2].GetSingle());
        }
    }
}
