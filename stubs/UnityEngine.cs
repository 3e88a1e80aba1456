// Stand-in for the Unity engine, which can't be had here: only what src/ calls, plus Engine, the
// stand-in's own frame loop and restart, through which the example and the tests play the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;
using UnityEngine.Advertisements;

namespace UnityEngine {
    public class Object {
        internal bool lasting;

        public string name { get; set; }

        public static void DontDestroyOnLoad(Object target) {
            target.lasting = true;
        }
    }

    public class GameObject : Object {
        public T AddComponent<T>() where T : Component, new() {
            return new T { gameObject = this };
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component {
        public void StartCoroutine(IEnumerator routine) {
            Engine.Resume(routine);
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public enum NetworkReachability {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application {
        /// <summary>
        /// The device's network: set by the example or a test to turn it off and on.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Stand-in only: the engine's frame loop. A coroutine runs to its first yield at once, then
    /// resumes on the next frame after `yield return null`, or on the first frame at least the
    /// given seconds later after a WaitForSeconds.
    /// </summary>
    public static class Engine {
        private static readonly List<KeyValuePair<float, IEnumerator>> waiting = new List<KeyValuePair<float, IEnumerator>>();
        private static float time;

        /// <summary>
        /// Runs one frame the given number of seconds after the last.
        /// </summary>
        public static void RunFrame(float seconds) {
            time += seconds;
            var due = waiting.FindAll(w => w.Key <= time);
            waiting.RemoveAll(w => w.Key <= time);
            foreach (var w in due) {
                Resume(w.Value);
            }
        }

        /// <summary>
        /// A fresh start of the app: no coroutines, the network up, and the SDKs as never used.
        /// </summary>
        public static void Restart() {
            waiting.Clear();
            time = 0;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Chartboost.Restart();
            Advertisement.Restart();
            Vungle.Restart();
        }

        internal static void Resume(IEnumerator routine) {
            if (!routine.MoveNext()) return;
            var wait = routine.Current as WaitForSeconds;
            waiting.Add(new KeyValuePair<float, IEnumerator>(wait == null ? time : time + wait.seconds, routine));
        }
    }
}
