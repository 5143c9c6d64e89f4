// Part of the stand-in for the engine: renderers, cameras, lights, sound, animation, assets and the GUI.
// Nothing is drawn or played: each keeps the state the scripts read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
        public Vector2 mainTextureScale = new Vector2(1, 1);

        public Material(string name)
        {
            this.name = name;
        }

        internal Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTextureScale = source.mainTextureScale;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Font : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingLayerID;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        Material given;
        bool own;

        /// <summary>The renderer's own copy of the material it was given, made on first use.</summary>
        public Material material
        {
            get
            {
                if (!own)
                {
                    // The copy keeps the name unchanged, whereas Unity appends " (Instance)" to
                    // it.
                    given = given is null ? new Material("Default-Material") : new Material(given);
                    own = true;
                }
                return given;
            }
            set
            {
                given = value;
                own = false;
            }
        }

        internal override void Copied()
        {
            own = false;
        }

        /// <summary>True while shown and in front of the main camera, within its 60 degree vertical
        /// view at 16:9, 0.3 to 1000 away.</summary>
        public bool isVisible
        {
            get
            {
                // Only the main camera and the object's pivot point are tested here, whereas Unity
                // counts any camera, scene views included, against the renderer's bounds as of the
                // last frame drawn.
                Camera cam = Camera.main;
                if (!enabled || destroyed || !gameObject.activeInHierarchy || cam == null)
                {
                    return false;
                }
                Vector3 p = Quaternion.Inverse(cam.transform.rotation) * (transform.position - cam.transform.position);
                float tan = (float)Math.Tan(Math.PI / 6);
                return p.z >= 0.3f && p.z <= 1000 && Math.Abs(p.y) <= p.z * tan && Math.Abs(p.x) <= p.z * tan * 16 / 9;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.cameras)
                {
                    if (!c.destroyed && c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }
    }

    public class Light : Behaviour
    {
    }

    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public static class AudioListener
    {
        /// <summary>While true, playing sources don't advance.</summary>
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool playOnAwake = true;
        float left;

        public bool isPlaying
        {
            get { return left > 0; }
        }

        /// <summary>Restarts the clip, which plays for its length in game time.</summary>
        public void Play()
        {
            left = clip is null ? 0 : clip.length;
        }

        public void Stop()
        {
            left = 0;
        }

        internal void Tick(float dt)
        {
            if (!AudioListener.pause && left > 0)
            {
                left -= dt;
            }
        }
    }

    public class AnimationClip : Object
    {
        public readonly float length;

        public AnimationClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        AnimationClip current;

        /// <summary>
        /// Any name is stored silently, whereas Unity warns when the controller has no parameter of
        /// that name.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        /// <summary>The current clip becomes the controller's clip of that name.</summary>
        public void Play(string stateName)
        {
            // Matches clip names, whereas Unity looks up the controller's state names.
            AnimationClip clip = Array.Find(runtimeAnimatorController.animationClips, c => c.name == stateName);
            if (clip is null)
            {
                Debug.LogWarning("Animator.Play: state " + stateName + " could not be found");
                return;
            }
            current = clip;
        }

        /// <summary>
        /// layerIndex is ignored in this stub, unlike Unity, which reports the clips of the given
        /// layer.
        /// </summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            AnimationClip[] clips = runtimeAnimatorController.animationClips;
            AnimationClip clip = current ?? (clips.Length > 0 ? clips[0] : null);
            return clip is null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = clip } };
        }
    }

    public static class Resources
    {
        /// <summary>The file at path, with any extension, under the Resources folder beside the running
        /// program: a .mat gives a Material and a .wav an AudioClip, named after the file.</summary>
        public static Object Load(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            string stem = Path.GetFileName(full);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(folder, stem + ".*"))
            {
                switch (Path.GetExtension(file).ToLowerInvariant())
                {
                    case ".mat": return new Material(stem);
                    case ".wav": return new AudioClip(stem, WavLength(File.ReadAllBytes(file)));
                }
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            // Only the first file found with that stem is tried, whatever its type, so if a .mat
            // turns up before a .wav a request for an AudioClip gives null, whereas Unity picks
            // the asset of the type asked for.
            return Load(path) as T;
        }

        /// <summary>Seconds of sound: the data chunk's size over the format chunk's bytes a second.</summary>
        static float WavLength(byte[] data)
        {
            int byteRate = 0;
            for (int at = 12; at + 8 <= data.Length;)
            {
                string id = Encoding.ASCII.GetString(data, at, 4);
                int size = BitConverter.ToInt32(data, at + 4);
                if (id == "fmt ")
                {
                    byteRate = BitConverter.ToInt32(data, at + 16);
                }
                else if (id == "data")
                {
                    return byteRate > 0 ? (float)size / byteRate : 0;
                }
                at += 8 + size + (size & 1);
            }
            return 0;
        }
    }

    public class GUIStyleState
    {
        public Color textColor = new Color(0, 0, 0, 1);
    }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>Records the label for the host.</summary>
        public static void Label(Rect position, string text, GUIStyle style)
        {
            Engine.Labels.Add(new UnityEngine.Label(position, text, style.normal.textColor, style.fontSize));
        }
    }

    /// <summary>The editor's drawing aids: there is nothing to draw on.</summary>
    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
