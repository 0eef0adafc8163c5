// Stand-in for Unity's Input, KeyCode, Screen and Camera (orthographic, a fixed 1920 x 1080 screen).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        static Vector3 pendingMouse;
        static bool pendingHeld, held, wasHeld;
        static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        // Host API: where the finger is and whether it touches; read at the start of the next frame.
        public static void SetMouse(Vector3 screenPosition, bool buttonHeld)
        {
            pendingMouse = screenPosition;
            pendingHeld = buttonHeld;
        }

        // Host API: the key counts as pressed down during the next frame only.
        public static void PressKey(KeyCode key) => pendingKeys.Add(key);

        internal static void BeginFrame()
        {
            mousePosition = pendingMouse;
            wasHeld = held;
            held = pendingHeld;
            keysDown.Clear();
            keysDown.UnionWith(pendingKeys);
            pendingKeys.Clear();
        }

        public static Vector3 mousePosition { get; private set; }

        // Only button 0 (the touch) exists.
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

        // The first enabled camera on an active object tagged "MainCamera", else null.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.ActiveObjects())
                {
                    if (go.tag != "MainCamera") continue;
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        // Orthographic: the view is 2 * orthographicSize high and (1920 / 1080) times that wide, centred on the camera.
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(
                c.x + (screen.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
                c.y + (screen.y / Screen.height - 0.5f) * 2f * orthographicSize,
                c.z + screen.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 screen)
        {
            return new Vector3(screen.x / Screen.width, screen.y / Screen.height, screen.z);
        }
    }
}
