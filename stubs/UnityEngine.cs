// Plain stand-in for the Unity engine's objects that the plugin uses; nothing is drawn. Live objects are
// kept in a list so that FindObjectOfType finds them, and Instantiate makes an independent copy.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        protected static readonly List<Object> Live = new List<Object>();

        public Object() => Live.Add(this);

        public static T FindObjectOfType<T>() where T : Object => Live.OfType<T>().FirstOrDefault();

        public static T Instantiate<T>(T original) where T : Object
        {
            var copy = (T) original.MemberwiseClone();
            Live.Add(copy);
            // The copy gets its own parts (game object, transform, texts, sprites) instead of the original's.
            foreach (var field in copy.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.GetValue(copy) is Object part) field.SetValue(copy, Instantiate(part));
                if (field.GetValue(copy) is Transform transform)
                    field.SetValue(copy, new Transform { position = transform.position });
            }

            return copy;
        }

        // A game object goes with its components, as in the engine.
        public static void Destroy(Object obj) => Live.RemoveAll(o => o == obj || o is Component c && c.gameObject == obj);
    }

    public class GameObject : Object
    {
        public string name;
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) => activeSelf = value;
    }

    public class Transform
    {
        public Vector3 position;
        public Transform parent;
    }

    public class Component : Object
    {
        public GameObject gameObject = new GameObject();
        public Transform transform = new Transform();

        public T GetComponentInParent<T>() where T : Component
        {
            for (var current = transform; current != null; current = current.parent)
            {
                var found = Live.OfType<T>().FirstOrDefault(component => component.transform == current);
                if (found != null) return found;
            }

            return null;
        }
    }

    public class MonoBehaviour : Component { }

    public class SpriteRenderer : Object
    {
        public bool enabled = true;
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Object
    {
        public string text;
        public float fontSize;
    }
}
