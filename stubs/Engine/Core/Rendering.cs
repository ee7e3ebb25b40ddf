// Part of the stand-in for the Unity engine: camera, canvas, renderers, materials, sprites, fonts, particles, animator, audio (state kept, nothing drawn or played).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        internal static readonly List<Camera> s_all = new List<Camera>();

        public float fieldOfView = 60;
        public bool orthographic;
        public float orthographicSize = 5;

        public Camera() { s_all.Add(this); }

        /// <summary>The first enabled camera tagged MainCamera (or named "Main Camera"), else the first enabled camera.</summary>
        public static Camera main
        {
            get
            {
                s_all.RemoveAll(c => c.m_destroyed);
                Camera any = null;
                foreach (Camera c in s_all)
                {
                    if (!c.isActiveAndEnabled || !c.m_go.IsLive)
                        continue;
                    if (c.m_go.tag == "MainCamera" || c.m_go.name == "Main Camera")
                        return c;
                    any = any ?? c;
                }
                return any;
            }
        }

        public float aspect => (float)Screen.width / Screen.height;

        private float HalfHeight(float dist) =>
            orthographic || Math.Abs(dist) < 1e-4f ? orthographicSize : Math.Abs(dist) * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight(l.z);
            return new Vector3(l.x / (2 * h * aspect) + 0.5f, l.y / (2 * h) + 0.5f, l.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);

        public Matrix4x4 worldToCameraMatrix =>
            Matrix4x4.Scale(new Vector3(1, 1, -1)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
        public Camera worldCamera;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public Material[] sharedMaterials = new Material[0];

        public Material sharedMaterial
        {
            get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null;
            set => sharedMaterials = new[] { value };
        }

        public Material material
        {
            get
            {
                if (sharedMaterial == null)
                    sharedMaterial = new Material((Shader)null);
                return sharedMaterial;
            }
            set => sharedMaterial = value;
        }

        public Material[] materials { get => sharedMaterials; set => sharedMaterials = value ?? new Material[0]; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Shader : Object
    {
        internal Shader() { }

        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_props = new Dictionary<string, object>();

        internal Material() { }

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_props = new Dictionary<string, object>(source.m_props);
        }

        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        private T Get<T>(string name, T fallback) => m_props.TryGetValue(name, out object v) && v is T t ? t : fallback;

        public void SetColor(string name, Color value) { m_props[name] = value; }
        public Color GetColor(string name) => Get(name, Color.white);
        public void SetInt(string name, int value) { m_props[name] = value; }
        public int GetInt(string name) => Get(name, 0);
        public void SetVector(string name, Vector4 value) { m_props[name] = value; }
        public void SetMatrix(string name, Matrix4x4 value) { m_props[name] = value; }
        public void SetTexture(string name, Texture value) { m_props[name] = value; }
        public Texture GetTexture(string name) => Get<Texture>(name, null);
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
    }

    public class Sprite : Object
    {
        internal Sprite() { }
    }

    public class TextAsset : Object
    {
        internal TextAsset(string text) { this.text = text; }

        public string text { get; }
        public override string ToString() => text;
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public struct CharacterInfo
    {
        public int advance { get; set; }
    }

    public class Font : Object
    {
        public int fontSize { get; set; } = 14;

        public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal) { }

        /// <summary>Advance: a full em for wide (CJK) characters, half for others.</summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size = 0, FontStyle style = FontStyle.Normal)
        {
            int em = size > 0 ? size : fontSize;
            int advance = ch >= 0x2E80 ? em : (em + 1) / 2;
            info = new CharacterInfo { advance = advance };
            return true;
        }
    }

    public class ParticleSystem : Component
    {
        internal bool m_loop = true, m_playing = true, m_paused;
        internal float m_duration = 5;

        public struct MainModule
        {
            private readonly ParticleSystem m_ps;

            internal MainModule(ParticleSystem ps) { m_ps = ps; }

            public bool loop { get => m_ps.m_loop; set => m_ps.m_loop = value; }
            public float duration { get => m_ps.m_duration; set => m_ps.m_duration = value; }
        }

        public MainModule main => new MainModule(this);
        public bool isPlaying => m_playing && !m_paused;
        public float time { get; set; }

        public void Play(bool withChildren = true) { Each(withChildren, p => { p.m_playing = true; p.m_paused = false; }); }
        public void Stop(bool withChildren = true) { Each(withChildren, p => p.m_playing = false); }
        public void Pause(bool withChildren = true) { Each(withChildren, p => p.m_paused = true); }
        public void Clear(bool withChildren = true) { }

        private void Each(bool withChildren, Action<ParticleSystem> a)
        {
            if (!withChildren)
                a(this);
            else
                foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
                    a(p);
        }
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        private bool m_playing;

        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;

        public bool isPlaying => m_playing && isActiveAndEnabled;
        public float time { get; set; }

        public void Play() { m_playing = true; }
        public void Play(ulong delay) { m_playing = true; }
        public void Stop() { m_playing = false; }
        public void Pause() { m_playing = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;
    }
}
