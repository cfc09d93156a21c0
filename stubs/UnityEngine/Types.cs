// Stands in for Unity's small UnityEngine types: only the members the game and its example call.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        // a folder of the user's; tests point it at their own
        public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "IdleMiner")).FullName;
    }

    // public fields, as Unity writes them
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);

        // fills an existing object, such as a ScriptableObject, from json
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            object read = JsonSerializer.Deserialize(json, objectToOverwrite.GetType(), options);
            foreach (FieldInfo f in objectToOverwrite.GetType().GetFields())
                f.SetValue(objectToOverwrite, f.GetValue(read));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
