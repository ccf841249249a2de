// Stand-in for Unity's Camera and RectTransformUtility: camera state and a plain orthographic screen mapping; nothing is drawn.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c != null && c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        // World units per screen pixel: the view is 2 * orthographicSize high.
        float UnitsPerPixel() { return 2f * orthographicSize / Screen.height; }

        // Screen pixels around the screen centre map to world units around the camera position; z is added to the camera's z.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float scale = UnitsPerPixel();
            return new Vector3(cam.x + (position.x - Screen.width / 2f) * scale,
                               cam.y + (position.y - Screen.height / 2f) * scale,
                               cam.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float scale = UnitsPerPixel();
            return new Vector3((position.x - cam.x) / scale + Screen.width / 2f,
                               (position.y - cam.y) / scale + Screen.height / 2f,
                               position.z - cam.z);
        }
    }

    public static class RectTransformUtility
    {
        // Without a camera the world point is taken as a screen point (Screen Space - Overlay).
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            Vector3 p = cam == null ? worldPoint : cam.WorldToScreenPoint(worldPoint);
            return new Vector2(p.x, p.y);
        }
    }
}
