// Stand-in for the Unity engine, not the engine: the components that the scripts use, with no
// rendering, sound or physics engine behind them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds the parameters that the scripts set; the animation controllers are assets, so the host
    /// stands in for them and chooses the current state with Play.
    /// </summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        string state = "";
        public float speed = 1;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        internal override Component Clone()
        {
            var copy = (Animator)base.Clone();
            copy.bools = new Dictionary<string, bool>(bools);
            copy.floats = new Dictionary<string, float>(floats);
            return copy;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state == name;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public bool flipX;
        public int sortingOrder;
    }

    public class AudioSource : Behaviour
    {
        float level = 1;
        public float volume { get => level; set => level = Math.Clamp(value, 0, 1); }
    }

    /// <summary>An orthographic camera on a fixed screen of 1920 x 1080 pixels.</summary>
    public class Camera : Behaviour
    {
        const float width = 1920, height = 1080;
        public float orthographicSize = 5;
        float UnitsPerPixel => 2 * orthographicSize / height;

        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            transform.position + new Vector3((p.x - width / 2) * UnitsPerPixel, (p.y - height / 2) * UnitsPerPixel, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p) =>
            new Vector3((p.x - transform.position.x) / UnitsPerPixel + width / 2, (p.y - transform.position.y) / UnitsPerPixel + height / 2, p.z - transform.position.z);

        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / width, p.y / height, p.z);
    }

    /// <summary>A circle whose radius scales with its transform's localScale.x.</summary>
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;

        internal bool Touches(Collider2D other) =>
            Vector3.Distance((Vector2)transform.position, (Vector2)other.transform.position)
                < radius * transform.localScale.x + other.radius * other.transform.localScale.x;
    }
}
