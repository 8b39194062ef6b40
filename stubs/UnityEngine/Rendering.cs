// Stand-in for UnityEngine's camera, screen, renderers, 2D physics, line, audio, GUI and
// animator. Nothing is drawn or heard: what would be is kept as state that the example prints.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        // A portrait phone screen.
        public static int width = 1080;
        public static int height = 1920;
        public static float dpi = 440;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        // The active camera tagged MainCamera.
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }

        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        /// <summary>
        /// Treats the camera as orthographic and unturned, unlike Unity, which applies its
        /// rotation. With size 5 on 1080 by 1920 the half width is 5 * 1080 / 1920 = 2.8125, so
        /// screen point (1080, 960) lands 2.8125 right of the camera's x, at its y.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z));
        }

        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    // A placeholder sprite is one unit square.
    public class Sprite : Object
    {
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(1, 1, 0)); } }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool enabled = true;
        Material _material;

        public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }

        // The sprite's size times the lossy scale, around the position.
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 size = sprite == null ? Vector3.zero : sprite.bounds.size;
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// The box stays axis-aligned around the position, with no rotation and no offset, unlike
        /// Unity, whose box turns with the transform.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
    }

    public static class Physics2D
    {
        // An active BoxCollider2D whose bounds hold the point, else null.
        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (GameObject go in Engine.scene)
            {
                if (!go.activeInHierarchy) continue;
                foreach (BoxCollider2D box in go.components.OfType<BoxCollider2D>())
                {
                    Bounds b = box.bounds;
                    if (box.enabled && point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y) return box;
                }
            }
            return null;
        }
    }

    public static class Physics
    {
        // There are no 3D colliders here.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit();
            return false;
        }
    }

    public class LineRenderer : Component
    {
        public Vector3[] positions = new Vector3[0];
        public float startWidth, endWidth;
        public Color startColor = Color.white, endColor = Color.white;
        public bool enabled = true;

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPositions(Vector3[] points) { positions = (Vector3[])points.Clone(); }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        bool _mute;

        public bool mute
        {
            get { return _mute; }
            set
            {
                // Unlike Unity, a change of mute is logged, naming music for a looping source and
                // sounds otherwise; Play logs as well.
                if (_mute != value) Debug.Log("Audio: " + (loop ? "music" : "sounds") + (value ? " muted" : " on"));
                _mute = value;
            }
        }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("Audio: play " + (clip == null ? "nothing" : clip.name) + (loop ? " (loop)" : "") + (mute ? " (muted)" : ""));
        }

        /// <summary>
        /// Plays and logs nothing and leaves isPlaying as it was, where Unity would play the clip
        /// once.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public class GUIStyle
    {
    }

    public static class GUI
    {
        /// <summary>The labels drawn in the last frame.</summary>
        public static readonly List<string> labels = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
    }

    // A clip as the animation assets would give it: its length, the method its end event calls and
    // the children whose activity it keys at its end.
    public class AnimationClip : Object
    {
        public float length;
        public string endEvent;
        public readonly Dictionary<string, bool> activeAtEnd = new Dictionary<string, bool>();

        public AnimationClip(string name, float length, string endEvent)
        {
            this.name = name;
            this.length = length;
            this.endEvent = endEvent;
        }
    }

    // Maps triggers to clips.
    public class RuntimeAnimatorController : Object
    {
        readonly Dictionary<string, AnimationClip> _triggers = new Dictionary<string, AnimationClip>();

        public AnimationClip[] animationClips { get { return _triggers.Values.ToArray(); } }

        public RuntimeAnimatorController Add(string trigger, AnimationClip clip)
        {
            _triggers[trigger] = clip;
            return this;
        }

        internal AnimationClip ForTrigger(string trigger)
        {
            AnimationClip clip;
            return _triggers.TryGetValue(trigger, out clip) ? clip : null;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string clipName;

        public bool IsName(string name) { return clipName == name; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1;
        [NonSerialized] AnimationClip _playing;
        [NonSerialized] float _time;

        public void SetTrigger(string name)
        {
            AnimationClip clip = runtimeAnimatorController == null ? null : runtimeAnimatorController.ForTrigger(name);
            if (clip == null || !gameObject.activeInHierarchy) return;
            _playing = clip;
            _time = 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { clipName = _playing == null ? null : _playing.name };
        }

        internal void Stop() { _playing = null; }

        // At the clip's end its event is sent to the object, if it is still active.
        internal void Tick(float deltaTime)
        {
            if (_playing == null || !enabled) return;
            _time += deltaTime * speed;
            if (_time < _playing.length) return;
            AnimationClip ended = _playing;
            _playing = null;
            foreach (KeyValuePair<string, bool> key in ended.activeAtEnd) transform.Find(key.Key).gameObject.SetActive(key.Value);
            if (ended.endEvent != null) gameObject.SendMessage(ended.endEvent);
        }
    }
}
