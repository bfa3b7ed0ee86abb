// Stand-in for UnityEngine's Time, Input, KeyCode, Screen, SleepTimeout and Camera. A press or a
// key lasts one frame; the screen is 1280x720 and the camera maps 100 pixels to a world unit
// around its centre.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.deltaTime;
        public static float time => (float)Engine.now;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.mouse;
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDownFrame == Engine.frame;
        public static bool GetMouseButtonUp(int button) => button == 0 && Engine.mouseUpFrame == Engine.frame;
        public static bool GetKeyDown(KeyCode key) => Engine.escapeFrame == Engine.frame;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; }
    }

    public class Camera : Behaviour
    {
        public float aspect;
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (var go in Engine.objects)
                    if (go.activeInHierarchy && go.GetComponent<Camera>() is Camera camera)
                        return camera;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            new Vector3((position.x - Screen.width / 2f) / 100, (position.y - Screen.height / 2f) / 100) + transform.position;

        internal override string Describe() => $"camera aspect {aspect:0.###} size {orthographicSize}";
    }
}
