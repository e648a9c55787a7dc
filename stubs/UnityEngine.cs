// Stand-in for the Unity engine (UnityEngine): objects, components, the message loop, scenes,
// Instantiate and Destroy. Unity can't run here; this plays its part for the game's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original, null, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Clone(original, position, rotation);
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Engine.destroyQueue.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;

        public string tag = "Untagged";
        public bool activeSelf { get; private set; }
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            Engine.Refresh(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>This object first, then its active children depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default(T);
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        /// <summary>Calls the method on every script of this object, as physics and UI do.</summary>
        public void SendMessage(string methodName, object value)
        {
            // Nothing is reported when no script has the method, unlike Unity's SendMessage, which
            // by default logs an error when there is no receiver.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
                Engine.Send(script, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public bool CompareTag(string value)
        {
            return gameObject.CompareTag(value);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                Engine.Refresh(gameObject);
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float resumeAt;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            if (Engine.Step(coroutine))
                Engine.coroutines.Add(coroutine);
            return coroutine;
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
        /// <summary>
        /// Held as is, not derived from the parent, so unlike Unity a child does not turn when its
        /// parent turns.
        /// </summary>
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Transform parent { get { return parentTransform; } }
        public Vector3 right { get { return rotation * new Vector3(1f, 0f, 0f); } }
        public Vector3 forward { get { return rotation * new Vector3(0f, 0f, 1f); } }

        public Vector3 position
        {
            // Adds only the parent's world position, so unlike Unity the parent's rotation and
            // scale neither turn nor stretch the child's offset.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>Keeps the world position, as Unity does by default.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            Attach(newParent);
            position = world;
            Engine.Refresh(gameObject);
        }

        internal void Attach(Transform newParent)
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        public void Rotate(Vector3 axis, float angle)
        {
            rotation = rotation * Quaternion.AngleAxis(angle, axis);
        }
    }

    /// <summary>
    /// The player loop: scenes registered by the host, frames, messages in Unity's order,
    /// coroutines and the end-of-frame destroy queue.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool loading;
        static int pendingScene = -1;

        /// <summary>The scene's live objects, in creation order.</summary>
        public static IEnumerable<GameObject> Objects
        {
            get { return objects; }
        }

        /// <summary>Registers a scene under the next build index.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>Keeps the object and its children outside the scene, as an asset (a prefab).</summary>
        public static GameObject Asset(GameObject go)
        {
            go.asset = true;
            objects.Remove(go);
            foreach (Transform child in go.transform)
                Asset(child.gameObject);
            return go;
        }

        internal static void RequestScene(string name)
        {
            pendingScene = scenes.FindIndex(scene => scene.Key == name);
        }

        internal static void RequestScene(int index)
        {
            pendingScene = index;
        }

        /// <summary>
        /// Destroys the current scene and builds the other one. Every field is set before any
        /// Awake or OnEnable runs.
        /// </summary>
        public static void LoadScene(int index)
        {
            foreach (GameObject go in objects.Where(go => go.transform.parent == null).ToArray())
                DestroyNow(go);
            coroutines.Clear();
            Application.loadedLevel = index;
            loading = true;
            scenes[index].Value();
            loading = false;
            foreach (GameObject go in objects.Where(go => go.transform.parent == null).ToArray())
                Refresh(go);
        }

        /// <summary>
        /// The loop never sends FixedUpdate and has no physics step, unlike Unity's player loop.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            List<MonoBehaviour> pending;
            while ((pending = Live().Where(script => !script.started).ToList()).Count > 0)
                foreach (MonoBehaviour script in pending)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            foreach (MonoBehaviour script in Live().ToList())
                if (script.live && script.started)
                    Send(script, "Update");
            foreach (Coroutine coroutine in coroutines.ToList())
                if (coroutine.owner == null || !coroutine.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(coroutine);
                else if (coroutine.frame < Time.frameCount && coroutine.resumeAt <= Time.time && !Step(coroutine))
                    coroutines.Remove(coroutine);
            foreach (MonoBehaviour script in Live().ToList())
                if (script.live)
                    Send(script, "LateUpdate");
            foreach (Object obj in destroyQueue.ToList())
                DestroyNow(obj);
            destroyQueue.Clear();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadScene(index);
            }
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return objects.SelectMany(go => go.components).OfType<MonoBehaviour>().Where(script => script.live);
        }

        /// <summary>Runs a coroutine to its next yield; false when it has ended.</summary>
        internal static bool Step(Coroutine coroutine)
        {
            coroutine.frame = Time.frameCount;
            if (!coroutine.routine.MoveNext())
                return false;
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            // Any yield other than WaitForSeconds waits one frame. So null, WaitForEndOfFrame, a
            // Coroutine or an IEnumerator all resume on the next frame, and a yielded IEnumerator
            // is never run; in Unity the last two wait for the inner coroutine to end.
            coroutine.resumeAt = wait == null ? 0f : Time.time + wait.seconds;
            return true;
        }

        /// <summary>
        /// Sends Awake once an object is active, then OnEnable or OnDisable where a script's
        /// active and enabled state has changed, through the object's children.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            if (loading || go.asset || go.destroyed)
                return;
            bool active = go.activeInHierarchy;
            foreach (Behaviour behaviour in go.components.OfType<Behaviour>().ToArray())
            {
                if (active && !behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
                bool live = active && behaviour.enabled && !behaviour.destroyed;
                if (live != behaviour.live)
                {
                    behaviour.live = live;
                    Send(behaviour, live ? "OnEnable" : "OnDisable");
                }
            }
            foreach (Transform child in go.transform)
                Refresh(child.gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                DestroyComponent((Component)obj);
                return;
            }
            foreach (Transform child in go.transform)
                DestroyNow(child.gameObject);
            foreach (Component component in go.components.ToArray())
                DestroyComponent(component);
            go.destroyed = true;
            go.transform.Attach(null);
            objects.Remove(go);
        }

        static void DestroyComponent(Component component)
        {
            Behaviour behaviour = component as Behaviour;
            if (behaviour != null && behaviour.live)
            {
                behaviour.live = false;
                Send(behaviour, "OnDisable");
            }
            if (behaviour != null && behaviour.awoken)
                Send(behaviour, "OnDestroy");
            component.destroyed = true;
            if (!(component is Transform))
                component.gameObject.components.Remove(component);
        }

        /// <summary>
        /// Calls a script's message, public or private, if it has one. An exception is printed
        /// and the loop goes on, as in Unity.
        /// </summary>
        internal static void Send(Behaviour target, string message, params object[] args)
        {
            if (!(target is MonoBehaviour))
                return;
            Type type = target.GetType();
            string key = type.FullName + "." + message;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                methods[key] = method;
            }
            if (method == null)
                return;
            try
            {
                IEnumerator routine = method.Invoke(target, args) as IEnumerator;
                if (routine != null)
                    ((MonoBehaviour)target).StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        /// <summary>
        /// Copies an object with its children and its components' fields; references that lead
        /// inside the copy point at the copies.
        /// </summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasLoading = loading;
            loading = true;
            GameObject copy = CopyTree(source, map);
            foreach (Component component in map.Keys.OfType<Component>().ToArray())
                if (!(component is Transform))
                    CopyFields(component, map[component], component.GetType(), map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            loading = wasLoading;
            Refresh(copy);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
                if (component is Behaviour)
                    ((Behaviour)clone).enabled = ((Behaviour)component).enabled;
            }
            foreach (Transform child in source.transform)
                CopyTree(child.gameObject, map).transform.Attach(copy.transform);
            return copy;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            // Copies every instance field, private and non-serialized ones too, while Unity's
            // Instantiate carries over only serialized fields (public or [SerializeField]) and
            // leaves the others at their initial values.
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    field.SetValue(to, CopyValue(field.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value == null)
                return null;
            if (map.TryGetValue(value, out mapped))
                return mapped;
            Type type = value.GetType();
            if (value is Object || value is Delegate || value is string || type.IsValueType)
                return value;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                    copy.Add(CopyValue(item, map));
                return copy;
            }
            // An object whose class is not marked Serializable is shared by the original and the
            // copy rather than copied; Unity does not serialize such a field, so there the copy
            // keeps its own initial value.
            if (!type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(object).Assembly)
                return value;
            object clone = Activator.CreateInstance(type, true);
            map[value] = clone;
            CopyFields(value, clone, type, map);
            return clone;
        }
    }
}
