// Stand-in for the Unity engine's player loop and its static services (Time, Screen, Application, Debug).
// Player is the host's side: the example loads a scene into it and runs it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Player
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> Coroutines = new List<(MonoBehaviour, IEnumerator)>();
        public static bool QuitRequested { get; internal set; }

        // Empties the scene and sets the clock back, before a new scene is built.
        public static void Reset()
        {
            Objects.Clear();
            Coroutines.Clear();
            Time.time = Time.deltaTime = 0;
            QuitRequested = false;
        }

        // One frame: Awake and Start once for each active object's enabled behaviours, then Update,
        // then the coroutines, then the animators.
        public static void Frame(float deltaTime)
        {
            Time.time += Time.deltaTime;
            Time.deltaTime = deltaTime;
            var behaviours = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.awoken)) { behaviour.awoken = true; behaviour.Call("Awake", null); }
            foreach (var behaviour in behaviours.Where(b => !b.started)) { behaviour.started = true; behaviour.Call("Start", null); }
            foreach (var behaviour in behaviours.Where(b => b.enabled && b.gameObject.activeInHierarchy)) behaviour.Call("Update", null);
            foreach (var coroutine in Coroutines.ToList())
            {
                if (coroutine.owner.gameObject.activeInHierarchy && !coroutine.routine.MoveNext()) Coroutines.Remove(coroutine);
            }
            foreach (var animator in Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Animator>()).Where(a => a != null && a.enabled).ToList())
            {
                animator.Advance(deltaTime);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static void Quit() => Player.QuitRequested = true;
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.WriteLine(message);
    }
}
