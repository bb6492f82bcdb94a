// Stand-in for the Unity engine's core (UnityEngine, UnityEngine.SceneManagement): objects,
// components, the script lifecycle, the frame loop and scene loading. It draws nothing; the host
// in example/ builds the scenes and delivers input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        // As in the engine, a destroyed object compares equal to null.
        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destruction happens at once, so the object compares equal to null right away, unlike
        /// Unity, which delays it until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type type in types.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour mb && !Engine.loading && activeInHierarchy) Engine.Wake(mb);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!Engine.loading && was != activeInHierarchy) Engine.Activate(this, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public override string ToString() => gameObject.name + " (" + GetType().Name + ")";
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started, enabledNow;
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// The position is stored on each object and does not follow the parent, unlike Unity,
        /// where moving a parent moves its children's world positions.
        /// </summary>
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public Transform FindChild(string childName) => children.FirstOrDefault(c => c.gameObject.name == childName);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }

    /// <summary>The player loop. The host registers the scene builder and runs the frames.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loading;
        internal static int? nextScene;
        static Action<int> buildScene;

        public static IReadOnlyList<GameObject> Objects => objects;
        public static bool quit { get; internal set; }

        /// <summary>Ends whatever runs and starts afresh with scene 0, as a new process would.</summary>
        public static void Start(Action<int> sceneBuilder)
        {
            quit = false;
            nextScene = null;
            Input.EndFrame();
            DG.Tweening.DOTween.tweens.Clear();
            VoxelBusters.NativePlugins.NativeServices.Reset();
            AdNetwork.Ads.Reset();
            buildScene = sceneBuilder;
            LoadScene(0);
        }

        internal static void LoadScene(int index)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToArray()) Destroy(go);
            nextScene = null;
            loading = true;
            buildScene(index);
            loading = false;
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy) foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Wake(mb);
        }

        /// <summary>One frame: Start where due, Update, the tweens, then a pending scene load.</summary>
        public static void Frame()
        {
            foreach (MonoBehaviour mb in Live()) if (!mb.started && Alive(mb)) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in Live()) if (mb.started && Alive(mb)) Call(mb, "Update");
            DG.Tweening.DOTween.Step(Time.deltaTime);
            Input.EndFrame();
            if (nextScene != null && !quit) LoadScene(nextScene.Value);
        }

        /// <summary>The scripts on active objects, in the order their objects were made.</summary>
        public static List<MonoBehaviour> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
        static bool Alive(MonoBehaviour mb) => !mb.destroyed && mb.gameObject.activeInHierarchy;

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (!mb.enabledNow && Alive(mb)) { mb.enabledNow = true; Call(mb, "OnEnable"); }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (mb.enabledNow) { mb.enabledNow = false; Call(mb, "OnDisable"); }
        }

        static IEnumerable<GameObject> Subtree(GameObject root) =>
            objects.Where(o => { for (Transform t = o.transform; t != null; t = t.parent) if (t == root.transform) return true; return false; }).ToList();

        internal static void Activate(GameObject root, bool on)
        {
            foreach (GameObject go in Subtree(root))
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                    if (!on) Disable(mb);
                    else if (go.activeInHierarchy) Wake(mb);
        }

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject root)
            {
                foreach (GameObject go in Subtree(root))
                {
                    foreach (Component c in go.components.ToArray()) Destroy(c);
                    go.destroyed = true;
                    objects.Remove(go);
                }
                root.transform.parent = null;
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                // Only OnDisable runs here; OnDestroy is never called, unlike Unity, which calls
                // it when destroying a script that has been awoken.
                if (c is MonoBehaviour mb) Disable(mb);
                c.destroyed = true;
            }
        }

        /// <summary>Runs a script callback; as in the engine, an exception is logged and the frame goes on.</summary>
        public static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
        }

        static void Call(MonoBehaviour mb, string method)
        {
            MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            // A Start that returns IEnumerator only creates its iterator here, and its body never
            // runs, unlike Unity, which runs such a Start as a coroutine.
            if (m != null) Guard(() => m.Invoke(mb, null));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The current scene ends after this frame; the host then builds the scene of that index.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.nextScene = sceneBuildIndex;
    }
}
