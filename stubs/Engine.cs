// Stand-in for the Unity engine's objects, scripts and frame loop (the engine can't be had here): only
// the calls that src/ makes, and the Engine class through which the console host in play/ does the
// engine's part (scenes, frames).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        [NonSerialized] internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) =>
            ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Only a GameObject can be copied here; Unity also takes a component and returns the
        /// copy's matching component.
        /// </summary>
        public static Object Instantiate(Object original) => Engine.Clone((GameObject)original);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Clone((GameObject)original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Only a GameObject can be destroyed here, together with its children; Unity also destroys
        /// a single component, and it sends OnDestroy, which this stub never calls.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add(((GameObject)obj, Time.time + t));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
        public Animation animation => GetComponent<Animation>();

        /// <summary>
        /// Only the flag changes; Unity also sends OnEnable or OnDisable to the scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => (T)components.FirstOrDefault(c => c is T);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A script without the method is skipped silently, while Unity's SendMessage by default
        /// reports a message that has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
            {
                Engine.Call(script, methodName, value);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;

        public Transform transform => gameObject.transform;
        public AudioSource audio => GetComponent<AudioSource>();
        public Light light => GetComponent<Light>();
        public Animation animation => GetComponent<Animation>();

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        /// <summary>
        /// Components on inactive children are included here; Unity leaves them out unless asked to
        /// include inactive ones.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component =>
            gameObject.Tree().SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        internal bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;

        public static void print(object message) => Engine.Say(message.ToString());

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });

        public void CancelInvoke(string methodName) =>
            Engine.timers.RemoveAll(t => ReferenceEquals(t.owner, this) && t.method == methodName);

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Timer { owner = this, routine = routine });
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        // Setting the parent keeps the world pose, as Unity does.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
    }

    public class HideInInspector : Attribute
    {
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly fixedDeltaTime times timeScale of game time, and
        /// realtimeSinceStartup counts 0.02 per frame, where Unity uses the wall clock.
        /// </summary>
        public const float fixedDeltaTime = 0.02f;
        public static float time, deltaTime, realtimeSinceStartup, timeScale = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 800 by 600 pixels; in Unity these follow the window.
        /// </summary>
        public const int width = 800, height = 600;
        public static bool showCursor = true;
    }

    // An orthographic camera: orthographicSize world units from its centre to the top of the screen.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float unitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / unitsPerPixel + Screen.width / 2f, (p.y - c.y) / unitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
    }

    public static class Application
    {
        public static string loadedLevelName;

        public static void LoadLevel(string name) => Engine.levelToLoad = name;

        public static void Quit()
        {
            Engine.quit = true;
            Engine.Say("quit");
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// This seeds System.Random, so a seed yields other numbers than the same seed does in
        /// Unity.
        /// </summary>
        public static void InitState(int seed) => random = new System.Random(seed);

        public static float value => (float)random.NextDouble();

        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;

        public static float Range(float min, float max) => min + value * (max - min);

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do
                {
                    v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                } while (v.magnitude > 1);
                return v;
            }
        }
    }

    public enum KeyCode { None, Escape, Mouse0, Mouse1, Mouse2, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    // The host sets the input: Hold and Release a key or mouse button, or Tap it for one frame.
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), tapped = new HashSet<KeyCode>();

        public static Vector3 mousePosition;

        public static bool anyKey => held.Count > 0;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
        public static bool GetButton(string buttonName) => held.Contains(Button(buttonName));
        public static bool GetButtonDown(string buttonName) => down.Contains(Button(buttonName));

        /// <summary>
        /// Only Fire1 is known, as mouse button 0; any other name reads as not pressed, where Unity
        /// throws for a button that is not set up.
        /// </summary>
        static KeyCode Button(string buttonName) => buttonName == "Fire1" ? KeyCode.Mouse0 : KeyCode.None;

        public static void Hold(KeyCode key)
        {
            if (held.Add(key))
            {
                down.Add(key);
            }
        }

        public static void Release(KeyCode key) => held.Remove(key);

        public static void Tap(KeyCode key)
        {
            Hold(key);
            tapped.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            held.ExceptWith(tapped);
            tapped.Clear();
        }
    }

    // The engine's part, driven by the host: the scenes it can load, the objects of the loaded scene
    // (prefabs stay out of it) and the frame loop.
    public static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float due, rate;
        }

        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<(GameObject target, float due)> destroys = new List<(GameObject, float)>();
        internal static string levelToLoad;

        public static void Say(string line) => Console.WriteLine(line);

        // Takes a built object and its children out of the scene, to be copied in by Instantiate.
        public static GameObject Prefab(GameObject g)
        {
            objects.RemoveAll(g.Tree().Contains);
            return g;
        }

        public static void Load(string level)
        {
            levelToLoad = null;
            if (!scenes.TryGetValue(level, out Action build))
            {
                Say("Level '" + level + "' couldn't be loaded");
                return;
            }
            foreach (GameObject g in objects.ToArray())
            {
                Kill(g);
            }
            destroys.Clear();
            Application.loadedLevelName = level;
            Say("loaded " + level);
            build();
        }

        public static void Frame()
        {
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += Time.fixedDeltaTime;
            foreach (MonoBehaviour script in Active<MonoBehaviour>())
            {
                if (!script.started && script.isActiveAndEnabled)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            Physics2D.Step();
            // Only Start and Update are called, once per frame; FixedUpdate and LateUpdate never
            // are, unlike Unity.
            foreach (MonoBehaviour script in Active<MonoBehaviour>())
            {
                if (script.started && script.isActiveAndEnabled)
                {
                    Call(script, "Update");
                }
            }
            foreach (Timer timer in timers.ToArray())
            {
                if (timer.due > Time.time || !timers.Remove(timer))
                {
                    continue;
                }
                if (timer.routine != null)
                {
                    Resume(timer);
                    continue;
                }
                if (timer.rate > 0)
                {
                    timer.due += timer.rate;
                    timers.Add(timer);
                }
                Call(timer.owner, timer.method);
            }
            foreach (var destroy in destroys.ToArray())
            {
                if (destroy.due <= Time.time)
                {
                    destroys.Remove(destroy);
                    Kill(destroy.target);
                }
            }
            Input.EndFrame();
            if (levelToLoad != null)
            {
                Load(levelToLoad);
            }
        }

        internal static IEnumerable<T> Active<T>() where T : Component =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        // Calls the named method of a script, private ones too. A value of another type than the
        // parameter's (an int for a float too) is an error; it is reported and play goes on, as in Unity.
        internal static void Call(MonoBehaviour script, string name, object value = null)
        {
            MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            ParameterInfo[] parameters = method?.GetParameters();
            if (method == null || parameters.Length > 1)
            {
                return;
            }
            if (parameters.Length == 1)
            {
                Type type = parameters[0].ParameterType;
                if (!type.IsInstanceOfType(value))
                {
                    Say($"error: {script.GetType().Name}.{name} can't take {value?.GetType().Name ?? "no value"}");
                    return;
                }
            }
            try
            {
                method.Invoke(script, parameters.Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Say($"error: {e.InnerException}");
            }
        }

        internal static void Resume(Timer timer)
        {
            if (timer.routine.MoveNext())
            {
                timer.due = Time.time + (timer.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
                timers.Add(timer);
            }
        }

        // Copies an object with its children and its scripts' serialized fields; references into the
        // copied hierarchy point at the copies.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, copies);
            copy.name = original.name + "(Clone)";
            foreach (var pair in copies.Where(p => p.Key is Component))
            {
                for (Type type = pair.Key.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Fields of game scripts are copied only when public, so a private field
                        // marked SerializeField keeps its default, and an array or list is shared
                        // with the original, where Unity gives the copy its own.
                        if (!field.IsDefined(typeof(NonSerializedAttribute)) && (field.IsPublic || type.Assembly == typeof(Object).Assembly))
                        {
                            object value = field.GetValue(pair.Key);
                            field.SetValue(pair.Value, value is Object o && copies.TryGetValue(o, out Object mapped) ? mapped : value);
                        }
                    }
                }
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
            {
                Component added = (Component)Activator.CreateInstance(component.GetType());
                added.gameObject = copy;
                copy.components.Add(added);
                copies[component] = added;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        static void Kill(GameObject g)
        {
            GameObject[] tree = g.Tree().ToArray();
            g.transform.parent?.children.Remove(g.transform);
            foreach (GameObject o in tree)
            {
                objects.Remove(o);
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                timers.RemoveAll(t => ReferenceEquals(t.owner.gameObject, o));
            }
        }
    }
}
