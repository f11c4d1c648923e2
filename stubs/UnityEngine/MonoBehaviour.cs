// Part of the Unity engine stand-in: MonoBehaviour (Invoke, coroutines, print).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        class Pending
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator routine;
            public float due;
            public int frame;
        }

        static List<Pending> invokes = new List<Pending>(), routines = new List<Pending>();

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new Pending { owner = this, name = methodName, due = Time.time + time });
        }

        public void CancelInvoke() { invokes.RemoveAll(p => p.owner == (object)this); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(p => p.owner == (object)this && p.name == methodName); }
        public bool IsInvoking(string methodName) { return invokes.Exists(p => p.owner == (object)this && p.name == methodName); }

        public void StartCoroutine(string methodName) { StartCoroutine(Call(methodName) as IEnumerator); }

        /// <summary>
        /// Returns nothing and silently skips an inactive object; Unity returns a Coroutine and
        /// logs an error for an inactive one.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine == null || !go.activeInHierarchy) return;
            Pending p = new Pending { owner = this, routine = routine };
            if (Advance(p)) routines.Add(p);
        }

        static bool Advance(Pending p)
        {
            try
            {
                if (!p.routine.MoveNext()) return false;
            }
            catch (System.Exception e) { Debug.LogError(e); return false; }
            // Only WaitForSeconds delays; any other yielded value resumes next frame, where Unity
            // also waits on nested coroutines and other yield instructions.
            WaitForSeconds w = p.routine.Current as WaitForSeconds;
            p.due = w != null ? Time.time + w.seconds : Time.time;
            p.frame = Host.frame;
            return true;
        }

        internal static void StopAll(MonoBehaviour owner) { routines.RemoveAll(p => p.owner == (object)owner); }

        internal static void Clear() { invokes.Clear(); routines.Clear(); }

        internal static void RunDue()
        {
            invokes.RemoveAll(p => p.owner.destroyed);
            foreach (Pending p in invokes.Where(p => p.due <= Time.time).OrderBy(p => p.due).ToArray())
            {
                if (!invokes.Remove(p) || p.owner.destroyed) continue;
                if (p.owner.HasMethod(p.name)) p.owner.Call(p.name);
                else Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.name + " couldn't be called.");
            }
            routines.RemoveAll(p => p.owner.destroyed);
            foreach (Pending p in routines.ToArray())
                if (routines.Contains(p) && p.frame < Host.frame && p.due <= Time.time && !Advance(p)) routines.Remove(p);
        }
    }
}
