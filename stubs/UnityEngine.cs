// Stand-in for the Unity engine (UnityEngine): only the types and members that the game's scripts in src/ call,
// written from those calls, and the frame loop (Engine) that the example drives in Unity's place. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        internal virtual bool destroyed => false;

        private static bool isNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b) => isNull(a) || isNull(b) ? isNull(a) && isNull(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !isNull(o);

        public override bool Equals(object o) => ReferenceEquals(this, o);

        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original) => Instantiate(original, null);

        //clones the object with its children and components; handlers wired to a component inside the original
        //are wired to the clone's own component
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var clones = new Dictionary<object, object>();
            GameObject clone = original.clone(clones);
            clone.name = original.name + "(Clone)";
            foreach (object component in clones.Values)
            {
                if (component is Button button)
                    button.onClick = button.onClick.clone(clones);
            }
            if (parent == null)
                Engine.Roots.Add(clone);
            else
                clone.transform.parent = parent;
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isDestroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal override bool destroyed => isDestroyed;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            attach(component);
            return component;
        }

        private void attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                Engine.behaviours.Add(behaviour);
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in components)
            {
                if (component is T found)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Unlike Unity, whose GetComponentInChildren skips inactive objects by default, this
        /// searches inactive children too: first the object itself, then each child's subtree in
        /// order.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
            {
                found ??= child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        //exact name, among the loaded scene's objects that are active with all their parents
        public static GameObject Find(string name)
        {
            foreach (GameObject root in Engine.Roots.ToArray())
            {
                GameObject found = find(root, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static GameObject find(GameObject gameObject, string name)
        {
            if (!gameObject.activeSelf)
                return null;
            if (gameObject.name == name)
                return gameObject;
            foreach (Transform child in gameObject.transform)
            {
                GameObject found = find(child.gameObject, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        internal GameObject clone(Dictionary<object, object> clones)
        {
            var copy = new GameObject(name);
            copy.activeSelf = activeSelf;
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)transform).sizeDelta;
            clones[transform] = copy.transform;
            foreach (Component component in components)
            {
                if (component is Transform)
                    continue;
                Component componentCopy = component.copy();
                copy.attach(componentCopy);
                clones[component] = componentCopy;
            }
            foreach (Transform child in transform)
            {
                child.gameObject.clone(clones).transform.parent = copy.transform;
            }
            return copy;
        }

        internal void destroy()
        {
            isDestroyed = true;
            foreach (Transform child in transform)
            {
                child.gameObject.destroy();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool destroyed => gameObject.destroyed;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();

        /// <summary>
        /// MemberwiseClone is shallow. A copied component shares arrays and other reference fields
        /// with the original, and a field pointing at a component of the original still points
        /// there. Unity's Instantiate remaps such references to the copy, but this stub remaps only
        /// Button listeners.
        /// </summary>
        internal virtual Component copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                else
                    Engine.Roots.Remove(gameObject);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                else
                    Engine.Roots.Add(gameObject);
            }
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            if (coroutine.step())
                Engine.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        internal float waiting;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        //runs to the next yield; false once the routine has ended
        internal bool step()
        {
            bool goesOn = false;
            Engine.call(() => goesOn = routine.MoveNext());
            waiting = goesOn && routine.Current is WaitForSeconds wait ? wait.seconds : 0;
            return goesOn;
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

    //the frames that Unity runs: pending Starts, Update, coroutines and a requested scene load
    public static class Engine
    {
        public static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static string requestedScene;

        //builds the named scene's objects under Roots, as Unity does from the scene file
        public static Action<string> SceneBuilder;

        public static bool QuitRequested { get; set; }

        /// <summary>
        /// Only Start and Update are sent here; Awake, OnEnable, OnDisable and OnDestroy, which
        /// Unity also sends, never are.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            runStarts();
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.started && isShown(behaviour))
                    invoke(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                coroutine.waiting -= deltaTime;
                // A coroutine stops only when its owner is destroyed, whereas Unity also stops it
                // when the owner's object is deactivated.
                if (coroutine.owner.destroyed || (coroutine.waiting <= 0 && !coroutine.step()))
                    coroutines.Remove(coroutine);
            }
            if (requestedScene != null)
            {
                loadScene();
                runStarts();
            }
        }

        private static void loadScene()
        {
            string scene = requestedScene;
            requestedScene = null;
            foreach (GameObject root in Roots)
            {
                root.destroy();
            }
            Roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            SceneBuilder(scene);
        }

        private static void runStarts()
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour behaviour = behaviours[i];
                if (!behaviour.started && isShown(behaviour))
                {
                    behaviour.started = true;
                    invoke(behaviour, "Start");
                }
            }
        }

        //active with all its parents, in the loaded scene (a prefab never is)
        private static bool isShown(MonoBehaviour behaviour)
        {
            Transform root = behaviour.transform;
            while (root.parent != null)
            {
                root = root.parent;
            }
            return !behaviour.destroyed && behaviour.gameObject.activeInHierarchy && Roots.Contains(root.gameObject);
        }

        private static void invoke(MonoBehaviour behaviour, string message)
        {
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null)
                {
                    // The return value is dropped, so a Start declared as IEnumerator, which Unity
                    // runs as a coroutine, gets its iterator created but none of its body run.
                    call(() => method.Invoke(behaviour, null));
                    return;
                }
            }
        }

        //as Unity does, an exception in a script is logged and the game goes on
        internal static void call(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception cause = e is TargetInvocationException ? e.InnerException : e;
                Console.WriteLine("exception: " + cause.GetType().Name + ": " + cause.Message + " " + cause.StackTrace?.Trim().Split('\n')[0].Trim());
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Unlike Unity's measured frame time, this is whatever Engine.Frame is given, and Program
        /// passes 0 after each command.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        /// <summary>
        /// Only the flag is set here, unlike Unity, which closes the player; the rest of the frame
        /// still runs, and Program's loops end after it.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)Math.Floor(f);

        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;

        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public override bool Equals(object o) => o is Vector3 v && this == v;

        public override int GetHashCode() => (x, y, z).GetHashCode();
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => string.Format("RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a);
    }

    public class Gradient
    {
        //colours at even steps from 0 to 1
        public Color[] colorKeys = { new Color(1, 1, 1) };

        public Color Evaluate(float time)
        {
            float at = Math.Clamp(time, 0, 1) * (colorKeys.Length - 1);
            int i = Math.Min((int)at, colorKeys.Length - 2);
            if (i < 0)
                return colorKeys[0];
            Color a = colorKeys[i], b = colorKeys[i + 1];
            float t = at - i;
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; private set; }

        public int height { get; private set; }

        //reads a PNG's size from its header
        public bool LoadImage(byte[] data)
        {
            byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
            if (data.Length < 24 || !data.AsSpan(0, 8).SequenceEqual(signature))
                return false;
            // Unlike Unity, which decodes PNG or JPG pixels into the texture, only a PNG's
            // big-endian width and height are read; other data gives false and leaves the size
            // unchanged.
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class Animator : MonoBehaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        //the animation's states are drawn by the renderer, which is not rebuilt here
        public void SetBool(string name, bool value)
        {
        }
    }

    public class SpriteRenderer : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class AudioClip : Object
    {
    }

    //sound is a device here: playing a clip prints one line that names it
    public class AudioSource : MonoBehaviour
    {
        public AudioClip clip;

        public void Play() => Console.WriteLine("sound: " + clip.name);

        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine("sound: " + clip.name);
    }

    //reads a file:// url from disk
    public class WWW
    {
        private readonly string path;

        public WWW(string url)
        {
            // Unlike Unity's WWW, which loads any url and reports failure in its error field, this
            // drops the first seven characters as the scheme and throws when no file exists at the
            // remaining path.
            path = url.Substring("file://".Length);
            if (!File.Exists(path))
                throw new FileNotFoundException("no file at " + url);
        }

        public AudioClip GetAudioClip(bool threeD, bool stream) => new AudioClip { name = Path.GetFileName(path) };
    }
}
