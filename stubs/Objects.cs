// Stand-in for the Unity engine: its objects and components, with only the members that src/ calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Unity points references among the original's components at the copy's own components;
        /// here each component is a shallow member copy, so such a field still names the original's
        /// component.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            foreach (var c in original.components)
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.components.ForEach(Engine.Awake);
            return copy;
        }

        public static void Destroy(GameObject o) => Engine.doomed.Add(o);
        public static void DontDestroyOnLoad(GameObject o) => o.kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        internal List<Component> components = new List<Component>();
        internal bool active = true, kept;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            if (inScene)
            {
                Engine.objects.Add(this);
            }
        }

        public bool activeSelf => active;
        public bool CompareTag(string t) => tag == t;
        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (!Engine.loading && Engine.objects.Contains(this))
            {
                Engine.Awake(c);
            }
            return c;
        }

        public static GameObject FindGameObjectWithTag(string t) => Engine.objects.FirstOrDefault(o => o.active && o.tag == t);
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public static void print(object message) => Debug.Log(message);
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal Vector2? target;
        public void MovePosition(Vector2 position) => target = position;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// There is no sound device: Play records the clip's name in Engine.Played.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume, pitch;
        public bool loop;
        public void Play() => Engine.Played.Add(clip.name);
    }
}
