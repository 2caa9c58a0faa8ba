// Stand-in for the Unity engine (not Unity itself): renderers, materials, text, lights, cameras,
// audio and animation draw or sound nothing here; they keep the state the scripts set, so a run can
// be read. Also Gizmos (draws nothing), LayerMask (names from ProjectSettings/TagManager.asset beside
// the build), PlayerPrefs (a file) and the ContextMenu attribute.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Mesh : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; floats.TryGetValue(name, out v); return v; }
        public void SetVector(string name, Vector4 value) { vectors[name] = value; }
        public Vector4 GetVector(string name) { Vector4 v; vectors.TryGetValue(name, out v); return v; }
        /// <summary>Only the main texture ("_MainTex") is called for; it is mainTextureOffset.</summary>
        public void SetTextureOffset(string name, Vector2 offset)
        {
            // Other texture names are ignored in this stub, while Unity sets the offset of
            // whatever texture property is named.
            if (name == "_MainTex") mainTextureOffset = offset;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };
        /// <summary>
        /// Unity copies the material for this renderer the first time material is read; this stub
        /// returns the stored entry itself, so every holder shares one object.
        /// </summary>
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Light : Behaviour { }

    public class Animator : Behaviour { }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Always true in this stub; Unity returns false when no default clip can play.
        /// </summary>
        public bool Play() { return true; }
    }

    public class ParticleSystem : Component
    {
        public float playbackSpeed = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void PlayDelayed(float delay) { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) { }
    }

    /// <summary>Casts orthographic rays: a screen point maps to the camera's plane, orthographicSize
    /// world units above and below its centre.</summary>
    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        public float fieldOfView = 60;
        public float orthographicSize = 5;

        public static Camera main
        {
            get { GameObject go = GameObject.FindWithTag("MainCamera"); return go ? go.camera : null; }
        }

        float Unit { get { return orthographicSize * 2 / Screen.height; } }

        /// <summary>
        /// Unity casts perspective rays unless the camera is orthographic; this stub always casts
        /// parallel ones and never reads fieldOfView.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            Quaternion r = transform.rotation;
            Vector3 origin = transform.position + r * Vector3.right * ((p.x - Screen.width / 2f) * Unit)
                + r * Vector3.up * ((p.y - Screen.height / 2f) * Unit);
            return new Ray(origin, r * Vector3.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Quaternion r = transform.rotation;
            Vector3 d = p - transform.position;
            return new Vector3(Vector3.Dot(d, r * Vector3.right) / Unit + Screen.width / 2f,
                Vector3.Dot(d, r * Vector3.up) / Unit + Screen.height / 2f, Vector3.Dot(d, r * Vector3.forward));
        }
    }

    public static class Gizmos
    {
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    public struct LayerMask
    {
        static Dictionary<string, int> layers;

        /// <summary>The layer's number from ProjectSettings/TagManager.asset ("User Layer N: Name"); -1 if unknown.</summary>
        public static int NameToLayer(string layerName)
        {
            if (layers == null)
            {
                layers = new Dictionary<string, int>();
                string path = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
                foreach (Match m in Regex.Matches(File.ReadAllText(path), @"(?m)^\s*(?:User|Builtin) Layer (\d+): *(\S.*?)\s*$"))
                    layers[m.Groups[2].Value] = int.Parse(m.Groups[1].Value);
            }
            int layer;
            return layers.TryGetValue(layerName, out layer) ? layer : -1;
        }
    }

    /// <summary>Keys live in playerprefs.txt in the working folder, or in the file that the
    /// environment variable PLAYERPREFS names, one "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; }
        }

        static Dictionary<string, string> Read()
        {
            if (!File.Exists(FilePath)) return new Dictionary<string, string>();
            return File.ReadAllLines(FilePath).Where(l => l.Contains("="))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
        }

        static void Write(Dictionary<string, string> prefs)
        {
            File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static bool HasKey(string key) { return Read().ContainsKey(key); }

        public static int GetInt(string key)
        {
            string v;
            return Read().TryGetValue(key, out v) ? int.Parse(v) : 0;
        }

        /// <summary>
        /// Writes the file at once; Unity keeps changes in memory until Save or quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value.ToString();
            Write(prefs);
        }

        public static void DeleteKey(string key)
        {
            var prefs = Read();
            prefs.Remove(key);
            Write(prefs);
        }
    }
}
