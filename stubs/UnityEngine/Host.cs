// Part of the Unity engine stand-in: Host, the API the example and the tests drive the engine with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static int frame;
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static GameObject mouseTarget;

        public static bool EditorMode { get; set; }
        public static List<GUIRecord> GUIRecords { get; private set; } = new List<GUIRecord>();
        public static string PlayerPrefsPath { get; set; } = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt";

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void LoadScene(string name)
        {
            Clear();
            Application.loadedLevelName = name;
            scenes[name]();
        }

        public static void SetScreenSize(int w, int h) { Screen.width = w; Screen.height = h; }
        public static void PressMouse(int button, Vector2 position) { Input.QueueMouse(button, position, true); }
        public static void ReleaseMouse(int button, Vector2 position) { Input.QueueMouse(button, position, false); }
        public static void PressKey(KeyCode key) { Input.Queue(key, true); }
        public static void ReleaseKey(KeyCode key) { Input.Queue(key, false); }
        public static List<GameObject> AllGameObjects() { return new List<GameObject>(GameObject.all); }
        public static List<Component> ComponentsOf(GameObject go) { return new List<Component>(go.components); }

        /// <summary>The name of the clip an Animation is playing, or null; the Animation keeps it private.</summary>
        public static string PlayingClip(Animation animation)
        {
            object current = typeof(Animation).GetField("current", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(animation);
            return animation.isPlaying ? ((AnimationState)current).name : null;
        }

        public static void Reset()
        {
            Clear();
            Input.Reset();
            GUIRecords.Clear();
            Time.now = Time.deltaTime = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            SetScreenSize(1024, 768);
            EditorMode = false;
            Application.loadedLevelName = "";
            PlayerPrefs.Forget();
        }

        static void Clear()
        {
            foreach (GameObject go in GameObject.all.ToArray())
                if (go.transform.parent == null) go.DestroyTree(true);
            MonoBehaviour.Clear();
            Application.pendingLevel = null;
            mouseTarget = null;
        }

        public static void Step(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.now += Time.deltaTime;
            Input.Apply();
            Mouse();
            Send("Start");
            // Runs once per step with the step's deltaTime; Unity calls FixedUpdate on its own
            // fixed timestep, zero or more times a frame.
            Send("FixedUpdate");
            Send("Update");
            MonoBehaviour.RunDue();
            Send("LateUpdate");
            GUIRecords.Clear();
            // OnGUI gets one call per step; Unity calls it several times a frame, once per GUI
            // event.
            Send("OnGUI");
            if (EditorMode) { Send("OnDrawGizmos"); Send("OnDrawGizmosSelected"); }
            if (Application.pendingLevel != null) LoadScene(Application.pendingLevel);
        }

        static void Mouse()
        {
            RaycastHit hit;
            Camera cam = Camera.main;
            GameObject under = cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity) ? hit.collider.gameObject : null;
            if (Input.GetMouseButtonDown(0) && under != null) { mouseTarget = under; Notify(under, "OnMouseDown"); }
            if (!Input.GetMouseButtonUp(0) || mouseTarget == null) return;
            GameObject target = mouseTarget;
            mouseTarget = null;
            Notify(target, "OnMouseUp");
            if (target == under) Notify(target, "OnMouseUpAsButton");
        }

        static void Notify(GameObject go, string message)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && Ready((Behaviour)c)) c.Call(message);
        }

        static void Send(string message)
        {
            foreach (GameObject go in GameObject.all.ToArray())
                foreach (Component c in go.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.HasMethod(message) && Ready(b) && message != "Start") b.Call(message);
                }
        }

        static bool Ready(Behaviour b)
        {
            if (!b.live || b.destroyed) return false;
            if (!b.started)
            {
                b.started = true;
                IEnumerator routine = b.Call("Start") as IEnumerator;
                if (routine != null) ((MonoBehaviour)b).StartCoroutine(routine);
            }
            return b.live && !b.destroyed;
        }
    }
}
