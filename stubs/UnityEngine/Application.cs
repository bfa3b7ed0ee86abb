// Stand-in for UnityEngine's Application, Resources, Debug, textures, sprites, materials and the
// Range attribute. This is an Android game, so the platform is Android; Resources holds what the
// host registered; Debug.Log prints.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { Android }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string identifier => Engine.identifier;
        public static string persistentDataPath => Engine.persistentDataPath;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static NetworkReachability internetReachability => Engine.reachability;

        public static void Quit()
        {
            Engine.Print("application quit");
            Engine.quitRequested = true;
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type) =>
            Engine.resources.TryGetValue(path, out var found) && type.IsInstanceOfType(found) ? found : null;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log " + message);
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, name = texture.name };
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Material(Shader shader) { name = shader.name; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
