/*
 * Stand-in for the Unity engine, which can't be had here: only the members that the mod, the
 * example and the tests call. An asset bundle is a zip archive whose entries are the assets by
 * file name.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;


namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return this.gameObject.GetComponentsInChildren<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform parent)
        {
            parent.children.Add(this);
        }

        /// <summary>
        /// Walks the child names of a path such as "a/b/c"; null when one of them is absent.
        /// </summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found?.children.FirstOrDefault(c => c.gameObject.name == part);
            }
            return found;
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            this.transform = this.AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            this.components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return this.components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The components of that type on this object and on all its descendants.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return this.components.OfType<T>()
                .Concat(this.transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class AssetBundle : Object
    {
        private string path;

        /// <summary>
        /// Null when there is no file at that path.
        /// </summary>
        public static AssetBundle LoadFromFile(string path)
        {
            return File.Exists(path) ? new AssetBundle { path = path } : null;
        }

        /// <summary>
        /// Null for a missing entry, an AudioClip named after the file without its extension for a
        /// .wav entry, a plain Object otherwise.
        /// </summary>
        public Object LoadAsset(string name)
        {
            using (ZipArchive zip = ZipFile.OpenRead(this.path))
            {
                if (zip.GetEntry(name) == null)
                {
                    return null;
                }
            }
            string asset = Path.GetFileNameWithoutExtension(name);
            return Path.GetExtension(name) == ".wav" ? new AudioClip { name = asset } : new Object { name = asset };
        }
    }
}
