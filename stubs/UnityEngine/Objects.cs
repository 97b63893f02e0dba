// Stand-in for the Unity engine (not Unity): objects, components and transforms, with only the members that the
// game's scripts call and that the start needs to build and play its scenes. Written from those calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, map);
            copy.name = original.name + "(Clone)";
            copy.transform.SetParent(parent);
            copy.transform.position = position;
            foreach (var part in map.Values.OfType<Component>())
            {
                for (var type = part.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(part) is Object target && map.TryGetValue(target, out var inCopy))
                        {
                            field.SetValue(part, inCopy);
                        }
                    }
                }
            }
            EngineLoop.Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (var part in original.components.Skip(1))
            {
                var clone = (Component)part.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                    behaviour.routines = new List<EngineLoop.Routine>();
                }
                copy.components.Add(clone);
                map[part] = clone;
            }
            foreach (var child in original.transform.children)
            {
                Copy(child.gameObject, map).transform.SetParent(copy.transform);
            }
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed in this stub, and passing a component throws an
            // invalid cast. Unity's Destroy also takes a component and removes just that
            // component.
            EngineLoop.doomed.Add((GameObject)obj);
        }

        /// <summary>
        /// A component given here throws an invalid cast, while Unity keeps the component's
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineLoop.Active().SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal bool active = true, kept, inScene = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            EngineLoop.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var part = new T { gameObject = this };
            components.Add(part);
            EngineLoop.Wake(this);
            return part;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was && !value)
            {
                EngineLoop.Deactivated(this);
            }
        }

        public static GameObject Find(string name)
        {
            return EngineLoop.Active().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return EngineLoop.Active().FirstOrDefault(g => g.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<EngineLoop.Routine> routines = new List<EngineLoop.Routine>();

        /// <summary>
        /// Returns nothing, where Unity returns the started Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var running = new EngineLoop.Routine { owner = this, body = routine };
            routines.Add(running);
            EngineLoop.Resume(running);
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)EngineLoop.Method(GetType(), methodName).Invoke(this, null));
        }

        public void StopAllCoroutines()
        {
            routines.ForEach(r => r.done = true);
            routines.Clear();
        }

        public void Invoke(string methodName, float time)
        {
            // Any method name is queued without a check. Unity warns when the name is not a method
            // of the script.
            EngineLoop.invokes.Add((this, methodName, Time.now + time));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        // Unlike Unity, setting the parent keeps the local position: the start places each object in its parent.
        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Vector3.Unscale(value - parent.position, parent.lossyScale);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Debug.Write("[sound] " + name);
        }
    }

    // Plays the clips that the scene gives it: each clip is a name and, where the clip changes the scene, what it does.
    public class Animation : Behaviour
    {
        public string clip;
        public readonly Dictionary<string, System.Action> clips = new Dictionary<string, System.Action>();

        public void Play()
        {
            Play(clip);
        }

        public void Play(string animation)
        {
            Debug.Write("[animation] " + name + " " + animation);
            if (clips.TryGetValue(animation ?? "", out var effect))
            {
                effect();
            }
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    // An orthographic camera over a 1080 x 1920 portrait screen.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static readonly Vector2 screen = new Vector2(1080, 1920);

        /// <summary>
        /// Gives the first Camera found, whatever its tag, where Unity gives the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();

        float PixelsPerUnit => screen.y / (2 * orthographicSize);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var p = (position - (Vector3)(screen * 0.5f)) * (1 / PixelsPerUnit);
            return new Vector3(p.x + transform.position.x, p.y + transform.position.y, transform.position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return (position - transform.position) * PixelsPerUnit + (Vector3)(screen * 0.5f);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute
    {
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
