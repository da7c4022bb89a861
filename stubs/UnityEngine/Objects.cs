// Stand-in for Unity's engine: the objects and components that the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public static void DontDestroyOnLoad(Object target)
        {
            Engine.kept.Add(target is Component component ? component.gameObject : (GameObject)target);
        }
    }

    public class GameObject : Object
    {
        public string name;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public void SetActive(bool value)
        {
            // A scene's starting state is not shown; the running game's changes are.
            if (value != active && !Engine.loading)
                Console.WriteLine(name + (value ? " shown" : " hidden"));
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, adding a component calls no Awake; only the objects a scene build
            // makes get Awake, after the build.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        private Vector3 localPosition;

        public Transform parent
        {
            get => parentTransform;
            set { Vector3 world = position; parentTransform = value; position = world; }
        }

        public Vector3 position
        {
            // Positions ignore rotation and scale, which Unity's Transform applies to children.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine);
        }
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object value) && value is true; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class AudioSource : Component
    {
        public float volume = 1f;
    }

    public class Camera : Component
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void AddForce(Vector2 force)
        {
            // A force acts over one fixed step on a body of mass 1.
            velocity = new Vector2(velocity.x + force.x * Time.deltaTime, velocity.y + force.y * Time.deltaTime);
        }
    }

    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Meets(float left, float bottom, float right, float top)
        {
            Vector3 center = transform.position;
            return left <= center.x + size.x / 2 && right >= center.x - size.x / 2
                && bottom <= center.y + size.y / 2 && top >= center.y - size.y / 2;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Returns a bool and takes no layer mask, whereas Unity's version returns the Collider2D
        /// it finds, or null.
        /// </summary>
        public static bool OverlapArea(Vector2 pointA, Vector2 pointB)
        {
            return Engine.Active<BoxCollider2D>().Any(box => box.Meets(Math.Min(pointA.x, pointB.x), Math.Min(pointA.y, pointB.y),
                Math.Max(pointA.x, pointB.x), Math.Max(pointA.y, pointB.y)));
        }

        public static bool OverlapPoint(Vector2 point)
        {
            return OverlapArea(point, point);
        }
    }
}
