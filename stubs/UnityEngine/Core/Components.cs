// Stand-in for the Unity engine: the built-in components the game uses (Camera, Animation, Renderer, colliders...) and Physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float depth;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;

        // The first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        /// <summary>
        /// This is always the screen's width over its height, or 1 when the height is 0, and it
        /// cannot be set; in Unity it follows the camera's own pixel rect and has a setter.
        /// </summary>
        public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

        // Half the height of the view at distance z in front of the camera.
        float HalfHeight(float z)
        {
            return orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(p.z);
            if (h == 0) return new Vector3(0.5f, 0.5f, p.z);
            return new Vector3(p.x / (2 * h * aspect) + 0.5f, p.y / (2 * h) + 0.5f, p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            Vector3 p = new Vector3((position.x - 0.5f) * 2 * h * aspect, (position.y - 0.5f) * 2 * h, position.z);
            return transform.position + transform.rotation * p;
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
    }

    [Serializable]
    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float time;
        public float speed = 1f;
        public float weight = 1f;
        public WrapMode wrapMode;
        public bool enabled;

        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime
        {
            get { return length > 0 ? time / length : 1f; }
            set { time = value * length; }
        }
    }

    // Plays states by advancing their time each frame; a state stops at its clip's end unless it loops.
    // States are made on first mention (no clip files here: length 0 unless a clip is added); Instantiate copies them.
    public class Animation : Behaviour
    {
        [SerializeField] List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;
        public WrapMode wrapMode;
        public bool playAutomatically = true;

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in states)
                    if (s.name == name) return s;
                // Unity returns null for a name it has no state for, and Play with such a name
                // returns false; in this stub the name gets a new state with a zero-length clip.
                AnimationState made = new AnimationState { name = name, clip = new AnimationClip { name = name }, wrapMode = wrapMode };
                states.Add(made);
                return made;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = this[newName];
            s.clip = clip;
            s.wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode;
        }

        public int GetClipCount() { return states.Count; }

        public bool isPlaying { get { return states.Exists(s => s.enabled); } }
        public bool IsPlaying(string name) { return states.Exists(s => s.enabled && s.name == name); }

        public bool Play()
        {
            if (clip != null) return Play(clip.name);
            // With no default clip, this stub plays the first state; Unity returns false.
            return states.Count > 0 && Play(states[0].name);
        }

        public bool Play(string animation)
        {
            if (!isActiveAndEnabled) return false;
            AnimationState state = this[animation];
            foreach (AnimationState s in states) s.enabled = false;
            if (state.speed >= 0 && state.time >= state.length) state.time = 0;
            if (state.speed < 0 && state.time <= 0) state.time = state.length;
            state.enabled = true;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in states) { s.enabled = false; s.time = 0; }
        }
        public void Stop(string name)
        {
            AnimationState s = this[name];
            s.enabled = false;
            s.time = 0;
        }

        void Update()
        {
            foreach (AnimationState s in states)
            {
                if (!s.enabled) continue;
                s.time += Time.deltaTime * s.speed;
                // PingPong wraps back to 0 like Loop here, whereas Unity plays it forward and then
                // backward.
                bool loops = s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong;
                if (loops && s.length > 0) s.time = ((s.time % s.length) + s.length) % s.length;
                else if (!loops && (s.time >= s.length || s.time <= 0))
                {
                    s.time = Mathf.Clamp(s.time, 0, s.length);
                    if (s.wrapMode != WrapMode.ClampForever) s.enabled = false;
                }
            }
        }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        public Material sharedMaterial;
        bool ownMaterial;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        // Reading material gives this renderer its own copy of the shared one, as Unity does.
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; ownMaterial = true; }
        }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1f;
    }

    public class AudioSource : Behaviour { }
    public class Rigidbody : Component { }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        // No physics scene here: nothing overlaps.
        public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }
    }
}
