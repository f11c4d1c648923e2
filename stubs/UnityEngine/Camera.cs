// Part of the Unity engine stand-in: Camera (orthographic projection only).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);
        float fixedAspect;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.all)
                {
                    Camera c = go.tag == "MainCamera" && go.activeInHierarchy ? go.GetComponent<Camera>() : null;
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public float aspect
        {
            get { return fixedAspect > 0 ? fixedAspect : Screen.width * rect.width / (Screen.height * rect.height); }
            set { fixedAspect = value; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float vx = (p.x - rect.x * Screen.width) / (rect.width * Screen.width);
            float vy = (p.y - rect.y * Screen.height) / (rect.height * Screen.height);
            Vector3 local = new Vector3((2 * vx - 1) * orthographicSize * aspect, (2 * vy - 1) * orthographicSize, p.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            // Starts the ray 0.3 ahead, Unity's default near clip distance; Unity itself uses the
            // camera's nearClipPlane setting.
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0.3f)), transform.forward);
        }
    }
}
