// Part of the Unity engine stand-in: Animation (one clip plays at a time, for clip length / speed seconds).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        [NonSerialized] AnimationState current;
        [NonSerialized] float startTime;

        public AnimationState this[string name] { get { AnimationState s; states.TryGetValue(name, out s); return s; } }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = new AnimationState();
            s.clip = clip;
            s.name = newName;
            states[newName] = s;
        }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            current = s;
            startTime = Time.time;
            return true;
        }

        /// <summary>
        /// In this stub fadeLength is ignored and the new clip starts at once, whereas Unity blends
        /// the old clip out over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength = 0.3f) { Play(animation); }

        public bool isPlaying { get { return current != null && Time.time - startTime < current.length / current.speed; } }

        public bool IsPlaying(string name) { return isPlaying && current.name == name; }
    }
}
