// A plain stand-in for the Unity engine: scene objects, their transforms and components.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>The first object of the loaded scene with this name, or null.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
    }

    /// <summary>
    /// Position and scale; a child's position is its parent's plus its own local offset, so children
    /// move with their parent. There is no rotation, and scale doesn't reach the children.
    /// </summary>
    public class Transform
    {
        public GameObject gameObject;
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform root => parent == null ? this : parent.root;
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
    }

    /// <summary>
    /// Holds its parameters, with no controller behind them. A trigger stays set until another
    /// trigger replaces it, as a transition would have taken the earlier one.
    /// </summary>
    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private string trigger;

        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetTrigger(string name) => trigger = name;
        public bool GetBool(string name) => name == trigger || bools.GetValueOrDefault(name);
    }

    public class AudioClip
    {
        public string name;
        public float length;
    }

    /// <summary>The speaker is standard output: each sound is one line there.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play() => Say("plays " + clip.name, true);
        public void PlayDelayed(float delay) => Say($"plays {clip.name} after {delay} s", true);
        public void PlayOneShot(AudioClip shot) => System.Console.WriteLine($"[sound] {gameObject.name} plays {shot.name} once");
        public void Stop() => Say("stops " + clip.name, false);

        private void Say(string what, bool playing)
        {
            isPlaying = playing;
            System.Console.WriteLine($"[sound] {gameObject.name} {what}");
        }
    }

    public class Material
    {
        public string name;
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class LineRenderer : Component
    {
        public bool enabled = true;
        private readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Mesh
    {
        public Vector3[] vertices;
        public Vector2[] uv;
        public int[] triangles;
    }

    public enum ForceMode2D { Impulse }

    /// <summary>No gravity and no motion: an impulse only adds to the velocity.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
    }
}
