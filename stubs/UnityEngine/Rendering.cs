// Stand-in for the Unity engine: cameras and their frustum, renderers, GUI elements, animation
// and audio. Nothing is drawn or heard: each records what it shows or plays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main { get { return Enabled().FirstOrDefault(c => c.tag == "MainCamera"); } }
        public static Camera[] allCameras { get { return Enabled().ToArray(); } }
        static IEnumerable<Camera> Enabled() { return Peer.Current.Active().Select(go => go.GetComponent<Camera>()).Where(c => c != null && c.enabled); }

        // The ray from the camera through a point of the screen, in pixels.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float x = (position.x / Screen.width * 2 - 1) * tan * aspect, y = (position.y / Screen.height * 2 - 1) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }
    }

    public class AudioListener : Behaviour { }

    public static class GeometryUtility
    {
        // Inward planes: left, right, bottom, top, near, far.
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            var t = camera.transform;
            float v = (float)Math.Tan(camera.fieldOfView * Mathf.Deg2Rad / 2), h = v * camera.aspect;
            Vector3 p = t.position, forward = t.forward;
            return new[]
            {
                new Plane(t.rotation * new Vector3(1, 0, h), p), new Plane(t.rotation * new Vector3(-1, 0, h), p),
                new Plane(t.rotation * new Vector3(0, 1, v), p), new Plane(t.rotation * new Vector3(0, -1, v), p),
                new Plane(forward, p + forward * camera.nearClipPlane), new Plane(-forward, p + forward * camera.farClipPlane),
            };
        }

        // False when the box lies wholly behind one plane.
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (var plane in planes)
            {
                var n = plane.normal;
                var corner = bounds.center + new Vector3(Math.Sign(n.x) * bounds.extents.x, Math.Sign(n.y) * bounds.extents.y, Math.Sign(n.z) * bounds.extents.z);
                if (plane.GetDistanceToPoint(corner) < 0) return false;
            }
            return true;
        }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        // A unit mesh: the box of the object's scale around its position.
        public Bounds bounds { get { return new Bounds(transform.position, Collider.Abs(transform.lossyScale)); } }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Font : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class GUIElement : Behaviour
    {
        // The element's rectangle in pixels: its position in the viewport plus its pixel inset.
        public Rect GetScreenRect()
        {
            var r = Inset();
            var p = transform.position;
            return new Rect(p.x * Screen.width + r.x, p.y * Screen.height + r.y, r.width, r.height);
        }
        internal virtual Rect Inset() { return new Rect(); }
        public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
    }

    public class GUIText : GUIElement
    {
        public string text = "";
        public int fontSize = 16;
        // A line of text grows to the right of its anchor.
        internal override Rect Inset()
        {
            var lines = text.Split('\n');
            return new Rect(0, -fontSize * lines.Length, Math.Max(1, lines.Max(l => l.Length)) * fontSize * 0.6f, fontSize * lines.Length);
        }
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Rect pixelInset = new Rect(-32, -32, 64, 64);
        internal override Rect Inset() { return pixelInset; }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class AnimationState
    {
        public float speed = 1, normalizedTime;
        public WrapMode wrapMode;
        public int layer;
    }

    public class Animation : Behaviour
    {
        // The clip that Play() with no name starts.
        public string clip = "default";
        [NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        [NonSerialized] public readonly List<string> Played = new List<string>();
        [NonSerialized] readonly HashSet<string> playing = new HashSet<string>();

        public AnimationState this[string name]
        {
            get { if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState(); return s; }
        }
        public bool isPlaying { get { return playing.Count > 0; } }
        public bool IsPlaying(string name) { return playing.Contains(name); }

        public bool Play() { return Play(clip); }
        /// <summary>
        /// This stub always returns true and records the name. Unity returns false when no clip of
        /// that name exists.
        /// </summary>
        public bool Play(string name) { Played.Add(name); playing.Add(name); return true; }
        public void Stop() { playing.Clear(); }
        public void Stop(string name) { playing.Remove(name); }
        /// <summary>
        /// Stops every other clip at once. Unity instead fades out clips of the same layer over
        /// time.
        /// </summary>
        public void CrossFade(string name) { if (!IsPlaying(name)) { playing.Clear(); Play(name); } }
        /// <summary>
        /// Ignores the fade length and queue mode and plays at once. Unity starts the clip
        /// according to the queue mode.
        /// </summary>
        public void CrossFadeQueued(string name, float fadeLength, QueueMode queue) { Play(name); }
    }

    public class AudioClip : Object { }
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1 }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public float volume = 1;
        public AudioRolloffMode rolloffMode;
        [NonSerialized] public int Plays;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true from here on, even with no clip. In Unity it turns false when a
        /// non-looping clip ends, and nothing starts without a clip.
        /// </summary>
        public void Play() { isPlaying = true; Plays++; }
    }
}
