// Stand-in for Unity's built-in components, UI, events and TextMeshPro: plain state the scripts set and the host reads.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1, drag, angularDrag, gravityScale = 1;
    }

    public class Collider2D : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
        internal float Radius => radius * transform.localScale.x;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        internal Collision2D(GameObject other) => gameObject = other;
    }

    public class BoxCollider : Component
    {
        public Vector3 size;
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
        public Material material = new Material();

        internal override Component Copy()
        {
            var copy = (SpriteRenderer)base.Copy();
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Unity's Sprite has no public constructor; this stub's takes just a name.
        /// </summary>
        public Sprite(string name) => this.name = name;
    }

    public class Animator : Component
    {
        private Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        /// <summary>
        /// A trigger stays set here once set; Unity's Animator clears it when a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object value) ? (float)value : 0;

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.parameters = new Dictionary<string, object>(parameters);
            return copy;
        }
    }

    public class AudioSource : Component
    {
        public bool mute;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);

        public void Invoke()
        {
            foreach (var listener in listeners.ToArray())
            {
                listener();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }
}
