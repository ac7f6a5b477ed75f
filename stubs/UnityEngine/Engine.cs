// A stand-in for the Unity engine: the player loop that the engine runs. Engine is not part of the
// engine's API: it is what a host (example/) calls to register scenes and run frames in game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float DeltaTime = 0.02f;

        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public int Frame;
        }

        private class Call
        {
            public MonoBehaviour Owner;
            public string Method;
            public int Frame;
        }

        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static int Building;
        private static readonly Dictionary<string, Action> _sceneBuilders = new Dictionary<string, Action>();
        private static readonly List<Routine> _routines = new List<Routine>();
        private static readonly List<Call> _calls = new List<Call>();
        private static readonly List<GameObject> _destroyed = new List<GameObject>();
        private static string _pendingScene;
        private static int _frame;

        public static string SceneName { get; private set; }

        public static bool QuitRequested { get; internal set; }

        public static double Time
        {
            get { return _frame * (double)DeltaTime; }
        }

        /// <summary>
        /// The scene's root objects in hierarchy order, for the host to show.
        /// </summary>
        public static IReadOnlyList<GameObject> SceneRoots
        {
            get { return Roots; }
        }

        public static void RegisterScene(string name, Action build)
        {
            _sceneBuilders[name] = build;
        }

        /// <summary>
        /// Takes a prefab out of the scene: it gets no Awake, Start or Update and is not shown.
        /// </summary>
        public static void KeepOutsideScene(GameObject prefab)
        {
            Roots.Remove(prefab);
        }

        public static void Run(double seconds)
        {
            for (int i = (int)Math.Round(seconds / DeltaTime); i > 0; i--)
            {
                Frame();
            }
        }

        /// <summary>
        /// One frame: a pending scene load, Start, the host's input, Update, the coroutines and
        /// Invokes that are due, then the objects destroyed during the frame are removed.
        /// </summary>
        public static void Frame(Action input = null)
        {
            if (_pendingScene != null)
            {
                BuildPendingScene();
            }
            _frame++;
            foreach (var behaviour in Behaviours().Where(b => !b.Started))
            {
                if (IsLive(behaviour))
                {
                    behaviour.Started = true;
                    Invoke(behaviour, "Start");
                }
            }
            input?.Invoke();
            foreach (var behaviour in Behaviours().Where(b => b.Started))
            {
                if (IsLive(behaviour))
                {
                    Invoke(behaviour, "Update");
                }
            }
            foreach (var routine in _routines.Where(r => r.Frame <= _frame).ToList())
            {
                if (_routines.Contains(routine))
                {
                    Step(routine);
                }
            }
            foreach (var call in _calls.Where(c => c.Frame <= _frame).ToList())
            {
                _calls.Remove(call);
                Invoke(call.Owner, call.Method);
            }
            foreach (var obj in _destroyed.ToList())
            {
                StopCoroutines(obj);
                _calls.RemoveAll(c => c.Owner.gameObject.IsUnder(obj));
                (obj.Parent == null ? Roots : obj.Parent.Children).Remove(obj);
            }
            _destroyed.Clear();
        }

        internal static void LoadScene(string name)
        {
            if (!_sceneBuilders.ContainsKey(name))
            {
                throw new ArgumentException("No scene is registered under the name \"" + name + "\".", nameof(name));
            }
            _pendingScene = name;
        }

        /// <summary>
        /// The current scene's objects go with their coroutines and Invokes. Awake runs once the
        /// builder has set every object and field.
        /// </summary>
        private static void BuildPendingScene()
        {
            Roots.Clear();
            _routines.Clear();
            _calls.Clear();
            _destroyed.Clear();
            SceneName = _pendingScene;
            _pendingScene = null;
            Building++;
            _sceneBuilders[SceneName]();
            Building--;
            foreach (var root in Roots.ToList())
            {
                Awake(root);
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return Roots.ToList().SelectMany(r => r.transform.GetComponentsInChildren<MonoBehaviour>()).ToList();
        }

        private static bool IsLive(MonoBehaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        internal static void Awake(GameObject obj)
        {
            if (Building > 0 || !obj.activeInHierarchy)
            {
                return;
            }
            foreach (var behaviour in obj.transform.GetComponentsInChildren<MonoBehaviour>())
            {
                if (!behaviour.Awoken && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Awoken = true;
                    Invoke(behaviour, "Awake");
                }
            }
        }

        internal static void Destroy(GameObject obj)
        {
            _destroyed.Add(obj);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { Owner = owner, Body = body };
            _routines.Add(routine);
            Step(routine);
        }

        /// <summary>
        /// Runs the coroutine to its next yield: null resumes it on the next frame, WaitForSeconds
        /// on the first frame at which that much game time has passed.
        /// </summary>
        private static void Step(Routine routine)
        {
            if (!routine.Body.MoveNext())
            {
                _routines.Remove(routine);
                return;
            }
            var wait = routine.Body.Current as WaitForSeconds;
            routine.Frame = _frame + (wait == null ? 1 : FramesFor(wait.Seconds));
        }

        internal static void StopCoroutines(GameObject obj)
        {
            _routines.RemoveAll(r => r.Owner.gameObject.IsUnder(obj));
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time)
        {
            _calls.Add(new Call { Owner = owner, Method = methodName, Frame = _frame + FramesFor(time) });
        }

        private static int FramesFor(float seconds)
        {
            return Math.Max(1, (int)Math.Ceiling(seconds / DeltaTime - 0.001));
        }

        private static void Invoke(MonoBehaviour behaviour, string methodName)
        {
            var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return Engine.DeltaTime; }
        }
    }

    public static class Application
    {
        /// <summary>
        /// Tells the host to end; the process goes on.
        /// </summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is built at the start of the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}
