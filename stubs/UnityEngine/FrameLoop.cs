// Stand-in for Unity's player loop, for the host that runs a scene: each frame runs Start once,
// FixedUpdate at the fixed step, Update, coroutines, invokes, then destroys and level loads.
// Frames are kept in step with the wall clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class FrameLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static double time;
        internal static int frame;
        internal static string pendingLevel;
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// Raised after a LoadLevel has cleared the scene, so the host builds the named one.
        /// </summary>
        public static event Action<string> LevelLoaded;

        /// <summary>
        /// The objects of the scene: every live object but those under a prefab.
        /// </summary>
        public static IEnumerable<GameObject> SceneObjects
        {
            get { return objects.Where(o => !o.transform.root.gameObject.prefab).ToList(); }
        }

        /// <summary>
        /// Keeps the object and its children out of the scene, as an asset to instantiate.
        /// </summary>
        public static void MakePrefab(GameObject gameObject)
        {
            gameObject.prefab = true;
        }

        public static void Run(float seconds)
        {
            var clock = Stopwatch.StartNew();
            int frames = (int)Math.Round(seconds / Time.fixedDeltaTime);
            for (int i = 1; i <= frames; i++)
            {
                Frame();
                var ahead = (int)(i * Time.fixedDeltaTime * 1000 - clock.ElapsedMilliseconds);
                if (ahead > 0)
                {
                    Thread.Sleep(ahead);
                }
            }
        }

        public static void Frame()
        {
            frame++;
            time = frame * (double)Time.fixedDeltaTime;
            // Each frame here is exactly one fixed step with one FixedUpdate pass, whereas in
            // Unity deltaTime follows real frame time and FixedUpdate may run zero or several
            // times a frame.
            Time.deltaTime = Time.fixedDeltaTime;
            var started = true;
            while (started)
            {
                started = false;
                foreach (var behaviour in Behaviours().Where(b => !b.started))
                {
                    behaviour.started = true;
                    started = true;
                    var result = Call(behaviour, "Start");
                    if (result is IEnumerator)
                    {
                        behaviour.StartCoroutine((IEnumerator)result);
                    }
                }
            }
            foreach (var behaviour in Behaviours())
            {
                Call(behaviour, "FixedUpdate");
            }
            foreach (var behaviour in Behaviours())
            {
                // This loop calls no Awake, OnEnable or LateUpdate; Unity calls Awake and OnEnable
                // when a behaviour is created and LateUpdate after Update and coroutines.
                Call(behaviour, "Update");
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            foreach (var coroutine in coroutines.ToList())
            {
                // A coroutine on an inactive object is only skipped and goes on once the object is
                // active again, whereas Unity stops it when the object is deactivated.
                if (coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutine.Step(false);
                }
            }
            invokes.RemoveAll(i => i.owner.destroyed);
            foreach (var invocation in invokes.Where(i => i.due <= time + 1e-6).ToList())
            {
                invokes.Remove(invocation);
                Guard(invocation.Call);
                if (invocation.rate > 0)
                {
                    invocation.due += invocation.rate;
                    invokes.Add(invocation);
                }
            }
            foreach (var obj in destroyQueue.ToList())
            {
                DestroyNow(obj);
            }
            destroyQueue.Clear();
            if (pendingLevel != null)
            {
                var level = pendingLevel;
                pendingLevel = null;
                foreach (var gameObject in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
                {
                    DestroyNow(gameObject);
                }
                Application.loadedLevelName = level;
                if (LevelLoaded != null)
                {
                    LevelLoaded(level);
                }
            }
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return SceneObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
                .OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            var key = type.FullName + "." + name;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = method;
            }
            return method;
        }

        private static object Call(MonoBehaviour behaviour, string name)
        {
            var method = FindMethod(behaviour.GetType(), name);
            object result = null;
            if (method != null && !behaviour.destroyed)
            {
                Guard(() => result = method.Invoke(behaviour, null));
            }
            return result;
        }

        /// <summary>
        /// Runs a script's code as the engine does: an exception is logged and the frame goes on.
        /// </summary>
        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static void DestroyNow(Object obj)
        {
            var gameObject = obj as GameObject;
            if (gameObject == null)
            {
                var component = (Component)obj;
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            foreach (Transform child in gameObject.transform)
            {
                DestroyNow(child.gameObject);
            }
            gameObject.transform.SetParent(null, false);
            foreach (var component in gameObject.components)
            {
                component.destroyed = true;
            }
            gameObject.destroyed = true;
            objects.Remove(gameObject);
        }
    }
}
