// Stand-in for Unity's player, which loads the scenes and runs the frames: the build settings
// (AddScene), one frame at a time (Frame) and a clean world for tests (Reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static HashSet<Component> started = new HashSet<Component>();
        static List<Timer> timers = new List<Timer>();
        static int frameCount, pendingScene = -1;

        class Timer
        {
            public MonoBehaviour owner;
            public double due;
            public int frame;
            public Action run;
        }

        // The build settings: a scene's index is its place in the list; build places what it holds.
        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static void Reset()
        {
            objects.Clear();
            scenes.Clear();
            started.Clear();
            timers.Clear();
            pendingScene = -1;
            Time.time = 0;
            Time.timeScale = 1;
        }

        // One frame of a fixed unscaled step: Start, Update, the due Invokes and coroutines, then
        // the destroyed objects leave and a pending scene load is done.
        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Component component in Live())
                if (component && started.Add(component))
                    Call(component, "Start");
            foreach (Component component in Live())
                if (component && started.Contains(component))
                    Call(component, "Update");
            foreach (Timer timer in timers.Where(t => t.frame < frameCount && t.due <= Time.time).ToList())
            {
                timers.Remove(timer);
                if (timer.owner)
                    timer.run();
            }
            objects.RemoveAll(o => !o);
            if (pendingScene < 0)
                return;
            objects.ForEach(Object.Destroy);
            objects.Clear();
            timers.Clear();
            Application.loadedLevel = pendingScene;
            Application.loadedLevelName = scenes[pendingScene].Key;
            pendingScene = -1;
            scenes[Application.loadedLevel].Value();
        }

        static List<Component> Live()
        {
            return objects.Where(o => o && o.activeSelf).SelectMany(o => o.components).Where(c => c).ToList();
        }

        // Finds the method by name whatever its access; an exception it throws is printed and the
        // frame goes on.
        internal static void Call(Component component, string methodName)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                if (method != null)
                    method.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType() + ": " + e.InnerException.Message + " (in " + method.DeclaringType + "." + methodName + ")");
            }
        }

        internal static void Schedule(MonoBehaviour owner, double due, Action run)
        {
            timers.Add(new Timer { owner = owner, due = due, frame = frameCount, run = run });
        }

        // `yield return 0` or null waits a frame, WaitForSeconds waits scaled seconds.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext())
                return;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            Schedule(owner, Time.time + (wait == null ? 0 : wait.seconds), () => Resume(owner, routine));
        }

        // A load of a scene that is not in the build settings loads nothing, as Unity does.
        internal static void Load(int index, string name = null)
        {
            if (index >= 0 && index < scenes.Count)
                pendingScene = index;
            else
                Debug.Log("Scene '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings");
        }
    }
}
