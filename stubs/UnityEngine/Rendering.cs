// Stand-in for UnityEngine's rendering, sound and animation types. Nothing is drawn or played:
// renderers hold their materials, materials hold the values set on them, cameras call their
// image effects' OnRenderImage and Graphics.Blit records what it was given, particle systems
// count their time, audio sources and animators keep their state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are ignored here, whereas Unity's Texture2D keeps them as its size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class RenderTexture : Texture
    {
        /// <summary>What the last Graphics.Blit into this texture was given.</summary>
        internal Material blitMaterial;
        internal string blitValues;
    }

    public class Shader : Object
    {
        public bool isSupported = true;
        /// <summary>
        /// Any name gives a new shader, so this never returns null, unlike Unity, which returns
        /// null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Material(Shader shader) { name = shader ? shader.name : "Material"; }

        public void SetTexture(string n, Texture t) => values[n] = t;
        public void SetFloat(string n, float f) => values[n] = f;
        internal void SetVector(string n, Vector3 v) => values[n] = v;
        public void SetTextureOffset(string n, Vector2 offset) => values[n + "_Offset"] = offset;
        public Vector2 mainTextureOffset
        {
            get => values.TryGetValue("_MainTex_Offset", out object v) ? (Vector2)v : Vector2.zero;
            set => SetTextureOffset("_MainTex", value);
        }

        /// <summary>The values set on this material, as "name=value" pairs.</summary>
        public string Describe() => string.Join(", ", values.OrderBy(p => p.Key, StringComparer.Ordinal)
            .Select(p => p.Key + "=" + (p.Value is Object o ? (o ? o.name : "null") : Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[1];
        /// <summary>
        /// The getter returns the array entry itself, while Unity's Renderer.material makes a
        /// per-renderer copy of the shared material on first use.
        /// </summary>
        public Material material { get => materials.Length > 0 ? materials[0] : null; set { if (materials.Length == 0) materials = new Material[1]; materials[0] = value; } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
        {
            // No pixels are copied; a null dest is dropped here, where Unity would draw to the
            // screen.
            if (dest == null) return;
            dest.blitMaterial = mat;
            dest.blitValues = mat?.Describe();
        }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public bool orthographic;
        public float orthographicSize = 5f;
        internal float fieldOfView = 60f;
        /// <summary>What each image effect blitted in the last frame, in order: material and values.</summary>
        public string[] lastBlits = new string[0];

        public static Camera main =>
            Engine.LiveObjects().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        internal float pixelWidth => rect.width * Screen.width;
        internal float pixelHeight => rect.height * Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float aspect = pixelWidth / pixelHeight, nx, ny;
            if (orthographic) { nx = l.x / (orthographicSize * aspect); ny = l.y / orthographicSize; }
            else
            {
                float t = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2) * l.z;
                nx = l.x / (t * aspect); ny = l.y / t;
            }
            return new Vector3(rect.x * Screen.width + (nx + 1) / 2 * pixelWidth, rect.y * Screen.height + (ny + 1) / 2 * pixelHeight, l.z);
        }

        /// <summary>After LateUpdate: each live camera hands its image through its enabled effects' OnRenderImage.</summary>
        internal static void RenderAll()
        {
            foreach (Camera cam in Engine.LiveObjects().SelectMany(g => g.components).OfType<Camera>().Where(c => c.enabled).ToList())
            {
                var blits = new List<string>();
                var source = new RenderTexture { name = cam.name };
                foreach (MonoBehaviour effect in cam.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    MethodInfo m = OnRenderImage(effect.GetType());
                    if (m == null || !effect.enabled || !Engine.IsLive(effect)) continue;
                    var dest = new RenderTexture { name = effect.GetType().Name };
                    try { m.Invoke(effect, new object[] { source, dest }); }
                    catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + " in " + effect.GetType().Name + ".OnRenderImage: " + e.InnerException.Message); }
                    blits.Add(effect.GetType().Name + ": " + (dest.blitMaterial ? dest.blitMaterial.name + " {" + dest.blitValues + "}" : "none"));
                    source = dest;
                }
                cam.lastBlits = blits.ToArray();
            }
        }

        static MethodInfo OnRenderImage(Type t) =>
            t.GetMethod("OnRenderImage", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    }

    public class ParticleSystem : Component
    {
        public float duration = 5f;
        public float startLifetime = 5f;
        public bool loop = true;
        public float playbackSpeed = 1f;
        /// <summary>
        /// enableEmission is only stored; in Unity turning it off stops new particles, but here it
        /// changes neither IsAlive nor isPlaying.
        /// </summary>
        public bool enableEmission = true;
        float time;
        bool playing, stopped;
        float stoppedAt;

        public bool isPlaying => playing && !stopped;

        IEnumerable<ParticleSystem> Systems(bool withChildren) =>
            withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem p in Systems(withChildren)) { p.playing = true; p.stopped = false; p.time = 0; }
        }

        /// <summary>Emission ends; the particles already out live on for startLifetime.</summary>
        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem p in Systems(withChildren))
                if (p.playing && !p.stopped) { p.stopped = true; p.stoppedAt = p.time; }
        }

        public bool IsAlive(bool withChildren = true) => Systems(withChildren).Any(p => p.SelfAlive());

        bool SelfAlive()
        {
            if (!playing) return false;
            if (stopped) return time < stoppedAt + startLifetime;
            return loop || time < duration + startLifetime;
        }

        internal override void EngineEnable(bool on)
        {
            if (on && !playing) Play(false);
            if (!on) playing = stopped = false;
        }

        internal override void EngineUpdate(float dt)
        {
            if (playing) time += dt * playbackSpeed;
        }
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop or disabling, since there is no clip; in Unity it turns
        /// false when a non-looping clip ends, and pitch has no effect here.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        internal override void EngineEnable(bool on) { if (on && playOnAwake) Play(); if (!on) Stop(); }
    }

    public class AnimationClip : Object { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// The value is only stored; no states or transitions run, unlike Unity's Animator, which
        /// drives its controller from it.
        /// </summary>
        public void SetInteger(string n, int value) => ints[n] = value;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public Vector2 pixelOffset;
        public int fontSize;
    }
}
