// Stand-in for Unity's assets and simple components (Unity engine): Resources.Load over the
// Resources folder copied beside the game, TextAsset, Texture/Texture2D, Material, Renderer,
// Camera, ParticleSystem, AudioSource/AudioClip, and WWW as a real HTTP GET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Resources
    {
        internal static Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        static Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        /// <summary>
        /// PATH.prefab is a JSON view giving an inactive template; PATH.json/.txt a TextAsset;
        /// PATH.png/.jpg a Texture2D; anything else null.
        /// </summary>
        public static Object Load(string path)
        {
            Object asset;
            if (s_cache.TryGetValue(path, out asset) && asset != null)
            {
                return asset;
            }
            string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            asset = null;
            if (File.Exists(basePath + ".prefab"))
            {
                using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(basePath + ".prefab")))
                {
                    GameObject template = BuildView(document.RootElement, null);
                    template.m_isAsset = true;
                    // Every prefab template here comes out inactive, unlike Unity, where a prefab
                    // keeps its saved active state.
                    template.m_activeSelf = false;
                    asset = template;
                }
            }
            else if (File.Exists(basePath + ".json") || File.Exists(basePath + ".txt"))
            {
                TextAsset text = new TextAsset();
                text.text = File.ReadAllText(File.Exists(basePath + ".json") ? basePath + ".json" : basePath + ".txt");
                asset = text;
            }
            else if (File.Exists(basePath + ".png") || File.Exists(basePath + ".jpg"))
            {
                Texture2D texture = new Texture2D(0, 0);
                texture.LoadImage(File.ReadAllBytes(File.Exists(basePath + ".png") ? basePath + ".png" : basePath + ".jpg"));
                asset = texture;
            }
            if (asset != null)
            {
                asset.name = Path.GetFileName(path);
                s_cache[path] = asset;
            }
            return asset;
        }

        static GameObject BuildView(JsonElement view, Transform parent)
        {
            JsonElement value;
            GameObject go = new GameObject(view.TryGetProperty("name", out value) ? value.GetString() : "GameObject", parent);
            if (parent == null)
            {
                go.m_isAsset = true;
            }
            if (view.TryGetProperty("components", out value))
            {
                foreach (JsonElement typeName in value.EnumerateArray())
                {
                    // Components are created from their type names with default field values. No
                    // saved field values are restored, unlike a Unity prefab.
                    go.Attach((Component)Activator.CreateInstance(FindType(typeName.GetString()), true));
                }
            }
            if (view.TryGetProperty("clips", out value))
            {
                Animation animation = go.GetComponent<Animation>();
                foreach (JsonProperty clip in value.EnumerateObject())
                {
                    AnimationClip animationClip = new AnimationClip();
                    animationClip.name = clip.Name;
                    animationClip.length = clip.Value.GetSingle();
                    animation.AddClip(animationClip, clip.Name);
                }
            }
            if (view.TryGetProperty("children", out value))
            {
                foreach (JsonElement child in value.EnumerateArray())
                {
                    BuildView(child, go.transform);
                }
            }
            return go;
        }

        static Type FindType(string name)
        {
            Type type;
            if (!s_types.TryGetValue(name, out type))
            {
                foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = assembly.GetType(name) ?? assembly.GetType("UnityEngine." + name);
                    if (type != null)
                    {
                        break;
                    }
                }
                if (type == null)
                {
                    throw new InvalidOperationException("Resources: no component type " + name);
                }
                s_types[name] = type;
            }
            return type;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public enum TextureFormat
    {
        ARGB32 = 5,
    }

    public class Texture2D : Texture
    {
        byte[] m_data = new byte[0];

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear) : this(width, height)
        {
        }

        /// <summary>Keeps the image bytes and reads the size from a PNG header.</summary>
        public bool LoadImage(byte[] data)
        {
            byte[] signature = { 0x89, 0x50, 0x4E, 0x47 };
            if (data == null || data.Length < 24)
            {
                return false;
            }
            for (int i = 0; i < signature.Length; i++)
            {
                if (data[i] != signature[i])
                {
                    return false;
                }
            }
            m_data = data;
            // Unlike Unity, which decodes PNG and JPG pixels, this checks the first four PNG
            // signature bytes and reads the size as big-endian values at offsets 16 and 20. A JPG
            // returns false and stays 0 by 0.
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }

        /// <summary>
        /// Unity encodes the current pixels, but this returns the loaded bytes unchanged, which are
        /// empty if nothing was loaded.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            return m_data;
        }
    }

    public class Material : Object
    {
        Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();

        public void SetTexture(string name, Texture value)
        {
            m_textures[name] = value;
        }
    }

    public class Renderer : Component
    {
        Material m_material;

        public Material material
        {
            get
            {
                if (m_material == null)
                {
                    m_material = new Material();
                }
                return m_material;
            }
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;

        /// <summary>
        /// This only sets the flag and makes no sound. isPlaying stays true until Stop, whereas
        /// Unity clears it when the clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>A real HTTP GET; isDone once the answer or the failure has come.</summary>
    public class WWW
    {
        static HttpClient s_client = new HttpClient();
        Task<string> m_task;

        public WWW(string url)
        {
            m_task = s_client.GetStringAsync(url);
        }

        public bool isDone
        {
            get { return m_task.IsCompleted; }
        }

        public string text
        {
            get { return m_task.IsCompletedSuccessfully ? m_task.Result : ""; }
        }

        public string error
        {
            get { return m_task.IsFaulted ? m_task.Exception.InnerException.Message : null; }
        }
    }
}
