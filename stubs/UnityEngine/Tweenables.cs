// Stand-in for the Unity components and members that only DOTween's shortcuts touch (Light, SpriteRenderer,
// TrailRenderer, Rigidbody2D; a camera's background, a material's named properties, a line's colours): they hold values.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float shadowStrength { get; set; } = 1f;
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
    }
    public class Rigidbody2D : Component { }

    // Kept beside the engine's Camera, Material and LineRenderer (instance members, once the engine has them, win).
    public static class TweenableMembers
    {
        static readonly ConditionalWeakTable<Object, Dictionary<string, object>> values = new ConditionalWeakTable<Object, Dictionary<string, object>>();
        static T Get<T>(Object o, string name, T byDefault) { object v; return values.GetOrCreateValue(o).TryGetValue(name, out v) ? (T)v : byDefault; }
        static void Set(Object o, string name, object v) { values.GetOrCreateValue(o)[name] = v; }

        extension(Camera c)
        {
            public Color backgroundColor { get { return Get(c, "backgroundColor", new Color(0.19f, 0.3f, 0.47f, 0f)); } set { Set(c, "backgroundColor", value); } }
        }
        extension(LineRenderer r)
        {
            public Color startColor { get { return Get(r, "startColor", Color.white); } set { Set(r, "startColor", value); } }
            public Color endColor { get { return Get(r, "endColor", Color.white); } set { Set(r, "endColor", value); } }
        }
        // "_Color" is the material's main colour, as in Unity.
        public static Color GetColor(this Material m, string name) { return name == "_Color" ? m.color : Get(m, name, Color.clear); }
        public static void SetColor(this Material m, string name, Color v) { if (name == "_Color") m.color = v; else Set(m, name, v); }
        public static float GetFloat(this Material m, string name) { return Get(m, name, 0f); }
        public static void SetFloat(this Material m, string name, float v) { Set(m, name, v); }
        public static Vector4 GetVector(this Material m, string name) { return Get(m, name, Vector4.zero); }
        public static void SetVector(this Material m, string name, Vector4 v) { Set(m, name, v); }
    }
}
