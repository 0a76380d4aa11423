// Stand-in for the Unity engine: objects, components and the calls the scripts make on them,
// written from those calls.
namespace UnityEngine
{
    public class Object
    {
        public string name;

        // A copy of the object and of each of its components, placed in the running scene.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in original.components.Where(c => c is not Transform))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                }
                copy.components.Add(clone);
            }
            return copy;
        }

        // The object goes at the end of the frame.
        public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);

        public static T FindObjectOfType<T>() where T : Component =>
            Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) : this(name, true)
        {
        }

        private GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene)
            {
                Engine.objects.Add(this);
            }
        }

        public bool activeSelf { get; private set; } = true;

        // For the host: a template for Instantiate, outside the scene. It never runs and is never
        // found; SetActive on it only sets the state its copies get.
        public static GameObject Prefab(string name) => new GameObject(name, false);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeSelf = value;

        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) =>
            Engine.invokes.Add((this, methodName, Time.frameCount + (int)Math.Round(time / Time.deltaTime)));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.behaviour == this && i.method == methodName);

        public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.behaviour == this && i.method == methodName);

        public static void print(object message) => Console.WriteLine(message);
    }

    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;

        // Moves along the object's own turned axes.
        public void Translate(float x, float y, float z) => Translate(x, y, z, Space.Self);

        public void Translate(float x, float y, float z, Space relativeTo)
        {
            var angle = relativeTo == Space.Self ? rotation.angle * Math.PI / 180 : 0;
            position.x += (float)(x * Math.Cos(angle) - y * Math.Sin(angle));
            position.y += (float)(x * Math.Sin(angle) + y * Math.Cos(angle));
            position.z += z;
        }

        public Transform FindChild(string name) =>
            Engine.objects.Select(o => o.transform).FirstOrDefault(t => t.parent == this && t.gameObject.name == name);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        internal Vector2 force;

        // A force over one physics step.
        public void AddForce(Vector2 force) => this.force += force;
    }

    // A box centred on its object.
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1f, 1f);
        public bool isTrigger;
    }

    public class Collision2D
    {
        // The other side of the contact.
        public Collider2D collider;
        public GameObject gameObject;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
        public Vector2 size = new Vector2(1f, 1f);
        public Bounds bounds => new Bounds { size = size };
    }

    // There is no sound device: Play only records that the sound is playing.
    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }
}
