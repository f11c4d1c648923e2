// Part of the Unity engine stand-in: Behaviour (a component that can be enabled; receives messages).
using System;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        [NonSerialized] internal bool enabledSelf = true, awoken, started, live;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf == value) return;
                enabledSelf = value;
                if (awoken && !destroyed && go.activeInHierarchy) SetLive(value);
            }
        }

        internal void Activate()
        {
            if (!awoken) { awoken = true; Call("Awake"); }
            if (enabledSelf && !destroyed && go.activeInHierarchy) SetLive(true);
        }

        internal void SetLive(bool on)
        {
            if (live == on) return;
            live = on;
            Call(on ? "OnEnable" : "OnDisable");
        }
    }
}
