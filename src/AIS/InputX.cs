using UnityEngine;

namespace AIS
{
    /// <summary>
    /// The one input wrapper every screen reads; while enabled is false (InputMngr holds it off)
    /// every button and key answers false.
    /// </summary>
    public static class InputX
    {
        public static bool enabled = true;

        public static Vector3 mousePosition
        {
            get { return Input.mousePosition; }
        }

        public static bool GetMouseButton(int button)
        {
            return enabled && Input.GetMouseButton(button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return enabled && Input.GetMouseButtonDown(button);
        }

        public static bool GetKey(KeyCode key)
        {
            return enabled && Input.GetKey(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return enabled && Input.GetKeyDown(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return enabled && Input.GetKeyUp(key);
        }
    }
}
