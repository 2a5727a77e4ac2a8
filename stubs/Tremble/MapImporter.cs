/* Stand-in for Tremble's map import (Tremble): turns a JSON map's entities into objects and components. */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using TinyGoose.Tremble.Importing;
using TinyGoose.Tremble.MapObjects;
using UnityEditor;
using UnityEngine;

namespace TinyGoose.Tremble
{
    public static class MapImporter
    {
        private static readonly HashSet<string> PlacementKeys = new() { "classname", "min", "max", "origin" };

        public static GameObject Import(string mapPath)
        {
            using JsonDocument document = JsonDocument.Parse(File.ReadAllText(mapPath));
            // This stub reads the map as JSON, while Tremble imports Quake-style .map files
            // compiled to BSP.
            var entities = document.RootElement.GetProperty("entities").EnumerateArray()
                .Select(e => new BspEntity(e)).ToList();
            var mapBsp = new MapBsp(entities);
            List<Type> types = TypeCache.LoadedTypes().Where(t => t.IsClass && !t.IsAbstract).ToList();

            var root = new GameObject(Path.GetFileNameWithoutExtension(mapPath));
            BspEntity worldEntity = entities.First(e => e.GetClassname() == "worldspawn");
            var made = new List<(BspEntity Entity, Component Component)>
            {
                (worldEntity, root.AddComponent(types.Single(t => t.IsSubclassOf(typeof(Worldspawn))))),
            };
            var points = new List<(BspEntity, GameObject)>();
            var brushes = new List<(BspEntity, GameObject)>();

            foreach (BspEntity entity in entities.Where(e => e != worldEntity))
            {
                string classname = entity.GetClassname();
                var gameObject = new GameObject(classname);
                gameObject.transform.SetParent(root.transform);
                Type type = types.FirstOrDefault(t => ClassnameOf(t) == classname)
                    ?? throw new InvalidOperationException($"Tremble: no component for entity {classname}");
                BrushEntityAttribute brush = type.GetCustomAttribute<BrushEntityAttribute>();
                // This stub turns a brush into one axis-aligned box collider from its bounds,
                // while Tremble builds meshes and colliders from the real brush geometry.
                if (brush != null)
                {
                    Vector3 min = entity.GetVector("min");
                    Vector3 max = entity.GetVector("max");
                    gameObject.transform.position = (min + max) * 0.5f;
                    var collider = gameObject.AddComponent<BoxCollider>();
                    collider.size = max - min;
                    collider.isTrigger = brush.Type == BrushType.Trigger;
                    brushes.Add((entity, gameObject));
                }
                else
                {
                    gameObject.transform.position = entity.GetVector("origin");
                    points.Add((entity, gameObject));
                }

                made.Add((entity, gameObject.AddComponent(type)));
            }

            foreach ((BspEntity entity, Component component) in made)
                FillFields(component, entity);
            foreach ((BspEntity entity, Component component) in made)
            {
                if (component is IOnImportFromMapEntity receiver)
                    receiver.OnImportFromMapEntity(mapBsp, entity);
            }

            foreach (Type processorType in types.Where(t => t.IsSubclassOf(typeof(MapProcessorBase))))
            {
                var processor = (MapProcessorBase)Activator.CreateInstance(processorType);
                processor.ProcessWorldSpawnProperties(mapBsp, worldEntity, root);
                foreach ((BspEntity entity, GameObject point) in points)
                    processor.ProcessPointEntity(mapBsp, entity, point);
                foreach ((BspEntity entity, GameObject brush) in brushes)
                    processor.ProcessBrushEntity(mapBsp, entity, brush);
            }

            return root;
        }

        private static string ClassnameOf(Type type)
        {
            BrushEntityAttribute brush = type.GetCustomAttribute<BrushEntityAttribute>();
            if (brush != null)
                return "func_" + (brush.Name ?? type.Name);
            PointEntityAttribute point = type.GetCustomAttribute<PointEntityAttribute>();
            return point == null ? null : point.Category + "_" + point.Name;
        }

        private static void FillFields(Component component, BspEntity entity)
        {
            foreach (string key in entity.Keys.Where(k => !PlacementKeys.Contains(k)))
            {
                FieldInfo field = component.GetType()
                    .GetField(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field == null || field.IsDefined(typeof(NoTrembleAttribute)))
                    continue;
                string value = entity.GetString(key);
                // This stub parses every filled field as an enum, while Tremble also converts map
                // keys to numbers, strings and other field types.
                field.SetValue(component, Enum.Parse(field.FieldType, value));
            }
        }
    }
}
