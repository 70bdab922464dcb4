// Stand-in for the Unity engine's Resources and plain assets: TextAsset, Texture2D, Sprite.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string name, string text) { this.name = name; this.text = text; }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        /// <summary>
        /// The pivot is dropped, while Unity's Sprite keeps it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name, texture = texture, rect = rect };
    }

    public static class Resources
    {
        static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            if (Host.resources.TryGetValue(path, out Object o)) return o as T;
            string dir = Path.Combine(Folder, Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            // Files load only as TextAsset, so other types give null, where Unity would load an
            // image as a texture.
            return file != null ? Text(file) as T : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Folder, path);
            var files = Directory.Exists(dir) ? Directory.GetFiles(dir).OrderBy(f => f).Select(Text) : Enumerable.Empty<TextAsset>();
            return Host.resources.Where(r => Path.GetDirectoryName(r.Key).Replace('\\', '/') == path.TrimEnd('/')).Select(r => r.Value)
                .Concat(files).OfType<T>().ToArray();
        }

        static TextAsset Text(string file) => new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllText(file));
    }
}
