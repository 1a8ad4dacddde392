// Stand-in for the Unity engine: the player loop (lifecycle calls, coroutines, Invoke, Destroy, scene loading) and
// the small host API that the example and the tests use to start a scene, run frames and give input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> _pendingStarts = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<(MonoBehaviour owner, string method, double time)> _invokes = new List<(MonoBehaviour, string, double)>();
        private static readonly List<Object> _destroyQueue = new List<Object>();
        private static readonly Dictionary<FieldInfo, object> _initialStatics = new Dictionary<FieldInfo, object>();
        private static string _pendingScene;
        private static AsyncOperation _pendingAsync;
        private static bool _building;
        private static long _frame;

        internal static readonly List<GameObject> Roots = new List<GameObject>();

        /// <summary>The scene builders by scene name; the host fills it.</summary>
        public static Dictionary<string, Action> Scenes { get; } = new Dictionary<string, Action>();

        public static string DataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Picross");

        public static string SceneName { get; private set; }

        public static List<string> OpenedUrls { get; } = new List<string>();

        public static bool QuitRequested { get; private set; }

        internal static double Time => _frame * (double)FrameTime;

        /// <summary>
        /// Starts the application afresh, as a new run of the player: every object is dropped, the static fields of
        /// the given assemblies are reset as a domain reload does, PlayerPrefs are read again and the scene is loaded.
        /// </summary>
        public static void Boot(string scene, params Assembly[] reloaded)
        {
            foreach (GameObject root in Roots.ToArray())
            {
                MarkDestroyed(root);
            }
            Roots.Clear();
            _behaviours.Clear();
            _pendingStarts.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _destroyQueue.Clear();
            _pendingScene = null;
            _pendingAsync = null;
            _frame = 0;
            OpenedUrls.Clear();
            QuitRequested = false;
            Input.Reset();
            PlayerPrefs.Load();
            foreach (Assembly assembly in reloaded)
            {
                ResetStatics(assembly);
            }
            LoadScene(scene);
        }

        /// <summary>
        /// Puts every static field back to the value it had before the first run: a fresh instance of a mutable
        /// object (such as a collection), the value itself otherwise.
        /// </summary>
        private static void ResetStatics(Assembly assembly)
        {
            var types = new HashSet<Type>();
            foreach (Type type in assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
            {
                for (Type t = type; t != null && t.Assembly == assembly; t = t.BaseType)
                {
                    types.Add(t);
                }
            }
            foreach (FieldInfo field in types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)))
            {
                if (field.IsLiteral || field.IsInitOnly)
                {
                    continue;
                }
                if (!_initialStatics.TryGetValue(field, out object initial))
                {
                    _initialStatics[field] = field.GetValue(null);
                    continue;
                }
                Type type = initial?.GetType();
                bool fresh = type != null && !type.IsValueType && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null;
                field.SetValue(null, fresh ? Activator.CreateInstance(type) : initial);
            }
        }

        public static void Frame()
        {
            _frame++;
            RunStarts();
            foreach (MonoBehaviour behaviour in _behaviours.ToArray())
            {
                if (behaviour._live && behaviour._started && !behaviour._destroyed)
                {
                    Call(behaviour, "Update");
                }
            }
            RunStarts();
            foreach (var invoke in _invokes.Where(i => i.time <= Time + 1e-6).ToArray())
            {
                _invokes.Remove(invoke);
                if (!invoke.owner._destroyed)
                {
                    Call(invoke.owner, invoke.method);
                }
            }
            ResumeCoroutines(false);
            ResumeCoroutines(true);
            FlushDestroyed();
            if (_pendingAsync != null)
            {
                _pendingAsync.progress = Math.Max(_pendingAsync.progress, 0.9f);
                if (_pendingAsync.allowSceneActivation)
                {
                    _pendingScene = _pendingAsync.SceneName;
                    _pendingAsync.progress = 1f;
                    _pendingAsync.isDone = true;
                    _pendingAsync = null;
                }
            }
            if (_pendingScene != null)
            {
                string scene = _pendingScene;
                _pendingScene = null;
                LoadScene(scene);
            }
            Input.EndFrame();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++)
            {
                Frame();
            }
        }

        public static void Seconds(float seconds) => Frames((int)Math.Ceiling(seconds / FrameTime - 1e-4));

        public static void SetMouse(Vector2 position, bool held) => Input.Set(position, held);

        /// <summary>Sets the fingers on the screen; the first one also drives the mouse, as on a device.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            Input.SetTouches(touches);
        }

        public static void PressKey(KeyCode key) => Input.Press(key);

        public static void PointerDown(GameObject target)
        {
            foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>())
            {
                handler.OnPointerDown(new PointerEventData());
            }
        }

        public static void PointerUp(GameObject target)
        {
            foreach (IPointerUpHandler handler in target.GetComponents<IPointerUpHandler>())
            {
                handler.OnPointerUp(new PointerEventData());
            }
        }

        /// <summary>Clicks a button as a player can: only a shown, interactable one. Returns whether it was clicked.</summary>
        public static bool Click(GameObject target)
        {
            Button button = target == null ? null : target.GetComponent<Button>();
            if (button == null || !target.activeInHierarchy || !button.interactable)
            {
                return false;
            }
            button.onClick.Invoke();
            return true;
        }

        /// <summary>Every live object of the world, in hierarchy order.</summary>
        public static IEnumerable<GameObject> Objects(bool includeInactive = false)
        {
            return Roots.ToArray().SelectMany(root => root.GetComponentsInChildren<Transform>(includeInactive)).Select(t => t.gameObject);
        }

        public static GameObject Find(string name, bool includeInactive = false) => Objects(includeInactive).FirstOrDefault(go => go.name == name);

        /// <summary>An object outside every scene, as an asset is: what is under it never wakes.</summary>
        public static GameObject CreateAsset(string name) => new GameObject(name, false) { _isAsset = true };

        public static void Quit()
        {
            QuitRequested = true;
            foreach (MonoBehaviour behaviour in _behaviours.ToArray())
            {
                Call(behaviour, "OnApplicationQuit");
            }
        }

        internal static void RequestScene(string name) => _pendingScene = name;

        internal static AsyncOperation RequestSceneAsync(string name)
        {
            _pendingAsync = new AsyncOperation(name);
            return _pendingAsync;
        }

        private static void LoadScene(string name)
        {
            foreach (GameObject root in Roots.Where(r => !r._dontDestroy).ToArray())
            {
                Destroy(root);
            }
            SceneName = name;
            _building = true;
            int before = Roots.Count;
            try
            {
                Scenes[name]();
            }
            finally
            {
                _building = false;
            }
            foreach (GameObject root in Roots.Skip(before).ToArray())
            {
                Refresh(root);
            }
        }

        internal static void Register(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                _behaviours.Add(behaviour);
            }
        }

        /// <summary>Brings the behaviours under go in line with its active state: Awake, OnEnable or OnDisable.</summary>
        internal static void Refresh(GameObject go, bool children = true)
        {
            if (_building || go._destroying || go._destroyed)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in go._components.OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour._awoken && go.activeInHierarchy)
                {
                    behaviour._awoken = true;
                    Call(behaviour, "Awake");
                }
                bool live = behaviour.enabled && go.activeInHierarchy && !behaviour._destroyed;
                if (live && !behaviour._live)
                {
                    behaviour._live = true;
                    if (!behaviour._started && !_pendingStarts.Contains(behaviour))
                    {
                        _pendingStarts.Add(behaviour);
                    }
                    Call(behaviour, "OnEnable");
                }
                else if (!live && behaviour._live)
                {
                    behaviour._live = false;
                    Call(behaviour, "OnDisable");
                    behaviour.StopAllCoroutines();
                }
            }
            if (children)
            {
                foreach (Transform child in go.transform._children.ToArray())
                {
                    Refresh(child.gameObject);
                }
            }
        }

        private static void RunStarts()
        {
            while (_pendingStarts.Any(b => b._live))
            {
                foreach (MonoBehaviour behaviour in _pendingStarts.Where(b => b._live).ToArray())
                {
                    _pendingStarts.Remove(behaviour);
                    behaviour._started = true;
                    Call(behaviour, "Start");
                }
            }
        }

        internal static void Call(MonoBehaviour behaviour, string name)
        {
            Type type = behaviour.GetType();
            if (!_methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                _methods[(type, name)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                object result = method.Invoke(behaviour, null);
                if (result is IEnumerator routine)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) => _invokes.Add((owner, method, Time + delay));

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { Owner = owner, Routine = routine };
            Step(coroutine);
            if (!coroutine.Done)
            {
                _coroutines.Add(coroutine);
            }
            return coroutine;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> match)
        {
            foreach (Coroutine coroutine in _coroutines.Where(match).ToArray())
            {
                coroutine.Done = true;
                _coroutines.Remove(coroutine);
            }
        }

        private static void Step(Coroutine coroutine)
        {
            if (!coroutine.Routine.MoveNext())
            {
                coroutine.Done = true;
                _coroutines.Remove(coroutine);
                return;
            }
            object current = coroutine.Routine.Current;
            if (current is IEnumerator nested)
            {
                current = coroutine.Owner.StartCoroutine(nested);
            }
            coroutine.Waiting = current;
            if (current is WaitForSeconds wait)
            {
                coroutine.ResumeAt = Time + wait.Seconds;
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine coroutine in _coroutines.ToArray())
            {
                if (coroutine.Done || (coroutine.Waiting is WaitForEndOfFrame) != endOfFrame)
                {
                    continue;
                }
                if (coroutine.Owner._destroyed)
                {
                    coroutine.Done = true;
                    _coroutines.Remove(coroutine);
                    continue;
                }
                bool ready = coroutine.Waiting switch
                {
                    WaitForSeconds _ => coroutine.ResumeAt <= Time + 1e-6,
                    Coroutine child => child.Done,
                    AsyncOperation operation => operation.isDone,
                    _ => true,
                };
                if (ready)
                {
                    Step(coroutine);
                }
            }
        }

        internal static void DestroyLater(Object obj)
        {
            if (!_destroyQueue.Contains(obj))
            {
                _destroyQueue.Add(obj);
            }
        }

        private static void FlushDestroyed()
        {
            while (_destroyQueue.Count > 0)
            {
                Object obj = _destroyQueue[0];
                _destroyQueue.RemoveAt(0);
                if (obj is GameObject go)
                {
                    Destroy(go);
                }
                else if (obj is Component component && !component._destroyed)
                {
                    DestroyComponent(component);
                }
                else
                {
                    obj._destroyed = true;
                }
            }
        }

        private static void Destroy(GameObject go)
        {
            if (go._destroyed)
            {
                return;
            }
            GameObject[] all = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray();
            foreach (GameObject each in all)
            {
                each._destroying = true;
            }
            foreach (MonoBehaviour behaviour in all.SelectMany(g => g._components.OfType<MonoBehaviour>()).ToArray())
            {
                if (behaviour._live)
                {
                    behaviour._live = false;
                    Call(behaviour, "OnDisable");
                }
            }
            foreach (MonoBehaviour behaviour in all.SelectMany(g => g._components.OfType<MonoBehaviour>()).ToArray())
            {
                if (behaviour._awoken)
                {
                    Call(behaviour, "OnDestroy");
                }
            }
            if (go.transform._parent != null)
            {
                go.transform._parent._children.Remove(go.transform);
            }
            Roots.Remove(go);
            foreach (GameObject each in all)
            {
                MarkDestroyed(each);
            }
        }

        private static void DestroyComponent(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                if (behaviour._live)
                {
                    behaviour._live = false;
                    Call(behaviour, "OnDisable");
                }
                if (behaviour._awoken)
                {
                    Call(behaviour, "OnDestroy");
                }
            }
            component.gameObject._components.Remove(component);
            MarkDestroyed(component);
        }

        private static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform._children.ToArray())
            {
                MarkDestroyed(child.gameObject);
            }
            foreach (Component component in go._components)
            {
                MarkDestroyed(component);
            }
            go._destroyed = true;
        }

        private static void MarkDestroyed(Component component)
        {
            component._destroyed = true;
            if (component is MonoBehaviour behaviour)
            {
                _behaviours.Remove(behaviour);
                _pendingStarts.Remove(behaviour);
                _invokes.RemoveAll(i => ReferenceEquals(i.owner, behaviour));
                StopCoroutines(c => ReferenceEquals(c.Owner, behaviour));
            }
        }
    }
}
